using System;
using System.ServiceModel;
using Core.Busi;
using Core.Sys;
using static Ixrerio.Busi.XCMilUpdateMgr;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Simple delegate that notifies download completion.
    /// </summary>
    public delegate void DownloadCompleteHandler(Boolean success, UpdateResult result, String message);


}
