/*
 * Gateway proxy that turns off HTTP keep-alive, so each request uses its own connection, which
 * closes after the response.
 */
using System.Net;
using Core.Sys;

namespace Ixrerio.Busi.DataTransfer
{
    using System;

    public class ECSProxy : ECSWSGatewayService
    {
        protected override WebRequest GetWebRequest([NotNull]Uri uri)
        {
            var req = base.GetWebRequest(uri);
            var httpRequest = (HttpWebRequest)req;
            httpRequest.KeepAlive = false;
            return req;
        }
    }
}
