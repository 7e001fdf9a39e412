/*
 * Drives an object along a spline each frame, with two separate halts. Pause stops time from
 * advancing. Stop lets time keep advancing but leaves the transform where it is. MakeMove sets the
 * time directly and places the object at once, even while paused or stopped. WrapValue maps time
 * plus offSet into 0 to 1 according to wrapMode.
 */
using UnityEngine;

public class AcherySpineAnimator : SplineAnimator
{
	private bool isStop  = false;
	private bool isTiming = true;

	public  void InitParam()
	{
		this.isStop = false;
		this.isTiming = true;
	}

    void Update () 
    {
		if (!this.isTiming)
			return;
		
		this.passedTime += Time.deltaTime * this.speed;
        // Time has already advanced at this point, so after Restroe the object jumps to where time
        // has reached, not to where it stopped.
        if (this.isStop)
            return;
		
		float remainder = WrapValue( this.passedTime + this.offSet, 0f, 1f, this.wrapMode );
		transform.position = spline.GetPositionOnSpline( remainder );
		transform.rotation = spline.GetOrientationOnSpline( remainder );	
	}

	public void Stop()
	{
		this.isStop = true;
	}

	public void Restroe()
	{
		this.isStop = false;
	}

	public bool IsStop()
	{
		return this.isStop;
	}

	public void Pause()
	{
		isTiming = false;
	}

	public void Resume()
	{
		isTiming = true;
	}

	public void MakeMove( float curPassTime)
	{
		this.passedTime = curPassTime;
		float remainder = WrapValue( this.passedTime + this.offSet, 0f, 1f, this.wrapMode );
		transform.position = spline.GetPositionOnSpline( remainder );
		transform.rotation = spline.GetOrientationOnSpline( remainder );	
	}
}
