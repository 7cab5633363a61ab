/*
 * Collects sync queue tasks for one project and packages them into a single queue item. Callers
 * set ProjectGUID, call the Add methods in the order the work should run, then call Build. Build
 * stamps the item with the current instance and user from Xm8Operations.Xm8State and resets the
 * builder for the next project. Save, check-in and complete requests first queue
 * upload-verification tasks, which are deduplicated by task type; a save also queues missing image
 * and video checks ahead of them. Network clients are resolved through NetworkApi when each task
 * is created, and cache folders come from the preference factory's data directory.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Core.Data;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.S3;
using Shared.SyncQueue.Estimate.QueueTasks;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.Managers;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateQueueTaskBuilder : IEstimateQueueTaskBuilder
    {
        private const int DefaultUnsetInstance = -1;
        private const string VerifiedVideoCacheFileName = "VerifiedVideoCache";
        private const string VerifiedImageCacheFileName = "VerifiedImageCache";

        public IFileSystem FileSystem { get; private set; }

        public IXm8EstimateOperations Xm8Operations { get; set; }

        public string ProjectGUID { get; set; }


        /// <summary>
        /// Read once in the constructor from preferences and passed only to AWS attachment tasks as
        /// ApplicationID.
        /// </summary>
        private readonly string _applicationIdentifier = string.Empty;
        /// <summary>
        /// Pending tasks in insertion order. Build replaces this list rather than clearing it, so
        /// the list handed to the built item is not touched by later adds.
        /// </summary>
        private List<IEstimateQueueTask> _tasks;

        public EstimateQueueTaskBuilder(IFileSystem fileSystem, IXm8EstimateOperations xm8Operations)
        {
            FileSystem = fileSystem;
            Xm8Operations = xm8Operations;

            var preferences = FactoryManager.PreferenceFactory.Create();
            _applicationIdentifier = preferences.ApplicationIdentifier;

            // Starts empty, so every Add method except AddExistingTask throws until a caller sets
            // ProjectGUID.
            ProjectGUID = string.Empty;
            _tasks = new List<IEstimateQueueTask>();
        }

        /// <summary>
        /// Adopts a task created elsewhere and overwrites its ProjectGUID with the builder's
        /// current value. There is no empty-GUID check here, so adding before ProjectGUID is set
        /// stamps the task with an empty string.
        /// </summary>
        public void AddExistingTask(IEstimateQueueTask task)
        {
            task.ProjectGUID = ProjectGUID;

            _tasks.Add(task);
        }

        /// <summary>
        /// Appends prerequisite tasks before the requested one so they run first. For example,
        /// SaveProjectQueueTask on an empty builder yields MissingImageCheck, MissingVideoCheck,
        /// VerifyImageUpload, VerifyVideoUpload and then SaveProject. A following CheckInQueueTask
        /// then adds only CheckIn, because both verify tasks already exist.
        /// </summary>
        public void AddTask(EstimateQueueTaskType type, bool bypassWifiOnly = false)
        {
            if (Xm8Operations == null)
                throw new MissingFieldException("Xm8Operations is missing from EstimateQueueTaskFactory. Please add a Xm8Operations field.");

            if (string.IsNullOrEmpty(ProjectGUID))
                throw new MissingFieldException("Must fill out all parameters before trying to add a task");

            IEstimateQueueTask task;

            switch (type)
            {
                case EstimateQueueTaskType.SaveProjectQueueTask:
                    AddMissingImageCheckTask();
                    AddMissingVideoCheckTask();
                    AddVerifyImagesTask();
                    AddVerifyVideosTask();
                    var projectBridge = NetworkApi.Resolve<IProjectApi>();
                    task = new SaveProjectQueueTask(Xm8Operations, projectBridge);
                    break;
                case EstimateQueueTaskType.CheckInQueueTask:
                    AddVerifyImagesTask();
                    AddVerifyVideosTask();
                    var checkInBridge = NetworkApi.Resolve<IProjectApi>();
                    task = new CheckInQueueTask(Xm8Operations, checkInBridge);
                    break;
                // Both enum values share one task class, and the requested type is written onto
                // the task afterwards so the task can tell the two apart.
                case EstimateQueueTaskType.CompleteProjectQueueTask:
                case EstimateQueueTaskType.CompleteProjectCreateFieldAssignmentTask:
                    AddVerifyImagesTask();
                    AddVerifyVideosTask();
                    var completeBridge = NetworkApi.Resolve<IProjectApi>();

                    task = new CompleteProjectQueueTask(Xm8Operations, completeBridge);

                    (task as CompleteProjectQueueTask).Type = type;
                    break;
                case EstimateQueueTaskType.SyncProjectQueueTask:
                    var syncBridge = NetworkApi.Resolve<ISyncApi>();
                    task = new SyncProjectQueueTask(Xm8Operations, syncBridge);
                    break;
                // Attachment types need an attachment GUID and type, so they are rejected here and
                // must go through the dedicated methods.
                case EstimateQueueTaskType.AddAttachmentQueueTask:
                    throw new ArgumentException("Call AddAttachmentTask not AddTask to create EstimateQueueTaskType.AddAttachmentQueueTask");
                case EstimateQueueTaskType.AddAttachmentAWSQueueTask:
                    throw new ArgumentException("Call AddAttachmentAWSQueueTask not AddTask to create EstimateQueueTaskType.AddAttachmentAWSQueueTask");
                default:
                    throw new ArgumentException("QueueTaskType is not in EstimateQueueTaskFactory: " + type);
            }

            // Applied after the switch, so these settings cover every case that does not throw.
            task.BypassWifiOnly = bypassWifiOnly;
            task.ProjectGUID = ProjectGUID;

            _tasks.Add(task);
        }

        /// <summary>
        /// Checks only FileSystem and ProjectGUID. Instance and user details are read from
        /// Xm8Operations.Xm8State at this moment, not at Build.
        /// </summary>
        public void AddAttachmentTask(string attachmentGuid, AttachmentTypeEnum attachmentType, bool bypassWifiOnly = false)
        {
            if (FileSystem == null)
                throw new MissingFieldException("FileSystem is missing from EstimateQueueTaskFactory. Please add a FileSystem field.");

            if (string.IsNullOrEmpty(ProjectGUID))
                throw new MissingFieldException("Must fill out all parameters before trying to add a task");

            //A lot of people may be getting the builder interface from a service
            var networkingBridge = NetworkApi.Resolve<IAttachmentApi>();

            var task = new AddAttachmentQueueTask(Xm8Operations, FileSystem, networkingBridge)
            {
                ProjectGUID = ProjectGUID,
                AttachmentGUID = attachmentGuid,
                AttachmentType = attachmentType,
                InstanceId = Xm8Operations.Xm8State.Instance,
                UserCode = Xm8Operations.Xm8State.UserCode,
                UserXid = Xm8Operations.Xm8State.UserXid,
                BypassWifiOnly = bypassWifiOnly
            };

            _tasks.Add(task);
        }

        /// <summary>
        /// Takes the same inputs as AddAttachmentTask but is handed the S3 client instead of the
        /// attachment API. It also carries the application identifier read in the constructor.
        /// </summary>
        public void AddAttachmentAWSQueueTask(string attachmentGuid, AttachmentTypeEnum attachmentType, bool bypassWifiOnly = false)
        {
            if (FileSystem == null)
                throw new MissingFieldException("FileSystem is missing from EstimateQueueTaskFactory. Please add a FileSystem field.");

            if (string.IsNullOrEmpty(ProjectGUID))
                throw new MissingFieldException("Must fill out all parameters before trying to add a task");

            //A lot of people may be getting the builder interface from a service
            var s3Client = NetworkApi.ResolveS3Client();

            var task = new AddAttachmentAWSQueueTask(FileSystem, s3Client)
            {
                ProjectGUID = ProjectGUID,
                AttachmentGUID = attachmentGuid,
                AttachmentType = attachmentType,
                InstanceId = Xm8Operations.Xm8State.Instance,
                UserCode = Xm8Operations.Xm8State.UserCode,
                UserXid = Xm8Operations.Xm8State.UserXid,
                ApplicationID = _applicationIdentifier,
                BypassWifiOnly = bypassWifiOnly,

                };

            _tasks.Add(task);
        }

        /// <summary>
        /// Differs from AddTask with CheckInQueueTask by setting RetainProjectStatus. The
        /// verification tasks are queued first so they come before the check-in in the list.
        /// </summary>
        public void AddCheckinTask(bool retainProjectStatus, bool bypassWifiOnly = false)
        {
            AddVerifyImagesTask();
            AddVerifyVideosTask();

            if (Xm8Operations == null)
                throw new MissingFieldException("Xm8Operations is missing from EstimateQueueTaskFactory. Please add a Xm8Operations field.");

            if (string.IsNullOrEmpty(ProjectGUID))
                throw new MissingFieldException("Must fill out all parameters before trying to add a task");

            //A lot of people may be getting the builder interface from a service
            var networkingBridge = NetworkApi.Resolve<IProjectApi>();

            var task = new CheckInQueueTask(Xm8Operations, networkingBridge) { RetainProjectStatus = retainProjectStatus, ProjectGUID = ProjectGUID, BypassWifiOnly = bypassWifiOnly };

            _tasks.Add(task);
        }

        /// <summary>
        /// Packages the pending tasks with the current instance, user code and user XID, then
        /// resets the builder for reuse. Calling Build with no tasks still returns an item, holding
        /// an empty task list.
        /// </summary>
        public IEstimateQueueItem Build()
        {
            var item = new EstimateQueueItem(ProjectGUID)
            {
                InstanceId = Xm8Operations.Xm8State.Instance,
                UserCode = Xm8Operations.Xm8State.UserCode,
                UserXid = Xm8Operations.Xm8State.UserXid,
                Tasks = _tasks
            };

            // After this reset, the caller must set ProjectGUID again before any further AddTask
            // or attachment calls.
            ProjectGUID = string.Empty;
            _tasks = new List<IEstimateQueueTask>();

            return item;
        }

        /// <summary>
        /// Not deduplicated: each SaveProject request adds another missing-image check.
        /// </summary>
        private void AddMissingImageCheckTask()
        {
            var preferences = FactoryManager.PreferenceFactory.Create();

            var task = new MissingImageCheckQueueTask(Xm8Operations, FileSystem)
            {

                ProjectGUID = ProjectGUID,
                InstanceId = Xm8Operations.Xm8State.Instance,
                UserCode = Xm8Operations.Xm8State.UserCode,
                UserXid = Xm8Operations.Xm8State.UserXid
            };

            _tasks.Add(task);
        }

        private void AddVerifyImagesTask()
        {
            // All returns true for an empty list, so the first call always adds the task. Later
            // calls add nothing while any pending task reports the verify-image type.
            if (_tasks.All(x => x.Type != EstimateQueueTaskType.VerifyImageUploadQueueTask))
            {
                var preferences = FactoryManager.PreferenceFactory.Create();

                // The cache sits in a per-project folder: for example, DataDir "/data" and GUID
                // "abc" give the folder "/data/abc", which holds the VerifiedImageCache file.
                var verifiedCachedFileService = new VerifiedFileCache<string>(FileSystem, FileSystem.Path.Combine(preferences.DataDir, ProjectGUID), VerifiedImageCacheFileName);

                var task = new VerifyImageUploadQueueTask(Xm8Operations, FileSystem, verifiedCachedFileService)
                {
                    ProjectGUID = ProjectGUID,
                    InstanceId = Xm8Operations.Xm8State.Instance,
                    UserCode = Xm8Operations.Xm8State.UserCode,
                    UserXid = Xm8Operations.Xm8State.UserXid
                };

                _tasks.Add(task);
            }
        }

        /// <summary>
        /// Like the image check, this is added once per SaveProject request with no duplicate test.
        /// </summary>
        private void AddMissingVideoCheckTask()
        {
            var preferences = FactoryManager.PreferenceFactory.Create();

            var task = new MissingVideoCheckQueueTask(Xm8Operations, FileSystem)
            {

                ProjectGUID = ProjectGUID,
                InstanceId = Xm8Operations.Xm8State.Instance,
                UserCode = Xm8Operations.Xm8State.UserCode,
                UserXid = Xm8Operations.Xm8State.UserXid
            };

            _tasks.Add(task);
        }

        private void AddVerifyVideosTask()
        {
            // Same dedupe rule as for images, keyed on the verify-video type.
            if (_tasks.All(x => x.Type != EstimateQueueTaskType.VerifyVideoUploadQueueTask))
            {
                var preferences = FactoryManager.PreferenceFactory.Create();
                // Video verification is handed an S3 client, and its cache holds S3AttachmentKey
                // entries rather than strings.
                var awsClient = NetworkApi.ResolveS3Client();

                // Shares the per-project folder with the image cache but uses the separate
                // VerifiedVideoCache file name, so the two caches do not overwrite each other.
                var verifiedCachedFileService = new VerifiedFileCache<S3AttachmentKey>(FileSystem, FileSystem.Path.Combine(preferences.DataDir, ProjectGUID), VerifiedVideoCacheFileName);

                var task = new VerifyVideoUploadQueueTask(Xm8Operations, FileSystem, awsClient, verifiedCachedFileService)
                {
                    ProjectGUID = ProjectGUID,
                    InstanceId = Xm8Operations.Xm8State.Instance,
                    UserCode = Xm8Operations.Xm8State.UserCode,
                    UserXid = Xm8Operations.Xm8State.UserXid
                };

                _tasks.Add(task);
            }
        }
    }
}
