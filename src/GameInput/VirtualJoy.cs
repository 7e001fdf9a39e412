/*
 * Implements an on-screen joystick that writes normalized X and Y axis values and a shoot flag
 * into GameInputManager.gameInput. OnPointerDown accepts one press at a time, looks up the finger
 * at the press position, sets the shoot value to 1 and, in Swipe mode, moves the board under the
 * press. Each FixedUpdate while pressed reads that finger, limits its offset from the center to
 * the board radius (in Swipe mode dragging the center along), places the stick and writes the
 * axes. When the finger is gone, ReleaseToEndControl returns board and stick to rest and zeroes
 * the axes and shoot value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace GameInput
{
	public partial class VirtualJoy : MonoBehaviour ,IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
	{
        //控制类型
        public enum ControlType
        {
            Raw,   //纯虚拟摇杆控制
            Swipe,    //滑屏控制
        }
        public ControlType controlType = ControlType.Swipe;
        public enum AxesType
        {
            All,
            Horizontal,
            Vertical,
        }
        public AxesType axesUse;

        public GameObject joyboard;   //摇杆的背板
       public GameObject joy;  //摇杆

      public string axesNameX = "MoveX" ;   //控制横轴的axis name
       public string axesNameY = "MoveY" ;   //控制纵轴的axisname
        public string shootPressName = "PressShoot";

        /// <summary>
        /// Axis values are the offset over the radius times this, so a full deflection writes
        /// ±axesValueMax.
        /// </summary>
        public float axesValueMax = 1.0f;


        protected bool m_isPress;
        protected int m_touchid = -1;
        protected Vector3 m_center;   //中心点
        protected float m_joyBoardRound;   //背板半径
        protected bool m_useX;
        protected bool m_useY;
        protected Vector3 m_basePos;      //基本位置,用于滑动可能带来的后续位置偏移

        void Awake()
        {
            AwakeProc();
        }
        protected virtual void AwakeProc()
        {
            // Saved so a release can return the board to where it started after Swipe moves.
            m_basePos = joyboard.GetComponent<RectTransform>().anchoredPosition3D;
            //初始化键鼠模式
            if (GameInputManager.gameInputType == GameInputManager.GameInputType.KeyMouse)
            {
                // In KeyMouse mode the radius stays 0 and m_useX and m_useY stay false, so
                // UpdateValueToInputManager writes zeros instead of dividing by the radius.
                m_center = joyboard.transform.position;
                joyboard.GetComponent<Image>().raycastTarget = false;
                joy.GetComponent<Image>().raycastTarget = false;
            }
            else
            {
                //初始化触屏摇杆
                m_center = joyboard.transform.position;
                joyboard.GetComponent<Image>().raycastTarget = false;
                joy.GetComponent<Image>().raycastTarget = false;
                //摇杆可能的移动范围，等于board的宽度的一半
                m_joyBoardRound = joyboard.GetComponent<RectTransform>().rect.width / 2;
                m_useX = true;
                m_useY = true;
                if(axesUse == AxesType.Horizontal)  //仅用水平摇杆
                {
                    m_useY = false;
                }
                if(axesUse == AxesType.Vertical)   //仅用垂直摇杆
                {
                    m_useX = false;
                }
            }
        }

        void FixedUpdate()
        {
            FixedUpdateProc();
        }
        public void SetJoyRound(float roundScale)
        {
            // Scales the current radius, so repeated calls compound: 0.5 twice leaves a quarter.
            m_joyBoardRound = m_joyBoardRound * roundScale;
        }
        protected virtual void FixedUpdateProc()
        {
            if (!m_isPress)
            {
                return;
            }
            Vector3 curpos = m_center;

            if (CheckHasInput(ref curpos))
            {
                TouchToControl(curpos);
            }
            else
            {
                ReleaseToEndControl();
            }
            
        }
        //按下的手指(无手指时为鼠标左键)仍在则取其当前位置
        protected bool CheckHasInput(ref Vector3 curpos)
        {
            // Only the recorded finger counts; the mouse is used only when no finger id was
            // recorded, so lifting a tracked finger releases even while the mouse button is held.
            for (int n = 0; n < Input.touchCount; n++)
            {
                if (Input.touches[n].fingerId == m_touchid)
                {
                    curpos = Input.touches[n].position;
                    return true;
                }
            }
            if (m_touchid == -1 && Input.GetMouseButton(0))
            {
                curpos = Input.mousePosition;
                return true;
            }
            return false;
        }
        protected virtual void TouchToControl(Vector3 curpos)   //摇杆
		{

            Vector3 dirvector = curpos - m_center;
            // Within 0.04 of the center nothing is updated, and the stick and axes keep their
            // previous values.
            if (dirvector.magnitude < 0.04f)
            {
                return;
            }
            if (dirvector.magnitude > m_joyBoardRound)
            {
                // Example: radius 100 with the finger 130 away clamps the offset to 100; in Swipe
                // mode the center and board move 30 toward the finger.
                Vector3 exceptVector = dirvector.normalized * m_joyBoardRound;

                if(controlType == ControlType.Swipe)
                {
                    Vector3 moveAwayfromCenter = dirvector - exceptVector;
                    dirvector = exceptVector;
                    //移动center点
                    m_center = joyboard.transform.position + moveAwayfromCenter;
                    joyboard.transform.localPosition =  transform.InverseTransformPoint(m_center);
                }
                else
                {
                    dirvector = exceptVector;
                }
            }
            // Zeroing anchoredPosition recenters the stick on the board before the offset is added
            // in world space.
            RectTransform joyRect = joy.GetComponent<RectTransform>();
            joyRect.anchoredPosition = Vector2.zero;
            joy.transform.position = joy.transform.position + dirvector;
            UpdateValueToInputManager(dirvector);

        }

        protected virtual void ReleaseToEndControl()
        {
            // m_center is not reset here; in Swipe mode the next press sets it again.
            m_isPress = false;
            m_touchid = -1;

            RectTransform riverRect = joyboard.GetComponent<RectTransform>();
            riverRect.anchoredPosition3D = m_basePos;

            RectTransform joyRect = joy.GetComponent<RectTransform>();
            joyRect.anchoredPosition = Vector2.zero;

            UpdateValueToInputManager(Vector3.zero);
            GameInputManager.gameInput.SetValue(shootPressName, 0.0f);

        }

        protected void UpdateValueToInputManager(Vector3 vp)
        {
            if (m_useX)
            {
                // Example: axesValueMax 1, radius 100 and an x offset of 50 write 0.5.
                GameInputManager.gameInput.SetValue(axesNameX, axesValueMax * vp.x / m_joyBoardRound);
            }
            else
            {
                GameInputManager.gameInput.SetValue(axesNameX, 0.0f );
            }
            if (m_useY)
            {
                GameInputManager.gameInput.SetValue(axesNameY, axesValueMax * vp.y / m_joyBoardRound);
            }
            else
            {
                GameInputManager.gameInput.SetValue(axesNameY, 0.0f);
            }
        }

        // IPointerClickHandler implementation
        public  void OnPointerClick(PointerEventData eventData)
        {
        }
        // IPointerDownHandler implementation
        public void OnPointerDown(PointerEventData eventData)
        {
            if (m_isPress)    //一遍只能接受一只手指的控制
            {
                return;
            }
            if (controlType != ControlType.Raw)
            {
                // In Swipe mode the board jumps under the press point; Raw keeps the center taken
                // in AwakeProc.
                m_center = eventData.pressPosition;
                joyboard.transform.localPosition = transform.InverseTransformPoint(eventData.pressPosition);
            }
            m_isPress = true;
            for (int n = 0;n < Input.touchCount; n++)
            {
                // Matching is by exact position; with no match, as with a mouse press, m_touchid
                // stays -1 and CheckHasInput follows the mouse.
                if(Input.touches[n].position == eventData.pressPosition)
                {
                    m_touchid = Input.touches[n].fingerId;
                    break;
                }
            }          
            // The shoot value stays 1.0, and GetButton reports it held, until ReleaseToEndControl
            // writes 0.
            GameInputManager.gameInput.SetValue(shootPressName, 1.0f);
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
