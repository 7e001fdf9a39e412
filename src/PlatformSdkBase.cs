/*
 * Sits between the game and platform services (Facebook, Google Play leaderboards, video ads,
 * in-app purchases) as a base class whose virtual methods subclasses override; in this base,
 * several requests go to SDKTestCaseManager or to coroutines that produce a delayed reply.
 * Multi-step tasks are queued as ProcFlow steps in the static sdkProcess list by a Begin* method,
 * which resets the queue, stores parameters in processData, sets status to waiting and calls
 * DoNextSdkProc. Each step issues a request and records eventType; the matching OnMessage* handler
 * parses the JSON reply into selfInfo, facebookRankList, selfGGPLB or GGPLBList and calls
 * DoNextSdkProc with success or failure to pick the next step, until an endSdkProc step returns
 * status to idle. Video ads and billing keep their UI target in the static callbackClass, and
 * OnMessageVideoReward, OnMessageBilling or OnMessageDiamondBilling route the result back. Own
 * leaderboard info and a platform login counter persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

/// <summary>
/// Holds the state of one platform session; most members are virtual so a platform subclass can
/// replace the request side while keeping the flow engine, the reply parsing and the persistence
/// written here.
/// </summary>
public class PlatformSdkBase
{
    /// <summary>
    /// Static, so all instances share one slot: ShowVideo, ShowVideo1, DoBilling(string) and both
    /// RequestProducts methods overwrite it. OnMessageVideoReward and OnMessageDiamondBilling cast
    /// it to the UI type that eventType or the handler implies, so only the object from the latest
    /// request is reached.
    /// </summary>
    public static UnityEngine.Object callbackClass;
    /// <summary>
    /// Static step queue for the flow in progress. Steps are numbered from 1 through proStep, so
    /// step n lives at sdkProcess[n - 1]. Every Begin* method clears and refills it, so starting a
    /// new flow discards any unfinished one.
    /// </summary>
    protected static List<ProcFlow> sdkProcess = new List<ProcFlow>();//当前SDK执行的事件
    /// <summary>
    /// Holds FacebookUserInfo entries. ParseFBUsrScore rebuilds it from a score reply, and
    /// ParseOneFBUsrInfo later fills in each entry's imageSource by matching id.
    /// </summary>
    protected ArrayList facebookRankList = new ArrayList();//当前的排行数据，清空重新填入
    /// <summary>
    /// The player's own Facebook profile: ParseFBSelfInfo sets id, name and picture and zeroes the
    /// score, then ParseFBSelfScore copies in the score whose id matches.
    /// </summary>
    public FacebookUserInfo selfInfo = new FacebookUserInfo();
    // 当前自己的二进制头像
    public Texture2D headTexture;
    // 是否已经加载了头像
    public bool isLoadTexture = false;
    // 当前对手的二进制头像
    public Texture2D OpponentTexture;
    /// <summary>
    /// Set only by OnMessageFacebookLogin. BeginLoginWithUsrInfoProc returns early when it is true,
    /// and BeginGetFBRankProc returns early when it is false.
    /// </summary>
    protected bool isFacebookLogin; //FB是否登录
    /// <summary>
    /// Set by OnMessageGoogleLogin and cleared by GameLogout; BeginLoadGameLBProc and
    /// BeginMatchOneOppentProc refuse to start while it is false.
    /// </summary>
    public bool isGameLogin;
    /// <summary>
    /// Persisted under the PlayerPrefs key "platLoginTimes". While it is 0 or less,
    /// CheckBindAccountToPlat treats the platform login as the first one and asks the server to
    /// bind the account.
    /// </summary>
    public int platLoginTimes = 0;
    /// <summary>
    /// Shared result list: OnMessageLoadGGPLB fills it with leaderboard rows, while
    /// OnMessageLoadGGPOnePlayer and OnlineMatchOnePlayer clear it and put in the matched opponent,
    /// so its contents depend on which request answered last.
    /// </summary>
    public List<GooglePlayScoreInfo> GGPLBList = new List<GooglePlayScoreInfo>();
    /// <summary>
    /// The player's own leaderboard entry; its id is what GetSelfRank searches for and what
    /// CheckBindAccountToPlat compares with the previous login.
    /// </summary>
    public GooglePlayScoreInfo selfGGPLB = new GooglePlayScoreInfo();
    public SDKStatus status = SDKStatus.idle;//当前是否在处理一个完整的SDK，flow合集在sdkProcess，在table表
    /// <summary>
    /// Written only by the three-argument ShowVideo, together with eventType and callbackClass.
    /// </summary>
    public int curVideoType;

    /// <summary>
    /// Set true when an opponent reply was parsed (OnMessageLoadGGPOnePlayer, OnlineMatchOnePlayer)
    /// and false when a match reply was rejected or empty.
    /// </summary>
    public bool isFindOpponent;//请求到匹配对手
    /// <summary>
    /// Each request method stores its type here before sending. The OnMessage handlers drop replies
    /// whose type does not match, and OnMessageVideoReward uses it to choose the callback and the
    /// tracking label.
    /// </summary>
    public SDKEventType eventType = SDKEventType.endSdkProc; //区分sdk消息的回调匹配
    protected int proStep; //0表示proflow流结束   大于0则done步数，否则为exit
    /// <summary>
    /// Seconds spent waiting on the current step, added up by UpdatePorc; only ResetSdkProc and
    /// InitParam set it back to 0.
    /// </summary>
    protected float procLastTime;

    /// <summary>
    /// Parameters of the running flow: score and index feed the submit, load and match steps, while
    /// collectCount and curCollectCount count the Facebook user-info replies still expected.
    /// </summary>
    protected SDKProcessData processData = new SDKProcessData();

    /// <summary>
    /// Incremented on each IsShowInterstitialAd call and reset to 0 by ShowPassInterstitial and
    /// ShowFailInterstitial when they report that an ad should show.
    /// </summary>
    protected int interstitialCount;
    /// <summary>
    /// Number of IsShowInterstitialAd calls needed before it returns true; with 2, every second
    /// pass or fail screen qualifies.
    /// </summary>
    protected const int interstitialMushShowTimes = 2;

    /// <summary>
    /// Maps a product id string to the handler whose PurchaseSuccess grants the goods; null until
    /// RegisterIapResultClass runs.
    /// </summary>
    protected Dictionary<string, IapResultBase> iapResultFunctions;

    protected bool isPurchasing;

    public PlatformSdkBase()
    {

    }

    /// <summary>
    /// Only restores the persisted platform info and login counter; flows, ads and IAP need their
    /// own setup calls.
    /// </summary>
    public virtual void Init()
    {
        LoadSelfInfo();
    }

    /// <summary>
    /// Resets only the status and wait timer; the step queue and processData are left as they are.
    /// </summary>
    public virtual void InitParam()
    {
        status = SDKStatus.idle;
        procLastTime = 0;
    }

    /// <summary>
    /// Builds a new dictionary on every call, so calling it again replaces the table rather than
    /// failing on a duplicate key in Add.
    /// </summary>
    public virtual void RegisterIapResultClass()
    {
        iapResultFunctions = new Dictionary<string, IapResultBase>();
        iapResultFunctions.Add("iap_1", new Diamond80PurchaseResult());
        iapResultFunctions.Add("iap_2", new Diamond500PurchaseResult());
        iapResultFunctions.Add("iap_3", new Diamond1000PurchaseResult());
        iapResultFunctions.Add("iap_4", new Diamond2400PurchaseResult());
        iapResultFunctions.Add("iap_5", new Diamond7200PurchaseResult());
        iapResultFunctions.Add("iap_6", new Diamond16000PurchaseResult());
    }

    /// <summary>
    /// 一些支付是无法区分成功和网络回调成功点的，所以这里要加个补偿
    /// </summary>
    /// <param name="productId"></param>
    public virtual void IapSuccessProc(string productId)
    {
        // Depends on RegisterIapResultClass having run first, since iapResultFunctions is null
        // before that. Unknown ids are only logged and grant nothing.
        if (iapResultFunctions.ContainsKey(productId))
        {
            iapResultFunctions[productId].PurchaseSuccess();
        }
        else
        {
            UnityEngine.Debug.LogWarning("not exit productId:" + productId);
        }
    }

    //调sdk等待时间，防止有时sdk回调失效
    public virtual void UpdatePorc()
    {
        // Meant to run every frame since it adds Time.deltaTime. Only the leaderboard-top and
        // Facebook user-info steps are timed, because those wait for one or more replies; when the
        // wait reaches GameConfig.waitingTimeForSDK the flow is pushed on as if the step
        // succeeded.
        if (status == SDKStatus.waiting)
        {
            if (eventType == SDKEventType.achieveRankUsrInfo)
            {
                procLastTime += Time.deltaTime;
                if (procLastTime >= GameConfig.waitingTimeForSDK)
                {
                    DoNextSdkProc();
                }
            }

            if (eventType == SDKEventType.loadTopLB)
            {
                procLastTime += Time.deltaTime;
                if (procLastTime >= GameConfig.waitingTimeForSDK)
                {
                    DoNextSdkProc();
                }
            }

        }
    }

    /// <summary>
    /// Empties the step queue and clears the per-flow data, but leaves status and processData.index
    /// alone; Begin* callers set both right after.
    /// </summary>
    public void ResetSdkProc()
    {
        // 0 is the state DoNextSdkProc reads as not started, so the next call begins at step 1.
        proStep = 0;
        sdkProcess.Clear();
        processData.collectCount = 0;
        processData.curCollectCount = 0;
        processData.score = 0;
        processData.usrId = string.Empty;
        procLastTime = 0;
    }

    /// <summary>
    /// Steps are numbered in the order they are added, starting at 1, and the NextWhensuccess and
    /// NextWhenfail values given to each ProcFlow refer to these numbers.
    /// </summary>
    public void AddChildPro(ProcFlow flow)
    {
        sdkProcess.Add(flow);
    }

    //转换事件名称文字
    public string GetStepName(SDKEventType type)
    {
        // Maps an event type to a readable step name; the Google Play types use names that differ
        // from the enum (gameLogin gives "googleplusLogin"), and any type not listed, such as
        // showLeaderBorder, gives "error Proc".
        switch (type)
        {
            //facebook
            case SDKEventType.faceBookLogin:
                return "faceBookLogin";
            case SDKEventType.refreshMyFBInfo:
                return "refreshMyFBInfo";
            case SDKEventType.refreshMyScore:
                return "refreshMyScore";
            case SDKEventType.achieveRankScore:
                return "achieveRankScore";
            case SDKEventType.achieveRankUsrInfo:
                return "achieveRankUsrInfo";
            case SDKEventType.sumbitScoreToFB:
                return "sumbitScoreToFB";

            //回调
            case SDKEventType.callbackLogin:
                return "callbackLogin";
            case SDKEventType.callbackFBRankSuc:
                return "callbackFBRankSuc";
            case SDKEventType.callbackFBRankFail:
                return "callbackFBRankFail";

            case SDKEventType.callbackGGPLBSuc:
                return "callbackGGPLBSuc";
            case SDKEventType.callbackGGPLBFail:
                return "callbackGGPLBFail";
            case SDKEventType.callBackMatchOppentSuc:
                return "callBackMatchOppentSuc";

            //google play
            case SDKEventType.gameLogin:
                return "googleplusLogin";
            case SDKEventType.loadSelfLB:
                return "loadGGPSelfLB";
            case SDKEventType.updateSelfGameInfo:
                return "updateGGPSelfLB";
            case SDKEventType.matchOneOppent:
                return "matchOneOppent";
            case SDKEventType.loadTopLB:
                return "loadGGPCenterLB";
            case SDKEventType.sumbitScore:
                return "sumbitScoreToGGP";
            case SDKEventType.endSdkProc:
                return "endSdkProc";

            default:
                return "error Proc";
        }
    }

    /// <summary>
    /// Called with no arguments by most Begin* methods, which sets the user id to empty and score
    /// and index to 0 for the new flow.
    /// </summary>
    public void SetProcData(string id = "", int score = 0, int idx = 0)
    {
        processData.usrId = id;
        processData.score = score;
        processData.index = idx;
    }

    //成功到下一步，反之调用失败回调并根据表格重置回默认
    //游戏didfinish ，sdk进行login，successcallback的时候才loginsuc
    //lastProcRet代表上一state的返回是否成功，根据成功或失败走向不同失败
    public void DoNextSdkProc(bool lastProcRet = true)
    {
        // Advances the active flow by one step and dispatches it. On the first call (proStep 0) it
        // runs step 1; afterwards it follows the current step's success or failure link. Example
        // for BeginLoginWithUsrInfoProc: step 1 is faceBookLogin with links (2, 5); a failed login
        // passes false, so proStep becomes 5 and the endSdkProc step ends the flow.
        if (proStep == -1)
        {
            return;
        }
        if (sdkProcess == null)
        {
            return;
        }

        // An empty queue means no flow was started, or EndProc has already cleared it, so late
        // replies do nothing.
        if (sdkProcess.Count == 0)
        {
            return;
        }

        // The links are read from the step that just finished, that is sdkProcess[proStep - 1],
        // before proStep is replaced with the new step number.
        if (proStep > 0)
        {
            if (lastProcRet)
            {
                proStep = sdkProcess[proStep-1].NextWhensuccess;
            }
            else
            {
                proStep = sdkProcess[proStep-1].NextWhenfail;
            }
        }
        else
        {
            proStep = 1;
        }

        // The new step is looked up again here with the updated proStep, so every link value used
        // in a flow must be between 1 and the number of steps added.
        switch (sdkProcess[proStep-1].type)
        {
            //facebook
            case SDKEventType.faceBookLogin:
                FacebookLogin();
                break;
            case SDKEventType.refreshMyFBInfo:
                FBGetSelfInfo();
                break;
            case SDKEventType.refreshMyScore:
                FBGetSelfScore();
                break;
            case SDKEventType.achieveRankScore:
                FacebookGetRankScore();
                break;
            case SDKEventType.achieveRankUsrInfo:
                FacebookGetRankUsrInfo();
                break;
            case SDKEventType.sumbitScoreToFB:
                FacebookUpload(processData.score);
                break;
            //回调
            case SDKEventType.callbackLogin:
            // Callback steps call no service; ExecCallback notifies the stored UI object and then
            // moves on by itself.
            case SDKEventType.callbackFBRankSuc:
            case SDKEventType.callbackFBRankFail:
            case SDKEventType.callbackGGPLBSuc:
            case SDKEventType.callbackGGPLBFail:
            case SDKEventType.callBackMatchOppentSuc:
                ExecCallback();
                break;

            //google
            case SDKEventType.gameLogin:
                GameLogin();
                break;
            case SDKEventType.loadSelfLB:
                LoadSelfLB();
                break;
            case SDKEventType.updateSelfGameInfo:
                UpdateSelfGameInfo();
                break;
            case SDKEventType.loadTopLB:
                LoadGameLBTop(processData.index);
                break;
            case SDKEventType.sumbitScore:
                //这里由于直接调用MG源码执行提交，无可靠回调，只能忽略回调认为成功
                SumbitScoreToLB(processData.score, processData.index);
                DoNextSdkProc();
                break;
            case SDKEventType.showLeaderBorder:
                ShowLeaderBorder(processData.index);
                break;
            case SDKEventType.matchOneOppent:
                MatchOneOppentLB(processData.index);
                break;

            //结束处理
            case SDKEventType.endSdkProc:
                // EndProc clears the queue, so the nested DoNextSdkProc calls that led here find
                // it empty and return.
                EndProc();
                break;

            // A step type not handled here, such as the gameLogOut type, is not dispatched and the
            // flow stays on it until something else calls DoNextSdkProc.
            default:
                break;
        }

    }

    /// <summary>
    /// Ends the flow from the endSdkProc step, and also directly when OnMessageLoadGGPOnePlayer
    /// gets an empty reply.
    /// </summary>
    public void EndProc()
    {
        Debug.Log("proc flow end");
        ResetSdkProc();
        status = SDKStatus.idle;
    }

    //回调统一处理，写个大switch分别调用callback类函数
    private void ExecCallback()
    {
        // Without a target object the step is skipped and the flow continues with its success
        // link.
        if (sdkProcess[proStep - 1].callbackClass == null)
        {
            Debug.LogWarning("ExecCallback without callbackclass");
            DoNextSdkProc();
            return;
        }

        switch (sdkProcess[proStep - 1].type)
        {
            //facebook
            case SDKEventType.callbackLogin:
                // The object's name decides the cast: "STTUiController" is treated as
                // GameStasticsUi and anything else as TopUiManager, so a login callback object
                // must be one of these two.
                if (sdkProcess[proStep - 1].callbackClass.name == "STTUiController")
                {
                    GameStasticsUi stsUi = (GameStasticsUi)sdkProcess[proStep - 1].callbackClass;
                    stsUi.RefeshSelfWhenLoginSuc();
                }
                else
                {
                    TopUiManager topUi = (TopUiManager)sdkProcess[proStep - 1].callbackClass;
                    topUi.RefeshSelfWhenLoginSuc();
                }
                break;
            // The rank and leaderboard result steps notify nobody here; they only serve as a stop
            // on the success or failure path before the end step.
            case SDKEventType.callbackFBRankSuc:
                break;
            case SDKEventType.callbackFBRankFail:
                break;
            //goole
            case SDKEventType.callbackGGPLBSuc:
                break;
            case SDKEventType.callbackGGPLBFail:
                break;
            case SDKEventType.callBackMatchOppentSuc:
                // For a match, an object named "BTLMCHUIManager" is treated as BattleMatchUi and
                // any other as ClassicMatchUi.
                if (sdkProcess[proStep - 1].callbackClass.name == "BTLMCHUIManager")
                {
                    BattleMatchUi bmUi = (BattleMatchUi)sdkProcess[proStep - 1].callbackClass;
                    bmUi.MatchOppentSuccessCallback();
                }
                else
                {
                    ClassicMatchUi cmUi = (ClassicMatchUi)sdkProcess[proStep - 1].callbackClass;
                    cmUi.MatchOppentSuccessCallback();
                }
                break;
            default:
                break;
        }
        // Callback steps always continue on their success link, whatever branch ran above.
        DoNextSdkProc();
    }

    #region 通用编辑sdk流

    //执行一个登陆proflow,登陆不成功callback为null,成功调用account的接口
    //callback具体调到tabapp或gamestatictics，处理ui相关或提交分数
    //这样设计每个参数
    public virtual void BeginLoginProc()
    {
        // Two steps: 1 faceBookLogin, which goes to step 2 whether it succeeds or fails, and 2
        // endSdkProc.
        ResetSdkProc();
        SetProcData();

        AddChildPro(new ProcFlow(SDKEventType.faceBookLogin, 2, 2));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));

        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    //获取登陆fb账户成功之后查询自己的fb信息和分数
    public virtual void BeginLoginWithUsrInfoProc(UnityEngine.Object callbackClss)
    {
        // Skips the whole flow, including the UI callback, when already logged in to Facebook.
        if (isFacebookLogin)
        {
            return;
        }        
        
        ResetSdkProc();
        SetProcData();

        // Steps: 1 login, 2 own profile, 3 own score, 4 login callback, 5 end. Any failure in
        // steps 1 to 3 jumps to 5, so the callback runs only when all three succeed.
        AddChildPro(new ProcFlow(SDKEventType.faceBookLogin, 2, 5));
        AddChildPro(new ProcFlow(SDKEventType.refreshMyFBInfo, 3, 5));
        AddChildPro(new ProcFlow(SDKEventType.refreshMyScore, 4, 5));
        AddChildPro(new ProcFlow(SDKEventType.callbackLogin, 5, 5, callbackClss));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));

        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    //游戏完成的时候提交一次分数给FB
    public virtual void BeginSumbitFBScoreProc(int score)
    {
        // The score is stored in processData because the sumbitScoreToFB step reads it from there
        // when DoNextSdkProc dispatches it.
        ResetSdkProc();
        SetProcData(string.Empty, score);

        AddChildPro(new ProcFlow(SDKEventType.sumbitScoreToFB, 2, 2));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));
        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    //从top10界面获取排行榜数据
    public virtual void BeginGetFBRankProc(UnityEngine.Object callbackClssRank)
    {
        // Requires an earlier Facebook login; otherwise it returns without touching the running
        // flow or status.
        if (!isFacebookLogin)
        {
            return;
        }
        
        ResetSdkProc();
        SetProcData();

        // Steps: 1 rank scores, 2 user info for each ranked player, 3 success callback, 4 failure
        // callback, 5 end. A failure in step 1 or 2 goes to 4; both callbacks go to 5.
        AddChildPro(new ProcFlow(SDKEventType.achieveRankScore, 2, 4));
        AddChildPro(new ProcFlow(SDKEventType.achieveRankUsrInfo, 3, 4));
        AddChildPro(new ProcFlow(SDKEventType.callbackFBRankSuc, 5, 5, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.callbackFBRankFail, 5, 5, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));

        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    //先登录再查询排行榜数据
    public virtual void BeginLoginGetFBRankProc(UnityEngine.Object callbackClssLogin, UnityEngine.Object callbackClssRank)
    {
        ResetSdkProc();
        SetProcData();

        // Login flow followed by the rank flow: steps 1 to 4 log in and notify the login object, 5
        // and 6 load ranks, 7 and 8 are the rank success and failure callbacks, and 9 ends. Any
        // failure from 1 to 6 jumps straight to the failure callback at 8.
        AddChildPro(new ProcFlow(SDKEventType.faceBookLogin, 2, 8));
        AddChildPro(new ProcFlow(SDKEventType.refreshMyFBInfo, 3, 8));
        AddChildPro(new ProcFlow(SDKEventType.refreshMyScore, 4, 8));
        AddChildPro(new ProcFlow(SDKEventType.callbackLogin, 5, 8, callbackClssLogin));
        AddChildPro(new ProcFlow(SDKEventType.achieveRankScore, 6, 8));
        AddChildPro(new ProcFlow(SDKEventType.achieveRankUsrInfo, 7, 8));
        AddChildPro(new ProcFlow(SDKEventType.callbackFBRankSuc, 9, 9, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.callbackFBRankFail, 9, 9, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));

        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    public virtual void BeginGameLoginWithUsrInfoProc(UnityEngine.Object callbackClss)
    {
        ResetSdkProc();
        SetProcData();

        // Steps: 1 Google Play login, 2 load own entry, 3 login callback, 4 end; failure in step 1
        // or 2 skips the callback.
        AddChildPro(new ProcFlow(SDKEventType.gameLogin, 2, 4));
        AddChildPro(new ProcFlow(SDKEventType.loadSelfLB, 3, 4));
        AddChildPro(new ProcFlow(SDKEventType.callbackLogin, 4, 4, callbackClss));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));

        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    //游戏完成的时候提交一次分数
    public virtual void BeginSumbitGameScoreProc(int score, int index = 0)
    {
        // The score and leaderboard index go into processData, where the sumbitScore step reads
        // them; that step advances on its own, so this flow finishes within this call.
        ResetSdkProc();
        SetProcData(string.Empty, score, index);

        AddChildPro(new ProcFlow(SDKEventType.sumbitScore, 2, 2));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));
        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    //从top10界面获取排行榜数据
    public virtual void BeginLoadGameLBProc(UnityEngine.Object callbackClssRank, int idx = 0)
    {
        // Refuses to start without a game login, leaving any running flow as it is.
        if (!isGameLogin)
        {
            Debug.LogWarning("has not log game accout!");
            return;
        }
        Debug.Log("BeginLoadGGPLBProc");
        ResetSdkProc();
        SetProcData(string.Empty, 0, idx);

        // Steps: 1 refresh own entry, 2 load the top list for the index in processData, 3 success
        // callback, 4 failure callback, 5 end; failures in 1 or 2 go to 4.
        AddChildPro(new ProcFlow(SDKEventType.updateSelfGameInfo, 2, 4));
        AddChildPro(new ProcFlow(SDKEventType.loadTopLB, 3, 4));
        AddChildPro(new ProcFlow(SDKEventType.callbackGGPLBSuc, 5, 5, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.callbackGGPLBFail, 5, 5, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));

        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    //先登录再查询排行榜数据
    public virtual void BeginLoginLoadGameLBProc(UnityEngine.Object callbackClssLogin, UnityEngine.Object callbackClssRank)
    {
        ResetSdkProc();
        SetProcData();

        // Steps 1 to 3 log in, load the own entry and notify the login object; failures there jump
        // to the end at step 7.
        AddChildPro(new ProcFlow(SDKEventType.gameLogin, 2, 7));
        AddChildPro(new ProcFlow(SDKEventType.loadSelfLB, 3, 7));
        AddChildPro(new ProcFlow(SDKEventType.callbackLogin, 4, 7, callbackClssLogin));

        // Step 4 loads the top list and branches to 5 on success or 6 on failure, which are the
        // two rank callbacks before the end at 7.
        AddChildPro(new ProcFlow(SDKEventType.loadTopLB, 5, 6));

        AddChildPro(new ProcFlow(SDKEventType.callbackGGPLBSuc, 7, 7, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.callbackGGPLBFail, 7, 7, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));

        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    public virtual void BeginMatchOneOppentProc(UnityEngine.Object callbackClssRank, int idx = 0)
    {
        // Needs isGameLogin already true even though the flow below logs in again as its first
        // step.
        if (!isGameLogin)
        {
            Debug.LogWarning("has not log game accout!");
            return;
        }
        Debug.Log("BeginMatchOneOppentProc");
        ResetSdkProc();
        SetProcData(string.Empty, 0, idx);

        // Steps: 1 login, 2 own entry, 3 match request, 4 match callback, 5 end; a failure in 1 to
        // 3 skips the callback.
        AddChildPro(new ProcFlow(SDKEventType.gameLogin, 2, 5));
        AddChildPro(new ProcFlow(SDKEventType.loadSelfLB, 3, 5));
        AddChildPro(new ProcFlow(SDKEventType.matchOneOppent, 4, 5));
        AddChildPro(new ProcFlow(SDKEventType.callBackMatchOppentSuc, 5, 5, callbackClssRank));
        AddChildPro(new ProcFlow(SDKEventType.endSdkProc, -1, -1));

        status = SDKStatus.waiting;
        DoNextSdkProc();
    }

    #endregion

    #region 外部获取数据
    public ArrayList GetFacebookRankList()
    {
        return facebookRankList;
    }

    public bool GetFacebookLoginStatus()
    {
        return isFacebookLogin;
    }

    public virtual bool GetGameLoginStatus()
    {
        return isGameLogin;
    }
    public virtual List<GooglePlayScoreInfo> GetGameLBList()
    {
        return GGPLBList;
    }

    public virtual int GetSelfRank()
    {
        // Linear search of GGPLBList for the own id; returns that row's rank, or -1 when the
        // player is not in the loaded list.
        for (int i = 0; i < GGPLBList.Count; i++)
        {
            if (GGPLBList[i].id == selfGGPLB.id)
            {
                return GGPLBList[i].rank;
            }
        }
        return -1;
    }
    #endregion
    #region 广告

    public virtual int CanShowVideo()
    {
        return 2;
    }

    public virtual void ShowBanner(bool isShow)
    {
        // isAdvOn 0 makes this and the other ad methods stop with a warning; the base version has
        // nothing else to do, and subclasses add the actual display after this check.
        if (GameDataManager.isAdvOn == 0)
        {
            UnityEngine.Debug.LogWarning("you have remove adv!");
            return;
        }
    }

    public virtual void ShowBannerToTop(bool isTop)
    {
        if (GameDataManager.isAdvOn == 0)
        {
            UnityEngine.Debug.LogWarning("you have remove adv!");
            return;
        }
    }

    /// <summary>
    /// Empty in the base class; platform subclasses supply the behaviour.
    /// </summary>
    public virtual void HideBanner() { }
    public virtual void HideBannerForce() { }

    public virtual void ShowSplashInterstitial()
    {
        if (GameDataManager.isAdvOn == 0)
        {
            UnityEngine.Debug.LogWarning("you have remove adv!");
            return;
        }
    }

    public virtual void ShowPauseInterstitial()
    {
        if (GameDataManager.isAdvOn == 0)
        {
            UnityEngine.Debug.LogWarning("you have remove adv!");
            return;
        }
    }

    public virtual void GameLike()
    {
        UnityEngine.Debug.LogWarning("you have click google like!");
    }

    public virtual void GameUpdate()
    {
        UnityEngine.Debug.LogWarning("you have click google update!");
    }


    /// <summary>
    /// The return value tells the caller whether to show an interstitial; this base version does
    /// not display one. Example: after a reset, the first call raises the counter to 1 and returns
    /// false, the second reaches 2, resets it to 0 and returns true.
    /// </summary>
    public virtual bool ShowPassInterstitial()
    {
        if (GameDataManager.isAdvOn == 0)
        {
            UnityEngine.Debug.LogWarning("you have remove adv!");
            return false;
        }
       // IsShowInterstitialAd increments the counter on every call that gets past the ad switch,
       // so ShowPassInterstitial and ShowFailInterstitial share one count.
       if ( IsShowInterstitialAd() )
        {
            UnityEngine.Debug.LogWarning("ShowPassInterstitial");
            interstitialCount = 0;
            return true;
        }

        return false;
    }

    public virtual bool ShowFailInterstitial()
    {
        if (GameDataManager.isAdvOn == 0)
        {
            UnityEngine.Debug.LogWarning("you have remove adv!");
            return false;
        }

        if (IsShowInterstitialAd())
        {
            UnityEngine.Debug.LogWarning("ShowFailInterstitial");
            interstitialCount = 0;
            return true;
        }

        return false;
    }

    public virtual void ShowNativeAds(int x, int y, int w, int h)
    {
        if (GameDataManager.isAdvOn == 0)
        {
            UnityEngine.Debug.LogWarning("you have remove adv!");
            return;
        }
    }

    public virtual void HideNativeAds()
    {
        if (GameDataManager.isAdvOn == 0)
        {
            UnityEngine.Debug.LogWarning("you have remove adv!");
            return;
        }
    }

    public virtual void ShowOffer()
    {
    }

    #region  视频广告

    /// <summary>
    /// Also used as the failure path of VideoNetCallback; either way it only closes the network
    /// waiting UI and no video is shown.
    /// </summary>
    protected void VideoNetTimeout()
    {
        UIBaseManager.OverNetWaiting();
    }

    protected void VideoNetCallback(NetAckData netSeqData)
    {
        // The video starts only when the server ack has code 0 and its msgData status is 1; any
        // other reply is handled like a timeout.
        if ((netSeqData.code == 0) && netSeqData.msgData["status"].AsInt == 1)
        {
            UIBaseManager.OverNetWaiting();
            ShowVideo();
        }
        else
        {
            VideoNetTimeout();
        }
    }

    /// <summary>
    /// 广告开始
    /// 平台SDK集成流程入口函数
    /// </summary>
    public virtual void ShowVideo()
    {
        int r = UnityEngine.Random.Range(0, 4);
        if (r == 0)
        {
            SDKTestCaseManager.TestViewAdvFailed();
        }
        else
        {
            SDKTestCaseManager.TestViewAdvSuccess();
        }
    }

    /// <summary>
    /// Records the event type, target object and video type that OnMessageVideoReward needs, then
    /// checks with the server first when online.
    /// </summary>
    public virtual void ShowVideo(SDKEventType evnType, UnityEngine.Object obj = null, int videoType = (int)VideoType.NULL_VIDEO)
    {
        // A NULL_VIDEO request returns before anything is stored, so the previous eventType and
        // callbackClass stay in place.
        if (videoType == (int)VideoType.NULL_VIDEO)
        {
            return;
        }
        eventType = evnType;
        callbackClass = obj;
        curVideoType = videoType;
        if (GameConfig.isOnline)
        {
            UIBaseManager.ShowNetWaiting();
            // Sends "qss" with a 10 second limit; the reply goes to VideoNetCallback and a timeout
            // to VideoNetTimeout, and only a positive reply reaches ShowVideo().
            NetManager.GetInstance().SendMsgToWs("qss", VideoNetCallback, VideoNetTimeout, 10f, 0);
        }
        else
        {
            ShowVideo();
        }
    }

    /// <summary>
    /// Same as ShowVideo with three arguments but without the server check and without recording
    /// curVideoType; the outcome is random with a one in four chance of failure.
    /// </summary>
    public virtual void ShowVideo1(SDKEventType evnType, UnityEngine.Object obj = null, int videoType = (int)VideoType.NULL_VIDEO)
    {
        if (videoType == (int)VideoType.NULL_VIDEO)
        {
            return;
        }
        eventType = evnType;
        callbackClass = obj;

        int r = UnityEngine.Random.Range(0, 4);
        if (r == 0)
        {
            SDKTestCaseManager.TestViewAdvFailed();
        }
        else
        {
            SDKTestCaseManager.TestViewAdvSuccess();
        }
    }

    /// <summary>
    /// 更多游戏
    /// </summary>
    public virtual void ShowMore()
    {
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public virtual void ExitGame()
    {
        Application.Quit();
    }
    #endregion

    #endregion
    #region 接口

    public virtual void GameLogin()
    {
        // Stores gameLogin so later handlers can tell which request is pending;
        // OnMessageGoogleLogin handles the login result.
        eventType = SDKEventType.gameLogin;
        SDKTestCaseManager.TestGGPLoginSuccess();
    }

    public virtual void QueryCountry()
    {
        SDKTestCaseManager.TestCountryCodeSuccess();
    }

    public virtual string GetMacAddr()
    {
        string ret = string.Empty;
        // Walks the network interfaces in the order the system returns them, logging each, and
        // stops at the first non-empty physical address. Returns an empty string when there are no
        // interfaces or all addresses are empty.
        System.Net.NetworkInformation.NetworkInterface[] nis = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        foreach (System.Net.NetworkInformation.NetworkInterface ni in nis)
        {
            ret = ni.GetPhysicalAddress().ToString();
            Debug.LogWarning(ni.Description + ":Mac:" + ret);
            if (ret != string.Empty)
            {
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Clears the game login flag, so BeginLoadGameLBProc and BeginMatchOneOppentProc refuse until
    /// the next login.
    /// </summary>
    public virtual void GameLogout()
    {
        eventType = SDKEventType.gameLogOut;

        isGameLogin = false;
    }

    public virtual void GoogleShare()
    {
    }

    public virtual void ShowLeaderBorder(int index = 0)
    {
        eventType = SDKEventType.showLeaderBorder;
    }

    /// <summary>
    /// Only records the event type in the base class; the flow does not wait for a result from this
    /// call.
    /// </summary>
    public virtual void SumbitScoreToLB(int data, int index)
    {
        eventType = SDKEventType.sumbitScore;
    }

    public virtual void LoadSelfLB()
    {
        eventType = SDKEventType.loadSelfLB;
        SDKTestCaseManager.TestLoadGGPSelfLBSuccess();
    }

    public virtual void UpdateSelfGameInfo()
    {
        eventType = SDKEventType.updateSelfGameInfo;
        SDKTestCaseManager.TestUpdateGGPSelfLBSuccess();
    }

    public virtual void LoadGameLBTop(int idx)
    {
        // Sets loadTopLB, the value OnMessageLoadGGPLB requires and UpdatePorc times out on.
        eventType = SDKEventType.loadTopLB;
        string leaderboard;
        if (idx == 0)
        {
            leaderboard = "classic";
        }
        else
        {
            leaderboard = "timemode";
        }
        SDKTestCaseManager.TestLoadGGPLBSuccess();
    }

    public virtual void MatchOneOppentLB(int idx)
    {
        // Sets matchOneOppent, the value OnMessageLoadGGPOnePlayer requires before it accepts a
        // reply.
        eventType = SDKEventType.matchOneOppent;
        string leaderboard;
        if (idx == 0)
        {
            leaderboard = "classic";
        }
        else
        {
            leaderboard = "timemode";
        }

        SDKTestCaseManager.TestLoadGGPOneSuccess();
    }

    public virtual void LoadChallenge()
    {
        // Only marks the SDK as busy; no flow or request is started here.
        status = SDKStatus.waiting;
    }

    /// <summary>
    /// Has no status or eventType check, so it always overwrites selfGGPLB and advances whatever
    /// flow is active.
    /// </summary>
    public virtual void OnMessageLoadSelfGGPLB(string str)
    {
        Debug.Log(str);

        // The id is kept before being overwritten so CheckBindAccountToPlat can tell whether a
        // different platform account has logged in.
        string oldPlatId = selfGGPLB.id;

        // Expects {"data": {"user": {"id", "name"}, "headUri", "score", "rank"}}; rank is read
        // here but SaveSelfInfo does not store it.
        JSONNode info = JSONNode.Parse(str);
        JSONNode data = info["data"];
        selfGGPLB.id = (string)data["user"]["id"];
        selfGGPLB.name = (string)data["user"]["name"];
        selfGGPLB.headUri = (string)data["headUri"];
        selfGGPLB.score = data["score"].AsInt;
        selfGGPLB.rank = data["rank"].AsInt;

        //保存平台账号数据到本地
        SaveSelfInfo();

        //尝试绑定账号
        CheckBindAccountToPlat(oldPlatId);
        // Reached after the bind request is only sent, so the flow continues without waiting for
        // BindAccountCb.
        DoNextSdkProc();
    }


    protected void CheckBindAccountToPlat(string oldPlatId)
    {
        // Three cases: first platform login (counter 0 or less) or a changed platform id both send
        // "bpa" with a 30 second limit; a repeat login with the same id only counts the login.
        // Example: counter 3 and id unchanged, the counter goes to 4 with no request.
        if (platLoginTimes <= 0)//第一次登录
        {
            NetManager.GetInstance().SendMsgToWs("bpa", BindAccountCb, null, 30f, 0);
        }
        else if (oldPlatId != selfGGPLB.id)//使用的平台账户和之前不一样
        {
            NetManager.GetInstance().SendMsgToWs("bpa", BindAccountCb, null, 30f, 0);
        }
        else
        {
            AddPlatLoginTimes();
        }
    }

    private void BindAccountCb(NetAckData ackData)
    {
        // The login is counted only when the server confirms the bind, so a failed bind leaves the
        // counter at 0 and the next login asks again.
        if (ackData.code == (int)ServerRetCode.success)
        {
            AddPlatLoginTimes();

            string act = (string)ackData.msgData["account"];
            // When the server returns an account different from the one in use, the client
            // switches to it and reconnects.
            if (NetManager.GetInstance().userAccount != act)//绑定的账号和之前的不一样，更换账号并重新登录
            {
                NetManager.GetInstance().ChangeAccountAndReconnect((string)ackData.msgData["account"]);
            }
        }
        else
        {
            Debug.LogError("bind account to plat failed,code=" + ackData.code);
        }      
    }

    /// <summary>
    /// Same parsing, saving and binding as OnMessageLoadSelfGGPLB; it is the reply for the
    /// updateSelfGameInfo step of BeginLoadGameLBProc.
    /// </summary>
    public virtual void OnMessageUpdateSelfGGPLB(string str)
    {
        Debug.Log(str);
        string oldPlatId = selfGGPLB.id;
        JSONNode info = JSONNode.Parse(str);
        JSONNode data = info["data"];
        selfGGPLB.id = (string)data["user"]["id"];
        selfGGPLB.name = (string)data["user"]["name"];
        selfGGPLB.headUri = (string)data["headUri"];
        selfGGPLB.score = data["score"].AsInt;
        selfGGPLB.rank = data["rank"].AsInt;

        //保存平台账号数据到本地
        SaveSelfInfo();

        //尝试绑定账号
        CheckBindAccountToPlat(oldPlatId);

        DoNextSdkProc();
    }
    public virtual void OnMessageLoadGGPLB(string str)
    {
        Debug.Log(str);
        // Replies are ignored unless a flow is waiting on the top-list step, so a late reply after
        // a timeout or another flow has no effect.
        if (status != SDKStatus.waiting || eventType != SDKEventType.loadTopLB)
        {
            Debug.Log("receive invalid message in OnMessageFacebookGetUserInfo!");
            return;
        }

        // "none" counts as a successful empty answer; GGPLBList is not cleared in this case and
        // keeps its previous rows.
        if (str == "none")
        {
            Debug.Log("there is no data");
            //查询出成功
            DoNextSdkProc();
            return;
        }
        // Expects {"data": [ {"user": {"id", "name"}, "headUri", "score", "rank"}, ... ]}, and
        // rows are kept in the order they arrive.
        GGPLBList.Clear();
        JSONNode info = JSONNode.Parse(str);
        JSONArray dataList = info["data"].AsArray;

        for (int i = 0; i < dataList.Count; i++)
        {
            GooglePlayScoreInfo scrInf = new GooglePlayScoreInfo();
            scrInf.id = (string)dataList[i]["user"]["id"];
            scrInf.name = (string)dataList[i]["user"]["name"];
            scrInf.headUri = (string)dataList[i]["headUri"];
            scrInf.score = dataList[i]["score"].AsInt;
            scrInf.rank = dataList[i]["rank"].AsInt;
            GGPLBList.Add(scrInf);
        }
        Debug.Log("parse json for OnMessageLoadGGPLB ok:");
        DoNextSdkProc();
    }
    public virtual void OnMessageLoadGGPOnePlayer(string str)
    {
        Debug.Log(str);
        // A reply outside the match step also clears isFindOpponent, so a stale reply cannot leave
        // an earlier match marked as found.
        if (status != SDKStatus.waiting || eventType != SDKEventType.matchOneOppent)
        {
            Debug.Log("receive invalid message in OnMessageFacebookGetUserInfo!");
            isFindOpponent = false;
            return;
        }

        // An empty string or "{}" means no opponent: the flow is ended at once and the match
        // callback step never runs.
        if (str == string.Empty || str == "{}")
        {
            Debug.Log("there is no data");
            //查询出成功但无数据
            EndProc();
            isFindOpponent = false;
            return;
        }

        // Same row format as OnMessageLoadGGPLB; the opponent ends up as the only or first entry
        // of GGPLBList.
        GGPLBList.Clear();
        JSONNode info = JSONNode.Parse(str);
        JSONArray dataList = info["data"].AsArray;
        for (int i = 0; i < dataList.Count; i++)
        {
            GooglePlayScoreInfo scrInf = new GooglePlayScoreInfo();
            scrInf.id = (string)dataList[i]["user"]["id"];
            scrInf.name = (string)dataList[i]["user"]["name"];
            scrInf.headUri = (string)dataList[i]["headUri"];
            scrInf.score = dataList[i]["score"].AsInt;
            scrInf.rank = dataList[i]["rank"].AsInt;

            GGPLBList.Add(scrInf);
        }

        Debug.Log("parse json for OnMessageLoadGGPOnePlayer ok:");
        // Set before advancing so the match callback run by the next step already sees the
        // opponent as found.
        isFindOpponent = true;
        DoNextSdkProc();
    }

    /// <summary>
    /// Handles a match pushed by the game server rather than a platform flow: the opponent replaces
    /// GGPLBList and the play order is set for the current game mode. It calls no DoNextSdkProc.
    /// </summary>
    public virtual void OnlineMatchOnePlayer(JSONNode player)
    {
        GGPLBList.Clear();
        GooglePlayScoreInfo scrInf = new GooglePlayScoreInfo();
        scrInf.id = (string)player["account"];
        scrInf.name = (string)player["name"];
        scrInf.head = player["head"].AsInt;         
        scrInf.trophies = player["trophies"].AsInt;
        scrInf.country = player["country"].AsInt;
        GGPLBList.Add(scrInf);

        if (GameDataManager.gameMode == GameMode.round)
        {
            // The server sends 1 for moving first and 2 for second, and 3 - order swaps them: 1
            // becomes 2 and 2 becomes 1.
            RoundDataManager.SetSelfOrder((3 - player["order"].AsInt));//服务器1：先手2后手，客户端相反
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            // Rush mode ignores the server order and has RushDataManager choose who starts.
            RushDataManager.GeneneralPlayOrder();//匹配到对手，随机生成RUSH先手
        }
        else
        {
            ClassicDataManager.SetPlayOrder((3 - player["order"].AsInt));//服务器1：先手2后手，客户端相反
        }

        // Equip array position i becomes EquipType i + 1, so the first entry is slot 1; slots not
        // in the array are not updated.
        for (int i = 0; i < player["equips"].Count; i++)
        {
            EquipDataManager.SetOpponentEquipId((EquipType)(i + 1), player["equips"][i].AsInt);
        }
        isFindOpponent = true;

        Debug.Log("OnlineMatchOnePlayer ok:");
    }

    #endregion
    #region facebook
    public virtual void FacebookLogin()
    {
        // Records faceBookLogin so OnMessageFacebookLogin accepts the reply.
        eventType = SDKEventType.faceBookLogin;
        SDKTestCaseManager.TestFBLoginSuccess();
    }

    public virtual void FBGetSelfInfo()
    {
        //此序列为自己发起数据请求
        eventType = SDKEventType.refreshMyFBInfo;
        // OnMessageFBGetSelfInfo accepts a reply only while this event type is set.
        SDKTestCaseManager.TestFBGetSelfInfoSuccess();
    }

    public virtual void FBGetSelfScore()
    {
        eventType = SDKEventType.refreshMyScore;
        // OnMessageFacebookGetScore accepts the reply under this type and parses it as the
        // player's own score.
        SDKTestCaseManager.TestFBGetSelfScoreSuccess();
    }

    public virtual void FacebookShare()
    {
    }

    /// <summary>
    /// No eventType is set here; the sumbitScoreToFB step that dispatches this is the type
    /// OnMessageFacebookUpload checks for.
    /// </summary>
    public virtual void FacebookUpload(int data)
    {
        SDKTestCaseManager.TestFBUpSocreSuccess();
    }

    public virtual void FacebookInvite()
    {
    }

    public virtual void FacebookGetFriendsScore()
    {
        // The type is accepted by OnMessageFacebookGetScore, which then parses the reply as a rank
        // list.
        eventType = SDKEventType.achieveFriendRankScore;
    }

    public virtual void FacebookGetRankScore()
    {
        //获取列表后会触发获取用户信息，此时用于第三方回调的时候能判断是否正在请求facebook数据，否则回调会插入到logic模块造成数据紊乱
        eventType = SDKEventType.achieveRankScore;
        SDKTestCaseManager.TestFBGetRankScoreSuccess();
    }

    public virtual void FacebookGetRankUsrInfo()
    {
        // Set before the loop so OnMessageFacebookGetUserInfo accepts the replies, including the
        // direct "none" call below.
        eventType = SDKEventType.achieveRankUsrInfo;
        int id = 0;

        // With no ranked players no reply would come, so the "none" path is taken to advance the
        // flow at once.
        if (facebookRankList.Count == 0)
        {
            OnMessageFacebookGetUserInfo("none");
            return;
        }
        // One request per ranked entry using its position as the id; ParseFBUsrScore has already
        // set collectCount to this count, so the flow advances after the last reply.
        foreach (FacebookUserInfo item in facebookRankList)
        {
            SDKTestCaseManager.TestFBGetRankUsrInfoSuccess(id);
            id++;
        }
    }

    public virtual void FacebookGetUserInfo(string id)
    {
    }

    public virtual void FacebookLike()
    {
    }
   
    public virtual void OnMessageGoogleLogin(string str)
    {
        // Only the exact string "true" counts as logged in; anything else, including an empty
        // string, logs the player out.
        if (str == "true")
        {
            // Unlike the Facebook handlers, this one does not check status or eventType before it
            // advances the flow.
            isGameLogin = true;
            Debug.Log("login google play successfully!");
        }
        else
        {
            isGameLogin = false;
            Debug.Log("login google play failed!");
        }
        //try to send a singin signal
        DoNextSdkProc(isGameLogin);
    }

    public virtual void OnMessageQueryContry(string str)
    {
        if (str != string.Empty)
        {
            Debug.Log("login google play successfully!");
        }
        else
        {
            Debug.Log("login google play failed!");
        }
        //try to send a singin signal
        DoNextSdkProc(isGameLogin);
    }

    public virtual void OnMessageFacebookLogin(string str)
    {
        // Login replies are accepted only while a flow waits on the faceBookLogin step.
        if (status != SDKStatus.waiting || eventType != SDKEventType.faceBookLogin)
        {
            Debug.Log("receive invalid message in OnMessageFacebookLogin!");
            return;
        }

        // The login flag doubles as the step result, so a failed login takes the step's failure
        // link.
        if (str == "true")
        {
            isFacebookLogin = true;
        }
        else
        {
            isFacebookLogin = false;
        }
        DoNextSdkProc(isFacebookLogin);
    }

    //平台写错写成message，可能会破坏之前的分数
    public virtual void OnMessageFacebookUpload(string str)
    {
        // Accepted only while the sumbitScoreToFB step is pending; the step result is true only
        // for the exact reply "true".
        if (status != SDKStatus.waiting || eventType != SDKEventType.sumbitScoreToFB)
        {
            Debug.Log("receive invalid message in OnMessageFacebookUpload!");
            return;
        }

        bool bRet = false;
        if (str == "true")
        {
            bRet = true;
            Debug.Log("sumbit score facebook successfully!");
        }
        else
        {
            Debug.Log("sumbit score facebook failed!");
        }
        DoNextSdkProc(bRet);
    }

    public virtual void OnMessageFBGetSelfInfo(string str)
    {
        Debug.Log(str);

        // Accepted only during the refreshMyFBInfo step; any non-empty reply is parsed and counted
        // as success, an empty one as failure.
        if (status != SDKStatus.waiting || eventType != SDKEventType.refreshMyFBInfo)
        {
            Debug.Log("receive invalid message in OnMessageFBGetSelfInfo!");
            return;
        }
        bool bRet = false;
        if (str != string.Empty)
        {
            bRet = true;
            ParseFBSelfInfo(str);
        }
        DoNextSdkProc(bRet);
    }

    public virtual void OnMessageOfferReward(string str)
    {
        int v;
        int.TryParse(str, out v);
    }

    //接收视频广告消息，由子类继承删除父类代码但保留其他
    public virtual void OnMessageVideoReward(string str)
    {
        // Sent before anything else, so it goes out even when there is no callback object.
        NetManager.GetInstance().SendMsgToWs("rhb", null, null, 20f, 0);
        string resultType = "other";
        string resultTag = "error";

        // With no target object only a tracking record tagged "error" is sent, with a label taken
        // from the current event type, and no reward is given.
        if (callbackClass == null)
        {
            resultType = GetViewVideoType(eventType);
            CallUmengTrack(UmengTrack.TRACK_ID.WatchVedio, 0, resultType, resultTag, 0, 0);

            GameSDKManager.GetInstance().FBLogViewVedio(resultType, resultTag); 			//FB统计结束

            return;
        }
        // Only "1" counts as a finished view; every other string takes the exit branch below.
        if (str == "1")
        {
            resultTag = "finish";
            // These counters and unlock checks run once for every finished video, before and
            // whatever the reward type.
            GameDataManager.NewVideo();
            EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.viewVedio);

            if (eventType == SDKEventType.viewAdvForGold)
            {
                resultType = "AdvForFreeGift";
                // Several event types serve more than one screen, and the object name (for the
                // main menu and the coin shop, its type) decides which cast is used.
                if (callbackClass.name == "FreeAdvBorder(Clone)")
                {
                    WatchVedioBorder vedio = (WatchVedioBorder)callbackClass;
                    vedio.AdvForGiftCallback();
                }
                else if (callbackClass is MenuUiManager)
                {
                    ((MenuUiManager)callbackClass).AdvForGoldCallback();
                }
                else if (callbackClass is CoinsShopUi)
                {
                    ((CoinsShopUi)callbackClass).AdvForGoldCallback();
                }
                else
                {
                    AdvGift vedio = (AdvGift)callbackClass;
                    vedio.AdvForGiftCallback();
                }
            }
            else if (eventType == SDKEventType.viewAdvForReflushMissionPool)
            {
                resultType = "ReflushMissions";
                MissionUIManager vedio = (MissionUIManager)callbackClass;
                vedio.ReflushMissionsCallback();
            }
            else if (eventType == SDKEventType.viewAdvForChallengeCD)
            {
                resultType = "ReflushMissions";
                MissionUIManager vedio = (MissionUIManager)callbackClass;
                vedio.RefreshAfterUnlockCD();
            }
            else if (eventType == SDKEventType.viewAdvForDoubleArchieve)
            {
                resultType = "DoubleAchieveAwards";

                AchieveUi vedio = (AchieveUi)callbackClass;
                vedio.ViewReceiveX2CallBack();
            }
            else if (eventType == SDKEventType.viewAdvForDoubleChest)
            {
                resultType = "DoubleChestAwards";

                ChestAwardShow vedio = (ChestAwardShow)callbackClass;
                vedio.DoubleAwardCallback();
            }
            else if (eventType == SDKEventType.viewAdvForReduceChestTime)
            {
                resultType = "ReduceChestTime";

                FreeChestView vedio = (FreeChestView)callbackClass;
                vedio.ReduceTimeCallback();
            }
            else if (eventType == SDKEventType.viewAdvForDoubleDaily)
            {
                resultType = "DoubleDailyAwards";

                ViewAdvForDouble vedio = (ViewAdvForDouble)callbackClass;
                vedio.ShowAward();
            }
            else if (eventType == SDKEventType.viewAdvForDoubleSign)
            {
                resultType = "DoubleSignAwards";

                ViewAdvForDouble vedio = (ViewAdvForDouble)callbackClass;
                vedio.ShowAward();
            }
            else if (eventType == SDKEventType.viewAdvForTryEquip)
            {
                resultType = "TryEquip";
                // For a tried equip, only an object named "PushFailedEquipBorder(Clone)" is
                // notified; any other object gets no callback but the view is still tracked.
                if (callbackClass.name == "PushFailedEquipBorder(Clone)")
                {
                    FailedEquipPushBorder border = (FailedEquipPushBorder)callbackClass;
                    border.ViewVideoSuccessCallback();
                }
            }
            else if (eventType == SDKEventType.viewAdvForTryUnlockEquip)
            {
                resultType = "TryUnlockEquip";

                GiveGiftBorder border = (GiveGiftBorder)callbackClass;
                border.TryUnlockEquipCallback();
            }
            else if (eventType == SDKEventType.viewAdvForDrawPrize)
            {
                resultType = "video_refreshchallenge";

                GameUiManger border = (GameUiManger)callbackClass;
                border.ViewAdvForExtralArrow();
            }
            else if (eventType == SDKEventType.viewAdvForMoreArrow)
            {
                resultType = "ForMoreArrow";

                GameUiManger border = (GameUiManger)callbackClass;
                border.ViewAdvForExtralArrow();
            }
            else if (eventType == SDKEventType.viewAdvForTrain)
            {
                resultType = "ForTrain";
                // Training videos can come from three screens, told apart by object name; an
                // object with another name is not notified.
                if (callbackClass.name == "TrainStageBorder(Clone)")
                {
                    TrainStageBorder border = (TrainStageBorder)callbackClass;
                    border.ViewVedioForTrainSuccess();
                }
                else if (callbackClass.name == "TRFNUiManager")
                {
                    TrainFinishUi border = (TrainFinishUi)callbackClass;
                    border.ViewVedioForTrainSuccess();
                }
                else if (callbackClass.name == "FreeStaminaBorder(Clone)")
                {
                    FreeStaminaBorder border = (FreeStaminaBorder)callbackClass;
                    border.ViewAdvForStaminaCallback();
                }
            }
            else if (eventType == SDKEventType.viewAdvForSkipMission)
            {
                resultType = "SkipMission";
                MissionUIManager border = (MissionUIManager)callbackClass;
                border.ViewAdvForSkipMissionCallback();
            }
            else if (eventType == SDKEventType.viewAdvForMultyGame)
            {
                resultType = "ForMultiGame";
                ClassicSleceUI border = (ClassicSleceUI)callbackClass;
                border.ViewAdvForGameCallback();
            }
            else if (eventType == SDKEventType.viewAdvForSpin)
            {
                resultType = "ForSpin";
                SpinControl border = (SpinControl)callbackClass;
                border.VideoSpinCallBack();
            }
            else if (eventType == SDKEventType.viewAdvForExtralGold)
            {
                resultType = "ForExtralGold";
                ViewVideoForGold border = (ViewVideoForGold)callbackClass;
                border.ViewAdvForGoldCallback();
            }
            else if (eventType == SDKEventType.viewAdvForTrainPerfChest)
            {
                resultType = "ForTrainPerfChest";
                TrainPerfChest border = (TrainPerfChest)callbackClass;
                border.VideoChestCallBack();
            }
        }
        else
        {
            // The exit branch mirrors the success branch with each screen's failure callback;
            // types not listed here are only tracked.
            resultTag = "exit";
            if (eventType == SDKEventType.viewAdvForGold)
            {
                resultType = "AdvForFreeGift";
                if (callbackClass.name == "FreeAdvBorder(Clone)")
                {
                    WatchVedioBorder vedio = (WatchVedioBorder)callbackClass;
                    vedio.AdvForGiftFailedCallback();
                }
                else if (callbackClass is MenuUiManager)
                {
                    ((MenuUiManager)callbackClass).AdvForGoldFailedCallback();
                }
                else
                {
                    AdvGift vedio = (AdvGift)callbackClass;
                    vedio.AdvForGiftFailedCallback();
                }
            }
            else if (eventType == SDKEventType.viewAdvForReflushMissionPool)
            {
                resultType = "ReflushMissions";
                MissionUIManager vedio = (MissionUIManager)callbackClass;
                vedio.ReflushMissionsFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForChallengeCD)
            {
                resultType = "ReflushMissions";
                MissionUIManager vedio = (MissionUIManager)callbackClass;
                vedio.RefreshChallengeFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForDoubleArchieve)
            {
                resultType = "DoubleAchieveAwards";

                AchieveUi vedio = (AchieveUi)callbackClass;
                vedio.ViewReceiveX2CallBackFaile();
            }
            else if (eventType == SDKEventType.viewAdvForDoubleChest)
            {
                resultType = "DoubleChestAwards";

                ChestAwardShow vedio = (ChestAwardShow)callbackClass;
                vedio.DoubleFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForReduceChestTime)
            {
                resultType = "ReduceChestTime";

                FreeChestView vedio = (FreeChestView)callbackClass;
                vedio.ReduceTimeFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForMultyGame)
            {
                resultType = "ForMultiGame";
                ClassicSleceUI border = (ClassicSleceUI)callbackClass;
                border.ViewAdvForGameFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForSpin)
            {
                resultType = "ForSpin";
                SpinControl border = (SpinControl)callbackClass;
                border.ViewAdvForSpinFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForDoubleDaily)
            {
                resultType = "DoubleDailyAwards";

                ViewAdvForDouble vedio = (ViewAdvForDouble)callbackClass;
                vedio.ViewVideoForDoubleFailed();
            }
            else if (eventType == SDKEventType.viewAdvForDoubleSign)
            {
                resultType = "DoubleSignAwards";

                ViewAdvForDouble vedio = (ViewAdvForDouble)callbackClass;
                vedio.ViewVideoForDoubleFailed();
            }
            else if (eventType == SDKEventType.viewAdvForTryEquip)
            {
                resultType = "TryEquip";
                if (callbackClass.name == "PushFailedEquipBorder(Clone)")
                {
                    FailedEquipPushBorder border = (FailedEquipPushBorder)callbackClass;
                    border.ViewVideoFailedCallback();
                }
            }
            else if (eventType == SDKEventType.viewAdvForTryUnlockEquip)
            {
                resultType = "TryUnlockEquip";

                GiveGiftBorder border = (GiveGiftBorder)callbackClass;
                border.ViewVideoFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForMoreArrow)
            {
                resultType = "ForMoreArrow";

                GameUiManger border = (GameUiManger)callbackClass;
                border.ViewAdvForExtralArrowFailed();
            }
            else if (eventType == SDKEventType.viewAdvForDrawPrize)
            {
                resultType = "video_refreshchallenge";

                GameUiManger border = (GameUiManger)callbackClass;
                border.ViewAdvForExtralArrowFailed();
            }
            else if (eventType == SDKEventType.viewAdvForTrain)
            {
                resultType = "ForTrain";
                if (callbackClass.name == "TrainStageBorder(Clone)")
                {
                    TrainStageBorder border = (TrainStageBorder)callbackClass;
                    border.ViewVedioForTrainFailed();
                }
                else if (callbackClass.name == "TRFNUiManager")
                {
                    TrainFinishUi border = (TrainFinishUi)callbackClass;
                    border.ViewVedioForTrainFailed();
                }
                else if (callbackClass.name == "FreeStaminaBorder(Clone)")
                {
                    FreeStaminaBorder border = (FreeStaminaBorder)callbackClass;
                    border.ViewAdvForTrainFailedCallback();
                }
            }
            else if (eventType == SDKEventType.viewAdvForSkipMission)
            {
                resultType = "SkipMission";

                MissionUIManager vedio = (MissionUIManager)callbackClass;
                vedio.ReflushMissionsFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForExtralGold)
            {
                resultType = "ForExtralGold";

                ViewVideoForGold vedio = (ViewVideoForGold)callbackClass;
                vedio.ViewAdvForGameFailedCallback();
            }
            else if (eventType == SDKEventType.viewAdvForTrainPerfChest)
            {
                resultType = "ForSpin";

                TrainPerfChest border = (TrainPerfChest)callbackClass;
                border.ViewAdvForChestFailedCallback();
            }
        }

        // Both tracking calls run for finished and abandoned videos alike, using the last
        // resultType and resultTag set above.
        CallUmengTrack(UmengTrack.TRACK_ID.WatchVedio, 0, resultType, resultTag, 0, 0);
      
        GameSDKManager.GetInstance().FBLogViewVedio(resultType, resultTag); 			//FB统计结束
    }

    public virtual void BeginWatchVideoEvent(SDKEventType type)
    {
        string resultType = "other";
        resultType = GetViewVideoType(type);
    }

    /// <summary>
    /// Maps the current event type to the tracking label used by OnMessageVideoReward; any type not
    /// listed gives "other".
    /// </summary>
    protected string GetViewVideoType(SDKEventType type)
    {
        if (eventType == SDKEventType.viewAdvForGold)
        {
            return "AdvForFreeGift";
        }
        else if (eventType == SDKEventType.viewAdvForReflushMissionPool)
        {
            return "ReflushMissions";
        }
        else if (eventType == SDKEventType.viewAdvForChallengeCD)
        {
            return "ReflushMissions";
        }
        else if (eventType == SDKEventType.viewAdvForDoubleArchieve)
        {
            return "DoubleAchieveAwards";
        }
        else if (eventType == SDKEventType.viewAdvForReduceChestTime)
        {
            return "DoubleChestAwards";
        }
        else if (eventType == SDKEventType.viewAdvForMultyGame)
        {
            return "ForMultiGame";
        }
        else if (eventType == SDKEventType.viewAdvForSpin)
        {
            return "ForSpin";
        }
        else if (eventType == SDKEventType.viewAdvForDoubleChest)
        {
            return "DoubleChestAwards";
        }
        else if (eventType == SDKEventType.viewAdvForDoubleDaily)
        {
            return "DoubleDailyAwards";
        }
        else if (eventType == SDKEventType.viewAdvForDoubleSign)
        {
            return "DoubleSignAwards";
        }
        else if (eventType == SDKEventType.viewAdvForDrawPrize)
        {
            return "video_refreshchallenge";
        }
        else if (eventType == SDKEventType.viewAdvForTryEquip)
        {
            return "TryEquip";
        }
        else if (eventType == SDKEventType.viewAdvForTryUnlockEquip)
        {
            return "TryUnlockEquip";
        }
        else if (eventType == SDKEventType.viewAdvForMoreArrow)
        {
            return "ForMoreArrow";
        }
        else if (eventType == SDKEventType.viewAdvForTrain)
        {
            return "ForTrain";
        }
        else if (eventType == SDKEventType.viewAdvForSkipMission)
        {
            return "SkipMission";
        }
        else if (eventType == SDKEventType.viewAdvForExtralGold)
        {
            return "ForExtralGold";
        }
        else if (eventType == SDKEventType.viewAdvForTrainPerfChest)
        {
            return "ForTrainPerfChest";
        }
        return "other";
    }

    public virtual void OnMessageFacebookGetScore(string str)
    {
        Debug.Log(str);
        // Shared by three requests: the player's own score, the rank list and the friends rank
        // list; replies under any other event type are ignored.
        if (status != SDKStatus.waiting ||
            !(eventType == SDKEventType.refreshMyScore || eventType == SDKEventType.achieveRankScore || eventType == SDKEventType.achieveFriendRankScore))
        {
            Debug.Log("receive invalid message in OnMessageFacebookGetScore!");
            return;
        }

        bool bRet = false;
        if (str != string.Empty)
        {
            bRet = true;
            // The own-score reply and rank replies have different shapes, so eventType decides
            // which parser runs.
            if (eventType == SDKEventType.refreshMyScore)
            {
                ParseFBSelfScore(str);
            }
            else
            {
                ParseFBUsrScore(str);
            }
        }
        DoNextSdkProc(bRet);
    }
    //单个用户数据返回没有id，返回时调用自己的需要确保id不变
    protected void ParseFBSelfScore(string str)
    {
        // The local list has the same name as the selfInfo field, which is why the field is
        // reached through this.selfInfo below.
        List<FacebookUserInfo> selfInfo = new List<FacebookUserInfo>();
        JSONNode info = JSONNode.Parse(str);
        // Expects an array whose first element holds "data": [ {"user": {"id", "name"}, "score"},
        // ... ].
        JSONArray dataList = info[0]["data"].AsArray;
        for (int i = 0; i < dataList.Count; i++)
        {
            FacebookUserInfo scrInf = new FacebookUserInfo();
            scrInf.id = (string)info[0]["data"][i]["user"]["id"];
            scrInf.name = (string)info[0]["data"][i]["user"]["name"];
            scrInf.score = info[0]["data"][i]["score"].AsInt;

            selfInfo.Add(scrInf);
        }

        // Only the entry whose id equals the stored profile id changes the score, so
        // ParseFBSelfInfo must have run first; without a match the score stays as it was.
        foreach (FacebookUserInfo item in selfInfo)
        {
            if (item.id == this.selfInfo.id)
            {
                this.selfInfo.score = item.score;
            }
        }
        selfInfo.Clear();
    }

    protected void ParseFBUsrScore(string str)
    {
        // Expects {"data": [ {"user": {"id", "name"}, "score"}, ... ]}; the list is rebuilt from
        // scratch in reply order.
        facebookRankList.Clear();
        JSONNode info = JSONNode.Parse(str);
        JSONNode dataList = info["data"];
        for (int i = 0; i < dataList.Count; i++)
        {
            FacebookUserInfo scrInf = new FacebookUserInfo();
            scrInf.id = (string)dataList[i]["user"]["id"];
            scrInf.name = (string)dataList[i]["user"]["name"];
            scrInf.score = dataList[i]["score"].AsInt;

            facebookRankList.Add(scrInf);
        }

        // Sets how many user-info replies OnMessageFacebookGetUserInfo must count before
        // advancing. Example: 3 rows set collectCount to 3, and the third reply moves the flow on.
        processData.collectCount = facebookRankList.Count;
        processData.curCollectCount = 0;
    }

    public virtual void OnMessageFacebookGetUserInfo(string str)
    {
        Debug.Log(str);
        if (status != SDKStatus.waiting || eventType != SDKEventType.achieveRankUsrInfo)
        {
            Debug.Log("receive invalid message in OnMessageFacebookGetUserInfo!");
            return;
        }

        // "none" is what FacebookGetRankUsrInfo passes for an empty rank list, and it advances the
        // flow at once.
        if (str == "none")
        {
            //没数据，水果机下载数据为空时返回
            DoNextSdkProc();
            return;
        }

        ParseOneFBUsrInfo(str);

        //最后一个img赋值完成才做回调，这个数据可能会影响排序，需要最后处理
        processData.curCollectCount++;
        // Every reply counts, even one whose id matches no entry; if fewer replies arrive than
        // expected, UpdatePorc's timeout moves the flow on.
        if (processData.curCollectCount == processData.collectCount)
        {
            DoNextSdkProc();
        }
    }


    protected void ParseFBSelfInfo(string str)
    {
        JSONNode info = JSONNode.Parse(str);
        // Expects {"id", "name", "picture": {"data": {"url"}}}; the score is zeroed because the
        // next flow step loads it separately.
        selfInfo.id = (string)info["id"];
        selfInfo.name = (string)info["name"];
        selfInfo.imageSource = (string)info["picture"]["data"]["url"];
        selfInfo.score = 0;
    }

    protected void ParseOneFBUsrInfo(string str)
    {
        JSONNode info = JSONNode.Parse(str);
        String id = (string)info["id"];
        String imageSource = (string)info["picture"]["data"]["url"];
        // Matches the reply to a ranked entry by id and stops at the first match; an unknown id
        // changes nothing.
        foreach (FacebookUserInfo item in facebookRankList)
        {
            if (id == item.id)
            {
                item.imageSource = imageSource;
                break;
            }
        }
    }

    #endregion

    #region IAP

    public virtual void InitIAP()
    {

    }

    public virtual void RequestProducts1(UnityEngine.Object obj = null, int eid = (int)(IapResult.SUCCESS_RESULT), int product = -1, int val = 0)
    {
        // Builds a product list from RechargeDataManager, indexed from 0, and feeds it to
        // OnMessageProducts within this call.
        JSONArray data = new JSONArray();
        data[0] = "" + eid;

        if (product < 0)
        {
            data[1] = "";
        }
        else
        {
            data[1] = "";
        }
        data[2] = "" + val;
        callbackClass = obj;

        JSONClass info = new JSONClass();

        // Each product becomes an object keyed by its productid with productID, a price of "US$"
        // followed by rmb, and an empty title; a repeated productid overwrites the earlier one.
        int rechargeCount = RechargeDataManager.GetRechargeDataList().Count;
        for (int i = 0; i < rechargeCount; i++)
        {
            JSONClass itemInfo = new JSONClass();
            RechargeData rechargeData = RechargeDataManager.GetRechargeData(i);
            itemInfo["productID"] = rechargeData.productid;
            itemInfo["price"] = ("US$"
            + rechargeData.rmb)
            ;
            itemInfo["title"] = ""
            ;
            info[rechargeData.productid] = itemInfo;
        }

        // Called here without delay, so ProductsCallback runs before this method returns.
        OnMessageProducts(info.ToString());
    }

    public virtual void RequestProducts(UnityEngine.Object obj = null, int eid = (int)(IapResult.SUCCESS_RESULT), int product = -1, int val = 0)
    {
        JSONArray data = new JSONArray();
        data[0] = "" + eid;

        if (product < 0)
        {
            data[1] = "";
        }
        else
        {
            data[1] = "";
        }
        data[2] = "" + val;
        callbackClass = obj;

        JSONClass info = new JSONClass();

        // This asks GetIapData for i + 1, so IAP data is indexed from 1 to iapDataCount. Only rows with
        // useIap == 1 are listed.
        int iapDataCount = GameSDKManager.GetInstance().GetIapIns().GetIapDataCount();
        // Rows whose useIap is not 1 are skipped, so the result may hold fewer products than
        // iapDataCount.
        for (int i = 0; i < iapDataCount; i++)
        {
            JSONClass itemInfo = new JSONClass();
            IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(i + 1);
            if (iapData.useIap == 1)
            {
                itemInfo["productID"] = iapData.productid;
                itemInfo["price"] = ("US$"
                + iapData.rmb)
                ;
                itemInfo["title"] = ""
                ;
                info[iapData.productid] = itemInfo;
            }
        }

        OnMessageProducts(info.ToString());
    }

    public virtual void OnMessageProducts(string products)
    {
        // Parses the product JSON and hands the whole node to the IAP instance; every
        // RequestProducts variant ends here.
        JSONNode projectsNode = JSON.Parse(products);
        GameSDKManager.GetInstance().GetIapIns().ProductsCallback(projectsNode);
    }

    /// <summary>
    /// Delayed version of OnMessageProducts for use as a coroutine; it is not started by any method
    /// here.
    /// </summary>
    protected IEnumerator TestResponseProDductsDelay(float delay, string products)
    {
        yield return new WaitForSeconds(delay);

        JSONNode projectsNode = JSON.Parse(products);
        GameSDKManager.GetInstance().GetIapIns().ProductsCallback(projectsNode);//回调商品
    }

    /// <summary>
    /// Starts a purchase keyed only by a string: stores the target UI, marks GameSDKManager as
    /// purchasing and schedules PurchaseResponseDelay after 2 to 5 seconds.
    /// </summary>
    public virtual void DoBilling(string iapStr, UnityEngine.Object obj = null, int eid = (int)(IapResult.DO_SOME_THING), int val = 0)
    {
        JSONArray data = new JSONArray();
        data[0] = "" + eid;
        data[1] = iapStr;
        data[2] = "" + val;

        UnityEngine.Debug.Log(data.ToString());

        callbackClass = obj;
        GameSDKManager.GetInstance().isPurchasing = true;

        float r = UnityEngine.Random.Range(2f, 5f);
        GameSDKManager.GetInstance().StartCoroutine(PurchaseResponseDelay(r));
    }

    public virtual void DoBilling(int iapId, Action<NetAckData> iapCallback = null, int eid = (int)(IapResult.DO_SOME_THING), int val = 0)
    {
        // The order from GeneralBillingOrder carries the order id, product id and callback;
        // OnMessageBilling later finds it again by the order id.
        IapOrderData iapOrder = GameSDKManager.GetInstance().GetIapIns().GeneralBillingOrder(iapId, iapCallback);

        JSONClass info = new JSONClass();//返回信息
        info.Add("oid", new JSONData(iapOrder.orderId));//类型
        info.Add("pid", new JSONData(iapOrder.productId));//订单

        UnityEngine.Debug.LogWarning("do billing,info:" + info.ToString());
        JSONArray data = new JSONArray();
        data[0] = "" + eid;
        data[1] = info.ToString();
        data[2] = "" + val;

        UnityEngine.Debug.Log(data.ToString());
        // The reply comes from BillingResponseDelay after 2 to 5 seconds and goes to
        // OnMessageBilling with this same oid and pid.
        GameSDKManager.GetInstance().StartCoroutine(BillingResponseDelay(info));
    }

    /// <summary>
    /// Re-checks an order found unfinished: builds the oid and pid info and schedules
    /// CheckBillingResponseDelay, which answers through OnMessageCheckBilling.
    /// </summary>
    public virtual void CheckBillingFinish(IapOrderData iapOrder)
    {
        JSONClass info = new JSONClass();//返回信息
        info.Add("oid", new JSONData(iapOrder.orderId));//类型
        info.Add("pid", new JSONData(iapOrder.productId));//订单

        UnityEngine.Debug.LogWarning("check billing,info:" + info.ToString());

        JSONArray data = new JSONArray();
        data[0] = "" + (int)IapResult.CHECK_BILLING;
        data[1] = info.ToString();
        data[2] = "" + 0;

        UnityEngine.Debug.Log(data.ToString());
        GameSDKManager.GetInstance().StartCoroutine(CheckBillingResponseDelay(info));
    }

    IEnumerator BillingResponseDelay(JSONClass jData)
    {
        float delay = UnityEngine.Random.Range(2f, 5f);
        yield return new WaitForSeconds(delay);

        JSONClass productData = new JSONClass();

        // Random.Range(0, 3) returns 0, 1 or 2, so rst is 0 in about one call out of three and 1
        // otherwise.
        int factor = UnityEngine.Random.Range(0, 3);
        
        if (factor == 0)
        {
            jData.Add("rst", new JSONData(0));//返回订单:0成功,1失败
        }
        else
        {
            jData.Add("rst", new JSONData(1));//返回订单:0成功,1失败
        }
        OnMessageBilling(jData.ToString());
    }


    IEnumerator CheckBillingResponseDelay(JSONClass jData)
    {
        float delay = UnityEngine.Random.Range(2f, 5f);
        yield return new WaitForSeconds(delay);

        JSONClass productData = new JSONClass();

        // The check reply always carries rst 1.
        jData.Add("rst", new JSONData(1));//返回订单:0成功,1失败

        OnMessageCheckBilling(jData.ToString());
    }

    IEnumerator PurchaseResponseDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // One chance in three of "0"; otherwise "1" is sent to OnMessageBilling.
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            this.OnMessageBilling("0");

        }
        else
        {
            this.OnMessageBilling("1");

        }
    }

    IEnumerator BillingFinResponseDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        UnityEngine.Debug.LogWarning("remove order ok!");
    }

    public virtual void OnMessageBilling(string msg)
    {
        // Sent at the start of every billing result, before the message is validated.
        NetManager.GetInstance().SendMsgToWs("rhb", null, null, 20f, 0);
        JSONNode data = JSON.Parse(msg);

        // Requires an rst field; without one nothing is called back and the order stays
        // registered.
        if (data["rst"] == null)
        {
            UnityEngine.Debug.LogError("order result must not be null");
            return;
        }

        // An oid unknown to the IAP instance stops here, so no callback runs and DoBillingFin is
        // not reached.
        IapOrderData iapOrder = GameSDKManager.GetInstance().GetIapIns().GetIapOrder(data["oid"]);
        if (iapOrder == null)
        {
            UnityEngine.Debug.LogError("not found iap order:" + (string)data["oid"]);
            return;
        }

        bool billingRet = false;
        // Success is an rst equal to IapResult.SUCCESS_RESULT; any other value goes to the failure
        // branch.
        if (data["rst"].AsInt == (int)IapResult.SUCCESS_RESULT)
        {
            billingRet = true;
        }

        if (billingRet)
        {
            // Online the transaction goes to the IAP instance with the order's callback; offline a
            // success ack is built here and passed straight to the callback.
            if (GameConfig.isOnline)
            {
                GameSDKManager.GetInstance().GetIapIns().DoIapTrans(iapOrder.iId, iapOrder.iapCallback);
            }
            else
            {
                NetAckData netData = new NetAckData();
                netData.code = ServerRetCode.success;
                if (iapOrder.iapCallback != null)
                {
                    iapOrder.iapCallback(netData);
                }
            }
        }
        else
        {
            // On failure the callback, when set, gets an ack with code transFailed.
            if (iapOrder.iapCallback != null)
            {
                NetAckData netData = new NetAckData();
                netData.code = ServerRetCode.transFailed;
                iapOrder.iapCallback(netData);
            }
        }
        // Every known order is finished and removed here whatever the result, so a second reply
        // for the same oid finds no order.
        DoBillingFin(iapOrder);
    }

    public virtual void OnMessageCheckBilling(string msg)
    {
        // Same checks as OnMessageBilling, but a confirmed payment goes to DoLostIapTrans with the
        // order id only, and no "rhb" message is sent.
        JSONNode data = JSON.Parse(msg);

        if (data["rst"] == null)
        {
            UnityEngine.Debug.LogError("order result must not be null");
            return;
        }

        IapOrderData iapOrder = GameSDKManager.GetInstance().GetIapIns().GetIapOrder(data["oid"]);
        if (iapOrder == null)
        {
            UnityEngine.Debug.LogWarning("not found iap order:" + (string)data["oid"]);
            return;
        }

        bool billingRet = false;
        if (data["rst"].AsInt == (int)IapResult.SUCCESS_RESULT)
        {
            billingRet = true;
        }

        if (billingRet)
        {
            if (GameConfig.isOnline)
            {
                GameSDKManager.GetInstance().GetIapIns().DoLostIapTrans(iapOrder.iId);
            }
            else
            {
                NetAckData netData = new NetAckData();
                netData.code = ServerRetCode.success;
                if (iapOrder.iapCallback != null)
                {
                    iapOrder.iapCallback(netData);
                }
            }
        }
        else
        {
            if (iapOrder.iapCallback != null)
            {
                NetAckData netData = new NetAckData();
                netData.code = ServerRetCode.transFailed;
                iapOrder.iapCallback(netData);
            }
        }
        DoBillingFin(iapOrder);
    }

    /// <summary>
    /// Removes the order from the IAP instance first, so later lookups by its id fail, then logs
    /// the finish and schedules BillingFinResponseDelay, which only logs after 2 to 5 seconds.
    /// </summary>
    protected virtual void DoBillingFin(IapOrderData iapOrder)
    {
        GameSDKManager.GetInstance().GetIapIns().RemoveIapOrder(iapOrder.orderId);
        JSONClass info = new JSONClass();//返回信息
        info.Add("oid", new JSONData(iapOrder.orderId));//类型
        info.Add("pid", new JSONData(iapOrder.productId));//订单

        UnityEngine.Debug.LogWarning("do billing fin,info:" + info.ToString());

        JSONArray data = new JSONArray();
        data[0] = "" + (int)(IapResult.BILLING_FIN);
        data[1] = info.ToString();
        data[2] = "" + 0;

        UnityEngine.Debug.Log(data.ToString());

        float r = UnityEngine.Random.Range(2f, 5f);
        GameSDKManager.GetInstance().StartCoroutine(BillingFinResponseDelay(r));
    }

    public virtual void OnMessageBillingWithOrder(string msg)
    {

    }

    public virtual void OnMessageDiamondBilling(string msg)
    {
        bool b = false;
        // Success is a message equal to the text of SUCCESS_RESULT; the result goes to
        // callbackClass, which must be a DiamondShopUi.
        if (msg == "" + (int)(IapResult.SUCCESS_RESULT))
        {
            b = true;
        }
        ((DiamondShopUi)callbackClass).BuyCallback(b);
    }
    #endregion

    public ArrayList GetFBRankList()
    {
        return facebookRankList;
    }

    public FacebookUserInfo GetFbSelfInfo()
    {
        return selfInfo;
    }

    public virtual GooglePlayScoreInfo GetGameSelfInfo()
    {
        return selfGGPLB;
    }
    ////////////////////////头像处理部分//////////////////////////////
    public Texture2D GetSelfHeadTexture()
    {
        return headTexture;
    }

    public void SetSelfHeadTexture(Texture2D texture)
    {
        this.headTexture = texture;
    }

    public bool IsLoadTexture()
    {
        return isLoadTexture;
    }

    public void SetLoadTexture(bool isSet)
    {
        isLoadTexture = isSet;
    }

    public Texture2D GetRivalHeadTexture()
    {
        return OpponentTexture;
    }

    public void SetRivalHeadTexture(Texture2D texture)
    {
        OpponentTexture = texture;
    }
    public SDKStatus GetSdkStatus()
    {
        return status;
    }
    
    public void SetSdkStatus(SDKStatus stts)
    {
        status = stts;
    }

    public SDKEventType GetSdkEventType()
    {
        return eventType;
    }

    public virtual void CallUmengTrack(UmengTrack.TRACK_ID id, int para1, string spara1, string spara2, float fpara1, float fpara2)
    {

    }

    //插页广告，只在特定次数显示,
    public bool IsShowInterstitialAd()
    {
        interstitialCount++;
        if (interstitialCount >= interstitialMushShowTimes)
        {
            return true;
        }

        return false;
    }
    public virtual void OnVideoReward(int state)
    {
    }

    public virtual void RefreshRivalNameHeadCallback(string name, Texture2D head)
    {
    }

    public virtual void OnMessageQueryCountry(string str)
    {
        UnityEngine.Debug.LogWarning("country code:" + str);
        // Hands the country code string to CountryManager without checking it.
        CountryManager.UpdateCountry(str);
    }

    #region 统计相关
    public virtual void FBLogPurchase(float logPurchase, string productId)
    {

    }

    public virtual void FBLogPlayerLevup(int level)
    {

    }

    public virtual void FBLogBuyItem(string itemName, string gameCurrency, float price)
    {

    }

    public virtual void FBLogViewVedio(string forWhat, string result)
    {

    }

    public virtual void FBLogUseItem(string itemName)
    {

    }

    public virtual void FBLogTutorial(string status)
    {

    }

    public virtual void FBLogLeagueLevup(int level)
    {

    }

    public virtual void FBLogLeagueWeekWinning(int winning)
    {

    }

    public virtual void FBLogRecommendPop(string type, string status)
    {

    }
    #endregion

    protected void LoadSelfInfo()
    {
        // Restores the login counter (0 when missing) and the own entry saved by SaveSelfInfo;
        // rank is not part of what is saved.
        platLoginTimes = PlayerPrefs.GetInt("platLoginTimes", 0);
        string selfInfoStr = PlayerPrefs.GetString("selfScoreInfo", string.Empty);
        // With nothing saved, selfGGPLB keeps its defaults and platLoginTimes alone decides
        // whether the next login counts as the first.
        if (selfInfoStr != string.Empty)
        {
            JSONNode data = JSON.Parse(selfInfoStr);
            selfGGPLB.id = (string)data["id"];
            selfGGPLB.name = (string)data["name"];
            selfGGPLB.score = data["score"].AsInt;
            selfGGPLB.headUri = (string)data["headUri"];
        }
    }

    public void SaveSelfInfo()
    {
        // Saves the counter and the own entry as JSON under "selfScoreInfo", then writes
        // PlayerPrefs to disk at once.
        PlayerPrefs.SetInt("platLoginTimes", platLoginTimes);

        JSONClass selfInfo = new JSONClass();
        selfInfo.Add("id", new JSONData(selfGGPLB.id));
        selfInfo.Add("name", new JSONData(selfGGPLB.name));
        selfInfo.Add("score", new JSONData(selfGGPLB.score));
        // A null or empty headUri is stored as the text "none", and LoadSelfInfo reads back that
        // text.
        if(selfGGPLB.headUri == null || selfGGPLB.headUri == string.Empty)
        {
            selfInfo.Add("headUri", new JSONData("none"));
        }
        else
        {
            selfInfo.Add("headUri", new JSONData(selfGGPLB.headUri));
        }
        
        PlayerPrefs.SetString("selfScoreInfo", selfInfo.ToString());
        PlayerPrefs.Save();
    }

    public void AddPlatLoginTimes()
    {
        // Increments and writes to disk immediately, so a restart keeps the count used by
        // CheckBindAccountToPlat.
        platLoginTimes++;
        PlayerPrefs.SetInt("platLoginTimes", platLoginTimes);
        PlayerPrefs.Save();
    }
}
