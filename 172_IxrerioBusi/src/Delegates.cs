/*
 * Declares a void callback delegate taking a single smart object.
 */
using System.ServiceModel;
using static Ixrerio.Busi.XCMilUpdateMgr;

namespace Ixrerio.Busi
{
    public delegate void AfterAccepted( Core.Busi.SmartObjects.SmartObject smartObject );
}
