// Written for the build from its callers: XfrDelegates.GetXactNetClientFunction holds one, XfrDelegates.XactNetClient
// calls it without arguments and keeps the client it returns, and the program (208's App.GetXactNetClient) sets it.
using Core.Busi.XactNet;

namespace Ixrerio.Busi.DataTransfer
{
    public delegate IXactnetClient GetXactNetClientHandler();
}
