/*
 * Has no state or behaviour of its own: a parameterless IModel implementation.
 */
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class ClaimDashboardModel : IModel
    {
        #region CONSTRUCTORS

        public ClaimDashboardModel()
            : base()
        {            
        }

        #endregion
    }
}
