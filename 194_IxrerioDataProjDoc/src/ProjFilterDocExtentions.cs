/*
 * Extension and static helpers over ProjFilterDoc. They build a readable summary of a filter,
 * reset it to an all-open or all-cleared baseline, test whether it matches a baseline, apply
 * preset restrictions, merge several filters and turn status flags into ProjectStatus values.
 * SetAll and IsAll mirror each other field by field, so whatever SetAll(x) writes is exactly what
 * IsAll(x) checks. ShowAll, ShowNone, IsShowAll, IsShowNone and CreateEmptyFilter are thin
 * wrappers over that pair. The preset methods call ShowAll first and then override a few fields,
 * so they must run in that order. MergeFilters starts from a copy of the first filter and folds
 * each later one into it, widening the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    public static class ProjFilterDocExtentions
    {
        /// <summary>
        /// When abbr is true, each active criterion adds only its label, and the labels are joined
        /// by ", " on one line. When abbr is false, each criterion gets its own newline-terminated
        /// line listing its values. FilterOff outranks everything else and produces only the off
        /// text.
        /// </summary>
        public static string ToString(this ProjFilterDoc filter, bool abbr)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();

            if (filter.FilterOff)
                ret.Append(RS.PFD_OFF);
            else
            {
                if (filter.UseFilter)
                {
                    //Project Types
                    if (abbr)
                    {
                        // In short form the type label appears only for a mixed selection; all
                        // types on and all types off both add nothing. This is the first possible
                        // text, so it is appended with no separator.
                        if (!filter.AreAllTypesEqualTo(true) && !filter.AreAllTypesEqualTo(false))
                            ret.Append(RS.PFD_PROJ_TYPE);
                    }
                    else
                    {
                        ret.Append(RS.PFD_PROJ_TYPE_CLN + " ");

                        // appended tracks whether a value is already on this line, so AppendString
                        // puts ", " before every value after the first. The builder's length can't
                        // be used for this because the label has already made it non-empty.
                        bool appended = false;
                        if (filter.Estimates)
                        {
                            ret.Append(RS.GLOBAL_ESTIMATES);
                            appended = true;
                        }
                        if (filter.Assignments)
                        {
                            AppendString(ret, appended, RS.GLOBAL_ASSIGNMENTS);
                            appended = true;
                        }
                        if (filter.Valuations)
                        {
                            AppendString(ret, appended, RS.GLOBAL_VALUATIONS);
                            appended = true;
                        }
                        if (filter.Valuations360)
                        {
                            AppendString(ret, appended, RS.GLOBAL_VALUATIONS360);
                            appended = true;
                        }

                        if (filter.XactInfos)
                        {
                            AppendString(ret, appended, RS.PFD_XINFOS);
                            appended = true;
                        }
                        if (filter.WorkOrders)
                        {
                            AppendString(ret, appended, RS.PFD_WO);
                            appended = true;
                        }
                        if (filter.PricingTasks)
                        {
                            AppendString(ret, appended, RS.PRICING_TASKS);
                            appended = true;
                        }

                        // With no type flag set, the line reads the label followed by the none
                        // text.
                        if (!appended)
                            ret.Append(Jalterel.Core.ResourceStrings.Data.RS.NONE);

                        ret.Append("\n");

                    }

                    //Statuses
                    if (abbr)
                    {
                        // The one-argument AppendString adds ", " whenever the builder already
                        // holds text, so in short form the labels join into one comma-separated
                        // line.
                        if (!filter.AreAllStatusesEqualTo(true) && !filter.AreAllStatusesEqualTo(false))
                            AppendString(ret, RS.GLOBAL_STATUS);
                    }
                    else
                    {
                        ret.AppendFormat("{0}: ", RS.GLOBAL_STATUS);

                        bool appended = false;
                        if (filter.StatusInProgress)
                        {
                            ret.Append(Jalterel.Core.ResourceStrings.Data.RS.PR_ST_PROG);
                            appended = true;
                        }
                        if (filter.StatusCompleted)
                        {
                            AppendString(ret, appended, Jalterel.Core.ResourceStrings.Data.RS.PR_ST_COMP);
                            appended = true;
                        }
                        if (filter.StatusReassigned)
                        {
                            AppendString(ret, appended, RS.PFD_REASGN);
                            appended = true;
                        }
                        if (filter.StatusClosed)
                        {
                            AppendString(ret, appended, Jalterel.Core.ResourceStrings.Data.RS.PR_ST_CLOSED);
                            appended = true;
                        }
                        if (filter.StatusReview)
                        {
                            AppendString(ret, appended, Jalterel.Core.ResourceStrings.Data.RS.PR_ST_REVIEW);
                            appended = true;
                        }
                        if (filter.StatusPended)
                        {
                            AppendString(ret, appended, Jalterel.Core.ResourceStrings.Data.RS.PR_ST_PEND);
                            appended = true;
                        }
                        if (filter.StatusUploaded)
                        {
                            AppendString(ret, appended, Jalterel.Core.ResourceStrings.Data.RS.PR_ST_UP);
                            appended = true;
                        }

                        if (!appended)
                            ret.Append(Jalterel.Core.ResourceStrings.Data.RS.NONE);

                        ret.Append("\n");
                    }

                    //Date range.
                    if (!(filter.FromDate.IsEmpty) && !(filter.ToDate.IsEmpty))
                    {
                        if (abbr)
                            AppendString(ret, RS.PFD_DATE_RANGE);
                        else
                            ret.AppendFormat("{0}: {1} - {2}\n", RS.PFD_DATE_RANGE, filter.FromDate.ToShortDateString(), filter.ToDate.ToShortDateString());
                    }
                    else if (filter.NumDays != 0)
                    {
                        if (abbr)
                            AppendString(ret, RS.PFD_PAST_DAYS(filter.NumDays));
                        else
                            ret.AppendFormat("{0}\n", RS.PFD_PAST_DAYS(filter.NumDays));
                    }

                    //Profiles.
                    if (filter.CurrentProfile)
                    {
                        if (abbr)
                            AppendString(ret, RS.PFD_CURR_PROFILE);
                        else
                            ret.AppendFormat("{0}\n", RS.PFD_CURR_PROFILE);
                    }
                    else if (!(filter.AllProfiles))
                    {
                        if (abbr)
                            AppendString(ret, RS.PFD_SEL_PROFILES);
                        else
                            ret.AppendFormat("{0}\n", RS.PFD_SEL_PROFILES);
                    }

                    // The full form lists the names returned by GetUsers, joined with ", ".
                    if (!(filter.AllUsers))
                    {
                        if (abbr)
                            AppendString(ret, RS.PFD_USR);
                        else
                            ret.AppendFormat("{0}: {1}\n", RS.PFD_USR, string.Join(", ", filter.GetUsers()));
                    }

                    // The totals are cast to long and formatted with "c0", which is currency with
                    // no decimal places in the current culture; under en-US, 5000 becomes
                    // "$5,000".
                    if (filter.MaxTotal != null)
                    {
                        string maxTotalStr = RS.PREBUILT_FILTER_SMALL_CLAIMS_DESC(((long)filter.MaxTotal).ToString("c0"));
                        if (abbr)
                            AppendString(ret, maxTotalStr);
                        else
                            ret.AppendFormat("{0}\n", maxTotalStr);
                    }

                    if (filter.MinTotal != null)
                    {
                        string minTotalStr = RS.PREBUILT_FILTER_LARGE_CLAIMS_DESC(((long)filter.MinTotal).ToString("c0"));
                        if (abbr)
                            AppendString(ret, minTotalStr);
                        else
                            ret.AppendFormat("{0}\n", minTotalStr);
                    }
                }


                //Search filter.
                if (filter.UseSearch && filter.FilterData.Length > 0)
                {
                    if (abbr)
                        AppendString(ret, RS.PFD_SEARCH);
                    else
                        ret.AppendFormat("{0}: {1}", RS.PFD_SEARCH, filter.FilterData);
                }
                // Filtering can be on while nothing was written, for example when types and
                // statuses are all on in short form and there are no dates, profiles or users. In
                // that case the no-criteria text is returned instead of an empty string.
                if (ret.Length == 0)
                    ret.Append(RS.PFD_NO_CRITERIA);
            }

            return ret.ToString();
        }

        /// <summary>
        /// Picks the separator from the builder's current content: nothing for the first item and
        /// ", " for every later one.
        /// </summary>
        private static void AppendString(System.Text.StringBuilder str, string toAppend)
        {
            AppendString(str, str.Length > 0, toAppend);
        }

        /// <summary>
        /// hasLength alone decides whether ", " is prefixed, which lets callers pass their own
        /// per-line flag.
        /// </summary>
        private static void AppendString(System.Text.StringBuilder str, bool hasLength, string toAppend)
        {
            str.Append((hasLength ? ", " : "") + toAppend);
        }

        /// <summary>
        /// Turns off the all-users and current-user modes and enables the filter, so that only
        /// listed users match. An existing user list is kept unless it is empty or forceSetUsers is
        /// true. Through the public overloads, a filter already listing "a" keeps "a" when called
        /// with "b".
        /// </summary>
        private static void RestrictForRemote(this ProjFilterDoc filter, string[] users, bool forceSetUsers)
        {
            if (filter.AllUsers)
                filter.AllUsers = false;
            if (filter.IsCurrentUser)
                filter.IsCurrentUser = false;
            if (forceSetUsers || filter.GetUsers().Length == 0)
                filter.SetUsers(users);
            filter.UseFilter = true;
            filter.FilterOff = false;
        }

        public static void RestrictForRemote(this ProjFilterDoc filter, string[] users)
        {
            filter.RestrictForRemote(users, false);
        }

        public static void RestrictForRemote(this ProjFilterDoc filter, string user)
        {
            filter.RestrictForRemote(new string[] { user });
        }

        /// <summary>
        /// on=true turns the filter off and opens every criterion: all users, all profiles, all
        /// types and statuses, no dates, NumDays 0 and null totals. on=false turns the filter on
        /// and clears everything: NumDays and both totals become -1, FilterType becomes FileNumber
        /// and ExcludeQRAssignments becomes true. IsCurrentUser and CurrentProfile are cleared only
        /// when on is false, so ShowAll leaves them untouched. Any field added here has to be
        /// checked in IsAll as well.
        /// </summary>
        private static void SetAll(this ProjFilterDoc filter, bool on)
        {
            filter.FilterOff = on;
            filter.UseFilter = !on;
            filter.UseSearch = !on;
            filter.AllUsers = on;
            if (!on)
                filter.IsCurrentUser = false;
            filter.SetUsers(null);
            filter.AllProfiles = on;
            if (!on)
                filter.CurrentProfile = false;
            filter.SetProfiles(null);
            filter.DateType = on ? ProjFilterDateTypeEnum.None : ProjFilterDateTypeEnum.PastDays;
            filter.FromDate = new Core.Sys.XWDateTime();
            filter.ToDate = new Core.Sys.XWDateTime();
            filter.NumDays = on ? 0 : -1;
            filter.MaxTotal = on ? (long?)null : -1;
            filter.MinTotal = on ? (long?)null : -1;
            filter.NoChangeSinceLastArchived = on;
            filter.ChangedSinceLastFeedback = on;
            filter.SetAllTypes(on);
            filter.SetAllStatuses(on);
            filter.FilterType = on ? ProjFilterTypeEnum.AllProjects : ProjFilterTypeEnum.FileNumber;
            filter.FilterData = String.Empty;
            filter.ExcludeQRAssignments = !on;
        }

        /// <summary>
        /// Compares each field that SetAll writes against the same target values and returns false
        /// at the first mismatch. When on is true, IsCurrentUser and CurrentProfile are not
        /// checked, which matches SetAll leaving them alone in that case.
        /// </summary>
        private static bool IsAll(this ProjFilterDoc filter, bool on)
        {
            if (filter.FilterOff != on)
                return false;
            if (filter.UseFilter == on)
                return false;
            if (filter.UseSearch == on)
                return false;
            if (filter.AllUsers != on)
                return false;
            if (!on && filter.IsCurrentUser)
                return false;
            if (filter.GetUsers().Length != 0)
                return false;
            if (filter.AllProfiles != on)
                return false;
            if (!on && filter.CurrentProfile)
                return false;
            if (filter.GetProfiles().Length != 0)
                return false;
            if (filter.DateType != (on ? ProjFilterDateTypeEnum.None : ProjFilterDateTypeEnum.PastDays))
                return false;
            if (!filter.FromDate.IsEmpty)
                return false;
            if (!filter.ToDate.IsEmpty)
                return false;
            if (filter.NumDays != (on ? 0 : -1))
                return false;
            // This is a lifted comparison on long?, and null equals only null. So on=true requires
            // both totals to be unset, and on=false requires both to be exactly -1.
            if(filter.MaxTotal != (on ? (long?) null : -1))
                return false;
            if(filter.MinTotal != (on ? (long?) null : -1))
                return false;
            if (filter.NoChangeSinceLastArchived != on)
                return false;
            if (filter.ChangedSinceLastFeedback != on)
                return false;
            if (!filter.AreAllTypesEqualTo(on))
                return false;
            if (!filter.AreAllStatusesEqualTo(on))
                return false;
            if (filter.FilterType != (on ? ProjFilterTypeEnum.AllProjects : ProjFilterTypeEnum.FileNumber))
                return false;
            if (filter.FilterData.Length != 0)
                return false;
            if (filter.ExcludeQRAssignments != !on)
                return false;

            return true;
        }

        /// <summary>
        /// Starts from the cleared baseline and then replaces the FileNumber type that baseline
        /// sets. With the default argument the result has FilterType AllProjects, so IsShowNone
        /// returns false for it; it returns true only when false is passed.
        /// </summary>
        public static ProjFilterDoc CreateEmptyFilter(bool defaultToAllProjectsFilterType = true)
        {
            ProjFilterDoc ret = new ProjFilterDoc();
            ret.SetAll(false);
            ret.FilterType = defaultToAllProjectsFilterType ? ProjFilterTypeEnum.AllProjects : ProjFilterTypeEnum.FileNumber;

            return ret;
        }

        public static void ShowAll(this ProjFilterDoc filter)
        {
            filter.SetAll(true);
        }

        public static bool IsShowAll(this ProjFilterDoc filter)
        {
            return filter.IsAll(true);
        }

        public static void ShowNone(this ProjFilterDoc filter)
        {
            filter.SetAll(false);
        }

        /// <summary>
        /// ShowAll sets FilterOff, so the filter is switched back on afterwards for IsCurrentUser
        /// to take effect. Calling ShowAll last would undo these settings.
        /// </summary>
        public static void ShowCurrentUser(this ProjFilterDoc filter)
        {
            filter.ShowAll();
            filter.IsCurrentUser = true;
            filter.FilterOff = false;
            filter.UseFilter = true;
        }

        public static void ShowUnassignedUser(this ProjFilterDoc filter)
        {
            filter.ShowAll();
            // The user list becomes the single entry "|" with AllUsers false. Every other
            // criterion stays as ShowAll left it.
            filter.SetUsers(new string[] { "|" });
            filter.AllUsers = false;
            filter.FilterOff = false;
            filter.UseFilter = true;
        }

        public static void ShowUserAndUnassigned(this ProjFilterDoc filter, string user)
        {
            // Always replaces the user list, whatever it held before, with the given user plus an
            // empty string.
            filter.RestrictForRemote(new string[] { user, String.Empty }, true);
        }

        /// <summary>
        /// Clears every project type and then enables only FemaFloods, searching by project name.
        /// All other criteria stay at the ShowAll state.
        /// </summary>
        public static void SetFema(this ProjFilterDoc filter)
        {
            filter.ShowAll();
            filter.SetAllTypes(false);
            filter.FemaFloods = true;
            filter.FilterOff = false;
            filter.UseFilter = true;
            filter.AllProfiles = true;//Always show all profiles for FEMA Floods so we don't have to worry about it.
            filter.FilterType = ProjFilterTypeEnum.ProjectName;
        }

        public static bool IsShowNone(this ProjFilterDoc filter)
        {
            return filter.IsAll(false);
        }

        /// <summary>
        /// Returns true when the filter restricts nothing: either it is off, or every criterion
        /// under UseFilter is at its open value and there is no active search text. Unlike
        /// IsShowAll, it ignores the UseFilter and UseSearch flags themselves but also checks
        /// CountryFilter. When UseFilter is false, the criteria block is skipped entirely.
        /// </summary>
        public static bool AllCriteriaOn(this ProjFilterDoc filter)
        {
            if (filter.FilterOff)
                return true;
            
            if (filter.UseFilter)
            {
                if (!filter.AllUsers)
                    return false;
                if (!filter.AllProfiles)
                    return false;
                if (!filter.NoChangeSinceLastArchived || !filter.ChangedSinceLastFeedback)
                    return false;
                if (!filter.AreAllTypesEqualTo(true))
                    return false;
                if (!filter.FromDate.IsEmpty || !filter.ToDate.IsEmpty)
                    return false;
                if (filter.NumDays != 0)
                    return false;
                if (filter.FilterType != ProjFilterTypeEnum.AllProjects)
                    return false;
                if (!filter.AreAllStatusesEqualTo(true))
                    return false;
                if (filter.ExcludeQRAssignments)
                    return false;
                if (filter.CountryFilter != Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum.None)
                    return false;
                if (filter.MaxTotal != null || filter.MinTotal != null)
                    return false;
            }

            if (filter.UseSearch && filter.FilterData.Length > 0)
                return false;
            
            return true;
        }

        /// <summary>
        /// Returns null for a null or empty list. Otherwise the result is a new filter assigned
        /// from the first element, and the later elements are only read. Merging widens the result:
        /// users and profiles are unioned, the earliest FromDate and latest ToDate are kept,
        /// NumDays takes the larger value, type and status flags are ORed, and ExcludeQRAssignments
        /// is ANDed.
        /// </summary>
        public static ProjFilterDoc MergeFilters(List<ProjFilterDoc> docs)
        {
            if (docs == null || docs.Count == 0)
                return null;

            ProjFilterDoc filter = CreateEmptyFilter();
            filter.Assign(docs[0]);

            for (int i = 1; i < docs.Count; i++)
            {
                ProjFilterDoc curDoc = docs[i];

                // A current-user selection on either side wins and clears the explicit list.
                // Otherwise, if either side lists users, the result is their union without
                // duplicates, so {a,b} and {b,c} give {a,b,c}. If neither side lists users, the
                // result is all users. Profiles below follow the same rule.
                if (filter.IsCurrentUser || curDoc.IsCurrentUser)
                {
                    filter.SetUsers(new string[] { });
                    filter.IsCurrentUser = true;
                }
                else if (filter.GetUsers().Length != 0 || curDoc.GetUsers().Length != 0)
                {
                    filter.IsCurrentUser = false;
                    filter.AllUsers = false;
                    List<string> users = new List<string>(filter.GetUsers());
                    List<string> curDocUsers = new List<string>(curDoc.GetUsers());
                    users = users.Union(curDocUsers).ToList();
                    filter.SetUsers(users.ToArray());
                }
                else
                    filter.AllUsers = true;

                if (filter.CurrentProfile || curDoc.CurrentProfile)
                {
                    filter.SetProfiles(new string[] { });
                    filter.CurrentProfile = true;
                }
                else if (filter.GetProfiles().Length != 0 || curDoc.GetProfiles().Length != 0)
                {
                    filter.CurrentProfile = false;
                    filter.AllProfiles = false;
                    List<string> profiles = new List<string>(filter.GetProfiles());
                    List<string> curDocProfiles = new List<string>(curDoc.GetProfiles());
                    profiles = profiles.Union(curDocProfiles).ToList();
                    filter.SetProfiles(profiles.ToArray());
                }
                else
                    filter.AllProfiles = true;

                // The result uses PastDays if either side does; otherwise it uses None.
                filter.DateType = (filter.DateType == ProjFilterDateTypeEnum.PastDays || curDoc.DateType == ProjFilterDateTypeEnum.PastDays) ? ProjFilterDateTypeEnum.PastDays : ProjFilterDateTypeEnum.None;
                // An empty FromDate in the result takes the first set value; after that the
                // earlier date is kept. ToDate below keeps the later one.
                if (!curDoc.FromDate.IsEmpty)
                {
                    if (filter.FromDate.IsEmpty || filter.FromDate.CompareTo(curDoc.FromDate) > 0)
                        filter.FromDate = curDoc.FromDate;
                }

                if (!curDoc.ToDate.IsEmpty)
                {
                    if (filter.ToDate.IsEmpty || filter.ToDate.CompareTo(curDoc.ToDate) < 0)
                        filter.ToDate = curDoc.ToDate;
                }


                // A null or -1 in curDoc is ignored. MaxTotal keeps the larger value, so 5000 then
                // 8000 gives 8000. MinTotal keeps the smaller value and also replaces a result
                // value of -1, so -1 then 2000 gives 2000, and a further 1500 gives 1500.
                if (curDoc.MaxTotal != null && curDoc.MaxTotal != -1 &&
                    (filter.MaxTotal == null || curDoc.MaxTotal > filter.MaxTotal)
                )
                    filter.MaxTotal = curDoc.MaxTotal;

                if (curDoc.MinTotal != null && curDoc.MinTotal != -1 &&
                   (filter.MinTotal == null || filter.MinTotal == -1 || curDoc.MinTotal < filter.MinTotal)
                )
                    filter.MinTotal = curDoc.MinTotal;

                // Compares plain numbers, so 30 and 90 give 90, and 0 or -1 lose to any positive
                // count.
                filter.NumDays = Math.Max(filter.NumDays, curDoc.NumDays);
                filter.Assignments = filter.Assignments || curDoc.Assignments;
                filter.Estimates = filter.Estimates || curDoc.Estimates;
                // Stays true only if every filter in the list excludes QR assignments.
                filter.ExcludeQRAssignments = filter.ExcludeQRAssignments && curDoc.ExcludeQRAssignments;
                filter.FemaFloods = filter.FemaFloods || curDoc.FemaFloods;
                filter.PricingTasks = filter.PricingTasks || curDoc.PricingTasks;
                filter.StatusClosed = filter.StatusClosed || curDoc.StatusClosed;
                filter.StatusCompleted = filter.StatusCompleted || curDoc.StatusCompleted;
                filter.StatusInProgress = filter.StatusInProgress || curDoc.StatusInProgress;
                filter.StatusNew = filter.StatusNew || curDoc.StatusNew;
                filter.StatusPended = filter.StatusPended || curDoc.StatusPended;
                filter.StatusReassigned = filter.StatusReassigned || curDoc.StatusReassigned;
                filter.StatusReview = filter.StatusReview || curDoc.StatusReview;
                filter.StatusUploaded = filter.StatusUploaded || curDoc.StatusUploaded;
                filter.Valuations = filter.Valuations || curDoc.Valuations;
                filter.Valuations360 = filter.Valuations360 || curDoc.Valuations360;
                filter.WorkOrders = filter.WorkOrders || curDoc.WorkOrders;
                filter.XactInfos = filter.XactInfos || curDoc.XactInfos;

                // Search texts are joined with "|" in list order.
                CombineFilterData(filter, curDoc);
            }

            // If no status is selected after merging, all statuses are switched on; types follow
            // the same rule below.
            if (filter.AreAllStatusesEqualTo(false))
                filter.SetAllStatuses(true);

            if (filter.AreAllTypesEqualTo(false))
                filter.SetAllTypes(true);

            return filter;
        }

        /// <summary>
        /// Writes only into firstDoc, and returns without change if either document is null. An
        /// empty first text takes the second text as is. An empty second text keeps the first.
        /// Otherwise the two are joined, so "A" and "B" become "A|B".
        /// </summary>
        public static void CombineFilterData(ProjFilterDoc firstDoc, ProjFilterDoc secondDoc)
        {
            if (firstDoc == null || secondDoc == null)
                return;

            if (String.IsNullOrEmpty(firstDoc.FilterData))
            {
                firstDoc.FilterData = secondDoc.FilterData;
                return;
            }

            firstDoc.FilterData = String.IsNullOrEmpty(secondDoc.FilterData) ? firstDoc.FilterData : String.Format("{0}|{1}", firstDoc.FilterData, secondDoc.FilterData);
        }

        /// <summary>
        /// Each status flag expands into one or more ProjectStatus values, in the order the flags
        /// are checked; StatusInProgress alone adds nine. StatusReassigned adds IAPending only if
        /// StatusInProgress has not already added it, so that value appears once. StatusReview maps
        /// to IADraft. With no flags set, the result is an empty array.
        /// </summary>
        [NotNull]
        public static ProjectStatus[] GetIncludedStatuses(this ProjFilterDoc filter)
        {
            List<ProjectStatus> statusList = new List<ProjectStatus>();
            if (filter.StatusNew)
            {
                statusList.Add(ProjectStatus.New);
                statusList.Add(ProjectStatus.XDelete);
            }
            if (filter.StatusInProgress)
            {
                statusList.Add(ProjectStatus.InProgress);
                statusList.Add(ProjectStatus.Silence);
                statusList.Add(ProjectStatus.IAAccepted);
                statusList.Add(ProjectStatus.IAPending);
                statusList.Add(ProjectStatus.IADeclined);
                statusList.Add(ProjectStatus.ReOpen);
                statusList.Add(ProjectStatus.Reconcile);
                statusList.Add(ProjectStatus.SelfUpload);
                statusList.Add(ProjectStatus.LegacyComplete);
            }
            if (filter.StatusPended)
                statusList.Add(ProjectStatus.Pended);
            if (filter.StatusReassigned)
            {
                statusList.Add(ProjectStatus.Reassigned);
                if (!statusList.Contains(ProjectStatus.IAPending))
                    statusList.Add(ProjectStatus.IAPending);
            }
            if (filter.StatusCompleted)
                statusList.Add(ProjectStatus.Completed);
            if (filter.StatusUploaded)
                statusList.Add(ProjectStatus.Uploaded);
            if (filter.StatusClosed)
                statusList.Add(ProjectStatus.Closed);
            if (filter.StatusReview)
                statusList.Add(ProjectStatus.IADraft);

            return statusList.ToArray();
        }
    }
}
