/*
 * Component carrying a per-chest integer id set on the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingChest : MonoBehaviour
{
    public int chestId;

    public void ClickChest()
    {
    }
}
