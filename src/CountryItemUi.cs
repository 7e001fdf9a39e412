/*
 * Shows one country row: an Image whose sprite is loaded from Resources using the country code at
 * its index, and a "select" child that marks the saved choice. A click changes the saved country
 * and updates the parent list and the top bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountryItemUi : MonoBehaviour {
    private int index;
    private CountryListUi countrySetUi;

	public void SetContent(int idx,CountryListUi parent) {
        index = idx;
        countrySetUi = parent;
        
        string path1="country/" + CountryManager.GetCountryPath(index);
        string path2=UIBaseManager.GetUiSpritePath(path1);
        transform.GetComponent<Image>().sprite = Resources.Load(path2, typeof(Sprite)) as Sprite;

        if (index == CountryManager.selectIndex) {
            transform.Find("select").gameObject.SetActive(true);
        }else {
            transform.Find("select").gameObject.SetActive(false);
        }
    }

    public void ClickItem() {
    	MusicManager.PlaySoundWithEvent (SoundEvent.clickItem, -1);
        // The parent clears the old highlight first because it finds that row by the
        // still-unchanged selectIndex. Clicking the current country only plays the sound.
        if (index != CountryManager.selectIndex) {
            countrySetUi.CancelLastSelect();
            CountryManager.SetPlayerCountry(index);
            transform.Find("select").gameObject.SetActive(true);
            countrySetUi.topUiManager.RefreshCountry();
        }
    }
}
