/*
 * Holds a singleton that tracks in-app purchase products and the sale state of several one-off
 * packs, persisting everything through PlayerPrefs and PlayerPrefsX. ReadConf loads the product
 * table, then InitLocalData restores the counters, pending orders and each pack's status. init
 * starts a coroutine that asks the SDK for store prices and waits for ProductsCallback to deliver
 * them. Timed offers (the first-purchase pack and the multi-stage gifts) store a start time string
 * and expire once 604800 seconds have passed by TimeManager. Billing orders are kept in a
 * dictionary that is saved as a JSON array after every change.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class IapDataManager
{
    private static IapDataManager instance = null;

    private static List<IapData> iapDatas;
    /// <summary>
    /// Set to 1 after the first successful price load. Until then, InitLocalData resets iapAddCount
    /// to 0 on every start.
    /// </summary>
    public int hasInitIapOnce = 0;
	/// <summary>
	/// Only ProductsCallback fills this; LoadProducts polls it.
	/// </summary>
	public JSONNode m_pruducts = null;

	public LoadProductsStatus loadPriductsStatus;

    public int iapRecVersion = 1;
    /// <summary>
    /// Number of table entries with useIap == 1, counted by CalIapTotal.
    /// </summary>
    public int iapTotal;
    public float iapAddCount = 0;

    public const float firstPurchaseExpireTime = 604800;    //7*24*60*60
    /// <summary>
    /// Holds TimeManager's time as text. Empty means the offer timer has not started.
    /// </summary>
    private string firstPurchaseStart = string.Empty;
    public IapSaleStatus firstPurchaseStatus;

    public IapSaleStatus multiEpicStatus;//Mega Pack
    public IapSaleStatus trainEpicStatus;//Practice Pack
    public IapSaleStatus unlimitedEngergy;//Unlimit Stamina/Day
    public IapSaleStatus doubleRewardEngergy;//Double Score/Day
    public IapSaleStatus magicHeadStatus;//Magic Head

    public const int staminaPrice = 8;
    //multi-stage gift
    public const float multiStageExpireTime = 604800;    //7*24*60*60
    /// <summary>
    /// Holds one entry per stage from 2 up to GetMultiTrophyCount(), so stage s lives at index s -
    /// 2. The values are IapSaleStatus casts.
    /// </summary>
    public List<int> multiStageSaleStatus;
    /// <summary>
    /// Start time strings aligned by index with multiStageSaleStatus. An entry is empty while no
    /// timer runs.
    /// </summary>
    string[] multiStageSaleStart;

    public JSONArray projectIds;//送审用的原始数据

    //billingOrder
    public int billingOrder = 0;
    /// <summary>
    /// Pending orders, keyed by the eight-digit order id.
    /// </summary>
    private Dictionary<string, IapOrderData> orderIapDatas;

    protected IapDataManager()
    {
    }

    /// <summary>
    /// Created lazily on the first call; every caller shares this one instance.
    /// </summary>
    public static IapDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new IapDataManager();
        }
        return instance;
    }

    public void ReadConf()
    {
        iapDatas = JsonUtil.ParseIapDatas();
    }

    /// <summary>
    /// ReadConf must run first, because InitProductIds and CalIapTotal walk iapDatas. LoadIapOrders
    /// must run before GeneralBillingOrder adds to the dictionary.
    /// </summary>
    public void InitLocalData()
    {
        iapRecVersion = PlayerPrefs.GetInt("iapRecVersion", 0);

        billingOrder = PlayerPrefs.GetInt("billingOrder", 0);
        InitProductIds();
        LoadIapOrders();

        hasInitIapOnce = PlayerPrefs.GetInt("hasInitIapOnce", 0);
        if (hasInitIapOnce == 0)
        {
            iapAddCount = 0;
            PlayerPrefs.SetFloat("iapAddCount", iapAddCount);
            PlayerPrefs.Save();
        }
        else
        {
            iapAddCount = PlayerPrefs.GetFloat("iapAddCount", 0);
        }

        CalIapTotal();
        LoadFirstPurchaseInfo();
        LoadEipcGift();
        LoadMagicGift();
        LoadMultiStageGift();
        LoadTrainGift();
    }

    /// <summary>
    /// If no start is saved, this opens the offer now and saves it. Later calls only check the
    /// seven-day window.
    /// </summary>
    void CheckFirstPurchaseInfo()
    {
        if (firstPurchaseStart == string.Empty || firstPurchaseStart == null)
        {
            firstPurchaseStart = TimeManager.GetInstance().Now().ToString();
            firstPurchaseStatus = IapSaleStatus.saling;
            PlayerPrefs.SetString("firstPurchaseStart", firstPurchaseStart);
            PlayerPrefs.SetInt("firstPurchaseStatus", (int)firstPurchaseStatus);
            PlayerPrefs.Save();
        }
        else
        {
            CheckFirstPurchaseExpire();
        }
    }

	public void CheckAfterInit()
	{
		CheckFirstPurchaseInfo ();
	}


	/// <summary>
	/// Marks prices as loading and polls for up to 5 seconds on the given behaviour's coroutine
	/// runner.
	/// </summary>
	public void init(MonoBehaviour whoDoTt)
	{
		loadPriductsStatus = LoadProductsStatus.loading;

		if(whoDoTt == null)
		{
			Debug.LogWarning("no callback here!");
		}
		whoDoTt.StartCoroutine(LoadProducts(5,whoDoTt));
	}

    void LoadEipcGift()
    {
        multiEpicStatus = (IapSaleStatus)PlayerPrefs.GetInt("multiEpicStatus",0);
        trainEpicStatus = (IapSaleStatus)PlayerPrefs.GetInt("trainEpicStatus",0);
    }

    void LoadTrainGift()
    {
        unlimitedEngergy = (IapSaleStatus)PlayerPrefs.GetInt("unlimitedEngergy", 0);
        doubleRewardEngergy = (IapSaleStatus)PlayerPrefs.GetInt("doubleRewardEngergy", 0);
    }

    void LoadMagicGift()
    {
        magicHeadStatus = (IapSaleStatus)PlayerPrefs.GetInt("magicHeadStatus", 0);
    }

    public void SaleUnlimitedEngergy()
    {
        unlimitedEngergy = IapSaleStatus.saled;
        PlayerPrefs.SetInt("unlimitedEngergy", (int)unlimitedEngergy);
        PlayerPrefs.Save();
    }

    public bool IsUnlimitSaled()
    {
        // Any stored value other than 0, the default read in LoadTrainGift, counts as sold.
        if (unlimitedEngergy == 0)
        {
            return false;
        }
        return true;
    }

    public void SaleDoubleReward()
    {
        doubleRewardEngergy = IapSaleStatus.saled;
        PlayerPrefs.SetInt("doubleRewardEngergy", (int)doubleRewardEngergy);
        PlayerPrefs.Save();
    }


    public bool IsDoubleSaled()
    {
        if (doubleRewardEngergy == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Creates the stage list, or extends it, to GetMultiTrophyCount() - 1 entries in waitSale. For
    /// example, with 4 trophies and a saved list of 1, the loop runs for i = 2 and 3, giving 3
    /// entries. The start array is then read at the list's length so the indexes line up.
    /// </summary>
    void LoadMultiStageGift()
    {
        multiStageSaleStatus = PlayerPrefsX.GetIntList("multiStageSaleStatus");
        if(multiStageSaleStatus.Count == 0)
        {
            for (int i = 1; i < GameDataManager.GetMultiTrophyCount(); i++)
            {
                multiStageSaleStatus.Add((int)IapSaleStatus.waitSale);
            }
            PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
        }
        else if(multiStageSaleStatus.Count < (GameDataManager.GetMultiTrophyCount() - 1))
        {
            for (int i = multiStageSaleStatus.Count+1; i < GameDataManager.GetMultiTrophyCount(); i++)
            {
                multiStageSaleStatus.Add((int)IapSaleStatus.waitSale);
            }
            PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
        }
        multiStageSaleStart = PlayerPrefsX.GetStringArray("multiStageSaleStart", string.Empty, multiStageSaleStatus.Count);
    }

    /// <summary>
    /// Stage 1 has no gift. Valid stages run from 2 to the trophy count, and each one opened here
    /// gets a fresh timer.
    /// </summary>
    public void UnlockNewStageGift(int stage)
    {
        if (stage <= 1 || stage > GameDataManager.GetMultiTrophyCount())
        {
            Debug.LogError("not found stage:" + stage);
            return;
        }
        multiStageSaleStatus[stage - 2] = (int)IapSaleStatus.saling;
        PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);

        multiStageSaleStart[stage - 2] = TimeManager.GetInstance().Now().ToString();
        PlayerPrefsX.SetStringArray("multiStageSaleStart", multiStageSaleStart);
    }

    /// <summary>
    /// Saling entries with no start get one now. Once an entry expires during the scan, needSave
    /// becomes true and every later saling entry restarts its timer at now instead of being tested.
    /// So at most one stage expires per call, and earlier entries keep their times.
    /// </summary>
    public void CheckHasStageGiftExpire()
    {
        bool needSave = false;
        bool saveTime = false;

        for (int i = 0; i < multiStageSaleStatus.Count; i++)
        {
            if(multiStageSaleStatus[i] == (int)IapSaleStatus.saling)
            {
                if(multiStageSaleStart[i] == string.Empty)
                {
                    multiStageSaleStart[i] = TimeManager.GetInstance().Now().ToString();
                    saveTime = true;
                }
                if(needSave)
                {
                    multiStageSaleStart[i] = TimeManager.GetInstance().Now().ToString();
                }
                else if((TimeManager.GetInstance().Now() - System.Convert.ToDateTime(multiStageSaleStart[i])).TotalSeconds >= multiStageExpireTime)
                {
                    multiStageSaleStart[i] = string.Empty;
                    multiStageSaleStatus[i] = (int)IapSaleStatus.expire;
                    needSave = true;
                }
            }
        }
        if(needSave || saveTime)
        {
            PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
            PlayerPrefsX.SetStringArray("multiStageSaleStart", multiStageSaleStart);
        }
    }

    public float GetStageGiftLeftTime(int stage)
    {
        // Clamped at zero. For example, a start three days ago leaves 604800 - 259200 = 345600
        // seconds.
        TimeSpan timeSpan = TimeManager.GetInstance().Now() - System.Convert.ToDateTime(multiStageSaleStart[stage - 2]);
        float leftTime = multiStageExpireTime - (float)(timeSpan.TotalSeconds);
        if (leftTime < 0)
        {
            leftTime = 0;
        }
        return leftTime;
    }

    /// <summary>
    /// Expires one stage and restarts the timers of all stages still on sale, so each gets a full
    /// window from now. The stage is not range-checked here.
    /// </summary>
    public void SetStageGiftExpire(int stage)
    {
        multiStageSaleStart[stage - 2] = string.Empty;
        multiStageSaleStatus[stage - 2] = (int)IapSaleStatus.expire;
        for (int i = 0; i < multiStageSaleStatus.Count; i++)
        {
            if (multiStageSaleStatus[i] == (int)IapSaleStatus.saling)
            {
                multiStageSaleStart[i] = TimeManager.GetInstance().Now().ToString();
            }
        }
        PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
        PlayerPrefsX.SetStringArray("multiStageSaleStart", multiStageSaleStart);
    }

    /// <summary>
    /// Returns the stage number (index + 2) of the highest stage on sale, or -1 when none is on
    /// sale.
    /// </summary>
    public int GetMultiStageGift()
    {
        //高级礼包优先
        for (int i = multiStageSaleStatus.Count-1; i >= 0; i--)
        {
            if (multiStageSaleStatus[i] == (int)IapSaleStatus.saling)
            {
                return i + 2;
            }
        }
        return -1;
    }

    /// <summary>
    /// Anything other than saling, including waitSale and expire, reads as sold.
    /// </summary>
    public bool IsMutiStageSaled(int stage)
    {
        if (multiStageSaleStatus[stage - 2] == (int)IapSaleStatus.saling)
        {   
            return false;
        }
        return true;
    }

    /// <summary>
    /// Buying one stage marks it sold and restarts the timers of stages still on sale. It also
    /// brings expired stages back on sale with a new window.
    /// </summary>
    public void SaleStageGift(int stage)
    {
        if (stage <= 1 || stage > GameDataManager.GetMultiTrophyCount())
        {
            Debug.LogError("not found stage:" + stage);
            return;
        }
        multiStageSaleStatus[stage - 2] = (int)IapSaleStatus.saled;
        multiStageSaleStart[stage - 2] = string.Empty;

        for (int i = 0; i < multiStageSaleStatus.Count; i++)
        {
            if (multiStageSaleStatus[i] == (int)IapSaleStatus.saling)
            {
                multiStageSaleStart[i] = TimeManager.GetInstance().Now().ToString();
            }
            else if (multiStageSaleStatus[i] == (int)IapSaleStatus.expire)
            {
                multiStageSaleStatus[i] = (int)IapSaleStatus.saling;
                multiStageSaleStart[i] = TimeManager.GetInstance().Now().ToString();
            }
        }
        PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
        PlayerPrefsX.SetStringArray("multiStageSaleStart", multiStageSaleStart);
    }

    /// <summary>
    /// Only changes the status. The start string is kept and saved unchanged.
    /// </summary>
    public void StageGiftExpire(int stage)
    {
        if (stage <= 1 || stage > GameDataManager.GetMultiTrophyCount())
        {
            Debug.LogError("not found stage:" + stage);
            return;
        }
        multiStageSaleStatus[stage - 2] = (int)IapSaleStatus.expire;
        PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
        PlayerPrefsX.SetStringArray("multiStageSaleStart", multiStageSaleStart);
    }

    public void SaleMultiEpicGift()
    {
        multiEpicStatus = IapSaleStatus.saled;
        PlayerPrefs.SetInt("multiEpicStatus", (int)multiEpicStatus);
        PlayerPrefs.Save();
    }

    public bool IsMutiEpicGiftSaled()
    {
        // Any status other than saling counts as sold, so waitSale and expire also return true.
        // The magic head and train checks below work the same way.
        if (multiEpicStatus == IapSaleStatus.saling)
        {
            return false;
        }
        return true;
    }

    public void SaleTrainEpicGift()
    {
        trainEpicStatus = IapSaleStatus.saled;
        PlayerPrefs.SetInt("trainEpicStatus", (int)trainEpicStatus);
        PlayerPrefs.Save();
    }

    public bool IsTrainEpicGiftSaled()
    {
        if (trainEpicStatus == IapSaleStatus.saling)
        {
            return false;
        }
        return true;
    }

    public void SaleMagicHeadGift()
    {
        magicHeadStatus = IapSaleStatus.saled;
        PlayerPrefs.SetInt("magicHeadStatus", (int)magicHeadStatus);
        PlayerPrefs.Save();
    }

    public bool IsMagicHeadSaled()
    {
        if (magicHeadStatus == IapSaleStatus.saling)
        {
            return false;
        }
        return true;
    }

    void LoadFirstPurchaseInfo()
    {
        firstPurchaseStart = PlayerPrefs.GetString("firstPurchaseStart",string.Empty);
        firstPurchaseStatus = (IapSaleStatus)PlayerPrefs.GetInt("firstPurchaseStatus", 0);
    }

    /// <summary>
    /// Only acts while saling. It writes expire once 604800 seconds have passed since the stored
    /// start.
    /// </summary>
    public void CheckFirstPurchaseExpire()
    {
        if (firstPurchaseStatus == IapSaleStatus.saling)
        {
            TimeSpan timeSpan = TimeManager.GetInstance().Now() - System.Convert.ToDateTime(firstPurchaseStart);
            if (timeSpan.TotalSeconds >= firstPurchaseExpireTime)
            {
                firstPurchaseStatus = IapSaleStatus.expire;
                PlayerPrefs.SetInt("firstPurchaseStatus", (int)firstPurchaseStatus);
                PlayerPrefs.Save();
            }
        }
    }

    public float GetFirstPurchaseLeftTime()
    {
        // Unlike GetStageGiftLeftTime, this value is not clamped at zero. Any status other than
        // saling returns 0.
        if (firstPurchaseStatus == IapSaleStatus.saling)
        {
            TimeSpan timeSpan = TimeManager.GetInstance().Now() - System.Convert.ToDateTime(firstPurchaseStart);
            return firstPurchaseExpireTime - (float)(timeSpan.TotalSeconds);
        }
        return 0;
    }

    public void SaleFirstPurchase()
    {
        firstPurchaseStatus = IapSaleStatus.saled;
        PlayerPrefs.SetInt("firstPurchaseStatus", (int)firstPurchaseStatus);
        PlayerPrefs.Save();
    }

    public bool IsFirstPurchaseSaling()
    {
        if (firstPurchaseStatus == IapSaleStatus.saling)
        {
            return true;
        }
        return false;
    }

    void CalIapTotal()
    {
        iapTotal = 0;
        for (int i = 0; i < iapDatas.Count; i++)
        {
            if (iapDatas[i].useIap == 1)
            {
                iapTotal++;
            }
        }
    }

	/// <summary>
	/// Sends one product request, then checks m_pruducts every 0.5 s; with maxWaitTime 5 that is
	/// ten checks over about five seconds. On the first non-empty result it writes local prices for
	/// each useIap entry, marks success and records hasInitIapOnce. If the status is still loading
	/// when time runs out, it becomes loadFailed.
	/// </summary>
	public IEnumerator LoadProducts(float maxWaitTime,MonoBehaviour whoDoTt)
	{
		float waitLoadTime = 0f;
		float interval = 0.5f;
		m_pruducts = null;
		Debug.Log("send RequestProducts now!");
        GameSDKManager.s_instance.RequestProducts(whoDoTt, 1, -1, 0);
		while(waitLoadTime<maxWaitTime){
			if(m_pruducts!=null)
			{
				Debug.Log("data:!"+m_pruducts.ToString());
			}
			else
			{
				Debug.Log("no data:!");
			}
			if(m_pruducts!=null&&m_pruducts.Count>0)
			{
				for(int i = 0;i < iapDatas.Count;i++)
				{
					if(iapDatas[i].useIap == 1)
					{
						// Looks up the product by id and strips the quote marks that the JSON
						// string form carries.
						string price = m_pruducts[iapDatas[i].productid]["price"].ToString().Replace("\"",string.Empty);
						SetPayDataLocalPrice(i, price);
					}
				}
				loadPriductsStatus = LoadProductsStatus.loadSuccess;
				if(hasInitIapOnce == 0)
				{
					hasInitIapOnce = 1;
					PlayerPrefs.SetInt("hasInitIapOnce",hasInitIapOnce);
					PlayerPrefs.Save();
				}
	
				break;
			}
			waitLoadTime+=interval;
			yield return new WaitForSeconds(interval);
		}
		if(loadPriductsStatus == LoadProductsStatus.loading)
		{
			Debug.LogError("load iap failed,time out!");
			loadPriductsStatus = LoadProductsStatus.loadFailed;
		}
	}


	/// <summary>
	/// Products the callback.从SDK里面获取价格
	/// </summary>
	public void ProductsCallback(JSONNode products)
	{
		m_pruducts = products;
	}

    private static void SetPayDataLocalPrice(int index, string price)
    {
        if (index >= 0 && index < iapDatas .Count)
        {
            iapDatas[index].price = price;
        }
    }

    public int GetIapDataCount()
    {
        return iapDatas.Count;
    }

    /// <summary>
    /// Ids are 1-based: id 1 maps to iapDatas[0]. Out-of-range ids give null.
    /// </summary>
    public IapData GetIapData(int id)
    {
        if(id < 1 || id > iapDatas.Count)
        {
            return null;
        }
        return iapDatas[id - 1];
    }

    /// <summary>
    /// Adds to the running total and saves at once.
    /// </summary>
    public void AddIapCount(float count)
    {
        iapAddCount += count;
        PlayerPrefs.SetFloat("iapAddCount",iapAddCount);
        PlayerPrefs.Save();
    }

    public void SetIapAddCount(float value)
    {
        iapAddCount = value;
        PlayerPrefs.SetFloat("iapAddCount", iapAddCount);
        PlayerPrefs.Save();
    }

    public void SaleToolsPack()
    {
        // Grants 20 of each of two prop types through GameDataManager.
        GameDataManager.ChangePropOffline(GamePropType.nowind, 20);
        GameDataManager.ChangePropOffline(GamePropType.roomin, 20);
    }

	public bool IsLoadProductsSuc()
	{
		if(loadPriductsStatus==LoadProductsStatus.loadSuccess&&m_pruducts!=null&&m_pruducts.Count>0)
			return true;
		else
			return false;
	}

    /// <summary>
    /// The counter wraps from 99999999 back to 1 and is padded to eight digits, so 42 becomes
    /// "00000042". The counter is saved before the order is added. Dictionary.Add throws if that id
    /// is already pending.
    /// </summary>
    public string GeneralBillingOrder(int iapId)
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);

        billingOrder++;
        if(billingOrder > 99999999)
        {
            billingOrder = 1;
        }
        PlayerPrefs.SetInt("billingOrder",billingOrder);
        PlayerPrefs.Save();

        string tmp = billingOrder.ToString().PadLeft(8, '0');
        IapOrderData data = new IapOrderData();
        data.orderId = tmp;
        data.productId = iapData.productid;
        orderIapDatas.Add(data.orderId, data);
        SaveOrders();
        return tmp;
    }

    /// <summary>
    /// Collects the product ids of entries with useIap == 1 into a compact JSON array, going
    /// through the 1-based GetIapData.
    /// </summary>
    void InitProductIds()
    {
        projectIds = new JSONArray();
        int index = 0;
        for (int i = 0; i < GetInstance().GetIapDataCount(); i++)
        {
            IapData iapData1 = GetInstance().GetIapData(i + 1);
            if (iapData1.useIap == 1)
            {
                projectIds[index] = iapData1.productid;
                index++;
            }
        }
    }

    /// <summary>
    /// Writes every pending order as an object in a JSON array. ConverStringToOrder reads the same
    /// field names back.
    /// </summary>
    void SaveOrders()
    {
        JSONArray obj = new JSONArray();

        foreach (IapOrderData o in orderIapDatas.Values)
        {
            JSONClass tmp = new JSONClass();
            tmp.Add("orderId", new JSONData(o.orderId));
            tmp.Add("productId", new JSONData(o.productId));
            tmp.Add("iid", new JSONData(o.iId));
            tmp.Add("repeat", new JSONData(o.repeat));
            obj.Add(tmp);
        }

        PlayerPrefs.SetString("iapOrders", obj.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Starts from a new, empty dictionary on each call. Empty text, "{}" or "[]" leaves it empty.
    /// </summary>
    void ConverStringToOrder(string order)
    {
        orderIapDatas = new Dictionary<string, IapOrderData>();
        if(order == null || order == string.Empty || order == "{}" || order == "[]")
        {
            Debug.LogWarning("order is empty");
            return;
        }
        JSONNode jsonData = JSON.Parse(order);
        if (jsonData.Count == 0 || jsonData == null)
        {
            Debug.LogWarning("order parse failed :" + order);
        }
        for (int i = 0; i < jsonData.Count; i++)
        {
            IapOrderData data = new IapOrderData();
            data.orderId = jsonData[i]["orderId"];
            data.productId = jsonData[i]["productId"];
            data.iId = jsonData[i]["iid"].AsInt;
            data.repeat = jsonData[i]["repeat"].AsInt;
            // Add throws if the stored text repeats an orderId.
            orderIapDatas.Add(data.orderId, data);
        }
    }

    public void RemoveIapOrder(string orderId)
    {
        if (orderIapDatas.ContainsKey(orderId))
        {
            orderIapDatas.Remove(orderId);
            SaveOrders();
        }
    }

    public bool IsContainsOrder(string orderId)
    {
        if(orderIapDatas.ContainsKey(orderId))
        {
            return true;
        }
        return false;
    }

    void LoadIapOrders()
    {
        // A missing key yields "[]", which ConverStringToOrder treats as no orders.
        string orderStr = PlayerPrefs.GetString("iapOrders", "[]");
        ConverStringToOrder(orderStr);
    }

    /// <summary>
    /// These status setters write the pref without calling PlayerPrefs.Save, unlike the Sale
    /// methods.
    /// </summary>
    public void SetFirstPurchaseStatus(int status)
    {
        firstPurchaseStatus = (IapSaleStatus)status;
        PlayerPrefs.SetInt("firstPurchaseStatus", status);
    }

    public void SetMultiEpicStatus(int status)
    {
        multiEpicStatus = (IapSaleStatus)status;
        PlayerPrefs.SetInt("multiEpicStatus", status);
    }

    public void SetTrainEpicStatus(int status)
    {
        trainEpicStatus = (IapSaleStatus)status;
        PlayerPrefs.SetInt("trainEpicStatus", status);
    }

    public void SetUnlimitedEngergyStatus(int status)
    {
        unlimitedEngergy = (IapSaleStatus)status;
        PlayerPrefs.SetInt("unlimitedEngergy", status);
    }

    public void SetDoubleRewardEngergy(int status)
    {
        doubleRewardEngergy = (IapSaleStatus)status;
        PlayerPrefs.SetInt("doubleRewardEngergy", status);
    }

    public void SetMagicHeadStatus(int status)
    {
        magicHeadStatus = (IapSaleStatus)status;
        PlayerPrefs.SetInt("magicHeadStatus", status);
    }

    /// <summary>
    /// Rejects a list shorter than the current one. Otherwise it copies the first
    /// GetMultiTrophyCount() - 1 entries, which matches the stage list length after
    /// LoadMultiStageGift.
    /// </summary>
    public void SetMultiStageListStatus(List<int> status)
    {
        if (status.Count < multiStageSaleStatus.Count)
        {
            Debug.LogError("SetMultiStageListStatus failed");
            return;
        }
        for (int i = 0; i < (GameDataManager.GetMultiTrophyCount() - 1); i++)
        {
            multiStageSaleStatus[i] = status[i];
        }
        PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
    }

    public void AddIapRecVersion()
    {
        iapRecVersion++;
        PlayerPrefs.SetInt("iapRecVersion", iapRecVersion);
        PlayerPrefs.Save();
    }

    public void SetIapRecVersion(int value)
    {
        iapRecVersion = value;
        PlayerPrefs.SetInt("iapRecVersion", iapRecVersion);
        PlayerPrefs.Save();
    }
}
