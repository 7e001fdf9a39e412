/*
 * Each frame, while the game is in the aiming state, reads the virtual joystick's move speed and
 * turns the shooter by it, scaled by frame time. Horizontal and vertical input is zeroed when the
 * shooter is already at a configured limit and is pushing further out. When aimViewMode is 1, the
 * shoot camera's angles are also set from the shooter's angles. The GameControl and the camera are
 * taken once in Start, so the GameControl must sit on the same object.
 */
using UnityEngine;
using GameInput;

public class GameMoveController : MonoBehaviour
{

    /// <summary>
    /// Read from the camera manager once in Start, so a camera swapped in later is not picked up;
    /// only written when aimViewMode is 1.
    /// </summary>
    private Camera shootCamera;
    /// <summary>
    /// Reused each Move call; holds (-v, h, 0) scaled by deltaTime as degrees to add to the
    /// shooter's Euler angles.
    /// </summary>
    private Vector3 movement;
    private GameControl gameControl;

    public InertiaVirtualJoy virtualJoy;

    /// <summary>
    /// Start runs before the first Update, so UpdateProc can use the fields set here.
    /// </summary>
    void Start()
    {
        gameControl = GetComponent<GameControl>();
        shootCamera = gameControl.cameraManager.shootCamera;
    }

    void Update()
    {
        UpdateProc();
    }

    private void UpdateProc()
    {
        // Unity's bool test is false for a missing or destroyed component, so the error is logged
        // every frame until it is fixed.
        if (gameControl)
        {
            ShootStatus shootStatus = gameControl.getShootStatus();
            // In any other state the joystick is not polled at all.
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
        // UpdateInput is called before GetMoveSpeed so that both axes come from this frame's
        // input.
        virtualJoy.UpdateInput();
        float h = virtualJoy.GetMoveSpeed().x;
        float v = virtualJoy.GetMoveSpeed().y;

        Debug.Log("movmouse0: v=" + v + ",h=" + h);
        if (h != 0 || v != 0)
        {
            Move(h, v);
        }
    }
    void Move(float h, float v)
    {
        // Unity returns Euler angles in 0..360, so y of 180 or more is the left side. There,
        // leftward input is blocked at or below maxLeftRotation, but rightward input still passes
        // so the player can turn back. For example, with a limit of 300 and y at 295, h of -20
        // becomes 0 and h of +20 still applies.
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftRotation && h < 0)
            {
                h = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimRotation && h > 0)
            {
                h = 0;
            }
        }
        // Here x of 180 or more is the upward pitch, so positive v is blocked at maxUpAimRotation.
        if (gameControl.shooterManager.transform.eulerAngles.x >= 180)

        {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimRotation && v > 0)
            {
                v =0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimRotation && v < 0)
            {
                v = 0;
            }
        }

        // Positive v lowers x, which pitches up. For example, v=30 at deltaTime 0.02 subtracts 0.6
        // degrees. The limits are checked before this step, so one step can pass a limit slightly.
        movement.Set(-v, h, 0f);
        movement = movement * Time.deltaTime;
        Vector3 rotateStep = gameControl.shooterManager.transform.eulerAngles;
        rotateStep = rotateStep + movement;
        gameControl.shooterManager.transform.eulerAngles = rotateStep;

        if (GameConfig.aimViewMode != 1)
        {
            return;
        }

        // Each camera axis stays at 0 until the shooter passes its static threshold. After that it
        // takes the shooter's angle shifted by a config offset, and z is copied from the shooter
        // as it is.
        Vector3 viewStep = new Vector3(0, 0, 0);
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftStaticRotation)
            {
                viewStep.y = (gameControl.shooterManager.transform.eulerAngles.y + GameConfig.maxDownAimStaticRotation);
            }
            else
            {
                viewStep.y = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation)
            {
                viewStep.y = gameControl.shooterManager.transform.eulerAngles.y - GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                viewStep.y = 0;
            }
        }
        if (gameControl.shooterManager.transform.eulerAngles.x >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation)
            {
                viewStep.x = (gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation);
            }
            else
            {
                viewStep.x = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation)
            {
                viewStep.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                viewStep.x = 0;
            }
        }
        viewStep.z = gameControl.shooterManager.transform.eulerAngles.z;
        // The angles are set outright each call, not added, so the camera never drifts from the
        // shooter.
        shootCamera.transform.eulerAngles = viewStep;

    }
}
