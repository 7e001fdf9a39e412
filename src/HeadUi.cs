/*
 * Fills the avatar list with one HeadItem per head, in index order, and refreshes a single item
 * when its selection is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadUi : MonoBehaviour {

    public Transform content;

    public Scrollbar scroll;

    TopUiManager topUi;


    public void Init(TopUiManager topUiManager)
    {
        this.topUi = topUiManager;
        LoadItems();
    }

    void LoadItems()
    {
        for(int i = 0; i < HeadManager.GetHeadTotal(); i++)
        {
            GameObject headObj = ResourceManager.CreateUiObj("common/HeadItem");
            headObj.transform.SetParent(content.transform, false);
            headObj.GetComponent<HeadItem>().Init(i, this, topUi);
        }
    }

    public void CancelSelect(int index)
    {
        // Relies on child order matching head index, as built by LoadItems.
        this.content.GetChild(index).GetComponent<HeadItem>().RefreshInfo();
    }

}
