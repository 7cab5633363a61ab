using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Res;
using Shared.Util;
using Shared.Xm8Operations;
using TinyMessenger;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;


namespace Shared.Models
{
	/// <summary>
	/// Paged list of projects that filters by search text, groups by creation or modification date,
	/// and checks whether a project may be requested or deleted locally or through the cloud
	/// service.
	/// </summary>
	public abstract class BaseProjectListModel : PagedListModel<ProjectListDisplayItem>, IProjectListModel, IConnectToDeleteProject
	{
		public IXm8State Xm8State { get; set; }

		public Action<UpdateEventArgs> NotificationHandler;
		protected readonly IPreferences _preferences;
		public bool ReadOnly => false;

		// The project lists sort by ProjectSortCriteria (281's SortCriteria keeps only the base fields; View, grouping and
		// the date keys are ProjectSortCriteria's), as LocalProjectListModel and the field app's list views read it.
		public new ProjectSortCriteria SortCriteria
		{
			get { return base.SortCriteria as ProjectSortCriteria; }
			set { base.SortCriteria = value; }
		}

		protected override List<ProjectListDisplayItem> SearchItems
		{
			get
			{
				if (!IsSearching)
				{
					return this.ListItems.ToList();
				}

				// A search matches when the text appears anywhere in the insured name or the
				// project code, ignoring case under the current culture. A null name or code on
				// any item throws here.
				List<ProjectListDisplayItem> items = this.ListItems.ToList().FindAll(item =>
																			  (((ProjectListDisplayItem)item).InsuredName.IndexOf(SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1)
				                                                              || (((ProjectListDisplayItem)item).ProjectCode.IndexOf(SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1));

				return this.SortList(items).ToList();
			}
		}

#if false // No caller; written for 180's DateGrouping (FilterFuture, FilterToday, ...), which stays out: 281's DateGrouping
		// files items by Category (FilterByCategory).
		/// <summary>
		///     Callback method to get the modified date of a given list item
		///     (assumed to be of a certain subclass). Specifed as a separate method
		///     so it can be passed into a date filtering method with type-safe delegates.
		/// </summary>
		/// <param name="item">The ListDisplayItem instance to query. Assumed to be of type EstimateProjectListDisplayItem.</param>
		/// <returns>The modified date of the ListDisplayItem.</returns>
		private static DateTime? ModifiedDateGetter(ListDisplayItem item)
		{
			// Items that are not EstimateProjectListDisplayItem yield null, so they fall into no
			// modified-date group.
			var estimateListItem = item as EstimateProjectListDisplayItem;

			return estimateListItem?.ProjectLastModified?.Date;
		}

		/// <summary>
		///     Callback method to get the creation date of a given list item
		///     (assumed to be of a certain subclass). Specifed as a separate method
		///     so it can be passed into a date filtering method with type-safe delegates.
		/// </summary>
		/// <param name="item">The ListDisplayItem instance to query. Assumed to be of type ProjectListDisplayItem.</param>
		/// <returns>The creation date of the ListDisplayItem.</returns>
		private static DateTime? CreationDateGetter(ListDisplayItem item)
		{
			var projectListItem = item as ProjectListDisplayItem;

			return projectListItem?.CreationDate?.Date;
		}

		public IEnumerable<ListDisplayItem> CreatedFutureItems =>
			DateGrouping.FilterFuture(FilteredItems, CreationDateGetter);

		public IEnumerable<ListDisplayItem> ModifiedFutureItems =>
			DateGrouping.FilterFuture(FilteredItems, ModifiedDateGetter);

		public IEnumerable<ListDisplayItem> CreatedTodayItems =>
			DateGrouping.FilterToday(FilteredItems, CreationDateGetter);

		public IEnumerable<ListDisplayItem> ModifiedTodayItems =>
			DateGrouping.FilterToday(FilteredItems, ModifiedDateGetter);

		public IEnumerable<ListDisplayItem> CreatedThisWeekItems =>
			DateGrouping.FilterThisWeek(FilteredItems, CreationDateGetter);

		public IEnumerable<ListDisplayItem> ModifiedThisWeekItems =>
			DateGrouping.FilterThisWeek(FilteredItems, ModifiedDateGetter);

		public IEnumerable<ListDisplayItem> CreatedThisMonthItems =>
			DateGrouping.FilterThisMonth(FilteredItems, CreationDateGetter);

		public IEnumerable<ListDisplayItem> ModifiedThisMonthItems =>
			DateGrouping.FilterThisMonth(FilteredItems, ModifiedDateGetter);

		public IEnumerable<ListDisplayItem> CreatedThisYearItems =>
			DateGrouping.FilterThisYear(FilteredItems, CreationDateGetter);

		public IEnumerable<ListDisplayItem> ModifiedThisYearItems =>
			DateGrouping.FilterThisYear(FilteredItems, ModifiedDateGetter);

		public IEnumerable<ListDisplayItem> CreatedOlderItems =>
			DateGrouping.FilterOlder(FilteredItems, CreationDateGetter);

		public IEnumerable<ListDisplayItem> ModifiedOlderItems =>
			DateGrouping.FilterOlder(FilteredItems, ModifiedDateGetter);
#endif

		protected BaseProjectListModel()
		{
			_preferences = FactoryManager.PreferenceFactory.Create();
		}

		public ProjectListDisplayItem GetProjectAtIndex(int indexOfProject)
		{
			// Indexes the filtered view, not ListItems, so while searching the index refers to the
			// visible rows. An out-of-range index throws.
			return FilteredItems[indexOfProject] as ProjectListDisplayItem;
		}

		public ProjectListDisplayItem GetProject(EstimatePrimaryKey estKey)
		{
			foreach (ListDisplayItem item in this.FilteredItems)
			{
				var projectItem = item as ProjectListDisplayItem;
				if (projectItem != null && projectItem.AreProjectsEqual(estKey))
				{
					return projectItem;
				}
			}

			return null;
		}

		/// <summary>
		/// The filtered items of one date group, by the date the sort criteria group on (the field app's grouped
		/// project list asks it).
		/// </summary>
		public IEnumerable<ProjectListDisplayItem> GetListForCategory(DateGrouping.Category category)
		{
			return DateGrouping.FilterByCategory(FilteredItems, SortCriteria.SortingDate, category);
		}

		public ProjectListDisplayItem GetProjectForGUID(string projectGUID)
		{
			// Cast throws if FilteredItems holds anything that is not a ProjectListDisplayItem,
			// unlike the "as" checks in GetProjectForCode.
			return FilteredItems.Cast<ProjectListDisplayItem>().FirstOrDefault(item =>
			{
				return (item != null) && (item.ProjectGUID == projectGUID);
			});
		}

		public int NumberLocalProjectsForProfile(string profileCode)
		{
			return Xm8State.Xm8Tables.Estimate.GetSelectionItems(profileCode, null).Count;
		}

		public bool TooManyGARDERAProjects()
		{
			// The limit is four local projects for profile "5M": with four already stored, a fifth
			// request is refused.
			return NumberLocalProjectsForProfile("5M") >= 4;
		}

		public bool CanRequest(ProjectListItem item, out string reason)
		{
			// A project checked out by someone else is refused before any local lookup, and the
			// reason names who holds it.
			if (item.Status == ProjectStatus.CheckedOut)
			{
				reason = RS.PROJECT_CHECKED_OUT(item.ProjectCode, item.CheckedOutBy);
				return false;
			}

			return this.CanRequest(item.ProjectCode, item.ProfileCode, out reason);
		}

		public bool CanRequest(string projectCode, string profileCode, out string reason)
		{
			reason = string.Empty;

			// The checks run in a fixed order: already held locally, then profile not installed,
			// then the "5M" count limit. The first failure sets the reason that is returned.
			var selectionItems = Xm8State.Xm8Tables.Estimate.GetFilteredSelectionItems();
			EstimateSelectionItem si =
				selectionItems.FirstOrDefault(item => item.ProjectID == projectCode);

			if (si != null)
			{
				reason = RS.BREAK_CHECK_OUT_STATUS_YOU_ALREADY_OWN(si.Name);
				return false;
			}

			string profileName;
			if (!EstDataUtil.ProfileCodeExist(Xm8State, profileCode, out profileName))
			{
				reason = RS.PROFILE_NOT_INSTALLED(profileName);
				return false;
			}

			//If the profile is GARDERA, check the number of local projects, if we are at 4, error out
			if ((profileCode == "5M") &&
			    this.TooManyGARDERAProjects())
			{
				reason = RS.GARDERA_PROJECT_COUNT_EXCEEDED;
				return false;
			}

			return true;
		}

		public int GetIndexForProject(ProjectListDisplayItem projectItem, bool forceGetIndexFromListItems = false)
		{
			// When the item is not found by reference, it is looked up again by project and
			// profile code, because an equal project may be a different instance. The result is -1
			// if both lookups fail.
			int indexOfItem = forceGetIndexFromListItems ? ListItems.IndexOf(projectItem) : FilteredItems.IndexOf(projectItem);
			if (indexOfItem == -1)
			{
				ProjectListDisplayItem item = GetProject(projectItem.ToKey());
				if (item != null)
				{
					return forceGetIndexFromListItems ? ListItems.IndexOf(item) : FilteredItems.IndexOf(item);
				}

				IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, default(MessageSensitivity), "Unable to get cell from give estimate selection item.");
			}

			return indexOfItem;
		}

		public virtual bool Delete(ProjectListDisplayItem projectItem)
		{
			// ListItems is locked for each change, but sorting and reading the index afterwards
			// happen outside the lock.
			lock (this.ListItems)
			{
				this.ListItems.Remove(projectItem);
			}

			return true;
		}

		public virtual int Add(ProjectListDisplayItem projectItem)
		{
			lock (this.ListItems)
			{
				this.ListItems.Add(projectItem);
			}

			this.SortList();
			return this.ListItems.IndexOf(projectItem);
		}

		public bool Delete(EstimatePrimaryKey estKey)
		{
			// When the project is not found, -1 is passed on to Delete(int), so that overload
			// decides how a missing project is handled.
			int indexOfProject = this.GetIndexOfProject(estKey);

			return Delete(indexOfProject);
		}

		public bool Insert(int index, ProjectListDisplayItem projectItem)
		{
			// Index equal to Count appends; -1 and larger values are refused without throwing.
			// Other negative values reach List.Insert and throw.
			if ((index == -1) || (index > this.ListItems.Count))
			{
				return false;
			}

			lock (this.ListItems)
			{
				this.ListItems.Insert(index, projectItem);
			}
			return true;
		}

		public int Count
		{
			get
			{
				return this.FilteredItems.Count;
			}
		}

		public string GetProfileNameFromCode(string code)
		{
			var profileOperations = new Xm8ProfileOperations(GlobalXm8StateWrapper.Xm8State);
			return profileOperations.GetProfileName(code);
		}

		public bool Delete(EstimatePrimaryKey estKey, bool isALocalProject)
		{
			var indexOfProject = this.GetIndexOfProject(estKey);

			if (indexOfProject != -1)
			{
				return Delete(indexOfProject);
			}

			IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error,
				MessageSensitivity.Redact,
				$"Attempted to delete a project ({estKey.ToDisplay()}) not in the {GetType().Name}.");

			// Listeners are told the delete failed even though nothing is thrown; the caller also
			// gets false.
			OnUpdateNotification(new UpdateEventArgs(false, estKey, isALocalProject, RS.ERROR_UNABLE_TO_DELETE_ITEM(estKey.ToDisplay())));
			return false;
		}

		public int GetIndexOfProject(EstimatePrimaryKey estKey)
		{
			// Iterates the filtered view, so the returned index is only valid against
			// FilteredItems and only while a search is active or unchanged.
			for (int i = 0; i < this.Count; i++)
			{
				if (((ProjectListDisplayItem)FilteredItems[i]).AreProjectsEqual(estKey))
				{
					return i;
				}
			}

			return -1;
		}

		public bool DoesProjectExistInList(EstimatePrimaryKey estKey)
		{
			foreach (var item in this.FilteredItems)
			{
				var projectItem = item as ProjectListDisplayItem;
				if (projectItem != null && projectItem.AreProjectsEqual(estKey))
				{
					return true;
				}
			}

			return false;
		}

		protected virtual void OnUpdateNotification(UpdateEventArgs args)
		{
			this.NotificationHandler?.Invoke(args);
		}

		public async Task<CloudDeletionResult> ConnectToDeleteProject(EstimateProjectListDisplayItem item, bool deleteFromLocal)
		{
			// The rejection explanation is sent as the delete reason only for assignment projects;
			// any other project is deleted with an empty reason.
			var reason = (item.EstimateItem.Assignment && !String.IsNullOrEmpty(item.RejectionExplanation))
				             ? item.RejectionExplanation
				             : String.Empty;

			return await ConnectToDeleteProject(item.ProjectGUID, reason, deleteFromLocal);
		}

		public async Task<CloudDeletionResult> ConnectToDeleteProject(string projectGuid, string deleteReason, bool deleteFromLocal)
		{
			string errorMessage = null;
			NetworkTaskException taskException;

			var projectApi = NetworkApi.Resolve<IProjectApi>();
			try
			{
				var response = await projectApi.Execute(api => api.Delete(projectGuid, deleteFromLocal, deleteReason));

				// Treated as success when the response is null, carries no error text, or already
				// reports the project as deleted.
				if (string.IsNullOrEmpty(response?.ErrorMessage) || response.ProjectStatus == Jalterel.Core.Project.ProjectStatus.Deleted)
				{
					return new CloudDeletionResult { Successful = true };
				}

				// A server-reported failure is both published to the message hub and returned,
				// with no exception attached.
				HandleProjectErrorMessage(projectGuid, response.ErrorMessage);
				return new CloudDeletionResult { Successful = false, ErrorMessage = response.ErrorMessage };
			}
			catch (NetworkTaskException networkTaskException)
			{
				LogException("BaseProjectListModel ConnectToDeleteProject NetworkTaskException", networkTaskException);
				taskException = networkTaskException;
				HandleProjectErrorMessage(projectGuid, networkTaskException.Message, networkTaskException);
			}
			catch (Exception exception)
			{
				LogException("BaseProjectListModel ConnectToDeleteProject Exception", exception);
				// Any non-network exception is reported as an Unknown network error so callers see
				// one exception type.
				taskException = new NetworkTaskException(NetworkTaskException.ErrorType.Unknown);
				errorMessage = NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.Unknown);
				HandleProjectErrorMessage(projectGuid, errorMessage, taskException);
			}

			return new CloudDeletionResult
			{
				Successful = false,
				ErrorMessage = errorMessage,
				Exception = taskException
			};
		}

		protected void LogException(string message, Exception e)
		{
			var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
			logger.Log(MessageLevel.Critical, default(MessageSensitivity), message);
			logger.LogException(e);
		}

		/// <summary>
		/// As LogException above, with the level (and context) the exception is logged at (the form 281's
		/// CloudProjectsListModel calls).
		/// </summary>
		protected void LogException(string message, ExceptionLevel exceptionLevel, Exception e, Dictionary<string, string> dictionary = null)
		{
			var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
			logger.Log(MessageLevel.Critical, default(MessageSensitivity), message);
			logger.LogException(exceptionLevel, e, dictionary);
		}

		protected void HandleProjectErrorMessage(string projectGuid, string message, NetworkTaskException exception = null)
		{
			// The hub is registered first, because Resolve would fail if nothing had registered it
			// yet.
			TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
			var messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
			// The message names the project by its key (its listeners look the project up by it).
			var messageToPublish = new ProjectErrorMessage(this, message, (GetProjectForGUID(projectGuid) as IEstimateKeyPlus)?.ToKeyPlus(), exception);
			// Published without awaiting; the delete result returns before subscribers run.
			messageHub.PublishAsync(messageToPublish);
		}
	}
}
