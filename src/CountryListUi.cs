/*
 * Shows the country list five entries at a time. Init opens the page that holds the selected
 * country. ReLoadItems destroys the current entries and, one frame later, creates up to five
 * entries for indices batch*5 through batch*5+4, skipping any index past the country count. The
 * prev and next buttons are hidden on the first page and on the page CountryManager reports as
 * last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CountryListUi : MonoBehaviour
{
    public GameObject content;
    public TopUiManager topUiManager;

    public Button btnPrev;
    public Button btnNext;

    int batch = 0;
    int totalItem = 5;   

    public void Init(TopUiManager topUi)
    {
        topUiManager = topUi;
        InitBatch();
        ReLoadItems();
    }

    public void LoadItem(int index)
    {
        // Converts a slot on the page to a list index. For example, page 2, slot 3 gives 5*2+3 =
        // 13.
        int realIndex = totalItem * batch + index;
        if (realIndex >= CountryManager.GetCountryCount())
            return;
        GameObject item = ResourceManager.CreateUiObj("itemCountry");
        item.transform.SetParent(content.transform,false);
        CountryItemUi itemUi = item.GetComponent<CountryItemUi>();
        itemUi.SetContent(realIndex,this);
    }

    void ReLoadItems()
    {
        for(int i = 0; i < content.transform.childCount; ++i)
        {
            Destroy(content.transform.GetChild(i).gameObject);
        }
        // Destroy only takes effect at the end of the frame. Waiting a frame before adding entries
        // keeps the child order equal to the slot order, which CancelLastSelect depends on.
        StartCoroutine(LodItemsDelay());
    }

    IEnumerator LodItemsDelay()
    {
        yield return null;
        for(int i = 0; i < totalItem; ++i)
        {
            LoadItem(i);
        }
    }

    public void LoadNextBatch()
    {
        batch++;
        ReLoadItems();
        if(batch >= CountryManager.GetMaxBatch())
        {
            btnNext.gameObject.SetActive(false);
        }
        btnPrev.gameObject.SetActive(true);
    }

    public void LoadPrevBatch()
    {
        batch--;
        ReLoadItems();
        if(batch <= 0)
        {
            btnPrev.gameObject.SetActive(false);
        }
        btnNext.gameObject.SetActive(true);
    }

    void InitBatch()
    {
        // Integer division finds the page of the selected country. For example, index 7 is on page
        // 1.
        batch = CountryManager.selectIndex / totalItem;
        if(batch == 0)
            btnPrev.gameObject.SetActive(false);
        if(batch >= CountryManager.GetMaxBatch())
            btnNext.gameObject.SetActive(false);
    }

    public void CancelLastSelect()
    {
        // The highlight is cleared only when the selected country is on the page being shown. Its
        // child position is then the index modulo 5.
        if(CountryManager.GetBatch(CountryManager.selectIndex) == batch)
        {
            int countryIndex = CountryManager.selectIndex % totalItem;
            GameObject item = content.transform.GetChild(countryIndex).Find("select").gameObject;
            item.SetActive(false);
        }
    }

    public int GetCurBatch()
    {
        return batch;
    }

}
