/*
 * Turns MoveX/MoveY axis input into aim rotation through a physics capsule. On each fixed step
 * while the shot status is aiming, the axes push the capsule with force scaled by stability, and
 * its drag is set from an aim-smoothing curve. The capsule's position change since the previous
 * step is then applied as degrees of pitch and yaw on the shooter manager's transform, so the
 * capsule's inertia and drag smooth the aim. Rotation is stopped at configured borders, and in aim
 * view mode 1 the shoot camera follows once the bow passes static thresholds.
 */
using UnityEngine;
using UnityEngine.UI;
using GameInput;

public class shooterMovement : MonoBehaviour {
	public Rigidbody rockerCapsule;
	public Vector3 lastRockerPosition;
        protected Camera shootCamera = null;
        private Vector3 movement;
	private GameControl gameControl = null;
    public int speedType = 0;
	public AnimationCurve[] curveAimSmooth = new AnimationCurve[5];
	public float stability = 100;

	void Start()
	{
		// Zeroing this assumes the capsule starts at the origin; otherwise the first displacement
		// would include the capsule's starting offset.
		lastRockerPosition.Set(0, 0, 0);
		gameControl = GetComponent<GameControl>();
		shootCamera = gameControl.cameraManager.shootCamera;
		EquipData equipData = gameControl.GetBowData();

		stability = GameConfig.standardStability;
		// A stability prop of 1 selects curve 0; the cast truncates, so 2.7 gives 1, and values
		// below 1 are raised to 0 on the next line.
		speedType = (int)(EquipDataManager.GetEquipPropData(equipData, PropType.stability) - 1);
		speedType = speedType >= 0 ? speedType : 0;
	
	}

	void FixedUpdate()
	{


		MoveUpdate();
			
	}

	public void MoveUpdate()
	{
		if(!CheckNeedMove())
		{
			return;
		}
		// Force and drag are set before the displacement is read, so the displacement seen here
		// comes from the previous physics step.
		UpdateForceToRocker();
		MoveToAim();

	}

	//移动射手
	protected void MoveToAim()
	{
		Vector3 rockerAchievements = CalRockerDisplacements();

		// The z part of the displacement is ignored; x drives yaw and y drives pitch.
		if (rockerAchievements.x != 0f || rockerAchievements.y != 0f) {
			Move(rockerAchievements.x, rockerAchievements.y);
		}
	}
	//更新胶囊的摩擦力量（摇杆的角度调节平滑系数），施加力量（力量稳定系数乘力量平滑系数）
	protected void UpdateForceToRocker()
	{
		float h = GameInputManager.GetAxis("MoveX");
		float v = GameInputManager.GetAxis("MoveY");

		Vector3 force = new Vector3(h, v, 0f);
		// Drag is the curve value at the input magnitude times 10, e.g. 0.3 gives drag 3; with the
		// stick released the curve is read at 0.
		rockerCapsule.drag = CalDisplacementsAfterSmoothDrag(h, v);

		rockerCapsule.AddForce(force * stability); 
	}

	//计算胶囊由力移动而产生的总位移
	private Vector3 CalRockerDisplacements()
	{
		Vector3 currentPosition = rockerCapsule.gameObject.transform.position;
		// Example: a move from (0,0,0) to (0.2,-0.1,0) gives Move(0.2,-0.1), which is 0.2 degrees
		// of yaw and 0.1 degrees of pitch.
		Vector3 displacement = currentPosition - lastRockerPosition;
		// Storing the position here means a second call in the same step returns zero.
		lastRockerPosition = currentPosition;
		return displacement;
	}

	//停止施加力量给摇杆
	public void StopForce()
	{
		rockerCapsule.velocity = new Vector3(0, 0, 0);
		rockerCapsule.transform.position = new Vector3(0, 0, 0);
		// The stored position is reset with the capsule, so the jump back to the origin is not
		// read as aim movement.
		lastRockerPosition.Set(0, 0, 0); 
	}

	private bool CheckNeedMove()
	{
		if(gameControl)
		{
			ShootStatus shootStatus = gameControl.getShootStatus();
            if (shootStatus != ShootStatus.aiming)
            {
                return false;
            }

		}else
		{
			// Without GameControl this logs on every fixed step and blocks all movement.
			Debug.LogError("Script ShootManager is lost, please check it!!!");
			return false;
		}


        return true;
    }

    //旧更新
    private void UpdateArchey1()
    {
        // Reads the axes directly and rotates by the curve-smoothed input, without using the
        // capsule.
        if (gameControl)
        {
            ShootStatus shootStatus = gameControl.getShootStatus();
            if (shootStatus != ShootStatus.aiming)
            {
                return;
            }

        }
        else
        {
            Debug.LogError("Script ShootManager is lost, please check it!!!");
            return;
        }

        float h = GameInputManager.GetAxis("MoveX");
        float v = GameInputManager.GetAxis("MoveY");

        Vector2 limitHV = CalDisplacementsAfterSmoothAdjust(h, v);

        if (h != 0f || v != 0f)
        {
            Move(limitHV.x, limitHV.y);
        }
    }
    //根据速度类型平滑角度调节
	private Vector2 CalDisplacementsAfterSmoothAdjust(float x, float y)
	{
       
	    Vector2 axisAdjust = new Vector2(x, y);
		float factor = 0.0f;
        if (speedType > 4)
        {
            // The reset changes the field itself, so the drag path also uses curve 0 afterwards.
            speedType = 0;
        }

        factor = curveAimSmooth[speedType].Evaluate(axisAdjust.magnitude);
			
		// Example: input (0.6,0.8) has magnitude 1, so the result is (0.6,0.8) scaled by the curve
		// value at 1.
		Vector2 result = axisAdjust.normalized * factor;

	    return result;
	}
    //根据速度类型平滑力量平滑
    private float CalDisplacementsAfterSmoothDrag(float x, float y)
    {

        Vector2 axisAdjust = new Vector2(x, y);
        float dragFactor = 0.0f;
        // From the array length up to 9, speedType is reset to 0; above 9 the drag keeps its
        // current value.
        if (speedType <= 9)
        {
            if (speedType > (curveAimSmooth.Length - 1))
            {
                speedType = 0;
            }

            dragFactor = curveAimSmooth[speedType].Evaluate(axisAdjust.magnitude) * 10;
        }else
        {
            dragFactor = rockerCapsule.drag;
        }


        return dragFactor;
    }

    void Move (float h, float v) {
		MoveBorderLimit(ref h, ref v);
		MoveShooter(h, v);
		if(GameConfig.aimViewMode == 1)
		{
			CameraMoveFollowBow();
	    }
	
	}
    void MoveShooter(float h, float v) 
    {
        //active model move
        movement.Set(-v, h, 0F);
        // h adds to yaw, and v is negated onto pitch, so a positive v lowers x.
        Vector3 currentRotation = gameControl.shooterManager.transform.eulerAngles;
        currentRotation = currentRotation + movement;

        gameControl.shooterManager.transform.eulerAngles = currentRotation;
	    
    }
    /*
    * 移动越过边界进行限制
    * 1. between 0 to max down
    * 2. between 360 to min above
    */
	void MoveBorderLimit(ref float h, ref float v) 
    {
		// Euler angles are read in 0 to 360, so 180 or more counts as the left or up side. Past a
		// limit, only input pushing further out is zeroed, and input back toward centre still
		// passes.
		if (gameControl.shooterManager.transform.eulerAngles.y >= 180f)
		{
			if(gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftRotation &&  h < 0)
			{
				h = 0f;
			}
		}else
		{
			if(gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimRotation &&  h > 0)
			{
				h = 0;
			}
		}

		if (gameControl.shooterManager.transform.eulerAngles.x >= 180f)
		{
			if(gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimRotation &&  v > 0)
			{
				v = 0f;
			}
		}else
		{
			if(gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimRotation &&  v < 0)
			{
				v = 0;
			}
		}


	}

	//移动相机
	void CameraMoveFollowBow()
	{

		// The camera stays at zero until the bow crosses a static threshold. After that it takes
		// the bow angle shifted by maxDownAimStaticRotation on both axes, and it copies the bow's
		// roll.
		Vector3 mainCameraEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		//1. y axis
		if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
		{
			if(gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftStaticRotation)
			{
				mainCameraEulerAngles.y = gameControl.shooterManager.transform.eulerAngles.y + GameConfig.maxDownAimStaticRotation;
			}else
			{
				mainCameraEulerAngles.y = 0f;
			}
		}else
		{
			if(gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation)
			{
				mainCameraEulerAngles.y = gameControl.shooterManager.transform.eulerAngles.y - GameConfig.maxDownAimStaticRotation;
			}else
			{
				mainCameraEulerAngles.y = 0;
			}
		}
		//2. x axis
		if (gameControl.shooterManager.transform.eulerAngles.x >= 180)
		{
			if(gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation)
			{
				mainCameraEulerAngles.x = gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation;
			}else
			{
				mainCameraEulerAngles.x = 0f;
			}

		}else
		{
			if(gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation)
			{
				mainCameraEulerAngles.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
			}else
			{
				mainCameraEulerAngles.x = 0;
			}
		}

		//3. z axis
		mainCameraEulerAngles.z = gameControl.shooterManager.transform.eulerAngles.z;

		shootCamera.transform.eulerAngles = mainCameraEulerAngles;
	}






}
