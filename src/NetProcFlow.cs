/*
 * Runs registered steps as a coroutine, one at a time, jumping to each step's success or failure
 * target. A step starts as inProcess, and the coroutine waits one frame at a time until its action
 * or a later caller sets another status through SetStepStatus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System;

public class NetProcFlow : MonoBehaviour 
{
	public List<NetProcData>	procFlow = new List<NetProcData>();

	private	int					step = -1;
	public	netProcStatus		flowStatus = netProcStatus.idle;

	public void Reset()
	{
		step = -1;

		procFlow.Clear();

		flowStatus = netProcStatus.idle;
	}

	public void RegisterProc(Action func, int suc, int fail){
		procFlow.Add(new NetProcData(func, suc, fail));
	}

	public void SetStepStatus(netProcStatus status)
	{
		procFlow [step - 1].status = status;
	}

	public IEnumerator StartProcFlows(){

		step = 1;
		// Targets are 1-based; any value outside 1..Count, such as 0, ends the flow.
		while (step >= 1 && step <= procFlow.Count) {
			procFlow [step - 1].status = netProcStatus.inProcess;
			procFlow [step - 1].proc ();

			while(procFlow [step - 1].status == netProcStatus.inProcess){
				yield return null;
			}

			if (procFlow [step - 1].status == netProcStatus.success) {
				step = procFlow [step - 1].sucNext;
			} else {
				step = procFlow [step - 1].failNext;
			}
		}

		End ();
	}

	public void End(){
		Debug.Log ("net proc end");

		procFlow.Clear ();
		step = -1;
		flowStatus = netProcStatus.idle;
	}
}
