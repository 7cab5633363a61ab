using System;
using System.Linq;
using Shared.Project.Sync;
using Shared.Networking.Api;
using Shared.Models;
using Shared.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.XactNet;
using Core.Sys.XactDocs;
using Core.Sys.NoRes;
using Ixrerio.Data.ProjDoc;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Busi;

namespace Ixrerio.MP.ControlCenter.Model
{
    public class LocalProjectsModel : ProjectsModel
    {
        public LocalProjectListModel ProjectsOnCloud => ListModel as LocalProjectListModel;
        public ControlCenterMenu CCMenu { get;}

        public LocalProjectsModel ([NotNull] IXm8State xm8State, ControlCenterMenu ccMenu) : base(xm8State)
        {
            ListModel = new LocalProjectListModel(xm8State);
            CCMenu = ccMenu;
        }

        public void HandleProjectUpdatedWithNewCodeMessage(ProjectUpdatedWithNewCodeMessage message)
        {
            // The incoming estimate is loaded against the state for the message's instance and
            // user, not this model's own state.
            EstData newEstData = new EstData(StateInstanceHelper.GetXm8State(message.InstanceId, message.UserCode));
            newEstData.EstimateDoc.Load(message.NewEstimateData, null);
            // If an estimate with the new project code already exists locally, it is first
            // duplicated under a free name so the update does not overwrite it.
            var originalEstimateSelectionItem = newEstData.Xm8State.Xm8Tables.Estimate.GetSelectionItems(null, newEstData.EstimateDoc.Info.ProjCode)?
                .FirstOrDefault(item => item.Name == newEstData.EstimateDoc.Info.ProjCode);
            if (originalEstimateSelectionItem != null)
            {
                var originalProfile = originalEstimateSelectionItem.Profile;
                var originalProjectCode = newEstData.EstimateDoc.Info.ProjCode;
                // Returns false when no free estimate name can be found; the duplication is then
                // skipped, but the update below still runs.
                if (EstData.FindEstName(originalProfile, originalProjectCode, newEstData.Xm8State, false, out var newEstimateCode, out _))
                {
                    EstData.DuplicateEstimate(newEstData.Xm8State, originalProfile, originalProjectCode, originalEstimateSelectionItem.Profile,
                    newEstimateCode, out var uniqueDestinationProjectCode);
                }
            }
            var model = new SaveAsNewModel()
            {
                // The model built here names the original estimate by its key; it is deleted by its code.
                DeleteEstimateHandler = estKey => this.Xm8State.Xm8Tables.Estimate.Delete(message.OriginalProfileCode, message.OriginalProjectCode)
            };
            model.UpdateNewProject(new EstimateKeyPlus(message.InstanceId ?? this.Xm8State.Instance, message.OriginalProfileCode, message.OriginalProjectCode, newEstData.EstimateDoc.Info.ProjectGUID), message.NewEstimateData, message.InstanceId);
        }
        public void HandleProjectUpdatedWithNewGuidMessage(ProjectUpdatedWithNewGuidMessage message)
        {
            EstData newEstData = new EstData(this.Xm8State);
            newEstData.EstimateDoc.Load(message.NewEstimateData, null);
            var model = new SaveAsNewModel()
            {
                // The model built here names the original estimate by its key; it is deleted by its code.
                DeleteEstimateHandler = estKey => this.Xm8State.Xm8Tables.Estimate.Delete(message.OriginalProfileCode, message.OriginalProjectCode)
            };
            model.UpdateNewProject(new EstimateKeyPlus(message.InstanceId ?? this.Xm8State.Instance, message.OriginalProfileCode, message.OriginalProjectCode, message.OriginalProjectGuid), message.NewEstimateData, message.InstanceId);
            //After successfully calling save as new and saving the project in Ixrerio, copy the XSS cache to the new directory.
            CopyXssCacheForProjectUpdatedWithNewGuid(newEstData, message.OriginalProjectGuid, message.OriginalProfileCode, newEstData.EstimateDoc.Info.ProjectGUID, newEstData.EstimateDoc.Info.ProfileCode);
        }

        private void CopyXssCacheForProjectUpdatedWithNewGuid(EstData newEstData, string oldProjectGuid, string oldProjectProfileCode, string newProjectGuid, string newProjectProfileCode)
        {
            // No version of Paths finds a project's XSS cache folder by its GUID (TryGetXssFolderPath): the cache here is
            // kept by XssCacheBase, so there is no per-project folder to carry over.
#if false
            // With no cache folder for the old GUID, there is nothing to carry over.
            if (!Paths.TryGetXssFolderPath(oldProjectGuid, oldProjectProfileCode, out string oldXssCachePath))
            {
                return;
            }
            // The result is ignored; the empty-path check below covers a failed lookup.
            _ = Paths.TryGetXssFolderPath(newProjectGuid, newProjectProfileCode, out string newXssCachePath);
            if (!string.IsNullOrEmpty(oldXssCachePath) && !string.IsNullOrEmpty(newXssCachePath))
            {
                string currentFilePath = string.Empty;
                string destinationFilePath = string.Empty;
                bool wasFileCopyAttempted = false;
                try
                {
                    System.IO.Directory.CreateDirectory(newXssCachePath);
                    // Includes subfolders; swapping the root prefix keeps each file's relative
                    // path under the new cache.
                    foreach (string filePath in System.IO.Directory.GetFiles(oldXssCachePath, "*.*", System.IO.SearchOption.AllDirectories))
                    {
                        currentFilePath = filePath;
                        destinationFilePath = filePath.Replace(oldXssCachePath, newXssCachePath);
                        // File.Copy does not create folders, so the destination subfolder is
                        // created first.
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationFilePath));
                        System.IO.File.Copy(filePath, destinationFilePath);
                        wasFileCopyAttempted = true;
                    }
                    if (wasFileCopyAttempted)
                    {
                        // The cache is only opened and closed again when at least one file was
                        // copied.
                        newEstData.InitXSSCache(out Boolean usedProjectLevelResources, true, true);
                        newEstData.CloseXSSCache();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged as warnings only, and the project update is not rolled
                    // back.
                    Log.WriteLog($"Failed to copy XSS files from:{currentFilePath} to:{destinationFilePath} Exception: {ex.Message}", LogLevel.Warning);
                }
            }
#endif
        }
    }
}
