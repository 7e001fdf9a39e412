/*
 * A bottle that breaks when an arrow enters its trigger. Init sets its colour and size tier. On a
 * hit it scores only if the level's indicator rule accepts its colour, and in every case it frees
 * its slot in the owning BottleTargetGroup.
 */
using UnityEngine;

public class BottleTarget : MonoBehaviour
{
    private GameControl gameControl;
    private BottleTargetGroup bottleGroup;
    private int score = 1;
    private int scoreType = 1;
    private BottleTargetType colorType = BottleTargetType.red;

    /// <summary>
    /// Size tiers: tier 1 is full size and scores 3, tier 2 is 0.75 and scores 6, and tier 3 is 0.5
    /// and scores 9.
    /// </summary>
    private float[] scale = {1.0f, 0.75f, 0.5f};
    private int[] scoreArray = {3, 6, 9};

    int posInGroup = -1;

    public void Init(GameControl gamecontrol, BottleTargetGroup group, BottleTargetType colType, int sctype = 1, int pos = -1)
    {
        // Tiers outside 1 to 3, such as 0 or 4, fall back to tier 1, which keeps the array lookups
        // in range.
        if (sctype < 1 || sctype > scale.Length)
        {
            sctype = 1;
        }

        this.gameControl = gamecontrol;
        bottleGroup = group;
        scoreType = sctype;
        colorType = colType;
        score = scoreArray[scoreType - 1];
        // Scales the parent the bottle was placed under, not the bottle itself.
        transform.parent.localScale = new Vector3(scale[scoreType - 1], scale[scoreType - 1], scale[scoreType - 1]);

        posInGroup = pos;
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.CompareTo("Arrow") == 0)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.hitBoli, -1);
            ShowHit();
            if (IsHitRightGift())
            {
                gameControl.HitBottleTargetProc(score);
                GameLevTargetManager.CheckHitColorBottle((int)colorType);
            }
            else
            {
                gameControl.GetGameUi().ShowHitErrorBottle();
            }
            // The slot is freed on right and wrong hits alike.
            bottleGroup.RemoveGiftAtPos(posInGroup);
        }
    }

    protected void ShowHit()
    {
        GameObject fx = transform.Find("hit").gameObject;
        Vector3 pos = fx.transform.position;
        fx.transform.SetParent(null, false);
        fx.transform.position = pos;
        gameControl.ShowParticle(fx);
        this.gameObject.SetActive(false);
        Destroy(this.gameObject, 1);
    }

    bool IsHitRightGift()
    {
        SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.bottlePlat, GameDataManager.GetGameLevData().specId);
        // Levels with indicate 0 accept any colour; otherwise the colour must match the one the UI
        // currently indicates.
        if (targetData.indicate == 0)
        {
            return true;
        }

        if (gameControl.GetGameUi().bottleChange.curIndicateType == (int)colorType)
        {
            return true;
        }

        return false;
    }
}
