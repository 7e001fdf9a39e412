/// <summary>
/// Codes 0 to 3 are implicit, while 99 and 100 to 102 are set explicitly.
/// </summary>
public enum ServerRetCode
{
    success = 0,
    dbopfail,
    errorMsgdata,
    netError,
    notexits = 99,//10.17  增加翻倍宝箱内购凭证成功的状态码
    transHasSuc = 100,
    transInProcess = 101,
    transFailed = 102
}
