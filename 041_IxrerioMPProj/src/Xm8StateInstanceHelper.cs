using System.Linq;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj
{
    /// <summary>
    /// Written for the build: the tree lacks it. From its callers (EstimateQueue, SyncBeforeUninstallModel,
    /// OwnershipChangedModel, 103's ProjectsModel): the state, the estimate table and a project of an instance and user
    /// other than the ones the program runs under. Each call works on a copy of the given state, switched to that
    /// instance and user, so the given state is left as it is.
    /// </summary>
    public class Xm8StateInstanceHelper
    {
        private readonly IXm8State _xm8State;

        /// <param name="xm8State">The state the copies are made from.</param>
        /// <param name="copyState">Every caller passes true (work on copies), which is all this class does.</param>
        public Xm8StateInstanceHelper(IXm8State xm8State, bool copyState)
        {
            _xm8State = xm8State;
        }

        /// <summary>A copy of the state on the instance (when given) and the user (when given; same profile).</summary>
        public IXm8State GetXm8State(int? instance, string userCode = null)
        {
            var state = (IXm8State)((IBaseState)_xm8State).ConstructICopy();
            if (instance.HasValue)
                state.SetInstance(instance.Value);
            if (!string.IsNullOrEmpty(userCode) && userCode != ((ICoreState)state).UserCode)
            {
                string reason;
                state.SetUserAndProfile(userCode, ((ICoreState)state).ProfileCode, out reason);
            }
            return state;
        }

        /// <summary>The estimate table of the instance and user.</summary>
        public IEstimate GetEstTable(int instance, string userCode)
        {
            return GetXm8State(instance, userCode).Xm8Tables.Estimate;
        }

        /// <summary>
        /// Finds the project (by its project id) among the user's estimates on the instance and loads it; answers its
        /// profile and the loaded estimate.
        /// </summary>
        public bool TryGetProj(string guid, int instance, string userCode, out string profileCode, out EstData estData)
        {
            var state = GetXm8State(instance, userCode);
            var table = state.Xm8Tables.Estimate;
            var item = table.GetFilteredSelectionItems().FirstOrDefault(selection => selection.ProjectID == guid);
            profileCode = item?.Profile;
            estData = null;
            if (item == null)
                return false;

            estData = new EstData(state);
            string reason;
            return table.SelectDocByProjectTask(item.Profile, guid, estData, true, out reason);
        }
    }
}
