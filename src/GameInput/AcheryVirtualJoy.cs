/*
 * Extends VirtualJoy into a swipe joystick with inertia and attenuation. Dragging past the board
 * edge moves the board and stores the overflow as inertia. Pulling the finger back toward the
 * center first spends stored inertia to push the center away; any remainder is then attenuated.
 * SetAttenuation and SetInertia turn curve inputs into the coefficients and caps these steps use,
 * and SetInertia reads the board radius that the base AwakeProc sets. Each Update polls the
 * pressed finger, and TouchToControl sorts its movement into outward, inward or steady cases that
 * update lastDistance, both inertia pools and the center before the axes are written.
 */
using UnityEngine;
using AlbeVex;

namespace GameInput
{
    public class AcheryVirtualJoy : VirtualJoy
    {
        public AnimationCurve curveAttenuation;  //衰减曲线
        public AnimationCurve curveInertia;   //惯性曲线
        /// <summary>
        /// Defaults until SetAttenuation and SetInertia overwrite them; attenuationCoefficient only
        /// matters through the avgAttenuation it produces.
        /// </summary>
        float attenuationCoefficient = 0.5f;
        float inertiaCoefficient = 0.2f;

        /// <summary>
        /// Finger distance from the center recorded on the previous poll; TouchToControl compares
        /// the new distance against it with a 0.01 dead band.
        /// </summary>
        protected float lastDistance;
        /// <summary>
        /// Stays 0 until SetAttenuation runs, and with 0 a pull-back remainder never moves the
        /// center toward the finger.
        /// </summary>
        protected float avgAttenuation;    //每移动0.1平均损耗

        /// <summary>
        /// Filled by overflow past the board edge, capped at maxInertiaAccumulate, and spent only
        /// after baseInertia on pull-backs.
        /// </summary>
        protected float inertiaAccumulate;    //惯性总量
        protected float maxInertiaAccumulate; //最大惯性值

        /// <summary>
        /// Refilled to maxBaseInertia by every outward move inside the radius, and spent first on
        /// pull-backs.
        /// </summary>
        protected float baseInertia;   //基础惯性值
        protected float maxBaseInertia;    //最大基础惯性值



        /// <summary>
        /// Hides the base Awake but still runs the overridden AwakeProc; input here is polled from
        /// Update, once per rendered frame.
        /// </summary>
        void Awake()
        {
            AwakeProc();
        }
        void Update()
        {
            FixedUpdateProc();
        }

        protected override void AwakeProc()
        {
            base.AwakeProc();
            lastDistance = 0f;
        }

        //设置衰减参数
        public void SetAttenuation(float attenuation)
        {
            // Example: a curve value of 0.5 gives avgAttenuation (1-0.5)/0.5 = 1, and 0.2 gives 4;
            // the value is raised to GameConfig.minAttenuation first, so the divisor never drops
            // below that floor.
            attenuationCoefficient = curveAttenuation.Evaluate(attenuation);
            attenuationCoefficient = attenuationCoefficient > GameConfig.minAttenuation ? attenuationCoefficient : GameConfig.minAttenuation;
            if (attenuationCoefficient >= GameConfig.minAttenuation)
            {
                // A smaller coefficient gives a larger avgAttenuation, which moves the center
                // further toward the finger per unit of unabsorbed pull-back; at 100 or more,
                // AdjustCenterAfterBackTouch snaps the center onto the finger.
                avgAttenuation = (1 - attenuationCoefficient) / attenuationCoefficient;
            }
            else
            {
                avgAttenuation = 10000.0f;
            }
        }
        //设置惯性参数
        public void SetInertia(float inertia)
        {
            inertiaCoefficient = curveInertia.Evaluate(inertia);
            inertiaAccumulate = 0.0f;
            // Example: coefficient 1 and radius 100 give caps of 50 and 40. The caps use the
            // radius at the time of the call, so a later SetJoyRound leaves them unchanged, and in
            // KeyMouse mode the radius is 0, so both caps are 0.
            maxInertiaAccumulate = inertiaCoefficient * m_joyBoardRound *0.5f;
            maxBaseInertia = inertiaCoefficient * m_joyBoardRound * 0.4f;
            baseInertia = 0.0f;
        }

        protected override void FixedUpdateProc()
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

        protected override void ReleaseToEndControl()
        {
            // The base clears the press, board, stick and axes; here lastDistance and accumulated
            // inertia are cleared too, while baseInertia survives until ResetMoveParam or the next
            // refill.
            base.ReleaseToEndControl();
            lastDistance = 0f;
            inertiaAccumulate = 0f;
        }

        //重置运动参数
        public void ResetMoveParam(Vector3 mousePos)
        {
            // Acts like a release for the board, stick, axes and shoot value, but leaves m_isPress
            // and the finger id alone, then recenters on mousePos with every inertia pool emptied.
            RectTransform riverRect = joyboard.GetComponent<RectTransform>();
            riverRect.anchoredPosition3D = m_basePos;

            RectTransform joyRect = joy.GetComponent<RectTransform>();
            joyRect.anchoredPosition = Vector2.zero;

            UpdateValueToInputManager(Vector3.zero);
            GameInputManager.gameInput.SetValue(shootPressName, 0.0f);

            lastDistance = 0f;
            inertiaAccumulate = 0.0f;
            baseInertia = 0f;
            m_center = mousePos;
            joyboard.transform.localPosition = transform.InverseTransformPoint(m_center);
        }
        //添加基础惯性
        protected void AddBaseInerita()
        {
            // Sets rather than adds, so repeated outward moves never push base inertia past
            // maxBaseInertia.
            baseInertia = maxBaseInertia;
            Debug.LogWarning("baseinertia add:" + baseInertia);
        }

        //改造手指触控后逻辑 
        protected override void TouchToControl(Vector3 curpos)
        {
            // Cases are tested in order: beyond the radius is clamped first; then a pull-back of
            // more than 0.01 spends inertia; then a push outward of more than 0.01 refills base
            // inertia; anything else just records the distance, e.g. 50 then 49.995.
            Vector3 dirvector = curpos - m_center;
            if (dirvector.magnitude > m_joyBoardRound)
            {
                AdjustCenterAfterForwardTouchOutRadio(curpos, ref dirvector);
            }
            else if (dirvector.magnitude < lastDistance - 0.01f)
            {
                AdjustCenterAfterBackTouch(dirvector.magnitude, curpos, ref dirvector);
            }
            else if (dirvector.magnitude > lastDistance + 0.01f)
            {
                AddBaseInerita();
                lastDistance = dirvector.magnitude;
            }
            else
            {
                lastDistance = dirvector.magnitude;
            }
            // Unlike the base there is no 0.04 dead zone, so the stick and axes are rewritten on
            // every poll; zeroing anchoredPosition recenters the stick before the offset is added.
            RectTransform joyRect = joy.GetComponent<RectTransform>();
            joyRect.anchoredPosition = Vector2.zero;
            joy.transform.position = joy.transform.position + dirvector;
            UpdateValueToInputManager(dirvector);

        }

        //手指往外滑过圆形边界后重新调整center值
        protected void AdjustCenterAfterForwardTouchOutRadio(Vector3 curpos, ref Vector3 dirvector)
        {
            //计算本次外滑的分离量1.加入惯性量 2.重新调整center量
            Vector3 exceptVector = dirvector.normalized * m_joyBoardRound;
            // Example: radius 100 with the finger 130 away clamps dirvector to 100, moves the
            // board 30 toward the finger and adds 30 to inertia; in Raw mode only the clamp
            // happens.
            if (controlType == ControlType.Swipe)
            {
                Vector3 outmove = dirvector - exceptVector;
                dirvector = exceptVector;
                //移动center点
                m_center = joyboard.transform.position + outmove;
                joyboard.transform.localPosition = transform.InverseTransformPoint(m_center);

                AddInertia(outmove);
            }
            else
            {
                dirvector = exceptVector;
            }
            // Recorded as the radius so that the next pull-back is measured from the rim.
            lastDistance = m_joyBoardRound;
        }

        //添加惯性
        protected void AddInertia(Vector3 outMove)
        {
            // Overflow from successive frames accumulates until it reaches maxInertiaAccumulate.
            inertiaAccumulate += outMove.magnitude;
            if (inertiaAccumulate > maxInertiaAccumulate)
            {
                inertiaAccumulate = maxInertiaAccumulate;
            }
            Debug.LogWarning("inertiaAccumulate add:" + inertiaAccumulate);
        }
        protected void AddInertia(float inertia)
        {
            // Unlike the Vector3 overload, this adds without capping at maxInertiaAccumulate.
            inertiaAccumulate += inertia;
        }
        //抵抗惯性 返回抵抗后剩余值 移动中心 更新值inertia
        protected float CunteractiInertia(ref float inertia, float distanceFromCenter, Vector3 dirvector, ref float newLastDistance)
        {
            // singalActual is how far the finger pulled back since the last recorded distance.
            // Example: newLastDistance 80 and distance 70 give 10; inertia 4 moves the center back
            // 4, returns 6, and sets newLastDistance to 76 and inertia to 0. Inertia 15 instead
            // returns 0 and leaves 5.
            float singalActual = newLastDistance - distanceFromCenter;
            if (inertia <= 0f)
            {
                return singalActual;
            }
            float lastInertialValue = inertia - singalActual;
            if (lastInertialValue >= 0)
            {
                // The board's position is taken as the current center, and the center moves away
                // from the finger by the absorbed amount, which keeps the stick's deflection.
                m_center = joyboard.transform.position - dirvector.normalized * singalActual;
                singalActual = 0f;
                newLastDistance = dirvector.magnitude;
            }
            else
            {
                m_center = joyboard.transform.position - dirvector.normalized * inertia;
                singalActual = -lastInertialValue;
                newLastDistance = newLastDistance - inertia;
            }
            joyboard.transform.localPosition = transform.InverseTransformPoint(m_center);

            // Leftover inertia is clamped at 0, so this step never drives a pool negative.
            inertia = (lastInertialValue > 0 ? lastInertialValue : 0f);
            return singalActual;
        }
        //手指往内滑 计算dirvevtor值
        protected void AdjustCenterAfterBackTouch(float distanceFromCenter, Vector3 curpos, ref Vector3 dirvector)
        {
            // Base inertia is spent before the accumulated pool, and the accumulated pool is only
            // touched if a positive remainder is left.
            float singalActual = 0f;   //实际值
            float newLastDistance = lastDistance;

            //抵抗抗基础惯性//基础惯性必须实际抵挡才算
            singalActual = CunteractiInertia(ref baseInertia, distanceFromCenter, dirvector, ref newLastDistance);

            //如果基础惯性不能抵挡这部分 抵抗搜索惯性
            if (singalActual > 0f)
            {
                singalActual = CunteractiInertia(ref inertiaAccumulate, distanceFromCenter, dirvector, ref newLastDistance);
            }


            //剩余量计算衰减值重新计算center值
            if (avgAttenuation < 100.0f)
            {
                // Example: avgAttenuation 1 with 6 left over and the finger 70 away moves the
                // center 6 toward the finger; if the product reaches the finger's distance, the
                // center lands on the finger and the stick returns to zero.
                float atten = singalActual * avgAttenuation;
                if (atten > dirvector.magnitude - 0.001f)
                {
                    m_center = curpos;
                }
                else
                {
                    m_center = joyboard.transform.position + dirvector.normalized * atten;
                }
            }
            else
            {
                // An avgAttenuation of 100 or more drops the deflection straight to zero.
                m_center = curpos;
            }
            dirvector = curpos - m_center;

            joyboard.transform.localPosition = transform.InverseTransformPoint(m_center);
            // The real new distance is stored so the next poll compares against where the finger
            // now sits relative to the moved center.
            lastDistance = dirvector.magnitude;
        }
        
    }


}
