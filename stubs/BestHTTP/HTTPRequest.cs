// Replaces BestHTTP's HTTPRequest: the request behind a WebSocket, holding the server's answer to the upgrade.
using System;

namespace BestHTTP
{
    public sealed class HTTPRequest
    {
        public HTTPRequest(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }

        // The server's answer, when it answered with an HTTP status instead of opening the socket; else null.
        public HTTPResponse Response { get; internal set; }
    }
}
