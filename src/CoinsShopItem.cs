/*
 * One row of the gold or diamond shop. SetCurrencyInfo stores the currency and the recharge index,
 * and SetItemContent fills the row's texts and icon from that recharge entry. ClickBuy passes the
 * entry's product id and the index to whichever shop controller matches the currency. Start looks
 * up both controllers by scene object name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinsShopItem : MonoBehaviour {

	public CoinsShopUi coinsShopUi;
    public DiamondShopUi diamondShopUi;

	int index;

    CurrencyType type;

	// Use this for initialization
	void Start () {
		GameObject objCoins = GameObject.Find ("CoinShopUiController");
		// If a controller is missing from the scene, the matching field keeps whatever was set in
		// the inspector.
		if (objCoins != null) {
			this.coinsShopUi = objCoins.GetComponent<CoinsShopUi> ();
		}

        GameObject objDiamond = GameObject.Find("DiamondShopUiController");
        if (objDiamond != null)
        {
            this.diamondShopUi = objDiamond.GetComponent<DiamondShopUi>();
        }
	}

    public void delete()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Must be called before SetItemContent or ClickBuy, which both read type and index.
    /// </summary>
    public void SetCurrencyInfo(CurrencyType crrcyType, int coinIdx)
    {
        this.type = crrcyType;
        this.index = coinIdx;
    }

	public void SetItemContent()
	{
        RechargeData data;
        int maxCount = 0;
        // Any currency other than gold reads the diamond table.
        if(this.type == CurrencyType.gold)
        {
            data = RechargeDataManager.GetGoldData(this.index);
            maxCount = RechargeDataManager.GetGoldDatasCount() - 1;
        }
        else
        {
            data = RechargeDataManager.GetDiamondData(this.index);
            maxCount = RechargeDataManager.GetDiamondDatasCount() - 1;
        }
        

		Text txtTicketNum = this.transform.Find ("txtTicket").GetComponent<Text> ();
		txtTicketNum.text = "X " + data.coins;

        Text txtDsec = this.transform.Find("txtDesc").GetComponent<Text>();
        txtDsec.text = data.desc;

        Text txtAdd = this.transform.Find("btmBounds").Find("txtAdd").GetComponent<Text>();
        Text txtBlack = this.transform.Find("txtOrgCount").GetComponent<Text>();

        // With a bonus, the row shows the percentage and the pre-bonus amount; for example bonus
        // 20 and orgcount 100 give +20% and x 100. With no bonus both labels are hidden.
        if(data.bonus > 0)
        {
            txtAdd.gameObject.SetActive(true);
            txtAdd.text = "+" + data.bonus + "%";

            txtBlack.gameObject.SetActive(true);
            txtBlack.text = "x " + data.orgcount;
        }
        else
        {
            txtAdd.gameObject.SetActive(false);
            txtBlack.gameObject.SetActive(false);
        }

        Text txtBuy = this.transform.Find("btnBuy").Find("txtBuy").GetComponent<Text>();
        txtBuy.text = data.price;

        // The icon is the UI sprite path for public/ plus the entry's coinPath, loaded through
        // Resources.
        string url = UIBaseManager.GetUiSpritePath("public/") + data.coinPath;
        Image imgCoin = this.transform.Find ("imgTicket").GetComponent<Image> ();
        imgCoin.overrideSprite = Resources.Load (url, typeof(Sprite)) as Sprite;
	}

	public void ClickBuy()
	{
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        RechargeData data;
        if (this.type == CurrencyType.gold)
        {
            data = RechargeDataManager.GetGoldData(this.index);
            coinsShopUi.StartBuyProduct(data.productid, this.index);
        }
        else
        {
            data = RechargeDataManager.GetDiamondData(this.index);
            diamondShopUi.StartBuyProduct(data.productid, this.index);
        }
	}
}
