/*
 * Drives a NetProcFlow sequence from a MonoBehaviour: Start registers three step callbacks in
 * order and then runs the flow inside a coroutine that logs before and after it. Each step
 * callback returns at once after starting its own coroutine, which waits a few seconds and then
 * reports success through SetStepStatus, the call the flow waits on before moving on. The
 * netProcFlow field must be assigned before Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestCoroutine : MonoBehaviour {

	public NetProcFlow netProcFlow;

	// Use this for initialization
	void Start () {	
		InitNetFlow();
		StartCoroutine(DoProcFlows());
	}

	IEnumerator DoProcFlows() {
		// 各个上传的网络流程时序逻辑,可以将其中的每一步建议网络流程交给NetProcFlow管理
		// 异步网络操作可以通过SetStepStatus异步设置完成状态，然后进入下一个操作步骤
		Debug.Log("ProcFlows begin now");
		yield return StartCoroutine(netProcFlow.StartProcFlows()); // 启动NetProcFlow的时序逻辑
		Debug.Log("ProcFlows end now");
	}

	IEnumerator Test() {
		Debug.Log("test1");
		yield return StartCoroutine(DoSomething());
		Debug.Log("test2");
	}

	IEnumerator DoSomething() {
		Debug.Log("load 1");
		yield return null;
		Debug.Log("load 2");
	}

	/// <summary>
	/// Chains the three init coroutines so each starts only after the previous one finishes: about
	/// 6, 4 and 2 seconds, roughly 12 seconds in all before the last log line.
	/// </summary>
	IEnumerator Init() {		
		yield return StartCoroutine(init1());		
		Debug.Log("init1 finish");
		yield return StartCoroutine(init2());
		Debug.Log("init2 finish");
		yield return StartCoroutine(init3());
		Debug.Log("init3 finish");
	}

	IEnumerator init1() {
		Debug.Log("init1 begin");
		yield return new WaitForSeconds(2);
		Debug.Log("init1 processing...");
		yield return new WaitForSeconds(2);
		Debug.Log("init1 processing...");
		yield return new WaitForSeconds(2);
	}

	IEnumerator init2() {
		Debug.Log("init2 begin");
		yield return new WaitForSeconds(2);
		Debug.Log("init2 processing...");
		yield return new WaitForSeconds(2);
	}

	IEnumerator init3() {
		Debug.Log("init3 begin");		
		yield return new WaitForSeconds(2);
	}

	#region 以下为测试NetProcFlow类的时序方法逻辑
	void InitNetFlow() {
		// 回调函数设置两个参数，时限为0表示无超时(主要用于异步操作)，大于0表示超时时间(用于同步操作)
		netProcFlow.RegisterProc(flow1, 2, -1); // 第一个时序方法，2秒超时(对于实现来说，超时设置非常关键)
		netProcFlow.RegisterProc(flow2, 3, -1); // 第二个时序方法，3秒超时
		netProcFlow.RegisterProc(flow3, -1, -1); // 第三个时序方法，设置为-1常表示无超时，或取一个较大值比如1000
	}

	/// <summary>
	/// Returns immediately, logging both lines in the same frame; the step's result is reported
	/// later from Flow1Proc, not by this callback.
	/// </summary>
	void flow1() {
		Debug.Log("begin flow1!");
		StartCoroutine(Flow1Proc()); // 开启异步操作(比如网络操作)
		Debug.Log("over flow1!");
	}

	IEnumerator Flow1Proc() {		
		yield return new WaitForSeconds(1);
		Debug.Log("flow1 process...!");
		yield return new WaitForSeconds(1);
		Debug.Log("flow1 process...!");
		yield return new WaitForSeconds(1);
		Debug.Log("flow1 process...!");
		netProcFlow.SetStepStatus(netProcStatus.success); // 必须正确设置操作结果状态
	}

	void flow2() {
		Debug.Log("begin flow2!");
		StartCoroutine(Flow2Proc()); // 开启异步操作(比如网络操作)
		Debug.Log("over flow2!");
	}

	/// <summary>
	/// Waits about 4 seconds in total, in two 2-second pauses, before reporting success.
	/// </summary>
	IEnumerator Flow2Proc() {		
		yield return new WaitForSeconds(2);
		Debug.Log("flow2 process...!");
		yield return new WaitForSeconds(2);
		Debug.Log("flow2 process...!");
		netProcFlow.SetStepStatus(netProcStatus.success); // 必须正确设置操作结果状态
	}

	void flow3() {
		Debug.Log("begin flow3!");
		StartCoroutine(Flow3Proc()); // 开启异步操作(比如网络操作)
		Debug.Log("over flow3!");
	}

	/// <summary>
	/// Waits about 6 seconds in total before reporting success for the last registered step.
	/// </summary>
	IEnumerator Flow3Proc() {		
		yield return new WaitForSeconds(2);
		Debug.Log("flow3 process...!");
		yield return new WaitForSeconds(2);
		Debug.Log("flow3 process...!");
		yield return new WaitForSeconds(2);
		Debug.Log("flow3 process...!");
		netProcFlow.SetStepStatus(netProcStatus.success); // 必须正确设置操作结果状态
	}

	void EndFlow() {
		// 不需要在此处终止流程逻辑
	}

#endregion
}
