/*
 * Base for frame-driven motions. Subclasses run MoveProc from Update only while isMove is set, and
 * StartMove resets elapsed time. Pause and Stop clear the flag, and Resume sets it again without
 * resetting elapsed time.
 */
using System.Collections;

using UnityEngine;

public class GameAction : MonoBehaviour
{
	public AnimationCurve curveMove;

	public float moveCycle;

	public float moveRange;

	protected Vector3 initRotation;

	protected Vector3 initPosition;

	protected float moveTime;

	protected bool isMove;

	public GameAction()
	{
	}

	public virtual void StartMove()
	{
		this.isMove = true;
		this.moveTime = 0f;
	}

	public void StartMoveLater()
	{
		base.StartCoroutine(this.StartMoveDelay());
	}

	/// <summary>
	/// Subclass Start sets isMove to false. A one-frame delay lets Start run first so it cannot
	/// cancel the start.
	/// </summary>
	private IEnumerator StartMoveDelay()
	{
		yield return null;
		this.StartMove();
	}

	public void Stop()
	{
		this.isMove = false;
	}

	public void Pause()
	{
		this.isMove = false;
	}

	public void Resume()
	{
		this.isMove = true;
	}

	protected virtual void MoveProc()
	{
	}
}
