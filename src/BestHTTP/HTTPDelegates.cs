using System;
using System.Collections.Generic;

namespace BestHTTP
{
    #region Delegate types

    /// <summary>
    /// Delegate for a finished request events.
    /// </summary>
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    /// <summary>
    /// This delegate used when headers are iterated via the HTTPRequest.EnumerateHeaders property.
    /// </summary>
    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);

    /// <summary>
    /// Delegate for upload progress event.
    /// </summary>
    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    /// <summary>
    /// Delegate for downloaded progress progress event.
    /// </summary>
    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    /// <summary>
    /// Delegate for a redirection event. Return false to abort the redirection.
    /// </summary>
    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);

    /// <summary>
    /// Delegate for before header sent events.
    /// </summary>
    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    #endregion
}
