/*
 * Stores completion flags as bits packed into int arrays, 32 ids per int, and keeps them in
 * PlayerPrefs through PlayerPrefsX. LoadLoacalBitmap builds an array sized for a given count and
 * merges the saved bits into it. SetBitmap changes one bit and then saves the whole array under
 * the given name.
 */
using System;
using UnityEngine;


public class BitMapManager {

    
    public BitMapManager()
    {
    }

    public static  void LoadLoacalBitmap(int totalCount, out int[] bitmap, string bitmapName)
    {
        //initial bitmap
        ResetBitMap(totalCount, out bitmap, bitmapName);

        int[] localBitmap = PlayerPrefsX.GetIntArray(bitmapName);
        for (int i = 0; i < localBitmap.Length; i++)
        {
            // OR keeps every saved bit set in the fresh, all-zero array.
            bitmap[i] = bitmap[i] | localBitmap[i];
        }

        PlayerPrefsX.SetIntArray(bitmapName, bitmap);
    }

    public static void SaveLoacalBitmap(int[] bitmap, string bitmapName)
    {
        PlayerPrefsX.SetIntArray(bitmapName, bitmap);
    }

    public static int GetCompleteCount(int[] bitmap)
    {
        int finishCount = 0;

        int curID = 0;
        for (int i = 0; i < bitmap.Length; i++)
        {
            for (int j = 0; j < 32; j++)
            {
                // Every bit of every int is tested. Example: an array {5} has bits 0 and 2 set,
                // giving a count of 2.
                curID = 32 * i + j;
                if (GetBitmap(bitmap, curID)) //完成
                {
                    finishCount++;
                }
            }
        }

        return finishCount;
    }


    public static bool GetBitmap(int[] bitmap, int id)
    {
        int MAX_ITEM = 32;
        // Example: id 37 gives index 1 and bit 5, so the mask is 32.
        int index = id / MAX_ITEM;
        int valueIndex = id % MAX_ITEM;
        int value = 0;
        value = (1 << valueIndex);
        return Convert.ToBoolean(bitmap[index] & value);
    }

    public static void SetBitmap(int[] bitmap, int id, bool isFinish, string bitmapName)
    {
        int MAX_ITEM = 32;   
        int index = id / MAX_ITEM;
        int valueIndex = id % MAX_ITEM;
        int value = 0;
        value = (1 << valueIndex);
        if (isFinish) {
            bitmap[index] = bitmap[index] | value;
        } else {
            bitmap[index] = bitmap[index] & ~value;
        }
        SaveLoacalBitmap(bitmap, bitmapName);
    }

    public static void ResetBitMap(int totalCount, out int[] bitmap, string bitmapName)
    {
        int MAX_ITEM = 32;      
        // One spare int is always added: 31 ids fit in 1 int, while 32 ids get 2.
        int itemCount = (totalCount / MAX_ITEM) + 1;

        bitmap = new int[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            bitmap[i] = 0;
        }        
    }

   
}
