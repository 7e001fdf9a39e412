/*
 * Swings the object's z rotation around its starting angle without end, with the offset taken from
 * curveMove and scaled by moveRange.
 */
using UnityEngine;

public class RotationZLoop : GameAction
{
	public RotationZLoop()
	{
	}

	private void Start()
	{
		this.isMove = false;
		this.moveTime = 0f;
		this.initRotation = base.transform.localEulerAngles;
	}

	private void Update()
	{
		if (this.isMove)
		{
			this.MoveProc();
		}
	}

	protected override void MoveProc()
	{
		this.moveTime += Time.deltaTime;
		Vector3 rotation = this.initRotation;
		// With moveCycle 2 and moveTime 5, the remainder 1 gives progress 0.5, so the curve
		// repeats every cycle.
		float progress = this.moveTime % this.moveCycle / this.moveCycle;
		float offset = this.curveMove.Evaluate(progress) * this.moveRange;
		rotation.z = rotation.z + offset;
		base.transform.localEulerAngles = rotation;
	}
}
