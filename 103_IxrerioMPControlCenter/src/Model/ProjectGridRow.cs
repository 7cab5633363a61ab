/*
 * Models one row of a project grid, built either from a cloud list item or from a local selection
 * item, and raises change notifications for its bound fields. Sync, upload, download and delete
 * state live in a shared ProjectStatusData as a single ActionStatus, so at most one of those flags
 * is on at a time. After copying fields, the constructors reconcile with a shared dictionary of
 * syncing rows keyed by GUID and with the upload and download queues. The Update overloads
 * overwrite fields directly and then raise one change notification for all properties.
 * CloudEstimate is rebuilt lazily from the stored estimate record when it is missing or flagged
 * stale.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Models;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Queue;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Calculations;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Formats = Core.Sys.Windows.Formats;
using SysMath = Jalterel.Core.Calculations.SysMath;
using LCMChoice = Ixrerio.Data.LCMChoice;

namespace Ixrerio.MP.ControlCenter.Model
{
	public class ProjectGridRow : NotifyingData
	{
		#region Fields

		private string _projectCode;
		private string _insuredName;
		private string _assignmentName;
		private string _claimNum;
		private string _profileCode;
		private string _profileDisplay;
		private string _owner;
		private decimal _total;
		private XWDateTime _lastModified;
		private LCMChoice _lcmType;
		private ProjectType _projectType;
		private string _valuationId;
		private ValuationType _valuationType;
		/// <summary>
		/// Fallback owner from GetOwnerForCloud when both login and user are empty; upper-cased
		/// once when the type is initialized.
		/// </summary>
		public static readonly string Unassigned = RS.UNASSIGNED.ToUpper();
		private double _progress;
		private bool _isIndeterminate;
		/// <summary>
		/// Chooses which queue SetIsPendingSyncQueue checks: GlobalSyncQueue for cloud rows,
		/// EstimateQueue for local ones.
		/// </summary>
		private readonly bool _isCloudProject;
		/// <summary>
		/// When true, the next CloudEstimate read rebuilds it through UpdateCloudProject. The
		/// constructors set it for non-cloud rows.
		/// </summary>
		private bool _needToUpdateCloudProject;
		private EstimateProjectListDisplayItem _cloudEstimate;

		#endregion Fields

		#region Properties
		public bool IsCloudProject => _isCloudProject;
		public string Guid { get; }
		/// <summary>
		/// Falls back to the project code when the insured name is null or empty, which is why the
		/// InsuredName and ProjectCode setters also notify Name.
		/// </summary>
		public string Name => _insuredName.IsNullOrEmpty() ? _projectCode : _insuredName;
		public string InsuredName
		{
			get { return _insuredName; }
			set
			{
				if (_insuredName == value)
					return;
				_insuredName = value;
				OnChange(() => InsuredName);
				OnChange(() => Name);
			}
		}
		public string Notes { get; private set; }

		public string ProjectCode
		{
			get { return _projectCode; }
			set
			{
				if (_projectCode == value)
					return;
				_projectCode = value;
				OnChange(() => ProjectCode);
				OnChange(() => Name);
			}
		}

		public string AssignmentName
		{
			get { return _assignmentName; }
			set
			{
				if (_assignmentName == value)
					return;
				_assignmentName = value;
				OnChange(() => AssignmentName);
			}
		}

		public string ClaimNumber
		{
			get { return _claimNum; }
			set
			{
				if (_claimNum == value)
					return;
				_claimNum = value;
				OnChange(() => ClaimNumber);
			}
		}

		public string ProfileCode
		{
			get { return _profileCode; }
			set
			{
				if (_profileCode == value)
					return;
				_profileCode = value;
				OnChange(() => ProfileCode);
			}
		}

		public string ProfileDisplay
		{
			get { return _profileDisplay; }
			set
			{
				if (_profileDisplay == value)
					return;
				_profileDisplay = value;
				OnChange(() => ProfileDisplay);
			}
		}

		public string Owner
		{
			get { return _owner; }
			set
			{
				if (_owner == value)
					return;
				_owner = value;
				OnChange(() => Owner);
			}
		}

		public decimal Total
		{
			get { return _total; }
			set
			{
				if (_total == value)
					return;
				_total = value;
				OnChange(() => Total);
			}
		}

		public XWDateTime LastModified
		{
			get { return _lastModified; }
			set
			{
				if (_lastModified == value)
					return;
				_lastModified = value;
				OnChange(() => LastModified);
				// LastModifiedDisplay is derived from this value, so it is notified as well.
				OnChange(() => LastModifiedDisplay);
			}
		}

		/// <summary>
		/// Null dates show as an empty string rather than a formatted value.
		/// </summary>
		public string LastModifiedDisplay
			=>
				LastModified != null
					? LastModified.ToString(Formats.ShortDate)
					: "";

		public ProjectType ProjectType
		{
			get { return _projectType; }
			set
			{
				if (_projectType == value)
					return;
				_projectType = value;
				OnChange(() => ProjectType);
			}
		}

		/// <summary>
		/// Reads and writes go straight to StatusData, and this property raises no notification of
		/// its own.
		/// </summary>
		public ProjectStatus Status
		{
			get { return StatusData.Status; }
			set { StatusData.Status = value; }
		}

		/// <summary>
		/// Passes the valuation type so that a Valuation project shows its subtype. For example,
		/// Valuation with Residential gives RS.XV_RESIDENTIAL.
		/// </summary>
		public string DisplayType => ConvertTypeToString(_projectType, _valuationType);

		public ValuationType ValuationType
		{
			get { return _valuationType; }
			set
			{
				if (_valuationType == value)
					return;
				_valuationType = value;
				OnChange(() => ValuationType);
			}
		}

		public string ValuationId
		{
			get { return _valuationId; }
			set
			{
				if (value == _valuationId)
					return;
				_valuationId = value;
				OnChange(() => ValuationId);
			}
		}

		public ProjectStatusData StatusData { get; }

		/// <summary>
		/// One stored value backs all the Is… action flags below, which is what makes them mutually
		/// exclusive.
		/// </summary>
		private ActionStatus ActionStatus { get { return StatusData.ActionStatus; } set { StatusData.ActionStatus = value; } }

		public bool IsSyncing
		{
			get { return ActionStatus == ActionStatus.Syncing; }
			// Setting true replaces any other active action. Setting false clears only when
			// Syncing is the current action (see SetCurrentActionStatus).
			set { SetCurrentActionStatus(value, ActionStatus.Syncing); }
		}

		public bool IsPendingUpload
		{
			get { return ActionStatus == ActionStatus.PendingUpload; }
			set { SetCurrentActionStatus(value, ActionStatus.PendingUpload); }
		}

		public bool IsPendingDownload
		{
			get { return ActionStatus == ActionStatus.PendingDownload; }
			set { SetCurrentActionStatus(value, ActionStatus.PendingDownload); }
		}

		public bool IsDeleting
		{
			get { return ActionStatus == ActionStatus.Deleting; }
			set { SetCurrentActionStatus(value, ActionStatus.Deleting); }
		}

		public bool IsNotActioned => ActionStatus == ActionStatus.None;

		/// <summary>
		/// Rows that are syncing or deleting cannot be selected, while pending rows still can.
		/// </summary>
		public bool IsSelectable
			=> ActionStatus == ActionStatus.None ||
			   ActionStatus == ActionStatus.PendingUpload ||
			   ActionStatus == ActionStatus.PendingDownload;

		public LCMChoice LcmType
		{
			get { return _lcmType; }
			set
			{
				if (value == _lcmType)
					return;

				_lcmType = value;
				OnChange(() => LcmType);
			}
		}

		public bool ShowProgress => (IsSyncing || IsDeleting);

		public double Progress
		{
			get { return _progress; }
			set
			{
				// Progress only moves forward, except for a reset to zero. For example, from 0.6,
				// a value of 0.4 is ignored, 0.8 is taken, and 0 resets it. Zero is tested with
				// SysMath.CompareDoubles rather than ==.
				if (value > _progress || SysMath.CompareDoubles(value, 0) == 0)
				{
					_progress = value;
					OnChange(() => Progress);
				}
			}
		}

		public bool IsIndeterminate
		{
			get { return _isIndeterminate; }
			set
			{
				// No equality guard here, so every assignment raises a notification.
				_isIndeterminate = value;
				OnChange(() => IsIndeterminate);
			}
		}

		public string Instance { get; set; }

		public EstimateProjectListDisplayItem CloudEstimate
		{
			get
			{
				// If UpdateCloudProject finds no record, _cloudEstimate stays null and the flag is
				// still cleared. The null check then retries the lookup on the next read.
				if (_cloudEstimate == null || _needToUpdateCloudProject)
				{
					UpdateCloudProject();
					_needToUpdateCloudProject = false;
				}
				return _cloudEstimate;
			}
			// Assigning here does not clear _needToUpdateCloudProject, so a flagged row still
			// rebuilds on its next read.
			set { _cloudEstimate = value; }
		}
		#endregion Properties

		#region Construction

		/// <summary>
		/// Builds a row from a cloud list item. Owner is the lower-cased login if present, else the
		/// lower-cased user, else Unassigned. Syncing and queue reconciliation always run.
		/// </summary>
		public ProjectGridRow(EstimateProjectListDisplayItem estimate, ICoreTables coreTables, ConcurrentDictionary<string, ProjectGridRow> currentlySyncingItems, bool isCloudProject = true)
		{
			_isCloudProject = isCloudProject;
			_projectCode = estimate.ProjectCode;
			_insuredName = estimate.InsuredName;
			_assignmentName = estimate.AssignmentName;
			_claimNum = estimate.ClaimNumber;
			_profileCode = estimate.ProfileCode;
			_profileDisplay = ProfileUtils.GetProfileName(estimate.ProfileCode, coreTables);
			_projectType = estimate.ProjectType;
			_owner = GetOwnerForCloud(estimate.EstimateItem.XidLogin, estimate.User);
			_total = estimate.GrandTotal;
			_lastModified = estimate.ProjectLastModified;
			_valuationType = estimate.ValuationType;

			Guid = estimate.ProjectGUID;
			CloudEstimate = estimate;

			StatusData = new ProjectStatusData(isCloudProject, estimate.ProjectStatus,
				ProjectStatusData.GetStatusAffix(_assignmentName, estimate.EstimateItem.Collaborate, estimate.EstimateItem.ProgressLock));

			// A non-cloud row flags its estimate so that the first CloudEstimate read replaces the
			// wrapped list item with data from the stored record.
			if (!_isCloudProject)
				_needToUpdateCloudProject = true;

			SetIsSyncingForCurrentlySyncingItems(currentlySyncingItems);
			SetIsPendingSyncQueue(isCloudProject);
		}

		/// <summary>
		/// Builds a row from a local selection item; isCloudProject defaults to false here, unlike
		/// the other constructor.
		/// </summary>
		public ProjectGridRow(EstimateSelectionItem estimate, ICoreTables coreTables,
			ConcurrentDictionary<string, ProjectGridRow> currentlySyncingItems, bool isCloudProject = false)
		{
			_isCloudProject = isCloudProject;
			// Starts from a wrapper around the selection item; for local rows the flag set below
			// makes the first read rebuild it.
			CloudEstimate = new EstimateProjectListDisplayItem(new ProjectListItem(estimate));
			_projectCode = estimate.Name;
			_insuredName = estimate.Description;
			_assignmentName = estimate.AssignmentName;
			_claimNum = estimate.Extra;
			_profileCode = estimate.Profile;
			_profileDisplay = ProfileUtils.GetProfileName(_profileCode, coreTables);
			_owner = estimate.User;
			_total = (decimal)estimate.GrandTotal;
			_lastModified = estimate.Modified;

			Guid = estimate.ProjectID;
			_lcmType = estimate.LCMType;
			_projectType = estimate.ProjectType;
			_valuationType = estimate.ValuationType;

			StatusData = new ProjectStatusData(isCloudProject, estimate.ProjectStatus,
				ProjectStatusData.GetStatusAffix(_assignmentName, estimate.Collaborate, estimate.ProgressLock));

			// Both the dictionary reconciliation and the queue check run only when some project is
			// currently syncing.
			if (currentlySyncingItems.Count > 0)
			{
				SetIsSyncingForCurrentlySyncingItems(currentlySyncingItems);
				SetIsPendingSyncQueue(isCloudProject);
			}

			if (!_isCloudProject)
				_needToUpdateCloudProject = true;
		}

		#endregion Construction

		#region Logic

		/// <summary>
		/// Enum values without a case return an empty string.
		/// </summary>
		public static string ConvertTypeToString(ProjectType type, ValuationType? valType = null)
		{
			switch (type)
			{
				case ProjectType.Unknown:
					return RS.PROJECT_TYPE_UNKNOWN;
				case ProjectType.Standard:
					return Jalterel.Core.ResourceStrings.Data.RS.ESTIMATE;
				case ProjectType.Valuation:
					// A null valType gives the generic valuation label. A subtype missing from
					// ConvertValTypeToString gives an empty string.
					return valType == null ? RS.PROJECT_TYPE_VALUATION : ConvertValTypeToString(valType.Value);
				case ProjectType.WorkOrder:
					return RS.PROJECT_TYPE_WORK_ORDER;
				case ProjectType.XactInfo:
					return RS.PROJECT_TYPE_XACT_INFO;
				case ProjectType.PricingTask:
					return RS.PROJECT_TYPE_PRICING_TASK;
				case ProjectType.Valuation360:
					return RS.PROJECT_TYPE_VALUATION_360;
				case ProjectType.FemaFlood:
					return RS.FEMA_FLOOD;
				default:
					return string.Empty;
			}
		}

		private static string ConvertValTypeToString(ValuationType valType)
		{
			switch (valType)
			{
				case ValuationType.Agricultural:
					return RS.XV_AGRICULTURAL;
				case ValuationType.Commercial:
					return RS.XV_COMMERCIAL;
				case ValuationType.CondoAsBuilt:
					return RS.XV_CONDOASBUILT;
				case ValuationType.CondoBareWallsIn:
					return RS.XV_CONDOBAREWALL;
				case ValuationType.ManufacturedHome:
					return RS.XV_MANUFACTUREDHOME;
				case ValuationType.Residential:
					return RS.XV_RESIDENTIAL;
				default:
					return string.Empty;
			}
		}

		#endregion Logic

		#region Overrides

		/// <summary>
		/// Rows are equal when their GUIDs are equal, whatever their other fields or source, and
		/// GetHashCode agrees by hashing the same GUID.
		/// </summary>
		public override bool Equals(object obj)
		{
			var project = obj as ProjectGridRow;
			if (project == null)
				return false;

			return Equals(project.Guid, Guid);
		}

		public override int GetHashCode()
		{
			return Guid.GetHashCode();
		}

		#endregion Overrides

		#region Static Helpers

		/// <summary>
		/// For example, xid "ABC" gives "abc", and user "Bob" with an empty xid gives "bob". If
		/// both are empty, it returns the upper-case Unassigned.
		/// </summary>
		private static string GetOwnerForCloud(string xid, string user)
		{
			if (!xid.IsNullOrEmpty())
				return xid.ToLower();
			if (!user.IsNullOrEmpty())
				return user.ToLower();
			return Unassigned;
		}

		#endregion Static Helpers

		/// <summary>
		/// Copies the pending and syncing flags from the row already registered for this GUID, then
		/// registers this row in its place so later status changes reach it. Because the flags are
		/// exclusive, the false assignments are no-ops. For example, an old PendingUpload row
		/// leaves this row at PendingUpload.
		/// </summary>
		private void SetIsSyncingForCurrentlySyncingItems(ConcurrentDictionary<string, ProjectGridRow> currentlySyncingItems)
		{
			if (currentlySyncingItems.ContainsKey(Guid))
			{
				var current = currentlySyncingItems[Guid];
				IsPendingDownload = current.IsPendingDownload;
				IsPendingUpload = current.IsPendingUpload;
				IsSyncing = current.IsSyncing;
				currentlySyncingItems[Guid] = this;
			}
		}

		/// <summary>
		/// A local row with queued items becomes PendingUpload, and a cloud row with queued items
		/// becomes PendingDownload. Neither applies while the row is syncing.
		/// </summary>
		private void SetIsPendingSyncQueue(bool isCloudProject)
		{
			if ((EstimateQueue.NumberQueuedItemsForId(Guid) > 0)
				&& !IsSyncing
				&& !isCloudProject)
			{
				IsPendingUpload = true;
			}
			if ((GlobalSyncQueue.NumberQueuedItemsForId(Guid) > 0)
				&& !IsSyncing
				&& isCloudProject)
			{
				IsPendingDownload = true;
			}
		}

		public override string ToString()
		{
			return $"{InsuredName} - {ProjectCode} - {Owner}";
		}

		/// <summary>
		/// Turning on an action that is already current does nothing, and turning off an action
		/// that is not current does nothing. Otherwise it stores the action, or None, and notifies
		/// every dependent flag, because one change can flip several. For example, PendingUpload
		/// plus IsSyncing = true gives Syncing, and IsPendingUpload becomes false.
		/// </summary>
		private void SetCurrentActionStatus(bool turnOn, ActionStatus actionStatus)
		{
			if ((ActionStatus == actionStatus) && turnOn)
				return;
			if (!turnOn && (ActionStatus != actionStatus))
				return;
			ActionStatus = turnOn ? actionStatus : ActionStatus.None;
			// These names must match the property names exactly, since no lambda checks them.
			OnChange("IsSyncing");
			OnChange("IsPendingUpload");
			OnChange("IsPendingDownload");
			OnChange("IsDeleting");
			OnChange("IsNotActioned");
			OnChange("ShowProgress");
			OnChange("IsSelectable");
		}

		/// <summary>
		/// Overwrites the fields without their setters, so no per-property notifications fire, and
		/// ProfileDisplay is not recomputed. The final OnChange(null) refreshes all bindings at
		/// once.
		/// </summary>
		public void Update(EstimateSelectionItem item)
		{
			_projectCode = item.Name;
			_insuredName = item.Description;
			_assignmentName = item.AssignmentName;
			_claimNum = item.Extra;
			_profileCode = item.Profile;
			_owner = item.User;
			_total = (decimal)item.GrandTotal;
			_lastModified = item.Modified;
			StatusData.Status = item.ProjectStatus;
			_lcmType = item.LCMType;
			_projectType = item.ProjectType;
			_valuationType = item.ValuationType;
			// Must run after the fields are set, because the lookup uses the new ProfileCode and
			// ProjectCode. A found record can also replace the project and valuation types just
			// assigned.
			UpdateCloudProject();
			OnChange(null);
		}

		/// <summary>
		/// Switches the shared global state to this row's profile, then looks up the stored
		/// estimate by profile and project code. On a hit it takes notes and types from the record
		/// and rebuilds the display item; on a miss nothing changes.
		/// </summary>
		private void UpdateCloudProject()
		{
			var xm8State = Shared.Data.GlobalXm8StateWrapper.Xm8State;
			// Changes the profile on the process-wide state, not on a copy, and discards the out
			// result.
			xm8State.ChangeProfile(ProfileCode, out var _);
			EstData estData = new EstData(xm8State);
			if (xm8State.Xm8Tables.Estimate.GetRecordEx(xm8State, estData.EstimateDoc, ProfileCode, ProjectCode, out EstimateRecordEx record))
			{
				Notes = record.Notes;
				_valuationType = record.ValuationType;
				_projectType = record.ProjectType;

				ProjectListItem item = new ProjectListItem(record) { UserXNAddress = GetXactNetAddressForDisplay(estData.EstimateDoc) };

				_cloudEstimate = new EstimateProjectListDisplayItem(item);
				OnChange(null);
			}
		}

		/// <summary>
		/// Refreshes the row from an already loaded estimate document with no record lookup. The
		/// claim number comes from the document's coverage loss info rather than from the selection
		/// item.
		/// </summary>
		public void Update(EstData estData)
		{
			var item = new EstimateSelectionItem();
			item.LoadFromDoc(estData.Xm8State, estData.EstimateDoc, "");
			_projectCode = item.Name;
			_insuredName = item.Description;
			_assignmentName = item.AssignmentName;
			_claimNum = estData.EstimateDoc.Adm.CoverageLossInfo.Claim;
			_profileCode = item.Profile;
			_owner = item.User;
			_total = (decimal)item.GrandTotal;
			_lastModified = item.Modified;
			StatusData.Status = item.ProjectStatus;
			_lcmType = item.LCMType;
			_projectType = item.ProjectType;
			_valuationType = item.ValuationType;
			// The selection item here carries no notes, so Notes keeps what it held.

			ProjectListItem projectList = new ProjectListItem(item) { UserXNAddress = GetXactNetAddressForDisplay(estData.EstimateDoc) };

			_cloudEstimate = new EstimateProjectListDisplayItem(projectList);
			OnChange(null);
		}

		/// <summary>
		/// Returns the recipient's XactNet address, or an empty string. (The XactNet info here keeps no recipient
		/// user id to join to it with '@'.)
		/// </summary>
		private string GetXactNetAddressForDisplay(EstimateDoc estDoc)
			=> estDoc.XNetInfo?.RecipientAddress ?? "";
	}
}
