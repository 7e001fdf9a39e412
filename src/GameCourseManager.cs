/*
 * Runs a tutorial as a state machine on step. Start caches child UI objects, hides them and sets
 * touchToDraw; Update then calls the Proc matching step. Each Proc shows its prompt or hint and
 * moves step to a waiting value that Update has no branch for, so it runs once and the tutorial
 * pauses. Outside code sets the next step through NoticeCourseStep, ChangeCourseStepDelay or the
 * public prop methods. isPromptShowing gates ShowCoursePrompt, and most Procs clear it right after
 * showing their text.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class GameCourseManager : MonoBehaviour {

	public GameControl gameControl;

	private GameSenceInitor senceInitor;

	public Text txtFlow;

	public Image palMask;

	public GameObject TouchProm;

	public GameObject windProm;
	public GameObject btmFinishProm;

	/// <summary>
	/// Starts at over so Update does nothing until Start switches to touchToDraw.
	/// </summary>
	public CourseSteps step = CourseSteps.over;

	public Image palCoursePrompt;

	private Text txtCoursePrompt;

	private Image palOperation;

	private Image imgPoint;

	private GameObject operatorObj;

	private Image palCourseMask;

	public GameObject palProp;

	private bool isPromptShowing;
	private GameCourseData courseData;

	void Start () 
	{
		// Requires a scene object named SenceInit; the game controller comes from it and the
		// course data from GameCourseDataManager.
		senceInitor = GameObject.Find("SenceInit").transform.GetComponent<GameSenceInitor>();
		gameControl = senceInitor.gameController.GetComponent<GameControl>();
		courseData = GameCourseDataManager.curCourseData;

		txtCoursePrompt = palCoursePrompt.transform.Find("txtCoursePrompt").GetComponent<Text>();
		palCoursePrompt.gameObject.SetActive(false);

		palOperation = transform.Find("palOperation").GetComponent<Image>();
		operatorObj = palOperation.transform.Find("operatioobj").gameObject;
		palOperation.gameObject.SetActive(false);

		imgPoint = operatorObj.transform.Find("imgPoint").GetComponent<Image>();
		operatorObj.GetComponent<CircleMovement>().SetCircle(palOperation.transform.position);
		palCourseMask = transform.Find("palCourseMask").GetComponent<Image>();
		palCourseMask.gameObject.SetActive(false);

		HideTouchProm();
		step = CourseSteps.touchToDraw;
	}

	/// <summary>
	/// Wait steps and over fall through without work, which is what keeps each Proc from repeating
	/// every frame.
	/// </summary>
	void Update () 
	{
		if (step == CourseSteps.touchToDraw)
		{
			TouchToDrawProc();
		}
		else if (step == CourseSteps.moveToAim)
		{
			MoveToAimProc();
		}
		else if (step == CourseSteps.releaseToShoot)
		{
			ReleaseToShootProc();			
		}
		else if (step == CourseSteps.windShoot)
		{
			WindShootProc();
		}
		else if (step == CourseSteps.targetStep)
		{
			TargetStepProc();
		}
		else if (step == CourseSteps.finish)
		{
			FinishProc();
		}
		else if (step == CourseSteps.over)
		{
		}
	}

	public void RedoCourse ()
	{
		// 停止操作
		operatorObj.GetComponent<CircleMovement>().PauseMove();
		// 操作指引消失
		StopTouchPromp();
		// 隐藏指针
		HideAimOperator();
		// 蛋弹出，雪碧图手指出现
		ShowTouchProm();

		// Clearing the flag before returning to touchToDraw lets the draw-step text show again on
		// the next Update.
		isPromptShowing = false;

		step = CourseSteps.touchToDraw;
	}

	// 显示大教程提示框（下方，文字）
	private void ShowCoursePrompt (string coursePrompt)
	{	
		// While the flag is true, later calls leave the panel and its text as they are.
		if (isPromptShowing == false) 
		{
			isPromptShowing = true;

			palCoursePrompt.gameObject.SetActive(true);
			txtCoursePrompt.text = coursePrompt;
		}
	}

	// 隐藏大教程提示框（下方，文字）
	public void HideCoursePrompt ()
	{
		palCoursePrompt.gameObject.SetActive(false);
	}

	// 显示蛋
	private void ShowTouchProm ()
	{
		TouchProm.SetActive(true);
		Image prom = TouchProm.transform.Find("btmProm").GetComponent<Image>();
		// Kills any tween still running on the image so repeated calls do not stack pulses.
		prom.DOKill();

		Tweener t1 = prom.rectTransform.DOScale(1.2f, 1.0f);
		Tweener t2 = prom.rectTransform.DOScale(1.0f, 1.0f);
		Sequence seq = DOTween.Sequence();
		seq.Append(t1);
		seq.Append(t2);
		// Each loop scales to 1.2 and back to 1.0, 2 seconds in all, so 1000 loops pulse for about
		// 2000 seconds before auto-kill removes the sequence.
		seq.SetLoops(1000);
		seq.SetAutoKill();
	}
	private void ShowFinishProm ()
	{
		btmFinishProm.SetActive(true);
		Image prom = btmFinishProm.transform.GetComponent<Image>();
		prom.DOKill();
		
		Tweener t1 = prom.rectTransform.DOScale(1.2f, 1.0f);
		Tweener t2 = prom.rectTransform.DOScale(1.0f, 1.0f);
		Sequence seq = DOTween.Sequence();
		seq.Append(t1);
		seq.Append(t2);
		seq.SetLoops(1000);
		seq.SetAutoKill();
	}
	public void HideTouchProm ()
	{
		TouchProm.SetActive(false);
	}

	// 弹指针
	private void ShowAimOperator ()
	{
		palOperation.gameObject.SetActive(true);
	}

	// 隐藏指针
	private void HideAimOperator ()
	{
		palOperation.gameObject.SetActive(false);
	}

	// 停止指示手指的移动
	private void StopTouchPromp ()
	{
		imgPoint.DOKill();
	}

	// 指示手指移动提示
	private void TouchPromp ()
	{
		imgPoint.DOKill();
		Color color = imgPoint.color;
		color.a = 1.0F;
		imgPoint.color = color;

		// Alpha is forced to 1 first so each call restarts from fully visible, then fades to 0
		// over 1 second, 1000 times.
		Tweener fade = imgPoint.DOFade(0, 1.0f);
		fade.SetLoops(1000);
	}

	// 指针移动
	private void MovePromp ()
	{
		operatorObj.GetComponent<CircleMovement>().Move();
	}

	// 教程结束了
	private void CourseOver ()
	{
		Destroy(this.gameObject);
	}

	// 拖拽弹弓Pro
	private void TouchToDrawProc ()
	{		
		// After the draw text and egg are shown, the tutorial waits at waitForAimStep until
		// outside code sets moveToAim.
		ShowCoursePrompt(DescManager.GetInstance().GetCourseDrawBowStepDesc());
		ShowTouchProm();

		isPromptShowing = false;

		step = CourseSteps.waitForAimStep;
	}

	// 移动到目标Prompt
	private void MoveToAimProc ()
	{	
		HideTouchProm();
		ShowCoursePrompt(DescManager.GetInstance().GetCourseAimStepDesc());
		isPromptShowing = false;

		// Shows the pointer panel, starts the finger fade and sets the pointer circling;
		// ReleaseToShootProc later hides the panel.
		ShowAimOperator();
		TouchPromp();
		operatorObj.GetComponent<CircleMovement>().Move();

		step = CourseSteps.waitForReleaseProm;
	}

	// 释放发射Prompt
	private void ReleaseToShootProc ()
	{
		ShowCoursePrompt(DescManager.GetInstance().GetCourseShootStepDesc());
		isPromptShowing = false;

		HideAimOperator();
		step = CourseSteps.waitForReleaseShoot;
	}

	// 利用风力射击目标
	private void WindShootProc ()
	{
		ShowCoursePrompt(DescManager.GetInstance().GetCourseWindStepDesc());
		isPromptShowing = false;

		palMask.gameObject.SetActive(true);
		windProm.SetActive(true);

		step = CourseSteps.waitForTargetStep;
	}

	// 通知开始下一步
	public void NoticeCourseStep (CourseSteps courseStep)
	{
		// Entry point for game code; setting a Proc step makes Update run that Proc on the next
		// frame.
		step = courseStep;
	}

	/// <summary>
	/// Requires the game UI to be a CourseUiManager, since GetGameUi's result is cast to it; any
	/// other type throws InvalidCastException.
	/// </summary>
	private void TargetStepProc ()
	{
		palMask.gameObject.SetActive(false);
		HideCoursePrompt();
		((CourseUiManager)gameControl.GetGameUi()).ShowTarget();

		step = CourseSteps.waitForPropPromptStep;
	}

	// 有道具可用
	public void PromUsinPropProc ()
	{
		// Shows the mask and the bull's-eye button hint, then waits at waitForPropUseStep until
		// TryUsingPropProc is called.
		palMask.gameObject.SetActive(true);
		ShowPropPrompt();

		step = CourseSteps.waitForPropUseStep; 
	}

	// 试着用道具
	public void TryUsingPropProc ()
	{
		step = CourseSteps.waitForLastShoot;
		HidePropPrompt();

		ShowLastShoot();
	}

	//使用道具教程
	public void ShowLastShoot ()
	{				
		palProp.transform.Find("promShootStep").gameObject.SetActive(true);
	}

	// 射出
	public void WaitforFinishProc ()
	{
		palProp.transform.Find("promShootStep").gameObject.SetActive(false);
		step = CourseSteps.waitForFinish;
	}

	// 隐藏道具使用提示
	public void HidePropPrompt ()
	{
		palMask.gameObject.SetActive(false);
		gameControl.GetGameUi().btnBullEye.gameObject.SetActive(false);
	}

	// 显示道具使用提示
	public void ShowPropPrompt ()
	{	
		palMask.gameObject.SetActive(true);
		gameControl.GetGameUi().btnBullEye.gameObject.SetActive(true);


		Image finger = gameControl.GetGameUi().btnBullEye.transform.Find("promstep").Find("imgTouchFinger").GetComponent<Image>();		
		Vector3 sourcePos = finger.transform.localPosition;
		// The finger rises 30 units while shrinking to 0.8 in 0.3 seconds, then returns to its
		// starting y and scale 1.0 over 1 second, looping forever; Join runs each move alongside
		// its scale.
		Vector3 destPos = sourcePos + new Vector3(0,30,0);
		Tweener scaleSmall = finger.rectTransform.DOScale(0.8f, 0.3f);
		Tweener scaleSmallPos = finger.rectTransform.DOLocalMoveY(destPos.y, 0.3f);
		Tweener scaleLarge = finger.rectTransform.DOScale(1.0f, 1.0f);
		Tweener scaleLargePos = finger.rectTransform.DOLocalMoveY(sourcePos.y, 1.0f);
		Sequence seq = DOTween.Sequence();
		seq.Append(scaleSmall);
		seq.Join(scaleSmallPos);
		seq.Append(scaleLarge);
		seq.Join(scaleLargePos);
		seq.SetLoops(-1);
	}

	// 教程估计要结束了
	private void FinishProc ()
	{			
		((CourseUiManager)gameControl.GetGameUi()).HideTarget();
		// Finish text shows after the target is hidden; setting over stops Update from dispatching
		// anything further.
		ShowCoursePrompt(DescManager.GetInstance().GetCourseFinishStepDesc());
		step = CourseSteps.over;
	}

	// 延迟修改教程的进程
	public IEnumerator ChangeCourseStepDelay (float delay, CourseSteps newStep)
	{
		//等待
		yield return new WaitForSeconds(delay);

		// Takes effect only when started as a coroutine; the step changes after delay seconds and
		// Update picks it up on the following frame.
		step = newStep;
	}
}
