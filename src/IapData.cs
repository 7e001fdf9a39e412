/*
 * IapData describes one purchasable product and lists its rewards as IapContentData items. Each
 * reward defaults to gold with award id -1.
 */
using System.Collections.Generic;
using UnityEngine;


public class IapContentData
{
	public int count;
	public int orgcount;
	public AwardType awType = AwardType.gold;
	public int awId = -1;
}


public class IapData
{
	public int id = 0;
	public float rmb = 0;
	public int dimond = 0;
	public int bonus =0;
	public string coinPath;
	public string productid;
	public string umengid;
	public string price;
	public List<IapContentData> iapContents;
	public string desc;
	public int useIap = 1;
	public string msgId = string.Empty;
	public IapType type = IapType.dimond;
}
