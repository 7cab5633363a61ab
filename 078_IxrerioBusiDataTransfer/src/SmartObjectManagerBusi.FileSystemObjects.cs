/*
 * Loads SmartObjects from header files on disk and accepts, rejects, deletes or restores them in
 * the SmartObject table. It also writes stored program and revision update packages into the
 * inbox. FileSystemSmartObjectsNoLock lists the header files and passes each one to the public
 * LoadOneFileSystemSmartObject. That method runs the private checks (lock file, XCMIL recipient,
 * need-to-process) and then either accepts the object at once or adds it to the caller's list.
 * Accepting happens between StartAccept and EndAccept, with the stamp locked around the dispatch.
 * The methods share the _prog progress handle, the tables in _xm8State and the open-project
 * failure fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;

using Core.Busi;
using Core.Busi.XactNet;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.ContentsScope;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Res;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;

namespace Ixrerio.Busi.DataTransfer
{
	public partial class SmartObjectManagerBusi
	{
		#region Methods

		/// <summary>
		/// Bulk loading delegating to the singles. Handles some redundancies.
		/// SmartObjects that are skipped are recorded in the database.
		/// </summary>
		/// <param name="path">the path to load from</param>
		/// <param name="addToTable">If true no results will be reported otherwise the loaded SmartObjects will be returned in the smartObjects and results will be reported</param>
		/// <param name="smartObjects">collection to input loaded SmartObjects into if !addToTable, or null</param>
		/// <returns>success to finish the accepting process. Actually it can be false but only so it doesn't wait for confirmation/timeout
		/// If it's false then someone has already printed its error messages!</returns>
		internal bool FileSystemSmartObjectsNoLock([NotNull] string path, [CanBeNull] List<SmartObject> smartObjects, bool addToTable, out string reason)
		{
			// Starts empty so AppendReason can gather one message per failed file; it can hold
			// text even when the batch returns true.
			reason							= string.Empty;
			try
			{
				bool				retOk				= true;
				StringCollection	fileNames			= new StringCollection();

				#region get file list

				// Only the top directory is searched. If the directory is missing, the exception
				// reaches the outer catch and becomes a false return with its message.
				fileNames.AddRange(Directory.GetFiles(path, "*." + HDR_EXTENSION));

				#endregion

				// With no header files, no progress is shown and the method returns true.
				if(fileNames.Count > 0)
				{
					// Don't allow user to cancel yet
					ProgressHelpers.Begin(_prog, RS.LOADING_SMARTOBJECTS, fileNames.Count, ConnectionDelegates.CanCancelConnection() ? AllowCancelEnum.AllowCancelAfterXSeconds : AllowCancelEnum.Indeterminate);

					try
					{
						int			count					= 0;
						// Decided once for the whole batch: when true, header files are kept on
						// disk and the private overload never adds objects to the table.
						bool		leaveOnFileSystem		= IsOnlineNewBuild || SmartObject.IsOnlineBaseInstance(_xm8State.CoreTables);
						// Passed by ref through every file so one message box covers all XCMIL
						// objects in the batch.
						bool		hasXcMil				= false;
						string		tmpReason;

						foreach(string fileName in fileNames)
						{
							ProgressHelpers.CurrentItem(_prog, Path.GetFileName(fileName));

							// A failing file does not stop the loop: its reason is appended, the
							// batch result becomes false, and the remaining files still load.
							if(!LoadOneFileSystemSmartObject(leaveOnFileSystem, fileName, addToTable, smartObjects, ref hasXcMil, out tmpReason))
							{
								reason				= AppendReason(reason, tmpReason);
								retOk				= false;
							}

							// Counts every processed file, failed ones included, so the bar
							// reaches fileNames.Count.
							ProgressHelpers.SetValue(_prog, ++count);
						}
						if(hasXcMil)
						{
							OnMessageBox(RS.NO_XCMIL_FROM_LOAD_FROM_DISK);
						}
					}
					finally
					{
						// Runs in finally so the progress closes even when a load throws; the
						// outer catch then handles the exception.
						ProgressHelpers.End(_prog);
					}
				}
				return retOk;
			}
			catch(Exception ex)
			{
				reason							= AppendReason(reason, ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Delegates to the Busi SmartObject class.
		/// </summary>
		/// <param name="leaveOnFileSystem">Delete the header if accepted and this is false</param>
		/// <param name="hdrName">The full hdr file path</param>
		/// <param name="addToTable">If true the SmartObject is created in the SmartObject table</param>
		/// <param name="smartObjects">collection to add the loaded SmartObject to, or null to accept it into the database</param>
		/// <param name="reason">If this method returns false contains the reason, else null</param>
		/// <returns>success</returns>
		internal bool LoadOneFileSystemSmartObject(bool leaveOnFileSystem, [NotNull] string hdrName, bool addToTable, [CanBeNull] List<SmartObject> smartObjects, ref bool hasXcMil, [CanBeNull] out string reason)
		{
			// The object is built from the header path; the private overload inspects it and may
			// create it in the table.
			SmartObject			so					= new SmartObject(hdrName);
			bool				removeFromFileSys;
			bool				toBeSkipped;

			bool				retOk				= LoadOneFileSystemSmartObject(hdrName, addToTable, leaveOnFileSystem, so, out removeFromFileSys, out toBeSkipped, ref hasXcMil, out reason);
			// A skipped object is neither accepted nor collected. Only a skip with retOk true is
			// reported here, as a successful result.
			if(toBeSkipped)
			{
				if(retOk)
				{
					ReportResult(true, so.GetLogInfo(retOk, false, reason, _xm8State));
				}
			}
			else
			{
				// With no list the object is accepted into the database now, and the accept result
				// replaces the load result; otherwise it is collected for the caller.
				if(smartObjects == null)
				{
					retOk			= AcceptSmartObject(so, out reason);
				}
				else
				{
					smartObjects.Add(so);
				}
			}

			// The header is deleted only when the batch does not keep files and the inner check
			// set delete. XCMIL and not-needed objects are deleted; lock-file skips and Create
			// failures keep their file.
			if(!leaveOnFileSystem)
			{
				if(removeFromFileSys)
				{
					SmartObject.Delete(hdrName);
				}
			}

			// On success the reason is cleared, even a skip reason already reported; on failure it
			// is wrapped with the header path.
			reason					= retOk ? null : string.Format("Error loading SmartObject '{0}'. Reason: '{1}'", hdrName, reason);

			return retOk;
		}

		private bool LoadOneFileSystemSmartObject(string hdrName, bool addToTable, bool leaveOnFileSystem, [NotNull] SmartObject smartObj, out bool delete, [CanBeNull] out bool skip, ref bool hasXcMil, [CanBeNull] out string reason)
		{
			// Set false before any check, so a lock-file skip or an exception thrown this early
			// keeps the header file.
			delete				= false;
			try
			{
				// The lock check does not run for online new builds; a sibling file with the LCK
				// extension makes this header a successful skip.
				if(!IsOnlineNewBuild)
				{
					string					lckName				= Path.ChangeExtension(hdrName, "LCK");
					if(File.Exists(lckName))
					{
						skip			= true;
						reason			= string.Format("Lock file '{0}' exists", lckName);
						return true;
					}
				}
				// From here on, a skip deletes the header unless a later branch resets this.
				delete				= true;
				// Skipped and flagged so the batch shows one message instead of loading the
				// object.
				if(smartObj.Recipients.Contains("XCMIL"))
				{
					skip			= true;
					reason			= "XCMIL SmartObjects should not be loaded from file-system";
					hasXcMil		= true;
					return true;
				}

				string			skipReason			= string.Empty;
				// Both checks must pass; the online-new-build check runs only if the first passed,
				// and skipReason holds the text from whichever check refused.
				bool			accept				= smartObj.NeedToProcess(_xm8State, ref skipReason);
				if(accept)
				{
					accept			= NeedToProcessForOnlineNewBuild(smartObj, ref skipReason);
				}
				DirectoryType	dirType				= GetDirectoryType(hdrName);

				// Keeping files on disk forces addToTable off, so nothing is written to the table
				// in that case.
				if(leaveOnFileSystem)
				{
					addToTable		= false;
				}
				if(addToTable)
				{
					// For an accepted inbox object added to the table, any existing row with the
					// same CRC is deleted before Create runs.
					if(accept && dirType == DirectoryType.Inbox)
					{
						_xm8State.CoreTables.SmartObject.Delete(smartObj.CRC);
					}
				}

				// Create runs even for refused objects, but it gets the tables only when
				// addToTable and accept both hold; otherwise it gets null.
				bool			loaded				= smartObj.Create(GetDirectoryType(hdrName), (addToTable && accept) ? _xm8State.CoreTables : null, leaveOnFileSystem, _prog);
				// A refused object is marked NotInUse in inventory and skipped, and its header is
				// deleted.
				if(!accept)
				{
					smartObj.UpdateInventoryStatus(InventoryStatusEnum.NotInUse, _xm8State);
					skip			= true;
					reason			= skipReason;
					return true;
				}
				// Create failure keeps the header file on disk.
				if(!loaded)
				{
					delete			= false;
					skip			= true;
					reason			= string.Format("SmartObject.Create failed");
					return true;
				}

				// On success the header is deleted only if the object went into the table;
				// collected or kept objects leave their file.
				skip				= false;
				if(!addToTable)
				{
					delete			= false;
				}
				reason				= null;
				return true;
			}
			catch(Exception ex				)
			{
				// The delete flag keeps its value at the time of the throw: false before the lock
				// check, true after it.
				skip				= false;
				reason				= ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Only slot 0 objects are handled; others return false unchanged. The object is turned
		/// back to its sender and its row is updated in place under the original stamp. The object
		/// needs at least one recipient.
		/// </summary>
		public bool RejectSmartObject([NotNull] SmartObjectRecord objRec)
		{
			SmartObject		so			= new SmartObject(objRec, _xm8State.CoreTables);
			if(so.Slot == 0)
			{
				/***********************************************************************************
					this is a regular JALTEREL SMARTOBJECT
				***********************************************************************************/

				string	tmpStr				= so.Sender;
				// Only the first recipient becomes the new sender; Clear drops the rest.
				string	tmpRecip			= so.Recipients[0];
				so.Sender					= tmpRecip;
				so.Recipients.Clear();
				so.Recipients.Add(tmpStr);

				if(so.Type == SmartObjectTypeEnum.Estimate)
				{
					so.Type				= SmartObjectTypeEnum.Message;
				}

				PropertyList	pl			= so.Properties;
				pl.SetValue(PropertyID.DESTINATION_APP, "Jalterel", true);
				// The version list is then replaced by ApplicationData.Version with everything up
				// to its first space removed. For example, "App 1.2" gives "1.2", and a version
				// with no space stays whole.
				pl.SetValue(PropertyID.SOURCE_APP, "XactCentral", true);

				// change the version information
				so.SetVersions(new string[]{ApplicationData.Version.Remove(0, ApplicationData.Version.IndexOf(' ') + 1)});

				// Let the receiver know that this object has been rejected
				string		value			= pl.GetValue(PropertyID.SMOBJ_ACTION);
				// Added when missing or empty, otherwise overwritten, so the property ends up as
				// exactly one REJ value.
				if(string.IsNullOrEmpty(value))
				{
					pl.Add(new Property(PropertyID.SMOBJ_ACTION, "REJ"));
				}
				else
				{
					pl.SetValue(PropertyID.SMOBJ_ACTION, "REJ", true);
				}

				// Copies the record's Auto flag into the properties the receiver will see.
				if(objRec.Auto)
				{
					value					= pl.GetValue(PropertyID.SMOBJ_AUTO_ACCEPT);
					if(string.IsNullOrEmpty(value))
					{
						pl.Add(new Property(PropertyID.SMOBJ_AUTO_ACCEPT, "Yes"));
					}
					else
					{
						pl.SetValue(PropertyID.SMOBJ_AUTO_ACCEPT, "Yes", true);
					}
				}

				// change the await type to receive (requires send be true)
				so.Record.Box				= "O";
				so.Record.Send				= true;
				so.Record.To				= (string)tmpStr;
				so.Record.From				= (string)tmpRecip;

				// Update the user associated with this object
				so.Record.User				= _xm8State.UserCode;

				// Force estimates into AUTO directory
				so.Record.Directory			= AUTO_DIRECTORY;

				// Update the object with the new properties!
				so.Record.Properties		= pl.ToString();

				// Properties were serialized into the record first, so the update writes them
				// together with the box, address and directory changes.
				_xm8State.CoreTables.SmartObject.Update(objRec.Stamp, so.Record);
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns 0 for a null list, a missing value or text that does not parse, such as "abc";
		/// "12" gives 12. RemoveInventoryItemWithStatus treats 0 as no slot.
		/// </summary>
		internal static int SlotFromProperties([CanBeNull] PropertyList properties)
		{
			if(properties != null)
			{
				string	slotStr		= properties.GetValue(PropertyID.Slot);
				int		slot;
				if(!string.IsNullOrEmpty(slotStr) && int.TryParse(slotStr, out slot))
				{
					return slot;
				}
			}
			return 0;
		}

		public void DeleteSmartObject(SmartObjectRecord smObjRec)
		{
			if(null == smObjRec)
				return;

			// Null properties count as empty, which gives slot 0, so no inventory row is touched.
			PropertyList	props		= new PropertyList(smObjRec.Properties ?? string.Empty);
			switch(smObjRec.Box)
			{
				case "I":
				{
					// Deleting an inbox regular update also deletes other inbox objects that carry
					// the same version.
					if(smObjRec.Type == SmartObjectTypeEnum.RegularUpdate)
					{
						string			spVers		= props.GetValue(PropertyID.Version);
						if(!string.IsNullOrEmpty(spVers))
						{
							DeleteDataUpdatesForVersion(spVers);
						}
					}
					RemoveInventoryItemWithStatus(SlotFromProperties(props), InventoryStatusEnum.InInbox);
					break;
				}
				case "O":
				{
					// A rerouted outbox estimate is moved back to the inbox and accepted again,
					// not deleted.
					if(smObjRec.Type == SmartObjectTypeEnum.ReroutedEstimate)
					{
						RestoreReroutedEstimate(smObjRec);
						RemoveInventoryItemWithStatus(SlotFromProperties(props), InventoryStatusEnum.InOutbox);
						// The restored row now belongs to the inbox, so it is not deleted here.
						return;
					}
					else if(smObjRec.Type == SmartObjectTypeEnum.XMUsageCount)
					{
						// Usage counts stored in the outbox object are merged back before the row
						// is deleted.
						RestoreUsageCount(smObjRec);
					}
					RemoveInventoryItemWithStatus(SlotFromProperties(props), InventoryStatusEnum.InOutbox);
					break;
				}
			}
			// Rows in any other box reach here directly and only their row is removed.
			_xm8State.CoreTables.SmartObject.Delete(smObjRec.Stamp);
		}

		public bool AcceptSmartObject([NotNull] string stamp, IDynamicProgress prog, out string reason)
		{
			ICoreTables coreTables					= _xm8State.CoreTables;
			// With locking on, a row that is already locked fails at once with an in-use reason.
			if(WantLocking)
			{
				if(coreTables.SmartObject.IsLocked(stamp, LockTypeEnum.Locked))
				{
					reason				= RS.DATA_TRANS_ITEM_IN_USE(stamp);
					return false;
				}
			}

			SmartObjectRecord objRec;
			if(!coreTables.SmartObject.Get(stamp, out objRec))
			{
				reason				= RS.COULD_NOT_GET_FROM_SMART_OBJECT_TABLE;
				return false;
			}

			SmartObject			so				= new SmartObject(objRec, coreTables);
			bool				retOk			= AcceptSmartObject(so, out reason);
			// During shutdown the reason is cleared, false is returned and AfterAccept is not
			// raised.
			if(ShuttingDown)
			{
				reason				= string.Empty;
				return false;
			}
			if(AfterAccept != null)
			{
				AfterAccept(_soResults.HasSmallUpdate);
			}
			return retOk;
		}

		/// <summary>
		/// Decrypts the first stored file, reads its text as usage counts, merges it into the
		/// instance counts and writes the result back.
		/// </summary>
		private void RestoreUsageCount([NotNull] SmartObjectRecord smObjRec)
		{
			SmartObjectFileRecord[]		allFiles;
			ISmartObjectFile			soFileDB		= _xm8State.CoreTables.SmartObjectFile;
			if(soFileDB.GetAll(smObjRec.Stamp, out allFiles))
			{
				// Only the first file is used; a null payload becomes an empty buffer.
				byte[]						buffer			= allFiles[0].File ?? new byte[0];
				EncryptionManager			encMgr			= new EncryptionManager();
				MemoryStream				iStream			= new MemoryStream(buffer);
				MemoryStream				oStream			= new MemoryStream();

				encMgr.Decrypt(iStream, oStream);
				buffer					= oStream.ToArray();

				XactDoc						tmpDoc			= new XactDoc();
				tmpDoc.Load(buffer, true);

				TextDoc						countsDoc		= new TextDoc();
				countsDoc.CloneReferenceFrom(tmpDoc);

				string						tmpErr;
				// The current counts are saved first so the stored row holds them before the
				// merge; the error text is not used.
				_xm8State.SaveUsageCounts(out tmpErr);

				bool						b				= false;
				XactDoc						doc;
				TextDoc						properCounts	= new TextDoc();
				IInstanceData				UCtable			= _xm8State.CoreTables.InstanceData;
				bool						UCexists		= UCtable.Get(InstanceDataType.UsageCounts, out doc);
				if(UCexists)
				{
					if(doc != null)
						properCounts.CloneReferenceFrom(doc);
					UsageCounts					thisInstance	= new UsageCounts();
					if(thisInstance.FromString(properCounts.Text))
					{
						UsageCounts					restoreCounts	= new UsageCounts();
						if(restoreCounts.FromString(countsDoc.Text))
						{
							thisInstance.Merge(restoreCounts);
							properCounts.Text = thisInstance.ToString();
							UCtable.AddOrUpdate(true, InstanceDataType.UsageCounts, properCounts);
							b = true;
						}
					}
				}
				// If there is no stored row, or either side fails to parse, the restored counts
				// are written on their own, replacing any stored row.
				if(!b)
				{
					UCtable.AddOrUpdate(UCexists, InstanceDataType.UsageCounts, countsDoc);
				}
			}
		}

		/// <summary>
		/// Slot 0 means no inventory item; otherwise only records with exactly this status are
		/// deleted.
		/// </summary>
		private void RemoveInventoryItemWithStatus(int slot, InventoryStatusEnum status)
		{
			InventoryRecord[]			recs;
			if(slot != 0 && _xm8State.CoreTables.Inventory.GetRecords(slot, out recs))
			{
				foreach(InventoryRecord rec in recs)
				{
					if(rec.Status == status)
					{
						_xm8State.CoreTables.Inventory.Delete(rec.ID);
					}
				}
			}
		}

		/// <summary>
		/// Puts the estimate back in the inbox with auto-accept, appends the property as a
		/// tab-separated Name=Value pair, saves the row and accepts it by stamp; the accept message
		/// is not used.
		/// </summary>
		private void RestoreReroutedEstimate([NotNull] SmartObjectRecord smObjRec)
		{
			Property					forceAdd				= new Property(PropertyID.SMOBJ_AUTO_ACCEPT, "Yes");
			smObjRec.Auto				= true;
			smObjRec.Box				= "I";
			smObjRec.DestinationApp		= "Jalterel";
			smObjRec.Directory			= INBOX_DIRECTORY;
			smObjRec.Properties			+= string.Format("\t{0}={1}", forceAdd.Name, forceAdd.Value);

			_xm8State.CoreTables.SmartObject.Update(smObjRec.Stamp, smObjRec);

			string						tmpErrMsg;
			AcceptSmartObject(smObjRec.Stamp, null, out tmpErrMsg);
		}

		private void DeleteDataUpdatesForVersion(string spVersion)
		{
			SmartObjectRecord[]			inBoxRecs;
			// Reads inbox rows only.
			if(_xm8State.CoreTables.SmartObject.GetRecs(null, new[]{"I"}, null, out inBoxRecs))
			{
				foreach(SmartObjectRecord soRec in inBoxRecs)
				{
					// Regular updates are never deleted here, so the DeleteSmartObject call below
					// never comes back into this method.
					if(soRec.Type != SmartObjectTypeEnum.RegularUpdate)
					{
						SmartObject			so					= new SmartObject(soRec, _xm8State.CoreTables);
						string				soVersion			= so.Properties.GetValue(PropertyID.Version);
						if(!string.IsNullOrEmpty(soVersion) && soVersion == spVersion)
						{
							DeleteSmartObject(soRec);
						}
					}
				}
			}
		}

		public bool AcceptSmartObject([NotNull] SmartObject smartObj, out string reason)
		{
			// Starts with no other stamps locked.
			return AcceptSmartObject(smartObj, null, out reason);
		}

		/// <summary>
		/// Single entry point for accepting an xactnet SmartObject. A transaction should have already been started.
		/// </summary>
		/// <param name="smartObj">the smartobject to accept</param>
		/// <param name="lockedStamps">Can be null. Other stamps locked before calling this. I.E. more than one object needs to be locked at the same time</param>
		/// <param name="reason">For failures, but for warnings can still be set</param>
		/// <returns>success to end the transaction</returns>
		private bool AcceptSmartObject([NotNull] SmartObject smartObj, [CanBeNull] SysDictionary<string> lockedStamps, out string reason)
		{
			reason					= string.Empty;
			bool					retOk				= true;
			bool					delete				= false;

			// EndAccept in the outer finally always gets the final retOk, delete and reason.
			AcceptInfo				info				= StartAccept(smartObj);

			try
			{
				// Remember for inventory
				int					origSlot			= smartObj.Slot;

				// A fresh dictionary lets LockSmartObject and UnlockSmartObject record this stamp
				// when the caller locked nothing.
				lockedStamps		= lockedStamps ?? new SysDictionary<string>();
				// If locking fails, dispatch is skipped and delete stays false, but the result is
				// still reported below.
				retOk				= LockSmartObject(smartObj.Record.Stamp, lockedStamps, ref reason);

				try
				{
					if(retOk)
					{
						string			mode				= smartObj.Properties.GetValue(PropertyID.SMOBJ_ACTION);

						// Only a REJ action on a rerouted estimate takes the reject path;
						// everything else goes to the general overload.
						if(mode == "REJ" && smartObj.Type == SmartObjectTypeEnum.ReroutedEstimate)
						{
							retOk						= AcceptRejectObj(smartObj, out delete, ref reason);
						}
						else
						{
							retOk						= AcceptSmartObject(smartObj, null, lockedStamps, out delete, ref reason);
						}
					}
					// Delete means the accept was attempted. On success the row is removed; for a
					// non-BaseData object with a slot, its inventory is marked NotInUse and the
					// data version may be raised.
					if(delete)
					{
						if(retOk && !smartObj.Skipped)
						{
							smartObj.DeleteFromTable();

							if(origSlot != 0 && smartObj.Type != SmartObjectTypeEnum.BaseData)
							{
								_xm8State.CoreTables.Inventory.UpdateStatus(origSlot, InventoryStatusEnum.Any, InventoryStatusEnum.NotInUse);

								UpdateDataVersion(smartObj);
							}
						}
						else
						{
							// Pre-download objects carry versions text and keep their automatic
							// flag; others have it cleared, though online new builds only do so
							// for objects already in the table.
							bool			isPreDownload		= !string.IsNullOrEmpty(smartObj.Properties.GetValue(PropertyID.SMOBJ_VERSIONS_TEXT));

							if(!IsOnlineNewBuild || smartObj.IsInTable)
							{
								if(!isPreDownload)
								{
									smartObj.SetAutomatic(false);
								}
							}
						}
					}
				}
				finally
				{
					// Unlocks in finally so the stamp is released even when dispatch throws.
					UnlockSmartObject(smartObj.Record.Stamp, lockedStamps);
				}

				// Do this last for efficiency reasons
				if(origSlot != 0 && InventorySelectionItem.OnlyOneOfThisType(smartObj.Type))
				{
					// Types that allow only one item also have their other inventory IDs of that
					// type removed.
					_xm8State.CoreTables.Inventory.RemoveIDsOfType(smartObj.Type, origSlot);
				}
				// An open target project replaces the normal report with a message, and both
				// fields are reset so the next accept starts clean.
				if(_didFailBecauseProjectIsOpen)
				{
					OnMessageBox(RS.SMOBJ_MGR_TRG_EST_IN_USE_CLOSE_AND_OPEN_FROM_INBOX(_targetProjectThatWasOpenAndFailed));
					_didFailBecauseProjectIsOpen = false;
					_targetProjectThatWasOpenAndFailed = string.Empty;
				}
				else
				{
					ReportResult(retOk, smartObj.GetLogInfo(retOk, delete, reason, _xm8State));
				}

				string				postSoMessage;
				PostAcceptSmartObjectArgs	postArgs    = new PostAcceptSmartObjectArgs(_xm8State, smartObj, retOk, delete, reason);
				// The post-accept delegate can turn success into failure. Its message replaces the
				// reason only when retOk was still true, so an earlier failure reason is kept.
				bool				postOk				= _soResults.SmartObjectDelegates.OnAfterAcceptOne(postArgs, out postSoMessage);
				if(!postOk)
				{
					// Assuming that if retOk is false something would have been written to the log. That doesn't stop the problems here!
					ReportResult(false, postSoMessage);
					if(retOk)
					{
						reason			= postSoMessage;
						retOk			= false;
					}
				}
			}
			finally
			{
				EndAccept(info, retOk, delete, reason);
			}

			return retOk;
		}

		private void UpdateDataVersion([NotNull] SmartObject smartObj)
		{
			// Objects with no version property leave the data version alone.
			string			spVersionStr		= smartObj.Properties.GetValue(PropertyID.Version);
			if(string.IsNullOrEmpty(spVersionStr))
			{
				return;
			}

			string			soVersion			= smartObj.Properties.GetValue(PropertyID.SOURCE_APP) ?? string.Empty;
			// Only packages whose source app does not start with this application's name (the data name that
			// SOURCE_APP holds, e.g. "XactCentral", upper-cased) change the data version here. The others are left to the installer.
			bool			isPreDownload		= !soVersion.ToUpper().StartsWith(ApplicationData.ApplicationToDataName(ApplicationData.Application).ToUpper());
			if(!isPreDownload)
			{
				// only process SPs via SPInstaller
				return;
			}

			string			major, revision;
			bool			isVersionCC;
			// Versions that cannot be split into major and revision are ignored.
			if(!VersionData.SplitVersionStoredValue(spVersionStr, out major, out revision, out isVersionCC))
			{
				return;
			}

			// Don't need to mess with it if it's not compatible!
			if(major != BuildNo.MAJOR_VERSION)
			{
				return;
			}

			int				spVersion;
			if(!int.TryParse(revision, out spVersion))
			{
				return;
			}

			int				dataVersion			= Utils.GetDataVersion(_xm8State.CoreTables);

			// Only raises the data version, never lowers it. For example, data version 40 with
			// revision 42 becomes 42; revision 38 leaves 40.
			if(spVersion > dataVersion)
			{
				Utils.SetDataVersion(spVersion, _xm8State.CoreTables);
			}
		}

		private bool ProcessMilSmartObjects(List<SmartObject> milSmartObjects)
		{
			// With FORCE_UI or no handler set, the objects are accepted with forced progress;
			// otherwise the handler's result is returned.
			bool mustShowPopups							= XwCommandLine.Contains(ParameterID.FORCE_UI);
			if(!mustShowPopups && ProcessMilUpdates != null)
			{
				bool																	okToExit	= ProcessMilUpdates(milSmartObjects);
				return okToExit;
			}
			return AcceptSmartObjectsForceUI(milSmartObjects);
		}

		private bool AcceptRejectObj([NotNull] SmartObject smartObj, out bool attempted, [CanBeNull] ref string reason)
		{
			attempted							= false;
			// The rejection message is shown for every object, whatever its type.
			string			msg					= RS.IDS_INF_REJECTED(smartObj.TypeString ?? "<null>", smartObj.GetDisplayName() ?? "<null>", smartObj.Sender ?? "<null>");
			OnMessageBox(msg);

			// Only Message and ReroutedEstimate objects are accepted as Jalterel objects; other
			// types return true with attempted false.
			switch(smartObj.Type)
			{
				case SmartObjectTypeEnum.Message:
				case SmartObjectTypeEnum.ReroutedEstimate:
				{
					List<string>				badDeskFiles	= new List<string>();
					return AcceptJalterelSmartObj(smartObj, null, _profilesToProcess, badDeskFiles, out attempted, ref reason);
				}
			}
			return true;
		}

		protected bool ImportOutboxFiles()
		{
			string				retReason;
			List<SmartObject>	so				= new List<SmartObject>();
			// Outbox headers are loaded with addToTable true and a list given, so they are
			// collected rather than accepted one by one.
			if(!FileSystemSmartObjectsNoLock(Paths.GetOutboxPath(_xm8State.Instance), so, true, out retReason))
			{
				ReportResult(false, retReason);
				return false;
			}

			return true;
		}

		/// <summary>
		/// For each stored program update with an ID whose inventory record is missing or does not
		/// target Program, writes its files to the inbox and readdresses the header to the current
		/// user.
		/// </summary>
		protected bool CheckForDownloadedUpdates()
		{
			ProgramUpdatesDoc				doc;
			IProgramUpdate					pu					= _xm8State.CoreTables.ProgramUpdate;
			List<ProgramUpdateSelectionItem>	list			= pu.GetSelectionItems(ProgramUpdateTypeEnum.Program);
			// A null list returns false; an empty list returns true.
			if(list == null)
			{
				return false;
			}

			foreach(ProgramUpdateSelectionItem item in list)
			{
				if(item.Id != 0)
				{
					InventoryRecord			rec;
					if(!_xm8State.CoreTables.Inventory.Get(item.Id, out rec) || rec.Target != InventoryTargetEnum.Program)
					{
						if(pu.Get(ProgramUpdateTypeEnum.Program, item.Id, out doc))
						{
							string			lockedByWhom;
							// A service-pack lock held by someone else stops the whole method with
							// a warning and false, even partway through the list.
							if(ServicePackLock.IsLockedBySomeoneElse(out lockedByWhom))
							{
								if(WarningMessage != null)
								{
									WarningMessage(Core.Data.Res.RS.SP_IN_PROGRESS(lockedByWhom ?? NullStr.NULL, ApplicationData.GetApplicationForDisplay() ?? NullStr.NULL));
								}
								return false;
							}

							string			path		= Paths.GetInboxPath(_xm8State.Instance);
							doc.WriteAllFiles(path, true);

							for(int ii = 0; ii < doc.Count; ++ii)
							{
								ProgramUpdateDoc		puDoc			= doc[ii];
								// Only the first header in each package is rewritten, with the
								// current user as its only recipient.
								if(puDoc.Filename.ToUpper().EndsWith(HDR_EXTENSION))
								{
									string					fullPath		= Path.Combine(path, puDoc.Filename);
									SmartObject				so				= new SmartObject(fullPath);
									so.Recipients.Clear();
									so.Recipients.Add(SmartObject.GetCurrentUsersAddress(_xm8State, false));
									File.WriteAllBytes(fullPath, so.DumpHeader(false) ?? new byte[0]);
									break;
								}
							}
						}
					}
				}
			}

			return true;
		}

		protected bool DumpSmartUpdates(int revision)
		{
			string			lckBy;
			if(ServicePackLock.IsLockedBySomeoneElse(out lckBy))
			{
				if(WarningMessage != null)
				{
					WarningMessage(Core.Data.Res.RS.SP_IN_PROGRESS(lckBy ?? NullStr.NULL, ApplicationData.GetApplicationForDisplay() ?? NullStr.NULL));
				}
				return false;
			}

			// Revision updates for this revision get the same inbox write and header readdressing
			// as program updates.
			List<int>		ids					= _xm8State.CoreTables.Inventory.GetProgramUpdateIDs(revision);
			// No IDs gives a warning but still returns true.
			if(ids == null || ids.Count == 0)
			{
				if(WarningMessage != null)
				{
					WarningMessage(RS.INVENTORY_ITEM_NOT_IN_DATABASE(revision));
				}
			}
			else
			{
				IProgramUpdate		puDb				= _xm8State.CoreTables.ProgramUpdate;
				ProgramUpdatesDoc	doc;
				int					count				= ids.Count;
				for(int ii = 0; ii < count; ++ii)
				{
					int puid;
					// Packages that are missing or null are skipped silently.
					if(puDb.Get(ProgramUpdateTypeEnum.RevisionUpdate, puid=ids[ii], out doc) && (null != doc))
					{
						string			path		= Paths.GetInboxPath(_xm8State.Instance);
						doc.WriteAllFiles(path, true);

						for(int jj = 0; jj < doc.Count; ++jj)
						{
							ProgramUpdateDoc		puDoc			= doc[jj];
							if(puDoc.Filename.ToUpper().EndsWith(HDR_EXTENSION))
							{
								string					fullPath		= Path.Combine(path, puDoc.Filename);
								SmartObject				so				= new SmartObject(fullPath);
								so.Recipients.Clear();
								so.Recipients.Add(SmartObject.GetCurrentUsersAddress(_xm8State, false));
								File.WriteAllBytes(fullPath, so.DumpHeader(false) ?? new byte[0]);
								break;
							}
						}
					}
				}
			}
			return true;
		}

		/// <returns>true if the progress has been opened</returns>
		protected bool ForceProgress()
		{
			// An existing progress is reused and stays open; only a newly opened one should be
			// closed by the caller.
			if(_prog == null)
			{
				_prog							= _soResults.DynamicProgressDelegates.OnOpenDynamicProgress();
				return true;
			}
			return false;
		}

		protected void UnforceProgress()
		{
			_soResults.DynamicProgressDelegates.OnCloseDynamicProgress(_prog);
			// Cleared so the next ForceProgress opens a new one.
			_prog								= null;
		}

		protected bool AcceptSmartObjectsForceUI(List<SmartObject> smartObjects)
		{
			bool			mustCloseProgress		= ForceProgress();
			try
			{
				return AcceptSmartObjects(smartObjects);
			}
			finally
			{
				// Closes the progress only if this call opened it, so an outer caller's progress
				// is left open.
				if(mustCloseProgress)
				{
					UnforceProgress();
				}
			}
		}
		#endregion
	}
}
