using UnityEngine;

public class RotationZAction : GameAction
{
	public RotationZAction()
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
		if (this.moveTime > this.moveCycle)
		{
			this.moveTime = this.moveCycle;
		}
		Vector3 rotation = this.initRotation;
		// On the final frame moveTime equals moveCycle, so progress is 1 and the curve is read at
		// its end.
		float progress = this.moveTime / this.moveCycle;
		float offset = this.curveMove.Evaluate(progress) * this.moveRange;
		rotation.z = rotation.z + offset;
		base.transform.localEulerAngles = rotation;
		// Plays one cycle, then stops. StartMove replays it.
		if (this.moveTime == this.moveCycle)
		{
			this.Stop();
		}
	}
}
