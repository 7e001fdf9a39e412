//支付SDK回调的结果
public enum IapResult
{
    /// <summary>
    /// AndriodSdk sends eid 1 for RequestProducts and 2 for DoBilling, and only "1" counts as success.
    /// </summary>
    SUCCESS_RESULT = 1,
    DO_SOME_THING = 2,
    CHECK_BILLING = 3,
    BILLING_FIN = 4
}
