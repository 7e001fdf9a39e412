/*
 * Loads recharge and strength data, splits the recharge entries into diamond, gold and gift lists,
 * then waits a limited time for a store product list so it can fill in local prices. All state is
 * static and shared. InitRechargeDataList builds the lists and starts the LoadProducts coroutine.
 * ProductsCallback stores the parsed product JSON, which that coroutine polls for. The load status
 * moves from notStart to loading, then to loadSuccess or loadFailed.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections;

public class RechargeDataManager
{
	/// <summary>
	/// Full recharge list in parsed order; LoadProducts and SetPayDataLocalPrice index into this
	/// list, not the per-type lists.
	/// </summary>
	private static List<RechargeData> rechargeDataList;
	private static List<RechargeData> goldDataList;
	private static List<RechargeData> diamondDataList;
	private static List<RechargeData> giftDataList;
	private static List<StrengthData> strengthDataList;
	/// <summary>
	/// Reset to null at the start of each load, so only a callback arriving after that point
	/// counts.
	/// </summary>
	public static SimpleJSON.JSONNode m_pruducts = null;
	public static LoadProductsStatus loadPriductsStatus = LoadProductsStatus.notStart;
	/// <summary>
	/// Must run before any getter or count method, since they read the lists built here without
	/// null checks.
	/// </summary>
	public static void InitRechargeDataList(MonoBehaviour whoDoTt){
		rechargeDataList = JsonUtil.ParseRechargeDatas();		
		loadPriductsStatus = LoadProductsStatus.notStart;
		
		diamondDataList = new List<RechargeData> ();
		goldDataList = new List<RechargeData> ();
		giftDataList = new List<RechargeData> ();
		for(int i = 0,imax = rechargeDataList.Count;i < imax ;i ++){
			RechargeData data = rechargeDataList[i];
			// A negative giftId marks a plain currency pack; any type other than diamond goes to
			// the gold list.
			if(data.giftId < 0){
				if(data.type == CurrencyType.diamond){
					diamondDataList.Add(data);
				}else{
					goldDataList.Add(data);
				}
			}
			else
			{
				giftDataList.Add(data);
			}
		}

		strengthDataList = JsonUtil.ParseStrengthDatas ();

		// Set before the coroutine starts so its final check can tell a timeout from a success.
		loadPriductsStatus = LoadProductsStatus.loading;
		whoDoTt.StartCoroutine (LoadProducts(3f,whoDoTt));
	}

	public static bool IsLoadProductsSuc(){
		if (loadPriductsStatus == LoadProductsStatus.loadSuccess && m_pruducts != null && m_pruducts.Count > 0) {
			return true;
		}
		return false;
	}

	public static IEnumerator LoadProducts(float maxWaitTime,MonoBehaviour whoDoTt)
	{
		float delay = 0;
		float interval = 0.5f;
		m_pruducts = null;
		GameSDKManager.s_instance.RequestProducts1 (whoDoTt, 1, -1, 0);
		// With maxWaitTime 3 and interval 0.5, the check runs at delay 0, 0.5 through 2.5, six
		// polls over about three seconds.
		while (delay < maxWaitTime)
		{
			if (m_pruducts != null && m_pruducts.Count > 0) {
				int listCount  = GetRechargeDataList ().Count;
				for (int i = 0; i < listCount; i++) {
					RechargeData data = GetRechargeData (i);
					// The JSON string form keeps its quotes, so they are stripped. The per-type
					// lists hold the same objects, because RechargeData must be a reference type
					// for the price setters to compile, so they see these prices too.
					string loacPrice = m_pruducts [data.productid] ["price"].ToString().Replace("\"",string.Empty);
					SetPayDataLocalPrice (i,loacPrice);
				}
				loadPriductsStatus = LoadProductsStatus.loadSuccess;
				break;
			}

			delay += interval;
			yield return new WaitForSeconds(interval);
		}
		// Only a load still marked loading becomes loadFailed; a success keeps its status.
		if (loadPriductsStatus == LoadProductsStatus.loading) {			
			loadPriductsStatus = LoadProductsStatus.loadFailed;
		}
	}

	public static StrengthData GetStrengthData(int index)
	{
		// An out-of-range index logs an error and returns null, while the gold, diamond and gift
		// getters return null silently.
		if (index < 0 || index >= strengthDataList.Count) {
			Debug.LogError("GetStrengthData failed, index=" + index);
			return null;
		}
		return strengthDataList [index];
	}
	public static int GetStrengthDataCount()
	{
		return strengthDataList.Count;
	}

	/// <summary>
	/// CurrencyType.gold 购买金币数据
	/// CurrencyType.diamond 购买钻石数据
	/// </summary>
	/// <returns>The recharge data.</returns>
	/// <param name="type">CurrencyType.gold, CurrencyType.diamond</param>
	public static RechargeData GetRechargeData(CurrencyType type,int index)
	{
		if (type == CurrencyType.gold) {
			return GetGoldData (index);
		} else
			return GetDiamondData (index);
	}

	/// <summary>
	/// Unlike the typed getters, this has no range check, so a bad index throws.
	/// </summary>
	public static RechargeData GetRechargeData(int index)
	{
		return rechargeDataList [index];
	}

	/// <summary>
	/// 获取所有充值数据
	/// </summary>
	public static List<RechargeData> GetRechargeDataList(){
		return rechargeDataList;
	}

	public static RechargeData GetGoldData(int index)
	{
		if (index < 0 || index >= goldDataList.Count) {
			return null;
		}
		return goldDataList [index];
	}
	public static int GetGoldDatasCount()
	{
		return goldDataList.Count;
	}

	public static void SetGoldDataLocalPrice(int index,String price){
		if (index < 0 || index >= goldDataList.Count) {
			return;
		}
		goldDataList[index].price = price;
	}

	public static void SetPayDataLocalPrice(int index,String price){
		if (index < 0 || index >= rechargeDataList.Count) {
			return;
		}
		rechargeDataList[index].price = price;
	}

	public static RechargeData GetDiamondData(int index)
	{
		if (index < 0 || index >= diamondDataList.Count) {
			return null;
		}
		return diamondDataList [index];
	}
	public static int GetDiamondDatasCount()
	{
		return diamondDataList.Count;
	}
	public static void SetDiamondDataLocalPrice(int index,String price){
		if (index < 0 || index >= diamondDataList.Count) {
			return;
		}
		diamondDataList[index].price = price;
	}

	/// <summary>
	/// LoadProducts picks this result up on its next poll, if it is still waiting.
	/// </summary>
	public static void ProductsCallback(string products){		
		m_pruducts = SimpleJSON.JSON.Parse (products);
	}


	public static RechargeData GetGiftData(int index)
	{
		if (index < 0 || index >= giftDataList.Count) {
			return null;
		}
		return giftDataList [index];
	}
	public static int GetGiftDatasCount()
	{
		return giftDataList.Count;
	}
}
