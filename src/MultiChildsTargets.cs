using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A face made of child targets (body parts, animal parts, bingo cells), each with its own centre
/// and score. A hit belongs to the child whose centre is nearest, if it lands inside that child's
/// rings; otherwise it scores scoreWhenOutChildTarget.
/// </summary>
public class MultiChildsTargets : BridleManager
{
    public List<GameObject> childTargets = new List<GameObject>();
    public List<ChildTargetParam> childTargetParams = new List<ChildTargetParam>();
    public int scoreWhenOutChildTarget;

    protected override void CollisionEnterProc(Collision e)
    {
        if (e.gameObject.tag.CompareTo("Arrow") == 0)
        {
            GameObject arrow = e.gameObject;
            AdjustArrowWhenHitBridle(arrow);
            gameControl.isHitBridle = true;
            bool isSelf = gameControl.IsSelf(arrow.GetComponent<ArrowObj>().shooterIdx);
            int score = scoreWhenOutChildTarget;
            int showScore = scoreWhenOutChildTarget;
            float precisionScore = 0;
            // Outside every child, the distance is taken from the face's own centre.
            Vector3 offset = GetSelfHitPoint(arrow) - transform.position;
            float dist = offset.magnitude;

            int childIndex = CheckHitChildTarget(arrow);
            if (childIndex >= 0)
            {
                dist = GetHitDistance(arrow, childIndex);
                precisionScore = CalPrecisionScore(dist, childIndex);
                showScore = CalShowScore(precisionScore, childIndex);
                score = showScore;

                HighlightBridle(showScore, childIndex);
                ShowHitTargetPaticle(arrow, showScore);
            }
            ReportHit(arrow, isSelf, score, showScore, dist, precisionScore);
        }
    }

    /// <summary>
    /// The child whose centre is nearest to the hit, or -1 when the hit is outside its rings.
    /// </summary>
    protected virtual int CheckHitChildTarget(GameObject arrow)
    {
        int hitIndex = -1;
        float bestPrecision = 0;
        for (int i = 0; i < childTargets.Count; i++)
        {
            float precision = CalPrecisionScore(GetHitDistance(arrow, i), i);
            if (hitIndex < 0 || precision > bestPrecision)
            {
                hitIndex = i;
                bestPrecision = precision;
            }
        }

        if (hitIndex >= 0 && bestPrecision < 1f)
        {
            return -1;
        }
        return hitIndex;
    }

    /// <summary>
    /// The centre ring (precision 10 or more) earns the child's maxScore; other rings earn their
    /// ring, at most maxScore.
    /// </summary>
    protected virtual int CalShowScore(float precisionScore, int childIndex)
    {
        int maxScore = GetChildTargetParam(childIndex).maxScore;
        if (precisionScore >= 10f)
        {
            return maxScore;
        }
        int ring = CalRingScore(precisionScore);
        if (ring > maxScore)
        {
            ring = maxScore;
        }
        return ring;
    }

    /// <summary>
    /// Lights the hit part; the subclasses name the parts that have a highlight.
    /// </summary>
    protected virtual void HighlightBridle(int ring, int targetIndex = 0)
    {
    }

    public ChildTargetParam GetChildTargetParam(int index)
    {
        return childTargetParams[index];
    }

    public override Vector3 GetBridleCenterPos(int child = 0)
    {
        return childTargets[child].transform.position;
    }

    /// <summary>
    /// Shows a highlight for 1.5 seconds.
    /// </summary>
    protected IEnumerator ShowVedioAdvDelay(GameObject highlight)
    {
        highlight.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        highlight.SetActive(false);
    }

    /// <summary>
    /// Plays a copy of the face's "hit" effect where the arrow went in, as the bottle and balloon
    /// targets play theirs.
    /// </summary>
    protected void ShowHitTargetPaticle(GameObject arrow, int showScore)
    {
        GameObject fx = Instantiate(transform.Find("hit").gameObject);
        fx.transform.position = arrow.transform.position;
        gameControl.ShowParticle(fx);
    }
}
