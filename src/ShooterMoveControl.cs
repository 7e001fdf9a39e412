/*
 * Each physics step, while the shot status is aiming and no bull's-eye flag is set, this turns two
 * input axes into small yaw and pitch changes on the shooter's transform. Start must run first: it
 * caches GameControl and the shoot camera, picks which smoothing curve to use from the bow's
 * stability and the gear, and sets a zoom damping factor from the sight. Input is shaped by the
 * curve and damping, then zeroed at rotation borders, then added to the Euler angles. In aim view
 * mode 1 the shoot camera is then turned to follow once the shooter leaves a static band.
 */
using UnityEngine;

public class ShooterMoveControl : MonoBehaviour {
    Camera shootCamera;
    Vector3 movement;
    GameControl gameControl;
    public int speedType = 0;
    public float stability = 2.5f;
    public AnimationCurve[] curveAimSmooth = new AnimationCurve[6];
    float zoomin = 1f;

    void Start() {
        gameControl = GetComponent<GameControl>();
        shootCamera = gameControl.cameraManager.shootCamera;
        EquipData bowData = gameControl.GetBowData();
        // Curve index is stability minus one, truncated toward zero, so stability 3 gives index 2;
        // anything that comes out negative is raised to 0 on the next line.
        speedType = (int)(EquipDataManager.GetEquipPropData(bowData, PropType.stability) - 1);
        speedType = speedType >= 0 ? speedType : 0;
        // Improved-stability gear lifts an index of 0 to 3 up to 5; an index of 4 or more is left
        // as it is.
        if (CheckImprovedStability() && speedType < 4) {
            speedType = 5;
        }
        EquipData curSight = EquipDataManager.GetCurEquipData(EquipType.sight);
        float zoominProp = EquipDataManager.GetEquipPropData(curSight, PropType.zoomin);
        // The damping falls piecewise and meets at the joins: zoom 5 gives 0.88, 6 gives 0.88, 10
        // gives about 0.79, 13 gives 0.72, 15 about 0.57, and 16 or more gives 0.5.
        if (zoominProp >= 16) {
            zoomin = 0.5f;
        } else if (zoominProp >= 13) {
            zoomin = 0.72f - 0.22f * (zoominProp - 13) * 0.33f;
        } else if (zoominProp >= 6) {
            zoomin = 0.88f - 0.16f * (zoominProp - 6) / 7;
        } else {
            zoomin = 1f - 0.12f * zoominProp * 0.2f;
        }
    }

    protected bool CheckImprovedStability() {
        EquipData curGear = EquipDataManager.GetCurEquipData(EquipType.gear);
        if (curGear.chrct == EquipCharacteristic.improvedStability) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The displacement is not scaled by deltaTime, so the aim speed follows the fixed timestep.
    /// </summary>
    void FixedUpdate() {
        MoveUpdate();
    }

    public void MoveUpdate() {
        if (CheckMustBullEye()) {
            return;
        }
        if (!CheckNeedMove()) {
            return;
        }
        MoveToAim();
    }

    bool CheckMustBullEye() {
        if (gameControl.isBullEye) {
            return true;
        }
        return false;
    }

    bool CheckNeedMove() {
        // Unity's overloaded bool test also treats a destroyed component as missing.
        if (gameControl) {
            ShootStatus shootStatus = gameControl.getShootStatus();
            if (shootStatus != ShootStatus.aiming) {
                return false;
            }
        }
        else {
            Debug.LogError("Script ShootManager is lost, please check it!!!");
            return false;
        }
        return true;
    }

    protected void MoveToAim() {
        float h = GameInput.GameInputManager.GetAxis("MoveX");
        float v = GameInput.GameInputManager.GetAxis("MoveY");

        var displacement = CalDisplacementsAfterSmoothAdjust(h, v);

        if (displacement.x != 0 || displacement.y != 0) {
            Move(displacement.x, displacement.y);
        }
    }

    /// <summary>
    /// The curve takes the stick magnitude and returns a step length, which is applied along the
    /// normalized direction. For example, input (0.6, 0.8) has magnitude 1, so the curve value c
    /// times a damping of 0.72 gives a step of 0.72c along (0.6, 0.8). Zero input normalizes to
    /// zero, so no move happens.
    /// </summary>
    Vector2 CalDisplacementsAfterSmoothAdjust(float x, float y) {
        Vector2 direction = new Vector2(x, y);
        float curvePoint = curveAimSmooth[speedType].Evaluate(direction.magnitude);
        // While boomin is set, a fixed half-speed replaces the sight's damping.
        if (gameControl.isBoomin) {
            curvePoint *= 0.5f;
        } else {
            curvePoint *= zoomin;
        }
        Vector2 displacement = direction.normalized * curvePoint;
        return displacement;
    }

    void Move(float h, float v) {
        MoveBorderLimit(ref h, ref v);

        MoveShooter(h, v);

        if (GameConfig.aimViewMode == 1) {
            CameraMoveFollowBow();
        }
    }

    void MoveShooter(float h, float v)
    {
        // Horizontal input changes yaw (y), and positive vertical input lowers the x angle.
        movement.Set(-v, h, 0);
        Vector3 euler = gameControl.shooterManager.transform.eulerAngles;
        euler = euler + movement;
        gameControl.shooterManager.transform.eulerAngles = euler;
    }

    /// <summary>
    /// eulerAngles are in [0, 360), so values of 180 or more are the left or upward side. Only
    /// input pushing further past a limit is zeroed; the angle is not clamped, so one step can
    /// overshoot by its own size.
    /// </summary>
    void MoveBorderLimit(ref float h, ref float v) {
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180) {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftRotation && h < 0) {
                h = 0;
            }
        }
        else if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimRotation && h > 0) {
            h = 0;
        }

        if (gameControl.shooterManager.transform.eulerAngles.x >= 180) {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimRotation && v > 0) {
                v = 0;
            }
        }
        else if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimRotation && v < 0) {
            v = 0;
        }
    }

    /// <summary>
    /// Inside the static band the camera stays level. Past it, the camera angle is the shooter
    /// angle offset by GameConfig.maxDownAimStaticRotation, and roll (z) is copied over.
    /// </summary>
    void CameraMoveFollowBow() {
        Vector3 shootCameraEulerAngle = new Vector3(0f, 0f, 0f);
        
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180) {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftStaticRotation) {
                shootCameraEulerAngle.y = gameControl.shooterManager.transform.eulerAngles.y + GameConfig.maxDownAimStaticRotation;
            }
            else {
                shootCameraEulerAngle.y = 0;
            }
        }
        else if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation) {
            shootCameraEulerAngle.y = gameControl.shooterManager.transform.eulerAngles.y - GameConfig.maxDownAimStaticRotation;
        }
        else {
            shootCameraEulerAngle.y = 0;
        }

        if (gameControl.shooterManager.transform.eulerAngles.x >= 180) {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation) {
                shootCameraEulerAngle.x = gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation;
            }
            else {
                shootCameraEulerAngle.x = 0;
            }
        }
        else if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation) {
            shootCameraEulerAngle.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
        }
        else {
            shootCameraEulerAngle.x = 0;
        }

        shootCameraEulerAngle.z = gameControl.shooterManager.transform.eulerAngles.z;
        shootCamera.transform.eulerAngles = shootCameraEulerAngle;
    }
}
