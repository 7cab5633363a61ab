using System;
using System.IO;
using System.Linq;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Shared.IoC;
using Shared.Data;
using Shared.Managers;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Forms;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.ProjectDuplicator
{
    public class DuplicateProjectOperations : IDuplicateProjectOperations
    {
        readonly IXm8State _xm8State;
        readonly IXm8EstimateOperations _xm8EstimateOperations;
        string _previousProfile;
        private string _baseDataPath;

        public DuplicateProjectOperations(IXm8State xm8State, IXm8EstimateOperations xm8EstimateOperations, string baseDataPath)
        {
            _xm8State = xm8State;
            _xm8EstimateOperations = xm8EstimateOperations;
            _baseDataPath = baseDataPath;
        }

        /// <summary>
        /// Requires a changed name, a valid name for the profile, and no existing project with that
        /// profile and code.
        /// </summary>
        public bool IsValidForDuplication(ProjectDuplicatorSettings settings, string newProjectCode, string newProfileCode)
        {
            bool isNameChanged = settings.OriginalEstKey.ProjectName != newProjectCode;
            bool isProjectNameValid = settings.IsProjectNameValid(newProjectCode, newProfileCode);
            bool projectExists = _xm8EstimateOperations.ProjectExists(newProfileCode, newProjectCode);
            return isNameChanged && isProjectNameValid && !projectExists;
        }

        /// <summary>
        /// Returns null if reading or adding the estimate fails. If an exception escapes before
        /// RevertProfile, the profile stays switched.
        /// </summary>
        public string DuplicateProject(ProjectDuplicatorSettings settings, string newProjectCode, string newProfileCode)
        {
            ChangeProfile(newProfileCode);
            var projectGuid = InternalDuplicateProject(settings, newProjectCode, newProfileCode);

            RevertProfile();

            return projectGuid;
        }

        /// <summary>
        /// Order matters: the new GUID must exist before attachments are copied into its folder and
        /// before the queue item is built.
        /// </summary>
        private string InternalDuplicateProject(ProjectDuplicatorSettings settings, string newProjectCode, string newProfileCode)
        {
            var newEstData = new EstData(_xm8State);
            string errorMession;
            if (!_xm8State.Xm8Tables.Estimate.SelectDoc(settings.OriginalEstKey, newEstData.EstimateDoc, true, out errorMession))
                return null;

            var result = DoEstimateDuplication(newEstData, newProfileCode, newProjectCode, settings.OriginalEstKey.ProjectID);
            if (!result)
                return null;

            CopyAttachments(settings.OriginalEstKey.ProjectID, newEstData.EstimateDoc.Info.ProjectGUID);
            HandleQueue(settings, newEstData);


            return newEstData.EstimateDoc.Info.ProjectGUID;
        }

        private bool DoEstimateDuplication(EstData estData, string newProfile, string newProjectCode, string oldProjectGuid)
        {
            IEstimate estTable = _xm8State.Xm8Tables.Estimate;

            // Saved before the document is edited and written back afterwards, so the company code
            // survives ResetExternalLinks.
            string origCompCode = estData.EstimateDoc.XNetInfo.ProfileCompanyCode;
            // Recorded while ProjCode still holds the original code.
            estData.ProjectAuditTrail(AuditType.DUPLICATED, estData.EstimateDoc.Info.ProjCode, "", "", "");
            estData.EstimateDoc.Info.ProjCode = newProjectCode;
            estData.EstimateDoc.Info.ProfileCode = newProfile;
            estData.EstimateDoc.Info.ProjectGUID = Guid.NewGuid().ToString();
#if false // The built ProjInfoDoc holds no attribute naming the project a duplicate was made from (no version holds one).
            estData.EstimateDoc.Info.DuplicateOfProjectWithGUID = oldProjectGuid;
#endif
            estData.EstimateDoc.ResetExternalLinks();
            estData.EstimateDoc.XNetInfo.ProfileCompanyCode = origCompCode;
#if false // The built estimate holds no CCFD (customer copy) data to remove (no version of EstData or ProjInfoDoc holds it).
            estData.RemoveCCFD();
#endif
            estData.EstimateDoc.UnsetArchiveForAllAttachments();
            EstData.AssignNewFormsIdsAndAlterAssociatedFilterIds(estData);
            var stateManager = new ProjectDuplicationStateManager();
            // Links the new GUID to the source GUID before the add.
            stateManager.SetGuidBeingUsedToDuplicateProject(estData.EstimateDoc.Info.ProjectGUID, oldProjectGuid);
            return estTable.Add(estData.Xm8State, estData.EstimateDoc);
        }

        private string FullEstimatePath(string projectGuid)
        {
            return System.IO.Path.Combine(_baseDataPath,projectGuid);
        }

        private void CopyAttachments(string originalProjectGuid, string newProjectGuid)
        {
            CopyDirectory(FullEstimatePath(originalProjectGuid), FullEstimatePath(newProjectGuid));
        }

        /// <summary>
        /// Mirrors the folder tree, then copies the files. A missing source is a no-op. Replace
        /// swaps every occurrence of the source path, and File.Copy throws if a destination file
        /// already exists.
        /// </summary>
        void CopyDirectory(string sourcePath, string destinationPath)
        {           
            if (Directory.Exists(sourcePath))
            {
                //create all the directories     
                foreach (var folderPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(folderPath.Replace(sourcePath, destinationPath));
                }

                //copy all the files
                foreach (var filePath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
                {
                    File.Copy(filePath, filePath.Replace(sourcePath, destinationPath));
                }
            }
        }

        private void HandleQueue(ProjectDuplicatorSettings settings, EstData newEstData)
        {

            var queueTaskBuilder =IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            // The built queue (181's) keys its items by the project GUID.
            queueTaskBuilder.ProjectGUID = newEstData.EstimateDoc.Info.ProjectGUID;
            var queueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            // Attachment tasks still queued for the original project are carried over to the new
            // one.
            var item = queueManager.QueuedItemsSnapshot.FirstOrDefault(x => x.Identifier == settings.OriginalEstKey.ProjectID);
            
            if (item != null)
            {
                var tasks = item.Tasks.OfType<IEstimateQueueTaskAttachmentData>();
                var appID = FactoryManager.PreferenceFactory.Create().ApplicationIdentifier;
                foreach (var attachmentTask in tasks)
                {
                    // The built queue's plain attachment uploads are the photos and voice notes.
                    if (attachmentTask.AttachmentType == AttachmentTypeEnum.Image || attachmentTask.AttachmentType == AttachmentTypeEnum.Sound)
                    {
                        queueTaskBuilder.AddAttachmentTask(attachmentTask.AttachmentGUID, attachmentTask.AttachmentType, false);
                    }
                    else if (attachmentTask.AttachmentType == AttachmentTypeEnum.Video)
                    {
                        // Videos receive a fresh storage name with the same extension, so the copy
                        // does not share the original's file.
                        var videoDox = newEstData.EstimateDoc.Videos.Items.FirstOrDefault(doc => doc.S3FileName == attachmentTask.AttachmentGUID);
                        if (videoDox != null)
                        {
                            videoDox.OriginalProjectID = newEstData.EstimateDoc.Info.ProjectGUID;
                            videoDox.OriginalApplicationID = appID;
                            videoDox.S3FileName = System.IO.Path.ChangeExtension(Guid.NewGuid().ToString(),System.IO.Path.GetExtension(videoDox.S3FileName));
                            queueTaskBuilder.AddAttachmentAWSQueueTask(videoDox.S3FileName, attachmentTask.AttachmentType, false);
                        }
                    
                    }
                }
            }

            // Saved before enqueueing, so the renamed video entries are persisted when the sync
            // runs.
            _xm8EstimateOperations.SaveEstimate(newEstData);
            // The built queue uploads the new project with its save task.
            queueTaskBuilder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, false);
            queueManager.Enqueue(queueTaskBuilder.Build());
        }

        private void ChangeProfile(string profile)
        {
            // This stores the new profile, not the current one, so RevertProfile switches to the
            // same profile again.
            _previousProfile = profile;
            string errorMessage;
            var success = _xm8State.ChangeProfile(profile, out errorMessage);
            if (!success)
                throw new Exception("Profile was not changed");
        }

        private void RevertProfile()
        {
            var profile = _previousProfile;
            string errorMessage;
            var success = _xm8State.ChangeProfile(profile, out errorMessage);
            if (!success)
                throw new Exception("Profile was not changed");
        }
    }
}
