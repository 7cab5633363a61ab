/*
 * Applies incoming smart objects of several kinds to local data: referral and translation
 * documents, shared pricelists, satellite images, XML table updates, data transfers, collaboration
 * project updates and pack-out inventory imports. Most handlers return a bool and add failure text
 * to the caller's reason string through AppendReason. State shared across one import run lives in
 * _import: IsFirst gates the work done only once, Result carries the outcome between calls, and
 * BaseDir is where attachments are unpacked. Handlers that touch an estimate get it through
 * GetUpdateEstimateData and release any lock it took in a finally block.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using IDatabase = Core.Interface.IDatabase;
using ImpersonationContext = Core.Interface.IDatabase.ImpersonationContext;
using Core.Interface.ITables;
using Core.Sys;
using Core.Busi.SmartObjects;
using System.IO;
using System.Threading;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.EstimateData;
using Core.Data.SollaTro;
using Core.Data.XactNet;
using Core.Win32;
#pragma warning disable 612, 618

namespace Ixrerio.Busi.DataTransfer
{
	public partial class SmartObjectManagerBusi
	{
        /// <summary>
        /// Reads the attachment keyed "001", loads it as a ProfileReferralsDoc and hands it to
        /// ReferralUtils to update programs for every profile; a missing attachment, a failed load
        /// or a failed update each return false.
        /// </summary>
        private bool DoReferralDocument([NotNull]SmartObject smartObj, [CanBeNull]ref string reason)
		{
			AttachedFile af = smartObj.Files["001"];
			if (af == null)
			{
				reason = AppendReason(reason, string.Format("Could not find Referral Document zip in Smart Object '{0}'", smartObj.Filename));
				return false;
			}

			ProfileReferralsDoc localDoc = new ProfileReferralsDoc();
			if (!localDoc.Load(af.GetContent(), true))
			{
				reason = AppendReason(reason, string.Format("Could not load Referral Document doc from file '{0}'", smartObj.Filename + "." + af.Extension));
				return false;
			}

			// The reason string is passed by ref, so the helper adds its own failure text and
			// nothing more is appended here.
			if (!ReferralUtils.UpdateProgramsForAllProfiles(_xm8State, localDoc, ref reason))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Stores the "001" attachment as a shared pricelist in the global data table, keyed by the
		/// smart object's OBJNAME property.
		/// </summary>
		private bool DoSharedPricelist([NotNull]SmartObject smartObj, [CanBeNull]ref string reason)
		{
			AttachedFile af = smartObj.Files["001"];
			if (af == null)
			{
				reason = AppendReason(reason, string.Format("Could not find Shared Pricelist Document zip in Smart Object '{0}'", smartObj.Filename));
				return false;
			}

			PLDoc localDoc = new PLDoc {DoubleZip = false};
			byte[] content;
			// The content is checked for null first; the short-circuit means Load never sees a
			// null array.
			if ((content = af.GetContent()) == null || !localDoc.Load(content, true))
			{
				reason = AppendReason(reason, string.Format("Could not load Shared Pricelist Document doc from file '{0}'", smartObj.Filename + "." + af.Extension));
				return false;
			}

			string name = smartObj.GetPropertyValue(PropertyID.OBJNAME);
			if (!_xm8State.CoreTables.GlobalData.AddOrUpdate(null, GlobalDataType.SharedPricelist, name, null, localDoc))
			{
				reason = AppendReason(reason, "Could not add Shared Pricelist to Global Data table.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// er and lockedAssignment are declared outside the try so the finally block can release a
		/// lock even if a later step throws. A Failed result returns false, Done returns true with
		/// nothing attached, and any other result goes on to attach the image at index 0.
		/// </summary>
		private bool DoSatelliteImage([NotNull]SmartObject smartObj, [CanBeNull]ref string reason)
		{
			EstimateRecord er = null;
			IEstimate localTable = _xm8State.Xm8Tables.Estimate;
			bool lockedAssignment = false;
			try
			{
				EstData estData;
				switch (GetUpdateEstimateData(smartObj, RS.SMOBJ_TYPE_SAT_IMG_UP, false, out lockedAssignment, out estData, out er, ref reason))
				{
					case GetUpdateEstimateDataEnum.Failed:
						return false;
					case GetUpdateEstimateDataEnum.Done:
						return true;
				}

				return AttachSatelliteImage(smartObj, 0, estData, ref reason);
			}
			finally
			{
				// Unlocks only when GetUpdateEstimateData reported a lock and returned a record to
				// unlock.
				if (lockedAssignment && er != null)
				{
					localTable.Unlock(er.Profile, er.Name);
				}
			}
		}

		/// <summary>
		/// Loads the translation document, adds it to the global data table or replaces an older
		/// copy, then deletes the cached search index folder for that language pack so the pack's
		/// new text is used.
		/// </summary>
		private bool DoTranslationDocument([NotNull]SmartObject smartObj, [CanBeNull]ref string reason)
		{
			AttachedFile af = smartObj.Files["001"];
			if (af == null)
			{
				reason = AppendReason(reason, string.Format("Could not find Translation Document zip in Smart Object '{0}'", smartObj.Filename));
				return false;
			}

			LanguageReplaceDataDoc localDoc = new LanguageReplaceDataDoc();
			if (!localDoc.Load(af.GetContent(), true))
			{
				reason = AppendReason(reason, string.Format("Could not load Translation Document doc from file '{0}'", smartObj.Filename + "." + af.Extension));
				return false;
			}

			string name = smartObj.GetPropertyValue(PropertyID.OBJNAME);

			IGlobalData gdTable = _xm8State.CoreTables.GlobalData;
			XactDoc doc;
			string dataType;
			if (gdTable.Get(GlobalDataType.TranslationDocument, name, out dataType, out doc))
			{
				// The stored XactDoc is wrapped in a LanguageReplaceDataDoc so its LastModified
				// can be compared with the incoming one.
				LanguageReplaceDataDoc languageDoc = new LanguageReplaceDataDoc();
				if (doc != null)
				{
					languageDoc.CloneReferenceFrom(doc);
				}

				// if we don't have a newer doc, skip this one
				bool bothDatesAreEmpty = (localDoc.LastModified.IsEmpty && languageDoc.LastModified.IsEmpty);
				// When both dates are empty the comparison is skipped and the incoming copy
				// replaces the stored one; otherwise a stored copy dated the same as or later than
				// the incoming one makes the method return true without touching the table or the
				// index.
				if (!bothDatesAreEmpty && languageDoc.LastModified >= localDoc.LastModified)
				{
					Log.WriteLog(LogLevel.Message, "Skipping Translation Document.  Existing item is same or newer '{0}' >= '{1}'", languageDoc.LastModified, localDoc.LastModified);
					return true;
				}

				if (!gdTable.Update(GlobalDataType.TranslationDocument, name, null, localDoc))
				{
					reason = AppendReason(reason, "Could not update Translation Document doc in table");
					return false;
				}
			}
			else
			{
				if (!gdTable.Add(GlobalDataType.TranslationDocument, name, null, localDoc))
				{
					reason = AppendReason(reason, "Could not add Translation Document doc to table");
					return false;
				}
			}

            // Deleting the index folder runs under the ImpersonateUser credentials, and the
            // impersonation ends when the using block is disposed.
            using (new ImpersonationContext(ImpersonateUser, ImpersonatePassword))
            {
                string pathToSearchIndex = Path.Combine(Paths.DataXM8DataPath, "PLSearchIndex");
                if (Directory.Exists(pathToSearchIndex))
                {
                    var dir = new DirectoryInfo(pathToSearchIndex);
                    foreach (var subDir in dir.GetDirectories())
                    {
                        // The match is a case-insensitive substring test, so a pack named "es"
                        // matches a folder named "ES_Index".
                        if ( subDir.Name.ToUpper().Contains(name.ToUpper()) )
                        {
                            try
                            {
                                subDir.Delete(true);
                                // Only the first matching folder is deleted.
                                break;
                            }
                            catch (Exception)
                            {
                                // By this point the global data table has already been changed;
                                // only the index cleanup failed, and the message tells the user
                                // how to retry it.
                                reason = AppendReason(reason, string.Format("Can't delete directory {0}.\nClose all open estimate(s), select the language pack {1} from the SmartObject List and Click on Accept button.", subDir.FullName, name));
                                return false;
                            }
                        }
                    }
                }
            }

			return true;
		}

		/// <summary>
		/// Runs only on the first call of an import, because IsFirst is cleared right away. The
		/// attachments are restored into BaseDir, and each one except the schema file and unnamed
		/// entries is imported through ImportXml. Each failure adds to reason but later files are
		/// still imported, so _import.Result ends up holding the outcome of the last file.
		/// </summary>
		private void DoReportTemplateXmlUpdate([NotNull]SmartObject smartObj, [CanBeNull]ref string reason)
		{
			if (!_import.IsFirst)
			{
				return;
			}

			_import.IsFirst = false;

			string response = string.Empty;
			IReportTemplate reportTable = _xm8State.CoreTables.ReportTemplate;

			// targetDir comes back from DumpAndRestore and is removed by CleanupDumpAndRestore
			// once every file has been imported.
			string targetDir = smartObj.DumpAndRestore(_import.BaseDir, _xm8State.CoreTables, true);
			foreach (AttachedFile af in smartObj.Files)
			{
				string originalFilename = af.OriginalName;
				if (string.IsNullOrEmpty(originalFilename) ||
					string.Compare(originalFilename, "RPTTMPS_RPTTMPDOCS_SCHEMA.XML", true) == 0)
				{
					continue;
				}

				string filename = Path.Combine(_import.BaseDir, originalFilename);
				_import.Result = reportTable.ImportXml(new RealFile(filename), ref response);
				if (!_import.Result)
				{
					reason = AppendReason(reason, string.Format("Report Template update failed. (reason: '{0}')", response));
				}
			}

			SmartObject.CleanupDumpAndRestore(targetDir);
		}

		/// <summary>
		/// First unzips every .zip attachment into BaseDir; any unzip failure stops the method and
		/// sets Result to false. On the first call of an import it backs up and updates the global
		/// tables from each folder, with an optional pass for an empty profile. On later calls it
		/// updates only the profile tables, and only while earlier calls succeeded.
		/// </summary>
		private void DoGenericXmlUpdate([NotNull]SmartObject smartObj, IDynamicProgress prog, [CanBeNull]ref string reason)
		{
			List<string> unzippedDirs = new List<string>();
			string response = string.Empty;
			string finalDir;
			foreach (AttachedFile af in smartObj.Files)
			{
				if (af.OriginalName.ToLower().EndsWith(".zip"))
				{
					if (!UnzipFile(smartObj, af, _import.BaseDir, out finalDir, out response))
					{
						reason = AppendReason(reason, string.Format("Unzip failed. (reason: '{0}')", response));
						_import.Result = false;
						return; // fatal - had trouble with this file
					}
					unzippedDirs.Add(finalDir);
				}
			}

			IDatabase.ITableManagerCollection tblToUpdate = _xm8State.Xm8Tables.TableManagerCollection;
			if (_import.IsFirst)
			{
				_import.IsFirst = false; // from now on, never sync again, because it was done at this point...
				// With no unzipped folders the loop below never runs, so a first call with no zip
				// attachments leaves Result false.
				_import.Result = false; // assume a failure

				foreach (string curDir in unzippedDirs)
				{
					// Every folder is recorded in PreUpdateDirs whether or not its backup
					// succeeded.
					_import.Backedup = tblToUpdate.PreUpdate(curDir, prog, out response);
					_import.PreUpdateDirs.Add(curDir);
					if (!_import.Backedup)
					{
						reason = AppendReason(reason, string.Format("Backup failed. (reason: '{0}')", response));
						continue; // not fatal, continue - nothing can be rolled back here
					}

					// The last argument is true only when the current instance is the base
					// instance.
					_import.Result = tblToUpdate.UpdateAll(new RealDirectory(curDir), prog, IDatabase.UpdateProfileTables.Global, _xm8State.BaseInstance == _xm8State.Instance, out response);
					if (!_import.Result)
					{
						reason = AppendReason(reason, string.Format("Update failed. (reason: '{0}')", response));
						continue; // not fatal, continue - nothing can be rolled back here
					}

					// A missing property becomes an empty string and disables the pass; any value
					// starting with Y or y, such as "Yes", enables it.
					string allowEmptyProfile = smartObj.GetPropertyValue(PropertyID.ALLOW_EMPTY_PROFILE) ?? string.Empty;
					if (allowEmptyProfile.StartsWith("Y", StringComparison.CurrentCultureIgnoreCase))
					{
						string[] profiles = smartObj.GetProfiles();
						foreach (string profile in profiles)
						{
							// Only the profile code "00" triggers the empty-profile update; other
							// profile codes are ignored here.
							if (profile == "00")
							{
								// The current profile is saved so the finally block can restore it
								// even if UpdateAll throws.
								string oldProfile = _xm8State.Xm8Tables.Profile;
								SetAllowEmptyProfile(true, string.Empty);
								try
								{
									_import.Result = tblToUpdate.UpdateAll(new RealDirectory(curDir), prog, IDatabase.UpdateProfileTables.Profile, false, out response);
									if (!_import.Result)
									{
										reason = AppendReason(reason, string.Format("Update failed for profile {0}. (reason: '{1}')", _xm8State.ProfileCode, response));
										// This continue moves to the next profile; the finally
										// block still runs first and restores the saved profile.
										continue; // not fatal, continue - nothing can be rolled back here
									}
								}
								finally
								{
									SetAllowEmptyProfile(false, oldProfile);
								}
							}
						}
					}
				}
			}
			else if (_import.Result)
			{
				// Stops at the first folder that fails, and Result stays false for any later calls
				// in the run.
				foreach (string curDir in unzippedDirs)
				{
					_import.Result = tblToUpdate.UpdateAll(new RealDirectory(curDir), prog, IDatabase.UpdateProfileTables.Profile, false, out response);
					if (!_import.Result)
					{
						reason = AppendReason(reason, string.Format("Update failed for profile {0}. (reason: '{1}')", _xm8State.ProfileCode, response));
						break;
					}
				}
			}
		}

		/// <summary>
		/// Sets AllowEmptyProfile on every table that implements IBaseProfileTable, then selects
		/// the empty profile when allowing or the given code when not. Callers pair (true, "") with
		/// a later (false, savedProfile).
		/// </summary>
		private void SetAllowEmptyProfile(bool allowEmptyProfile, string profileCode)
		{
			foreach (IDatabase.ITable iTable in _xm8State.Xm8Tables.GetAllTables())
			{
				IBaseProfileTable t = iTable as IBaseProfileTable;
				if (t != null)
				{
					t.AllowEmptyProfile = allowEmptyProfile;
				}
			}

			_xm8State.Xm8Tables.SetProfile(allowEmptyProfile ? string.Empty : profileCode);
		}

		/// <summary>
		/// Succeeds when PCA modify rights are already set or can be granted without a login.
		/// Otherwise it calls the PCAModifyLogin delegate, and if no delegate is set it fails with
		/// COULD_NOT_AUTHENTICATE.
		/// </summary>
		private bool SetPCAModify(ref string reason)
		{
			// keep whatever existing
            if (_xm8State.Xm8Tables.PCAModify != null)
				return true;

            //if user has Full w/Modify privilege for cause type PCA, no login page is required
            if (_xm8State.Xm8Tables.SetPCAModifyIfAllowed() == true)
                return true;
            if (PCAModifyLogin != null)
            {
                string msg;
                if (!PCAModifyLogin(_xm8State, out msg))
                {
                    reason = AppendReason(reason, msg);
                    return false;
                }
            }
            else
            {
                reason = AppendReason(reason, RS.COULD_NOT_AUTHENTICATE);
                return false;
            }

			return true;
		}

		/// <summary>
		/// Result is set to true first because the handlers below only clear it on failure. The
		/// handler is chosen by the upper-cased OBJNAME, PostXmlUpdate runs after any of them, and
		/// the method returns whatever Result holds at the end.
		/// </summary>
		private bool DoXmlUpdate([NotNull]SmartObject smartObj, IDynamicProgress prog, [CanBeNull]ref string reason)
		{
			_import.Result = true;

			// figure out what kind of XML update we were sent - one size doesn't fit all...
			switch (smartObj.GetPropertyValue(PropertyID.OBJNAME).ToUpper())
			{
				case "REPORT_TEMPLATE":
					{
						DoReportTemplateXmlUpdate(smartObj, ref reason);
						break;
					}
				case "PCAS":
				case "EBRCBS":
					{
						// A failed authentication returns at once, so PostXmlUpdate is skipped for
						// this case.
						if (!SetPCAModify(ref reason)) 
                            return false;
                        DoGenericXmlUpdate(smartObj, prog, ref reason);
                        if (!_import.Result) 
							break;
						// call this after DoGenericXmlUpdate
						XfrEngine.AddPCAPolicyTypesIfNeeded(_xm8State.Xm8Tables.PCAModify);
						break;
					}
				default:
					DoGenericXmlUpdate(smartObj, prog, ref reason);
					break;
			}

			// cover non-specific post-xml-update issues...
			PostXmlUpdate(smartObj);

			return _import.Result;
		}

		/// <summary>
		/// Clears cached state tied to the kind of XML just applied, again chosen by the
		/// upper-cased OBJNAME; names with no case here leave all state as it was.
		/// </summary>
		private void PostXmlUpdate([NotNull]SmartObject smartObj)
		{
			// null out any tables/data that need to be regenerated because of this update
			switch (smartObj.GetPropertyValue(PropertyID.OBJNAME).ToUpper())
			{
				case "PHASES":
					{
						_xm8State.PhaseHash = null;
						break;
					}
				case "GLOBAL_DATA":
					_xm8State.ClearPostalTimeZones();
					break;
				case "INSTANCE_DATA":
					{
                        _xm8State.Xm8Tables.Core.ClearInstanceCache();
						// Once the instance cache is cleared, the current instance is set again so
						// its state is reloaded from the updated tables.
						_xm8State.SetInstance(_xm8State.Instance);
						break;
					}
				case "PROFILE_DATA":
					{
						// clear or reload any static state that this update modified
						string path = smartObj.Properties.GetValue(PropertyID.ATTACHEDFILE).ToLower();
						// The attached file path is lower-cased, so this substring test ignores
						// case.
						if (path.Contains("adjuster fee schedule"))
						{
							VendorInvoiceBusi.ResetVendorSchedules();
						}
						_xm8State.ProfileProjDefaults = null;
						_xm8State.ProjDefaults = null;
						_xm8State.SketchOptions = null;
						_xm8State.SystemSettings = null;
						_xm8State.ThirdParty = null;
						break;
					}
			}
		}

	    /// <summary>
	    /// Collects the extracted files of every .zip attachment. In old style the zip is unzipped
	    /// only when forceUnzip is set, then af.UnzippedFiles is read, and errors are counted
	    /// without stopping, so two zips where the first fails still yield the second's files and a
	    /// false return. In new style an unzip failure returns false at once. files is always
	    /// non-null.
	    /// </summary>
	    internal static bool GetAllUnzippedFiles([NotNull]SmartObject smartObj, [NotNull]string path, bool oldStyle, bool forceUnzip, [NotNull]out List<FileInfo> files, [CanBeNull]ref string reason)
		{
			files = new List<FileInfo>();
			var errorCount = 0;
	
			foreach (AttachedFile af in smartObj.Files)
		    {
				if (af.OriginalName.ToLower().EndsWith(".zip"))
				{
					string resp;
					if (oldStyle)
					{
						if (forceUnzip && !af.UnzipAll(path, out resp))
						{
							reason = AppendReason(reason, string.Format("Unzip failed. (reason: '{0}')", resp));
							errorCount++;
						}

						if (af.UnzippedFiles == null)
						{
							reason = AppendReason(reason, "UnzippedFiles is null");
							errorCount++;
						}
						else files.AddRange(af.UnzippedFiles);
					}
					else
					{
						// unzip to final directory this time...
						string final;
						if (!UnzipFile(smartObj, af, path, out final, out resp))
						{
							reason = AppendReason(reason, string.Format("Unzip failed. (reason: '{0}')", resp));
							return false; // fatal - had trouble with this file
						}
						// When the attachment keeps no file list, the top-level files of the
						// folder it was unzipped to are used instead.
						if (af.UnzippedFiles == null)
							files.AddRange(new DirectoryInfo(final).GetFiles());
						else
							files.AddRange(af.UnzippedFiles);
					}
				}
		    }

		    return (errorCount == 0);
		}

        /// <summary>
        /// Unzipping is forced only on the first call of an import. The extracted files are grouped
        /// by the data type taken from their names, and one XfrData and XfrEngine run is made per
        /// group. The method returns true once the transfers have run; no outcome from DoTransfer
        /// is checked here.
        /// </summary>
        private bool DoDataTransfer([NotNull]SmartObject smartObj, [CanBeNull]ref string reason)
		{
			bool forceUnzip = _import.IsFirst;
			_import.IsFirst = false; // from now on, never sync again, because it was done at this point...
            
		    List<FileInfo> files;
		   	if (!GetAllUnzippedFiles(smartObj, _import.BaseDir, true, forceUnzip, out files, ref reason))
		   	{
				return false;
		   	}


            Dictionary<XfrDataType, XfrItems> fileNameToXfrDataType = new Dictionary<XfrDataType, XfrItems>();

	        foreach (FileInfo file in files)
	        {
	            // Listed files that are not on disk are skipped.
	            if (file.Exists)
                {
                        XfrDataType dataGroup = XfrData.GetXfrFileNameType(file.Name);

                        if (!fileNameToXfrDataType.ContainsKey(dataGroup))
                        {
                            fileNameToXfrDataType.Add(dataGroup, new XfrItems());
                        }

                        // Each item is tagged with the profile code that is current when the
                        // transfer runs.
                        XfrItem xfrItem = new XfrItem(dataGroup, _xm8State.ProfileCode, file.Name, true);
                        fileNameToXfrDataType[dataGroup].Add(xfrItem);
	            }
	        }

			if (fileNameToXfrDataType.Count != 0)
			{
			    ConflictActionEnum exceedingFilesConflictAction = SmartObjectConflictAction(smartObj);

			    // create a conflictActions parameter to override user setting for conflicts...
			    ConflictActions ca = new ConflictActions();
			    // When the smart object gives no conflict action (Unknown), ca stays empty and the
			    // engine's usual conflict handling applies.
			    if (exceedingFilesConflictAction != ConflictActionEnum.Unknown)
			    {
			        TargetString ts = new TargetString(_xm8State.Xm8Tables.Identity, "");
			        // A single entry using the None group and AllTypesAllProfiles covers every
			        // data type and profile.
			        ca.Add(XfrDataGroupEnum.None, ts, exceedingFilesConflictAction, ConflictSameActionForEnum.AllTypesAllProfiles);
			    }


                foreach (KeyValuePair<XfrDataType, XfrItems> kvpFileTypeFileNames in fileNameToXfrDataType)
			    {
			        var xfrData = new XfrData(kvpFileTypeFileNames.Key,
			                                  _xm8State,
			                                  null,
			                                  _xm8State,
			                                  ca,
			                                  null,
			                                  null)
			                      {
			                          Action = XfrAction.Receive,
			                          Path = _import.BaseDir,
			                          DestType = XfrDestinationType.XactNet,
			                          Items = kvpFileTypeFileNames.Value
			                      };

			        // The engine is given this manager's XfrConfirm and XfrRename callbacks for
			        // confirmations and renames during the transfer.
			        var engine = new XfrEngine(_xm8State, null, xfrData.ConflictActions)
			                         {XfrConfirm = XfrConfirm, XfrRename = XfrRename};
			        engine.DoTransfer(xfrData);
			    }
			}
			return true;
		}


		/// <summary>
		/// Switches to the profile at the smart object's CurrentProfile index and applies the
		/// update with auto-accept on. Only on success does it delete the object and update the
		/// inventory. The finally block switches back to the user's profile and closes the accept,
		/// success or not.
		/// </summary>
		internal bool AcceptProjectUpdateForCompletedProject([NotNull]SmartObject smartObj, [CanBeNull]ref string reason)
		{
			var result = false;
			var ai = StartAccept(smartObj);
			var userProfile = _xm8State.ProfileCode;
			try
			{
				var profileCode = smartObj.GetProfiles()[smartObj.CurrentProfile];
			    ProfileUtils.SwitchProfile(profileCode, _xm8State, false);
				result = DoSollaTroorationUpdate(smartObj, true, ref reason);
				if (result == true)  // don't delete unless you're successful
				{
					// The slot is read before DeleteFromTable so it is still known after the
					// record is gone.
					int nSlot = smartObj.Slot;
					smartObj.DeleteFromTable();

					// A slot of 0 means the object holds no inventory slot; XBUDDY objects also
					// skip the status and data-version update.
					if (nSlot != 0 && smartObj.Type != SmartObjectTypeEnum.XBUDDY)
					{
						_xm8State.CoreTables.Inventory.UpdateStatus(nSlot, InventoryStatusEnum.Any, InventoryStatusEnum.InUse);
						UpdateDataVersion(smartObj);
					}

					// if we own the slot and the object is supposed to be singular in nature, remove the id from inventory...
					if (nSlot != 0 && InventorySelectionItem.OnlyOneOfThisType(smartObj.Type))
					{
					    _xm8State.CoreTables.Inventory.RemoveIDsOfType(smartObj.Type, nSlot);
					}
					ReportResult(true, smartObj.GetLogInfo(true, true, reason, _xm8State));
				}

				return result;
			}
			finally
			{
				ProfileUtils.SwitchProfile(userProfile, _xm8State, false); 

				EndAccept(ai, result, true, reason);
			}
		}

		/// <summary>
		/// Fetches and locks the target estimate, checks its status, loads the first attachment and
		/// applies it according to its DocTag, then saves the estimate. For a completed estimate,
		/// XBS and ADDL objects need confirmation unless autoAcceptCompletedProjects is true, and
		/// other types go ahead. A read-only estimate that is not completed is refused.
		/// </summary>
		private bool DoSollaTroorationUpdate([NotNull]SmartObject smartObj, bool autoAcceptCompletedProjects, [CanBeNull] ref string reason)
		{
			var lockedAssignment = false;
			EstimateRecord er = null;
			IEstimate localTable = _xm8State.Xm8Tables.Estimate;
            // sType only names the object kind in user messages: inventory for XBS, additional
            // info for the rest.
            string sType = smartObj.Type == SmartObjectTypeEnum.XBS ? Ixrerio.Data.Res.RS.SMOBJ_INVENTORY : Ixrerio.Data.Res.RS.SMOBJ_ADDITIONAL_INFO;
			try
			{
				EstData estData;
				var getUpdateEstimateDataResults = GetUpdateEstimateData(smartObj, TypeInfo.GetTypeInfo(smartObj.Type).Description, false, out lockedAssignment, out estData, out er, ref reason);
				if (getUpdateEstimateDataResults == GetUpdateEstimateDataEnum.Failed)
				{
					return false;
				}

				if (getUpdateEstimateDataResults == GetUpdateEstimateDataEnum.Done)
				{
					return true;
				}

                if (estData.IsCompleteStatus())
                {
                    switch (smartObj.Type)
                    {
                        case SmartObjectTypeEnum.XBS:
                        case SmartObjectTypeEnum.ADDL:
                            if (autoAcceptCompletedProjects == false)
                            {
                                // In Connect builds no dialog can be shown, so a message carrying
                                // the record stamp is sent and the accept fails. Here reason is
                                // replaced rather than appended.
                                if (BuildType.Online == BuildOnlineEnum.Connect)
                                { // MessageBox not possible: send message
                                    Messenger<CollaborationReceivedForCompletedAssignmentMessage> msg = Messenger<CollaborationReceivedForCompletedAssignmentMessage>.Get();
                                    msg.SendMessage(new CollaborationReceivedForCompletedAssignmentMessage(smartObj.Record.Stamp));
                                    reason = Ixrerio.Data.Res.RS.SMOBJ_ACCEPT_WILL_CHANGE_STATUS(sType, er.Name ?? "<null>");
                                    return false;
                                }
                                ResultEnum result = OnMessageBox(Ixrerio.Data.Res.RS.SMOBJ_ACCEPT_WILL_CHANGE_STATUS(sType, er.Name ?? "<null>"),
                                    ButtonEnum.YesNo, ResultEnum.No, 3);
                                // No is also the dialog's default answer, so declining leaves the
                                // estimate unchanged.
                                if (result == ResultEnum.No)
                                {
                                    reason = AppendReason(reason, Ixrerio.Data.Res.RS.SMOBJ_ACCEPT_ABORTED);
                                    return false;
                                }
                            }
                            break;
                        default:  // cannot add items to complete results
                            break;
                    }
                }
                else if (estData.IsReadOnlyStatus())
                {
                    reason = AppendReason(reason, Ixrerio.Data.Res.RS.SMOBJ_CANT_ACCEPT_ON_COMPLETED(sType, er.Name ?? "<null>"));
                    return false;
                }

                // this adds any one file to the estdata
				var af = smartObj.Files[0];

				var doc = new XactDoc { DoubleZip = false };

				if (!LoadDoc(doc, af, ref reason))
				{
					return false;
				}

				// A ProjectInfoDoc replaces the collaboration project's info, and a ProjectDoc is
				// imported into it; any other tag leaves estData unchanged but it is still saved.
				if (doc.DocTag == ProjectInfoDoc.TAG_NAME)
				{
					var info = new ProjectInfoDoc();
					info.CloneReferenceFrom(doc);
					estData.CollabProject.ProjectInfo = info;
				}
				else if (doc.DocTag == Core.Data.SollaTro.ProjectDoc.TAG_NAME)
				{
					var projectDoc = new Core.Data.SollaTro.ProjectDoc();
					projectDoc.CloneReferenceFrom(doc);
					if (!CollabUtils.InitialImportIntoCollabProjectDocData(estData, projectDoc))
					{
						return false;
					}
				}

				return XfrUtils.SaveWorkEstimate(_xm8State, estData, AddingEstimate, AddedEstimate, ref reason);
			}
			finally
			{
				if (lockedAssignment && er != null)
				{
					localTable.Unlock(er.Profile, er.Name);
				}
			}
		}

        /// <summary>
        /// Loads the existing estimate, or fills defaults with a new ProjectGUID when none can be
        /// selected. An existing estimate must have no write lock and must accept a Modify lock.
        /// The import runs in the callback of InitXssCredentialsAsync while this thread waits.
        /// Returns null on success and an error string otherwise.
        /// </summary>
        public string ImportPackOutDoc(string profileCode, string projCode, PackOutDoc packOutDoc, out EstData estData)
        {
            IEstimate estTbl = _xm8State.Xm8Tables.Estimate;
            string errorString = string.Empty;
            estData = new EstData(_xm8State);

            string[] winner;
            if (!estTbl.SelectDoc(profileCode, projCode, estData, true /* create the diff the first time through */, out errorString))
            {
                EDPL.EDPL.FillEstimateDefaults(projCode, estData, _xm8State, null, false);
                estData.Info.User = _xm8State.UserCode;
                estData.Info.ProfileCode = profileCode;
                estData.Info.ProjCode = projCode;
                // PackOut import makes its own ProjectGUID
                estData.Info.ProjectGUID = Guid.NewGuid().ToString();
            }
            else
            {
                if (estTbl.IsLocked(profileCode, projCode, LockTypeEnum.Write))
                {
                    return Ixrerio.Data.Res.RS.PACKOUT_IMPORT_THE_ESTIMATE_IS_LOCKED;
                }

                if (!estTbl.Lock(profileCode, projCode, LockTypeEnum.Modify, _xm8State.UserCode, out winner))
                {
                    return Ixrerio.Data.Res.RS.PACKOUT_IMPORT_THE_ESTIMATE_IS_LOCKED;
                }
            }

            EDPL.EDPL edpl = new EDPL.EDPL(estData, null);
            ManualResetEvent semaphore = new ManualResetEvent(false);
            // Every path through the callback calls semaphore.Set, so the wait below always ends
            // once the callback has run.
            PackOutUtils.InitXssCredentialsAsync(edpl.ED, (bool b) =>
            {
                if (b)
                {
                    if (!PackOutUtils.ImportFromDoc(edpl, packOutDoc))
                    {
                        errorString = Ixrerio.Data.Res.RS.PACKOUT_IMPORT_THE_DOC_FAILED;
                        semaphore.Set();
                        return;
                    }

                    edpl.ED.Info.Unopened = true;
                    if (estTbl.Exists(profileCode, projCode))
                    {
                        // errorString becomes null only after a successful save; if the save fails
                        // it keeps whatever SelectDoc left in it.
                        if (estTbl.UpdateDoc(_xm8State, profileCode, projCode, edpl.ED))
                        {
                            errorString = null;
                            _xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(profileCode, projCode);
                        }
                    }
                    else
                    {
                        if (estTbl.Add(_xm8State, edpl.ED))
                        {
                            errorString = null;
                            _xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(profileCode, projCode);
                        }
                    }
                }
                else
                {
                    errorString = Ixrerio.Data.Res.RS.PACKOUT_IMPORT_XSS_FAILED_INIT;
                }

                semaphore.Set();
            });

            // Blocks the calling thread until the callback signals.
            semaphore.WaitOne();
            estTbl.Unlock(profileCode, projCode);
            // null means the import and save succeeded.
            return errorString;
        }

        /// <summary>
        /// Loads the first attachment as a PackOutDoc and opens the pack-out import view with the
        /// insured name and claim number. The view's callback supplies the chosen profile and
        /// project, runs ImportPackOutDoc, reports the result through onComplete and deletes the
        /// smart object only when the import returned null. The return value reflects only whether
        /// the document loaded.
        /// </summary>
        private bool DoPackOutInventoryImport([NotNull]SmartObject smartObj, ref string reason)
        {
            var lockedAssignment = false;
            EstimateRecord er = null;
            IEstimate localTable = _xm8State.Xm8Tables.Estimate;
            
            try
            {
                var af = smartObj.Files[0];
                var doc = new XactDoc { DoubleZip = false };
                if (!LoadDoc(doc, af, ref reason))
                {
                    return false;
                }

                var packOutDoc = new PackOutDoc();
                packOutDoc.CloneReferenceFrom(doc);
                bool result1 = true;
                ManualResetEvent semaphore = new ManualResetEvent(false);
                string reas = string.Empty;
                SysAction.RunAction(OpenPackOutImportView, packOutDoc.InsuredInfo.InsuredName, packOutDoc.InsuredInfo.ClaimNumber, (profileCode, projCode, onComplete) =>
                {
                    EstData estData;
                    reas = ImportPackOutDoc(profileCode, projCode, packOutDoc, out estData);
                    onComplete(reas);
                    if (reas == null)
                    {
                        DeleteSmartObject(smartObj.Record);
                    }
                    semaphore.Set();
                } );

                // Waits until the view's callback has finished the import and signalled.
                semaphore.WaitOne();
                return result1;
            }
            finally
            {
                if (lockedAssignment && er != null)
                {
                    localTable.Unlock(er.Profile, er.Name);
                }
            }
        }
	}
}
