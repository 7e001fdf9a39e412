/*
 * Holds preloaded sprite-frame lists and one shared batch of SpriteAnimation instances, all in
 * static fields. InitSpriteFrame loads numbered sprites from Resources, and PreLoadSpriteFrames
 * fills two of the lists. The batch is set or reset, then grown with BatchAdd. BatchPlay,
 * BatchStop, BatchPause and BatchResume each walk the batch, call one method on every entry, and
 * drop invalid entries as they go.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteFrameManager
{
    public static List<Sprite> advSpriteFrame;
    public static List<Sprite> missionTargetFrame;
    public static List<Sprite> LoadingFrame;

    /// <summary>
    /// 批处理实例
    /// </summary>
    static List<SpriteAnimation> batchSpriteFrame;

    public static void PreLoadSpriteFrames() {
        advSpriteFrame = InitSpriteFrame(UIBaseManager.GetUiSpritePath("effect/AdvEffect/"), "zhujiemianshaoguang_",19);
        missionTargetFrame = InitSpriteFrame(UIBaseManager.GetUiSpritePath("effect/missioneffect/"), "guogaunmubiao_", 10);
    }

    /// <summary>
    /// Frame names are numbered from 1. For example, path "a/", name "x_" and count 3 load a/x_1,
    /// a/x_2 and a/x_3. Missing sprites are skipped, so the list can be shorter than count, and
    /// list indices then no longer match frame numbers.
    /// </summary>
    public static List<Sprite> InitSpriteFrame(string path, string name, int count){
        
        List<Sprite> spriteList = new List<Sprite>();

        for(var i=0; i<count; i++){
            string spritePath = path + name + (i+1);
            Sprite s = Resources.Load(spritePath, typeof(Sprite)) as Sprite;
            if(s != null)
            {
                spriteList.Add(s);
            }
            
        }

        return spriteList;
    }

    /// <summary>
    /// 添加动画播放实例
    /// </summary>
    public static void SetSpriteFrameBatch(List<SpriteAnimation> spriteAnimations)
    {
        // The current list is cleared before it is replaced, so passing the list that is already
        // the batch leaves it empty.
        ResetBatch();
        batchSpriteFrame = spriteAnimations;
    }

    public static void ResetBatch()
    {
        if (batchSpriteFrame != null)
        {
            batchSpriteFrame.Clear();
        }
        else
        {
            batchSpriteFrame = new List<SpriteAnimation>();
        }
    }

    /// <summary>
    /// Requires SetSpriteFrameBatch or ResetBatch first; until one of them runs, the batch is null.
    /// </summary>
    public static void BatchAdd(SpriteAnimation spriteAnimation)
    {
        batchSpriteFrame.Add(spriteAnimation);
    }

    /// <summary>
    /// 检查每一项动画实例是否已经销毁了
    /// </summary>
    static bool CheckIsItemValid(int index)
    {
        // An entry that compares equal to null counts as invalid and is removed by the batch
        // walks.
        if (batchSpriteFrame[index] == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 批处理动作
    /// </summary>
    public static void BatchPlay()
    {
        if (batchSpriteFrame == null)
        {
            return;
        }
        int removeCount = 0;
        // The index advances only past a valid entry. After RemoveAt, the next item shifts into
        // the same index. With [A, null, B], A plays, the null is removed, and B, now at index 1,
        // plays next.
        while (removeCount < batchSpriteFrame.Count)
        {
            if(CheckIsItemValid(removeCount))
            {
                batchSpriteFrame[removeCount].play();
                removeCount++;
            }
            else
            {
                batchSpriteFrame.RemoveAt(removeCount);
            }
        }
    }

    /// <summary>
    /// 批处理动作
    /// </summary>
    public static void BatchStop()
    {
        if (batchSpriteFrame == null)
        {
            return;
        }
        int removeCount = 0;
        // Same walk as BatchPlay, calling stop and pruning invalid entries.
        while (removeCount < batchSpriteFrame.Count)
        {
            if (CheckIsItemValid(removeCount))
            {
                batchSpriteFrame[removeCount].stop();
                removeCount++;
            }
            else
            {
                batchSpriteFrame.RemoveAt(removeCount);
            }
        }
    }

    /// <summary>
    /// 批处理动作
    /// </summary>
    public static void BatchPause()
    {
        if (batchSpriteFrame == null)
        {
            return;
        }
        int removeCount = 0;
        // Same walk, calling pause.
        while (removeCount < batchSpriteFrame.Count)
        {
            if (CheckIsItemValid(removeCount))
            {
                batchSpriteFrame[removeCount].pause();
                removeCount++;
            }
            else
            {
                batchSpriteFrame.RemoveAt(removeCount);
            }
        }
    }

    /// <summary>
    /// 批处理动作
    /// </summary>
    public static void BatchResume()
    {
        if (batchSpriteFrame == null)
        {
            return;
        }
        int removeCount = 0;
        // Same walk, calling resume.
        while (removeCount < batchSpriteFrame.Count)
        {
            if (CheckIsItemValid(removeCount))
            {
                batchSpriteFrame[removeCount].resume();
                removeCount++;
            }
            else
            {
                batchSpriteFrame.RemoveAt(removeCount);
            }
        }
    }


}
