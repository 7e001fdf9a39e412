/*
 * Keeps a queue of pending transactions across restarts by storing it in PlayerPrefs. The
 * "transKeys" entry holds a JSON array of record keys, and each key, built from cseq followed by
 * msgId, holds one record as JSON. Init must run first, since it creates the in-memory lists and
 * reloads them from storage. AddTransation, UpdateTransation and RemoveTransData then change the
 * lists and the stored entries together and call PlayerPrefs.Save. The static helpers fill a
 * TransactonData by merging equipment counts and listing head indices.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// 交易序列号数据结构
public class TransSeqData 
{
	public int cseq = -1;
	public string msgId;
	/// <summary>
	/// Only cseq, msgId, iId, start, data and chest are written to PlayerPrefs; expire is not
	/// stored, so it is 0 on records rebuilt by Init.
	/// </summary>
	public float expire;
    public int iId = -1;
    public string start = string.Empty;
	public JSONClass data;
    public JSONClass chest;
}

public class EquipTrans
{
	public EquipTrans(int id, int cnt)
	{
		equipId = id;
		count = cnt;
	}
	public int equipId = -1;
	public int count;
}

public class TransactonData
{
    public int coin;
    public int diamond;
    public int stamina;
    public int nowind;
    public int roomin;
    public int bullseye;
    public float iapTotal;
	public List<EquipTrans> equips;
	public float price;
	public int cost;
    public List<ChestAward> chest;
    public int extendIFiled;
    public int iId = -1;
    public string heads = string.Empty;
    public string extendSFiled = string.Empty;
}


public class TransactionManager : MonoBehaviour
{	
	/// <summary>
	/// Records in load and add order; UpdateTransation and GetTransData(index) depend on this
	/// order.
	/// </summary>
	List<TransSeqData> transDatas;
	/// <summary>
	/// In-memory copy of the stored key array; the stored array is rebuilt whole from this list
	/// whenever keys change.
	/// </summary>
	List<string> transKeys;
    public int transCount = 0;
	
	public void Init()
	{
        //读取本地序列号key的字符串形式json
        transKeys = new List<string>();
        transDatas = new List<TransSeqData>();

        string keys =  PlayerPrefs.GetString("transKeys",string.Empty);
        // A missing key array means an empty queue.
        if (string.Empty == keys)
        {   
            return; 
        }
        //反序列化本地key的json到对象key
        JSONNode js = JSONNode.Parse(keys);
        for (int i = 0; i < js.Count; i++)
		{
			// A key whose record is missing is still kept in transKeys but gets no TransSeqData,
			// so the two lists can differ in length.
			string value = PlayerPrefs.GetString((string)js[i],string.Empty);
			if (value!=string.Empty)
			{
				TransSeqData data = new TransSeqData();
				JSONNode obj = JSON.Parse(value) ;
				data.cseq = obj["cseq"].AsInt;
				data.msgId = (string)obj["msgId"];
                data.iId = obj["iId"].AsInt;
                data.start = obj["start"];
				data.data = obj["data"].AsObject;
                if (obj["chest"] != null)
                {
                     data.chest = obj["chest"].AsObject;
                }
                
				transDatas.Add(data);
			
			}
			transKeys.Add((string)js[i]);
		}
	}
	
	/// <summary>
	/// 添加交易序列(本地缓存)
	/// </summary>
	public void AddTransation(TransSeqData transData)
	{
		if (transData == null) 
		{ 
			Debug.LogError("transdata is null!"); 
			return; 
		}

        Debug.Log("add transdata!");

		//本地key进入list
		string key = transData.cseq.ToString() + transData.msgId;
		transKeys.Add(key);
		JSONArray ja = new JSONArray();
		for (int i = 0; i < transKeys.Count; i++)
		{
		    ja.Add(new JSONData(transKeys[i]));
		}
        //序列化list对象得本地字符串key的json
		PlayerPrefs.SetString("transKeys", ja.ToString());
        Debug.Log("jsKeys:"+ja.ToString());
		
        JSONClass sendTr = new JSONClass();
		sendTr.Add("cseq", new JSONData(transData.cseq));		
		sendTr.Add("msgId",new JSONData(transData.msgId));

        //add ilevel
        sendTr.Add("iId", new JSONData(transData.iId));
        sendTr.Add("start", new JSONData(transData.start));

        sendTr.Add("data",transData.data);

        if (transData.chest!=null)
        {
            sendTr.Add("chest", transData.chest);
        }

        transDatas.Add(transData);
		//序列化交易对象key的json
        PlayerPrefs.SetString(key, sendTr.ToString());

        Debug.LogWarning("keys:"+key+",jsdata:"+sendTr.ToString());
        PlayerPrefs.Save();
	}

    /// <summary>
    /// 更新交易序列(本地缓存)
    /// </summary>
    public void UpdateTransation(TransSeqData transData)
    {
        if (transData == null)
        {
            Debug.LogError("transdata is null!");
            return;
        }

        Debug.Log("add transdata!");

        //本地key进入list
        string key = transData.cseq.ToString() + transData.msgId;

        JSONClass sendTr = new JSONClass();
        sendTr.Add("cseq", new JSONData(transData.cseq));
        sendTr.Add("msgId", new JSONData(transData.msgId));
		
        //add ilevel
        sendTr.Add("iId", new JSONData(transData.iId));
        sendTr.Add("start", new JSONData(transData.start));
        sendTr.Add("data", transData.data);
        if (transData.chest != null)
        {
            sendTr.Add("chest", transData.chest);
        }

        // Drops the first in-memory record instead of searching for the matching one, so the
        // updated record must be at the front; on an empty list RemoveAt throws
        // ArgumentOutOfRangeException. The new record goes to the back.
        transDatas.RemoveAt(0);
        transDatas.Add(transData);
        //序列化交易对象key的json
        PlayerPrefs.SetString(key, sendTr.ToString());

        Debug.LogWarning("update transactions key:" + key + ",jsdata:" + sendTr.ToString());
        PlayerPrefs.Save();
    }
	
	/// <summary>
	/// 获取交易序列
	/// </summary>
	/// <returns>The trans data.</returns>
	/// <param name="cseq">Cseq.</param>
	/// <param name="msgId">Message identifier.</param>
	public TransSeqData GetTransData(int cseq,string msgId)
	{
		// Linear scan that returns the first record matching both cseq and msgId, or null.
		for (int i = 0; i < transDatas.Count; i++)
		{
			if(cseq == transDatas[i].cseq && msgId == transDatas[i].msgId)
			{
				return transDatas[i];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 移除本地保存的交易对象序列
	/// </summary>
	/// <param name="cseq">Cseq.</param>
	/// <param name="msgId">Message identifier.</param>
	public void RemoveTransData (int cseq,string msgId)
    {
        Debug.Log("remove transdata!");

		string key = cseq.ToString() + msgId;

        JSONArray ja = new JSONArray();        
        int rmIndex = -1;        

        //遍历本地key
        while(rmIndex < transKeys.Count - 1)
        {
            rmIndex++;
            if (transKeys[rmIndex] == key)
            {
                //剔除已同步的key
                transKeys.RemoveAt(rmIndex);
                break;
            }         
        }

        //序列化list对象得本地字符串key的json
        for (int i = 0; i < transKeys.Count; i++)
        {
            ja.Add(new JSONData(transKeys[i]));
        }
        PlayerPrefs.SetString("transKeys", ja.ToString());
        Debug.Log("jsKeys:"+ja.ToString());


        //移除对应的本地交易对象数据
        TransSeqData rmData = GetTransData(cseq, msgId);
        if (rmData != null)
        {
            transDatas.Remove(rmData);
        }
        
        //删除本地缓存的交易对象
        if (PlayerPrefs.HasKey(key)==true)
        {
            PlayerPrefs.DeleteKey(key);
        }

         PlayerPrefs.Save();
    }
	
	/// <summary>
	/// Adds the equip trans.
	/// </summary>
	/// <param name="transData">Data.</param>
	/// <param name="equip">Equip.</param>
	public static void AddEquipTrans (TransactonData transData, EquipTrans equip)
	{
        // A null list is created holding just this item.
        if(transData.equips == null)
        {
            transData.equips = new List<EquipTrans>();
            transData.equips.Add(equip);
        }
        else
        {
            // Merges by equipId: if the list holds id 5 with count 2, adding id 5 with count 3
            // leaves one entry with count 5, and the passed object is not stored.
            for (int i = 0; i < transData.equips.Count; i++)
            {
                if(transData.equips[i].equipId == equip.equipId)
                {
                    transData.equips[i].count +=equip.count;
                    return;
                }                   
            }

            transData.equips.Add(equip); 
        }       
	}

    /// <summary>
    /// 添加头像购买字段
    /// </summary>
    /// <returns>The head field.</returns>
    /// <param name="transData">Data.</param>
    /// <param name="headInfo">Head info.</param>
    public static TransactonData AddHeadField(TransactonData transData,HeadInfo headInfo)
    {
        JSONArray jaHeadInfo = new JSONArray();

        // Collects every head index that is unlocked or whose info id matches the bought head's
        // id. With heads 0 and 2 unlocked and head 4 being bought, the array holds 0, 2 and 4.
        for (int i = 0; i < HeadManager.GetHeadTotal(); i++)
        {         
            if (HeadManager.IsHeadUnlock(i) == true || HeadManager.GetHeadInfo(i).id == headInfo.id)
            {  
                    jaHeadInfo.Add(new JSONData(i));
            }           
        }

        // Stores the JSON text and returns the same object it was given.
        transData.heads = jaHeadInfo.ToString();

        return transData;
    }
	
	/// <summary>
	/// 获取交易对象的数量
	/// </summary>
	public int GetTransDataCount()
	{
		return transDatas.Count;
	}
	
	public TransSeqData GetTransData(int index)
	{
		// The index follows transDatas order; an out-of-range index throws.
		return transDatas[index];
	}
}
