using UnityEngine;

/// <summary>
/// A fruit on a fruit target: an arrow passing through it scores hitScore and takes the fruit off
/// the table (GameControl.HitFruitPorc). The fruit's object also holds the BridleManager whose
/// targetIndex TargetsControl set.
/// </summary>
public class FruitTargtet : MonoBehaviour
{
    public int hitScore;

    GameControl gameControl;

    void Start()
    {
        GameSenceInitor senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameControl = senceInitor.gameController.GetComponent<GameControl>();
    }

    /// <summary>
    /// Only colliders tagged "Arrow" count. The fruit is hidden at once and destroyed after 1
    /// second, as the balloons are.
    /// </summary>
    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.CompareTo("Arrow") == 0)
        {
            int targetIndex = GetComponent<BridleManager>().targetIndex;
            gameControl.HitFruitPorc(hitScore, targetIndex);
            this.gameObject.SetActive(false);
            Destroy(this.gameObject, 1);
        }
    }
}
