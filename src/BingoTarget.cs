/*
 * Runs a sixteen-slot bingo board on top of MultiChildsTargets. Init reads its settings from a
 * BingoParam, builds the BingoInfo array and deals scores 1 to 16 to the slots, showing some
 * numbers and hiding the rest. An arrow hit is mapped by angle and distance to a slot index and
 * scores that slot's maxScore unless the slot is banned; the hit also reveals the slot's number
 * and, in round mode, bans the slot two seconds later. bingoInfos holds status and score, and
 * childTargetParams holds the maxScore read on a hit, so the two are kept in step. The AI point
 * methods give positions inside or outside a chosen slot.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Per-slot state: whether the number is shown, hidden or banned, and the score dealt to that slot.
/// </summary>
public class BingoInfo
{
    public BingoStatus bingoStatus;
    public int score;
}

public class BingoTarget : MultiChildsTargets
{
    public BingoInfo[] bingoInfos;
    /// <summary>
    /// Counts arrow hits that landed in a slot; only the first of them can trigger an extra reveal.
    /// </summary>
    protected int bingoHitCount;

    /// <summary>
    /// Radius of the board; the ring limits used below are 0.25, 0.5 and 0.75 of it.
    /// </summary>
    protected float maxBingoRange = 0.8f;

    protected bool isBan = true;

    protected bool isRandomSort = true;

    protected int showCount = 7;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// The order matters. ReadBingoParam reads gameControl, and ResetBingo indexes childTargets and
    /// childTargetParams, so these must be usable once base.Init returns. showCount is also clamped
    /// before the scores are dealt.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        ReadBingoParam();
        LoadBingoInfoConf();
        ResetBingo();
    }

    protected void ReadBingoParam()
    {
        // The settings come from the first child of the targets control; if no BingoParam is
        // there, the defaults below apply.
        BingoParam param = gameControl.targetsControl.transform.GetChild(0).GetComponent<BingoParam>();
        if (param != null)
        {
            this.isBan = param.isBan;
            this.isRandomSort = param.isRandomSort;
            this.showCount = param.showCount;
        }
        else
        {
            this.isBan = true;
            this.isRandomSort = true;
            this.showCount = 7;
        }
    }

    protected void LoadBingoInfoConf()
    {
        // The board always has 16 slots, matching the 16 indices GetBingoHitIndex can return.
        bingoInfos = new BingoInfo[16];
        for (int i = 0; i < bingoInfos.Length; i++)
        {
            bingoInfos[i] = new BingoInfo();
        }

        // 14 and 15 become 16, so a random board has either no hidden slot or at least three; the
        // placing of scores 16 and 1 below needs two hidden slots. For example, 13 stays as it is
        // and leaves 3 hidden.
        if (showCount > 13)
        {
            showCount = 16;
        }
        if (showCount < 1)
        {
            showCount = 1;
        }
    }

    /// <summary>
    /// Deals the scores. A fixed board gets 1 to 16 in slot order, all shown. A random board shows
    /// showCount random slots, puts 16 and 1 on two of the hidden slots, then shuffles the
    /// remaining scores over the other slots.
    /// </summary>
    protected void GeneralBingoInfo()
    {
        List<int> scoreList = new List<int>();
        List<int> posList = new List<int>();
        for (int i = 0; i < bingoInfos.Length; i++)
        {
            if (!isRandomSort)
            {
                bingoInfos[i].score = i + 1;
                bingoInfos[i].bingoStatus = BingoStatus.show;
                // The fixed branch writes maxScore here and returns early, so only random boards
                // reach the copy loop at the end.
                childTargetParams[i].maxScore = bingoInfos[i].score;
            }
            else
            {
                bingoInfos[i].score = 0;
                bingoInfos[i].bingoStatus = BingoStatus.hide;
                scoreList.Add(i + 1);
                posList.Add(i);
            }
        }

        if (!isRandomSort)
        {
            return;
        }

        for (int i = 0; i < showCount; i++)
        {
            int randomIndx = Random.Range(0, posList.Count);
            bingoInfos[posList[randomIndx]].bingoStatus = BingoStatus.show;
            posList.RemoveAt(randomIndx);
        }

        List<int> posSpec = new List<int>();
        if (showCount < 16)
        {
            List<int> thistimeHideList = new List<int>();
            for (int i = 0; i < bingoInfos.Length; i++)
            {
                if (bingoInfos[i].bingoStatus == BingoStatus.hide)
                {
                    thistimeHideList.Add(i);
                }
            }

            int randomIndx = Random.Range(0, thistimeHideList.Count);
            int thePos = thistimeHideList[randomIndx];
            bingoInfos[thePos].score = 16;
            posSpec.Add(thePos);
            // scoreList still holds 1 to 16 in order at this point, so index 15 is the 16 just
            // placed; after that removal, index 0 is the 1.
            scoreList.RemoveAt(15);
            thistimeHideList.RemoveAt(randomIndx);

            randomIndx = Random.Range(0, thistimeHideList.Count);
            thePos = thistimeHideList[randomIndx];
            bingoInfos[thePos].score = 1;
            posSpec.Add(thePos);
            scoreList.RemoveAt(0);
            thistimeHideList.RemoveAt(randomIndx);
        }

        // Fills every slot except the two special ones. With showCount 7 there are 9 hidden slots:
        // two get 16 and 1, and the other 14 slots draw 2 to 15 in random order. With showCount
        // 16, all 16 scores are shuffled.
        for (int i = 0; i < bingoInfos.Length; i++)
        {
            if (scoreList.Count <= 0)
            {
                break;
            }

            if (posSpec.IndexOf(i) >= 0)
            {
                continue;
            }

            int randomIndx = Random.Range(0, scoreList.Count);
            bingoInfos[i].score = scoreList[randomIndx];
            scoreList.RemoveAt(randomIndx);
        }

        // A hit awards maxScore, so maxScore must mirror the dealt score.
        for (int i = 0; i < childTargetParams.Count; i++)
        {
            childTargetParams[i].maxScore = bingoInfos[i].score;
        }
    }

    /// <summary>
    /// A shown slot uses its score, so score 12 gives "target/bingo_score/bingo_score_12"; any
    /// other status gets the random prefab.
    /// </summary>
    protected string GetBingoNumName(int Index)
    {
        string name = "target/bingo_score/bingo_score_";
        if (bingoInfos[Index].bingoStatus == BingoStatus.show)
        {
            name += bingoInfos[Index].score.ToString();
        }
        else
        {
            name += "random";
        }


        return name;
    }

    /// <summary>
    /// Clears the ban marker and replaces each slot's number prefab. It runs after GeneralBingoInfo
    /// because the prefab name depends on the slot's status.
    /// </summary>
    protected void GeneralBingoTarget()
    {
        for (int i = 0; i < bingoInfos.Length; i++)
        {
            Transform childTarget = childTargets[i].transform;
            childTarget.Find("ban").gameObject.SetActive(false);
            Transform scorePos = childTarget.Find("scorePos").transform;

            for (int n = 0; n < scorePos.childCount; n++)
            {
                // Destroy is deferred to the end of the frame, so childCount stays stable while
                // this loop runs.
                Destroy(scorePos.GetChild(n).gameObject);
            }
            GameObject bingoNum = ResourceManager.CreateGameObj(GetBingoNumName(i));
            bingoNum.transform.SetParent(childTarget.Find("scorePos"), false);
            bingoNum.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Public entry point that redeals and redraws the whole board.
    /// </summary>
    public void ResetBingo()
    {
        GeneralBingoInfo();
        GeneralBingoTarget();
    }
  
    protected override int CheckHitChildTarget(GameObject arrow)
    {
        Vector3 hitPoint = GetSelfHitPoint(arrow);
        // Hits farther than maxBingoRange from the board centre count as outside every slot (-1).
        if ((hitPoint - this.transform.position).magnitude > maxBingoRange)
        {
            return -1;
        }

        int hitIndex = GetBingoHitIndex(hitPoint);
        return hitIndex;
    }

    /// <summary>
    /// Maps a hit inside the board to a slot. A hit within 0.2 of the centre is slot 15. Otherwise
    /// three things pick the slot: which side of transform.right the hit is on, the angle from
    /// transform.up in 72-degree bands, and the ring (up to 0.4, up to 0.6, or beyond).
    /// </summary>
    protected int GetBingoHitIndex(Vector3 hitPoint)
    {
        Vector3 hitOff = hitPoint - this.transform.position;
        float angleUp = Vector3.Angle(this.transform.up, hitOff);
        float angleRight = Vector3.Angle(this.transform.right, hitOff);
        bool isUp = false;

        // isUp is set when the offset points away from transform.right.
        if (angleRight > 90)
        {
            isUp = true;
        }

        if (hitOff.magnitude <= maxBingoRange * 0.25f)
        {
            return 15;
        }

        if (isUp)
        {
            // Top band on this side: slots 10, 5 and 0, from the inner ring to the outer.
            if (angleUp >= 0 & angleUp < 72)
            {
                if (hitOff.magnitude <= maxBingoRange * 0.5f)
                {
                    return 10;
                }
                else if (hitOff.magnitude <= maxBingoRange * 0.75f)
                {
                    return 5;
                }
                else
                {
                    return 0;
                }
            }
            else if (angleUp >= 72 & angleUp < 144)
            {
                if (hitOff.magnitude <= maxBingoRange * 0.5f)
                {
                    return 14;
                }
                else if (hitOff.magnitude <= maxBingoRange * 0.75f)
                {
                    return 9;
                }
                else
                {
                    return 4;
                }
            }
            else
            {
                // Angles from 144 to 180 degrees give slots 13, 8 and 3 on both sides.
                if (hitOff.magnitude <= maxBingoRange * 0.5f)
                {
                    return 13;
                }
                else if (hitOff.magnitude <= maxBingoRange * 0.75f)
                {
                    return 8;
                }
                else
                {
                    return 3;
                }
            }
        }
        else
        {
            // Example: an offset of 0.5 straight along transform.up gives angleUp 0 and angleRight
            // 90, so isUp stays false; 0.5 lies between 0.4 and 0.6, so slot 6 is returned.
            if (angleUp >= 0 & angleUp < 72)
            {
                if (hitOff.magnitude <= maxBingoRange * 0.5f)
                {
                    return 11;
                }
                else if (hitOff.magnitude <= maxBingoRange * 0.75f)
                {
                    return 6;
                }
                else
                {
                    return 1;
                }
            }
            else if (angleUp >= 72 & angleUp < 144)
            {
                if (hitOff.magnitude <= maxBingoRange * 0.5f)
                {
                    return 12;
                }
                else if (hitOff.magnitude <= maxBingoRange * 0.75f)
                {
                    return 7;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (hitOff.magnitude <= maxBingoRange * 0.5f)
                {
                    return 13;
                }
                else if (hitOff.magnitude <= maxBingoRange * 0.75f)
                {
                    return 8;
                }
                else
                {
                    return 3;
                }
            }
        }
    }

    /// <summary>
    /// Handles an arrow landing on the board. The default values describe a miss: the outside
    /// score, precision 3 and precisionScore 0. A hit on an unbanned slot replaces them; a maxScore
    /// of 12 gives score 12, precisionScore 12.1 and precision 0.05. Precision is passed multiplied
    /// by 100, so 300 for a miss and 5 for a hit.
    /// </summary>
    protected override void CollisionEnterProc(Collision e)
    {
        if (e.gameObject.tag.CompareTo("Arrow") == 0)
        {
            AdjustArrowWhenHitBridle(e.gameObject);
            gameControl.isHitBridle = true;
            bool isSelf = gameControl.IsSelf(e.gameObject.GetComponent<ArrowObj>().shooterIdx);
            int score = scoreWhenOutChildTarget;
            int showScore = scoreWhenOutChildTarget;
            
            float precision = 3.0f;
            float precisionScore = 0;
            int result = CheckHitChildTarget(e.gameObject);
            if (result >= 0)
            {
                // A banned slot still counts as a slot hit for the effects below, but it keeps the
                // outside score.
                if (bingoInfos[result].bingoStatus != BingoStatus.ban)
                {
                    score = childTargetParams[result].maxScore;
                    showScore = score;
                    precisionScore = score + 0.1f;
                    precision = 0.05f;
                }
                else
                {
                    MusicManager.PlaySoundWithEvent(SoundEvent.ban, -1);
                    gameControl.ShowBanBingo();
                }
                
                HighlightBridle(showScore, result);
                ShowHitTargetPaticle(e.gameObject, showScore);
                // Revealing the hit slot first keeps ShowOneHideRandom from picking it.
                CheckChildTargetScoreShow(result);

                // The ban is delayed, so repeat hits within two seconds still score.
                StartCoroutine(CheckBanChildTargetDelay(result));
                bingoHitCount++;
                // An extra hidden number is revealed only on the first slot hit on the board, and
                // only when fewer than 11 numbers are set to show.
                if(bingoHitCount == 1 && showCount < 11)
                {
                    ShowOneHideRandom();
                }
                
                Debug.LogWarning("bingoHitCount=" + bingoHitCount);
            }

            // Daily events count only the local shooter's hits.
            if (isSelf)
            {
                DealDailyEvent(score, showScore);
            }

            Debug.LogWarning("precisionScore=" + precisionScore);

            if (isSelf)
            {
                gameControl.SelfHitBridlePorc(score, showScore, precision * 100, precisionScore);
                
            }
            else
            {
                gameControl.OtherHitBridlePorc(score, showScore, precision * 100, precisionScore);
                  
            }

            gameControl.HideArrowEffect(isSelf, e.gameObject);
            gameControl.isEnterBridle = true;

        }
    }

    /// <summary>
    /// ring is not used here; the slot index picks the highlight, and banned slots get none.
    /// </summary>
    protected override void HighlightBridle(int ring, int targetIndex = 0)
    {
        if (bingoInfos[targetIndex].bingoStatus == BingoStatus.ban)
        {
            return;
        }

        if (targetIndex >= 0 && targetIndex <= 15)
        {
            string hilightName = "highlight";
            GameObject hilighteObj = childTargets[targetIndex].transform.Find(hilightName).gameObject;
            StartCoroutine(ShowVedioAdvDelay(hilighteObj));   
        }
    }

    protected void CheckChildTargetScoreShow(int index)
    {
        if (bingoInfos[index].bingoStatus == BingoStatus.hide)
        {
            bingoInfos[index].bingoStatus = BingoStatus.show;
            ResetChildShowScore(index);
        }
    }

    /// <summary>
    /// Does nothing when no slot is hidden.
    /// </summary>
    protected void ShowOneHideRandom()
    {   
        List<int> thistimeHideList = new List<int>();
        for (int i = 0; i < bingoInfos.Length; i++)
        {
            if (bingoInfos[i].bingoStatus == BingoStatus.hide)
            {
                thistimeHideList.Add(i);
            }
        }

        if (thistimeHideList.Count > 0)
        {
            int randomIndx = Random.Range(0, thistimeHideList.Count);
            bingoInfos[thistimeHideList[randomIndx]].bingoStatus = BingoStatus.show;

            ResetChildShowScore(thistimeHideList[randomIndx]);
        }         
    }

    /// <summary>
    /// Bans apply only in round mode with isBan set. The banned slot then shows its highlight and
    /// ban marker, and later hits on it score as outside.
    /// </summary>
    protected System.Collections.IEnumerator CheckBanChildTargetDelay(int index)
    {
        yield return new WaitForSeconds(2.0f);
        if (GameDataManager.gameMode == GameMode.round && this.isBan)
        {          
            Transform childTarget = childTargets[index].transform;
            childTarget.Find("highlight").gameObject.SetActive(true);
            childTarget.Find("ban").gameObject.SetActive(true);
        
            bingoInfos[index].bingoStatus = BingoStatus.ban;
        }
    }

    /// <summary>
    /// Redraws one slot's number prefab from its current status.
    /// </summary>
    protected void ResetChildShowScore(int index)
    {
        Transform childTarget = childTargets[index].transform;
        Transform scorePos = childTarget.Find("scorePos").transform;

        for (int n = 0; n < scorePos.childCount; n++)
        {
            Destroy(scorePos.GetChild(n).gameObject);
        }

        GameObject bingoNum = ResourceManager.CreateGameObj(GetBingoNumName(index));
        bingoNum.transform.SetParent(childTarget.Find("scorePos"), false);
        bingoNum.transform.localPosition = new Vector3(0, 0, 0);

    }

    /// <summary>
    /// Returns an index into the slot's aiinpoints children, for use with GetHitPointPoints.
    /// </summary>
    public int GetInPointIndexRandom(int pramIndex)
    {      
        Transform tranInPoints = childTargets[pramIndex].transform.Find("aiinpoints").transform;  
        return Random.Range(0, tranInPoints.childCount);
    }

    public int GetOutPointIndexRandom(int pramIndex)
    {     
        Transform tranOutPoints = childTargets[pramIndex].transform.Find("aioutpoints").transform;    
        return Random.Range(0, tranOutPoints.childCount);      
    }

    /// <summary>
    /// inOrOut 0 selects aiinpoints and any other value selects aioutpoints; index must be below
    /// that group's child count, which the two random methods ensure.
    /// </summary>
    public Vector3 GetHitPointPoints(int pramIndex, int inOrOut, int index)
    {
        Transform tranOutPoints;
        if (inOrOut == 0)
        {
            tranOutPoints = childTargets[pramIndex].transform.Find("aiinpoints").transform;
        }
        else
        {
            tranOutPoints = childTargets[pramIndex].transform.Find("aioutpoints").transform;
        }
        return tranOutPoints.GetChild(index).position;
    }
}
