using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Busi;

namespace Ixrerio.Busi.ContentsScope
{
    /// <summary>
    /// Helpers deciding where contents scoping connects and whether the feature is offered.
    /// </summary>
    public static class ContentsScopeUtil
    {         
        /// <summary>
        /// Returns null when the address is temporary. Online builds with a user code return
        /// "user@address".
        /// </summary>
        public static string GetXnAddress(string userCode, IXm8State state)
        {
            // The user needs XactNet to be available too.
            bool isTemp;
            var address = state.GetXactNetAddress(out isTemp);
            if (isTemp)
            {
                address = null; // The UI doesn't support temporary address
            }
            else if (IsOnlineBuild() && !string.IsNullOrEmpty(userCode)) // Do not append username for Ev builds.
            {
                return string.Format("{0}@{1}", userCode, address);  // e.g. userCode@address
            }

            return address;
        }

        /// <summary>
        /// Needs a state, a contractor company and the feature being enabled. A null state gives
        /// false.
        /// </summary>
        public static bool IsContentsScopeAvailable(IXm8State state)
        {
            return state != null
                && state.CompanyType == CompanyTypeEnum.GeneralContractor // available for profiles belonging to the contractors only
                && state.IsAvailable(AvailableEnum.ContentsScope);
        }

        public static bool IsOnlineBuild()
        {
            return BuildType.Online == BuildOnlineEnum.Online;         
        }
    }
}
