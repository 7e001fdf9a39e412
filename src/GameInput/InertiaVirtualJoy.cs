/*
 * Turns the speed of a finger or mouse drag into a smoothed moveSpeed vector read through
 * GetMoveSpeed. A pointer-down marks the control pressed and seeds both touch positions. Each
 * UpdateInput call then follows one finger, measures the pixels moved since the previous call and
 * eases moveSpeed toward a capped target. Once the press or finger is gone, UpdateInput clears the
 * press flag and zeroes all motion state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameInput
{
    public partial class InertiaVirtualJoy : MonoBehaviour ,IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
    {

        protected Vector3 moveSpeed;      //运动速度
        protected Vector3 targetMoveSpeed;
        /// <summary>
        /// The 30 here is replaced by 6 in AwakeProc, which runs from Awake.
        /// </summary>
        protected float maxSpeed = 30f;   //最高运动速度
        protected float moveAcceleration;

        

        
        protected bool isPress;
        protected int touchid = -1;
        protected Vector3 curTouchPos;  //手指当前位置
        protected Vector3 lastTouchPos;  //上一帧的手指位置
        protected float touchSpeedStandard;  //0.1秒移动这么多个像素为速度1，基础速度

        private void Awake()
        {
            AwakeProc();
        }

        // Use this for initialization
        protected virtual void AwakeProc()
        {
            moveSpeed = Vector3.zero;
            maxSpeed = 6f;
            moveAcceleration = 10f;
            curTouchPos = Vector3.zero;
            lastTouchPos = Vector3.zero;
            targetMoveSpeed = Vector3.zero;
            // Example: a 1080-pixel-wide screen makes 144 pixels the unit of speed.
            touchSpeedStandard = Screen.width*0.8f/6;
        }
        //重置运动参数
        private void ResetMoveParam()
        {
            moveSpeed = Vector3.zero;
            curTouchPos = Vector3.zero;
            lastTouchPos = Vector3.zero;
            targetMoveSpeed = Vector3.zero;
        }
        //获得运动速度
        public Vector3 GetMoveSpeed()
        {
            return moveSpeed;
        }

        //1.检查计算出运动速度
        public void UpdateInput()
        {
            if (CheckHasInput(ref curTouchPos))
            {
                //有输入
                TouchToControl();
            }
            else
            {
                //没输入
                ReleaseToOverControl();
            }
        }
        //按下后取手指(无手指时为鼠标左键)的当前位置，首次取到时记下手指id
        protected bool CheckHasInput(ref Vector3 touchPos)
        {
            // When not pressed this returns false, so UpdateInput releases and resets on every
            // call.
            if (!isPress)
            {
                return false;
            }
            for (int n = 0; n < Input.touchCount; n++)
            {
                // With no finger tracked, the first touch in Input.touches is adopted; after that
                // only that fingerId is followed.
                if (touchid == -1 || Input.touches[n].fingerId == touchid)
                {
                    touchid = Input.touches[n].fingerId;
                    touchPos = Input.touches[n].position;
                    return true;
                }
            }
            // If the tracked finger is gone, its id is cleared and the left mouse button is used
            // instead.
            touchid = -1;
            if (Input.GetMouseButton(0))
            {
                touchPos = Input.mousePosition;
                return true;
            }
            return false;
        }

        protected void TouchToControl()
        {
            Vector3 dirvector = curTouchPos - lastTouchPos;
            // Example: on a 1080-wide screen, 10 pixels in a 0.02 s frame gives 10/144/0.02 ≈
            // 3.47, and anything near or above maxSpeed becomes maxSpeed.
            float speed = dirvector.magnitude / touchSpeedStandard/Time.deltaTime;
            // Below 0.01 the target is left unchanged, so a finger that stops keeps the previous
            // target.
            if (speed < 0.01f)
            {

            }
            else
            {
                if (speed > maxSpeed - 0.01f)
                {
                    speed = maxSpeed;
                }
                targetMoveSpeed = dirvector.normalized * speed;
            }

            // Slowing down snaps to the target at once; speeding up climbs by
            // moveAcceleration*deltaTime per call, e.g. from 0 with 10 and 0.02 s to 0.2, pointing
            // along the target.
            if (moveSpeed.magnitude >= targetMoveSpeed.magnitude)
            {
                moveSpeed = targetMoveSpeed;
            }
            else
            {
                float acdealte = moveSpeed.magnitude + moveAcceleration * Time.deltaTime;
                if (acdealte > targetMoveSpeed.magnitude - 0.01f)
                {
                    acdealte = targetMoveSpeed.magnitude;
                }
                moveSpeed = targetMoveSpeed.normalized * acdealte;
            }
            lastTouchPos = curTouchPos;

        }
        protected void TouchToControl1()
        {
            Vector3 dirvector = curTouchPos - lastTouchPos;
            // Variant that scales pixels per second by 0.1 and ramps moveSpeed up or down by
            // moveAcceleration*deltaTime along this frame's drag; a drag below 0.01 leaves the
            // speed as it was.
            float speed = dirvector.magnitude/Time .deltaTime *0.1f;
            if (speed >= 0.01f)
            {
                float spddealte = 0f;
                if (moveSpeed.magnitude > speed + 0.01f)
                {
                    spddealte = moveSpeed.magnitude - moveAcceleration * Time.deltaTime;
                    if (spddealte < 0.01f)
                    {
                        spddealte = 0f;
                    }
                }
                else if (moveSpeed.magnitude < speed - 0.01f)
                {
                    spddealte = moveSpeed.magnitude + moveAcceleration * Time.deltaTime;
                    if (spddealte > maxSpeed - 0.01f)
                    {
                        spddealte = maxSpeed;
                    }
                }
                else
                {
                    spddealte = moveSpeed.magnitude;
                }
                moveSpeed = dirvector.normalized * spddealte;  
            }
            lastTouchPos = curTouchPos;

        }
        protected void ReleaseToOverControl()
        {
            // Clearing the press makes later UpdateInput calls keep releasing until the next
            // pointer-down.
            isPress = false;
            ResetMoveParam();
        }
        //重置手指位置
        public void ResetMoveParam(Vector3 mousePos)
        {
            // Setting both positions to the same point makes the next delta zero, so no speed
            // spike follows.
            this.curTouchPos = mousePos;
            this.lastTouchPos = mousePos;
            this.moveSpeed = Vector3.zero;
            this.targetMoveSpeed = Vector3.zero;
        }
        // IPointerClickHandler implementation
        public void OnPointerClick(PointerEventData eventData)
        {
        }
        // IPointerDownHandler implementation
        public void OnPointerDown(PointerEventData eventData)
        {
            // A second press is ignored while one is active.
            if (isPress)
            {
                return;
            }
            isPress = true;
            //找寻按下的ScreenPos，并记录
            for (int n = 0; n < Input.touchCount; n++)
            {
                // Matching is by exact position equality; if no touch matches, as with a mouse
                // press, the positions are not seeded here.
                if (Input.touches[n].position == eventData.pressPosition)
                {
                    curTouchPos.x = Input.touches[n].position.x;
                    curTouchPos.y = Input.touches[n].position.y;
                    curTouchPos.z = 0;
                    lastTouchPos = curTouchPos;   //添加一帧跳变，避免拖动和点击同时发生
                    break;
                }
            }
        }
        // IPointerEnterHandler implementation
        public void OnPointerEnter(PointerEventData eventData)
        {
        }
        // IPointerExitHandler implementation
        public void OnPointerExit(PointerEventData eventData)
        {
        }
        // IPointerUpHandler implementation
        public void OnPointerUp(PointerEventData eventData)
        {
        }


    }
}
