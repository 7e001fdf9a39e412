using UnityEngine;
using System.Collections;

/// <summary>
/// Gift-box table, the twin of BottleTargetGroup: each child of the group is a slot, giftsFlag
/// holds the gift type in each slot, 0 when the slot is empty.
/// </summary>
public class GiftTargetGroup : BridleManager
{
    System.Collections.Generic.List<int> giftsFlag;

    protected override void Init()
    {
        base.Init();
        giftsFlag = new System.Collections.Generic.List<int>();
    }

    void Start()
    {
        SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.gift, GameDataManager.GetGameLevData().specId);
        // The level's colour list gives the gift type of each slot in turn.
        int slotCount = transform.childCount;
        for (int n = 0; n < slotCount; n++)
        {
            giftsFlag.Add(0);
            CreateAGift(n, (GiftTargetType)targetData.color[n % targetData.color.Count]);
        }
        SetPrize(GetGiftCountOnTheTable());
    }

    void CreateAGift(int pos, GiftTargetType type)
    {
        GameObject gift = SpecicalTargetsData.CreateNewGift(type);
        if (gift != null)
        {
            gift.transform.SetParent(transform.GetChild(pos), false);
            gift.transform.localPosition = new Vector3(0f, 0f, 0f);
            gift.GetComponent<GiftTarget>().Init(gameControl, this, type, pos);
            giftsFlag[pos] = (int)type;
        }
    }

    void SetPrize(int giftCount)
    {
        if (GameDataManager.gameMode == GameMode.drawPrize)
        {
            gameControl.gameDrawPrize.Init(giftCount, gameControl);
        }
    }

    /// <summary>
    /// Frees a slot whose gift was shot (GiftTarget, as BottleTarget does on its group).
    /// </summary>
    public void RemoveGiftAtPos(int pos)
    {
        giftsFlag[pos] = 0;
    }

    public int GetGiftCountOnTheTable()
    {
        int count = 0;
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if (giftsFlag[i] > 0)
            {
                count++;
            }
        }
        return count;
    }
}
