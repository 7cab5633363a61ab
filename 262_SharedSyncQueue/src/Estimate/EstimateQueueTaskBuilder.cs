/*
 * Collects sync queue tasks for one estimate key and packages them into a single queue item. A
 * caller sets EstKey (and Xm8Operations when needed), then calls the Add methods. Most of them go
 * through BuildTask, which checks its inputs, resolves network clients and creates the concrete
 * task. For save, check-in and document types, BuildTask also appends image and video check or
 * verify tasks to the shared list ahead of the task being requested. Build hands the accumulated
 * list to a new EstimateQueueItem and then resets EstKey and the list, so EstKey must be set again
 * before the next batch.
 */
using System.Linq;
using Shared.Networking.Api;
using Shared.Networking.Request;
using Shared.Networking.S3;
using Shared.Project.Checkout;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Core.Data;
using Shared.SyncQueue.Estimate.QueueTasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using Shared.IoC;
using Shared.Interfaces;
using Shared.Managers;
using Shared.SyncQueue.Estimate.QueueTasks.Payloads;
using TinyMessenger;
using VALDANOR.Forms.Busi.FormActions;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateQueueTaskBuilder : IEstimateQueueTaskBuilder
    {
        private const int DefaultUnsetInstance = -1;
        /// <summary>
        /// The file names under which the video and image verify caches are stored, inside the
        /// project's folder under the preferences data directory.
        /// </summary>
        private const string VerifiedVideoCacheFileName = "VerifiedVideoCache";
        private const string VerifiedImageCacheFileName = "VerifiedImageCache";

        private readonly IPreferences _preferences;
        /// <summary>
        /// Replaced in the constructor by the preferences value; only AWS attachment tasks receive
        /// it, as ApplicationID.
        /// </summary>
        private readonly string _applicationIdentifier = string.Empty;

        /// <summary>
        /// Pending tasks for the current batch, in the order they will sit in the queue item. Build
        /// replaces this field with a new list instead of clearing it, because the old instance has
        /// just been handed to the queue item.
        /// </summary>
        private List<IEstimateQueueTask> _tasks;

        public IFileSystem FileSystem { get; private set; }
        public IXm8EstimateOperations Xm8Operations { get; set; }
        /// <summary>
        /// Must hold a key that is not null or empty before any BuildTask-based Add call, or
        /// EnsureCommonPropertiesNotNull throws. Build sets it back to null after each batch.
        /// </summary>
        public EstimateKeyPlus EstKey { get; set; }

        public EstimateQueueTaskBuilder(IFileSystem fileSystem, IXm8EstimateOperations xm8Operations)
        {
            FileSystem = fileSystem;
            Xm8Operations = xm8Operations;

            // Preferences are read once here for the application identifier and the ECS checkout
            // model; the verify helpers create their own instances.
            _preferences = FactoryManager.PreferenceFactory.Create();
            _applicationIdentifier = _preferences.ApplicationIdentifier;

            EstKey = null;
            _tasks = new List<IEstimateQueueTask>();
        }

        /// <summary>
        /// Skips BuildTask entirely, so nothing is checked, no helper tasks are added and
        /// BypassWifiOnly is left as it is. The task's EstKey is overwritten with the builder's
        /// current key, which may still be null.
        /// </summary>
        public void AddExistingTask(IEstimateQueueTask task)
        {
            task.EstKey = EstKey;

            _tasks.Add(task);
        }

        /// <summary>
        /// Add a task to the queue.
        /// </summary>
        /// <param name="type">The type of task to add.</param>
        /// <param name="bypassWifiOnly">By pass an needed wifi only flag for the task.</param>
        public void AddTask(EstimateQueueTaskType type, bool bypassWifiOnly = false)
        {
            // The task is built before the type check, so an attachment type is rejected only
            // after construction. BuildTask appends no helper tasks for those types, so nothing is
            // left behind in the list.
            var task = BuildTask(type, bypassWifiOnly);

            switch (task.Type)
            {
                case EstimateQueueTaskType.AddAttachment:
                    throw new ArgumentException("Call AddAttachmentTask not AddTask to create " + EstimateQueueTaskType.AddAttachment);
                case EstimateQueueTaskType.AddAttachmentAWS:
                    throw new ArgumentException("Call AddAttachmentAWSQueueTask not AddTask to create " + EstimateQueueTaskType.AddAttachmentAWS);
                default:
                    _tasks.Add(task);
                    break;
            }
        }

        /// <summary>
        /// Fills a typed payload. The built task must implement IPayloadContainer for exactly this
        /// PayloadType, otherwise an ArgumentException is thrown. Helper tasks that BuildTask
        /// already appended for that type stay in the list.
        /// </summary>
        public void AddTask<PayloadType>(EstimateQueueTaskType type, PayloadType payload, bool bypassWifiOnly = false)
        {
            IEstimateQueueTask task = BuildTask(type, bypassWifiOnly);

            var payloadContainer = task as IPayloadContainer<PayloadType>;
            if (payloadContainer == null)
            {
                throw new ArgumentException(string.Format("Task type '{0}' isn't a payload container or contains a payload type differing from '{1}'.", type, typeof(PayloadType)));
            }

            payloadContainer.Payload = payload;
            _tasks.Add(task);
        }

        /// <summary>
        /// A null or empty serializedPayload is accepted for task types that cannot deserialize and
        /// is simply ignored. A non-empty payload for such a type throws, after any helper tasks
        /// were already appended.
        /// </summary>
        public void AddTask(EstimateQueueTaskType type, string serializedPayload, bool bypassWifiOnly = false)
        {
            IEstimateQueueTask task = BuildTask(type, bypassWifiOnly);

            var taskWithPayload = task as IPayloadSerializer;
            if (taskWithPayload != null)
            {
                taskWithPayload.DeserializePayload(serializedPayload);
            }
            else if (!string.IsNullOrEmpty(serializedPayload))
            {
                throw new ArgumentException(string.Format("Task type '{0}' can't deserialize payloads.", type));
            }

            _tasks.Add(task);
        }

        /// <summary>
        /// Add a specific attachment to the queue to be uploaded.
        /// </summary>
        /// <param name="attachmentGuid">The GUID of the attachment to be uploaded.</param>
        /// <param name="attachmentType">The type of attachment being uploaded.</param>
        /// <param name="bypassWifiOnly">By pass an needed wifi only flag for the task.</param>
        public void AddAttachmentTask(string attachmentGuid, AttachmentTypeEnum attachmentType, bool bypassWifiOnly = false)
        {
            // The cast holds because BuildTask creates an AddAttachmentQueueTask for this type.
            // Instance, user code and user XID are copied from the current Xm8State when the task
            // is enqueued, not when it runs.
            var task = (AddAttachmentQueueTask)BuildTask(EstimateQueueTaskType.AddAttachment, bypassWifiOnly);

            task.AttachmentGUID = attachmentGuid;
            task.AttachmentType = attachmentType;
            task.InstanceId = this.Xm8Operations.Xm8State.Instance;
            task.UserCode = this.Xm8Operations.Xm8State.UserCode;
            task.UserXid = this.Xm8Operations.Xm8State.UserXid;

            _tasks.Add(task);
        }

        /// <summary>
        /// Add a specific attachment to the queue to be uploaded.
        /// </summary>
        /// <param name="attachmentGuid">The GUID of the attachment to be uploaded.</param>
        /// <param name="attachmentType">The type of attachment being uploaded.</param>
        /// <param name="bypassWifiOnly">By pass an needed wifi only flag for the task.</param>
        public void AddAttachmentAWSQueueTask(string attachmentGuid, AttachmentTypeEnum attachmentType, bool bypassWifiOnly = false)
        {
            var task = (AddAttachmentAWSQueueTask)BuildTask(EstimateQueueTaskType.AddAttachmentAWS, bypassWifiOnly);

            task.AttachmentGUID = attachmentGuid;
            task.AttachmentType = attachmentType;
            // Unlike AddAttachmentTask, the AWS variant also carries the application identifier
            // read from preferences in the constructor.
            task.ApplicationID = _applicationIdentifier;
            task.InstanceId = this.Xm8Operations.Xm8State.Instance;
            task.UserCode = this.Xm8Operations.Xm8State.UserCode;
            task.UserXid = this.Xm8Operations.Xm8State.UserXid;

            _tasks.Add(task);
        }

        /// <summary>
        /// Add a check-in action to the queue.
        /// </summary>
        /// <param name="retainProjectStatus">Should the project status be kept or clear after check-in?</param>
        /// <param name="bypassWifiOnly">By pass an needed wifi only flag for the task.</param>
        public void AddCheckinTask(bool retainProjectStatus, bool bypassWifiOnly = false)
        {
            // BuildTask has already appended the verify-images and verify-videos tasks ahead of
            // this one, unless tasks of those types are already in the list.
            var task = (CheckInQueueTask)BuildTask(EstimateQueueTaskType.CheckIn, bypassWifiOnly);
            task.RetainProjectStatus = retainProjectStatus;
            _tasks.Add(task);
        }

        /// <summary>
        /// Add a form action to the queue.
        /// </summary>
        /// <param name="formAction">The form action to be performed.</param>
        /// <param name="bypassWifiOnly">By pass an needed wifi only flag for the task.</param>
        public void AddFormActionTask(APIFormAction formAction, bool bypassWifiOnly = false)
        {
            var task = (FormActionQueueTask)BuildTask(EstimateQueueTaskType.FormAction, bypassWifiOnly);

            // Runs before the payload is created so that the payload carries the file contents,
            // when there are any to load.
            LoadFileBytesIfNecessary(formAction);

            task.Payload = new FormActionQueueTaskPayload(formAction);
            // The form action's ActionId, as a string, serves as the task's attachment identifier.
            task.AttachmentGUID = formAction.ActionId.ToString();

            _tasks.Add(task);
        }

        public void AddFormActionTask(string attachmentGuid, EstimateQueueTaskType type, string serializedPayload, bool bypassWifiOnly = false)
        {            
            // Takes a type argument but casts the result to FormActionQueueTask. Only FormAction
            // is shown producing that class, so other types can fail the cast after BuildTask has
            // appended helper tasks.
            var task = (FormActionQueueTask)BuildTask(type, bypassWifiOnly);

            task.AttachmentGUID = attachmentGuid;

            var taskWithPayload = task as IPayloadSerializer;
            if (taskWithPayload != null)
            {
                taskWithPayload.DeserializePayload(serializedPayload);
            }
            else if (!string.IsNullOrEmpty(serializedPayload))
            {
                throw new ArgumentException(string.Format("Task type '{0}' can't deserialize payloads.", type));
            }

            _tasks.Add(task);
        }

        /// <summary>
        /// Reads the bytes only for an attachment form action with no AlternateStorageId whose file
        /// exists. In every other case Attachment is left untouched. It reads through
        /// System.IO.File, not through the injected IFileSystem.
        /// </summary>
        private void LoadFileBytesIfNecessary(APIFormAction formAction)
        {
            AddAttachmentAPIFormAction attachmentFormAction = formAction as AddAttachmentAPIFormAction;
            if (attachmentFormAction != null && string.IsNullOrEmpty(attachmentFormAction.AlternateStorageId) && File.Exists(attachmentFormAction.FullFilename))
            {
                attachmentFormAction.Attachment = File.ReadAllBytes(attachmentFormAction.FullFilename);
            }
        }

        /// <summary>
        /// Creates the queue item for the current key, stamps it with the user code and XID from
        /// Xm8State at build time, and passes on all pending tasks. An empty batch still produces
        /// an item, with an empty list.
        /// </summary>
        public IEstimateQueueItem Build()
        {
            var queueItem = new EstimateQueueItem(EstKey);
            queueItem.UserCode = this.Xm8Operations.Xm8State.UserCode;
            queueItem.UserXid = this.Xm8Operations.Xm8State.UserXid;
            // Tasks and RemainingTasks are assigned the same list instance.
            queueItem.Tasks = _tasks;
            queueItem.RemainingTasks = _tasks;

            // The reset starts a fresh batch. A later Add call without a new EstKey then fails the
            // EstKey check.
            EstKey = null;
            _tasks = new List<IEstimateQueueTask>();

            return queueItem;
        }

        /// <summary>
        /// Central factory for the task types it handles. For some types it appends helper tasks
        /// straight into _tasks before returning the requested task, which the caller appends
        /// afterwards. For example, FullSaveProject on an empty builder leaves four helper tasks in
        /// the list, and the caller's append of the save task makes five.
        /// </summary>
        private IEstimateQueueTask BuildTask(EstimateQueueTaskType type, bool bypassWifiOnly)
        {
            //task specific bld requirements
            EnsureCommonPropertiesNotNull();

            IEstimateQueueTask buildTask;
            switch (type)
            {
                case EstimateQueueTaskType.FullSaveProject:
                    AddMissingImageCheckTask();
                    AddMissingVideoCheckTask();
                    AddVerifyImagesTask();
                    AddVerifyVideosTask();
                    var fullProjectClient = NetworkApi.Resolve<IProjectApi>();
                    buildTask = new SaveProjectQueueTask(Xm8Operations, fullProjectClient);
                    break;
                case EstimateQueueTaskType.CheckIn:
                    AddVerifyImagesTask();
                    AddVerifyVideosTask();
                    var checkinClient = NetworkApi.Resolve<IProjectApi>();
                    buildTask = new CheckInQueueTask(Xm8Operations, checkinClient);
                    break;
                case EstimateQueueTaskType.DownloadDocument:
                case EstimateQueueTaskType.UploadDocument:
                    AddVerifyImagesTask();
                    AddVerifyVideosTask();
                    var docClient = NetworkApi.Resolve<IProjectApi>();
                    // Both document types share CompleteProjectQueueTask. Type is overwritten with
                    // the requested value so the task keeps which of the two it is.
                    buildTask = new CompleteProjectQueueTask(Xm8Operations, docClient) { Type = type };
                    break;
                case EstimateQueueTaskType.Sync:
                    var syncClient = NetworkApi.Resolve<ISyncApi>();
                    buildTask = new SyncProjectQueueTask(Xm8Operations, syncClient);
                    break;
                case EstimateQueueTaskType.ECS:
                    var ecsClient = NetworkApi.Resolve<IECSApi>();
                    buildTask = new ECSCallEndpointQueueTask(Xm8Operations, ecsClient);
                    break;
                case EstimateQueueTaskType.ECSCheckout:
                    var projectClient = NetworkApi.Resolve<IProjectApi>();
                    var messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
                    // The ECS checkout task gets its own checkout model, built from the stored
                    // preferences, the messenger hub taken from the IoC container and the Xm8
                    // operations.
                    var checkoutProject = new CheckoutProjectModel(_preferences, messenger, Xm8Operations);
                    buildTask = new ECSCheckoutQueueTask(Xm8Operations, checkoutProject, projectClient);
                    break;
                case EstimateQueueTaskType.AddAttachment:
                    // FileSystem is checked only on the two attachment branches. FormAction and
                    // the helper tasks receive it without this check.
                    EnsureFileSystemNotNull();
                    var attachmentClient = NetworkApi.Resolve<IAttachmentApi>();
                    buildTask = new AddAttachmentQueueTask(FileSystem, attachmentClient);
                    break;
                case EstimateQueueTaskType.AddAttachmentAWS:
                    EnsureFileSystemNotNull();
                    var attachmentClient2 = NetworkApi.Resolve<IAttachmentApi>();
                    var s3Client = NetworkApi.ResolveS3Client();
                    buildTask = new AddAttachmentAWSQueueTask(FileSystem, s3Client);
                    break;
                case EstimateQueueTaskType.FormAction:
                    var formClient = NetworkApi.Resolve<IAttachmentApi>();
                    buildTask = new FormActionQueueTask(Xm8Operations, formClient, FileSystem);
                    break;
                default:
                    // Any type not listed, including the helper types such as VerifyImages, cannot
                    // be requested directly and throws here.
                    throw new ArgumentException(string.Format("{0} is not in {1}: {2}", "EstimateQueueTaskType", "EstimateQueueTaskBuilder", type));
            }

            // Only the requested task receives the Wi-Fi bypass flag and the key; the helper tasks
            // set their own EstKey and user fields.
            buildTask.BypassWifiOnly = bypassWifiOnly;
            buildTask.EstKey = EstKey;

            return buildTask;
        }

        /// <summary>
        /// Appended every time it is called, with no duplicate check. Two FullSaveProject requests
        /// in one batch therefore add two missing-image checks.
        /// </summary>
        private void AddMissingImageCheckTask()
        {
            var missingImageCheckTask = new MissingImageCheckQueueTask(Xm8Operations, FileSystem);
            missingImageCheckTask.EstKey = EstKey;
            missingImageCheckTask.InstanceId = this.Xm8Operations.Xm8State.Instance;
            missingImageCheckTask.UserCode = this.Xm8Operations.Xm8State.UserCode;
            missingImageCheckTask.UserXid = this.Xm8Operations.Xm8State.UserXid;

            _tasks.Add(missingImageCheckTask);
        }

        private void AddVerifyImagesTask()
        {
            // Skipped when a task of type VerifyImages is already pending, so repeated save,
            // check-in or document requests reuse one verify step.
            if (!_tasks.Any(x => x.Type == EstimateQueueTaskType.VerifyImages))
            {
                var preferences = FactoryManager.PreferenceFactory.Create();
                // The verified-image cache is keyed by string and lives in the project's ID folder
                // under the data directory, in the file named by VerifiedImageCacheFileName.
                var verifiedFileCache = new VerifiedFileCache<string>(FileSystem, FileSystem.Path.Combine(preferences.DataDir, EstKey.GetProjectIDFolder()), VerifiedImageCacheFileName);
                var newTask = new VerifyImageUploadQueueTask(Xm8Operations, FileSystem, verifiedFileCache);
                newTask.EstKey = EstKey;
                newTask.InstanceId = this.Xm8Operations.Xm8State.Instance;
                newTask.UserCode = this.Xm8Operations.Xm8State.UserCode;
                newTask.UserXid = this.Xm8Operations.Xm8State.UserXid;
                _tasks.Add(newTask);
            }
        }

        private void AddMissingVideoCheckTask()
        {
            var preferences = FactoryManager.PreferenceFactory.Create();

            // Like the image check, this is appended on every call without a duplicate check, and
            // it is stamped with the current key and user identity.
            var missingVideoCheckTask = new MissingVideoCheckQueueTask(Xm8Operations, FileSystem);
            missingVideoCheckTask.EstKey = EstKey;
            missingVideoCheckTask.InstanceId = this.Xm8Operations.Xm8State.Instance;
            missingVideoCheckTask.UserCode = this.Xm8Operations.Xm8State.UserCode;
            missingVideoCheckTask.UserXid = this.Xm8Operations.Xm8State.UserXid;

            _tasks.Add(missingVideoCheckTask);
        }

        private void AddVerifyVideosTask()
        {
            // Skipped when a task of type VerifyVideos is already pending.
            if (!_tasks.Any(x => x.Type == EstimateQueueTaskType.VerifyVideos))
            {
                //setup for file cache use
                var preferences = FactoryManager.PreferenceFactory.Create();
                var s3Client = NetworkApi.ResolveS3Client();
                // Unlike the image cache, the video cache is keyed by S3AttachmentKey, and the
                // task also gets an S3 client.
                var verifiedFileCache = new VerifiedFileCache<S3AttachmentKey>(FileSystem, FileSystem.Path.Combine(preferences.DataDir, EstKey.GetProjectIDFolder()), VerifiedVideoCacheFileName);
                var newTask = new VerifyVideoUploadQueueTask(Xm8Operations, FileSystem, s3Client, verifiedFileCache);
                newTask.EstKey = EstKey;
                newTask.InstanceId = this.Xm8Operations.Xm8State.Instance;
                newTask.UserCode = this.Xm8Operations.Xm8State.UserCode;
                newTask.UserXid = this.Xm8Operations.Xm8State.UserXid;
                _tasks.Add(newTask);
            }
        }

        /// <summary>
        /// Shared precondition for every BuildTask call. Both failures throw MissingFieldException
        /// rather than an argument exception.
        /// </summary>
        private void EnsureCommonPropertiesNotNull()
        {
            if (Xm8Operations == null)
            {
                throw new MissingFieldException("Xm8Operations is missing from EstimateQueueTaskFactory. Please add a Xm8Operations field.");
            }

            if (EstKey.IsNullOrEmpty())
            {
                throw new MissingFieldException("Must fill out all parameters before trying to add a task");
            }
        }

        /// <summary>
        /// Only the attachment branches call this, because their tasks are built around the file
        /// system.
        /// </summary>
        private void EnsureFileSystemNotNull()
        {
            if (FileSystem == null)
            {
                throw new MissingFieldException("FileSystem is missing from EstimateQueueTaskFactory. Please add a FileSystem field.");
            }
        }
    }
}
