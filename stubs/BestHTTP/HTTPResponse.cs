// Replaces BestHTTP's HTTPResponse: the status code and message of a server's answer.
namespace BestHTTP
{
    public class HTTPResponse
    {
        internal HTTPResponse(int statusCode, string message)
        {
            StatusCode = statusCode;
            Message = message;
        }

        public int StatusCode { get; private set; }

        public string Message { get; private set; }
    }
}
