/*
 * Wraps a List<T> in a serializable object so the list can be serialized as a field; ToList
 * returns the stored list itself, not a copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于结构元素为基本类型的序列化
/// </summary>
[Serializable]
public class SerializableList<T>
{
    [SerializeField] List<T> target;

    public SerializableList(List<T> target)
    {
        this.target = target;
    }

    public List<T> ToList()
    {
        return target;
    }
}
