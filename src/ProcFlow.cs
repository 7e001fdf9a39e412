/*
 * One step of an SDK flow. It holds its event type, the next-step values for success and failure
 * (both default -1) and an optional callback object.
 */
using System;

using UnityEngine;
public class ProcFlow
{
	public SDKEventType type;
	public int NextWhensuccess = -1;
	public int NextWhenfail = -1;
	public UnityEngine.Object callbackClass ;
	public ProcFlow(SDKEventType type,int NextWhensuccess = -1,int NextWhenfail = -1,UnityEngine.Object callbackClass = null)
	{
		this.type = type;
		this.NextWhensuccess = NextWhensuccess;
		this.NextWhenfail = NextWhenfail;
		this.callbackClass = callbackClass;
	}
}
