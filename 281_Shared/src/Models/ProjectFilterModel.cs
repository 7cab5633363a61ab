/*
 * Wraps one named project filter document, exposes its fields as properties, saves it per user and
 * turns it into filter rules. The constructor picks a filter name from the filter type and gets
 * the matching ProjFilterDoc through ProjectFilterModelExtension.GetFilterDoc. Every Show*, date,
 * total and profile property reads and writes that document directly, so edits stay in memory
 * until a save. SaveFilterDoc normalizes users, profiles and the UseFilter flag before writing the
 * document to user data; UpdateProjectFilterDoc instead serializes it and sends it over the
 * network, then clears IsDirty and runs OnUpdateComplete. Search strings live in FilterData as one
 * '|'-joined string.
 */
using Shared.Data;
using Shared.Extensions;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Models.Filter;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;

namespace Shared.Models
{
    public class ProjectFilterModel : IProjectFilterModel, IFilterModel
    {
        /// <summary>
        /// The three names are the keys under which each filter type's document is fetched and
        /// stored; GetFilterName maps the filter type onto them.
        /// </summary>
        public const string LocalFilterName = "local";
        public const string ServerFilterName = "server";
        public const string OutsideVendorFilterName = "outside_vendor";

        /// <summary>
        /// Fixed at construction and read only by GetFilterName, so the storage name never changes
        /// for an instance.
        /// </summary>
        readonly ProjectFilterType _filterType;
        /// <summary>
        /// Filled lazily by MessengerHub on first access and reused afterwards.
        /// </summary>
        ITinyMessengerHub _messengerHub;

        public ProjectFilterModel(ProjectFilterType filterType)
        {
            _filterType = filterType;

            // Local filters skip status rules in GenerateRules and, for users with the view-all
            // right, default to all users below.
            IsLocal = filterType == ProjectFilterType.Local;
            FilterDoc = ProjectFilterModelExtension.GetFilterDoc(GlobalXm8StateWrapper.Xm8State, GetFilterName());

            // Without the view-all right ShowAllUsers is written as false; with it, a local filter
            // is forced to true, while server and outside-vendor filters keep the AllUsers value
            // already in the document.
            if (!UserRightsUtil.CanViewProjectsAll)
            {
                ShowAllUsers = false;
            }
            else if (IsLocal)
            {
                ShowAllUsers = true;
            }
        }

        /// <summary>
        /// GenerateRules walks only this list, so CheckedOut and Review never yield a
        /// StatusFilterRule even when their Show flags are on.
        /// </summary>
        public static readonly ProjectStatus[] DefaultStatuses = {
            ProjectStatus.New,
            ProjectStatus.InProgress,
            ProjectStatus.Completed,
            ProjectStatus.Pending,
            ProjectStatus.Closed,
            ProjectStatus.Uploaded,
            ProjectStatus.Reassigned
        };

        public bool IsLocal { get; set; }
        public ProjFilterDoc FilterDoc { get; set; }
        /// <summary>
        /// Invoked only after UpdateProjectFilterDoc's network call has completed.
        /// </summary>
        public Action OnUpdateComplete { get; set; }

        #region IProjectFilterModelFilterModel

        public bool AllProfiles
        {
            get => FilterDoc.AllProfiles;
            set => FilterDoc.AllProfiles = value;
        }

        /// <summary>
        /// Each get reads the array from the document and each set replaces it whole; the profile
        /// helpers below build a new array instead of editing in place.
        /// </summary>
        public string[] Profiles
        {
            get => FilterDoc.GetProfiles();
            set => FilterDoc.SetProfiles(value);
        }

        public bool ShowAssignments
        {
            get => FilterDoc.Assignments;
            set => FilterDoc.Assignments = value;
        }

        public bool ShowNew
        {
            get => FilterDoc.StatusNew;
            set => FilterDoc.StatusNew = value;
        }

        public bool ShowCompleted
        {
            get => FilterDoc.StatusCompleted;
            set => FilterDoc.StatusCompleted = value;
        }

        public bool ShowInProgress
        {
            get => FilterDoc.StatusInProgress;
            set => FilterDoc.StatusInProgress = value;
        }

        public bool ShowCheckedOut
        {
            get => FilterDoc.StatusCheckedOut;
            set => FilterDoc.StatusCheckedOut = value;
        }

        public bool ShowPending
        {
            get => FilterDoc.StatusPended;
            set => FilterDoc.StatusPended = value;
        }

        public bool ShowClosed
        {
            get => FilterDoc.StatusClosed;
            set => FilterDoc.StatusClosed = value;
        }

        public bool ShowUploaded
        {
            get => FilterDoc.StatusUploaded;
            set => FilterDoc.StatusUploaded = value;
        }

        public bool ShowReassigned
        {
            get => FilterDoc.StatusReassigned;
            set => FilterDoc.StatusReassigned = value;
        }

        public bool ShowReview
        {
            get => FilterDoc.StatusReview;
            set => FilterDoc.StatusReview = value;
        }

        public Core.Sys.XWDateTime FromDate
        {
            get => FilterDoc.FromDate;
            set => FilterDoc.FromDate = value;
        }

        public Core.Sys.XWDateTime ToDate
        {
            get => FilterDoc.ToDate;
            set => FilterDoc.ToDate = value;
        }

        public long? MinTotal
        {
            get => FilterDoc.MinTotal;
            set => FilterDoc.MinTotal = value;
        }

        public long? MaxTotal
        {
            get => FilterDoc.MaxTotal;
            set => FilterDoc.MaxTotal = value;
        }

        public bool ShowEstimates
        {
            get => FilterDoc.Estimates;
            set => FilterDoc.Estimates = value;
        }

        public bool ShowFemaFloods
        {
            get => FilterDoc.FemaFloods;
            set => FilterDoc.FemaFloods = value;
        }

        public bool ShowValuations
        {
            get => FilterDoc.Valuations;
            set => FilterDoc.Valuations = value;
        }

        public bool ShowPricingTasks
        {
            get => FilterDoc.PricingTasks;
            set => FilterDoc.PricingTasks = value;
        }

        public bool ShowValuations360
        {
            get => FilterDoc.Valuations360;
            set => FilterDoc.Valuations360 = value;
        }

        public bool ShowXactInfos
        {
            get => FilterDoc.XactInfos;
            set => FilterDoc.XactInfos = value;
        }

        public bool ShowWorkOrders
        {
            get => FilterDoc.WorkOrders;
            set => FilterDoc.WorkOrders = value;
        }

        /// <summary>
        /// Statuses without a matching flag fall to the default and report false.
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
                case ProjectStatus.CheckedOut:
                    return ShowCheckedOut;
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
        /// Statuses without a matching flag are ignored and leave the document unchanged.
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
                case ProjectStatus.CheckedOut:
                    ShowCheckedOut = show;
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
        /// Same save as SaveFilterDoc, keeping only the success flag.
        /// </summary>
        public bool SaveFilter()
        {
            return SaveFilterDoc(out var _);
        }

        /// <summary>
        /// Clears these type flags in memory only; a later save is needed to persist them.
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
            // Cleared before ShouldUseFilter runs, so that method's ExcludeQRAssignments check
            // cannot fire on this path.
            FilterDoc.ExcludeQRAssignments = false;

            doc = null;
            // Without all users, any stored user list is replaced by the current user's code
            // alone.
            if (!FilterDoc.AllUsers)
            {
                var users = new string[] {GlobalXm8StateWrapper.Xm8State.UserCode};
                FilterDoc.SetUsers(users);
            }

            // An empty profile list means all profiles: {} gives AllProfiles true, {"A"} gives
            // false.
            FilterDoc.AllProfiles = !Profiles.Any();

            // UseFilter is recomputed on every save, so it tracks whether any criterion is
            // actually narrowing results.
            FilterDoc.UseSearch = true;
            FilterDoc.UseFilter = ShouldUseFilter();
            FilterDoc.FilterOff = false;

            // Stored under the current user's code, the project-filter data type and this
            // instance's filter name.
            var success = GlobalXm8StateWrapper.Xm8State.CoreTables.UserData.AddOrUpdate(null,
                GlobalXm8StateWrapper.Xm8State.UserCode,
                Core.Interface.ITables.UserDataType.Udtypeprojectfilter,
                GetFilterName(), string.Empty, FilterDoc);
            // The normalizing edits above stay on FilterDoc even when the write fails; only the
            // out value and result differ.
            if (success)
            {
                doc = FilterDoc;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the document as a byte array; if the awaited call throws, IsDirty stays set and
        /// OnUpdateComplete is not run.
        /// </summary>
        public async Task UpdateProjectFilterDoc()
        {
            var networkApi = Shared.Networking.Api.NetworkApi.Resolve<Shared.Networking.Api.IProjectApi>();

            var bytes = Core.Sys.SysConvert.ConvertDocToByteArray(FilterDoc);
            await networkApi.Execute(api => api.UpdateProjectFilterDoc(bytes));

            IsDirty = false;
            OnUpdateComplete?.Invoke();
        }

        /// <summary>
        /// An unrestricted filter (AllProfiles, or an empty list) already covers every profile, so
        /// nothing is added. Otherwise a missing code is appended: {"A"} with "B" becomes {"A","B"}
        /// and returns true; "A" again returns false.
        /// </summary>
        public bool AddProfileToFilterIfNecessary(string profileCode)
        {
            var profiles = Profiles;

            if (AllProfiles || !profiles.Any())
            {
                return false;
            }

            var addedNewProfile = false;
            if (!profiles.Contains(profileCode))
            {
                var newProfiles = profiles.ToList();
                newProfiles.Add(profileCode);
                Profiles = newProfiles.ToArray();

                addedNewProfile = true;
            }

            return addedNewProfile;
        }

        public void SetProfileFilteredState(string profileCode, bool inFilter)
        {
            var profiles = Profiles;
            // Exits early when the profile is already in the requested state, which also prevents
            // duplicate adds.
            if (profiles.Contains(profileCode) == inFilter)
            {
                return;
            }

            var newProfiles = profiles.ToList();
            if (inFilter)
            {
                newProfiles.Add(profileCode);
            }
            else
            {
                // List.Remove drops only the first matching entry.
                newProfiles.Remove(profileCode);
            }

            Profiles = newProfiles.ToArray();
        }

        /// <summary>
        /// Returns true as soon as any criterion narrows the result; the checks are independent, so
        /// their order only decides where evaluation stops.
        /// </summary>
        private bool ShouldUseFilter()
        {
            var filterDoc = FilterDoc;

            // Type flags count only when not all types are enabled, and then only if at least one
            // of them is on; all types off falls through to the later checks.
            if (!filterDoc.AreAllTypesEqualTo(true))
            {
                if (filterDoc.Valuations ||
                    filterDoc.XactInfos ||
                    filterDoc.WorkOrders ||
                    filterDoc.PricingTasks ||
                    filterDoc.FemaFloods)
                {
                    return true;
                }

                if (filterDoc.Estimates || filterDoc.Assignments)
                {
                    return true;
                }
            }

            // A bound of -1 is treated like null: MaxTotal -1 does not count, MaxTotal 500 does.
            if (filterDoc.MaxTotal != null && filterDoc.MaxTotal.Value != -1)
            {
                return true;
            }
            if (filterDoc.MinTotal != null && filterDoc.MinTotal.Value != -1)
            {
                return true;
            }

            if (!filterDoc.ToDate.IsEmpty || !filterDoc.FromDate.IsEmpty)
            {
                return true;
            }

            if (filterDoc.NumDays > 0)
            {
                return true;
            }

            // A partial status selection counts, but one with no statuses included does not.
            if (!filterDoc.AreAllStatusesEqualTo(true) &&
                filterDoc.GetIncludedStatuses().Length > 0)
            {
                return true;
            }

            if (filterDoc.IsCurrentUser)
            {
                return true;
            }

            // A restriction to specific users counts only when the user list is non-empty; the
            // same rule applies to profiles below.
            if (!filterDoc.AllUsers && filterDoc.GetUsers().Length > 0)
            {
                return true;
            }

            if (filterDoc.CurrentProfile)
            {
                return true;
            }
            if (!filterDoc.AllProfiles && filterDoc.GetProfiles().Length > 0)
            {
                return true;
            }

            if (filterDoc.ExcludeQRAssignments)
            {
                return true;
            }

            if (filterDoc.CountryFilter != CountryFilterTypeEnum.None)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rules are added in a fixed order: assignments, statuses, profiles, date range, claim
        /// amount, then one per search string.
        /// </summary>
        public List<FilterRule> GenerateRules(IProfileHelper helper)
        {
            var rules = new List<FilterRule>();

            // With estimates hidden, an AssignmentsFilterRule is added.
            if (!ShowEstimates)
            {
                rules.Add(new AssignmentsFilterRule());
            }

            if (!IsLocal)
            {
                // One StatusFilterRule per DefaultStatuses entry whose flag is on, for non-local
                // filters only.
                var statusRules = from status in DefaultStatuses
                                  where IsShowingStatus(status)
                                  select new StatusFilterRule(status);
                rules.AddRange(statusRules);
            }

            if (AllProfiles == false)
            {
                // One ProfileFilterRule per listed profile; an empty list with AllProfiles false
                // adds none.
                var profileRules = from item in Profiles
                                   select new ProfileFilterRule(item, helper);
                rules.AddRange(profileRules);
            }

            // A single date rule is added when either end is set; the unset end is still passed
            // through.
            if (IsDateSet(FromDate) || IsDateSet(ToDate))
            {
                rules.Add(new DateFilterRule(FromDate, ToDate));
            }

            // Either bound being non-null adds the rule; the rule itself is built without the
            // bounds.
            if (MinTotal != null || MaxTotal != null)
            {
                rules.Add(new ClaimAmountFilterRule());
            }

            if (!string.IsNullOrEmpty(FilterDoc.FilterData))
            {
                // Each '|'-separated piece becomes its own TextFilterRule, empty pieces included:
                // "a||b" gives "a", "" and "b".
                var filters = FilterDoc.FilterData.Split('|');
                foreach (var filter in filters)
                {
                    rules.Add(new TextFilterRule(filter));
                }
            }

            return rules;
        }

        /// <summary>
        /// A null date or one at DateTime.MinValue counts as unset.
        /// </summary>
        private static bool IsDateSet(Core.Sys.XWDateTime date)
        {
            return date != null && date.DateTime != DateTime.MinValue;
        }

        #endregion

        #region IFilterModel

        /// <summary>
        /// Writes AllUsers without a rights check; the ShowAllUsers property applies one.
        /// </summary>
        public void SetShowAllUsers(bool showAll)
        {
            FilterDoc.AllUsers = showAll;
        }

        public bool GetShowAllUsers()
        {
            return FilterDoc.AllUsers;
        }

        /// <summary>
        /// Both directions apply the view-all right, so a user without it always reads false and
        /// can only store false.
        /// </summary>
        public bool ShowAllUsers
        {
            get => UserRightsUtil.CanViewProjectsAll && GetShowAllUsers();
            set => SetShowAllUsers(value && UserRightsUtil.CanViewProjectsAll);
        }

        public ITinyMessengerHub MessengerHub
        {
            get
            {
                // Registers the messenger if needed, then resolves it from the IoC container once
                // and caches it.
                if (_messengerHub == null)
                {
                    TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
                    _messengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
                }

                return _messengerHub;
            }
        }

        /// <summary>
        /// Cleared by UpdateProjectFilterDoc once the network update finishes.
        /// </summary>
        public bool IsDirty { get; set; }
        public void AddSearchString(string search)
        {
            // '|' separates search strings in FilterData, so a string containing it would split
            // into several rules.
            if (search?.Contains("|") == true)
            {
                throw new ArgumentException("search can not contain the | character");
            }
            var combinedFilter = new ProjFilterDoc() {FilterData = search};
            ProjFilterDocExtentions.CombineFilterData(FilterDoc, combinedFilter);
        }

        /// <summary>
        /// Removes only the first exact match and does not save: "a|b|a" without "a" becomes "b|a".
        /// </summary>
        public void RemoveSearchString(string search)
        {
            if (string.IsNullOrEmpty(FilterDoc.FilterData)) return;
            var filters = FilterDoc.FilterData.Split('|').ToList();
            filters.Remove(search);
            FilterDoc.FilterData = string.Join("|", filters);
        }

        /// <summary>
        /// Unlike adding or removing a search string, clearing them saves the filter immediately.
        /// </summary>
        public void ClearSearchStrings()
        {
            FilterDoc.FilterData = null;
            SaveFilter();
        }

        /// <summary>
        /// Turns every type and status flag here off except assignments, estimates and FEMA floods,
        /// clears profiles, dates and totals, and limits to the current user; valuation and other
        /// type flags are untouched and nothing is saved.
        /// </summary>
        public void ResetFilter()
        {
            this.ShowAssignments = true;
            this.ShowEstimates = true;
            this.ShowFemaFloods = true;

            this.ShowInProgress = false;
            this.ShowCheckedOut = false;
            this.ShowCompleted = false;
            this.ShowPending = false;
            this.ShowClosed = false;
            this.ShowUploaded = false;
            this.ShowReassigned = false;
            this.ShowNew = false;
            this.ShowReview = false;

            Profiles = new string[] { };

            this.FromDate = new Core.Sys.XWDateTime();
            this.ToDate = new Core.Sys.XWDateTime();
            this.MinTotal = null;
            this.MaxTotal = null;

            this.ShowAllUsers = false;
        }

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
                // Unknown filter types fall back to the local name.
                default:
                    return LocalFilterName;
            }
        }
        #endregion
    }
}
