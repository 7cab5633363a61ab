// Written from its callers: whether this installation is registered on XactNet, as Ixrerio.Busi.EstimateData (125),
// Ixrerio.MP (112) and Ixrerio.UI (227) ask it from Core.Busi.XactNet. Registered means the instance holds an XactNet
// address that is not a temporary one, the test 112's XactNetCommunicationsInterfaceModel.HasRegistered makes.
using Core.Interface.ITables;

namespace Core.Busi.XactNet
{
    public static class XactNetUtils
    {
        public static bool IsRegistered(ICoreState state)
        {
            bool isTemporary;
            string address = IniFileRecord.GetXactNetAddress(state.CoreTables, out isTemporary);
            return !isTemporary && !string.IsNullOrEmpty(address);
        }
    }
}
