/*
 * Keeps the game's in-app purchase state: the product table, local prices fetched from the SDK,
 * timed sale offers, a persisted queue of pending billing orders and a queue of recovered
 * purchases, all stored through PlayerPrefs. ReadConf must run before InitLocalData, which
 * restores every saved value and needs the product table; CheckAfterInit then starts the
 * first-purchase clock and, while the socket is connected, a one-minute poll of pending orders.
 * init starts a coroutine that requests products and waits for ProductsCallback to fill
 * m_pruducts, then copies each price into the table. Purchases are sent to the server as
 * transactions built from a product's contents; acknowledged resends are queued for the caller to
 * drain with TopIapLosts and PopIapLosts.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;
using System.Text;

/// <summary>
/// Each Sale* method marks an offer sold and saves at once, and each Is*Saled check treats every
/// status other than saling as sold, so waiting and expired offers also read as sold.
/// </summary>
public class IapControl : MonoBehaviour
{
    /// <summary>
    /// Product table in configuration order; ids used by GetIapData are 1-based positions in this
    /// list.
    /// </summary>
    private List<IapData> iapDatas;

    /// <summary>
    /// Stays 0 until LoadProducts first succeeds; while 0, InitLocalData resets iapAddCount to 0 on
    /// every start.
    /// </summary>
    public int hasInitIapOnce;

    /// <summary>
    /// Product node from the SDK, keyed by product id; LoadProducts sets it to null before each
    /// request and polls it until ProductsCallback fills it.
    /// </summary>
    public JSONNode m_pruducts; //票据

    public LoadProductsStatus loadPriductsStatus;   //读取票据状态

    /// <summary>
    /// Persisted counter that callers raise by one with AddIapRecVersion or overwrite with
    /// SetIapRecVersion; it starts at 1 when nothing is stored.
    /// </summary>
    public int iapRecVersion = 1;

    /// <summary>
    /// Number of table entries with useIap equal to 1, counted by CalIapTotal.
    /// </summary>
    public int iapTotal;

    public float iapAddCount;

    /// <summary>
    /// Seconds the first-purchase offer stays on sale: 604800 = 7 × 24 × 3600, seven days.
    /// </summary>
    public const float firstPurchaseExpireTime = 604800;

    public IapSaleStatus firstPurchaseStatus;

    public IapSaleStatus multiEpicStatus;

    public IapSaleStatus trainEpicStatus;

    public IapSaleStatus unlimitedEngergy;
    public IapSaleStatus doubleRewardEngergy;

    public IapSaleStatus magicHeadStatus;

    public const int staminaPrice = 8;

    /// <summary>
    /// One status per multi-stage gift; index i belongs to stage i + 2, so stage 1 has no entry and
    /// the list holds GetMultiTrophyCount() - 1 items.
    /// </summary>
    public List<int> multiStageSaleStatus;
    /// <summary>
    /// Sale start times as DateTime strings, parallel to multiStageSaleStatus; an empty string
    /// means no clock is running for that stage.
    /// </summary>
    private string[] multiStageSaleStart;
    private string firstPurchaseStart = string.Empty;

    /// <summary>
    /// Seven days in seconds, measured from each stage gift's entry in multiStageSaleStart.
    /// </summary>
    public const float multiStageExpireTime = 604800;

    /// <summary>
    /// Product ids of purchasable entries, compacted in table order by InitProductIds.
    /// </summary>
    public JSONArray projectIds;

    /// <summary>
    /// Last billing order number issued; it is persisted so numbers keep rising across restarts.
    /// </summary>
    public int billingOrder;

    /// <summary>
    /// Pending billing orders, oldest first; CheckIapOrderFinish works only on the head.
    /// </summary>
    private List<IapOrderData> orderIapDatas;

    /// <summary>
    /// Recovered purchases still to be granted, oldest first.
    /// </summary>
    private List<IapLostData> iapLosts;

    /// <summary>
    /// Must run before InitLocalData, since InitProductIds and CalIapTotal both walk iapDatas.
    /// </summary>
    public void ReadConf()
    {
        iapDatas = JsonUtil.ParseIapDatas();

    }

    public void InitLocalData()
    {
        // Order matters: InitProductIds reads the table and both queues must exist before
        // CheckAfterInit starts polling orders.
        iapRecVersion = PlayerPrefs.GetInt("iapRecVersion", 1);

        billingOrder = PlayerPrefs.GetInt("billingOrder", 0);
        InitProductIds();
        LoadIapOrders();
        LoadIapLosts();

        hasInitIapOnce = PlayerPrefs.GetInt("hasInitIapOnce", 0);

        // Before the first successful product load the purchase counter is reset and written back;
        // afterwards the stored value is kept.
        if (hasInitIapOnce == 0)
        {        
            iapAddCount = 0;
            PlayerPrefs.SetFloat("iapAddCount", this.iapAddCount);
            PlayerPrefs.Save();
        }
        else
        {
            iapAddCount = PlayerPrefs.GetFloat("iapAddCount", 0);
        }

        CalIapTotal();

        // The Load* calls only read prefs; the first-purchase clock itself is started or checked
        // later by CheckAfterInit.
        LoadFirstPurchaseInfo();
        LoadEipcGift();
        LoadMagicGift();
        LoadMultiStageGift();
        LoadTrainGift();
    }

    /// <summary>
    /// An empty or null stored start means the offer has never been shown, so the clock starts now
    /// in the saling state; otherwise the stored start is checked against the seven-day limit.
    /// </summary>
    private void CheckFirstPurchaseInfo()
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

    /// <summary>
    /// The order poll first fires after 0.1 s and then every 60 s; it is not started when the
    /// socket is down at this moment.
    /// </summary>
    public void CheckAfterInit()
    {
        CheckFirstPurchaseInfo();
        if (NetManager.GetInstance().IsWsConnected())
        {
            InvokeRepeating("CheckIapOrderFinish", 0.1f, 60f);
        }
    }

    /// <summary>
    /// The status must be set to loading here, because LoadProducts marks a timeout as failed only
    /// while the status is still loading.
    /// </summary>
    public void init()
    {
        loadPriductsStatus = LoadProductsStatus.loading;
        StartCoroutine(LoadProducts(8f, this));
    }

    private void LoadEipcGift()
    {
        // Missing keys default to saling, so a new install shows every offer as on sale.
        multiEpicStatus = (IapSaleStatus)PlayerPrefs.GetInt("multiEpicStatus", (int)IapSaleStatus.saling);
        trainEpicStatus = (IapSaleStatus)PlayerPrefs.GetInt("trainEpicStatus", (int)IapSaleStatus.saling);
    }

    private void LoadTrainGift()
    {
        unlimitedEngergy = (IapSaleStatus)PlayerPrefs.GetInt("unlimitedEngergy", (int)IapSaleStatus.saling);
        doubleRewardEngergy = (IapSaleStatus)PlayerPrefs.GetInt("doubleRewardEngergy", (int)IapSaleStatus.saling);
    }

    private void LoadMagicGift()
    {
        magicHeadStatus = (IapSaleStatus)PlayerPrefs.GetInt("magicHeadStatus", (int)IapSaleStatus.saling);
    }

    public void SaleUnlimitedEngergy()
    {
        unlimitedEngergy = IapSaleStatus.saled;
        PlayerPrefs.SetInt("unlimitedEngergy", (int)this.unlimitedEngergy);
        PlayerPrefs.Save();
    }

    public bool IsUnlimitSaled()
    {
        if (unlimitedEngergy == IapSaleStatus.saling)
        {
            return false;
        }
        return true;
    }

    public void SaleDoubleReward()
    {
        doubleRewardEngergy = IapSaleStatus.saled;
        PlayerPrefs.SetInt("doubleRewardEngergy", (int)this.doubleRewardEngergy);
        PlayerPrefs.Save();
    }

    public bool IsDoubleSaled()
    {
        if (doubleRewardEngergy == IapSaleStatus.saling)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Brings the stored list up to GetMultiTrophyCount() - 1 entries, filling new slots with
    /// waitSale. Example: with 5 trophies and 2 stored entries the second loop runs for i = 3 and
    /// 4, giving 4 entries for stages 2 to 5.
    /// </summary>
    private void LoadMultiStageGift()
    {
        multiStageSaleStatus = PlayerPrefsX.GetIntList("multiStageSaleStatus");
        if (multiStageSaleStatus.Count == 0)
        {
            for (int i = 1; i < GameDataManager.GetMultiTrophyCount(); i++)
            {
                multiStageSaleStatus.Add((int)IapSaleStatus.waitSale);
            }
            PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
        }
        else if (multiStageSaleStatus.Count < GameDataManager.GetMultiTrophyCount() - 1)
        {
            for (int i = multiStageSaleStatus.Count + 1; i < GameDataManager.GetMultiTrophyCount(); i++)
            {
                multiStageSaleStatus.Add((int)IapSaleStatus.waitSale);
            }
            PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
        }
        // The start array is read with the status count as its size so both arrays share the same
        // indexes.
        multiStageSaleStart = PlayerPrefsX.GetStringArray("multiStageSaleStart", string.Empty, multiStageSaleStatus.Count);
    }

    /// <summary>
    /// Accepts stages 2 to GetMultiTrophyCount(); stage 1 has no gift, so the status index is stage
    /// - 2.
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
    /// Walks the saling gifts from the lowest stage up, filling any missing start time. Each is
    /// checked against the seven-day limit until one has expired; every saling gift after that gets
    /// its clock restarted to now, so only one gift times out per call and the rest start a fresh
    /// seven days. Both arrays are written back only if something expired or a start was filled in.
    /// </summary>
    public void CheckHasStageGiftExpire()
    {
        bool hasSaling = false;
        bool needRecord = false;
        for (int i = 0; i < multiStageSaleStatus.Count; i++)
        {
            if (multiStageSaleStatus[i] == (int)IapSaleStatus.saling)
            {
                if (multiStageSaleStart[i] == string.Empty)
                {
                    multiStageSaleStart[i] = TimeManager.GetInstance().Now().ToString();
                    needRecord = true;
                }
                if (hasSaling)
                {
                    multiStageSaleStart[i] = TimeManager.GetInstance().Now().ToString();
                }
                else
                {
                    // A start filled in just above is also checked here and yields an elapsed time
                    // near zero.
                    TimeSpan ts = TimeManager.GetInstance().Now() - Convert.ToDateTime(multiStageSaleStart[i]);
                    if (ts.TotalSeconds >= multiStageExpireTime)
                    {
                        multiStageSaleStart[i] = string.Empty;
                        multiStageSaleStatus[i] = (int)IapSaleStatus.expire;
                        hasSaling = true;
                    }
                }
            }
        }
        if (hasSaling || needRecord)
        {
            PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
            PlayerPrefsX.SetStringArray("multiStageSaleStart", multiStageSaleStart);
        }
    }

    /// <summary>
    /// Clamped at 0 so callers never see a negative countdown; the stage's start string must hold a
    /// date, which is true while it is saling.
    /// </summary>
    public float GetStageGiftLeftTime(int stage)
    {
        TimeSpan ts = TimeManager.GetInstance().Now() - Convert.ToDateTime(multiStageSaleStart[stage-2]);
        float time = multiStageExpireTime - (float)ts.TotalSeconds;
        if (time < 0)
        {
            time = 0;
        }
        return time;
    }

    /// <summary>
    /// Expiring one gift restarts the clock of every gift that is still saling.
    /// </summary>
    public void SetStageGiftExpire(int stage)
    {
        multiStageSaleStart[stage - 2] = string.Empty;
        multiStageSaleStatus[stage - 2] = (int)IapSaleStatus.expire;
        for (int i = 0; i < multiStageSaleStatus.Count;i++)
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
    /// Scans from the highest stage down, returning the newest gift on sale. Example: statuses
    /// [saled, saling, saling] give i = 2 and stage 4; -1 means none is on sale.
    /// </summary>
    public int GetMultiStageGift()
    {
        for (int i = multiStageSaleStatus.Count - 1; i >= 0; i--)
        {
            if (multiStageSaleStatus[i] == (int)IapSaleStatus.saling)
            {
                return i + 2;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns true for waitSale and expire as well as saled; the stage must be at least 2.
    /// </summary>
    public bool IsMutiStageSaled(int stage)
    {
        if (multiStageSaleStatus[stage-2] == (int)IapSaleStatus.saling)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Selling one stage gift puts every expired gift back on sale and restarts the clock of every
    /// gift on sale, including those just reopened.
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
    /// Unlike SetStageGiftExpire, this keeps the stage's start string and leaves the other clocks
    /// untouched; the start array is saved as it stands.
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
        PlayerPrefs.SetInt("multiEpicStatus", (int)this.multiEpicStatus);
        PlayerPrefs.Save();
    }

    public bool IsMutiEpicGiftSaled()
    {
        if (multiEpicStatus == IapSaleStatus.saling)
        {
            return false;
        }
        return true;
    }

    public void SaleTrainEpicGift()
    {
        trainEpicStatus = IapSaleStatus.saled;
        PlayerPrefs.SetInt("trainEpicStatus", (int)this.trainEpicStatus);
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
        PlayerPrefs.SetInt("magicHeadStatus", (int)this.magicHeadStatus);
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


    private void LoadFirstPurchaseInfo()
    {
        firstPurchaseStart = PlayerPrefs.GetString("firstPurchaseStart",string.Empty);
        firstPurchaseStatus = (IapSaleStatus)PlayerPrefs.GetInt("firstPurchaseStatus", (int)IapSaleStatus.saling);
    }

    public void CheckFirstPurchaseExpire()
    {
        if (firstPurchaseStatus == IapSaleStatus.saling)
        {
            // The stored start string is parsed back with Convert.ToDateTime, so it must be in the
            // form DateTime.ToString produced.
            TimeSpan ts = TimeManager.GetInstance().Now() - Convert.ToDateTime(firstPurchaseStart);
            if (ts.TotalSeconds >= firstPurchaseExpireTime)
            {
                firstPurchaseStatus = IapSaleStatus.expire;
                PlayerPrefs.SetInt("firstPurchaseStatus", (int)this.firstPurchaseStatus);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Not clamped: until CheckFirstPurchaseExpire runs, a passed deadline gives a negative value;
    /// any status other than saling gives 0.
    /// </summary>
    public float GetFirstPurchaseLeftTime()
    {
        if (firstPurchaseStatus == IapSaleStatus.saling)
        {
            TimeSpan ts = TimeManager.GetInstance().Now() - Convert.ToDateTime(firstPurchaseStart);
            return firstPurchaseExpireTime - (float)ts.TotalSeconds;
        }
        return 0;
    }

    public void SaleFirstPurchase()
    {
        firstPurchaseStatus = IapSaleStatus.saled;
        PlayerPrefs.SetInt("firstPurchaseStatus", (int)this.firstPurchaseStatus);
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

    private void CalIapTotal()
    {
        iapTotal = 0;
        for (int i = 0; i < iapDatas.Count;i++)
        {
            if (iapDatas[i].useIap == 1)
            {
                iapTotal++;
            }
        }
    }

    /// <summary>
    /// Polls every 0.5 s for up to maxWaitTime seconds; with the 8 s from init that is 16 checks at
    /// 0, 0.5, … 7.5 s. It stops at the first non-empty product node, copies each purchasable
    /// product's price and marks success; a timeout marks failure only if the status is still
    /// loading.
    /// </summary>
    public IEnumerator LoadProducts(float maxWaitTime, MonoBehaviour whoDoTt = null)
    {
        float waitLoadTime = 0;
        float interval = 0.5f;

        // Clearing first means a node left from an earlier request cannot count as this request's
        // answer.
        this.m_pruducts = null;
        Debug.Log("send RequestProducts now!");
        GameSDKManager.GetInstance().RequestProducts(whoDoTt, 1, -1, 0);
        while (waitLoadTime < maxWaitTime)
        {
            if (this.m_pruducts != null)
            {
                Debug.Log("data:!" + this.m_pruducts.ToString());
            }
            else
            {
                Debug.Log("no data:!");
            }

            if (this.m_pruducts != null && this.m_pruducts.Count > 0)
            {
                for (int i = 0; i < iapDatas.Count; i++)
                {
                    if (iapDatas[i].useIap == 1)
                    {
                        // The price node's text is stored with its quote marks removed; the same
                        // loop index i is passed on, so prices land on the matching table entries.
                        string priceTmp = this.m_pruducts[iapDatas[i].productid]["price"].ToString().Replace("\"", string.Empty);
                        SetPayDataLocalPrice(i, priceTmp);
                    }
                }
                this.loadPriductsStatus = LoadProductsStatus.loadSuccess;

                if (this.hasInitIapOnce == 0)
                {
                    this.hasInitIapOnce = 1;
                    PlayerPrefs.SetInt("hasInitIapOnce", this.hasInitIapOnce);
                    PlayerPrefs.Save();
                }
                break;
            }
            waitLoadTime += interval;
            yield return new WaitForSeconds(interval);
        }

        if (this.loadPriductsStatus == LoadProductsStatus.loading)
        {
            Debug.LogError("load iap failed,time out!");
            this.loadPriductsStatus = LoadProductsStatus.loadFailed;
        }

    }

    /// <summary>
    /// Filling this field is what ends the wait loop in LoadProducts.
    /// </summary>
    public void ProductsCallback(JSONNode products)
    {
        m_pruducts = products;
    }

    /// <summary>
    /// An index outside the table is ignored.
    /// </summary>
    private void SetPayDataLocalPrice(int index, string price)
    {
        if (index >= 0 && index < iapDatas.Count)
        {
            iapDatas[index].price = price;
        }

    }

    public int GetIapDataCount()
    {
        return iapDatas.Count;
    }

    /// <summary>
    /// id is 1-based: id 1 returns iapDatas[0]; 0 or anything past the count returns null.
    /// </summary>
    public IapData GetIapData(int id)
    {
        if (id < 1 || id > iapDatas.Count)
        {
            return null;
        }

        return iapDatas[id-1];
    }

    //添加一次购买，增加统计计数
    public void AddIapCount(float count)
    {
        // Adds to the persisted running total and saves immediately.
        iapAddCount += count;
        PlayerPrefs.SetFloat("iapAddCount", this.iapAddCount);
        PlayerPrefs.Save();
    }

    public void SetIapAddCount(float value)
    {
        iapAddCount = value;
        PlayerPrefs.SetFloat("iapAddCount", this.iapAddCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Grants 20 each of the two props through ChangePropOffline.
    /// </summary>
    public void SaleToolsPack()
    {
        GameDataManager.ChangePropOffline(GamePropType.nowind, 20);
        GameDataManager.ChangePropOffline(GamePropType.roomin, 20);
    }

    /// <summary>
    /// Requires both the success status and a non-empty product node.
    /// </summary>
    public bool IsLoadProductsSuc()
    {            
        if (loadPriductsStatus != LoadProductsStatus.loadSuccess || this.m_pruducts == null || this.m_pruducts.Count <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The product is looked up through the SDK manager's IAP instance. The counter is raised and
    /// saved before the order is built, so a number is never reissued after a restart; past
    /// 99999999 it wraps to 1. Ids are eight-digit and zero-padded, e.g. 42 becomes "00000042".
    /// </summary>
    public IapOrderData GeneralBillingOrder(int iapId, Action<NetAckData> iapCallback)
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        billingOrder++;
        if (billingOrder > 99999999)
        {
            billingOrder = 1;
        }
        PlayerPrefs.SetInt("billingOrder", billingOrder);
        PlayerPrefs.Save();
        string order = billingOrder.ToString().PadLeft(8, '0');
        IapOrderData data = new IapOrderData();
        data.iId = iapId;
        data.orderId = order;
        data.productId = iapData.productid;
        // The callback lives only in memory; SaveOrders writes iid, oid, pid and repeat, so orders
        // restored after a restart have no callback.
        data.iapCallback = iapCallback;
        orderIapDatas.Add(data);
        SaveOrders();
        return data;
    }

    /// <summary>
    /// Example: entries 1 to 3 with useIap 1, 0, 1 give projectIds [product 1, product 3], with no
    /// gaps.
    /// </summary>
    private void InitProductIds()
    {
        projectIds = new JSONArray();
        int idsIndex = 0;
        for (int i = 0; i < GetIapDataCount(); i++)
        {
            IapData data = GetIapData(i + 1);
            if (data.useIap == 1)
            {
                projectIds[idsIndex] = data.productid;
                idsIndex++;
            }
        }
    }

    /// <summary>
    /// Rewrites the whole pending list under "iapOrders" as a JSON array; every change to the list
    /// calls it.
    /// </summary>
    private void SaveOrders()
    {
        JSONArray ordersJson = new JSONArray();
        for (int i = 0; i < orderIapDatas.Count; i++)
        {
            JSONClass jc = new JSONClass();
            jc.Add("iid", new JSONData(orderIapDatas[i].iId));
            jc.Add("oid", new JSONData(orderIapDatas[i].orderId));
            jc.Add("pid", new JSONData(orderIapDatas[i].productId));
            jc.Add("repeat", new JSONData(orderIapDatas[i].repeat));
            ordersJson.Add(jc);
        }

        PlayerPrefs.SetString("iapOrders", ordersJson.ToString());
        PlayerPrefs.Save();

        Debug.LogWarning("orders=" + ordersJson.ToString());
    }

    /// <summary>
    /// Null, empty, "{}" and "[]" all give an empty list; iid and repeat are read only when
    /// present.
    /// </summary>
    private void ConverStringToOrder(string order)
    {
        orderIapDatas = new List<IapOrderData>();
        if (order == null || order == string.Empty || order == "{}" || order == "[]")
        {
            return;
        }
        JSONNode ordersJson = JSON.Parse(order);
        if (ordersJson.Count == 0 || ordersJson == null)
        {
            Debug.LogWarning("order parse failed :" + order);
        }
        for (int i = 0; i < ordersJson.Count; i++)
        {
            IapOrderData data = new IapOrderData();
            data.orderId = (string)ordersJson[i]["oid"];
            data.productId = (string)ordersJson[i]["pid"];
            if (ordersJson[i]["iid"] != null)
            {
                data.iId = ordersJson[i]["iid"].AsInt;
            }
            if (ordersJson[i]["repeat"] != null)
            {
                data.repeat = ordersJson[i]["repeat"].AsInt;
            }
            
            orderIapDatas.Add(data);
        }
    }

    /// <summary>
    /// Removes the first order with that id only and saves even when none matched.
    /// </summary>
    public void RemoveIapOrder(string orderId)
    {
        for (int i = 0; i < orderIapDatas.Count;i++)
        {
            if (orderIapDatas[i].orderId == orderId)
            {
                orderIapDatas.RemoveAt(i);
                break;
            }
        }
        SaveOrders();
    }

    public bool IsContainsOrder(string orderId)
    {
        for (int i = 0; i < orderIapDatas.Count; i++)
        {
            if (orderIapDatas[i].orderId == orderId)
            {
                return true;
            }
        }
        return false;
    }

    public IapOrderData GetIapOrder(string oid)
    {
        for (int i = 0; i < orderIapDatas.Count; i++)
        {
            if (orderIapDatas[i].orderId == oid)
            {
                return orderIapDatas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The "[]" default makes a fresh install load as an empty list.
    /// </summary>
    private void LoadIapOrders()
    {
        string order = PlayerPrefs.GetString("iapOrders", "[]");
        ConverStringToOrder(order);
    }

    /// <summary>
    /// Unlike the Sale* methods, these setters only write the pref without calling
    /// PlayerPrefs.Save; the value reaches disk with the next Save call.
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
    /// Rejects a list shorter than the current one and copies GetMultiTrophyCount() - 1 entries;
    /// start times are left as they are.
    /// </summary>
    public void SetMultiStageListStatus(List<int> status)
    {
        if (status.Count < multiStageSaleStatus.Count)
        {
            Debug.LogError("SetMultiStageListStatus failed");
            return;
        }
        for (int i = 0; i < GameDataManager.GetMultiTrophyCount() - 1; i++)
        {
            multiStageSaleStatus[i] = status[i];
        }
        PlayerPrefsX.SetIntList("multiStageSaleStatus", multiStageSaleStatus);
    }

    public void AddIapRecVersion()
    {
        this.iapRecVersion++;
        PlayerPrefs.SetInt("iapRecVersion", this.iapRecVersion);
        PlayerPrefs.Save();
    }

    public void SetIapRecVersion(int value)
    {
        this.iapRecVersion = value;
        PlayerPrefs.SetInt("iapRecVersion", this.iapRecVersion);
        PlayerPrefs.Save();
    }

    #region 充值相关
    /// <summary>
    /// The server message id comes from the product entry and the send waits up to 20 s for an
    /// acknowledgement, which goes to ack.
    /// </summary>
    public void DoIapTrans(int iapId, Action<NetAckData> ack)
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);

        TransactonData tranData = GenenralTransData(iapData);
        NetManager.GetInstance().SendTransToWs(iapData.msgId, tranData, ack, null, 20f, false);
    }

    /// <summary>
    /// Same transaction as DoIapTrans, but the acknowledgement goes to LostTransSucCallback, which
    /// queues the purchase in iapLosts.
    /// </summary>
    public void DoLostIapTrans(int iapId)
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);

        TransactonData tranData = GenenralTransData(iapData);
        NetManager.GetInstance().SendTransToWs(iapData.msgId, tranData, LostTransSucCallback, null, 20f, false);
    }

    /// <summary>
    /// Diamond and gold counts overwrite, so the last matching item wins; equipment and head items
    /// are added one by one; a chest item rolls its awards for the current multi stage and merges
    /// them. Items of any other award type add nothing.
    /// </summary>
    private TransactonData GenenralTransData(IapData iapData)
    {
        TransactonData tranData = new TransactonData();
        tranData.iId = iapData.id;
        tranData.price = iapData.rmb;
        for (int i = 0; i < iapData.iapContents.Count; i++)
        {
            if (iapData.iapContents[i].awType == AwardType.diamond)
            {
                tranData.diamond = iapData.iapContents[i].count;
            }
            else if (iapData.iapContents[i].awType == AwardType.gold)
            {
                tranData.coin = iapData.iapContents[i].count;
            }
            else if (iapData.iapContents[i].awType == AwardType.equip)
            {
                EquipTrans equip = new EquipTrans(iapData.iapContents[i].awId, iapData.iapContents[i].count);
                TransactionManager.AddEquipTrans(tranData, equip);
            }
            else if (iapData.iapContents[i].awType == AwardType.chest)
            {
                GameChestDataManager.GetInstance().GeneralChestAwards(iapData.iapContents[i].awId, GameDataManager.GetMultiStage());
                GameChestDataManager.GetInstance().GenenralTransData(tranData, true);
            }
            else if (iapData.iapContents[i].awType == AwardType.head)
            {
                HeadInfo head = HeadManager.GetHeadInfo(iapData.iapContents[i].awId);
                TransactionManager.AddHeadField(tranData, head);
            }
        }
        return tranData;
    }

    /// <summary>
    /// Runs every 60 s and handles only the head order. Below GameConfig.iapOrderRepeat it drops
    /// the callback, raises repeat and asks the SDK to check the order; at the limit the order is
    /// removed. With a limit of 3, an order at 0 is checked on three ticks and removed on the
    /// fourth.
    /// </summary>
    private void CheckIapOrderFinish()
    {
        if (orderIapDatas.Count == 0)
        {
            return;
        }
        
        if (orderIapDatas[0].repeat >= GameConfig.iapOrderRepeat)
        {
            orderIapDatas.RemoveAt(0);
        }
        else
        {
            orderIapDatas[0].iapCallback = null;
            orderIapDatas[0].repeat++;
            GameSDKManager.GetInstance().CheckBillingFinish(orderIapDatas[0]);
        }
        SaveOrders();
    }

    public void LostTransSucCallback(NetAckData ack)
    {
        // Only a delivered resend is shown as recovered; a failed one stays stored and is resent.
        if (ack.code != ServerRetCode.success && ack.code != ServerRetCode.transHasSuc)
        {
            return;
        }
        // The original transaction is found by its client sequence and message id; its product id
        // and chest awards are what get queued.
        TransSeqData trans = NetManager.GetInstance().GetTransSeqData(ack.cseq, ack.msgId);
        if (trans == null)
        {
            Debug.LogError("failed in lost callback: trans seq is null:cseq=" + ack.cseq + ",msgid=" + ack.msgId);
            return;
        }
        // Appends to the queue and saves it, for callers to read with TopIapLosts and remove with
        // PopIapLosts.
        AddIapLosts(trans.iId, trans.chest);
    }        


    /// <summary>
    /// Same empty-input rules as ConverStringToOrder; chest is read only when present.
    /// </summary>
    private void ConverStringToLosts(string losts)
    {
        iapLosts = new List<IapLostData>();
        if (losts == null || losts == string.Empty || losts == "{}" || losts == "[]")
        {
            return;
        }
        JSONNode lostsJson = JSON.Parse(losts);
        if (lostsJson.Count == 0 || lostsJson == null)
        {
            Debug.LogWarning("order parse failed :" + losts);
        }
        for (int i = 0; i < lostsJson.Count; i++)
        {
            IapLostData data = new IapLostData();
            data.iapId = lostsJson[i]["iapId"].AsInt;
            if (lostsJson[i]["chest"] != null)
            {
                data.chest = lostsJson[i]["chest"].AsObject;
            }

            iapLosts.Add(data);
        }
    }

    /// <summary>
    /// Expects at least one entry; check GetIapLostCount or TopIapLosts first.
    /// </summary>
    public void PopIapLosts()
    {
        iapLosts.RemoveAt(0);
        SaveIapLosts();
    }

    /// <summary>
    /// Rewrites the whole queue under "iapLosts", omitting the chest key for entries without one.
    /// </summary>
    private void SaveIapLosts()
    {
        JSONArray ordersJson = new JSONArray();
        for (int i = 0; i < iapLosts.Count; i++)
        {
            JSONClass jc = new JSONClass();
            jc.Add("iapId", new JSONData(iapLosts[i].iapId));
            if (iapLosts[i].chest != null)
            {
                jc.Add("chest", iapLosts[i].chest);
            }
            ordersJson.Add(jc);
        }

        PlayerPrefs.SetString("iapLosts", ordersJson.ToString());
        PlayerPrefs.Save();

        Debug.LogWarning("iapLosts=" + ordersJson.ToString());
    }

    /// <summary>
    /// Appends, then writes the whole queue in the same format SaveIapLosts uses.
    /// </summary>
    private void AddIapLosts(int iapId, JSONClass chest) 
    {
        IapLostData data = new IapLostData();
        data.iapId = iapId;
        data.chest = chest;
        iapLosts.Add(data);
        JSONArray ordersJson = new JSONArray();
        for (int i = 0; i < iapLosts.Count; i++)
        {
            JSONClass jc = new JSONClass();
            jc.Add("iapId", new JSONData(iapLosts[i].iapId));
            if (iapLosts[i].chest != null)
            {
                jc.Add("chest", iapLosts[i].chest);
            }
            ordersJson.Add(jc);
        }

        PlayerPrefs.SetString("iapLosts", ordersJson.ToString());
        PlayerPrefs.Save();

        Debug.LogWarning("iapLosts=" + ordersJson.ToString());
    }

    /// <summary>
    /// Peeks at the oldest entry without removing it; null when the queue is empty.
    /// </summary>
    public IapLostData TopIapLosts()
    {
        if (iapLosts.Count == 0)
        {
            Debug.LogWarning("not have lost here");
            return null;
        }
        return iapLosts[0];
    }

    public int GetIapLostCount()
    {
        return iapLosts.Count;
    }

    private void LoadIapLosts()
    {
        string lost = PlayerPrefs.GetString("iapLosts", "[]");
        ConverStringToLosts(lost);
    }

    

    #endregion 充值相关
}
