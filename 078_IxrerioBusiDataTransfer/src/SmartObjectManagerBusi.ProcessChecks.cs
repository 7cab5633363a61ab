using System;
using System.Collections.Generic;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Core.Busi.SmartObjects;
using System.Diagnostics;
using Ixrerio.Data;
using Ixrerio.Busi.Search;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi.DataTransfer
{
	/// <summary>
	/// This class Process Data
	/// </summary>
	public partial class SmartObjectManagerBusi
	{
		#region Community
		private bool AcceptXactCentralSmartObject([NotNull] SmartObject smartObj, [CanBeNull] List<string> succeededProfiles, out bool attempted, [CanBeNull] ref string reason)
		{
			attempted = true;

			// Packages filtered out here still return true, so callers treat them as handled
			// rather than as failed.
			if (!NeedToProcessProfileLess(smartObj, ref reason))
				return true;

			// Any method added here should be added in AcceptXactCentralSmartObject and IsAfterFirstStartUpUpdateType as well
			bool retVal;
			// Only the two branches that fill succeededProfiles themselves set this. For every
			// other handled type, success credits all of the package's profiles below.
			bool handlesSucceededProfiles = false;
			switch(smartObj.Type)
			{
				case SmartObjectTypeEnum.ActionItem:  //smartObj.Type = 64
					retVal = AcceptActionItem( smartObj, ref reason);
					break;
				case SmartObjectTypeEnum.CONTRACTS_TODO_CONFIRMATION_REGENED:
				case SmartObjectTypeEnum.EstimateDataUpdate:  //smartObj.Type = 62
					retVal = UpdateClaimData(smartObj, ref reason);
					break;
				case SmartObjectTypeEnum.UpdateApplication:  //smartObj.Type = 47
					retVal = AcceptUpdateApplication(smartObj, ref reason);
					break;
				// The nested packages are unpacked and processed recursively.
				case SmartObjectTypeEnum.StandardZipFile: //smartObj.Type = 67
					// This means, a smart object is packed into another smart object and what we have to do is to unpack
					// and process the result smart objects reqursively
					retVal = AcceptStandardZipFile(smartObj, ref reason);
					break;
				case SmartObjectTypeEnum.UpdateData: //smartObj.Type = 48
					retVal = AcceptUpdateData(smartObj, ref reason);
					break;
				case SmartObjectTypeEnum.SmartUpdate:  // smartObj.Type = 53
					retVal = AcceptSmartUpdate(smartObj, ref reason);
					break;
				// The flag is raised before the handler runs, so it stays set even if the small
				// update fails.
				case SmartObjectTypeEnum.SmallUpdate :
					_soResults.HasSmallUpdate = true;
					retVal = AcceptSmallUpdate(smartObj, ref reason);
					break;
				case SmartObjectTypeEnum.UpdateInformation : //Work Order Status Update
					retVal = AcceptUpdateInformation(smartObj, ref reason);
					break;
				case SmartObjectTypeEnum.NETWORK_UPDATE:
					retVal = AcceptXmlUpdate(smartObj, ref reason);
					break;
				case SmartObjectTypeEnum.XmlInstanceTable:
					retVal = AcceptXmlInstanceTable(smartObj, ref reason);
					break;
				case SmartObjectTypeEnum.SharedPriceListPortion :
					retVal = ProcessSmartObject(smartObj, null, _profilesToProcess, succeededProfiles, _prog, ref reason);
					handlesSucceededProfiles = true;
					break;
				case SmartObjectTypeEnum.SmartObjectZip:
					retVal = AcceptSmartObjectZip(smartObj, _profilesToProcess, succeededProfiles, ref reason);
					handlesSucceededProfiles = true;
					break;
				case SmartObjectTypeEnum.PACK_OUT_PULL_INVENTORY:
					retVal = DoPackOutInventoryImport(smartObj, ref reason);
					break;
				default:
					// Unknown types report attempted = false, so callers can tell "not handled
					// here" apart from a real failure.
					attempted = false;
					reason = AppendReason(reason, Ixrerio.Data.Res.RS.APPLICATION_DOESNT_HANDLE_SMARTOBJECT_TYPE(smartObj.DestinationApplication ?? "<null>", smartObj.TypeString ?? "<null>"));
					retVal = false;
					break;
			}

			if (!handlesSucceededProfiles)
			{
				if (retVal)
					AllProfilesSucceeded(smartObj, succeededProfiles);
			}

			return retVal;
		}

		private bool AcceptJalterelSmartObj([NotNull] SmartObject smartObj, object info, List<string> profilesToProcess, [CanBeNull] List<string> succeededProfiles, out bool attempted, [CanBeNull] ref string reason)
		{
			attempted = true;

			// if true, it means the app handles this type of updates
			return ProcessSmartObject(smartObj, info, profilesToProcess, succeededProfiles, _prog, ref reason);
		}

		/// <summary>
		/// A null stamp, or one not in the set, counts as unlocked. The stamp leaves the set only
		/// when the table unlock succeeds, so failed stamps stay listed for a retry.
		/// </summary>
		private bool UnlockSmartObject(string stamp, SysDictionary<string> lockedStamps)
		{
			if (stamp == null || (!lockedStamps.Contains(stamp)))
				return true;

			if (!_xm8State.CoreTables.SmartObject.Unlock(stamp))
				return false;

			lockedStamps.Remove(stamp);

			return true;
		}

		private void UnlockSmartObjects([NotNull] SysDictionary<string> lockedStamps)
		{
			// Iterates over a copy because UnlockSmartObject removes entries from lockedStamps.
			// Failures are ignored here.
			var remainingStamps = new List<string>( lockedStamps);

			foreach (var stamp in remainingStamps)
			{
				UnlockSmartObject(stamp, lockedStamps);
			}
		}

		// Online New Build: Should not process any and instance only changes like the following
		// - RO, Preference, Key Map, Administration, Smart look up, all PL, all Message And Hint, Sapphire language
		// - Any Instance/Entity table files contain: EquipmentPricing, PaintPlus, LaborRateEntity and LaborRateInstanceEntity
		internal bool NeedToProcessForOnlineNewBuild([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			if (IsOnlineNewBuild)
			{
				// During an online new build, base-instance tables run only in the base instance,
				// and instance-less tables only in instance 0.
				if ((_xm8State.Instance != _xm8State.BaseInstance) && smartObj.IsBaseInstanceUpdate(_xm8State))
				{
					reason = AppendReason(reason, "Base Instance tables only need to process for base instances during New Build process.");
					return false;
				}

				if ((_xm8State.Instance != 0) && smartObj.IsInstanceLessUpdate())
				{
					reason = AppendReason(reason, "Instance-less tables only need to process for instance 0 during New Build process.");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns false for null, empty or malformed text, so callers ignore that bound. One part
		/// gives that build with revision 0. For example, "12.3"
		/// gives build 12, revision 3, and "1.2.3" is rejected.
		/// </summary>
		private static bool TryParseBuildAndRevision(string text, out int build, out int revision)
		{
			build = 0;
			revision = 0;
			if (string.IsNullOrEmpty(text))
				return false;
			string[] parts = text.Split('.');
			switch (parts.Length)
			{
				case 1:
					return int.TryParse(parts[0], out build);
				case 2:
					if (!int.TryParse(parts[0], out build))
						return false;
					if (!int.TryParse(parts[1], out revision))
						return false;
					return true;
				default:
					return false;
			}
		}

		private static bool NeedToProcessRevision([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			int curBuild;
			int curRevision;

			// If the running build or revision cannot be parsed, the revision check is skipped and
			// the package is accepted.
			if (!int.TryParse(BuildNo.BUILD_NO, out curBuild))
				return true;

			if (!int.TryParse(BuildNo.BUILD_REVISION, out curRevision))
				return true;

			string text = smartObj.GetPropertyValue(PropertyID.MinRev);
			int minBuild;
			int minRevision;
			if (TryParseBuildAndRevision(text, out minBuild, out minRevision))
			{
				// In order to run, current >= min
				if ((curBuild < minBuild) || ((curBuild == minBuild) && (curRevision < minRevision)))
				{
					reason = AppendReason(reason, string.Format("Current revision ({0}.{1}) is lower than the minimum revision ({2}.{3})", curBuild, curRevision, minBuild, minRevision));
					return false;
				}
			}

			text = smartObj.GetPropertyValue(PropertyID.MaxRev);
			int maxBuild;
			int maxRevision;
			if (TryParseBuildAndRevision(text, out maxBuild, out maxRevision))
			{
				// In order to run, current <= max
				if ((curBuild > maxBuild) || ((curBuild == maxBuild) && (curRevision > maxRevision)))
				{
					reason = AppendReason(reason, string.Format("Current revision ({0}.{1}) is higher than the maximum revision ({2}.{3})", curBuild, curRevision, maxBuild, maxRevision));
					return false;
				}
			}

			return true;
		}

		private bool NeedToProcessProfiles([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			if (!smartObj.NeedToProcessProfiles(_xm8State, ref reason))
				return false;

			// A non-null _profilesToProcess means new profiles are being installed. In that mode,
			// later service packs, small updates and network updates sent to the contact
			// application are refused.
			if (_profilesToProcess != null)
			{
				// Only process if the service pack has an actual version that is <= the current version
				string strSPVersion = smartObj.RealHeader.GetPropertyValue(PropertyID.ServicePackVersion);
				if (!string.IsNullOrEmpty(strSPVersion))
				{
					string strSPActualVersion = VersionData.ServicePackVersionToActualVersion(strSPVersion);
					if (VersionData.CompareVersions(strSPActualVersion, VersionData.CurrentVersionActualValue) > 0)
					{
						reason = AppendReason(reason, string.Format("Service Pack version {0} doesn't need to run when installing new profiles", strSPActualVersion));
						return false;
					}
				}

				if (smartObj.Type == SmartObjectTypeEnum.SmallUpdate)
				{
					reason = AppendReason(reason, "Small Updates don't need to run when installing new profiles");
					return false;
				}

				if (smartObj.DestinationApplication == ApplicationData.ApplicationToDataName(ApplicationEnum.XACTCONTACT) && smartObj.Type == SmartObjectTypeEnum.NETWORK_UPDATE)
				{
					reason = AppendReason(reason, string.Format("{0} doesn't need to run for destination '{1}' when installing new profiles", smartObj.Type, smartObj.DestinationApplication));
					return false;
				}
			}

			// HERE: We should continue checking smart objects only if profile is "Instance Ind" or a slot. We don't need to process other update types for network.

			string propStampName = smartObj.Properties.GetValue(PropertyID.SmartObjectName);
			bool isEmpty = string.IsNullOrEmpty(propStampName);
			// Names that are non-empty and do not start with "D" pass straight through.
			// Empty names and names starting with "D" go on to the slot and new-profile checks.
			bool isStartWithD = !isEmpty && propStampName.StartsWith("D", StringComparison.CurrentCultureIgnoreCase);
			if (!isEmpty && !isStartWithD)
				return true;

			// Don't process if the Slot is already run.
			int slot = smartObj.Slot;
			// Slot 0 skips the already-run check. Otherwise the slot is checked against the codes
			// of every valid installed profile.
			if (slot != 0)
			{
				List<string> profiles = new List<string>();
				ICoreTables curTables = _xm8State.CoreTables;
				IEnumerable<JoinedProfileRecord> installedProfiles = curTables.GetInstalledProfileRecs(ApplicationEnum.Jalterel, false, false, false);
				foreach(JoinedProfileRecord prof in installedProfiles)
				{
					if (!prof.IsValid(false))
						continue;
					profiles.Add(prof.Profile.Code);
				}

				if (!curTables.Inventory.NeedsToRunForProfiles(slot, profiles, null))
				{
					reason = AppendReason(reason, string.Format("Slot {0} already run", slot));
					return false;
				}
			}

			// The extra new-profile filtering applies only to "D" stamps while profiles are being
			// installed, that is, when _profilesToProcess is non-null.
			if (isStartWithD && (_profilesToProcess != null) && !NeedToProcessDataWhileInstallingNewProfiles(smartObj, ref reason))
				return false;

			return true;
		}

		private bool NeedToProcessDataWhileInstallingNewProfiles([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			// Don't process if this is a run once type
			string[] versions = smartObj.GetVersions();
			// No versions means the run-once check is skipped. Otherwise, at least one version
			// containing "-above" (case-insensitive) must be present, or the package counts as
			// run-once and is refused.
			if (versions.Length > 0)
			{
				bool found = false;
				string str = string.Empty;
				foreach (string version in versions)
				{
					if (version.ToLower().Contains("-above"))
						found = true;

					if (str.Length > 0)
						str += ", ";
					str += version;
				}

				if (!found)
				{
					reason = AppendReason(reason, string.Format("Versions {0} don't need to run when installing new profiles", str));
					return false;
				}
			}

			// Don't process if this is a profile-less type
			if (smartObj.IsTypeProfileLess(false, _xm8State))
			{
				reason = AppendReason(reason, string.Format("Profile-less type {0} doesn't need to run when installing new profiles", smartObj.Type));
				return false;
			}

			if (!ShouldProcssForAtLeastOneProfile(_profilesToProcess, smartObj))
			{
				reason = AppendReason(reason, "None of the installed profiles need this update");
				return false;
			}

			// Don't process TRAINING price lists when installing new profiles
			if (smartObj.Type == SmartObjectTypeEnum.SECURE_XACAWARE)
			{
				string propName = smartObj.GetPropertyValue(PropertyID.SmartObjectExtendedType);
				// Training price lists are refused only when a price list of that name already
				// exists. A missing one is still installed.
				if ((propName == "TRAINING") || (propName == "TRAINING_SF") || (propName == "TRAINING_NL"))
				{
					if (_xm8State.Xm8Tables.PriceList.Exists(null, propName))
					{
						reason = AppendReason(reason, string.Format("{0} Price List doesn't need to run when installing new profiles", propName));
						return false;
					}
				}
			}

			return true;
		}

		private bool ShouldProcssForAtLeastOneProfile([CanBeNull] IEnumerable<string> profiles, [NotNull] SmartObject smartObj)
		{
			if (profiles == null)
				return true;

			// Profile "00" and profiles that are not installed never count. A null list counts as
			// needing the update.
			foreach (string profile in profiles)
				if (ProfileUtils.IsProfileInstalled(_xm8State, profile, false, false) && profile != "00")
					if (ShouldProcessProfile(profile, _profilesToProcess, smartObj))
						return true;
			return false;
		}

		private bool NeedToProcessServicePack([NotNull] SmartObject smartObj, ref bool runLater, [CanBeNull] ref string reason)
		{
			string strSPVersion = smartObj.Properties.GetValue(PropertyID.ServicePackVersion);
			if (String.IsNullOrEmpty(strSPVersion))
				return true;

			if (XwCommandLine.Contains(ParameterID.X))
			{
				reason = AppendReason(reason,
					string.Format("Install pointing to Optional Network Data should not process Service Pack {0}", strSPVersion));
				return false;
			}

			if (VersionData.IsHistoricalVersion)
			{
				reason = AppendReason(reason,
					string.Format("Historical version cannot process Service Pack {0}", strSPVersion));
				return false;
			}
			
			// Set before the remaining checks so that every later refusal in this method defers
			// the package instead of discarding it. Only the already-installed case below clears
			// it again.
			runLater = true;

			string strVersion = strSPVersion.ToLower();
			// Keys are lower-cased so a pack answered once under any casing reuses that answer. A
			// stored True accepts at once, and a stored False refuses without asking again.
			if (_soResults.ServicePacks.ContainsKey(strVersion))
			{
				// Only process this one if it was accepted before
				switch (_soResults.ServicePacks[strVersion])
				{
					case ApplicationData.BoolEnum.Yes:
						return true;
					case ApplicationData.BoolEnum.No:
						reason = AppendReason(reason, string.Format("User has selected to skip Service Pack {0}", strSPVersion));
						return false;
				}
			}

			string strSPActualVersion = VersionData.ServicePackVersionToActualVersion(strSPVersion);
			if (strSPActualVersion == null)
			{
				reason = AppendReason(reason,
					string.Format("Could not determine Service Pack Actual Version for spVersion {0}", strSPVersion));
				return false;
			}

			// Ignore the service packs that were already cancelled
			if (!string.IsNullOrEmpty(_soResults.CancelledSPActualVersion) &&
				(VersionData.CompareVersions(strSPActualVersion, _soResults.CancelledSPActualVersion) >= 0))
			{
				reason = AppendReason(reason,
					string.Format("Service Pack {0} can't run because Service Pack {1} has been cancelled", strSPActualVersion,
					              _soResults.CancelledSPActualVersion));
				return false;
			}

			// If any previous is set to NO, we need just to process their "Data" before this one. Otherwise, the installation would
			// not let you go forward
			for (int i = 0; i < _soResults.ServicePacks.Count; ++i)
			{
				if (_soResults.ServicePacks.Values[i] == ApplicationData.BoolEnum.No)
				{
					string strVersion2 = _soResults.ServicePacks.Keys[i];

					reason = AppendReason(reason, string.Format("User selected to skip Service Pack {0}", strVersion2));
					return false;
				}
			}

			string previousSPVersion;
			string propStampName = smartObj.Properties.GetValue(PropertyID.SmartObjectName);
			// Stamps not starting with "P" are data. They are accepted only once every earlier
			// pack they depend on has been accepted. A failure sets Stop so the rest of the run
			// halts.
			if (!propStampName.ToUpper().StartsWith("P"))
			{
				// Only accept the Data if the previous service packs have been accepted.
				if (!ReadyToAcceptDataUpdate(strSPVersion, out previousSPVersion))
				{
					if (WarningMessage != null)
						WarningMessage(previousSPVersion);

					_soResults.Stop = true;

					reason = AppendReason(reason, previousSPVersion);
					return false;
				}
				return true;
			}

			// Check version numbers to see if files applies to current version. If the version number is hihger, there is nothing we can 
			// do about it because we can't go off executing newer version.
			if (VersionData.CompareVersions(strSPActualVersion, VersionData.CurrentVersionActualValue) <= 0)
			{
				runLater = false;
				reason = AppendReason(reason,
					string.Format("Service Pack {0} doesn't need to run because the current program version is {1}.", strSPActualVersion, VersionData.CurrentVersionActualValue));
				return false;
			}

			// Otherwise, ask to user
			string cancelledSPActualVersion = null;
			// Each failure path inside the try sets cancelledSPActualVersion. The finally block
			// then records only the first cancellation for the whole run and sets that pack back
			// so it is offered again next time.
			try
			{
				if (!ReadyToAcceptProgramUpdate(strSPVersion, out previousSPVersion))
				{
					if (WarningMessage != null)
						WarningMessage(previousSPVersion);

					_soResults.Stop = true;

					reason = AppendReason(reason, previousSPVersion);
					cancelledSPActualVersion = strSPActualVersion;
					return false;
				}

				if (!BackupCurrentVersionData(ref reason))
				{
					cancelledSPActualVersion = strSPActualVersion;
					return false;
				}

				// Launch the version manager now, to see if user wants to execute this. 
				ApplicationData.BoolEnum response = ApplicationData.BoolEnum.Yes;
				if (LaunchProfileVersionManager != null)
					response = LaunchProfileVersionManager(strSPVersion);

				// The answer is stored before the False branch, so the same pack is never offered
				// twice in one run. When no manager handler is attached, the answer stays True.
				_soResults.ServicePacks.Add(strVersion, response);
				if (ApplicationDoEvents != null)
					ApplicationDoEvents();

				bool isServicePackDoneOnServer;
				if (response == ApplicationData.BoolEnum.No)
				{
					RemoveServicePack(_xm8State, out isServicePackDoneOnServer);
					reason = AppendReason(reason, string.Format("User has selected to skip Service Pack {0}", strSPVersion));
					cancelledSPActualVersion = strSPActualVersion;
					return false;
				}
			}
			finally
			{
				// Ignore the next service packs because the program may have been updated to a later version
				if (!string.IsNullOrEmpty(cancelledSPActualVersion) && string.IsNullOrEmpty(_soResults.CancelledSPActualVersion))
				{
					_soResults.CancelledSPActualVersion = cancelledSPActualVersion;

					// this will ensure that next time the one for the skipped sp version will display
					SetServicePacksAutomatic(cancelledSPActualVersion, false);
				}
			}
			return true;
		}

		private static void AllProfilesSucceeded([NotNull] SmartObject smartObj, [CanBeNull] List<string> succeededProfiles)
		{
			if (succeededProfiles == null)
				return;

			// Adds each profile once, so repeated calls do not create duplicates. A null list
			// means the caller does not track profiles.
			string[] profiles = smartObj.GetProfiles();
			foreach (string profile in profiles)
				if (!succeededProfiles.Contains(profile))
					succeededProfiles.Add(profile);
		}

		/// <summary>
		/// Closes a file from the server
		/// </summary>
		/// <param name="smartObj">File that indicates which file needs to be closed</param>
		/// <param name="notes">Notes that need to be appended to file when closed</param>
		private bool CloseFile([NotNull] SmartObject smartObj, [NotNull] string notes, [CanBeNull] ref string reason)
		{
			//close the file
			string xnID = smartObj.Properties.GetValue(PropertyID.ExternalId);
			string claim = smartObj.Properties.GetValue(PropertyID.ClaimNum);
			string operation = smartObj.Properties.GetValue(PropertyID.XNOperationType);
			string operationReason = smartObj.Properties.GetValue(PropertyID.OperationReason);
			EstimateRecord rec;

			// A project that cannot be found returns true, so the package is treated as handled
			// and not retried. A project locked for writing returns false so the package can be
			// tried again later.
			if (!XfrUtils.GetRecordByXnIDOrClaim(_xm8State, xnID, claim, operationReason, operation == "REINSPECTION CANCELLED", out rec) ||
				rec == null || rec.Name == null)
			{
				OnMessageBox(RS.COULD_NOT_FIND_PROJECT_XACTNET_OPR(xnID, operation));
				return true; // <-- The file doesn't exist on Jalterel
			}

			IEstimate estimate = _xm8State.Xm8Tables.Estimate;
			if (estimate.IsLocked(rec.Profile, rec.Name, LockTypeEnum.Write))
			{
				OnMessageBox(RS.GLOBAL_PROJ_CURRENTLY_IN_USE(rec.Name));
				return false;
			}

			// force locking only for reassigns
			bool doForceLock = false;
			string strMarkForProcess = smartObj.Properties.GetValue(PropertyID.MarkForProcessing);
			// Every operation forces the lock except a plain close without the "CLOSE" mark.
			// REASSIGN sets status Reassign, and all others set Closed.
			if (operation == "REASSIGN" || operation == "REJ" || operation == "COLLABORATE COMPLETE" || operation == "REINSPECTION CANCELLED" || strMarkForProcess == "CLOSE")
				doForceLock = true;

			// attempt to close the file
			if (!XfrUtils.SetProjectStatus(rec.Name, rec.Profile, 
				(operation == "REASSIGN" ? ProjectStatus.Reassigned : ProjectStatus.Closed)
				, notes, _xm8State, doForceLock))
			{
				reason = AppendReason(reason, RS.COULD_NOT_CLOSE_PROJECT(rec.Name));
				return false;
			}

			switch (operation)
			{
				case "REJ":
					OnMessageBox(RS.PROJECT_HAS_BEEN_CANCELLED(rec.Name));
					break;
				case "REASSIGN":
					OnMessageBox(RS.PROJECT_HAS_BEEN_REASSIGNED(rec.Name));
					break;
				case "COLLABORATE COMPLETE":
					OnMessageBox(RS.PROJECT_COLLABORATION_HAS_BEEN_COMPLETED(rec.Name));
					break;
				case "COLLABORATE CANCEL":
					OnMessageBox(RS.PROJECT_COLLABORATION_HAS_BEEN_CANCELED(rec.Name));
					break;
				case "REINSPECTION CANCELLED":
					OnMessageBox(RS.PROJECT_REINSPECTION_HAS_BEEN_CANCELED(rec.Name));
					break;
				default:
					OnMessageBox(RS.PROJECT_HAS_BEEN_CLOSED(rec.Name));
					break;
			}
				
			// Collab Done / Cancel / reinspection cancel / full close also remove related SmartObjects from server.
			if (operation == "COLLABORATE COMPLETE" || operation == "REINSPECTION CANCELLED" || strMarkForProcess == "CLOSE")
			{
				string claimNumber = string.Empty;

				var doc = new EstData(_xm8State);
				if (estimate.SelectDoc(rec.Profile, rec.Name, doc, true, out reason))
				{
					claimNumber = doc.Adm.CoverageLossInfo.GetClaimUnformatted(doc.Xm8State.IsAvailable(AvailableEnum.CLAIMS_API));
				}
				
				RemoveRelatedSmartObjects(xnID, claim, rec.Name, claimNumber);
			}

			JalterelMessage.Instance().RefreshProjectSL(RefreshPagedDataEventArgs.RefreshReason.ProjectStatusChanged, null);

			return true;
		}

		/// <summary>
		///  This method locks/unclocks the file
		/// </summary>
		private bool CollaborateEstUpdate([NotNull] SmartObject smartObj, [NotNull] string notes, bool lockState, [CanBeNull] ref string reason)
		{
			bool updateOK = false;
			IEstimate estimate = _xm8State.Xm8Tables.Estimate;

			string xnID = smartObj.Properties.GetValue(PropertyID.ExternalId);
			string claim = smartObj.Properties.GetValue(PropertyID.ClaimNum);
			string operationReason = smartObj.Properties.GetValue(PropertyID.OperationReason);
			EstimateRecord rec;

			if (!XfrUtils.GetRecordByXnIDOrClaim(_xm8State, xnID, claim, operationReason, false, out rec) ||
				rec == null || rec.Name == null)
			{
				OnMessageBox(RS.COULD_NOT_FIND_PROJECT_XACTNET_OPR(xnID, smartObj.Properties.GetValue(PropertyID.XNOperationType)));
				return true; // the file doesn't exist on Jalterel
			}

			string prof = rec.Profile;
			string name = rec.Name;

			if (_xm8State.Xm8Tables.Estimate.IsLocked(prof, name, LockTypeEnum.Write))
			{
				OnMessageBox(RS.GLOBAL_PROJ_CURRENTLY_IN_USE(name));
				return false;
			}

			var doc = new EstData(_xm8State);
			if (estimate.SelectDoc(prof, name, doc, true, out reason))
			{
				ProjInfoDoc info = doc.Info;
				info.ProgressLock = lockState;

				// Notes are appended and never replace the existing text. An empty notes string
				// leaves Notes untouched.
				if (notes.Length != 0)
				{
					info.Notes = info.Notes + notes;
					if (info.Notes == null)
						info.Notes = string.Empty; 
				}

				if (estimate.UpdateDoc(doc.Xm8State, prof, name, doc))
				{
					updateOK = true;
				}
			}

			// A failure to read the document or to save it reports the same lock error.
			if (!updateOK)
			{
				reason = AppendReason(reason, RS.COULD_NOT_LOCK_COLLABORATE_PROJECT(name));
				return false;
			}

			string operation = smartObj.Properties.GetValue(PropertyID.XNOperationType);
			switch (operation)
			{
				case "COLLABORATE IN-PROGRESS":
					OnMessageBox(RS.PROJECT_IS_BEEN_COLLABORATED(name));
					break;
				case "COLLABORATE CANCEL":
					OnMessageBox(RS.PROJECT_COLLABORATION_HAS_BEEN_CANCELED(name));
					break;
				case "REINSPECTION CANCELLED":
					OnMessageBox(RS.PROJECT_REINSPECTION_HAS_BEEN_CANCELED(name));
					break;
				default:
					OnMessageBox(RS.LOCK_STATUS_UPDATED);
					break;
			}

			// This uses the document loaded above, which is only reached when SelectDoc succeeded.
			if (lockState) // true = lock project
			{
				string claimNumber = doc.Adm.CoverageLossInfo.GetClaimUnformatted(doc.Xm8State.IsAvailable(AvailableEnum.CLAIMS_API));

				RemoveRelatedSmartObjects(xnID, claim, name, claimNumber);
			}

			return true;
		}
		#endregion  //Community

		#region Community
		/// <summary>
		/// Open the file
		/// </summary>
		/// <param name="smartObj">Smart Object which we are trying to process</param>
		/// <param name="notes">Notes</param>
		/// <param name="reason">Any error message</param>
		/// <returns>Returns false if any error</returns>
		private bool ReOpenFile([NotNull] SmartObject smartObj, [NotNull] string notes, [CanBeNull] ref string reason)
		{
			string xnID = smartObj.Properties.GetValue(PropertyID.ExternalId);
			string claim = smartObj.Properties.GetValue(PropertyID.ClaimNum);
			string operationReason = smartObj.Properties.GetValue(PropertyID.OperationReason);
			EstimateRecord rec;

			// A missing project returns true so the package is not retried, though the message is
			// still shown.
			if (!XfrUtils.GetRecordByXnIDOrClaim(_xm8State, xnID, claim, operationReason, false, out rec) ||
				rec == null || rec.Name == null)
			{
				string xnOperation = smartObj.Properties.GetValue(PropertyID.XNOperationType);
				string tmp = RS.COULD_NOT_FIND_PROJECT_XACTNET_OPR(xnID, xnOperation);
				reason = AppendReason(reason, tmp);

				OnMessageBox(reason);

				return true; // the file doesn't exist on Jalterel
			}

			IEstimate estimate = _xm8State.Xm8Tables.Estimate;

			if (estimate.IsLocked(rec.Profile, rec.Name, LockTypeEnum.Write))
			{
				string tmp = RS.GLOBAL_PROJ_CURRENTLY_IN_USE(rec.Name);
				reason = AppendReason(reason, tmp);

				OnMessageBox(reason);

				return false;
			}

			// Update the project to open
			if (XfrUtils.SetProjectStatus(rec.Name, rec.Profile, ProjectStatus.Open, notes, _xm8State, false))
			{
				OnMessageBox(RS.PROJECT_HAS_BEEN_REOPENED(rec.Name));
			}
			else
			{
				reason = AppendReason(reason, string.Format("Could not reopen project {0}", rec.Name));
				return false;
			}

			// Update the home screen
			JalterelMessage.Instance().RefreshProjectSL(RefreshPagedDataEventArgs.RefreshReason.ProjectStatusChanged, null);

			return true;
		}
		#endregion

		#region Public Members

		/// <summary>
		/// This method processes all the SmartObjects in the inbox
		/// </summary>
		public bool AcceptAllSmartObj(bool checkForDownloadedUpdates)
		{
			// Outbox files are imported before the inbox is processed. A null profile list means
			// no new-profile install is in progress.
			if (checkForDownloadedUpdates)
				CheckForDownloadedUpdates();
			ImportOutboxFiles();

			// Now accept the files
			return AcceptSmartObjects(null);
		}
		#endregion
	}
}
