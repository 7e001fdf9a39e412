namespace BestHTTP
{
    /// <summary>
    /// State of HTTPRequestes.
    /// </summary>
    public enum HTTPRequestStates
    {
        // Request is created, no callback is called
        Initial,
        // A request is queued, FinishedCallback = null, no response
        Queued,
        // Request is being processed. In this state the DownloadedCallback is called when new data arrived. FinishedCallback = null, Response = null or response object with partial or complete data.
        Processing,
        // Request finished without any problem. FinishedCallback is called, Response is not null. IsSuccess can be true or false.
        Finished,
        // Connection, processing, or other error. FinishedCallback is called, with Exception set. Response is maybe null.
        Error,
        // Request aborted via HTTPRequest's Abort function. FinishedCallback is called.
        Aborted,
        // Request's ConnectTimeout time is elapsed. FinishedCallback is called.
        ConnectionTimedOut,
        // Request's Timeout time is elapsed. FinishedCallback is called.
        TimedOut
    }
}
