/*
 * Fills a scrolling content panel with one "itemCountry" object per country code, shows the user
 * id, and scrolls toward the saved country. It also clears the old row's highlight on request; the
 * TopUiManager reference comes from the inspector or from SetTopUi.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountrySetUi : MonoBehaviour {
    public GameObject content;
    public Scrollbar scrollbar;

    public TopUiManager topUiManager;
    // Use this for initialization
    void Start () {
        Init();
    }

    public void Init() {
        Text txtName=transform.Find("btmCountry").Find("btmUserName").Find("txtName").GetComponent<Text>();
        txtName.text=GameDataManager.showUserId;
        if (content.transform.childCount != 0) {
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // this loop and every old row is removed.
            for (int i = 0; i < content.transform.childCount; i++) {
                Destroy(content.transform.GetChild(i).gameObject);
            }
        }
        StartCoroutine(LoadItemsDelay(0.05f));
        StartCoroutine(SelectItemDelay(0.2f));
    }

    private IEnumerator LoadItemsDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < CountryManager.GetCountryCount(); i++)
        {
            LoadItem(i);
        }
        
    }
    
    
    private IEnumerator SelectItemDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Scroll fraction is the selected index over the code count: index 50 of 200 gives 0.25.
        // The 0.2 s wait puts this after the 0.05 s item load.
        scrollbar.value= CountryManager.selectIndex / (float)CountryManager.GetCountryCount();
    }
    
    
    public void LoadItem(int index) {
        GameObject item = ResourceManager.CreateUiObj("itemCountry");
        item.transform.SetParent(content.transform, false);
    }
    

    public void CancelLastSelect() {
        // Relies on child order matching country indexes and on selectIndex still holding the
        // previous choice, so it must run before CountryManager.SetPlayerCountry.
        content.transform.GetChild(CountryManager.selectIndex).Find("select").gameObject.SetActive(false);
    }

    public void ClickBtnClose() {
        UIBaseManager.PopRemoveABorder();
    }
    
    public void SetTopUi(TopUiManager topUi){
        topUiManager=topUi;
    }
}
