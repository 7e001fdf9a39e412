using UnityEngine;
using System.Collections;

/// <summary>
/// A target face (bridle) and the base of every other face. Rings are radiusPerRing apart: a hit
/// at distance d from the centre has the precision score 11 - d / radiusPerRing, so the centre is
/// 11, ring 10 ends one ring radius out and ring 1 ends at ten ring radii (the rim). The score is
/// the whole ring, 1 to 10, and a precision from minBullEye up is a bull's-eye, shown as 11.
/// </summary>
public class BridleManager : MonoBehaviour
{
    /// <summary>
    /// Shooter indexes whose arrows count on this face (TargetsControl.DistributionTargetToShooter).
    /// </summary>
    public ArrayList shooters;
    public GameObject bridleFrame;
    public GameObject gameController;
    public GameControl gameControl;
    public bool isVibrating;
    public int hitCount;
    public int targetIndex;

    /// <summary>
    /// Width of one ring in world units; the default is GameConfig.radiusPerRing, the ring of a
    /// 1.2 m face (ten rings, 0.6 m radius).
    /// </summary>
    public float radiusPerRing = GameConfig.radiusPerRing;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Needs the object "SenceInit" whose gameController is already set, as the targets are made
    /// by the controller's own init.
    /// </summary>
    protected virtual void Init()
    {
        shooters = new ArrayList();
        // The face sits in its frame, the target model that holds it.
        bridleFrame = this.transform.parent.gameObject;

        GameSenceInitor initor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameController = initor.gameController;
        gameControl = gameController.GetComponent<GameControl>();
        isVibrating = false;
        hitCount = 0;
    }

    public void AddShooter(int shooterIdx)
    {
        shooters.Add(shooterIdx);
    }

    /// <summary>
    /// True when the arrow's shooter is registered on this face.
    /// </summary>
    public bool IsPlayerHitRightTarget(GameObject arrow)
    {
        return shooters.IndexOf(arrow.GetComponent<ArrowObj>().shooterIdx) >= 0;
    }

    /// <summary>
    /// Contacts come here from the face's collider (BridleFaceCollision) and from the frame
    /// (TargetFrameCollider) when they land inside the rings.
    /// </summary>
    public void OnCollisionEnter(Collision e)
    {
        CollisionEnterProc(e);
    }

    protected virtual void CollisionEnterProc(Collision e)
    {
        if (e.gameObject.tag.CompareTo("Arrow") == 0)
        {
            GameObject arrow = e.gameObject;
            AdjustArrowWhenHitBridle(arrow);
            gameControl.isHitBridle = true;
            bool isSelf = gameControl.IsSelf(arrow.GetComponent<ArrowObj>().shooterIdx);

            float dist = GetHitDistance(arrow, 0);
            float precisionScore = CalPrecisionScore(dist);
            int score = CalRingScore(precisionScore);
            int realScore = score;
            // A bull's-eye shows as 11 and counts as ring 10, or as 11 with a bow that raises the
            // bull's-eye score.
            if (precisionScore >= GetMinBulleye())
            {
                realScore = 11;
                if (gameControl.CheckAddBullEye())
                {
                    score = 11;
                }
            }
            ReportHit(arrow, isSelf, score, realScore, dist, precisionScore);
        }
    }

    /// <summary>
    /// Counts the hit and hands its scores to the game controller, for this face and for faces
    /// made of child targets.
    /// </summary>
    protected void ReportHit(GameObject arrow, bool isSelf, int score, int showScore, float dist, float precisionScore)
    {
        hitCount++;

        if (isSelf)
        {
            DealDailyEvent(score, showScore);
            gameControl.SelfHitBridlePorc(score, showScore, dist, precisionScore);
        }
        else
        {
            gameControl.OtherHitBridlePorc(score, showScore, dist, precisionScore);
        }

        gameControl.HideArrowEffect(isSelf, arrow);
        // Tells the scenery colliders that this shot is already settled.
        gameControl.isEnterBridle = true;
    }

    /// <summary>
    /// 11 at the centre, falling by one per ring; below 1 is outside the rings.
    /// </summary>
    public float CalPrecisionScore(float dist, int child = 0)
    {
        return 11f - dist / GetRadiusPerRing(child);
    }

    /// <summary>
    /// The ring of a precision score: 1 to 10, 0 outside the rings.
    /// </summary>
    protected int CalRingScore(float precisionScore)
    {
        if (precisionScore < 1f)
        {
            return 0;
        }
        int ring = Mathf.FloorToInt(precisionScore);
        if (ring > 10)
        {
            ring = 10;
        }
        return ring;
    }

    public virtual float GetRadiusPerRing(int child = 0)
    {
        return radiusPerRing;
    }

    /// <summary>
    /// The least precision score that is a bull's-eye.
    /// </summary>
    public virtual float GetMinBulleye(int child = 0)
    {
        return GameConfig.minBullEye;
    }

    public virtual Vector3 GetBridleCenterPos(int child = 0)
    {
        return transform.position;
    }

    /// <summary>
    /// Where the arrow went into the face: its position brought onto the face's plane.
    /// </summary>
    protected Vector3 GetSelfHitPoint(GameObject arrow)
    {
        Vector3 hitPoint = arrow.transform.position;
        hitPoint.z = transform.position.z;
        return hitPoint;
    }

    /// <summary>
    /// Distance in the face's plane between the hit and the centre of the given child; depth is
    /// ignored, as in GameControl's prediction.
    /// </summary>
    protected float GetHitDistance(GameObject arrow, int child)
    {
        Vector3 offset = GetSelfHitPoint(arrow) - GetBridleCenterPos(child);
        offset.z = 0;
        return offset.magnitude;
    }

    /// <summary>
    /// The arrow sticks in the face: it stops turning, shakes, moves with the face and collides no
    /// more.
    /// </summary>
    protected void AdjustArrowWhenHitBridle(GameObject arrow)
    {
        ArrowObj arrowObj = arrow.GetComponent<ArrowObj>();
        arrowObj.StopRotaion();
        arrowObj.BeginShake();
        arrow.transform.SetParent(transform);
        Rigidbody body = arrow.GetComponent<Rigidbody>();
        body.Sleep();
        body.detectCollisions = false;
    }

    /// <summary>
    /// Daily tasks of the player's own hits: hitting a given ring, and hitting a given ring or
    /// above.
    /// </summary>
    protected void DealDailyEvent(int score, int showScore)
    {
        DailyData dailyData = DailyDataManager.GetDailyDataWithType(TaskType.shootAtRing);
        if (dailyData != null && score == dailyData.conddata)
        {
            DailyDataManager.AddCompPercetCount(TaskType.shootAtRing, 1);
        }

        dailyData = DailyDataManager.GetDailyDataWithType(TaskType.aboveRing);
        if (dailyData != null && score >= dailyData.conddata)
        {
            DailyDataManager.AddCompPercetCount(TaskType.aboveRing, 1);
        }
    }

    /// <summary>
    /// Removes the face with its frame once its life is over (TargetsControl.CheckOverBridleLife).
    /// </summary>
    public IEnumerator DestroySelfDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(bridleFrame);
    }
}
