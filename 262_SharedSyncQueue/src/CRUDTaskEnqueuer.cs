/*
 * Static entry points that turn a local change into a queued sync task. Each method resolves
 * ICRUDQueueAbstractFactory from the IoC container on every call, picks the factory for its task
 * type, and calls Make with the record key, the operation and GlobalXm8StateWrapper.Xm8State.
 * Where a task type needs extra keys, such as a profile code or a data type, they travel in a
 * payload object built here. The built task then goes through EnqueueTask to the queue manager
 * resolved from the same container, and nothing is cached between calls.
 */
using Core.Interface.ITables;
using Mono.Data.Sqlite;
using Shared.Data;
using Shared.SyncQueue.CRUD.CompanyHeaderItems;
using Shared.SyncQueue.CRUD.GroupCodeItems;
using Shared.SyncQueue.CRUD.ModelStatementItems;
using Shared.SyncQueue.CRUD.PriceListFilterItems;
using Shared.SyncQueue.CRUD.ProfileListItems;
using Shared.SyncQueue.CRUD.UserProfileDataItems;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
	public static class CRUDTaskEnqueuer
	{
		/// <summary>
		/// Macro, process and sketch template tasks use the Make overload without a payload; the
		/// sketch template factory throws NotSupportedException for both payload overloads.
		/// </summary>
		public static void EnqueueMacro(CRUDQueueOperation operation, string macroCode) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.MACRO).Make(macroCode, operation, GlobalXm8StateWrapper.Xm8State));

		public static void EnqueueCompanyHeader(CRUDQueueOperation operation, string code, string profileCode) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.COMPANY_HEADER).Make(code, operation, GlobalXm8StateWrapper.Xm8State, new CompanyHeaderQueueItemData {ProfileCode = profileCode}));

	    /// <summary>
	    /// ByInstance is taken from the global state at enqueue time: it is true exactly when
	    /// UserXid is 0.
	    /// </summary>
	    public static void EnqueueProfileList(CRUDQueueOperation operation, string code, string profileCode, ProfileListType type) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.PROFILE_LIST).Make(code, operation, GlobalXm8StateWrapper.Xm8State,
	        new ProfileListQueueItemData {ByInstance = GlobalXm8StateWrapper.Xm8State.UserXid == 0, ProfileCode = profileCode, Type = type }));

        public static void EnqueueModelStatement(CRUDQueueOperation operation, string code, string profileCode) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.STATEMENT)
			.Make(code, operation, GlobalXm8StateWrapper.Xm8State, new ModelStatementQueueItemData {ProfileCode = profileCode}));

		/// <summary>
		/// Contact and company name the payload type explicitly, which calls the generic
		/// Make&lt;T&gt; overload with that type.
		/// </summary>
		public static void EnqueueContact(CRUDQueueOperation operation, string code, ContactBaseTypeEnum docType) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.CONTACT).Make<ContactQueueItemData>(code, operation, GlobalXm8StateWrapper.Xm8State, new ContactQueueItemData { DocType = docType }));

		public static void EnqueueCompany(CRUDQueueOperation operation, string code, string docType) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.COMPANY).Make<CompanyQueueItemData>(code, operation, GlobalXm8StateWrapper.Xm8State, new CompanyQueueItemData{DocType = docType}));

		/// <summary>
		/// Unlike the other methods, this one resolves with null-conditional calls, so a null
		/// factory yields a null task, which EnqueueTask drops without error.
		/// </summary>
		public static void EnqueueUserProfileData(CRUDQueueOperation operation, string code, UserProfileDataType type, string profileCode, bool byInstance)
		{
            var task = IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>()?.GetFactory(CRUDQueueTaskType.USERPROFILE)?.Make(code, operation, GlobalXm8StateWrapper.Xm8State, new UserProfileDataQueueItemData { Type = type, ProfileCode = profileCode});
            try
            {
                EnqueueTask(task);
            }
            catch (SqliteException e)
            {
                // A SqliteException whose ErrorCode is Constraint is ignored, so a constraint
                // violation while enqueuing does not reach the caller; any other SQLite error is
                // rethrown.
                if(e.ErrorCode == SQLiteErrorCode.Constraint){}
                else throw;
            }
        }

	    public static void EnqueuePriceListFilter(CRUDQueueOperation operation, string code) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.PRICE_LIST_FILTER).Make(code, operation, GlobalXm8StateWrapper.Xm8State, new PriceListFilterQueueItemData()));

		public static void EnqueueUserData(CRUDQueueOperation operation, string code, UserDataType type) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.USER_DATA).Make(code, operation, GlobalXm8StateWrapper.Xm8State, new UserDataQueueItemData { Type = type }));

		public static void EnqueueInstanceData(CRUDQueueOperation operation, string code, InstanceDataType type) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.INSTANCE_DATA).Make(code, operation, GlobalXm8StateWrapper.Xm8State, new InstanceDataQueueItemData { Type = type }));

		public static void EnqueueProcessActivity(CRUDQueueOperation operation, string code, string process) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.PROCESS_ACTIVITY).Make(code, operation, GlobalXm8StateWrapper.Xm8State, new ProcessActivityQueueItemData { Process = process}));

		/// <summary>
		/// The group code key is split: Code becomes the task id and Profile travels in the payload
		/// as ProfileCode.
		/// </summary>
		public static void EnqueueGroupCode(CRUDQueueOperation operation, GroupCodeKey key) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.GROUP_CODE).Make(key.Code, operation, GlobalXm8StateWrapper.Xm8State, new GroupCodeQueueItemData{ProfileCode = key.Profile}));

		public static void EnqueueProcess(CRUDQueueOperation operation, string name) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.PROCESS).Make(name, operation, GlobalXm8StateWrapper.Xm8State));

		public static void EnqueubrimeRelTemplate(CRUDQueueOperation operation, string name) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.SKETCH_TEMPLATE).Make(name, operation, GlobalXm8StateWrapper.Xm8State));

        public static void EnqueueProfileData(CRUDQueueOperation operation, string code, string profile, ProfileDataTypeEnum type) => EnqueueTask(IoC.IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.PROFILE).Make(code, operation, GlobalXm8StateWrapper.Xm8State, new ProfileDataQueueItemData { Type = type, Profile = profile }));

        /// <summary>
        /// A null task is dropped here; otherwise the queue manager is resolved per call and
        /// receives the task.
        /// </summary>
        private static void EnqueueTask(ICRUDQueueTask queueTask)
		{
			if (queueTask == null) return;

			IoC.IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>().Enqueue(queueTask);
		}
	}
}
