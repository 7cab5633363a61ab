/*
 * Base for searches fetched over HTTP. A derived class supplies the address in InitUrl, which runs
 * during initialization, and this class wraps it in an asynchronous web request. A successful
 * reply is read into a string and passed to SearchRequest's string-based ProcessResponse. A
 * failure is mapped to an error code on the query's result subgroup and raised as an Error event.
 * Both paths finish by raising RequestComplete.
 */
using System;
using System.IO;
using System.Net;
using Core.Busi;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Busi.Search.SearchCore;

namespace Ixrerio.Busi.Search
{
    public abstract class HttpSearchRequest : SearchRequest
    {
        /// <summary>
        /// Must be set by InitUrl before CreateRequest runs, because CreateRequest builds the web
        /// request from it.
        /// </summary>
        [NotNull] protected string Url;

        protected abstract void InitUrl();

        protected override bool OnInit()
        {
            var retVal = base.OnInit();
            // The base result is returned unchanged, so InitUrl does not affect whether Init fires
            // its callback at once.
            InitUrl();
            return retVal;
        }

        protected override IRequest<SearchQuery> CreateRequest(int timeout)
        {
            var req = (HttpWebRequest)HttpUtils.CreateWebRequest(Url);
            // _query is the context handed back to both handlers, so results land in the query
            // this request was initialized with.
            return new AsyncWebRequest<SearchQuery>(req, timeout, _query, ProcessResponse, ProcessRequestError);
        }

        protected void ProcessResponse([NotNull] WebResponse response, [NotNull] SearchQuery query)
        {
            var rspns = string.Empty;
            using (var stream = response.GetResponseStream())
            {
                if (stream != null)
                {
                    using (var reader = new StreamReader(stream))
                    {
                        rspns = reader.ReadToEnd();
                    }
                }
            }
            // A missing stream leaves the body empty. The body and the final response URI go to
            // the virtual string overload, and RequestComplete then fires whether that overload
            // succeeded or reported an error.
            ProcessResponse(rspns, response.ResponseUri.ToString(), query.ResultsSubGroup);
            OnRequestComplete();
        }

        protected void ProcessRequestError([CanBeNull] Exception ex, [NotNull] SearchQuery query)
        {
            // The code is recorded before Error fires, so subscribers can read it from the query.
            query.ResultsSubGroup.Error = GetErrorCode(ex);
            OnError(new CommunicationErrorEventArgs(ex, query));
            OnRequestComplete();
        }

        private SearchResultsSetSubGroup.ErrorCode GetErrorCode(Exception e)
        {
            var webE = e as WebException;
            // ConnectFailure is the fallback for a null or non-web exception and for any unmapped
            // status. With a response, a 403 whose body contains dailyLimitExceeded becomes
            // APILimitReached, a 403 with no body stream becomes ServiceUnavailable, other 403s
            // keep the fallback, and a 500 becomes InternalServerError.
            var retVal = SearchResultsSetSubGroup.ErrorCode.ConnectFailure;
            if (webE != null && webE.Response != null)
            {
                HttpUtils.CheckResponse(((HttpWebResponse)webE.Response).StatusCode);
                HttpStatusCode hsc = ((HttpWebResponse)webE.Response).StatusCode;
                if (hsc == HttpStatusCode.Forbidden)
                {
                    using (Stream stream = webE.Response.GetResponseStream())
                    {
                        if (stream != null)
                        {
                            using (var reader = new StreamReader(stream))
                            {
                                var data = reader.ReadToEnd();
                                if (data.Contains("dailyLimitExceeded"))
                                {
                                    retVal = SearchResultsSetSubGroup.ErrorCode.APILimitReached;
                                }
                            }
                        }
                        else
                        {
                            retVal = SearchResultsSetSubGroup.ErrorCode.ServiceUnavailable;
                        }
                    }
                }
                else if (hsc == HttpStatusCode.InternalServerError)
                {
                    retVal = SearchResultsSetSubGroup.ErrorCode.InternalServerError;
                }
            }
            else if (webE != null)
            {
                // Without a response only these four transport statuses are mapped; others, such
                // as a timeout, keep ConnectFailure.
                switch (webE.Status)
                {
                    case WebExceptionStatus.ProtocolError:
                        retVal = SearchResultsSetSubGroup.ErrorCode.ProtocolError;
                        break;
                    case WebExceptionStatus.ConnectFailure:
                        retVal = SearchResultsSetSubGroup.ErrorCode.ConnectFailure;
                        break;
                    case WebExceptionStatus.NameResolutionFailure:
                        retVal = SearchResultsSetSubGroup.ErrorCode.NameResolutionFailure;
                        break;
                    case WebExceptionStatus.ProxyNameResolutionFailure:
                        retVal = SearchResultsSetSubGroup.ErrorCode.ProxyNameResolutionFailure;
                        break;
                }
            }
            return retVal;
        }
    }
}
