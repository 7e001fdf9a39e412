/*
 * Fills one strength shop entry from the StrengthData at the index set by SetCurrencyInfo, which
 * must run before SetItemContent or ClickBuy. The count, description, price and icon go into fixed
 * named children. The bonus and original count appear only for a positive bonus, so a bonus of 20
 * shows "+20%".
 */
using UnityEngine;
using UnityEngine.UI;

public class StrengthItem : MonoBehaviour {

	public StrengthShopUi strengthShopUi;
	
	//index in conf
	private int index;
	
	public void SetCurrencyInfo(StrengthShopUi shopUi, int coinIdx)
	{
		strengthShopUi = shopUi;
		index = coinIdx;
	}
	
	public void SetItemContent()
	{
		StrengthData data = RechargeDataManager.GetStrengthData(index);
		int datacount = RechargeDataManager.GetStrengthDataCount();
		
		
		Text txtCount = transform.Find("txtCount").GetComponent<Text>();
		txtCount.text = "X "+data.count.ToString();
		
		Text txtDesc = transform.Find("txtDesc").GetComponent<Text>();
		txtDesc.text = data.desc;
		
		Text txtExtra = transform.Find("btmBounds").Find("txtAdd").GetComponent<Text>();
		
		Text txtOrgCount = transform.Find("txtOrgCount").GetComponent<Text>();
		
		if(data.bonus > 0){
			txtExtra.gameObject.SetActive(true);
			txtExtra.text = "+"+data.bonus+"%";
			txtOrgCount.gameObject.SetActive(true);
			txtOrgCount.text = "x "+data.orgcount.ToString();
		}else{
			txtExtra.gameObject.SetActive(false);
			txtOrgCount.gameObject.SetActive(false);
		}

		Text txtBuy = transform.Find("btnBuy").Find("txtBuy").GetComponent<Text>();
		txtBuy.text = data.price.ToString();
		
		// The icon is loaded from Resources at the public UI sprite path followed by the entry's
		// coinPath.
		string fullPathCoin = UIBaseManager.GetUiSpritePath("public/")+ data.coinPath;
		
		Image imgCoin = transform.Find("imgCount").GetComponent<Image>();
		imgCoin.sprite = Resources.Load(fullPathCoin,typeof(Sprite)) as Sprite;
	}
	
	public void ClickBuy(){
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn,-1);

		// The shop receives only the configured index and handles the purchase itself.
		strengthShopUi.ClickBuy(index);
	}
}
