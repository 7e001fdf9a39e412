/// <summary>
/// Values 0 to 22 are explicit. From gameLogin on, each member takes the previous value plus one,
/// so gameLogin is 23 and endSdkProc is 44.
/// </summary>
public enum SDKEventType
{
    Recharge = 0, //激励广告完成
    viewAdvForGold = 1,//激励广告观看视频获取金币
    viewAdvForMoreArrow = 2, //激励广告观看视频多获取两只箭
    viewAdvForReflushMissionPool = 3,//激励广告观看视频更换全新的挑战列表
    viewAdvForDouble = 4,//激励广告观看视频3倍领取获得的道具
    viewAdvForDoubleChest = 5,//激励广告观看三倍领取宝箱
    viewAdvForDoubleArchieve = 6,//激励广告观看视频3倍领取成就奖励
    viewAdvForDoubleDaily = 7,//激励广告观看视频3倍领取每日任务
    viewAdvForDoubleSign = 8,//激励广告观看视频双倍签到
    viewAdvForTryEquip = 9,//激励广告观看广告试用装备
    viewAdvForTrain = 10,//激励广告观看广告获取训练地图
    viewAdvForSkipMission = 11,//激励广告观看视频跳过关卡
    viewRing=12,//在戒指换人界面点击查看视频换人
    viewAdvWhenGameOver = 13, //激励广告游戏结束之后
    viewAdvForTryUnlockEquip=14,//激励广告观看视频或看视频试用解锁新装备
    loadChallengeScoreRank=15, //加载闯关分数排名
    viewAdvForChallengeCD=16,   //激励广告观看视频直接跳过闯关cd
    viewAdvForDrawPrize=17,//激励广告观看视频可以再领
    viewAdvForReduceChestTime=18,//观看视频直接完成宝箱
    viewAdvForMultyGame=19,//激励广告观看视频可以玩一局额外的局
    viewAdvForSpin=20,//激励广告观看视频使用抽奖
    viewAdvForExtralGold=21,//视频可以获取额外金币
    viewAdvForTrainPerfChest=22,//视频看的训练完美宝箱奖励
    /// <summary>
    /// Implicit numbering resumes here, so inserting a member below shifts every later value, for
    /// example callBackMatchOppentSuc from 43.
    /// </summary>
    gameLogin,//GP登录
    loadSelfLB,//加载自己的LB
    updateSelfGameInfo, //更新分数数据
    loadTopLB,//加载top的LB
    sumbitScore, //提交我的分数
    showLeaderBorder, //显示ggpleader board
    matchOneOppent,//匹配一个有gp的对手
    gameLogOut,//gp退出
    faceBookLogin,    //Facebook login
    refreshMyFBInfo,  //同步facebook的个人信息
    refreshMyScore,     //刷新最高分
    achieveRankScore,   //获取最高分
    achieveFriendRankScore, //获取朋友之间某一天的历史最高分排行数据
    achieveRankUsrInfo, // 获取玩家个人数据
    sumbitScoreToFB, //提交我的分数
    callbackLogin,//Facebook login
    callbackFBRankSuc,//callbackFBRankSuc
    callbackFBRankFail, //callbackFBRankFail
    callbackGGPLBSuc,   //谷歌答谢的leaderboard查询成功回调
    callbackGGPLBFail,//glp LBfail
    callBackMatchOppentSuc, //匹配对手成功了
    endSdkProc//强制结束SDK到下一个队列i
}
