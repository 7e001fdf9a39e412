/*
 * Moves and turns the shooting camera every frame from LateUpdate, choosing what to do from the
 * shoot status reported by GameControl. While aiming it pushes the camera slightly forward and
 * narrows the field of view. While an arrow flies it follows one of several offset paths from the
 * arrow. After a hit it glides to the arrow, it returns to the shooter between rounds, and it
 * glides to the aim point when a turn starts. Most motions advance an elapsed-time field by
 * Time.deltaTime, clamp it to a duration and interpolate linearly or through an AnimationCurve.
 * Flags such as isCameraGoAhead, isCameraToBridleMoving, isCameraBack and isTurnPrepare record
 * whether a motion has already captured its start point, and ResetShootCamera clears them for the
 * next shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public Camera mapCamera;
    public Camera shootCamera;
    public GameObject shootPlayer;
    public GameObject gameController;
    /// <summary>
    /// Final gap behind the arrow on z that the follow paths ease toward, reached as
    /// -distLastBtwCameraAndArrow. ResetBridleParam overwrites this initial value on every reset.
    /// </summary>
    float distLastBtwCameraAndArrow = 2.5f;
    /// <summary>
    /// Subtracted from GameConfig.timeWhenMoveCnt to get the glide length in CameraViewArrow and
    /// CameraViewBridle; for example 1.5 − 0.5 gives 1.0 second.
    /// </summary>
    float timeSmooth = 0.5f;//half time; whole time is 1 sec;
    /// <summary>
    /// Remaps normalized time 0..1 into the z interpolation factor for the closing approach of
    /// every follow path.
    /// </summary>
    public AnimationCurve shootingSmoothCurv;
    /// <summary>
    /// Refreshed from targetsControl.GetCurBridle in ResetBridleParam; CameraViewBridle reads its
    /// position as the glide destination.
    /// </summary>
    public GameObject bridle;
    public float timeWhenshowResult;

    public GameControl gameControl;
    /// <summary>
    /// Camera offset from the arrow at the start of a classic-mode shot. ReadConfData copies it
    /// from GameConfig and randomizes only its x.
    /// </summary>
    public Vector3 offset;
    /// <summary>
    /// Start offset of the perfect-shot path. It is always picked together with minOffsetPerf at
    /// the same list index, so the two belong to one pattern.
    /// </summary>
    public Vector3 initOffsetPerf;
    /// <summary>
    /// End offset for x and y of the perfect-shot path, reached at the halfway point of the flight.
    /// </summary>
    public Vector3 minOffsetPerf;
    /// <summary>
    /// Parallel to minOffsetPerfList. Both lists are rebuilt together with eight entries each, and
    /// index n in one pairs with index n in the other.
    /// </summary>
    List<Vector3> initOffsetPerfList;
    List<Vector3> minOffsetPerfList;

    /// <summary>
    /// Current offset of the camera from the arrow. In CameraFollowArrowProc it holds the local
    /// position of the arrow's followObj child instead, and CalCameraToBridlePerfSpeed briefly
    /// stores an absolute world position in it.
    /// </summary>
    Vector3 curOffset;
    public bool isCameraBack;
    /// <summary>
    /// Expected flight time in seconds, set by CalShootingTime or SetShootingTimeWhenPerfect. The
    /// perfect-path setup halves it, so those paths run for twice the stored value.
    /// </summary>
    public float timeShooting;
    /// <summary>
    /// Seconds elapsed on the current follow path. It is clamped to the path length so that the
    /// equality test that ends each path can fire.
    /// </summary>
    public float lastTimeShooting;
    GameObject arrow;
    float distInitBtwArrowAndBridle;
    /// <summary>
    /// Rotation speed cap in degrees per second for LookatTarget. At 60 fps this gives about 200
    /// degrees per frame, which is more than any turn needs, so the camera in effect snaps onto the
    /// arrow.
    /// </summary>
    float defRotation = 12000f;
    public bool isFollowArrow;
    /// <summary>
    /// Set by NoticeArrowOver. LateUpdate consumes it once in a result state by calling
    /// FollowArrowOver, which clears it again.
    /// </summary>
    public bool isFollowArrowOver;
    public GameObject gameInfo;
    /// <summary>
    /// Easing curve evaluated on normalized time for the return, turn and bridle glides, and for
    /// the forward push in CameraGoAhead1.
    /// </summary>
    public AnimationCurve curveBack;
    Camera curCamera;
    /// <summary>
    /// Child of shooterManager named "AimOffsetObj". Only ResetAimOffset assigns it, and
    /// ResetBridleParam reads its local position, so ResetAimOffset has to run before any bridle
    /// reset.
    /// </summary>
    GameObject aimOffsetObj;
    /// <summary>
    /// World position of aimOffsetObj captured when ResetAimOffset ran. Being a Vector3 value, it
    /// does not follow later moves of that object.
    /// </summary>
    public Vector3 aimOffset;
    /// <summary>
    /// Has to be assigned before Init, which takes gameController from it to reach GameControl.
    /// </summary>
    public GameSenceInitor senceInitor;
    /// <summary>
    /// Local position of aimOffsetObj under the shooter. ResetShootCamera restores it outside
    /// classic and round modes, and CameraBack converts it to world space as the return
    /// destination.
    /// </summary>
    Vector3 initLocalposShootCamera;
    Vector3 flySpeedPerf;
    float perfSpeedFirstHalfZ;
    float perfSpeedSecondHalfZ;
    /// <summary>
    /// isTurnPrepare stays true from the first frame of a turn glide until the glide finishes.
    /// isFollowArrowTimeOver marks that a follow path reached its end and stopped moving the
    /// camera.
    /// </summary>
    public bool isCameraBackStart;
    public bool isTurnPrepare;
    public bool isFollowArrowTimeOver;

    /// <summary>
    /// Reads config offsets and removes the "TestCamera" child. It finds GameControl through
    /// senceInitor and uses the "AimCamera" child of the first shooter as the shoot camera. It then
    /// resets the field of view, clears the motion flags and makes the shoot camera current. Start
    /// reads gameControl and shootCamera, so Init has to be called before it.
    /// </summary>
    public void Init()
    {
        ReadConfData();
        Destroy(transform.Find("TestCamera").gameObject);
        gameControl = senceInitor.gameController.GetComponent<GameControl>();
        shootCamera = gameControl.senceInitor.shooters[0].transform.Find("AimCamera").GetComponent<Camera>();
        ResetViewField();
        isCameraToBridleMoving = false;
        isCameraBack = false;
        isTurnPrepare = false;
        isFollowArrow = false;
        isFollowArrowOver = false;
        resetCamera();
    }
    
    /// <summary>
    /// Refreshes aimOffset from the shooter's AimOffsetObj. Call it again whenever the shooter
    /// moves, because aimOffset is a copied world position.
    /// </summary>
    public void ResetAimOffset()
    {
        aimOffsetObj = gameControl.shooterManager.transform.Find("AimOffsetObj").gameObject;
        aimOffset = aimOffsetObj.transform.position;
    }

    /// <summary>
    /// Restores the unzoomed field of view; CameraGoAhead zooms down from this same GameConfig
    /// value as the aim time runs.
    /// </summary>
    public void ResetViewField()
    {
        shootCamera.fieldOfView = GameConfig.viewOfShootCamare;
    }

    // Use this for initialization
    void Start()
    {
        // Saves the current rotation as the start rotation. ResetShootCameraFoward and the turn
        // glides rotate back to it until ResetShootCameraStartRatation computes a new one.
        shootCameraStartRatation = shootCamera.transform.rotation;
        ResetShootCameraPostion();
        // The arrow has to be fetched first, because ResetBridleParam measures from its position.
        arrow = gameControl.shooterManager.GetCurArrow();
        ResetBridleParam();
    }

    public void ResetShootCameraPostion()
    {
        // Positioning is delegated to GameControl; this wrapper only forwards the call.
        gameControl.ResetShootCameraPostion();
    }

    public void ResetShootCameraPosForChangeTurn()
    {
        gameControl.ResetShootCameraPostionForChangeTurn();
    }

    /// <summary>
    /// Refreshes aimOffset first, so the camera lands on the aim point's current world position
    /// rather than a stale one.
    /// </summary>
    public void ResetShootCameraPostionForCourseAndRush()
    {
        ResetAimOffset();       
        shootCamera.transform.position = aimOffset;
    }

    /// <summary>
    /// Refreshes the bridle, the arrow-to-bridle z gap, the saved camera local position, the
    /// perfect-path offset tables and the final follow gap. For example, with the bridle at z 30
    /// and the arrow at z 2, distInitBtwArrowAndBridle becomes 28, the ≤35 table band is used and
    /// the gap comes from GameConfig.
    /// </summary>
    void ResetBridleParam()
    {
        bridle = gameControl.targetsControl.GetCurBridle();
        Vector3 posArrow = arrow.transform.position;
        initLocalposShootCamera = aimOffsetObj.transform.localPosition;
        float distBridleZ = bridle.transform.position.z;
        distInitBtwArrowAndBridle = distBridleZ - posArrow.z;
        float minTargetDist = GameConfig.minTargetDist;
        // The bridle's world z replaces the GameConfig value read on the line before, so the table
        // band and the 4.5 threshold are chosen from where the bridle stands.
        minTargetDist = gameControl.targetsControl.GetCurBridle().transform.position.z;

        // Classic and round modes use the multiplayer table, and every other mode uses the
        // single-player table; both fill the same two lists.
        if (GameDataManager.gameMode == GameMode.classicsolo || GameDataManager.gameMode == GameMode.round)
        {
            ResetInitMutiGamePerfList(minTargetDist);
        }
        else
        {
            ResetInitPerfList(minTargetDist);
        }

        // Close targets get a wider final gap; for example, a bridle at z 8 ends the follow 4.5
        // units behind the arrow instead of the configured distance.
        if (minTargetDist <= 10)
        {
            distLastBtwCameraAndArrow = 4.5f;
        }
        else
        {
            distLastBtwCameraAndArrow = GameConfig.distLastBtwCameraAndArrow;
        }

    }

    /// <summary>
    /// Copies the start offset from GameConfig and randomizes x between the configured x and −0.25
    /// times it. For example, x −2 gives a value between −2 and 0.5, so most shots sit to one side
    /// of the arrow.
    /// </summary>
    public void ReadConfData()
    {
        offset = GameConfig.offsetCameraForStartShoot;
        offset.x = Random.Range(offset.x, -offset.x * 0.25f);
    }


    /// <summary>
    /// Draws one index in 0..Count−1, because the integer Random.Range excludes its upper bound. It
    /// reads the same index from both lists so the start and end offsets match. The lists must
    /// already have been built by ResetBridleParam.
    /// </summary>
    void ResetInitPerfOffset()
    {
        int n = Random.Range(0, minOffsetPerfList.Count);
        initOffsetPerf = initOffsetPerfList[n];
        minOffsetPerf = minOffsetPerfList[n];
    }

    /// <summary>
    /// Builds eight start/end offset pairs for the perfect-shot path in single-player modes,
    /// choosing values by the bridle distance band. Past 55 no band matches and all sixteen vectors
    /// stay zero, so x and y stay at the arrow and only z moves.
    /// </summary>
    void ResetInitPerfList(float distBridle)
    {
        initOffsetPerfList = new List<Vector3>();
        minOffsetPerfList = new List<Vector3>();

        Vector3 offsetleftbottomlefta = new Vector3(0, 0, 0);
        Vector3 offsetleftbottomleftb = new Vector3(0, 0, 0);
        Vector3 offsetleftbottomlefta2 = new Vector3(0, 0, 0);
        Vector3 offsetleftbottomleftb2 = new Vector3(0, 0, 0);
        Vector3 offsetrighttopleftc = new Vector3(0, 0, 0);
        Vector3 offsetrighttopleftd = new Vector3(0, 0, 0);
        Vector3 offsetrighttopleftc2 = new Vector3(0, 0, 0);
        Vector3 offsetrighttopleftd2 = new Vector3(0, 0, 0);

        Vector3 offsetrightbottomrighte = new Vector3(0, 0, 0);
        Vector3 offsetrightbottomrightf = new Vector3(0, 0, 0);
        Vector3 offsetrightbottomrighte2 = new Vector3(0, 0, 0);
        Vector3 offsetrightbottomrightf2 = new Vector3(0, 0, 0);
        Vector3 offsetlfttoprightg = new Vector3(0, 0, 0);
        Vector3 offsetlfttoprighth = new Vector3(0, 0, 0);
        Vector3 offsetlfttoprightg2 = new Vector3(0, 0, 0);
        Vector3 offsetlfttoprighth2 = new Vector3(0, 0, 0);
        // Bands are inclusive at the top: a distance of exactly 15 uses the first set and 15.01
        // uses the second.
        if (distBridle <= 15)
        {
            offsetleftbottomlefta = new Vector3(2f, 0, 3.3f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, 3.3f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.2f, 3.2f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.2f, 3.2f);
            offsetrightbottomrighte = new Vector3(0.1f, -0.3f, 1);
            offsetrightbottomrightf = new Vector3(0.1f, -0.3f, 1);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, 2.8f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, 2.5f);
            offsetlfttoprightg = new Vector3(-0.25f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.2f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }
        else if (distBridle <= 25)
        {
            offsetleftbottomlefta = new Vector3(2f, 0, 3.3f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, 3.3f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.2f, 3.5f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.2f, 3.5f);
            offsetrightbottomrighte = new Vector3(0.4f, -0.3f, 1.6f);
            offsetrightbottomrightf = new Vector3(0.1f, -0.3f, 1);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, 3f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, 3);
            offsetlfttoprightg = new Vector3(-0.25f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.2f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }
        else if (distBridle <= 35)
        {
            offsetleftbottomlefta = new Vector3(2f, 0, 3.3f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, 3.3f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.2f, 3.5f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.2f, 3.5f);
            offsetrightbottomrighte = new Vector3(0.4f, -0.3f, 1.8f);
            offsetrightbottomrightf = new Vector3(0.1f, -0.3f, 1.5f);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, 3f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, 3);
            offsetlfttoprightg = new Vector3(-0.3f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.05f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }
        else if (distBridle <= 45)
        {
            offsetleftbottomlefta = new Vector3(2f, 0, 4f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, 4f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.2f, 4f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.2f, 4f);
            offsetrightbottomrighte = new Vector3(0.4f, -0.3f, 2);
            offsetrightbottomrightf = new Vector3(0.1f, -0.3f, 1.5f);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, 3f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, 3);
            offsetlfttoprightg = new Vector3(-0.25f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.2f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }
        else if (distBridle <= 55)
        {
            offsetleftbottomlefta = new Vector3(2f, 0, 5f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, 2.2f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.2f, 4f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.2f, 3f);
            offsetrightbottomrighte = new Vector3(0.1f, -0.4f, 1);
            offsetrightbottomrightf = new Vector3(0.1f, -0.4f, 1);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, 4f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, 4);
            offsetlfttoprightg = new Vector3(-0.25f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.2f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }

        // Only the left-bottom and right-bottom groups are mirrored to negative x; for example, 2
        // becomes −2. The two top groups keep the sign written above.
        offsetleftbottomlefta.x = -offsetleftbottomlefta.x;
        offsetleftbottomleftb.x = -offsetleftbottomleftb.x;
        offsetleftbottomlefta2.x = -offsetleftbottomlefta2.x;
        offsetleftbottomleftb2.x = -offsetleftbottomleftb2.x;
        offsetrightbottomrighte.x = -offsetrightbottomrighte.x;
        offsetrightbottomrightf.x = -offsetrightbottomrightf.x;
        offsetrightbottomrighte2.x = -offsetrightbottomrighte2.x;
        offsetrightbottomrightf2.x = -offsetrightbottomrightf2.x;
        // Adding in this order keeps the pairs aligned: indices 0–7 pair a/b, a2/b2, e/f, e2/f2,
        // g/h, g2/h2, c/d and c2/d2. Reordering one list without the other would mismatch the
        // start and end offsets.
        initOffsetPerfList.Add(offsetleftbottomlefta);
        initOffsetPerfList.Add(offsetleftbottomlefta2);
        initOffsetPerfList.Add(offsetrightbottomrighte);
        initOffsetPerfList.Add(offsetrightbottomrighte2);
        initOffsetPerfList.Add(offsetlfttoprightg);
        initOffsetPerfList.Add(offsetlfttoprightg2);
        initOffsetPerfList.Add(offsetrighttopleftc);
        initOffsetPerfList.Add(offsetrighttopleftc2);
        minOffsetPerfList.Add(offsetleftbottomleftb);
        minOffsetPerfList.Add(offsetleftbottomleftb2);
        minOffsetPerfList.Add(offsetrightbottomrightf);
        minOffsetPerfList.Add(offsetrightbottomrightf2);
        minOffsetPerfList.Add(offsetlfttoprighth);
        minOffsetPerfList.Add(offsetlfttoprighth2);
        minOffsetPerfList.Add(offsetrighttopleftd);
        minOffsetPerfList.Add(offsetrighttopleftd2);
    }



    /// <summary>
    /// Same layout as ResetInitPerfList, used for classic and round modes. Several start z values
    /// here are negative, so many perfect paths begin behind the arrow rather than ahead of it.
    /// </summary>
    void ResetInitMutiGamePerfList(float distBridle)
    {
        initOffsetPerfList = new List<Vector3>();
        minOffsetPerfList = new List<Vector3>();

        Vector3 offsetleftbottomlefta = new Vector3(0, 0, 0);
        Vector3 offsetleftbottomleftb = new Vector3(0, 0, 0);
        Vector3 offsetleftbottomlefta2 = new Vector3(0, 0, 0);
        Vector3 offsetleftbottomleftb2 = new Vector3(0, 0, 0);
        Vector3 offsetrighttopleftc = new Vector3(0, 0, 0);
        Vector3 offsetrighttopleftd = new Vector3(0, 0, 0);
        Vector3 offsetrighttopleftc2 = new Vector3(0, 0, 0);
        Vector3 offsetrighttopleftd2 = new Vector3(0, 0, 0);

        Vector3 offsetrightbottomrighte = new Vector3(0, 0, 0);
        Vector3 offsetrightbottomrightf = new Vector3(0, 0, 0);
        Vector3 offsetrightbottomrighte2 = new Vector3(0, 0, 0);
        Vector3 offsetrightbottomrightf2 = new Vector3(0, 0, 0);
        Vector3 offsetlfttoprightg = new Vector3(0, 0, 0);
        Vector3 offsetlfttoprighth = new Vector3(0, 0, 0);
        Vector3 offsetlfttoprightg2 = new Vector3(0, 0, 0);
        Vector3 offsetlfttoprighth2 = new Vector3(0, 0, 0);

        // Bands match the single-player table. Most values repeat between bands, and distances
        // above 55 leave every vector at zero.
        if (distBridle <= 15)
        {
            offsetleftbottomlefta = new Vector3(1.2f, 0, -3f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, -0.3f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.1f, -3.5f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.1f, 1);
            offsetrightbottomrighte = new Vector3(0.1f, -0.25f, -3.5f);
            offsetrightbottomrightf = new Vector3(0.1f, -0.25f, 1);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, -2.8f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, -0.3f);
            offsetlfttoprightg = new Vector3(-0.25f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.2f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }
        else if (distBridle <= 25)
        {
            offsetleftbottomlefta = new Vector3(1.2f, 0, -3f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, -0.3f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.1f, -3.5f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.1f, 1);
            offsetrightbottomrighte = new Vector3(0.4f, -0.25f, -3.5f);
            offsetrightbottomrightf = new Vector3(0.1f, -0.25f, 1);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, -2.8f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, -0.3f);
            offsetlfttoprightg = new Vector3(-0.25f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.2f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }
        else if (distBridle <= 35)
        {
            offsetleftbottomlefta = new Vector3(1.2f, 0, -3f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, -0.3f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.1f, -3.5f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.1f, 1);
            offsetrightbottomrighte = new Vector3(0.4f, -0.25f, -3.5f);
            offsetrightbottomrightf = new Vector3(0.1f, -0.25f, 1.5f);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, -2.8f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, -0.3f);
            offsetlfttoprightg = new Vector3(-0.3f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.05f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }
        else if (distBridle <= 45)
        {
            offsetleftbottomlefta = new Vector3(1.2f, 0, -3f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, -0.3f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.1f, -3.5f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.1f, 1);
            offsetrightbottomrighte = new Vector3(0.4f, -0.25f, -3.5f);
            offsetrightbottomrightf = new Vector3(0.1f, -0.25f, 1.5f);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, -2.8f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, -0.3f);
            offsetlfttoprightg = new Vector3(-0.25f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.2f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }
        else if (distBridle <= 55)
        {
            offsetleftbottomlefta = new Vector3(1.2f, 0, -3f);
            offsetleftbottomleftb = new Vector3(0.4f, 0, -0.3f);
            offsetleftbottomlefta2 = new Vector3(2f, -0.1f, 4f);
            offsetleftbottomleftb2 = new Vector3(0.4f, -0.1f, 3f);
            offsetrightbottomrighte = new Vector3(0.1f, -0.25f, -3.5f);
            offsetrightbottomrightf = new Vector3(0.1f, -0.25f, 1);
            offsetrightbottomrighte2 = new Vector3(1.5f, 0.1f, 4f);
            offsetrightbottomrightf2 = new Vector3(0.4f, 0.1f, 4);
            offsetlfttoprightg = new Vector3(-0.25f, 0.2f, -1);
            offsetlfttoprighth = new Vector3(-0.05f, 0.2f, 1);
            offsetlfttoprightg2 = new Vector3(-0.15f, 0.2f, -2.5f);
            offsetlfttoprighth2 = new Vector3(0f, 0.08f, 1);
            offsetrighttopleftc = new Vector3(-0.1f, 0.1f, -2.5f);
            offsetrighttopleftd = new Vector3(0, 0.1f, 1);
            offsetrighttopleftc2 = new Vector3(0f, 0.2f, -2.5f);
            offsetrighttopleftd2 = new Vector3(0, 0.05f, 1);
        }

        // The same eight vectors are mirrored on x as in the single-player table, so both tables
        // place the bottom groups on the negative-x side.
        offsetleftbottomlefta.x = -offsetleftbottomlefta.x;
        offsetleftbottomleftb.x = -offsetleftbottomleftb.x;
        offsetleftbottomlefta2.x = -offsetleftbottomlefta2.x;
        offsetleftbottomleftb2.x = -offsetleftbottomleftb2.x;
        offsetrightbottomrighte.x = -offsetrightbottomrighte.x;
        offsetrightbottomrightf.x = -offsetrightbottomrightf.x;
        offsetrightbottomrighte2.x = -offsetrightbottomrighte2.x;
        offsetrightbottomrightf2.x = -offsetrightbottomrightf2.x;
        // Index pairing matches the single-player table, so ResetInitPerfOffset can read either
        // table without special cases.
        initOffsetPerfList.Add(offsetleftbottomlefta);
        initOffsetPerfList.Add(offsetleftbottomlefta2);
        initOffsetPerfList.Add(offsetrightbottomrighte);
        initOffsetPerfList.Add(offsetrightbottomrighte2);
        initOffsetPerfList.Add(offsetlfttoprightg);
        initOffsetPerfList.Add(offsetlfttoprightg2);
        initOffsetPerfList.Add(offsetrighttopleftc);
        initOffsetPerfList.Add(offsetrighttopleftc2);
        minOffsetPerfList.Add(offsetleftbottomleftb);
        minOffsetPerfList.Add(offsetleftbottomleftb2);
        minOffsetPerfList.Add(offsetrightbottomrightf);
        minOffsetPerfList.Add(offsetrightbottomrightf2);
        minOffsetPerfList.Add(offsetlfttoprighth);
        minOffsetPerfList.Add(offsetlfttoprighth2);
        minOffsetPerfList.Add(offsetrighttopleftd);
        minOffsetPerfList.Add(offsetrighttopleftd2);
    }



    // Update is called once per frame
    void LateUpdate()
    {
        // This runs after every Update of the frame, so arrow positions read here are already
        // final for the frame. The shoot status decides which camera behaviour runs, and states
        // not listed leave the camera untouched.
        ShootStatus shootState = gameControl.getShootStatus();
        if (shootState == ShootStatus.aiming)
        {
            CameraGoAhead();
        }
        else if (shootState == ShootStatus.shooting)
        {         
            CameraShootingProc();
        }
        else if (shootState == ShootStatus.otherShooting)
        {
            CameraOtherShootingProc();
        }
        else if (shootState == ShootStatus.showResult || shootState == ShootStatus.otherShowResult)
        {
            // FollowArrowOver resets the follow state only once. LookatTarget keeps turning the
            // camera toward the arrow on every result frame.
            if (isFollowArrowOver)
            {
                FollowArrowOver();
            }
            LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
        }
        else if (shootState == ShootStatus.moveToBridleCenter || shootState == ShootStatus.otherMoveToBridleCenter)
        {
            // After a hit the camera glides to the arrow. Otherwise GameControl is asked every
            // frame in this state to finish or move on to the next round.
            if (gameControl.isHitBridle)
            {
                CameraViewArrow();
            }
            else
            {
                gameControl.JudegeFinishOrGoNextRound();
            }
        }
        else if (shootState == ShootStatus.finish)
        {
            // Clearing the flag lets the next CameraBack capture a fresh start point.
            if (isCameraBack)
            {
                isCameraBack = false;
            }
        }
    }

    /// <summary>
    /// 移动到靶心后，进行下一步操作
    /// </summary>        
    public void GotoNextRound()
    {
        // A glide to the arrow sets isCameraToBridleMoving, so that view is closed. Otherwise each
        // call advances the return to the shooter by one frame, which means callers have to keep
        // calling until it arrives.
        if (isCameraToBridleMoving)
        {
            ViewBridleOver();
        }
        else
        {
            CameraBack();
        }
    }

    /// <summary>
    /// Clears the motion flags so the next aim push, glide and return each capture new start
    /// points. Classic and round modes skip the local-position restore because their turn glides
    /// move the camera to aimOffset. Then the current arrow and bridle parameters are refreshed.
    /// </summary>
    public void ResetShootCamera()
    {
        isCameraBack = false;
        isCameraGoAhead = false;
        isCameraToBridleMoving = false;
        if (GameDataManager.gameMode != GameMode.classicsolo && GameDataManager.gameMode != GameMode.round)
        {
            shootCamera.transform.localPosition = initLocalposShootCamera;
        }
        arrow = gameControl.shooterManager.GetCurArrow();
        ResetBridleParam();
    }
    

    public bool isCameraGoAhead;
    /// <summary>
    /// backLastTime is shared by CameraBack and the three turn glides, and each resets it to 0 when
    /// it starts.
    /// </summary>
    float backLastTime;
    float viewBrideLastTime;
    float brideGoAheadTime;
    /// <summary>
    /// offsetadd is written by the speed setup methods as a z rate: the follow distance divided by
    /// the flight time.
    /// </summary>
    Vector3 offsetadd;


    //相机在射击同时,直接前进
    void CameraGoAhead1()
    {
        // Variant of the aim push that moves 0.15 local units forward along curveBack instead of
        // linearly. Its first call only captures the start point and the direction.
        if (!isCameraGoAhead)
        {
            isCameraGoAhead = true;
            Vector3 posShooter = shootCamera.transform.localPosition;
            Vector3 posBridle = posShooter + new Vector3(0, 0, 0.15f);
            startPostionCamera = posShooter;
            brideGoAheadTime = 0;
            vectorMove = posBridle - posShooter;
            distFrmCmrToSight = (posBridle - posShooter).magnitude;
        }
        else
        {
            brideGoAheadTime += Time.deltaTime;
            if (brideGoAheadTime > GameConfig.timeCameraGoAhead)
            {
                brideGoAheadTime = GameConfig.timeCameraGoAhead;
            }
            // Position is start + direction × curve(t) × 0.15, so a curve ending at 1 lands
            // exactly 0.15 ahead.
            shootCamera.transform.localPosition = startPostionCamera + vectorMove.normalized * curveBack.Evaluate(brideGoAheadTime / GameConfig.timeCameraGoAhead) * distFrmCmrToSight;
            EquipData sightData = EquipDataManager.GetCurEquipData(EquipType.sight);
            float finalView = GameConfig.aimViewOfShootCamare - EquipDataManager.GetEquipPropData(sightData, PropType.zoomin);
            if (gameControl.isBoomin)
            {
                finalView = GameConfig.maxAimView;
            }
            // Field of view falls linearly from the base view to the sight view; for example, 60
            // and 40 at half time gives 50.
            shootCamera.fieldOfView = GameConfig.viewOfShootCamare - (GameConfig.viewOfShootCamare - finalView) * brideGoAheadTime / GameConfig.timeCameraGoAhead;
        }
    }

    
    /// <summary>
    /// Start and target of the aim push, both in the camera's local space.
    /// </summary>
    protected Vector3 aimStartPos;
    protected Vector3 aimTargetPos;
    //相机在射击同时,直接前进
    void CameraGoAhead()
    {
        // On the first aiming frame the camera captures its start and a target 0.2 local units
        // ahead and does not move. Each later frame interpolates toward that target.
        if (!isCameraGoAhead)
        {
            isCameraGoAhead =true;
            aimStartPos = shootCamera.transform.localPosition;
            aimTargetPos = shootCamera.transform.localPosition + new Vector3(0,0,0.2f);
            brideGoAheadTime = 0;
        }
        else
        {
            // Clamping keeps the lerp factor at or below 1, so the camera stops at the target once
            // timeCameraGoAhead has passed.
            brideGoAheadTime += Time.deltaTime;
            if (brideGoAheadTime > GameConfig.timeCameraGoAhead)
            {
                brideGoAheadTime = GameConfig.timeCameraGoAhead;
            }
            Vector3 newAimPos;
            // Example: with timeCameraGoAhead 0.5, at 0.25 s the factor is 0.5 and the camera has
            // moved 0.1 forward.
            float lerpRate = brideGoAheadTime / GameConfig.timeCameraGoAhead;
            newAimPos.x = Mathf.Lerp(aimStartPos.x, aimTargetPos.x, lerpRate);
            newAimPos.y = Mathf.Lerp(aimStartPos.y, aimTargetPos.y, lerpRate);
            newAimPos.z = Mathf.Lerp(aimStartPos.z, aimTargetPos.z, lerpRate);
            shootCamera.transform.localPosition = newAimPos;

             // The sight zoom applies only when a sight works. The target view is the aim view
             // minus the sight's zoom-in value, and isBoomin overrides it with maxAimView. For
             // example, a base view of 60 and a final view of 40 at factor 0.5 gives 50.
             if (gameControl.IsSightWork())
            {
                EquipData sightData = EquipDataManager.GetCurEquipData(EquipType.sight);
                float finalView = GameConfig.aimViewOfShootCamare - EquipDataManager.GetEquipPropData(sightData, PropType.zoomin);
                if (gameControl.isBoomin)
                {
                    finalView = GameConfig.maxAimView;
                }
                shootCamera.fieldOfView = GameConfig.viewOfShootCamare - (GameConfig.viewOfShootCamare - finalView) * lerpRate;
            }
        }
    }

    //相机在射击过程中,准心看着箭矢前进中,准备中,发射成功,命中靶,命中环,命中靶心

    public void CameraOtherShootingProc()
    {
        // The opponent's shot always uses the plain follow path, whatever the result.
        CameraFollowArrow();

    }

    /// <summary>
    /// Chooses the follow path by game mode. Classic and round go through
    /// CameraFollowArrowClassicProc, which checks for a perfect result again. Train, mission and
    /// drawPrize also use the perfect path when the last arrow hit a target. Course uses it only on
    /// a perfect result, and any other mode uses the plain path.
    /// </summary>
    public void CameraShootingProc()
    {
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            CameraFollowArrowClassicProc();
        }
        else if (GameDataManager.gameMode == GameMode.round)
        {
            CameraFollowArrowClassicProc();
        }
        else if (GameDataManager.gameMode == GameMode.train || GameDataManager.gameMode == GameMode.mission || GameDataManager.gameMode == GameMode.drawPrize)
        {
            if (gameControl.IsLastArrowHitTarget() || gameControl.shootResult == ShootResult.perfecet)
            {
                CameraFollowPerfectArrow();
            }
            else
            {
                CameraFollowArrow();
            }
        }
        else if (GameDataManager.gameMode == GameMode.course)
        {
            if (gameControl.shootResult == ShootResult.perfecet)
            {
                CameraFollowPerfectArrow();
            }
            else
            {
                CameraFollowArrow();
            }
        }
        else
        {
            CameraFollowArrow();
        }
    }

    /// <summary>
    /// Ends the glide to the arrow and clears both glide flags. In aimViewMode 1 it recomputes the
    /// start rotation without applying it, so CameraBack rotates toward it; in other modes it
    /// zeroes the local rotation at once. Then it asks GameControl to change status and advance the
    /// round.
    /// </summary>
    void ViewBridleOver()
    {
        isCameraToBridleMoving = false;
        isCameraArriveCenter = false;
        if (GameConfig.aimViewMode == 1)
        {
            ResetShootCameraStartRatation(false);
        }
        else
        {
            shootCamera.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        gameControl.ChangeShootStatutsDelay();
        gameControl.gotoNextRound();
    }

    /// <summary>
    /// LateUpdate consumes this flag in the result states.
    /// </summary>
    public void NoticeArrowOver()
    {
        isFollowArrowOver = true;
    }

    /// <summary>
    /// Resets the follow state for the next shot and asks GameControl to change status. It runs
    /// only once, because it clears the flag that triggers it.
    /// </summary>
    public void FollowArrowOver()
    {
        isFollowArrowOver = false;
        isFollowArrow = false;
        curOffset = new Vector3();
        flySpeedPerf = new Vector3(0, 0, 0);
        timeShooting = 0;
        lastTimeShooting = 0;
        isFollowArrowTimeOver = false;
        gameControl.ChangeShootStatutsDelay();
    }

    /// <summary>
    /// Same reset as FollowArrowOver, but without asking GameControl to change status.
    /// </summary>
    public void ResetRoundParam()
    {
        isFollowArrowOver = false;
        isFollowArrow = false;
        flySpeedPerf = new Vector3(0, 0, 0);
        curOffset = new Vector3();
        timeShooting = 0;
        isFollowArrowTimeOver = false;
        lastTimeShooting = 0;
    }

    /// <summary>
    /// isCameraArriveCenter is set when a glide reaches its destination and cleared by
    /// ViewBridleOver and the turn glides.
    /// </summary>
    bool isCameraArriveCenter;

    Vector3 vectorMove;
    float distFrmCmrToBrl;
    float distFrmCmrToSight;
    Vector3 startPostionCamera;
    public bool isCameraToBridleMoving;
    /// <summary>
    /// Glides the camera to a point distGoAheadToBridle in front of the bridle on z; for example, a
    /// bridle at (0,1,30) with a distance of 1 gives (0,1,29). The first call captures the start
    /// and target and asks for a status change. Later calls move along curveBack until the
    /// travelled distance reaches the total, then snap to the target. The camera also turns toward
    /// world +z at 12 degrees per second.
    /// </summary>
    void CameraViewBridle()
    {
        if (!isCameraToBridleMoving)
        {
            float distBrlLassTime = GameConfig.timeWhenMoveCnt - timeSmooth;

            Vector3 positionShooter = shootCamera.transform.position;
            Vector3 positionBridle = bridle.transform.position;
            startPostionCamera = positionShooter;
            positionBridle.z = bridle.transform.position.z - GameConfig.distGoAheadToBridle;
            viewBrideLastTime = 0;
            // Only the normalized direction of vectorMove is used later, so dividing by the
            // duration does not change the path.
            vectorMove = (positionBridle - positionShooter) / distBrlLassTime;
            distFrmCmrToBrl = (positionBridle - positionShooter).magnitude;
            isCameraToBridleMoving = true;
            gameControl.ChangeShootStatutsDelay();
        }
        else if (!isCameraArriveCenter)
        {
            float dist = (shootCamera.transform.position - startPostionCamera).magnitude;
            // The snap prevents overshoot when the curve takes the camera past the full distance.
            if (dist >= distFrmCmrToBrl)
            {
                Vector3 position = bridle.transform.position;
                position.z = bridle.transform.position.z - GameConfig.distGoAheadToBridle;
                shootCamera.transform.position = position;
                isCameraArriveCenter = true;
            }
            else
            {
                viewBrideLastTime += Time.deltaTime;
                // The curve is timed by gameControl.timeWhenMoveCnt − 0.2, which is a different
                // duration from the one computed at the top.
                shootCamera.transform.position = startPostionCamera + vectorMove.normalized * curveBack.Evaluate(viewBrideLastTime / (gameControl.timeWhenMoveCnt - 0.2f)) * distFrmCmrToBrl;
            }

        }
        LookFoward(shootCamera.gameObject, 12 * Time.deltaTime);
    }

    public Vector3 moveToCntStartPos;
    public Vector3 moveToCntEndPos;
    /// <summary>
    /// Glides the camera after a hit to the arrow's position plus offsetViewAfterHitBridle. The end
    /// point is fixed on the first frame, and the motion is linear over timeWhenMoveCnt −
    /// timeSmooth. For example, with 1.5 − 0.5 the camera is halfway there at 0.5 s. Once time
    /// reaches the end it sets isCameraArriveCenter and keeps the camera there.
    /// </summary>
    void CameraViewArrow()
    {
        float distBrlLassTime = GameConfig.timeWhenMoveCnt - timeSmooth;
        if (!isCameraToBridleMoving)
        {
            moveToCntStartPos = shootCamera.transform.position;
            moveToCntEndPos = arrow.transform.position + GameConfig.offsetViewAfterHitBridle;
            viewBrideLastTime = 0;
            isCameraToBridleMoving = true;
            gameControl.ChangeShootStatutsDelay();
        }
        viewBrideLastTime += Time.deltaTime;
        if (viewBrideLastTime > distBrlLassTime)
        {
            viewBrideLastTime = distBrlLassTime;
            isCameraArriveCenter = true;
        }
        Vector3 nextStep;
        nextStep.x = Mathf.Lerp(moveToCntStartPos.x, moveToCntEndPos.x, viewBrideLastTime / distBrlLassTime);
        nextStep.y = Mathf.Lerp(moveToCntStartPos.y, moveToCntEndPos.y, viewBrideLastTime / distBrlLassTime);
        nextStep.z = Mathf.Lerp(moveToCntStartPos.z, moveToCntEndPos.z, viewBrideLastTime / distBrlLassTime);
        shootCamera.transform.position = nextStep;
        // The camera keeps turning toward the arrow while it moves, so the arrow stays centred.
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }
    public Vector3 backStartPos;
    public Vector3 backEndPos;
    /// <summary>
    /// Returns the camera to the shooter over timeBtwRound − 0.2 seconds; for example, 1.2 gives
    /// 1.0. The first call captures the current position and the world position of
    /// initLocalposShootCamera under the shooter. Later calls ease between the two with curveBack.
    /// isCameraBack stays set until the finish state or ResetShootCamera, so the start point is not
    /// captured again.
    /// </summary>
    void CameraBack()
    {
        float backTime = gameControl.timeBtwRound - 0.2f;
        if (!isCameraBack)
        {
            backStartPos = shootCamera.transform.position;
            backEndPos = gameControl.shooterManager.transform.TransformPoint(initLocalposShootCamera);
            gameControl = gameControl.GetComponent<GameControl>();
            isCameraBack = true;
            backLastTime = 0;

        }
        backLastTime += Time.deltaTime;
        if (backLastTime > backTime)
        {
            backLastTime = backTime;
        }
        Vector3 nextStep;
        nextStep.x = Mathf.Lerp(backStartPos.x, backEndPos.x, curveBack.Evaluate(backLastTime / backTime));
        nextStep.y = Mathf.Lerp(backStartPos.y, backEndPos.y, curveBack.Evaluate(backLastTime / backTime));
        nextStep.z = Mathf.Lerp(backStartPos.z, backEndPos.z, curveBack.Evaluate(backLastTime / backTime));
        shootCamera.transform.position = nextStep;

        // In aimViewMode 1 the camera also turns back toward the start rotation at up to 600
        // degrees per second.
        if(GameConfig.aimViewMode == 1)
        {
            ResetShootCameraFoward(shootCamera.gameObject, 600 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Plain follow path lasting timeShooting − shootForestTime. The camera sits on the arrow's
    /// followObj child, whose local z eases from the configured start z to −gap − start z; for
    /// example, a start z of 1 and a gap of 2.5 end at −3.5. Once time reaches the end the camera
    /// position is no longer updated, only its rotation.
    /// </summary>
    void CameraFollowArrowProc()
    {
        lastTimeShooting += Time.deltaTime;
        float fromForestFnishToFnish = timeShooting - GameConfig.shootForestTime;
        if (lastTimeShooting > fromForestFnishToFnish)
        {
            lastTimeShooting = fromForestFnishToFnish;
        }
        if (!isFollowArrowTimeOver)
        {
            GameObject followObj = arrow.transform.Find("followObj").gameObject;
            curOffset = followObj.transform.localPosition;
            // This local offset is in the arrow's own space, so it turns and scales with the
            // arrow.
            float z1 = -distLastBtwCameraAndArrow - GameConfig.offsetCameraForStartShoot.z;
            curOffset.z = Mathf.Lerp(GameConfig.offsetCameraForStartShoot.z, z1, shootingSmoothCurv.Evaluate(lastTimeShooting / fromForestFnishToFnish));
            followObj.transform.localPosition = curOffset;
            shootCamera.transform.position = followObj.transform.position;
            // The exact equality works because the clamp above assigns the same value.
            if (lastTimeShooting == fromForestFnishToFnish)
            {
                isFollowArrowTimeOver = true;
            }
        }
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    /// <summary>
    /// Prepares the classic perfect path. It records the start time and the z rate (computed from
    /// the unhalved time), halves timeShooting and resets the elapsed time. It also stores the
    /// camera's current offset from the arrow as the start of the early phase.
    /// </summary>
    public void CalCameraToClassicBridlePerfSpeed()
    {
        Vector3 arrowPos = arrow.transform.position;
        isFollowArrow = true;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
        gameControl.startTime = Time.time;
        offsetadd.x = 0;
        offsetadd.y = 0;
        offsetadd.z = -distLastBtwCameraAndArrow / timeShooting;
        timeShooting = timeShooting * 0.5f;
        lastTimeShooting = 0;
        isFollowArrowTimeOver = false;
        forestStartPos = shootCamera.transform.position - arrow.transform.position;
    }

    /// <summary>
    /// Two-phase classic perfect follow. Until shootForestTime + 0.05 it interpolates from
    /// forestStartPos to offset using GameControl's shootForestLastTime, which this method also
    /// advances. After that x and y hold at offset and z eases to −gap over the rest of 2 ×
    /// timeShooting. For example, with timeShooting 0.4 and shootForestTime 0.2, the phases split
    /// at 0.25 of a total of 0.8.
    /// </summary>
    void CameraPerfectFollowArrowClassicProc()
    {
        float newtimeShooting = 2 * timeShooting;
        lastTimeShooting += Time.deltaTime;
        if (lastTimeShooting > newtimeShooting)
        {
            lastTimeShooting = newtimeShooting;
        }
        float allShootTime = GameConfig.shootForestTime + 0.05f;
        gameControl.shootForestLastTime += Time.deltaTime;
        if (gameControl.shootForestLastTime > allShootTime)
        {
            gameControl.shootForestLastTime = allShootTime;
        }
        // The phase test uses this class's elapsed time, while the interpolation uses
        // GameControl's counter, so the two counters must start together.
        if (lastTimeShooting <= allShootTime)
        {
            curOffset.x = Mathf.Lerp(forestStartPos.x, offset.x, gameControl.shootForestLastTime / allShootTime);
            curOffset.y = Mathf.Lerp(forestStartPos.y, offset.y, gameControl.shootForestLastTime / allShootTime);
            curOffset.z = Mathf.Lerp(forestStartPos.z, offset.z, gameControl.shootForestLastTime / allShootTime);
        }
        else
        {
            curOffset.x = offset.x;
            curOffset.y = offset.y;
            curOffset.z = Mathf.Lerp(offset.z, -distLastBtwCameraAndArrow, shootingSmoothCurv.Evaluate((lastTimeShooting - allShootTime) / (newtimeShooting - allShootTime)));
        }
        shootCamera.transform.position = arrow.transform.position + curOffset;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    /// <summary>
    /// Classic non-perfect follow: x and y hold at offset while z eases to −gap over timeShooting −
    /// shootForestTime. Elapsed time is not clamped here, but Mathf.Lerp clamps its factor to 0..1,
    /// so z cannot move beyond either end.
    /// </summary>
    void CameraNormalFollowArrowClassicProc()
    {
        float allShootTime = timeShooting - GameConfig.shootForestTime;
        lastTimeShooting += Time.deltaTime;
        curOffset.x = offset.x;
        curOffset.y = offset.y;
        curOffset.z = Mathf.Lerp(offset.z, -distLastBtwCameraAndArrow, shootingSmoothCurv.Evaluate(lastTimeShooting / allShootTime));
        shootCamera.transform.position = arrow.transform.position + curOffset;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    void CameraFollowArrowClassicProc()
    {
        if (gameControl.shootResult == ShootResult.perfecet)
        {
            CameraFollowPerfectArrow();
        }
        else
        {
            
            CameraNormalFollowArrowClassicProc();
        }
    }

    /// <summary>
    /// forestStartPos is the camera-minus-arrow offset captured by the speed setup methods and is
    /// the starting point of the early follow phase.
    /// </summary>
    public Vector3 forestStartPos;
    public Vector3 forestEndPos;
    /// <summary>
    /// Early-phase follow that interpolates from forestStartPos to offset. It reads
    /// gameControl.shootForestLastTime without advancing it, so the caller has to advance that
    /// counter.
    /// </summary>
    public void CamerShootForestProc()
    {
        curOffset.x = Mathf.Lerp(forestStartPos.x, offset.x, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        curOffset.y = Mathf.Lerp(forestStartPos.y, offset.y, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        curOffset.z = Mathf.Lerp(forestStartPos.z, offset.z, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        shootCamera.transform.position = arrow.transform.position + curOffset;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    void CameraFollowArrow()
    {
        CameraFollowArrowProc();
    }

    /// <summary>
    /// Turns srcObj toward targetObj by no more than maxDegressDetal degrees, and does nothing if
    /// either object is null. A small cap turns the camera gradually, and a large one snaps it.
    /// </summary>
    void LookatTarget(GameObject srcObj, GameObject targetObj, float maxDegressDetal = 0.5f)
    {
        if (srcObj == null || targetObj == null)
        {
            return;
        }
        Vector3 srcPos = srcObj.transform.position;
        Quaternion oldQuaternionView = srcObj.transform.rotation;
        Vector3 newVectorView = (targetObj.transform.position - srcPos).normalized;
        Quaternion newQuaternionView = Quaternion.LookRotation(newVectorView);
        srcObj.transform.rotation = Quaternion.RotateTowards(oldQuaternionView, newQuaternionView, maxDegressDetal);
    }

    /// <summary>
    /// Turns srcObj toward world +z with no roll, by no more than maxDegressDetal degrees per call.
    /// </summary>
    void LookFoward(GameObject srcObj, float maxDegressDetal = 0.2f)
    {
        if (srcObj == null)
        {
            return;
        }
        Vector3 srcPos = srcObj.transform.position;
        Quaternion oldQuaternionView = srcObj.transform.rotation;

        Vector3 newVectorView = new Vector3(0, 0, 1);
        Quaternion newQuaternionView = Quaternion.LookRotation(newVectorView);
        srcObj.transform.rotation = Quaternion.RotateTowards(oldQuaternionView, newQuaternionView, maxDegressDetal);
    }

    /// <summary>
    /// Derives the camera's start rotation from the shooter's Euler angles, which Unity reports in
    /// 0..360, so 180 and above is a negative turn. An angle inside the dead zone gives 0. Outside
    /// it, the angle is moved back toward zero by maxDownAimStaticRotation on both axes; for
    /// example, y 30 with a right limit of 20 and a value of 10 gives 20, and x 340 gives 350. Roll
    /// is copied unchanged. With isSet the rotation is applied at once.
    /// </summary>
    public void ResetShootCameraStartRatation(bool isSet = false)
    {
        Vector3 _angle = new Vector3(0, 0, 0);
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftStaticRotation)
            {
                _angle.y = gameControl.shooterManager.transform.eulerAngles.y + GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                _angle.y = 0;
            }
        }
        else if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation)
        {
            _angle.y = gameControl.shooterManager.transform.eulerAngles.y - GameConfig.maxDownAimStaticRotation;
        }
        else {
            _angle.y = 0;

        }

        if (gameControl.shooterManager.transform.eulerAngles.x >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation)
            {
                _angle.x = gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                _angle.x = 0;
            }
        }
        else if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation)
        {
            _angle.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
        }
        else
        {
            _angle.x = 0;
        }
        _angle.z = gameControl.shooterManager.transform.eulerAngles.z;

        shootCameraStartRatation = Quaternion.Euler(_angle);


        if (isSet)
        {
            shootCamera.transform.rotation = shootCameraStartRatation;
        }
    }

    /// <summary>
    /// Written in Start and by ResetShootCameraStartRatation; read by CameraBack and the turn
    /// glides.
    /// </summary>
    Quaternion shootCameraStartRatation;
    /// <summary>
    /// Turns srcObj toward the saved start rotation by no more than maxDegressDetal degrees.
    /// </summary>
    void ResetShootCameraFoward(GameObject srcObj, float maxDegressDetal = 0.2f)
    {
        Vector3 srcPos = srcObj.transform.position;
        Quaternion oldQuaternionView = srcObj.transform.rotation;
        srcObj.transform.rotation = Quaternion.RotateTowards(oldQuaternionView, shootCameraStartRatation, maxDegressDetal);
    }

    /// <summary>
    /// 敬请期待，射中靶机。射击镜头跟随追踪。
    /// </summary>
    void CameraFollowPerfectArrow()
    {
        // Perfect-shot follow over 2 × timeShooting, which equals the original flight time when
        // CalCameraToBridlePerfSpeed has halved it. In the first half, z moves linearly from the
        // start z to −0.1 while x and y move from initOffsetPerf to minOffsetPerf. In the second
        // half, x and y hold and z eases to −gap. For example, with timeShooting 0.4, at 0.6 s the
        // curve is evaluated at 0.5.
        Vector3 addVector = arrow.transform.position;
        lastTimeShooting += Time.deltaTime;
        if (lastTimeShooting > timeShooting * 2)
        {
            lastTimeShooting = timeShooting * 2;
        }
        if (!isFollowArrowTimeOver)
        {
            if (lastTimeShooting <= timeShooting)
            {
                curOffset.z = Mathf.Lerp(initOffsetPerf.z, -0.1f, lastTimeShooting / (timeShooting));
            }
            else
            {
                float delta = lastTimeShooting - timeShooting;
                curOffset.z = Mathf.Lerp(-0.1f, -distLastBtwCameraAndArrow, shootingSmoothCurv.Evaluate(delta / (timeShooting)));
            }
            float _t = lastTimeShooting;
            if (_t > timeShooting)
            {
                _t = timeShooting;
            }
            curOffset.x = Mathf.Lerp(initOffsetPerf.x, minOffsetPerf.x, _t / (timeShooting));
            curOffset.y = Mathf.Lerp(initOffsetPerf.y, minOffsetPerf.y, _t / (timeShooting));
            addVector += curOffset;
            shootCamera.transform.position = addVector;
            // Ends the path exactly once, because the clamp above assigns 2 × timeShooting
            // exactly.
            if (lastTimeShooting == timeShooting * 2)
            {
                isFollowArrowTimeOver = true;
            }
        }
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    /// <summary>
    /// Signed comparison on x only. For example, a current x of −0.5 against a minimum of −0.4
    /// returns true.
    /// </summary>
    public bool CheckIsArriveShootingCenter()
    {
        if (curOffset.x<= minOffsetPerf.x)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Coroutine that checks once per frame for up to 2000 frames. When the x condition holds, it
    /// sets timeScale back to 1, doubles fixedDeltaTime and stops. If the condition never holds, it
    /// ends after 2000 frames without changing anything.
    /// </summary>
    IEnumerator CheckPerfTime()
    {
        int duration = 2000;
        var i = 0;
        while (i < duration)
        {
            if (curOffset.x <= minOffsetPerf.x)
            {
                Time.timeScale = 1.0f;
                Time.fixedDeltaTime = Time.fixedDeltaTime*2;
                yield break;
            }
            yield return null;
            i++;
        }
    }

    /// <summary>
    /// Returns the look rotation from the transform toward targetPos without applying it.
    /// </summary>
    Quaternion RotateToTarget(Transform frmTransform,Vector3 targetPos)
    {
        Vector3 localPosition = frmTransform.position;
        Quaternion oldQuaternionView = frmTransform.rotation;
        Vector3 newVectorView = (targetPos - localPosition).normalized;
        Quaternion newQuaternionView = Quaternion.LookRotation(newVectorView);
        return newQuaternionView;
    }
    
    /// <summary>
    /// Prepares the plain follow path. It moves the arrow's followObj to the camera's current world
    /// position so the path starts where the camera already is, and records the camera's offset
    /// from the arrow. It always returns true.
    /// </summary>
    public bool CalCameraToBridleSpeed()
    {
        isFollowArrow = true;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);

        offsetadd.x = 0;
        offsetadd.y = 0;
        offsetadd.z = (-distLastBtwCameraAndArrow - GameConfig.offsetCameraForStartShoot.z) / timeShooting;
        GameObject followObj = arrow.transform.Find("followObj").gameObject;
        followObj.transform.position = shootCamera.transform.position;
        forestStartPos = shootCamera.transform.position - arrow.transform.position;
        return true;
    }

    /// <summary>
    /// Flight time is the z gap between the arrow and bridleManager divided by speed.z; for
    /// example, (32 − 2) / 60 gives 0.5 s. A zero speed.z gives infinity, or NaN when the gap is
    /// also zero, because this is float division.
    /// </summary>
    public void CalShootingTime(Vector3 speed)
    {
        float distBridleZ = gameControl.bridleManager.transform.position.z;
        Vector3 posShootCamera = shootCamera.transform.position;
        Vector3 posArrow = arrow.transform.position;        
        distInitBtwArrowAndBridle = distBridleZ - posArrow.z;
        timeShooting = distInitBtwArrowAndBridle / speed.z;
    }

    /// <summary>
    /// A fixed flight time for perfect shots; if the perfect setup then halves it, the follow path
    /// lasts 0.4 s in total.
    /// </summary>
    public void SetShootingTimeWhenPerfect()
    {
        timeShooting = 0.4f;
    }

    /// <summary>
    /// Prepares the perfect path. It picks a random offset pattern, places the camera at the arrow
    /// plus the start offset immediately, and records the start time and the arrow-to-bridle gap.
    /// It also halves timeShooting and resets the elapsed time. curOffset briefly holds a world
    /// position until the first follow frame overwrites all three axes.
    /// </summary>
    public void CalCameraToBridlePerfSpeed()
    {
        ResetInitPerfOffset();
        Vector3 arrowPos = arrow.transform.position;       
        isFollowArrow = true;
        arrowPos += initOffsetPerf;
        curOffset = arrowPos;
        shootCamera.transform.position = arrowPos;        
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
        gameControl.startTime = Time.time;
        float distBridleZ = gameControl.bridleManager.transform.position.z;
        Vector3 position = arrow.transform.position;
        distInitBtwArrowAndBridle = distBridleZ - position.z;
        timeShooting = timeShooting * 0.5f;
        lastTimeShooting = 0f;
        isFollowArrowTimeOver = false;
    }

    private void resetCamera()
    {
        ChangeCamera();
    }

    public void ChangeCamera()
    {
        // The shoot camera is the only camera ever made current here.
        curCamera = shootCamera;
    }

    public Camera GetCurCamera()
    {
        return curCamera;
    }

    /// <summary>
    /// Classic-mode turn glide from the current position to aimOffset over timeTurnToPlayer, called
    /// every frame until it finishes. The first call resumes the targets, shows the turn UI and
    /// face button, snaps to the start rotation and checks the lead. When time runs out it restarts
    /// the aim timer, snaps to aimOffset, resets the wind and moves the status from the turn state
    /// to the matching idle state.
    /// </summary>
    public void ShowClassicPalyerTurn()
    {
        if (!isTurnPrepare)
        {
            Vector3 positionShooter = shootCamera.transform.position;
            startPostionCamera = positionShooter;
            isCameraArriveCenter = false;
            Vector3 position = aimOffset;
            gameControl = gameControl.GetComponent<GameControl>();
            vectorMove = position - positionShooter;
            isTurnPrepare = true;
            backLastTime = 0;

            gameControl.targetsControl.ResumeTargetsMove();
            ((ClassicUiManager)gameControl.GetGameUi()).ShowPlayerTurn();
            ((ClassicUiManager)gameControl.GetGameUi()).gameface.btnFace.gameObject.SetActive(true);
            shootCamera.transform.rotation = shootCameraStartRatation;
            ((ClassicControl)gameControl).CheckLeadTooMuch();
            if (gameControl.shooterManager.isSelf)
            {
                ((ClassicUiManager)gameControl.GetGameUi()).gameface.CheckReplyPlayerFace();
            }
        }
        backLastTime += Time.deltaTime;
        if (backLastTime > GameConfig.timeTurnToPlayer)
        {
            backLastTime = GameConfig.timeTurnToPlayer;
        }
        // vectorMove is the full displacement, not normalized, so a curve value of 1 lands exactly
        // on aimOffset.
        shootCamera.transform.position = startPostionCamera + vectorMove * curveBack.Evaluate(backLastTime / GameConfig.timeTurnToPlayer);
        // The equality works because the clamp above assigns timeTurnToPlayer exactly, so this
        // block runs on exactly one frame.
        if (backLastTime == GameConfig.timeTurnToPlayer)
        {
            gameControl.aimTime = 0f;

            
            ((ClassicControl)gameControl).isTimeCritical = false;
            ((ClassicUiManager)gameControl.GetGameUi()).StartReflushAimTime();
            // The status is read before any setShootStatus call below, so the branch follows the
            // state the glide started in.
            ShootStatus shootState = gameControl.getShootStatus();
            shootCamera.transform.position = aimOffset;

            gameControl.environmentManager.resetWindForce(false, false);
            ((ClassicControl)gameControl).classicUiManager.btnPauseGame.gameObject.SetActive(true);
            // At the start of the match (showSence), self == 1 decides whose turn follows. Any
            // status other than the three handled here is left as it is.
            if (shootState == ShootStatus.showSence)
            {
                if (ClassicDataManager.GetCurClassicData().self == 1)
                {
                    gameControl.setShootStatus(ShootStatus.idle);
                }
                else
                {
                    gameControl.setShootStatus(ShootStatus.otherIdle);
                    ((ClassicControl)gameControl).OtherDrawIdleProc();
                }
            }
            else if (shootState == ShootStatus.selfTurn)
            {
                gameControl.setShootStatus(ShootStatus.idle);
            }
            else if (shootState == ShootStatus.otherTurn)
            {
                gameControl.setShootStatus(ShootStatus.otherIdle);
                ((ClassicControl)gameControl).OtherDrawIdleProc();
            }
            
            // Both this class and ClassicControl track the turn flag, and both are cleared
            // together so the next turn runs its setup again.
            isTurnPrepare = false;
            ((ClassicControl)gameControl).isTurnPrepare = false;
        }
    }

    /// <summary>
    /// Round-mode version of the classic turn glide with the round UI and controller. Unlike
    /// classic, it resets the wind using the game's no-wind and hidden-wind settings, and it
    /// resumes the targets after snapping the rotation.
    /// </summary>
    public void ShowRoundPalyerTurn()
    {
        if (!isTurnPrepare)
        {
            Vector3 positionShooter = shootCamera.transform.position;
            startPostionCamera = positionShooter;
            isCameraArriveCenter = false;
            Vector3 position = aimOffset;
            gameControl = gameControl.GetComponent<GameControl>();
            vectorMove = position - positionShooter;
            isTurnPrepare = true;
            backLastTime = 0;
            ((RoundUiManager)gameControl.GetGameUi()).ShowPlayerTurn();
            ((RoundUiManager)gameControl.GetGameUi()).gameface.btnFace.gameObject.SetActive(true);
            shootCamera.transform.rotation = shootCameraStartRatation;
            gameControl.targetsControl.ResumeTargetsMove();
            ((RoundControl)gameControl).CheckLeadTooMuch();
            if (gameControl.shooterManager.isSelf)
            {
                ((RoundUiManager)gameControl.GetGameUi()).gameface.CheckReplyPlayerFace();
            }
        }
        backLastTime += Time.deltaTime;
        if (backLastTime > GameConfig.timeTurnToPlayer)
        {
            backLastTime = GameConfig.timeTurnToPlayer;
        }
        // Same eased glide as the classic turn; the end snap below removes any gap left by the
        // curve.
        shootCamera.transform.position = startPostionCamera + vectorMove * curveBack.Evaluate(backLastTime / GameConfig.timeTurnToPlayer);
        if (backLastTime == GameConfig.timeTurnToPlayer)
        {
            gameControl.aimTime = 0f;
            ((RoundControl)gameControl).isTimeCritical = false;
            ((RoundUiManager)gameControl.GetGameUi()).StartReflushAimTime();
            ShootStatus shootState = gameControl.getShootStatus();
            shootCamera.transform.position = aimOffset;
            gameControl.environmentManager.resetWindForce(gameControl.isNoWind, gameControl.IsHideWind());
            ((RoundControl)gameControl).roundUiManager.btnPauseGame.gameObject.SetActive(true);
            // At the start of the match (showSence), self == 1 decides whose turn follows.
            if (shootState == ShootStatus.showSence)
            {
                if (RoundDataManager.GetCurRoundData().self == 1)
                {
                    gameControl.setShootStatus(ShootStatus.idle);
                }
                else
                {
                    gameControl.setShootStatus(ShootStatus.otherIdle);
                    ((RoundControl)gameControl).OtherDrawIdleProc();
                }
            }
            else if (shootState == ShootStatus.selfTurn)
            {
                gameControl.setShootStatus(ShootStatus.idle);
            }
            else if (shootState == ShootStatus.otherTurn)
            {
                gameControl.setShootStatus(ShootStatus.otherIdle);
                ((RoundControl)gameControl).OtherDrawIdleProc();
            }

            isTurnPrepare = false;
            ((RoundControl)gameControl).isTurnPrepare = false;
        }
    }

    /// <summary>
    /// Turn glide for single-player modes with no UI setup. At the end it snaps to aimOffset,
    /// resets the wind and always sets the status to idle. Mission mode starts the countdown when
    /// the controller's cutDownTime is positive, and train mode does so when the level data's
    /// cutDownTime is positive.
    /// </summary>
    public void ShowSinglePalyerTurn()
    {
        if (!isTurnPrepare)
        {
            Vector3 positionShooter = shootCamera.transform.position;
            startPostionCamera = positionShooter;
            isCameraArriveCenter = false;
            Vector3 position = aimOffset;
            gameControl = gameControl.GetComponent<GameControl>();
            vectorMove = position - positionShooter;
            isTurnPrepare = true;
            backLastTime = 0;
        }
        backLastTime += Time.deltaTime;
        if (backLastTime > GameConfig.timeTurnToPlayer)
        {
            backLastTime = GameConfig.timeTurnToPlayer;
        }
        shootCamera.transform.position = startPostionCamera + vectorMove * curveBack.Evaluate(backLastTime / GameConfig.timeTurnToPlayer);
        if (backLastTime == GameConfig.timeTurnToPlayer)
        {
            shootCamera.transform.position = aimOffset;
            gameControl.environmentManager.resetWindForce(gameControl.isNoWind, false);
            gameControl.setShootStatus(ShootStatus.idle);
            isTurnPrepare = false;
            if(GameDataManager.gameMode == GameMode.mission)
            {
                if (gameControl.cutDownTime > 0)
                {
                    ((MissionController)gameControl).isCutDown = true;
                }
            }
            else if (GameDataManager.gameMode == GameMode.train)
            {
                if (GameDataManager.GetGameLevData().cutDownTime > 0)
                {
                    gameControl.isCutDown = true;
                }
            }
        }  
    }


    /// <summary>
    /// Chooses the turn glide by game mode. Course and any mode not listed get no glide from this
    /// method.
    /// </summary>
    public void ShowPlayerTurn()
    {
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            ShowClassicPalyerTurn();
        }
        else if (GameDataManager.gameMode == GameMode.train || GameDataManager.gameMode == GameMode.mission || GameDataManager.gameMode == GameMode.drawPrize)
        {
            ShowSinglePalyerTurn();
        }
        else if (GameDataManager.gameMode == GameMode.round)
        {            
            ShowRoundPalyerTurn();
        }
    }
}
