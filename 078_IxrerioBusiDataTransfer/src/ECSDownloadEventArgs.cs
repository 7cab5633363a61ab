// Written for the build from its callers: AdminDownloadHandler.UpdateECSAssignment raises ECSDownloadUpdate with
// the state, the downloaded estimate, the connect and open-after flags and the connection results, and the
// handler the program hooks up (089's XfrXactNet.QueueUpAdminSmartObjsFunc) reads them back by these names.
using System;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    public class ECSDownloadEventArgs : EventArgs
    {
        public ECSDownloadEventArgs(IXm8State xm8State, EstimateDoc estDoc, bool connect, bool openAfter, XnetConnectResults xnetConnectResults)
        {
            Xm8State = xm8State;
            EstDoc = estDoc;
            Connect = connect;
            OpenAfter = openAfter;
            XnetConnectResults = xnetConnectResults;
        }

        public IXm8State Xm8State { get; private set; }

        public EstimateDoc EstDoc { get; private set; }

        public bool Connect { get; private set; }

        public bool OpenAfter { get; private set; }

        public XnetConnectResults XnetConnectResults { get; private set; }
    }
}
