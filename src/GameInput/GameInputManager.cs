/*
 * Holds one process-wide GameInput store and the active input type. GetAxis reads Unity's Input
 * axes in KeyMouse mode and the store otherwise, while GetAxisRaw and GetButton always read the
 * store.
 */
using UnityEngine;

namespace GameInput
{
    //用来在游戏中替换默认的Unity Input逻辑，运用在bow&arrow中
    public static class GameInputManager
    {
        //inpu全局
        public static GameInput gameInput;
        //输出类型
        public enum GameInputType
        {
            Touch,    //触屏控制
            KeyMouse, //键鼠控制
        }
        //当前输入类型
        public static GameInputType gameInputType;
        /// <summary>
        /// gameInputType is not set here, so it starts as Touch, the enum's first value, until
        /// SwitchInputType runs.
        /// </summary>
        static GameInputManager()
        {
            gameInput = new GameInput();
            
        }
        //切换输入类型
        public static void SwitchInputType(GameInputType type)
        {
            gameInputType = type;
            gameInput.Reset();//切换类型后重置，有些控件可能还存在，所以每次只需要清空记录就解决了清除数据功能
        }

        //获取axis
        public static float GetAxis(string name)
        {
            if (gameInputType == GameInputType.KeyMouse)
            {
                return Input.GetAxis(name);
            }
            else
                return gameInput.GetValue(name);
        }
        public static float GetAxisRaw(string name)
        {
            return gameInput.GetValue(name);
            
        }
        //获取button
        public static bool GetButton(string name)
        {
            // A button counts as held only above 0.9; VirtualJoy writes 1.0 to its shoot name on
            // press and 0.0 on release.
            if (gameInput.GetValue(name) >0.9f )
            {
                return true;
            }
            return false;
        }

        
    }
}
