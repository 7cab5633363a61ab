/*
 * Keeps the settings of a project list filter as attributes of a PROJ_FILTER XML element, read and
 * written through typed properties over the base XactDoc Read and Write helpers. It also turns
 * those settings into a readable description, a list of included project statuses and a few
 * presets. SetAll and IsAll are the shared core: ShowAll, ShowNone and the constructors write
 * every criterion at its widest or narrowest value, and IsShowAll and IsShowNone test that same
 * list. Several setters keep pairs of flags exclusive, and user and profile lists are each stored
 * as one '|'-joined string. The same file also holds ProjItem, a profile and project code pair,
 * and InspectAuditDoc, an AUDIT_DOC element whose child documents are created lazily.
 */
using System;
using System.Text;

using Core.Data;
using Core.Sys;

using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	#region ProjFilterDoc

	/// <summary>
	/// Contains information form the Project Filter
	/// </summary>
	/// <review status='reviewed'/>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ProjFilterDoc : XactDoc
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ProjFilterDoc() : base(TAG_NAME) { SetAll(true); }
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="peer">Peer to clone</param>
		/// <review status='reviewed'/>
		public ProjFilterDoc([NotNull] ProjFilterDoc peer) : base(peer) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent</param>
		public ProjFilterDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { SetAll(true); }

		#endregion

		#region Implementation

		/// <summary/>
		/// <review status='reviewed'/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		
		/// <summary/>
		/// <review status='reviewed'/>
		public bool FilterOff { get { return ReadBool(ATTR_FILTER_OFF); } set { Write(ATTR_FILTER_OFF, value); } }
		/// <summary/>
		public bool UseFilter { get { return ReadBool(ATTR_USE_FILTER); } set { Write(ATTR_USE_FILTER, value); } }
		/// <summary/>
		public bool UseSearch { get { return ReadBool(ATTR_USE_SEARCH); } set { Write(ATTR_USE_SEARCH, value); } }
		/// <summary/>
		public bool AllUsers 
		{ 
			get { return ReadBool(ATTR_ALL_USERS); } 
			set 
			{ 
				Write(ATTR_ALL_USERS, value);

				// Turning AllUsers on clears IsCurrentUser. The nested setter receives false, so
				// its own check does not fire and the two setters never call each other in a loop.
				// Turning AllUsers off leaves IsCurrentUser as it was, so both flags may be false.
				if ( value )
					IsCurrentUser = false;
			} 
		}
		/// <summary/>
		public bool IsCurrentUser 
		{ 
			get { return ReadBool(ATTR_CURRENT_USER); } 
			set 
			{ 
				Write(ATTR_CURRENT_USER, value);

				// Mirrors the rule in AllUsers: choosing the current user turns AllUsers off,
				// while clearing this flag changes nothing else.
				if ( value )
					AllUsers = false;
			} 
		}
		/// <summary>
		/// Holds the raw '|'-joined user names; code outside the class reaches it only through
		/// GetUsers and SetUsers, which do the joining and splitting.
		/// </summary>
		private string Users { get { return ReadString(ATTR_USERS); } set { Write(ATTR_USERS, value); } }
		/// <summary/>
		/// <review status='reviewed'/>
		public string[] GetUsers()
		{
			string users = this.Users;
			// An empty stored value must return an empty array, because Split on an empty string
			// would give one empty name. Otherwise "a|b" yields {"a", "b"}.
			if ( users.Length == 0 )
				return new string[0];
			else
				return users.Split('|');

		}
		/// <summary/>
		public void SetUsers(string[] userSet)
		{
			string users = string.Empty;
			// Names are stored as one '|'-joined string, so a name containing '|' comes back split
			// into parts. A null array stores an empty string, as in SetProfiles.
			if ( userSet != null && userSet.Length > 0 )
				users = String.Join("|", userSet);
			// An empty array also stores an empty string, which GetUsers turns back into an empty
			// array.
			this.Users = users;
			
		}
		/// <summary/>
		public bool AllProfiles 
		{ 
			get { return ReadBool(ATTR_ALL_PROFILES); } set { Write(ATTR_ALL_PROFILES, value); 

			// Same exclusivity as AllUsers: !value is false inside this branch, so turning
			// AllProfiles on clears CurrentProfile, and turning it off touches nothing else.
			if ( value )
				CurrentProfile = !value; } 

		}
		/// <summary/>
		public bool CurrentProfile 
		{ 
			get { return ReadBool(ATTR_CURRENT_PROFILE); } 
			set 
			{ 
				Write(ATTR_CURRENT_PROFILE, value); 
				// Choosing the current profile clears AllProfiles; !value is always false inside
				// this branch, and the nested setter does not fire back.
				if ( value ) 
					AllProfiles = !value; 
			} 
		}
		/// <summary>
		/// Raw '|'-joined profile names, reached from outside only through GetProfiles and
		/// SetProfiles, in the same way as Users.
		/// </summary>
		private string Profiles 
		{ 
			get { return ReadString(ATTR_PROFILES); } 
			set  { Write(ATTR_PROFILES, value); } 
		}


		/// <summary/>
		/// <review status='reviewed'/>
		public string[] GetProfiles()
		{
			string profiles = this.Profiles;
			// The empty case returns an empty array rather than one empty profile name, as in
			// GetUsers.
			if ( profiles.Length ==0 )
				return new string[0];
			else
				return profiles.Split('|');
		}
		/// <summary/>
		public void SetProfiles(string[] profs)
		{
			string profiles = string.Empty;
			// A null or empty array stores an empty string, so GetProfiles returns an empty array
			// for both.
			if ( profs != null && profs.Length > 0 )
				profiles = String.Join("|", profs);
			this.Profiles = profiles;
		}
		/// <summary/>
		public ProjFilterDateTypeEnum DateType { get { return (ProjFilterDateTypeEnum) ReadInt(ATTR_DATE_TYPE); } set { Write(ATTR_DATE_TYPE, (int) value); } }
		/// <summary/>
		public XWDateTime FromDate { get { return ReadDateTime(ATTR_FROM_DATE); } set { Write(ATTR_FROM_DATE, value); } }
		/// <summary/>
		public XWDateTime ToDate { get { return ReadDateTime(ATTR_TO_DATE); } set { Write(ATTR_TO_DATE, value); } }
		/// <summary/>
		public int NumDays { get { return ReadInt(ATTR_NUM_DAYS); } set { Write(ATTR_NUM_DAYS, value); } }
		/// <summary>Largest estimate total shown (small claims); null while no such filter is set.</summary>
		public long? MaxTotal { get { return AttributeExists(ATTR_MAX_TOTAL) ? ReadLong(ATTR_MAX_TOTAL) : (long?)null; } set { if (value.HasValue) Write(ATTR_MAX_TOTAL, value.Value); else RemoveAttribute(ATTR_MAX_TOTAL); } }
		/// <summary>Smallest estimate total shown (large claims); null while no such filter is set.</summary>
		public long? MinTotal { get { return AttributeExists(ATTR_MIN_TOTAL) ? ReadLong(ATTR_MIN_TOTAL) : (long?)null; } set { if (value.HasValue) Write(ATTR_MIN_TOTAL, value.Value); else RemoveAttribute(ATTR_MIN_TOTAL); } }
		/// <summary/>
		public Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum CountryFilter { get { return (Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum)ReadInt(ATTR_COUNTRY_FILTER); } set { Write(ATTR_COUNTRY_FILTER, (int)value); } }
		/// <summary/>
		public bool NoChangeSinceLastArchived { get { return ReadBool(ATTR_LAST_ARCH); } set { Write(ATTR_LAST_ARCH, value); } }
		/// <summary/>
		public bool ChangedSinceLastFeedback { get { return ReadBool(ATTR_LAST_FEEDBACK); } set { Write(ATTR_LAST_FEEDBACK, value); } }
		/// <summary/>
		public bool Valuations { get { return ReadBool(ATTR_VALUATIONS); } set { Write(ATTR_VALUATIONS, value); } }
		/// <summary/>
		public bool Estimates { get { return ReadBool(ATTR_ESTIMATES); } set { Write(ATTR_ESTIMATES, value); } }
		/// <summary/>
		public bool FemaFloods { get { return ReadBool(ATTR_FEMA_FLOODS); } set { Write(ATTR_FEMA_FLOODS, value); } }
		/// <summary/>
		public bool Assignments { get { return ReadBool(ATTR_ASSIGNMENTS); } set { WriteEmptyIsSig(ATTR_ASSIGNMENTS, value); } }
		/// <summary/>
		public bool PricingTasks { get { return ReadBool(ATTR_PRICING_TASKS); } set { Write(ATTR_PRICING_TASKS, value); } }
		/// <summary/>
		public bool Valuations360 { get { return ReadBool(ATTR_VALUATIONS360); } set { Write(ATTR_VALUATIONS360, value); } }
		/// <summary/>
		public bool XactInfos { get { return ReadBool(ATTR_XACTINFOS); } set { Write(ATTR_XACTINFOS, value); } }
		/// <summary/>
		public bool WorkOrders { get { return ReadBool(ATTR_WORKORDERS); } set { Write(ATTR_WORKORDERS, value); } }
		/// <summary/>
		/// <review status='reviewed'/>
		public void SetAllTypes(bool on)
		{
			// Sets the eight project-type flags in one chained assignment; each setter writes its
			// own attribute, Assignments through WriteEmptyIsSig.
			Valuations = Valuations360 = Estimates = Assignments = XactInfos = WorkOrders = PricingTasks = FemaFloods = on;
		}
		/// <summary/>
		/// <review status='reviewed'/>
		public bool AreAllTypesEqualTo(bool on)
		{
			// True only when all eight type flags equal on. A mix gives false for both true and
			// false, which ToString(true) uses to decide whether types restrict the list.
			return Valuations == on
				&& Valuations360 == on
				&& Estimates == on
				&& Assignments == on
				&& XactInfos == on
				&& WorkOrders == on
				&& PricingTasks == on
				&& FemaFloods == on;
		}
		/// <summary/>
		/// <review status='reviewed'/>
		public bool ExcludeQRAssignments { get { return ReadBool(ATTR_EXCLUDE_QR_ASSIGNMENTS); } set { Write(ATTR_EXCLUDE_QR_ASSIGNMENTS, value); } }
		/// <summary/>
		/// <review status='reviewed'/>
		public bool StatusNew { get { return ReadBool(ATTR_STATUS_NEW); } set { Write(ATTR_STATUS_NEW, value); } }
		/// <summary/>
		public bool StatusInProgress { get { return ReadBool(ATTR_STATUS_IN_PROGRESS); } set { Write(ATTR_STATUS_IN_PROGRESS, value); } }
		/// <summary/>
		public bool StatusPended { get { return ReadBool(ATTR_STATUS_PENDED); } set { Write(ATTR_STATUS_PENDED, value); } }
		/// <summary/>
		public bool StatusUploaded { get { return ReadBool(ATTR_STATUS_UPLOADED); } set { Write(ATTR_STATUS_UPLOADED, value); } }
		/// <summary/>
		public bool StatusReassigned { get { return ReadBool(ATTR_STATUS_REASSIGNED); } set { Write(ATTR_STATUS_REASSIGNED, value); } }
		/// <summary/>
		public bool StatusCompleted { get { return ReadBool(ATTR_STATUS_COMPLETED); } set { Write(ATTR_STATUS_COMPLETED, value); } }
		/// <summary/>
		public bool StatusClosed { get { return ReadBool(ATTR_STATUS_CLOSED); } set { Write(ATTR_STATUS_CLOSED, value); } }

		/// <summary/>
		public bool StatusReview { get { return ReadBool(ATTR_STATUS_REVIEW); } set { Write(ATTR_STATUS_REVIEW, value); } }

		/// <summary>Whether checked-out projects show; named by Shared's project filter (ShowCheckedOut).</summary>
		public bool StatusCheckedOut { get { return ReadBool(ATTR_STATUS_CHECKED_OUT); } set { Write(ATTR_STATUS_CHECKED_OUT, value); } }

		/// <summary/>
		/// <review status='reviewed'/>
		public void SetAllStatuses(bool on)
		{
			// Sets eight status flags. StatusCheckedOut is not among them, so ShowAll, ShowNone
			// and SetFema leave it as it was.
			StatusNew = StatusInProgress = StatusPended = StatusReassigned = StatusCompleted = StatusClosed = StatusReview = StatusUploaded = on;
		}
		/// <summary/>
		public bool AreAllStatusesEqualTo(bool on)
		{
			// Checks the same eight flags that SetAllStatuses writes, so the two stay paired;
			// StatusCheckedOut does not affect the result.
			return 
				StatusNew == on 
				&& StatusInProgress == on 
				&& StatusPended == on 
				&& StatusReassigned == on 
				&& StatusCompleted == on 
				&& StatusClosed == on
				&& StatusUploaded == on
				&& StatusReview == on;
		}
		/// <summary/>
		/// <review status='reviewed'/>
		public ProjFilterTypeEnum FilterType { get { return (ProjFilterTypeEnum) ReadInt(ATTR_TYPE); } set { Write(ATTR_TYPE, (int) value); } }
		/// <summary/>
		/// <review status='reviewed'/>
		public string FilterData { get { return ReadString(ATTR_DATA); } set { Write(ATTR_DATA, value); } }

		/// <summary>
		/// The name a saved filter is listed under (the dashboard's filter chips show it).
		/// </summary>
		public string Name { get { return ReadString(ATTR_NAME); } set { Write(ATTR_NAME, value); } }

		/// <summary>
		/// The short description shown on a saved filter's card.
		/// </summary>
		public string ShortDescription { get { return ReadString(ATTR_SHORT_DESC); } set { Write(ATTR_SHORT_DESC, value); } }
		/// <summary/>
		public string AssociatedEstimate { get { return ReadString(ATTR_ASSOCIATED_ESTIMATE); } set { Write(ATTR_ASSOCIATED_ESTIMATE, value); } }
		/// <summary/>
		/// <review status='reviewed'/>
		public void Assign([NotNull] ProjFilterDoc peer) { base.Assign(peer); }
		/// <summary/>
		/// <review status='reviewed'/>
		public override string ToString()
		{
			// The default text is the full, multi-line form.
			return ToString(false);
		}
		/// <summary/>
		public string ToString(bool abbr)
		{
			// Builds either a full description, with one line per criterion group ending in "\n",
			// or an abbreviated comma-separated list naming only the criteria that restrict the
			// list.
			StringBuilder desc = new StringBuilder();
			// A switched-off filter is described by RS.PFD_OFF alone; no other criterion is looked
			// at.
			if ( FilterOff )
			{
				desc.Append(RS.PFD_OFF);
			}
			else
			{
				// Type, status, date, profile and user criteria count only while UseFilter is set;
				// search text is handled separately below.
				if ( UseFilter )
				{
					if ( abbr )
					{
						// In abbreviated form types are named only when mixed; all on and all off
						// are both left unmentioned.
						if ( !AreAllTypesEqualTo(true) && !AreAllTypesEqualTo(false) )
							desc.Append(RS.PFD_PROJ_TYPE);
					}
					else
					{
						desc.Append(RS.PFD_PROJ_TYPE_CLN + " ");

						// first becomes true once the first type has been appended, and from then
						// on each later type is preceded by ", ". For example, Estimates and
						// Valuations on gives RS.GLOBAL_ESTIMATES, then ", ", then
						// RS.GLOBAL_VALUATIONS.
						bool first = false;

						if ( Estimates )
						{
							desc.Append(RS.GLOBAL_ESTIMATES);
							first = true;
						}
						if ( Assignments )
						{
							desc.Append((first ? ", " : "") + RS.GLOBAL_ASSIGNMENTS);
							first = true;
						}
						if ( Valuations )
						{
							desc.Append((first ? ", " : "") + RS.GLOBAL_VALUATIONS); 
							first = true;
						}
						if ( Valuations360 )
						{
							desc.Append((first ? ", " : "") + RS.GLOBAL_VALUATIONS360); 
							first = true;
						}
						if ( XactInfos )
						{
							desc.Append((first ? ", " : "") + RS.PFD_XINFOS);
							first = true;
						}
						if ( WorkOrders)
						{
							desc.Append((first ? ", " : "") + RS.PFD_WO);
							first = true;
						}
						if ( PricingTasks )
						{
							desc.Append((first ? ", " : "") + RS.PRICING_TASKS);
							first = true;
						}

						// None of the listed type flags was set, so the line reads RS.NONE.
						if ( !first )
							desc.Append(RS.NONE);

						desc.Append("\n");
					}

					if ( abbr )
					{
						// Status follows the same mixed-only rule; the separator is added only if
						// something was written before it.
						if ( !AreAllStatusesEqualTo(true) && !AreAllStatusesEqualTo(false) )
							desc.Append((desc.Length > 0 ? ", " : "") + RS.GLOBAL_STATUS);

					}
					else
					{
						desc.AppendFormat("{0}: ", RS.GLOBAL_STATUS);

						// Same separator scheme as the type list, restarted for statuses.
						bool first = false;

						if ( StatusInProgress )
						{
							desc.Append(RS.PR_ST_PROG);
							first = true;
						}
						if ( StatusCompleted )
						{
							desc.Append((first ? ", " : "") + RS.PR_ST_COMP);
							first = true;
						}
						if ( StatusReassigned )
						{
							desc.Append((first ? ", " : "") + RS.PFD_REASGN);
							first = true;
						}
						if ( StatusClosed )
						{
							desc.Append((first ? ", " : "") + RS.PR_ST_CLOSED);
							first = true;
						}
						if ( StatusReview )
						{
							desc.Append((first ? ", " : "") + RS.PR_ST_REVIEW);
							first = true;
						}
						if ( StatusPended )
						{
							desc.Append((first ? ", " : "") + RS.PR_ST_PEND);
							first = true;
						}
						if ( StatusUploaded )
						{
							desc.Append((first ? ", " : "") + RS.PR_ST_UP);
							first = true;
						}

						if ( !first )
							desc.Append(RS.NONE);

						desc.Append("\n");
					}

					// A date range needs both ends set. Otherwise a nonzero NumDays is described
					// as a count of past days, and with neither, no date text is written.
					if ( !FromDate.IsEmpty && !ToDate.IsEmpty )
					{
						if ( abbr )
							desc.Append((desc.Length > 0 ? ", " : "") + RS.PFD_DATE_RANGE);
						else
							desc.AppendFormat("{0}: {1} - {2}\n", RS.PFD_DATE_RANGE, FromDate.ToShortDateString(), ToDate.ToShortDateString());
					}
					else if ( NumDays != 0 )
					{
						if ( abbr )
							desc.Append((desc.Length > 0 ? ", " : "") + RS.PFD_PAST_DAYS(NumDays));
						else
							desc.AppendFormat("{0}\n", RS.PFD_PAST_DAYS(NumDays));
					}

					// CurrentProfile takes precedence; selected profiles are mentioned only when
					// neither the current profile nor all profiles is chosen.
					if ( CurrentProfile )
					{
						if ( abbr )
							desc.Append((desc.Length > 0 ? ", " : "") + RS.PFD_CURR_PROFILE);
						else
							desc.AppendFormat("{0}\n", RS.PFD_CURR_PROFILE);
					}
					else if ( !AllProfiles )
					{
						if ( abbr )
							desc.Append((desc.Length > 0 ? ", " : "") + RS.PFD_SEL_PROFILES);
						else
							desc.AppendFormat("{0}\n", RS.PFD_SEL_PROFILES);
					}

					// In full form the chosen user names are listed, joined by ", " from GetUsers;
					// an empty list leaves the name part blank.
					if ( !AllUsers )
					{
						if ( abbr )
							desc.Append((desc.Length > 0 ? ", " : "") + RS.PFD_USR);
						else
							desc.AppendFormat("{0}: {1}\n", RS.PFD_USR, string.Join(", ", GetUsers()));
					}
				
				}

				// Search text is described whenever UseSearch is set and text exists, even when
				// UseFilter is off.
				if ( UseSearch && FilterData.Length > 0 )
				{
					if ( abbr )
						desc.Append((desc.Length > 0 ? ", " : "") + RS.PFD_SEARCH);
					else
						desc.AppendFormat("{0}: {1}", RS.PFD_SEARCH, FilterData);
				}

				// If nothing restricting was found, the text says there are no criteria rather
				// than staying empty.
				if ( desc.Length == 0 )
					desc.Append(RS.PFD_NO_CRITERIA);
			}

			return desc.ToString();

		}
		/// <summary/>
		public void RestrictForRemote(string user)
		{
			// Narrows the filter to an explicit user list. The all-users and current-user choices
			// are cleared first; each setter only clears the other flag when given true, so both
			// end up false.
			if ( this.AllUsers )
				this.AllUsers = false;

			if ( this.IsCurrentUser )
				this.IsCurrentUser = false;

			// The given user is added only when no users are stored; an existing list is kept
			// unchanged and user is not added to it.
			if ( this.GetUsers().Length == 0 )
				this.SetUsers(new string[] {user});

			// Forces the filter on, so the user restriction is counted by ToString and
			// AllCriteriaOn.
			this.UseFilter = true;
			this.FilterOff = false;
		}
		/// <summary/>
		/// <review status='reviewed'/>
		private void SetAll(bool on)
		{
			// Sets every criterion to its widest value (on true) or its narrowest (on false). The
			// default and parent constructors call SetAll(true), while the copy constructor keeps
			// the peer's values. IsAll checks exactly these values, so any change here must be
			// matched there.
			FilterOff = on;
			UseFilter = !on;
			UseSearch = !on;
			// With on true the AllUsers setter clears IsCurrentUser itself; with on false it does
			// not, so IsCurrentUser is cleared explicitly. The profile pair below follows the same
			// pattern.
			AllUsers = on;
			if(!on)
				IsCurrentUser = false;
			// Users and Profiles are written through their private properties, storing empty
			// lists.
			Users = string.Empty;
			AllProfiles = on;
			if(!on)
				CurrentProfile = false;
			Profiles = string.Empty;
			// The narrowest preset uses LastChange dates, NumDays -1 and a ProjectName search type
			// with no text, against None, 0 and None for show-all.
			DateType = on ? ProjFilterDateTypeEnum.None : ProjFilterDateTypeEnum.LastChange; 
			// Both dates are reset to new XWDateTime values; IsAll then expects FromDate.IsEmpty
			// and ToDate.IsEmpty to be true.
			FromDate = new XWDateTime();
			ToDate = new XWDateTime();
			NumDays = on ? 0 : -1;
			NoChangeSinceLastArchived = on;
			ChangedSinceLastFeedback = on;
			SetAllTypes(on);
			SetAllStatuses(on);
			FilterType = on ? ProjFilterTypeEnum.None : ProjFilterTypeEnum.ProjectName;
			FilterData = string.Empty;
			// QR assignments are excluded only in the narrowest preset.
			ExcludeQRAssignments = !on;
		}
		/// <summary/>
		/// <review status='reviewed'/>
		private bool IsAll(bool on)
		{
			// Returns false at the first criterion that differs from what SetAll(on) writes; the
			// checks follow SetAll in the same order.
			if ( FilterOff != on )
				return false;
			if ( UseFilter != !on )
				return false;
			if ( UseSearch != !on )
				return false;
			if ( AllUsers != on )
				return false;
			// IsCurrentUser is tested only for on false. For on true, AllUsers is checked instead
			// and IsCurrentUser is not read. CurrentProfile is treated the same way below.
			if ( !on && IsCurrentUser )
				return false;
			if ( Users.Length != 0 )
				return false;
			if ( AllProfiles != on )
				return false;
			if ( !on && CurrentProfile )
				return false;
			if ( Profiles.Length != 0 )
				return false;
			if ( DateType != (on ? ProjFilterDateTypeEnum.None : ProjFilterDateTypeEnum.LastChange) )
				return false;
			if ( !FromDate.IsEmpty )
				return false;
			if ( !ToDate.IsEmpty )
				return false;
			if ( NumDays != (on ? 0 : -1) )
				return false;
			if ( NoChangeSinceLastArchived != on )
				return false;
			if ( ChangedSinceLastFeedback != on )
				return false;
			if ( !AreAllTypesEqualTo(on) )
				return false;
			if ( !AreAllStatusesEqualTo(on) )
				return false;
			if ( FilterType != (on ? ProjFilterTypeEnum.None : ProjFilterTypeEnum.ProjectName) )
				return false;
			if ( FilterData.Length != 0 )
				return false;
			if ( ExcludeQRAssignments != !on )
				return false;

			// Every criterion matched the preset.
			return true;
		}
		/// <summary/>
		public void ShowAll()
		{
			SetAll(true);
		}
		/// <summary/>
		public bool IsShowAll()
		{
			// True only if every criterion still equals what ShowAll writes; changing any single
			// one makes it false.
			return IsAll(true);
		}
		/// <summary/>
		public void ShowNone()
		{
			SetAll(false);
		}
		
		/// <summary>
		/// Shows all projects related to FEMA
		/// </summary>
		public void SetFema()
		{
			// Order matters: ShowAll resets every criterion first, and the lines below then narrow
			// it, so earlier settings are lost. The result has FemaFloods as the only type, all
			// statuses on, all users and profiles, search off, and FilterType ProjectName.
			ShowAll();
			SetAllTypes(false);
			FemaFloods = true;
			FilterOff = false;
			UseFilter = true;			
			AllProfiles = true;	
			FilterType = ProjFilterTypeEnum.ProjectName;
		}

		/// <summary/>
		public bool IsShowNone()
		{
			return IsAll(false);
		}
		/// <summary/>
		/// <review status='reviewed'/>
		public bool AllCriteriaOn()
		{
			// With the filter off every project passes, so all criteria count as on whatever else
			// is stored.
			if ( FilterOff )
				return true;

			// Criteria are compared with the show-all values only when UseFilter is set; with
			// UseFilter off they do not matter.
			if ( UseFilter )
			{
				if ( !AllUsers ) return false;
				if ( !AllProfiles ) return false;
				if ( !NoChangeSinceLastArchived || !ChangedSinceLastFeedback ) return false;
				if ( !AreAllTypesEqualTo(true) ) return false;
				if ( !FromDate.IsEmpty || !ToDate.IsEmpty ) return false;
				if ( NumDays != 0 ) return false;
				if ( FilterType != ProjFilterTypeEnum.None ) return false;
				if ( !AreAllStatusesEqualTo(true) ) return false;
				if ( ExcludeQRAssignments ) return false;
			}

			// Search text narrows the list even when UseFilter is off.
			if ( UseSearch && FilterData.Length > 0 )
				return false;

			return true;
		}
		/// <summary/>
		/// <review status='reviewed'/>
		[NotNull]
		public ProjectStatus[] GetIncludedStatuses()
		{
			// Maps the status flags to the ProjectStatus values they cover, and one flag can add
			// several values. For example, StatusNew adds New and NoStatus, and StatusInProgress
			// adds seven. Values appear in the order of the checks below.
			System.Collections.Generic.List<ProjectStatus> stsList = new System.Collections.Generic.List<ProjectStatus>();
			if ( StatusNew )
			{
				stsList.Add(ProjectStatus.New);
				stsList.Add(ProjectStatus.NoStatus);
			}

			if ( StatusInProgress ) 
			{
				stsList.Add(ProjectStatus.InProgress);
				stsList.Add(ProjectStatus.Assigned);
				stsList.Add(ProjectStatus.ADMDL);
				stsList.Add(ProjectStatus.ReassignedInProgress);
				stsList.Add(ProjectStatus.XScopeInProgress);
				stsList.Add(ProjectStatus.Downloaded);
				stsList.Add(ProjectStatus.CheckedOut);
			}

			if ( StatusPended ) 
				stsList.Add(ProjectStatus.Pended);

			if ( StatusReassigned )
			{
				stsList.Add(ProjectStatus.Reassigned);
				// ReassignedInProgress may already be present from StatusInProgress, and this
				// check keeps it from appearing twice. With both flags on, the list holds one
				// ReassignedInProgress entry.
				if (!stsList.Contains(ProjectStatus.ReassignedInProgress))
					stsList.Add(ProjectStatus.ReassignedInProgress);
			}

			// Projects reassigned at completed are not included
			if ( StatusCompleted ) 
			{
				stsList.Add(ProjectStatus.Completed);
			}


			if ( StatusUploaded ) 
				stsList.Add(ProjectStatus.Uploaded);

			if ( StatusClosed )
				stsList.Add(ProjectStatus.Closed);

			if ( StatusReview )
				stsList.Add(ProjectStatus.Review);

			// With no flags set the array is empty, never null.
			return stsList.ToArray();
		}
		/// <summary/>
		protected override bool CheckConvert()
		{
			// An element without the assignments attribute is treated as including assignments, so
			// Assignments is written as true; an existing value, true or false, is kept.
			if (!AttributeExists(ATTR_ASSIGNMENTS))
				Assignments = true;

			// Always reports success; the only conversion is the assignments default above.
			return true;
		}

		#endregion

		#region Member Data

		/// <summary>
		/// Element and attribute names, looked up once through XMLTagStrings. These strings are the
		/// names stored in the XML, so changing one changes which attribute stored documents are
		/// read from.
		/// </summary>
		private static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("PROJ_FILTER"  );
		private static readonly XMLTag ATTR_ALL_USERS			= XMLTagStrings.GetTag("all_users");
		private static readonly XMLTag ATTR_CURRENT_USER		= XMLTagStrings.GetTag("current_user");
		private static readonly XMLTag ATTR_FILTER_OFF			= XMLTagStrings.GetTag("filter_off");
		private static readonly XMLTag ATTR_ALL_PROFILES		= XMLTagStrings.GetTag("all_profiles");
		private static readonly XMLTag ATTR_CURRENT_PROFILE		= XMLTagStrings.GetTag("current_profile");
		private static readonly XMLTag ATTR_DATE_TYPE			= XMLTagStrings.GetTag("date_type");
		private static readonly XMLTag ATTR_FROM_DATE			= XMLTagStrings.GetTag("from_date");
		private static readonly XMLTag ATTR_TO_DATE				= XMLTagStrings.GetTag("to_date");
		private static readonly XMLTag ATTR_NUM_DAYS			= XMLTagStrings.GetTag("num_days");
		// The claim-size and country filters that ProjFilterDocExtentions reads and sets.
		private static readonly XMLTag ATTR_MAX_TOTAL			= XMLTagStrings.GetTag("max_total");
		/// <summary>
		/// Both total attributes may be absent: MaxTotal and MinTotal remove their attribute when
		/// set to null and test AttributeExists when read, so a missing attribute reads as null
		/// rather than 0.
		/// </summary>
		private static readonly XMLTag ATTR_MIN_TOTAL			= XMLTagStrings.GetTag("min_total");
		private static readonly XMLTag ATTR_COUNTRY_FILTER		= XMLTagStrings.GetTag("country_filter");
		private static readonly XMLTag ATTR_LAST_ARCH			= XMLTagStrings.GetTag("last_arch");
		private static readonly XMLTag ATTR_LAST_FEEDBACK		= XMLTagStrings.GetTag("last_feedback");
		private static readonly XMLTag ATTR_VALUATIONS			= XMLTagStrings.GetTag("valuations");
		private static readonly XMLTag ATTR_VALUATIONS360		= XMLTagStrings.GetTag("valuations360");
		private static readonly XMLTag ATTR_ESTIMATES			= XMLTagStrings.GetTag("estimates");
		private static readonly XMLTag ATTR_FEMA_FLOODS			= XMLTagStrings.GetTag("femafloods");
		private static readonly XMLTag ATTR_ASSIGNMENTS			= XMLTagStrings.GetTag("assignments");
		private static readonly XMLTag ATTR_PRICING_TASKS		= XMLTagStrings.GetTag("pricingtasks");
		private static readonly XMLTag ATTR_XACTINFOS			= XMLTagStrings.GetTag("xactinfos");
		private static readonly XMLTag ATTR_WORKORDERS			= XMLTagStrings.GetTag("work_orders");
		private static readonly XMLTag ATTR_TYPE				= XMLTagStrings.GetTag("type");
		private static readonly XMLTag ATTR_DATA				= XMLTagStrings.GetTag("data");
		private static readonly XMLTag ATTR_NAME				= XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_SHORT_DESC			= XMLTagStrings.GetTag("shortDesc");
		private static readonly XMLTag ATTR_USERS				= XMLTagStrings.GetTag("users");
		private static readonly XMLTag ATTR_PROFILES			= XMLTagStrings.GetTag("profiles");
		private static readonly XMLTag ATTR_STATUS_NEW			= XMLTagStrings.GetTag("sts_new");
		private static readonly XMLTag ATTR_STATUS_IN_PROGRESS	= XMLTagStrings.GetTag("sts_in_progress");
		private static readonly XMLTag ATTR_STATUS_PENDED		= XMLTagStrings.GetTag("sts_Pended");
		private static readonly XMLTag ATTR_STATUS_UPLOADED		= XMLTagStrings.GetTag("sts_uploaded");
		private static readonly XMLTag ATTR_STATUS_REASSIGNED	= XMLTagStrings.GetTag("sts_reassigned");
		private static readonly XMLTag ATTR_STATUS_COMPLETED	= XMLTagStrings.GetTag("sts_completed");
		private static readonly XMLTag ATTR_STATUS_CLOSED		= XMLTagStrings.GetTag("sts_closed");
		private static readonly XMLTag ATTR_STATUS_REVIEW		= XMLTagStrings.GetTag("sts_review");
		private static readonly XMLTag ATTR_STATUS_CHECKED_OUT	= XMLTagStrings.GetTag("sts_checked_out");
		
		private static readonly XMLTag ATTR_USE_FILTER			= XMLTagStrings.GetTag("use_filter");
		private static readonly XMLTag ATTR_USE_SEARCH			= XMLTagStrings.GetTag("use_search");
		private static readonly XMLTag ATTR_ASSOCIATED_ESTIMATE	= XMLTagStrings.GetTag("associated_estimate");

		private static readonly XMLTag ATTR_EXCLUDE_QR_ASSIGNMENTS = XMLTagStrings.GetTag("exclude_qr");

		#endregion
	}
	#endregion

	#region ProjItem

	/// <summary>
	/// Project Summary Item
	/// </summary>
	/// <review status="pass 1"/>
	[ClassCertified]
	public class ProjItem
	{
		/// <summary/>
		public string Profile;
		/// <summary/>
		public string ProjCode;
		/// <summary/>
		public ProjItem(string profile, string projCode)
		{
			Profile = profile;
			ProjCode = projCode;
		}

	}
	#endregion

	#region InspectAuditDoc

	/// <summary>
	/// The root element of the audit document
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class InspectAuditDoc : XactDoc
	{
		#region Private Members

		/// <summary>
		/// AUDIT_DOC element name and its attribute names; they are internal, so other classes in
		/// the assembly can use them.
		/// </summary>
		internal static readonly XMLTag					TAG_NAME					= XMLTagStrings.GetTag("AUDIT_DOC");
		internal static readonly XMLTag					AttrDate					= XMLTagStrings.GetTag("date");
		internal static readonly XMLTag					AttrVersion					= XMLTagStrings.GetTag("version");
		internal static readonly XMLTag					AttrConvertedFromVersion	= XMLTagStrings.GetTag("convertedFromVersion");
		/// <summary>
		/// Child element wrappers, created on first access and dropped by DestroySubElements.
		/// </summary>
		private	InspectEstimateDoc  _inspectEstimate;
		private InspectInvalidFieldsDoc _invalidFieldsDoc;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public		InspectAuditDoc()										: base(TAG_NAME)																{}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		public		InspectAuditDoc(XactDoc parent)							: base(parent, TAG_NAME)														{}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer"></param>
		public		InspectAuditDoc(InspectAuditDoc peer)					: base((XactDoc)peer)															{}

		#endregion

		#region Public Methods

		/// <summary>
		/// The date the audit record was created
		/// </summary>
		public XWDateTime	Date
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_XWDateTime, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadDateTime(AttrDate); }
			set { Write(AttrDate, value); }
		}
		/// <summary>
		/// Version 
		/// </summary>
		public int			Version
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadInt(AttrVersion); }
			set { Write(AttrVersion, value); }
		}
		/// <summary>
		/// Converted from version
		/// </summary>
		public int			ConvertedFromVersion
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadInt(AttrConvertedFromVersion); }
			set { Write(AttrConvertedFromVersion, value); }
		}
		/// <summary>
		/// Results of the estimate
		/// </summary>
		[NotNull]
		public InspectEstimateDoc InspectEstimate
		{
			// Created on first read with this document as parent, then reused for later reads.
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview = true)]
			get { return _inspectEstimate??(_inspectEstimate = new InspectEstimateDoc(this)); }
		}

		/// <summary>
		/// Results of sketch info
		/// </summary>
		[NotNull]
		public InspectInvalidFieldsDoc InvalidFieldsDoc
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, Documentation = "ADDED:8-15-12 xyz 108150 add access to InvalidFieldsDoc (this is for mobile app")]
			get 
			{
				if (this._invalidFieldsDoc == null)
					this._invalidFieldsDoc = new InspectInvalidFieldsDoc(this);

				return this._invalidFieldsDoc;
			}
			// The setter does not replace the child. It makes sure the child exists and then calls
			// Assign with value on it, so the same child object keeps its place under this
			// document.
			set 
			{
				if (this._invalidFieldsDoc == null)
					this._invalidFieldsDoc = new InspectInvalidFieldsDoc(this);

				InvalidFieldsDoc.Assign(value);
			}
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Destroy the sub elements
		/// </summary>
		protected override void DestroySubElements()
		{
			// Drops the cached child wrappers, so the next access to InspectEstimate or
			// InvalidFieldsDoc creates fresh ones with this document as parent.
			_inspectEstimate = null;
			_invalidFieldsDoc = null;
		}

		#endregion
	}
	#endregion
}
