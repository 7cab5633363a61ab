using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
	public partial class SmartObjectManagerBusi
	{
		#region " -------------------- Accepting SmartObjects -------------------- "

		private bool AcceptActionItem([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			AttachedFile file = smartObj.Files["001"];
			if (file != null)
			{
				var estimate = new EstData(_xm8State);
				if (!estimate.Load(file.GetContent(), true))
				{
					reason = AppendReason(reason, estimate.LastErrorMsg);
					return false;
				}

				IEstimate tableEstimate = _xm8State.Xm8Tables.Estimate;
				string sXnID = smartObj.Properties.GetValue(PropertyID.XactnetID);
				string sXnID2 = smartObj.Properties.GetValue(PropertyID.XactnetID2);
				string projNum = smartObj.Properties.GetValue(PropertyID.ProjNumber);
				string smartoveroptions = smartObj.GetProfiles()[smartObj.CurrentProfile];
				bool isXnQR = smartObj.Properties.HasValue(PropertyID.DisplayOrigHeaderType, "QR");
				EstimateRecord currEst;
				if (!XfrUtils.GetByXnID(_xm8State, sXnID, sXnID2, isXnQR, out currEst))
				{
					ISmartObject iSmartObject = _xm8State.CoreTables.SmartObject;
					List<SmartObjectSelectionItem> items = iSmartObject.GetSelectionItems("I",
						new[] {SmartObjectTypeEnum.INTERFILE}
					);
					bool alreadyExisting = false;
					if (items != null)
					{
						foreach (SmartObjectSelectionItem item in items)
						{
							var props = new PropertyList(item.Properties);
							if (SmartObject.XnIDsMatch(props, sXnID, sXnID2))
							{
								alreadyExisting = true;
								break;
							}
						}
					}
					if (alreadyExisting)
					{
						// This is okay, because anyone trying to accept a smartobject, whether from email, file, or in memory
						// will use this method.  This allows us to check for duplicate IDs at every level.
						InfoMessage?.Invoke(Ixrerio.Data.Res.RS.ACTION_ITEM_FILE_IN_INBOX(projNum));
						return false;
					}
				}

				if (currEst != null && currEst.Name != null)
				{
					//acquire the lock
					string[] results;
					if (!tableEstimate.Lock(currEst.Profile, currEst.Name, LockTypeEnum.Normal, null, out results))
					{
						string message = RS.DATA_TRANS_PROJECT_IN_USE(currEst.Name);
						reason = AppendReason(reason, message);
						return false;
					}

					//perform update on structure
					try
					{
						ActivitiesDoc activities = estimate.ClaimInfo.Activities;
						for (int index = 0; index < activities.Count; index++)
						{
							ActivityDoc doc = activities[index];
							doc.ActionItem = true;
							doc.EstCode = currEst.Name;
							doc.ProfileCode = smartoveroptions;
							doc.LastUpdated = new XWDateTime(true);
							Calendar.AddActivity(ref doc, _xm8State);
						}

					}
					finally
					{
						//release the lock
						tableEstimate.Unlock(currEst.Profile, currEst.Name);
					}
				}
				else
				{
					InfoMessage?.Invoke(RS.ACTION_ITEM_FILE_NOT_FOUND);
				}
			}

			file = smartObj.Files[MSG_EXTENSION];
			if (file != null && ShowInfoForm != null)
			{
				byte[] data = file.GetContent();
				ShowInfoForm(RS.XC_DT_ACT_ITEM, (data == null ? string.Empty : Encoding.UTF8.GetString(data)));
			}
			return true;
		}

		private bool UpdateClaimData([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			EstimateRecord currEst = null;
			IEstimate tableEstimate = _xm8State.Xm8Tables.Estimate;
			bool locked = false;

			try
			{
			    var res = GetUpdateEstimateData(smartObj, TypeInfo.GetTypeInfo(smartObj.Type).Description, true,
                                                        out locked, out EstData fullEstimate, out currEst, ref reason);

			    if (res == GetUpdateEstimateDataEnum.Failed)
			    {
			        return false;
			    }

                if (res == GetUpdateEstimateDataEnum.Done)
			    {
			        return true;
			    }

                if (currEst.ProjectType != ProjectType.Standard && currEst.ProjectType != ProjectType.EventLog)
				{
					string xnID = smartObj.Properties.GetValue(PropertyID.XactnetID);
					reason = AppendReason(reason, RS.COULD_NOT_FIND_PROJECT_XACTNET(xnID));
					return false;
				}

				if (fullEstimate == null)
				{
					fullEstimate = new EstData(_xm8State);
				}

				// Since we must preserve lordevex, we have to read the estimate that's there and move around the stuff we want.
				// Specifically, this is everything under Adm and Ci, except the Soc (scope of coverage), which we don't want.
				var realData = new EstData(_xm8State);
				if (!realData.Load(smartObj.Files[0].GetContent(), true))
				{
					reason = AppendReason(reason, realData.LastErrorMsg);
					return false;
				}

				fullEstimate.Adm.BranchNumber = realData.Adm.BranchNumber;
				fullEstimate.Adm.ClientCode = realData.Adm.ClientCode;
				fullEstimate.Adm.DateReceived = realData.Adm.DateReceived;
				fullEstimate.Adm.FileNumber = realData.Adm.FileNumber;
				fullEstimate.Adm.CoverageLossInfo = realData.Adm.CoverageLossInfo;

				// Now CI stuff
				ClaimInfoDoc target = fullEstimate.ClaimInfo;
				AdminInfoDoc ai = target.AdminInfo;

				ClaimInfoDoc src = realData.ClaimInfo;
				AdminInfoDoc aiSrc = src.AdminInfo;

				ai.CaseCreationHour = aiSrc.CaseCreationHour;

				ClientInfoDoc clientDoc = ai.ClientDoc;
				ClientInfoDoc clientDocSrc = aiSrc.ClientDoc;

				clientDoc.ClientDesc = clientDocSrc.ClientDesc;
				clientDoc.Name = clientDocSrc.ClientDesc;
				clientDoc.PrimaryContact = clientDocSrc.PrimaryContact;

				ai.Coverage = aiSrc.Coverage;
				ai.HourlyRate = aiSrc.HourlyRate;
				ai.OrigBranch = aiSrc.OrigBranch;
				ai.OrigFileNumber = aiSrc.OrigFileNumber;
				ai.Origin = aiSrc.Origin;
				ai.Reason = aiSrc.Reason;
				ai.ReferralDate = aiSrc.ReferralDate;
				ai.TelephoneCharge = aiSrc.TelephoneCharge;
				ai.Type = aiSrc.Type;

				AssignmentReferralDoc order = target.AssignmentReferral;
				AssignmentReferralDoc orderSrc = src.AssignmentReferral;

				order.BillingArrangement.ClientSpecific = orderSrc.BillingArrangement.ClientSpecific;
				order.BillingArrangement.TandE = orderSrc.BillingArrangement.TandE;
				order.BillingArrangement.FeeScheduled = orderSrc.BillingArrangement.FeeScheduled;
				order.BillingArrangement.LimitedAssignment = orderSrc.BillingArrangement.LimitedAssignment;

				ARReturnProductPreference pref = order.ReturnProductPreference;
				ARReturnProductPreference prefSrc = orderSrc.ReturnProductPreference;

				pref.Email = prefSrc.Email;
				pref.EmailAddress = prefSrc.EmailAddress;
				pref.Fax = prefSrc.Fax;
				pref.FaxPhone = prefSrc.FaxPhone;
				pref.FaxPhoneExt = prefSrc.FaxPhoneExt;
				pref.PostalMail = prefSrc.PostalMail;

				pref.Lordevex = prefSrc.Lordevex;

				LossInfoDoc lossInfo = target.LossInfo;
				LossInfoDoc lossInfoSrc = src.LossInfo;

				lossInfo.ReceivedBy = lossInfoSrc.ReceivedBy;
				lossInfo.ReferredBy = lossInfoSrc.ReferredBy;
				lossInfo.ReferredByPhone = lossInfoSrc.ReferredByPhone;

				// Now, in the new address, we need to determine if we need to update the contact record, add an alt record, remove an alt, etc.
				AddressDoc clientAddress;
				clientDoc.Addresses.GetPrimary(out clientAddress);

				AddressDoc otherClientAddress;
				clientDocSrc.Addresses.GetPrimary(out otherClientAddress);

				// Note that Update doesn't handle interrogation of other instances!
				if(clientAddress != null)
				{
					if(otherClientAddress != null)
					{
						clientAddress.Street = otherClientAddress.Street;
						clientAddress.Street2 = otherClientAddress.Street2;
						clientAddress.Street3 = otherClientAddress.Street3;
						clientAddress.City = otherClientAddress.City;
						clientAddress.State = otherClientAddress.State;
						clientAddress.PostalUnformatted = otherClientAddress.PostalUnformatted;
					}
					// Should we actually DELETE the address, if thee is one but not set to primary?  I don't think so.
				}
				else if(otherClientAddress != null)
				{
					clientDoc.Addresses.Add(otherClientAddress);
				}

				PhoneDoc clientPhone;
				clientDoc.ContactMethods.GetPrimaryPhone(out clientPhone);

				PhoneDoc otherClientPhone;
				clientDocSrc.ContactMethods.GetPrimaryPhone(out otherClientPhone);

				if(clientPhone != null)
				{
					clientDoc.ContactMethods.RemovePhone(clientPhone);
				}

				if(otherClientPhone != null)
				{
					clientDoc.ContactMethods.AddPhone(otherClientPhone);
				}

				tableEstimate.UpdateDoc(fullEstimate.Xm8State, currEst.Profile, currEst.Name, fullEstimate);
			}
			finally
			{
				//release the lock
				if (locked && currEst != null)
				{
					tableEstimate.Unlock(currEst.Profile, currEst.Name);
				}
			}
			return true;
		}

		private static bool AcceptUpdateApplication([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			string tempPath = Path.Combine(Paths.DataCorePath, UPDATE_EXE_NAME);

			byte[] data = smartObj.Files[0].GetContent() ?? new byte[0];
			try
			{
				// First, we must overwrite the update application
				var writer = new FileStream(tempPath, FileMode.Create, FileAccess.ReadWrite);
				writer.Write(data, 0, data.Length);
				writer.Close();
			}
			catch (Exception e)
			{
				reason = AppendReason(reason, e.Message);
				return false;
			}
			return true;
		}

		private static bool AcceptStandardZipFile([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			// The online analysis build has no local install to unzip into.
			if (BuildType.Product == BuildProductEnum.LordeVex && BuildType.Online == BuildOnlineEnum.Online)
			{
				return true;
			}

			int failures = 0;
			try
			{
				int count = smartObj.Files.Count;
				for (int index = 0; index < count; index++)
				{
					string destDir = string.Empty;
					string name = smartObj.Files[index].OriginalName.ToLower();
					switch (name)
					{
						case "data.zip":
							destDir = Paths.DataPath;
							break;
						case "program.zip":
							destDir = Paths.SoftwarePath;
							break;
						case "local data.zip":
							destDir = Paths.LocalDataPath;
							break;
					}

					if (destDir.Length == 0)
					{
						reason = AppendReason(reason, RS.DEST_DIR_NOT_IN_REG(name));
						failures++;
					}
					else
					{
						byte[] data = smartObj.Files[index].GetContent();
						var zip = new XactZip();
						string unzipReason;
						if (!zip.UnzipAll(data, destDir, out unzipReason))
						{
							string zipName = string.Format("{0}.{1}", smartObj.Filename, smartObj.Files[index].Extension);
							reason = AppendReason(reason, RS.UNZIP_FAILED(zipName, destDir));
							failures++;
						}
					}
				}
			}
			catch (Exception e)
			{
				reason = AppendReason(reason, e.Message);
				failures++;
			}
			return failures == 0;
		}

		private bool AcceptUpdateData([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			if (OnMessageBox(RS.IDS_MSG_UPDATE_CONFIRM, ButtonEnum.OKCancel, ResultEnum.OK) == ResultEnum.Cancel)
			{
				reason = AppendReason(reason, RS.USER_CANCELLED_DATA_UPDATE);
				return false;
			}

			string exePath = Path.Combine(Paths.DataCorePath, UPDATE_EXE_NAME);
			var process = new Process
			              {
			                  StartInfo =
			                  {
			                      UseShellExecute = false,
			                      CreateNoWindow = true,
			                      RedirectStandardOutput = true,
			                      RedirectStandardError = false,
			                      FileName = exePath,
			                      Arguments = "\"" + smartObj.Files[0].FullName + "\""
			                  }
			              };
			if (!process.Start())
			{
				string command = string.Format("{0} {1}", process.StartInfo.FileName, process.StartInfo.Arguments);
				reason = AppendReason(reason, RS.RUNNING_APPLICATION_RETURNED_ERROR(command));
				return false;
			}

			// The update application takes over from here, so we shut down without restarting.
			ShutdownInfo shutdown = _soResults.ConnectionResults.ShutdownInfo;
			shutdown.SetShutdown(ShutdownReason.RunningDataUpdate);
			shutdown.Restart = false;
			shutdown.MessageShown = true;
			return true;
		}

		[NotNull]
		private string GetUnzipFolder([NotNull] SmartObject smartObj, out bool isTempDir)
		{
			isTempDir = false; 
			string unzipDir = IsOnlineNewBuild ? smartObj.SourcePath : null;
			if(unzipDir == null)
			{
				// Then we pass an ID so we're sure not to have two of us using the same temp directory.
				unzipDir = Paths.GetTempFilename(_xm8State.Instance);

				// Yes, it's smarter not to remove and re-create this, but we don't expect anything there and
				// we just want to make sure.
				SysFile.CreateDirectoryIfNotExist(unzipDir, false);

				isTempDir = true;
			}
			return unzipDir;
		}

		private static bool UnzipFile([NotNull] SmartObject smartObj, [NotNull] AttachedFile file, [NotNull] string basePath, [NotNull] out string outPath, [CanBeNull] out string reason)
		{
			outPath = Path.Combine(basePath, string.Format("{0}_{1}", smartObj.Filename, file.Extension));
			// Wait while another caller is still unzipping into the same directory.
			if(Directory.Exists(outPath))
			{
				while(_currentlyUnzipping.Contains(outPath))
				{
					Thread.Sleep(1000);
				}

				reason = null;
				return true;
			}

			_currentlyUnzipping.AddIfNotExists(outPath);

			try
			{
				Directory.CreateDirectory(outPath);
				// Once we've unzipped this, pass this to Accept to see what happens.
				return file.UnzipAll(outPath, out reason);
			}
			finally
			{
				_currentlyUnzipping.Remove(outPath);
			}
		}

		protected bool AcceptSmartObjectZip([NotNull] SmartObject smartObj, List<string> profilesToProcess, [CanBeNull] List<string> succeededProfiles, [CanBeNull] ref string reason)
		{
			var objectsToProcess = new List<SmartObject>();

			bool isTempDir;

			// This is normally a directory in the user's temporary directory, but when accepting updates online, we want to put this in the "in" directory.
			string unzipDir = GetUnzipFolder(smartObj, out isTempDir);

			string outReason;
			string unzippedPath;
			try
			{
				foreach (AttachedFile file in smartObj.Files)
				{
					if (file != null)
					{
						// Export the file to the dir created by the smart object processor.

						// It will be unzipped here, but any children SOs are put in the same directory.  We want a subdir for each unzip.
						if(!UnzipFile(smartObj, file, unzipDir, out unzippedPath, out outReason))
						{
							reason = AppendReason(reason, string.Format("Unzip failed.  Reason: '{0}'", outReason));
						}

						// Caller is responsible for cleanup.
						// ** WE MUST USE LOCKFALSE NOW**
						// Locking just changes what primary keys are used for different smart objects.  And, the primary keys only matter for sending to another instance.
						//        and, because doing a merge from a CD of a previous version, the primary keys won't match for sure.
						// If you want to check stuff for accepting updates, right here's the spot (example - make sure we don't get behind provided projects).
						if(!FileSystemSmartObjectsNoLock(unzippedPath, objectsToProcess, false, out outReason))
						{
							reason = AppendReason(reason, string.Format("Loading SmartObjects failed.  Reason: '{0}'", outReason));
							return false;
						}
					}
				}

				if (objectsToProcess != null && objectsToProcess.Count > 0)
				{
					// A couple of things are at work here.  When we receive a manifest, the goal is to come out of here and to have ONLY accepted
					// the child smart objects -- we don't want to accept any profile specific items for the parent smart object (or else we get a wrong scope or error message).
					// So, among other stuff, this goes in and nulls out the list of profiles before going down the chain.  
					// This does not bode well for when we start accepting sub-children of those smart objects, since we'll lose our list of profiles there too.
					// There is a hack in the lead manager to help restore the list of profiles to take care of that.
					bool prev = WantLocking;
					WantLocking = false;
					try
					{
						// Export the child objects
						if(!AcceptSmartObjects(objectsToProcess))
						{
							reason = AppendReason(reason, "Child SmartObject(s) failed.");
							return false;
						}
					}
					finally
					{
						WantLocking = prev;
					}
				}

				// This is for the callers who want to know which profiles this actually updated, and to do more
				// work with them.
				List<string> profs = GetProfileList(smartObj, profilesToProcess);

				if (profs.Count == 0)
				{
					string emsg = "No profiles need processed";
					if (profilesToProcess != null && profilesToProcess.Count > 0)
					{
						emsg += string.Format(" (limited to '{0}')", string.Join(",", profilesToProcess.ToArray()));
					}
					reason = AppendReason(reason, emsg);
				}
				else if (succeededProfiles != null)
				{
					foreach (string prof in profs)
					{
						succeededProfiles.Add(prof);
					}
				}

				return true;
			}
			catch (Exception e)
			{
				reason = AppendReason(reason, e.Message);
				return false;
			}
			finally
			{
				// Hey, if it isn't in the "in" directory, we need to delete it...
				if(isTempDir)
				{
					SysFile.SafeDeleteDirectory(unzipDir, true);
				}
			}
		}

		private bool AcceptSmartUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			string spVersion = smartObj.Properties.GetValue(PropertyID.SmartUpdateVersion);

			var patcherData = new PatcherUIData();
			patcherData.SetSubState(spVersion, PatcherUISubStepEnum.Download, DynamicProgressStateEnum.InProgress);
			// Make sure they run xactview before running this one.
			bool ok = smartObj.AddToProgramUpdatesTable(ProgramUpdateTypeEnum.CurrentVersionPack, _xm8State.CoreTables, ref reason);
			if (!ok)
			{
				return false;
			}

			ok = TryAcceptSmartUpdate(smartObj, ref reason);

			// Also, if we couldn't accept the smart update to *this* version, that means that we should mail back to say we'd
			// like a newer "update manager".

			if(!ok && !string.IsNullOrEmpty(spVersion))
			{
				// Isn't it odd that the program update tables use ... CrApPacks instead of ServicePacks? For ... historical reasons.  Yes, we should merge them.
				string spVersionActualData = VersionData.XactNetVersionToJalterelVersion(spVersion, '.') ?? spVersion;
				if(_soResults.ServicePacks.ContainsKey(spVersionActualData))
				{
					_soResults.ServicePacks[spVersionActualData] = ApplicationData.BoolEnum.Yes;
				}
				else
				{
					_soResults.ServicePacks.Add(spVersionActualData, ApplicationData.BoolEnum.Yes);
				}
			}

			return ok;
		}


		private bool AcceptSmallUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			int updateCounter = Convert.ToInt32(smartObj.Properties.GetValue(PropertyID.Counter1));

			int realcou = VersionData.GetLargestAppliedSmallUpdates();

			if (updateCounter <= realcou)
			{
				// Already applied, nothing to do.
				return true;
			}
			else
			{
				string whatVersion = smartObj.Properties.GetValue(PropertyID.CurrVersion);

				var patpack = new ProgramUpdatesDoc {RunOnVersion = whatVersion};
				foreach (AttachedFile file in smartObj.Files)
				{
					var someDoc = new ProgramUpdateDoc
					                  {
					                      Filename = file.OriginalName,
					                      LastModified = file.Modified
					                  };
					someDoc.SetBytes(file.GetContent(), file.Extension);
					patpack.Add(someDoc);
				}

				// add the patch to the table
				bool added = _xm8State.CoreTables.ProgramUpdate.Add(ProgramUpdateTypeEnum.CrApPack, updateCounter, patpack);
				if (!added)
				{
					// if it failed to add then it is already there and we need to
					// update the information in the table
					added = _xm8State.CoreTables.ProgramUpdate.Update(ProgramUpdateTypeEnum.CrApPack, updateCounter, patpack);
				}

				if (!added)
				{
					reason = AppendReason(reason, Core.Data.Res.RS.COULD_NOT_ADD_PROGRAM_UPDATE);
				}
				return added;
			}

		}

		private bool AcceptUpdateInformation([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			InventoryRecord rec = smartObj.InventoryRec;

			if (rec.Target == InventoryTargetEnum.ProgramExchange)
			{
				if (!smartObj.AddToProgramUpdatesTable(ProgramUpdateTypeEnum.Available, _xm8State.CoreTables, ref reason))
				{
					return false;
				}
			}

			if (smartObj.RealHeader.Type == SmartObjectTypeEnum.DisplayMessageObject)
			{
				return true;
			}

			if (rec.ID == 0)
			{
				reason = AppendReason(reason, Core.Data.Res.RS.COULD_NOT_DETERMINE_INVENTORY_ID);
				return false;
			}

			InventoryRecord existingRec;
			IInventory tableInventory = _xm8State.CoreTables.Inventory;

			if (tableInventory.Get(rec.ID, out existingRec))
			{
				if (rec.IntendedProfiles.Count == 0)
				{
					rec.IntendedProfiles = existingRec.IntendedProfiles;
				}

				if (rec.Version == 0)
				{
					rec.Version = existingRec.Version;
				}

				foreach (string prof in existingRec.CompletedProfiles.ToArray())
				{
					// A normal merge.  Any profiles that the new one had get saved
					rec.CompletedProfiles.AddIfNotExists(prof);
				}

				// With smart objects, this is the only way to trust whatever will be in the database.
				tableInventory.Update(rec.ID, rec);
			}
			else
			{
				tableInventory.Add(rec);
			}

			return true;
		}

		private bool AcceptXmlUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			// Ok, let's build a extraction path, which is just a directory for this file.


			bool ok = true;

			string tempPath;
			bool isTempDir;

			lock (_obj)
			{
				// We want to unzip into the target directory if using online, and using a new build.  If using an EXISTING build, we don't want to use the source path -- because
				// we need to open the TABLE that was there, so we can copy the data into it.  If we're offline, we don't want that at all -- we want to unzip into a new directory
				// in the temp directory, do the update, then clean it up before returning.
				tempPath = GetUnzipFolder(smartObj, out isTempDir);

				try
				{
					foreach (AttachedFile file in smartObj.Files)
					{
						string orig = file.OriginalName;
						if (orig.ToLower().EndsWith(".zip"))
						{
							bool unzipped;
							string workingPath;
							string errorMessage;

							unzipped = UnzipFile(smartObj, file, tempPath, out workingPath, out errorMessage);
							if (!string.IsNullOrEmpty(errorMessage))
							{
								reason = AppendReason(reason, string.Format("Unzip failed.  Reason: '{0}'", errorMessage));
							}
							bool preRan = false;
							IXm8Tables xm8Tables = _xm8State.Xm8Tables;
							ITableManagerCollection xm8TableMgr = xm8Tables.TableManagerCollection;
							if (unzipped)
							{
								preRan = xm8TableMgr.PreUpdate(workingPath, _prog, out errorMessage);
								if (!string.IsNullOrEmpty(errorMessage))
								{
									reason = AppendReason(reason, string.Format("Pre update failed.  Reason: '{0}'", errorMessage));
								}
							}
							bool updated = false;
							if (preRan)
							{
								// We can issue an update if we are updating our base instance, or...
								// If we are offline, or updating a new build.
								bool canIssueUpdate = !IsOnlineNewBuild || _xm8State.BaseInstance == _xm8State.Instance;

								updated = xm8TableMgr.UpdateAll(new RealDirectory(workingPath), _prog, UpdateProfileTables.Normal, canIssueUpdate,
								                                          out errorMessage);

								if (!string.IsNullOrEmpty(errorMessage))
								{
									reason = AppendReason(reason, string.Format("Update all failed.  Reason: '{0}'", errorMessage));
								}
							}

							// Once pre update has run, we run post update whether the update succeeded or not,
							// to get rid of any temp files it may have copied over.
							if (preRan)
							{
								xm8TableMgr.PostUpdate(workingPath, !updated, _prog, out errorMessage);
							}

							ok = updated;
						}
					}
				}
				finally
				{
					if (isTempDir)
					{
						// We don't need any of these files anymore.
						SysFile.SafeDeleteDirectory(tempPath, true);
					}
				}

				// Since we just updated tables here, this will let us refresh them in memory
				// within our current instance (which isn't the base instance) -- since when the
				// database class updates directly, it doesn't call us back to process.
				PostXmlUpdate(smartObj);
			}
			return ok;
		}

		private bool AcceptXmlInstanceTable([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			// Ok, the situation is this --  we want to get into a state where we're updating all tables
			// *except* those which have external updates.  So, since it intercepts XmlHasChanged
			// events, we want to completely filter all of those tables from the accept updates work --
			// and then after we're done, put them back to what they were.
			IXm8Tables xm8Tables = _xm8State.Xm8Tables;
			ICoreTables coreTables = xm8Tables.Core;
			ISharedTables sharedTables = coreTables.Shared;

			var tableList = new List<ITable>();
			tableList.AddRange(xm8Tables.GetAllTables() ?? new ITable[] { });
			tableList.AddRange(coreTables.GetAllTables() ?? new ITable[] { });
			tableList.AddRange(sharedTables.GetAllTables() ?? new ITable[] { });

			// First, if there are no tables, the very first one will use the default value.  I'd like to
			// avoid collision.
			FilterLevelEnum prev = (FilterLevelEnum) 255;

			if (tableList.Count != 0)
			{
				prev = tableList[0].FilterLevel;
			}

			bool ret;
			try
			{
				foreach (var tbl in tableList)
				{
					tbl.FilterLevel = FilterLevelEnum.External;
				}
				ret = AcceptXmlUpdate(smartObj, ref reason);
			}
			finally
			{
				foreach (var tbl in tableList)
				{
					tbl.FilterLevel = prev;
				}
			}
			return ret;
		}
		#endregion

		#region Data Update Methods

		private bool ReadyToAcceptDataUpdate(string spVersion, out string reason)
		{
			//This is a special case needed for the first service pack.
			//Since previously to service packs we updated with an executable,
			//There is no way to let the client know to update.
			//The only way we can do this is to have them manually get the updat.
			//The only way they know is if their data files are so far behind 
			//that we can know that we're ready to receive new data.

			// Translate the realized actual data version into a numeric value that we can compare, but not store in any database...
			string actualDataVersionNumbers = VersionData.ServicePackVersionToActualVersion(spVersion);

			// If we can't find the version in question, that's an error -- we should either get a single exe per version, or a multiple datapieces *after* the
			// single exe.  If we get a TON of service packs, and want to rerun smaller (incremental) executables -- that works too.
			// If we get a data piece, and its version is EARLIER than just a single item, we should refuse it.
			// This also refuses to update anything while the UI exe is ahead (to prevent from converting the database and having them run the old UI)
			// That would cause the daily data and the UI client to get confused about their actual requirements.
			if (actualDataVersionNumbers == null || VersionData.CompareVersions(actualDataVersionNumbers, VersionData.CurrentVersionActualValue) > 0)
			{
				reason = RS.PROGRAM_UPDATE_MUST_RUN_BEFORE_DATA_UPDATES;
				return false;
			}

			// If we're the online analysis build, we don't care about this stuff (and we don't have this table set up anyway)
			if (BuildType.Product == BuildProductEnum.LordeVex && BuildType.Online == BuildOnlineEnum.Online)
			{
				reason = null;
				return true;
			}

			List<SmartObjectSelectionItem> items = _xm8State.CoreTables.SmartObject.GetSelectionItems("I",
			                                                                                           new[] {SmartObjectTypeEnum.ProgramUpdate}
			                                                                                           );
			if (items != null)
			{
				foreach (SmartObjectSelectionItem item in items)
				{
					var props = new PropertyList(item.Properties);
					string piece = props.GetValue(PropertyID.SmartUpdateVersion);

					if (piece == spVersion)
					{
						// If there's a corresponding smart object for this Smart Update -- then we know the update has not been installed and we are to return false here!
						//Corresponding Protocol is in the Smart Object Table   HALT!!!
						reason = RS.PROGRAM_UPDATE_MUST_RUN_BEFORE_DATA_UPDATES;
						return false;
					}
				}
			}

			//no corresponding versions before the current program
			reason = null;
			return true;
		}
		#endregion
	}
}
