/*
 * Bobs the object vertically each frame from its starting local position, with the offset read
 * from curveMove and scaled by moveRange.
 */
using UnityEngine;

public class JumpAndBack : GameAction
{
	public JumpAndBack()
	{
	}

	private void Start()
	{
		this.isMove = false;
		this.moveTime = 0f;
		this.initPosition = base.transform.localPosition;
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
		Vector3 position = this.initPosition;
		// Time wraps every cycle: with moveCycle 2 and moveTime 2.5, progress is 0.25.
		float progress = this.moveTime % this.moveCycle / this.moveCycle;
		float offset = this.curveMove.Evaluate(progress) * this.moveRange;
		position.y = position.y + offset;
		base.transform.localPosition = position;
	}
}
