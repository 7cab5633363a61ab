/*
 * Replaces a local project with a new server-side copy. SaveAsNewAsync finds the project by guid,
 * instance and user code through the helper. It asks SaveAsNewModel to save that project as new,
 * loads the returned data into a fresh EstData and removes the old local record. It returns null
 * if the lookup finds nothing, the response carries no project data or loading fails.
 */
using Shared.Data;
using Shared.Interfaces;
using Shared.Models;
using System;
using System.Threading.Tasks;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
namespace Ixrerio.MP.Proj.Model
{
    public class OwnershipChangedModel
    {
        private IXm8State _xm8State;
        private Xm8StateInstanceHelper _helper;

        public OwnershipChangedModel(IXm8State xm8State)
        {
            _helper = new Xm8StateInstanceHelper(xm8State, true);
            _xm8State = xm8State;
        }

        public async Task<EstData> SaveAsNewAsync(int instance, string userCode, string guid)
        {
            //Get project estimateList which includes the instance, user code, and guid
            if (!_helper.TryGetProj(guid, instance, userCode, out string profileCode, out var map))
                return null;

            SaveAsNewModel saveAsNew = new SaveAsNewModel();
            // The key takes its profile and project codes from the found document, while
            // profileCode from the lookup is used only for the delete.
            ProjectResponse response = await saveAsNew.SaveAsNewProject(new EstimateKeyPlus(instance, map.EstimateDoc.Info.ProfileCode, map.EstimateDoc.Info.ProjCode, guid));

            // Built on the global state, not on _xm8State.
            EstData map2 = new EstData(GlobalXm8StateWrapper.Xm8State);

            if (response.ProjectEstData != null && map2.EstimateDoc.Load(response.ProjectEstData, true))
            {
                // The local copy is deleted only once the server's new copy has loaded, so a
                // failed save keeps it.
                var estTable = _helper.GetEstTable(instance, userCode);
                estTable?.DeleteByProjectTask(profileCode, guid);
                return map2;
            }

            return null;
        }
    }
}
