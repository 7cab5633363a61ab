/*
 * Turns a DownloadStatus into a readable error message for the ECS log. Statuses that carry detail
 * (a host name or an exception) are matched by type first, then a few fixed status values are
 * compared, and any other status gives "unknown error".
 */
using System;
using Core.Data;

namespace Ixrerio.Busi.Windows.ECS
{
    public class Logging
    {
        public static string ErrorStringFromDownloadStatus(DownloadStatus downloadStatus)
        {
            switch (downloadStatus)
            {
                case RemoteNameNotResolved remoteNameNotResolved:
                    return $"Remote name not resolved for host {remoteNameNotResolved.Host}";
                case ExceptionThrown exceptionThrown:
                    return exceptionThrown.Exception.Message;
            }

            if (downloadStatus == DownloadStatus.NotRequestedBecauseCountryInvalid)
            {
                return "ECS not requested because the country was invalid.";
            }

            if (downloadStatus == DownloadStatus.EmptyUrl)
            {
                return "ECS not requested because the request URL was empty.";
            }

            if (downloadStatus == DownloadStatus.RequestFailed403)
            {
                return "The ECS request failed with a 403 error.";
            }
            return "unknown error";
        }
    }
}
