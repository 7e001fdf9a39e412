/*
 * Keeps named float input values in one dictionary that virtual controls write and
 * GameInputManager reads; names never written read as 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameInput
{
    public class GameInput
    {
        //Input输入的key-value
        private Dictionary<string, float> inputDic;

        public GameInput()
        {
            inputDic = new Dictionary<string, float>();
            inputDic.Clear();
        }

        //判断是否有名字
        private bool HasName(string name)
        {
            if (inputDic.ContainsKey(name))
            {
                return true;
            }
            return false;
        }
        //加入一组key-value，如果已经有这个key，那么就重置这个key的值
        public void AddValue(string name, float value)
        {
            // AddValue and SetValue each hand off to the other only in the case where the other
            // takes its direct branch, so both act as insert-or-update without looping.
            if (!this.HasName(name))
            {
                inputDic.Add(name, value);
            }
            else
            {
                this.SetValue(name, value);
            }
        }
        //设定某个相应key的值，如果没有，直接加入这个key-value
        public void SetValue(string name, float value)
        {
            if (this.HasName(name))
            {
                inputDic[name] = value;
            }
            else
            {
                this.AddValue(name, value);
            }

        }
        //获得某个相应key的值，如果没有这个key，返回0
        public float GetValue(string name)
        {
            if (this.HasName(name))
            {
                return inputDic[name];
            }
            return 0.0f;
        }
        //删除某个key-value
        public void RemoveValue(string name)
        {
            // Removing an absent name changes nothing, and a later GetValue for it returns 0.
            inputDic.Remove(name);
        }
        public void Reset()
        {
            // After clearing, every name reads 0 until a control writes it again.
            inputDic.Clear();
        }

    }
}
