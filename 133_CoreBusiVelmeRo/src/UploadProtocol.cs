/*
 * Uploads queued smart objects one at a time over the control connection, as a step machine that
 * the protocol manager advances by calling DoStep repeatedly. Step 0 picks and locks the next
 * sendable record from NeedToSend and asks the server to accept it. Later steps answer the
 * server's opcodes, hand the files to the manager for transfer, and read the sent notification. On
 * success CleanupSmartObject deletes the record or moves it to the sent box and runs type-specific
 * follow-up updates; a failure notification throws a VelmeRoException, which RecordException
 * stores on the record. Record locks and estimate-name locks are tracked in two lists that Cleanup
 * releases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Busi.SmartObjects;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.Res;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;
using SmartObject = Core.Busi.SmartObjects.SmartObject;

namespace Core.Busi.VelmeRo {
	internal class UploadProtocol : Protocol {
		/// <summary>
		/// Step index that starts a new object; steps 4 and 5 reset _step to it so the next DoStep
		/// loops back to object selection.
		/// </summary>
		private const int StepNextObj = 0;
		/// <summary>
		/// Set in step 0 when the Service property is "FLD"; it selects the waiting send opcode and
		/// gates the admin updates in CleanupSmartObject.
		/// </summary>
		private bool _isFieldProject;
		/// <summary>
		/// Cleared at step 0 for every object and filled only from a SENT_NOTIFICATION_WITH_MFN
		/// reply.
		/// </summary>
		private string _mfn;
		/// <summary>
		/// Stamps of items that failed with an error other than the two notification errors, under
		/// the company type checked here; PrepareNextSmartObject uses them to stop instead of
		/// cycling through the same failures.
		/// </summary>
		private readonly List<string> _errSendItems = new List<string>();
		/// <summary>
		/// Lock strings of the form "profile|name" held in the "EST" lock table;
		/// ToggleProjectLockIfNeeded(false) and Cleanup remove entries.
		/// </summary>
		private readonly List<string> _lockedEstimates = new List<string>();
		/// <summary>
		/// Stamps locked in the SmartObject table by LockSmartObject, released only by Cleanup.
		/// </summary>
		private readonly List<string> _lockedSmartObjects = new List<string>();
		/// <summary>
		/// Current record and its wrapper, both set by PrepareNextSmartObject; _smObjRec can still
		/// point at a skipped record after that method returns false.
		/// </summary>
		private SmartObjectRecord _smObjRec;
		private SmartObject _smartObj;
		#region Public and Internals

		internal UploadProtocol(ProtocolManager manager) : base(manager) {}

		/// <summary>
		/// Only VelmeRoException is recorded on the current record before being rethrown; any other
		/// exception passes through without being recorded.
		/// </summary>
		internal override void DoStep() {
			try {
				TryDoStep();
			}
			catch (VelmeRoException ex) {
				RecordException(ex);
				throw;
			}
		}

		internal void TryDoStep() {
			// _step is post-incremented before dispatch, so each case leaves _step pointing at the
			// next case unless it resets it; checked makes an overflow throw instead of wrapping.
			switch (checked(_step++)) {
				case StepNextObj:
					_mgr.IsQuickReq = false;
					_mfn = null;
					// With nothing left to send, control goes back to the manager and the step
					// machine stops.
					if (!PrepareNextSmartObject()) {
						_mgr.Return();
						break;
					}
					var props = _smartObj.Properties;
					_isFieldProject = props.GetValue(PropertyID.Service) == "FLD";

					if (props.GetValue(PropertyID.FromQuickReq) == "True") { _mgr.IsQuickReq = true; }
					// Quick requests, field projects, walkthroughs and estimate references use
					// SEND_WAITING_OBJECT; every other item uses SEND_OBJECT, naming the object as
					// its filename plus ".*".
					var opCode = _mgr.IsQuickReq || _isFieldProject || _smartObj.Type == SmartObjectTypeEnum.ViewWalkThrough || _smartObj.Type == SmartObjectTypeEnum.EstimateReference ? Opcode.SEND_WAITING_OBJECT : Opcode.SEND_OBJECT;
					_mgr.CallSendReceive(opCode, GetObjectName());

					_mgr.CanEnableAddress = true;
					// Blocks the calling thread for 100 ms after the request.
					System.Threading.Thread.Sleep(100);
					break;
				case 1:
					switch (CtrlConn.Opcode) {
						case Opcode.Error:
							_mgr.Return();
							break;
						// Switches to data delimiters and reads one more string, which step 2
						// requires to be Ready with two parameters.
						case Opcode.REQUEST_UPLOAD_DATA:
							CtrlConn.UseDataDelimiters();
							CtrlConn.ReceiveString();
							break;
						case Opcode.Ready:
							_mgr.Ready();
							break;
						default:
							throw UnexpectedOpcodeError(CtrlConn);
					}
					break;
				case 2:
					switch (CtrlConn.Opcode) {
						case Opcode.Ready:
							_mgr.OnBeforeSend(_smObjRec);
							// The two parameters of the Ready reply are passed to the file
							// transfer, bracketed by OnBeforeSend and OnAfterSend.
							_mgr.CallFileSend(_smartObj, CtrlConn.Parameters[0], CtrlConn.Parameters[1]);
							break;
						default:
							throw UnexpectedOpcodeError(CtrlConn);
					}
					break;
				case 3:
					_mgr.OnAfterSend(_smObjRec);
					// Returns to control delimiters so that step 4 can read the server's
					// notification.
					CtrlConn.UseControlDelimiters();
					CtrlConn.ReceiveString();
					break;
				case 4:
					switch (CtrlConn.Opcode) {
						// A plain SENT_NOTIFICATION always ends in a throw; _step is reset first
						// so the next DoStep starts a new object.
						case Opcode.SENT_NOTIFICATION:
							var stamp = _smObjRec.Stamp;
							_mgr.OnAssignmentSmartObjectDeletable(stamp);
							_step = StepNextObj;
							// For the two notification errors the item is still deleted or moved
							// to sent; for other errors the record stays, and under the checked
							// company type its stamp is remembered once.
							if (IsNotificationError(CtrlConn.VelmeRoError)) {
								CleanupSmartObject();
							}
							// We need to send the error line item at the end so we're going to retry later but keep track.
							else if (_mgr.CoreState.CompanyType == CompanyTypeEnum.Misarix && !_errSendItems.Contains(stamp)) {
								_errSendItems.Add(stamp);
							}
							// For notification errors CleanupSmartObject has already dropped the
							// lock entry, so this call finds nothing tracked and returns true
							// without unlocking.
							ToggleProjectLockIfNeeded(false);
							// LineItemNoProRef is raised with the Unknown type and every other
							// error with Send; RecordException then moves the record to sent
							// because the code is not -1.
							var et = CtrlConn.VelmeRoError == ProtocolError.LineItemNoProRef ? ExceptionType.Unknown : ExceptionType.Send;
							throw new VelmeRoException(et, CtrlConn.VelmeRoError, stamp, GetTypeDescription(), GetItemDescription());
						case Opcode.SENT_NOTIFICATION_WITH_MFN:
							// Only a non-empty first parameter sets _mfn, so an empty reply
							// leaves it unset for this item.
							if (CtrlConn.Parameters != null && CtrlConn.Parameters[0].Length > 0) { _mfn = CtrlConn.Parameters[0]; }
							// Estimate and Postal items request a postal price-list match; when
							// that request is issued the step ends without calling _mgr.Ready, and
							// _step is already 5.
							if (_smObjRec.Type == SmartObjectTypeEnum.Estimate || _smObjRec.Type == SmartObjectTypeEnum.Postal) {
								if (!GetPostalPLMatch()) {
									_mgr.Ready();
									break;
								}
							}
							else {
								_mgr.Ready();
								break;
							}
							break;
						default:
							throw UnexpectedOpcodeError(CtrlConn);
					}
					break;
				case 5:
					CleanupSmartObject();
					// With SendQuickReq set and items still queued, control returns to the manager
					// instead of looping, and the remaining stamps stay in NeedToSend.
					if (_mgr.ConnectionParams.SendQuickReq && _mgr.SmartObjectLists.NeedToSend.Count > 0) { _mgr.Return(); break; }
					_step = StepNextObj;
					_mgr.Ready();
					break;
			}
		}

		internal override void Cleanup() {
			// Iterates backwards so RemoveAt does not skip entries; entries whose Unlock fails
			// stay in the list.
			for (var i = _lockedSmartObjects.Count - 1; i >= 0; i--) {
				if (_mgr.CoreState.CoreTables.SmartObject.Unlock(_lockedSmartObjects[i])) { _lockedSmartObjects.RemoveAt(i); }
			}
			for (var i = _lockedEstimates.Count - 1; i >= 0; i--) {
				if (_mgr.CoreState.CoreTables.Locks.Unlock("EST", _lockedEstimates[i])) { _lockedEstimates.RemoveAt(i); }
			}
			base.Cleanup();
		}

		#endregion

		#region Privates

		/// <summary>
		/// The two errors for which the notified item is still cleaned up as if sent.
		/// </summary>
		private static bool IsNotificationError(int errorID) { return errorID == ProtocolError.LineItemNoProRef || errorID == ProtocolError.LineItemNeedsUpdate; }
		/// <summary>
		/// For example "AB" and "123" give "AB|123".
		/// </summary>
		private static string ComposeLockString(string profileCode, string code) { return profileCode + "|" + code; }
		
		/// <summary>
		/// Resets the four postal fields on the manager, then builds PostalString as the trimmed
		/// machine code, a pipe and the first two characters of the profile code, for example " M1
		/// " and "ABC" give "M1|AB". It returns false without a request for other company types,
		/// other record types or an empty machine code; the empty test runs before trimming.
		/// </summary>
		private bool GetPostalPLMatch() {
			if (_mgr.CoreState.CompanyType != CompanyTypeEnum.Misarix) { return false; }
			if (_smObjRec.Type != SmartObjectTypeEnum.Estimate && _smObjRec.Type != SmartObjectTypeEnum.Postal) { return false; }
			_mgr.PostalString = string.Empty;
			_mgr.PostalMatchedPL = string.Empty;
			_mgr.PostalMatchedStamp = string.Empty;
			_mgr.PostalMatchedJuris = null;
			var properties = new PropertyList(_smObjRec.Properties);
			var pc = properties.GetValue(PropertyID.ProfileCode);
			var st = pc.Length > 2 ? pc.Substring(0, 2) : pc;
			var mc = properties.GetValue(PropertyID.MachineCode);
			if (mc.Length <= 0) { return false; }
			_mgr.PostalString = mc.Trim() + '|' + st;
			_mgr.CallPostalMatchedPL();
			return true;
		}

		/// <summary>
		/// Falls back from EstName to Number to ClaimNum, and may still return null or empty.
		/// </summary>
		private static string GetProjectName(PropertyList properties) {
			var name = properties.GetValue(PropertyID.EstName);
			if (string.IsNullOrEmpty(name)) {
				name = properties.GetValue(PropertyID.Number);
				if (string.IsNullOrEmpty(name)) {
					name = properties.GetValue(PropertyID.ClaimNum);
				}
			}
			return name;
		}

		/// <summary>
		/// Keeps at most two characters: "ABCD" gives "AB", "A" stays "A".
		/// </summary>
		private static string GetProfileCode(PropertyList properties) {
			var pc = properties.GetValue(PropertyID.ProfileCode);
			return pc.Length > 2 ? pc.Substring(0, 2) : pc;
		}

		/// <summary>
		/// Sets or clears the Estimate lock if needed. Should not be called more than once for the same object because no hashes (IsLocked) are maintained between calls.
		/// </summary>
		/// <param name="setLock">True to sets, false to unselected.</param>
		/// <returns>True if it worked, false otherwise.</returns>
		private bool ToggleProjectLockIfNeeded(bool setLock) {
			// We don't want to lock anything but Estimate types and some of the UCS types.
			PropertyList properties = null;
			var needsLock = false;
			switch (_smObjRec.Type) {
				case SmartObjectTypeEnum.Estimate:
				case SmartObjectTypeEnum.Moisture:
				case SmartObjectTypeEnum.GenericFile:
				case SmartObjectTypeEnum.EstimateReference:
				case SmartObjectTypeEnum.Postal:
				case SmartObjectTypeEnum.PostalEstimatorData:
				case SmartObjectTypeEnum.Scope:
				case SmartObjectTypeEnum.Xda:
				case SmartObjectTypeEnum.EstimateSummary:
				case SmartObjectTypeEnum.PropertyAndCasualty:
				case SmartObjectTypeEnum.ProjectExport:
				case SmartObjectTypeEnum.ViewFile:
				case SmartObjectTypeEnum.GenericReference:
				case SmartObjectTypeEnum.ViewWalkThrough:
					properties = new PropertyList(_smObjRec.Properties);
					// Estimates whose Service is "Referral" and estimate summaries whose Service
					// is "mini" in any letter case need no lock; the other listed types always do.
					if (_smObjRec.Type != SmartObjectTypeEnum.Estimate || properties.GetValue(PropertyID.Service) != "Referral") {
						if (_smObjRec.Type != SmartObjectTypeEnum.EstimateSummary || properties.GetValue(PropertyID.Service).ToLower() != "mini") { needsLock = true; }
					}
					break;
			}
			// Types without a lock count as success, so they never block selection or release.
			if (!needsLock) { return true; }
			var projectName = GetProjectName(properties);
			if (string.IsNullOrEmpty(projectName)) { return true; } // Nothing to lock against.
			var profileCode = GetProfileCode(properties);
			var lockStr = ComposeLockString(profileCode, projectName);
			if (setLock) {
				string[] hashes;
				// On a failed lock the -1 exception is only logged and reported, not thrown;
				// returning false makes PrepareNextSmartObject skip the item.
				if (!_mgr.CoreState.CoreTables.Locks.Lock("EST", lockStr, default(LockTypeEnum), null, out hashes)) {
					var xnException = new VelmeRoException(ExceptionType.Send, -1, _smObjRec.Stamp, SmartObject.GetTypeDescription(_smObjRec.Type), projectName, SmartObject.GetTypeString(_smObjRec.Type), _smObjRec.Size);
					_mgr.OnLogException(xnException);
					_mgr.OnReportException(xnException, _smObjRec);
					_mgr.OnItemLocked(_smObjRec);
					return false;
				}
				_lockedEstimates.Add(lockStr);
				return true;
			}
			// Only the first matching entry is removed; if none was tracked, the method returns
			// true without calling Unlock, and an Unlock failure returns false after the entry is
			// already gone.
			var gotOne = false;
			for (var i = 0; i < _lockedEstimates.Count; i++) {
				if (_lockedEstimates[i] != lockStr) { continue; }
				gotOne = true;
				_lockedEstimates.RemoveAt(i);
				break;
			}
			if (!gotOne || _mgr.CoreState.CoreTables.Locks.Unlock("EST", lockStr)) { return true; }
			return false;
		}

		/// <summary>
		/// These three types are deleted after upload instead of being kept in the sent items.
		/// </summary>
		private static bool KeepTypeInSentItems(SmartObjectTypeEnum type) {
			switch (type) { 
				case SmartObjectTypeEnum.SharingOutgoing:
				case SmartObjectTypeEnum.NetSendControl:
				case SmartObjectTypeEnum.ViewModified:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Moves successful uploaded objects to sent except for certain types.
		/// </summary>
		private void CleanupSmartObject() {
			var coreTables = _mgr.CoreState.CoreTables;
			var smObjTable = coreTables.SmartObject;
			bool result = false;
			// SendDataCol forces deletion for every type; otherwise kept types are moved to sent
			// with the exception cleared.
			if (_mgr.ConnectionParams.SendDataCol || !KeepTypeInSentItems(_smObjRec.Type)) {
				result = smObjTable.Delete(_smObjRec.Stamp);
			}
			else {
				UpdateRec(true, false, null, false); // Clears out the exception if there is one and moves to SENT items.
			}
			ToggleProjectLockIfNeeded(false); // Clear out the Estimate lock based on the object type.
			switch (_smObjRec.Type) {
				case SmartObjectTypeEnum.Estimate:
				case SmartObjectTypeEnum.Postal:
					// Admin updates run only for field projects: one when the server returned an
					// MFN, one when a postal price-list match was stored.
					if (_isFieldProject) {
						if (!string.IsNullOrEmpty(_mfn)) {
							var properties = new PropertyList(_smObjRec.Properties);
							var projectName = GetProjectName(properties);
							var profileCode = GetProfileCode(properties);
							var service = properties.GetValue(PropertyID.Name);
							_mgr.UpdateAdminAssignment(projectName, profileCode, _mfn, service);
						}
						if (!string.IsNullOrEmpty(_mgr.PostalMatchedPL)) {
							var jurisString = string.Empty;
							if (_mgr.PostalMatchedJuris != null) {
								// Joins the jurisdictions with pipes and trims them from both
								// ends, for example ["A","B"] gives "A|B".
								foreach (var str in _mgr.PostalMatchedJuris) { jurisString = jurisString + str + "|"; }
							}
							jurisString = jurisString.Trim("|".ToCharArray());
							// The machine code is PostalString up to its first pipe, as built in
							// GetPostalPLMatch.
							var mcode = _mgr.PostalString.Substring(0, _mgr.PostalString.IndexOf('|'));
							var properties = new PropertyList(_smObjRec.Properties);
							var projectName = GetProjectName(properties);
							var profileCode = GetProfileCode(properties);
							var service = properties.GetValue(PropertyID.Name);
							_mgr.UpdateAdminPostalMatched(projectName, profileCode, service, _mgr.PostalMatchedPL, _mgr.PostalMatchedStamp, jurisString, mcode);
							if (_mgr.PostalMatchedPL.Length > 0) { _mgr.RequestCheckpointPLIfNecessary(profileCode, _mgr.PostalMatchedPL, _mgr.PostalMatchedStamp, SmartObject.XactNetHome, false); }
						}
					}
					break;
				case SmartObjectTypeEnum.EstimateSummary:
					_mgr.OnEstimateDataUpdateUploaded(_smObjRec);
					break;
				case SmartObjectTypeEnum.EsMediaSync: {
					var properties = new PropertyList(_smObjRec.Properties);
					var projectName = properties.GetValue(PropertyID.ClaimNum);
					// Only an item whose claim number is "RIF.XML" and which holds exactly one
					// file has that file's content exported.
					if (projectName == "RIF.XML") {
						var ziaSmo = new SmartObject(_smObjRec, _mgr.CoreState.CoreTables);
						if (ziaSmo.Files.Count == 1) {
							var content = ziaSmo.Files[0].GetContent(true);
							var profileCode = GetProfileCode(properties);
							var username = _smObjRec.User;
							var claimNumber = properties.GetValue(PropertyID.Name);
							_mgr.ExportUploadedXMLFile(content, profileCode, username, claimNumber);
						}
					}
				} break;
				case SmartObjectTypeEnum.GenericFile:
				case SmartObjectTypeEnum.GenericReference:
				case SmartObjectTypeEnum.Moisture:
				case SmartObjectTypeEnum.Scope:
				case SmartObjectTypeEnum.Xda:
				case SmartObjectTypeEnum.EstimateReference:
				case SmartObjectTypeEnum.PropertyAndCasualty:
				case SmartObjectTypeEnum.ViewFile:
				case SmartObjectTypeEnum.ViewWalkThrough:
				case SmartObjectTypeEnum.ProjectExport:
				case SmartObjectTypeEnum.PostalEstimatorData: {
					var properties = new PropertyList(_smObjRec.Properties);
					var projectName = GetProjectName(properties);
					var profileCode = GetProfileCode(properties);
					// The presence of file "001" under the stamp decides between the
					// uploaded-status update and the plain file-uploaded event.
					var shouldDelete = coreTables.SmartObjectFile.Exists(_smObjRec.Stamp, "001");
					if (shouldDelete) {
							var paymentSource = properties.GetValue(PropertyID.INP);
						// Flag bit 1 is set unless INP is "1" or the type is a walkthrough or
						// estimate reference.
						var updateAsUploaded = paymentSource != "1" && _smObjRec.Type != SmartObjectTypeEnum.ViewWalkThrough && _smObjRec.Type != SmartObjectTypeEnum.EstimateReference;
						var initialPropFlags = 0;
						if (updateAsUploaded) { initialPropFlags |= 1; }
						var mfn = properties.GetValue(PropertyID.Name);
						var isQuickRequest = properties.HasValue(PropertyID.Process, "QR");
						// Passes both the server-returned _mfn and the record's Name property.
						_mgr.UpdateEstimateStatusToUploaded(projectName, profileCode, initialPropFlags, _mfn, mfn, isQuickRequest);
					}
					else {
						_mgr.OnFileUploaded(projectName, profileCode);
					}
				} break;
				case SmartObjectTypeEnum.Feedback: {
					var properties = new PropertyList(_smObjRec.Properties);
					var profileCode = GetProfileCode(properties);
					_mgr.OnFeedbackUploaded(properties.GetValue(PropertyID.ClaimNum), profileCode);
				} break;
				case SmartObjectTypeEnum.QuickRequest:
					// The MFN is copied to the manager only in quick-request mode and only when
					// one was received.
					if (_mgr.IsQuickReq) {
						if (!string.IsNullOrEmpty(_mfn)) { _mgr.MFN = _mfn; }
					}
					break;
				case SmartObjectTypeEnum.NetSendControl:
					IniFileRecord.SetLastUsageCountUpdated(coreTables, new XWDateTime(true));
					break;
			}
			// When the record was moved rather than deleted, or Delete returned false, its files
			// are removed from SmartObjectFile.
			if (!result) { coreTables.SmartObjectFile.Delete(_smObjRec.Stamp, null); }
		}

		private string GetObjectName() { return _smartObj.Filename + ".*"; }

		/// <summary>
		/// Falls back from the display name to the Name property, then to ObjectName for
		/// RemoteExport items or to the stamp for others.
		/// </summary>
		private string GetItemDescription() {
			var itemName = _smartObj.GetDisplayName();
			if (itemName.Length == 0) {
				var properties = _smartObj.Properties;
				itemName = properties.GetValue(PropertyID.Name);
				if (itemName.Length == 0) { itemName = _smartObj.Type == SmartObjectTypeEnum.RemoteExport ? properties.GetValue(PropertyID.ObjectName) : _smartObj.Record.Stamp; }
			}
			return itemName;
		}

		private string GetTypeDescription() { return SmartObject.GetTypeDescription(_smartObj.Type); }

		/// <summary>
		/// Takes the first of EstName, Number and ClaimNum that is present, not merely non-empty as
		/// in GetProjectName. With none, it succeeds only for Estimate and Postal records;
		/// otherwise it locks "profile|name" like ToggleProjectLockIfNeeded.
		/// </summary>
		private bool LockEstimate(SmartObjectRecord rec) {
			var properties = new PropertyList(rec.Properties);
			var name = properties[PropertyID.EstName] ?? properties[PropertyID.Number] ?? properties[PropertyID.ClaimNum];
			if (name == null) {
				return rec.Type == SmartObjectTypeEnum.Estimate || rec.Type == SmartObjectTypeEnum.Postal;
			}
			var projectName = name.Value;
			var pc = properties.GetValue(PropertyID.ProfileCode);
			var st = pc.Length > 2 ? pc.Substring(0, 2) : pc;
			var lockStr = ComposeLockString(st, projectName);
			string[] hashes;
			if (!_mgr.CoreState.CoreTables.Locks.Lock("EST", lockStr, default(LockTypeEnum), null, out hashes)) {
				var xnException = new VelmeRoException(ExceptionType.Send, -1, rec.Stamp, SmartObject.GetTypeDescription(rec.Type), projectName);
				_mgr.OnLogException(xnException);
				_mgr.OnReportException(xnException, rec);
				_mgr.OnItemLocked(rec);
				return false;
			}
			_lockedEstimates.Add(lockStr);
			return true;
		}

		private bool LockSmartObject(SmartObjectRecord rec) {
			string[] hashes;
			// A failed record lock is reported through OnItemLocked; a successful one is tracked
			// for Cleanup.
			if (!_mgr.CoreState.CoreTables.SmartObject.Lock(rec.Stamp, default(LockTypeEnum), null, out hashes)) {
				_mgr.OnItemLocked(rec);
				return false;
			}
			_lockedSmartObjects.Add(rec.Stamp);
			return true;
		}
		
		private bool CanRequest(SmartObjectRecord rec) {
			// Request-type items are refused when profile maintenance is not allowed; the
			// exception is logged and reported but not thrown.
			if (!_mgr.CoreState.CoreTables.ProfileMethods.IsMaintAllowed) {
				var xnException = new VelmeRoException(RS.CANT_SEND_TYPE_TO_XACTNET(SmartObject.GetTypeDescription(rec.Type), ApplicationData.SalesPhoneNumber)) { Stamp = rec.Stamp };
				_mgr.OnLogException(xnException);
				_mgr.OnReportException(xnException, rec);
				return false;
			}
			return true;
		}

		private bool PrepareNextSmartObject() {
			// MISARIX add logic for retry once to account for the case where we error out on the last item but items are added after we ask for SendObjects.
			var iMisarix = _mgr.CoreState.CompanyType == CompanyTypeEnum.Misarix;
			// Refills the queue before selection under the checked company type, so items queued
			// after the last fetch are still picked up.
			if (iMisarix && _mgr.SmartObjectLists.NeedToSend.Count == 0) { _mgr.GetSendObjects(); }
			while (_mgr.SmartObjectLists.NeedToSend.Count > 0) {
				_mgr.CoreState.CoreTables.SmartObject.Get(_mgr.SmartObjectLists.NeedToSend[0], out _smObjRec);
				// Stops when the queue holds as many items as _errSendItems and the head is one of
				// them, so the same failed items are not resent endlessly.
				if (iMisarix && _smObjRec != null && _mgr.SmartObjectLists.NeedToSend.Count == _errSendItems.Count && _errSendItems.Contains(_smObjRec.Stamp)) { return false; }
				// Short-circuit order: the record exists, the manager does not report it locked,
				// the record lock succeeds, then the estimate lock; a record lock taken before a
				// failed estimate lock is held until Cleanup.
				if (_smObjRec != null && !_mgr.SendItemLocked(_smObjRec) && LockSmartObject(_smObjRec) && ToggleProjectLockIfNeeded(true)) {
					var canSend = true;
					switch (_smObjRec.Type) {
						case SmartObjectTypeEnum.QuickRequest:
						case SmartObjectTypeEnum.ProfileCodeRequest:
						case SmartObjectTypeEnum.SmartTicket:
						case SmartObjectTypeEnum.ProfileMethods:
						case SmartObjectTypeEnum.PriceListRequest:
							canSend = CanRequest(_smObjRec);
							break;
					}
					if (canSend) {
						_smartObj = new SmartObject(_smObjRec, _mgr.CoreState.CoreTables);
						// The stamp leaves the queue only once the item is accepted for sending.
						_mgr.SmartObjectLists.NeedToSend.RemoveAt(0);
						return true;
					}
				}
				// Rejected or missing items are dropped from the queue; a missing record is also
				// reported through OnNotFound.
				if (_smObjRec == null) { _mgr.OnNotFound(); }
				_mgr.SmartObjectLists.NeedToSend.RemoveAt(0);
				if (iMisarix && _mgr.SmartObjectLists.NeedToSend.Count == 0) {
					_mgr.GetSendObjects();
				}
			}
			return false;
		}

		private void RecordException([NotNull] VelmeRoException exception) {
			// Nothing is stored when there is no current record or it was already deleted, for
			// example by CleanupSmartObject.
			if (_smObjRec == null) { return; }
			var smTable = _mgr.CoreState.CoreTables.SmartObject;
			if (!smTable.Exists(_smObjRec.Stamp)) { return; }
			// Code -1 leaves the record in its box for a later retry; any other code moves it to
			// sent and deletes its files.
			UpdateRec(!TryAgainLater(exception.ErrorCode), true, exception, true);
		}

		private bool UpdateRec(bool moveToSend, bool deleteFile, [CanBeNull] VelmeRoException exception, bool checkType) {
			if (_smObjRec == null) { return true; }
			var doc = new SmartObjectDoc();
			// Writes the exception type, code and message into the record's document; a null
			// exception clears all three.
			if (!doc.Load(_smObjRec.DocBytes, true)) { return false; }
			if (exception == null) {
				doc.XactNetExceptionType = (int) ExceptionType.None;
				doc.XactNetExceptionID = 0;
				doc.XactNetExceptionMessage = string.Empty;
			}
			else {
				doc.XactNetExceptionType = (int) exception.Type;
				doc.XactNetExceptionID = exception.ErrorCode;
				doc.XactNetExceptionMessage = exception.Message;
			}
			byte[] docBytes;
			if (!XactDoc.Save(doc, out docBytes)) { return false; }
			_smObjRec.DocBytes = docBytes;
			// Only records not already in the "S" box are moved.
			var isNetSend = moveToSend && _smObjRec.Box != "S";
			if (isNetSend) {
				// When checkType is true, a ProjectExport is redirected to the inbox box "I" with
				// a DestinationInbox property appended as a tab-separated name=value pair, and its
				// files are kept.
				if (checkType && _smObjRec.Type == SmartObjectTypeEnum.ProjectExport) {
					var dest = new Property(PropertyID.DestinationInbox, "Yes");
					_smObjRec.Auto = true;
					_smObjRec.Box = "I";
					_smObjRec.DestinationApp = "Jalterel";
					_smObjRec.Directory = "INBOX";
					_smObjRec.Properties += string.Format("\t{0}={1}", dest.Name, dest.Value);
					deleteFile = false;
				}
				else {
					_smObjRec.Box = "S";
					_smObjRec.Send = false;
					_smObjRec.DateTime = new XWDateTime(true);
				}
			}
			var coreTables = _mgr.CoreState.CoreTables;
			var objTable	= coreTables.SmartObject;
			bool result;
			// Restoration builds use the Update overload with two extra arguments.
			if (BuildType.Product == BuildProductEnum.Restoration) { result = objTable.Update(_smObjRec.Stamp, _smObjRec, true, 100); }
			else { result = objTable.Update(_smObjRec.Stamp, _smObjRec); }
			if (result) {
				if (deleteFile) {
					// Files are deleted only for records that were just moved out of their box.
					if (isNetSend) {
						coreTables.SmartObjectFile.Delete(_smObjRec.Stamp, null);
					}
					if (exception != null && exception.ErrorCode == 39) { // Special case of not having a profile code for a rate name. 
						var smo = new SmartObject(_smObjRec, coreTables);
						coreTables.Inventory.Delete(smo.Slot);
					}
				}
			}
			return result;
		}

		private static bool TryAgainLater(int error) {
			// Only a locked item (-1) is retried later.
			return error == -1;
		}
		#endregion
	}
}
