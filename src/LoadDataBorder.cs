/*
 * Lets the user enter a six-character code to load another account. ClickBtnLoad uppercases the
 * input and blocks repeat presses for 1.5 seconds. CheckInput then either shows a notice for a
 * wrong length, or sends the code under "acd" with a 10-second timeout and shows a waiting
 * indicator. On a success reply, the returned account replaces the current one and the connection
 * restarts. A failure reply or a timeout hides the indicator and shows a notice.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadDataBorder : BorderBase
{
	public InputField iptLoad;
	/// <summary>
	/// Press guard. It is set on each accepted click and cleared by ReleaseSummit 1.5 seconds
	/// later, whatever the request's outcome.
	/// </summary>
	private bool isSummit;
	private string newAccount = string.Empty;
	private string code = string.Empty;

	private void Start()
	{
		this.iptLoad.text = string.Empty;
	}

	public void ClickBtnLoad()
	{
		if (this.isSummit)
		{
			return;
		}
		this.isSummit = true;
		base.StartCoroutine(this.ReleaseSummit());
		// Uppercasing makes input case-insensitive. For example, "ab12cd" is sent as "AB12CD".
		this.code = this.iptLoad.text.ToUpper();
		if (!this.CheckInput())
		{
			return;
		}
	}

	private IEnumerator ReleaseSummit()
	{
		yield return new WaitForSeconds(1.5f);
		this.isSummit = false;
		yield break;
	}

	private bool CheckInput()
	{
		string value = this.code;
		// Any length other than 6, empty input included, only shows the input prompt and sends
		// nothing.
		if (value.Length != 6)
		{
			GameObject failNoticeBorder = UIBaseManager.PushANewBorder("common/FaileNoticeBorder", null, BorderShowMode.scaleUp, null);
			failNoticeBorder.GetComponent<FailNotice>().SetNotice(DescManager.GetInstance().UserIdInputProm());
			return false;
		}
		TransactonData transData = this.GenenralUseCodeTransData();
		NetManager.GetInstance().SendMsgToWs("acd", transData, new Action<NetAckData>(this.ActiveCodeCb), new Action(this.NetTimeOutCB), 10f, 0);
		UIBaseManager.ShowNetWaiting();
		return true;
	}

	protected TransactonData GenenralUseCodeTransData()
	{
		// The code travels in extendSFiled of the transaction data.
		return new TransactonData
		{
			extendSFiled = this.code
		};
	}

	private void ActiveCodeCb(NetAckData ackData)
	{
		// Reply code 0 means success. In that branch the waiting indicator is not closed here
		// before reconnecting.
		if (ackData.code == 0)
		{
			// The reply names the account that the code belongs to.
			this.newAccount = (string)ackData.msgData["account"];
			NetManager.GetInstance().ChangeAccountAndReconnect(this.newAccount);
		}
		else
		{
			UIBaseManager.OverNetWaiting();
			GameObject failNoticeBorder = UIBaseManager.PushANewBorder("common/FaileNoticeBorder", null, BorderShowMode.scaleUp, null);
			failNoticeBorder.GetComponent<FailNotice>().SetNotice(DescManager.GetInstance().UserIdInvalidDesc());
		}
	}

	private void NetTimeOutCB()
	{
		UIBaseManager.OverNetWaiting();
		GameObject failNoticeBorder = UIBaseManager.PushANewBorder("common/FaileNoticeBorder", null, BorderShowMode.scaleUp, null);
		failNoticeBorder.GetComponent<FailNotice>().SetNotice(DescManager.GetInstance().NetTimeOutDesc());
	}
}
