/*
 * Wraps a project filter document taken from global state under a name chosen by the filter type,
 * and exposes its fields as properties that read and write that document directly. Callers change
 * status and type flags, profiles, dates, totals and pipe-separated search strings. SaveFilterDoc
 * then derives the document's summary flags and stores it in the user data table, while
 * UpdateProjectFilterDoc sends it to the server API. GenerateRules turns the same state into
 * filter rules, and user rights decide whether all users' projects may be shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Shared.Data;
using Shared.Extensions;
using Shared.IoC;
using Shared.Interfaces;
using Shared.Models.Filter;
using Shared.Networking.Api;
using Shared.Util;
using Shared.SyncQueue.Interfaces;
using System.Threading.Tasks;
using TinyMessenger;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;

namespace Shared.Models
{
    public class ProjectFilterModel : IProjectFilterModel
    {
        /// <summary>
        /// The name under which each filter type's document is read in the constructor and stored
        /// by SaveFilterDoc; GetFilterName picks one of these from the filter type.
        /// </summary>
        public const string LocalFilterName = "local";
        public const string ServerFilterName = "server";
        public const string OutsideVendorFilterName = "outside_vendor";

        private readonly ProjectFilterType _filterType;

        private ITinyMessengerHub _messengerHub;

        /// <summary>
        /// The order in which GenerateRules emits status rules; IsShowingStatus and
        /// SetShowingStatus handle exactly these eight statuses.
        /// </summary>
        public static readonly ProjectStatus[] DefaultStatuses =
        {
            ProjectStatus.New,
            ProjectStatus.InProgress,
            ProjectStatus.Pending,
            ProjectStatus.Completed,
            ProjectStatus.Reassigned,
            ProjectStatus.Closed,
            ProjectStatus.Review,
            ProjectStatus.Uploaded
        };

        public ProjectFilterModel(ProjectFilterType filterType)
        {
            _filterType = filterType;
            IsLocal = filterType == ProjectFilterType.Local;
            // The document is loaded before the ShowAllUsers logic below, because that setter
            // writes into it.
            FilterDoc = GlobalXm8StateWrapper.Xm8State.GetFilterDoc(GetFilterName());

            // With the view-all right, a local filter starts out showing all users, and the other
            // filter types keep whatever the stored document holds. Without the right, the stored
            // AllUsers is forced to false.
            if (UserRightsUtil.CanViewProjectsAll)
            {
                if (IsLocal)
                {
                    ShowAllUsers = true;
                }
            }
            else
            {
                ShowAllUsers = false;
            }
        }

        public bool IsLocal { get; set; }

        public ProjFilterDoc FilterDoc { get; set; }

        public Action OnUpdateComplete { get; set; }

        public bool AllProfiles
        {
            get { return FilterDoc.AllProfiles; }
            set { FilterDoc.AllProfiles = value; }
        }

        /// <summary>
        /// An empty array means no profile restriction, because SaveFilterDoc sets AllProfiles from
        /// whether this array is empty.
        /// </summary>
        public string[] Profiles
        {
            get { return FilterDoc.GetProfiles(); }
            set { FilterDoc.SetProfiles(value); }
        }

        public bool ShowAssignments
        {
            get { return FilterDoc.Assignments; }
            set { FilterDoc.Assignments = value; }
        }

        public bool ShowNew
        {
            get { return FilterDoc.StatusNew; }
            set { FilterDoc.StatusNew = value; }
        }

        public bool ShowCompleted
        {
            get { return FilterDoc.StatusCompleted; }
            set { FilterDoc.StatusCompleted = value; }
        }

        public bool ShowInProgress
        {
            get { return FilterDoc.StatusInProgress; }
            set { FilterDoc.StatusInProgress = value; }
        }

        public bool ShowPending
        {
            get { return FilterDoc.StatusPended; }
            set { FilterDoc.StatusPended = value; }
        }

        public bool ShowClosed
        {
            get { return FilterDoc.StatusClosed; }
            set { FilterDoc.StatusClosed = value; }
        }

        public bool ShowUploaded
        {
            get { return FilterDoc.StatusUploaded; }
            set { FilterDoc.StatusUploaded = value; }
        }

        public bool ShowReassigned
        {
            get { return FilterDoc.StatusReassigned; }
            set { FilterDoc.StatusReassigned = value; }
        }

        public bool ShowReview
        {
            get { return FilterDoc.StatusReview; }
            set { FilterDoc.StatusReview = value; }
        }

        public XWDateTime FromDate
        {
            get { return FilterDoc.FromDate; }
            set { FilterDoc.FromDate = value; }
        }

        public XWDateTime ToDate
        {
            get { return FilterDoc.ToDate; }
            set { FilterDoc.ToDate = value; }
        }

        /// <summary>
        /// Like null, -1 counts as no limit in ShouldUseFilter, but GenerateRules adds a claim
        /// amount rule for any non-null value.
        /// </summary>
        public long? MinTotal
        {
            get { return FilterDoc.MinTotal; }
            set { FilterDoc.MinTotal = value; }
        }

        public long? MaxTotal
        {
            get { return FilterDoc.MaxTotal; }
            set { FilterDoc.MaxTotal = value; }
        }

        public bool ShowEstimates
        {
            get { return FilterDoc.Estimates; }
            set { FilterDoc.Estimates = value; }
        }

        public bool ShowFemaFloods
        {
            get { return FilterDoc.FemaFloods; }
            set { FilterDoc.FemaFloods = value; }
        }

        public bool ShowValuations
        {
            get { return FilterDoc.Valuations; }
            set { FilterDoc.Valuations = value; }
        }

        public bool ShowPricingTasks
        {
            get { return FilterDoc.PricingTasks; }
            set { FilterDoc.PricingTasks = value; }
        }

        public bool ShowValuations360
        {
            get { return FilterDoc.Valuations360; }
            set { FilterDoc.Valuations360 = value; }
        }

        public bool ShowXactInfos
        {
            get { return FilterDoc.XactInfos; }
            set { FilterDoc.XactInfos = value; }
        }

        public bool ShowWorkOrders
        {
            get { return FilterDoc.WorkOrders; }
            set { FilterDoc.WorkOrders = value; }
        }

        /// <summary>
        /// Any status not in DefaultStatuses gives false.
        /// </summary>
        public bool IsShowingStatus(ProjectStatus status)
        {
            switch (status)
            {
                case ProjectStatus.New:
                    return ShowNew;
                case ProjectStatus.Completed:
                    return ShowCompleted;
                case ProjectStatus.InProgress:
                    return ShowInProgress;
                case ProjectStatus.Pending:
                    return ShowPending;
                case ProjectStatus.Reassigned:
                    return ShowReassigned;
                case ProjectStatus.Closed:
                    return ShowClosed;
                case ProjectStatus.Uploaded:
                    return ShowUploaded;
                case ProjectStatus.Review:
                    return ShowReview;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Statuses without a flag of their own are ignored and change nothing.
        /// </summary>
        public void SetShowingStatus(ProjectStatus status, bool show)
        {

            switch (status)
            {
                case ProjectStatus.New:
                    ShowNew = show;
                    break;
                case ProjectStatus.Completed:
                    ShowCompleted = show;
                    break;
                case ProjectStatus.InProgress:
                    ShowInProgress = show;
                    break;
                case ProjectStatus.Pending:
                    ShowPending = show;
                    break;
                case ProjectStatus.Reassigned:
                    ShowReassigned = show;
                    break;
                case ProjectStatus.Closed:
                    ShowClosed = show;
                    break;
                case ProjectStatus.Uploaded:
                    ShowUploaded = show;
                    break;
                case ProjectStatus.Review:
                    ShowReview = show;
                    break;
            }
        }
        /// <summary>
        /// Discards the stored document and returns only whether the store succeeded.
        /// </summary>
        public bool SaveFilter()
        {
            ProjFilterDoc doc;
            return SaveFilterDoc(out doc);
        }

        /// <summary>
        /// Clears only these five type flags; estimates, assignments and FEMA floods keep their
        /// values, and the cleared flags no longer count in ShouldUseFilter.
        /// </summary>
        public void TurnOffUnsupportedFiltersForMobile()
        {
            ShowValuations = false;
            ShowPricingTasks = false;
            ShowValuations360 = false;
            ShowXactInfos = false;
            ShowWorkOrders = false;
        }

        public bool SaveFilterDoc(out ProjFilterDoc doc)
        {
            // Reset on every save, so this flag never turns UseFilter on by itself.
            FilterDoc.ExcludeQRAssignments = false;
            doc = null;

            // Without the all-users option, the filter is narrowed to the signed-in user's code,
            // replacing any earlier user list.
            if (!FilterDoc.AllUsers)
            {
                var user = GlobalXm8StateWrapper.Xm8State.UserCode;
                FilterDoc.SetUsers(new [] { user });
            }
            // An empty profile list means all profiles: e.g. {} gives AllProfiles true, while
            // {"ABC"} gives false.
            FilterDoc.AllProfiles = Profiles.Any() == false;
            FilterDoc.UseSearch = true;

            // Computed after the user list and AllProfiles are updated, because ShouldUseFilter
            // reads both.
            FilterDoc.UseFilter = ShouldUseFilter();
            FilterDoc.FilterOff = false;

            // Stored per user under the ProjectFilter type and the filter name, so local, server
            // and outside-vendor filters are kept apart. The out doc stays null when the store
            // fails.
            if (GlobalXm8StateWrapper.Xm8State.CoreTables.UserData.AddOrUpdate(
                null,
                GlobalXm8StateWrapper.Xm8State.UserCode,
                UserDataType.ProjectFilter,
                GetFilterName(), string.Empty, FilterDoc))
            {
                doc = FilterDoc;
                return true;
            }

            return false;
        }

        /// <summary>
        /// IsDirty is cleared and OnUpdateComplete runs only after the awaited call completes; if
        /// Execute throws, both are skipped.
        /// </summary>
        public async Task UpdateProjectFilterDoc()
        {
            var projectApi = NetworkApi.Resolve<IProjectApi>();
            var bytes = SysConvertXactDoc.ConvertDocToByteArray(FilterDoc);
            await projectApi.Execute(api => api.UpdateProjectFilterDoc(bytes));
            IsDirty = false;
            OnUpdateComplete?.Invoke();
        }

        /// <summary>
        /// Returns false without change when every profile is already allowed, which includes an
        /// empty list. Appending a code to an empty list would narrow the filter to that one
        /// profile. Returns true only when the code was absent and got appended.
        /// </summary>
        public bool AddProfileToFilterIfNecessary(string profileCode)
        {
            var profiles = Profiles;
            if (AllProfiles || !profiles.Any())
            {
                return false;
            }

            var wasAdded = false;

            if (!profiles.Contains(profileCode))
            {
                var list = profiles.ToList();
                list.Add(profileCode);
                Profiles = list.ToArray();
                wasAdded = true;
            }

            return wasAdded;
        }

        public void SetProfileFilteredState(string profileCode, bool inFilter)
        {
            var profiles = Profiles;
            // Returns early when membership already matches the wanted state, which also keeps a
            // code from being added twice.
            if (profiles.Contains(profileCode) == inFilter)
            {
                return;
            }

            var list = profiles.ToList();
            if (inFilter)
            {
                list.Add(profileCode);
            }
            else
            {
                // List.Remove drops only the first occurrence of the code.
                list.Remove(profileCode);
            }

            Profiles = list.ToArray();
        }

        /// <summary>
        /// Decides whether the document narrows the project list at all. Any criterion that differs
        /// from its show-everything value returns true at once; only when none does is the filter
        /// off.
        /// </summary>
        private bool ShouldUseFilter()
        {
            var doc = FilterDoc;

            // Type flags count only when they are not all on, and then any selected type counts.
            // E.g. with all types on, the types add no filter, but with Estimates on and
            // Valuations off, the filter turns on.
            if (doc.AreAllTypesEqualTo(true) == false)
            {
                if (doc.Valuations ||
                    doc.XactInfos ||
                    doc.WorkOrders ||
                    doc.PricingTasks ||
                    doc.FemaFloods)
                {
                    return true;
                }

                if (doc.Estimates || doc.Assignments)
                {
                    return true;
                }
            }

            // Both -1 and null mean there is no limit on the total.
            if (doc.MaxTotal.HasValue && doc.MaxTotal.Value != -1)
            {
                return true;
            }

            if (doc.MinTotal.HasValue && doc.MinTotal.Value != -1)
            {
                return true;
            }

            if (!doc.ToDate.IsEmpty || !doc.FromDate.IsEmpty)
            {
                return true;
            }

            if (doc.NumDays > 0)
            {
                return true;
            }

            // Statuses count only when some are off and at least one is on; with all of them on or
            // all of them off, this check stays false.
            if (doc.AreAllStatusesEqualTo(true) == false)
            {
                if (doc.GetIncludedStatuses().Length > 0)
                {
                    return true;
                }
            }

            if (doc.IsCurrentUser)
            {
                return true;
            }

            if (!doc.AllUsers && doc.GetUsers().Length > 0)
            {
                return true;
            }

            if (doc.CurrentProfile)
            {
                return true;
            }

            if (!doc.AllProfiles && doc.GetProfiles().Length > 0)
            {
                return true;
            }

            if (doc.ExcludeQRAssignments)
            {
                return true;
            }

            // Any country choice other than X counts as a filter.
            if (doc.CountryFilter != CountryFilterTypeEnum.X)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the rules from the current properties rather than the saved summary flags, so it
        /// reflects unsaved edits too.
        /// </summary>
        public List<FilterRule> GenerateRules(IProfileHelper helper)
        {
            var rules = new List<FilterRule>();

            // When estimates are hidden, an assignments rule is added instead.
            if (!ShowEstimates)
            {
                rules.Add(new AssignmentsFilterRule());
            }

            // Only server and outside-vendor filters get status rules, one per shown status in
            // DefaultStatuses order; e.g. showing Closed and New gives two rules, New first, then
            // Closed.
            if (!IsLocal)
            {
                var statusesToDisplay = DefaultStatuses.Where(IsShowingStatus);
                rules.AddRange(statusesToDisplay.Select(status => new StatusFilterRule(status)));
            }

            if (!AllProfiles)
            {
                rules.AddRange(Profiles.Select(item => new ProfileFilterRule(item, helper)));
            }

            // A single date rule covers both ends and is added when either date is set.
            if (IsDateSet(FromDate) || IsDateSet(ToDate))
            {
                rules.Add(new DateFilterRule(FromDate, ToDate));
            }

            if (MinTotal.HasValue || MaxTotal.HasValue)
            {
                rules.Add(new ClaimAmountFilterRule());
            }

            // Each pipe-separated piece becomes its own text rule; e.g. "smith|42" gives one rule
            // for "smith" and one for "42".
            if (!string.IsNullOrEmpty(FilterDoc.FilterData))
            {
                foreach (var item in FilterDoc.FilterData.Split('|'))
                {
                    rules.Add(new TextFilterRule(item));
                }
            }

            return rules;
        }

        private static bool IsDateSet(XWDateTime date)
        {
            // A null date, or one holding DateTime.MinValue, counts as unset.
            return date != null && date.DateTime != DateTime.MinValue;
        }

        public void SetShowAllUsers(bool showAll)
        {
            FilterDoc.AllUsers = showAll;
        }

        public bool GetShowAllUsers()
        {
            return FilterDoc.AllUsers;
        }

        /// <summary>
        /// Both get and set need the view-all right: without it, reads give false and writes store
        /// false even when true is passed.
        /// </summary>
        public bool ShowAllUsers
        {
            get { return UserRightsUtil.CanViewProjectsAll && GetShowAllUsers(); }
            set { SetShowAllUsers(value && UserRightsUtil.CanViewProjectsAll); }
        }

        /// <summary>
        /// Resolved on first use, after registration so the container can supply the hub; the same
        /// instance is returned from then on.
        /// </summary>
        public ITinyMessengerHub MessengerHub
        {
            get
            {
                if (_messengerHub == null)
                {
                    TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
                    _messengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
                }
                return _messengerHub;
            }
        }

        /// <summary>
        /// UpdateProjectFilterDoc clears this after a completed upload; nothing in this class sets
        /// it to true.
        /// </summary>
        public bool IsDirty { get; set; }

        public void AddSearchString(string search)
        {
            // The pipe is the separator that GenerateRules and RemoveSearchString split on, so a
            // search containing it would turn into several strings.
            if (search.Contains('|'))
            {
                throw new ArgumentException("search can not contain the | character");
            }

            // The search is wrapped in a temporary document so ProjFilterDoc.CombineFilterData can
            // merge it into FilterDoc.
            var doc = new ProjFilterDoc();
            doc.FilterData = search;

            ProjFilterDoc.CombineFilterData(FilterDoc, doc);
        }

        public void RemoveSearchString(string search)
        {
            if (string.IsNullOrEmpty(FilterDoc.FilterData))
            {
                return;
            }

            // Removes only the first exact match; e.g. "a|b|a" minus "a" leaves "b|a". Removing
            // the last string leaves an empty string rather than null.
            var list = FilterDoc.FilterData.Split('|').ToList();
            list.Remove(search);

            FilterDoc.FilterData = String.Join("|", list);
        }

        public void ClearSearchStrings()
        {
            // Unlike adding or removing a search, clearing is stored straight away.
            FilterDoc.FilterData = null;
            SaveFilter();
        }

        /// <summary>
        /// Turns every status off, clears profiles, dates, totals and the all-users option, and
        /// turns assignments, estimates and FEMA floods on. The other type flags and the search
        /// strings are left as they are, and nothing is saved.
        /// </summary>
        public void ResetFilter()
        {
            ShowAssignments = true;
            ShowEstimates = true;
            ShowFemaFloods = true;
            ShowInProgress = false;
            ShowCompleted = false;
            ShowPending = false;
            ShowClosed = false;
            ShowUploaded = false;
            ShowReassigned = false;
            ShowNew = false;
            ShowReview = false;

            Profiles = new string[0];

            FromDate = new XWDateTime();
            ToDate = new XWDateTime();

            MinTotal = null;
            MaxTotal = null;

            ShowAllUsers = false;
        }

        /// <summary>
        /// An unknown filter type falls back to the local name.
        /// </summary>
        private string GetFilterName()
        {
            switch (_filterType)
            {
                case ProjectFilterType.Local:
                    return LocalFilterName;
                case ProjectFilterType.Server:
                    return ServerFilterName;
                case ProjectFilterType.OutsideVendor:
                    return OutsideVendorFilterName;
                default:
                    return LocalFilterName;
            }
        }
    }
}
