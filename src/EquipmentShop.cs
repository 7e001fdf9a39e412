/*
 * On every enable, starts the sale countdown and initializes each child of content; every child
 * must carry an EquipSaleIapItem.
 */
using UnityEngine;

public class EquipmentShop : MonoBehaviour
{

    public EquipSaleCutDown equipSaleCutDown;
    public Transform content;
    private void OnEnable()
    {
        this.equipSaleCutDown.GetComponent<EquipSaleCutDown>().StartCutDown();
        for (int i = 0; i < this.content.childCount; i++)
        {
            this.content.GetChild(i).GetComponent<EquipSaleIapItem>().InitItem();
        }
    }


}
