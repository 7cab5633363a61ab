/*
 * Applies incoming smart objects of several kinds to local data. It attaches files to matched
 * estimates, syncs custom and attached documents into profile tables, and adds or replaces price
 * list filters by modification time. It also merges XactInfo download records into existing
 * projects, stores messages, and runs MIL and carrier discount updates. Each Do method takes the
 * smart object and a ref reason, appends failure text through AppendReason and returns true on
 * success. Some paths lock an estimate and release it in a finally block, while others only check
 * for an existing lock before editing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Core.Busi.SmartObjects;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;


namespace Ixrerio.Busi.DataTransfer
{
	public partial class SmartObjectManagerBusi
	{
		#region DoCustomFileUpdate

		/// <summary>
		/// Attaches the smart object's file keyed "001" to the estimate found by XactNet ID or
		/// claim adjustor number, as a generated attachment of type "CD". The QR flag read from
		/// Xm8Details is passed to the lookup. Returns false with a reason when the file is
		/// missing, no estimate matches, the lock is refused, or the load or save fails.
		/// </summary>
		private bool DoCustomFileUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			AttachedFile file = smartObj.Files["001"];
			if (file == null)
			{
				reason = AppendReason(reason, string.Format("Could not find Custom File zip in Smart Object '{0}'", smartObj.Filename));
				return false;
			}
			else {
				EstimateRecord estRec;
				string xnid = smartObj.Properties.GetValue(PropertyID.XActNetID);
				string claimAdj = smartObj.Properties.GetValue(PropertyID.ClaimAdjustorNo);
				bool isQr = (smartObj.Properties.HasValue(PropertyID.Xm8Details, "QR"));

				// When both identifiers are empty, no lookup is tried. A failed lookup, a null
				// record and a record with a null Name are all reported as a missing project.
				if ((xnid.Length == 0 && claimAdj.Length == 0) ||
					!XfrUtils.GetByXnID(_xm8State, xnid, claimAdj, isQr, out estRec) || estRec == null || estRec.Name == null)
				{
					reason = AppendReason(reason, RS.COULD_NOT_FIND_PROJECT_XACTNET(xnid));
					return false;
				}

				AttachmentDoc attach = new AttachmentDoc()
				{
					XNetGenerated = true,
					OrigFilename = file.OriginalName,
					Name = smartObj.GetDisplayName(),
					DateTime = new XWDateTime(true),
					Type = "CD"
				};

				string[] lockedBy;
				var estimate = _xm8State.Xm8Tables.Estimate;
				// The estimate is locked before it is loaded, so the select, modify and update
				// steps below run under one lock. When the lock fails, lockedBy[0] names the
				// holder in the message.
				if (!estimate.Lock(estRec.Profile, estRec.Name, LockTypeEnum.Unknown, null, out lockedBy))
				{
					string msg = RS.DATATRANSFER_CANT_COPY_PROJECT(estRec.Name, lockedBy[0] ?? "<null>");
					reason = AppendReason(reason, msg);
					OnError(msg);
					return false;
				}

				// Every return inside this try, including a failed select or update, still
				// releases the lock in the finally block.
				try {
					EstData estData = new EstData(_xm8State);
					string junk;
					if (!estimate.SelectDoc(estRec.Profile, estRec.Name, estData, true, out junk))
					{
						reason = AppendReason(reason, string.Format("Could not get estimate {0}. Reason: '{1}'", estRec.Name, junk));
						return false;
					}
					// The ID comes from the loaded estimate's own attachment list, so it must be
					// assigned after SelectDoc and before Add.
					attach.ID = estData.Attachments.NextAvailID;
					attach.SetAttachment(file.GetContent(true), file.Extension);
					estData.Attachments.Add(attach);
					if (!estimate.UpdateDoc(estData.Xm8State, estRec.Profile, estRec.Name, estData))
					{
						reason = AppendReason(reason, string.Format("Could not update Estimate {0}", estRec.Name));
						return false;
					}
				}
				finally {
					estimate.Unlock(estRec.Profile, estRec.Name);
				}
			}
			return true;
		}

		#endregion DoCustomFileUpdate

		#region DoCustomDocumentsUpdate

		/// <summary>
		/// Replaces the profile's custom documents with the entries of the smart object's .zip
		/// files. Existing keys are gathered as lower-cased "typeKey|code" strings. Each zip entry
		/// is added or updated and its key is struck from that set, and whatever remains is deleted
		/// at the end. Returns false if a zip fails to load or the delete fails, and also returns
		/// false if any add or update failed.
		/// </summary>
		private bool DoCustomDocumentsUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			_import.IsFirst = false;

			var pdTbl = _xm8State.Xm8Tables.GlobalProfileData;
			var type = new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument, string.Empty);
			var listAll = pdTbl.GetKeysLike(type);
			// Lower-casing the code makes the match below ignore case on the code only. For
			// example, a stored "Form.PDF" matches a zip entry "form.pdf" under the same state.
			SysDictionary<string> allLower = new SysDictionary<string>();
			
			foreach (var key in listAll)
			{
				allLower.Add(String.Format("{0}|{1}", key.Type.Key, key.Code.ToLower()));
			}

			int err = 0;

			// P/D state is identified by directory.
			foreach (var fl in smartObj.Files)
			{
				// Only attachments whose original name ends in ".zip", in any case, are read. If
				// none are present, no key is removed from the set, so every existing custom
				// document is deleted below.
				if (fl.OriginalName.ToLower().EndsWith(".zip")) {

					XactZip zip = new XactZip();

					string junk;
					if (!zip.Load(fl.GetContent(true), out junk))
					{
						reason = AppendReason(reason, junk);
						return false;
					}

					for (int i = 0; i < zip.Count; i++)
					{
						string filename;
						byte[] data = zip.ReadFile(i, out filename);
						// Empty entries are skipped. Their key stays in the set, so a stored
						// document with the same state and name is deleted at the end.
						if (data == null || data.Length == 0) {
							continue;
						}

						var doc = new CustomDocumentDoc();

						// breakup 'filename' into state and file
						string state = string.Empty;
						string file = filename;
						// Only the first separator splits the name. "TX/sub/form.pdf" gives state
						// "TX" and file "sub/form.pdf", while "form.pdf" goes to the empty state.
						int pos = filename.IndexOfAny(new char[] { '\\', '/' });
						if (pos != -1) {
							state = filename.Substring(0, pos);
							file = filename.Substring(pos + 1);
						}

						doc.File = file;
						doc.State = state;
						doc.FileBytes = data;
						type = new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument, state);

						// Built in the same format as the keys gathered above, so Contains and
						// Remove find them.
						var combined = String.Format("{0}|{1}", type.Key, file.ToLower());
						bool exists = allLower.Contains(combined);

						string desc = CustomDocumentDoc.GetDescription(Path.GetExtension(file) ?? String.Empty);

						if (!pdTbl.AddOrUpdate(exists, type, file, desc, doc))
						{
							reason = AppendReason(reason, Core.Data.Res.RS.COULD_NOT_MODIFY_TYPE_CODE(GlobalProfileDataTypeEnum.CustomDocument, file));
							++err;
						}

						// An update takes the key out of the delete set, whether or not it
						// succeeded, so the existing document is kept.
						if (exists)
							allLower.Remove(combined);
					}
				}
			}

			// The remaining item is to remove anything what wasn't already remove in the process above.
			List<GlobalProfileDataKey> deleteList = new List<GlobalProfileDataKey>();
			// parts[0] is the type key and parts[1] the lower-cased code, so each delete key
			// carries the lower-cased code.
			foreach (var item in allLower)
			{
				var parts = item.Split(new char[] { '|' });
				deleteList.Add(new GlobalProfileDataKey(pdTbl.Profile, new GlobalProfileDataType(parts[0]), parts[1]));
			}

			var deleted = new List<GlobalProfileDataKey>();
			// A failed delete makes the whole update return false, although the adds and updates
			// above are already written.
			if (!pdTbl.DeleteList(deleteList, out deleted))
			{
				reason = AppendReason(reason, Core.Data.Res.RS.COULD_NOT_DELETE_TYPES_CODES(GlobalProfileDataTypeEnum.CustomDocument, "<...>"));
				return false;
			}

			return (err == 0);
		}
		#endregion

		#region DoAttachedDocumentsUpdate

		/// <summary>
		/// Unzips the smart object's files into the current profile's attached documents folder.
		/// Each resulting file is recorded in ProfileData as an AttachedDocument, keyed by its file
		/// name, with its full path passed alongside. Failures to record one file are counted, and
		/// the remaining files are still tried.
		/// </summary>
		private bool DoAttachedDocumentsUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			_import.IsFirst = false;

			// Get directory for documents and where to store them. This is profile specific

			string profFolder = _xm8State.CoreTables.ProfileMethods.GetProfileFolder(_xm8State.ProfileCode);
			// The folder is resolved from the current profile code, so documents land under that
			// profile's data path.
			string attDocsDir = Core.Data.Paths.GetAttachedDocumentsPath(Path.Combine(Core.Data.Paths.DataXM8ProfilesPath, profFolder));

			List<FileInfo> fileList;
			// If unzipping fails, the method returns false before any table entry is written.
			if (!GetAllUnzippedFiles(smartObj, attDocsDir, true, true, out fileList, ref reason))
				return false;

			int err = 0;
			if (fileList.Count > 0)
			{
				foreach (var fileInfo in fileList)
				{
					string name = fileInfo.Name;
					var doc = new CustomDocumentDoc { File = name, Path = fileInfo.FullName };
					if (!_xm8State.Xm8Tables.ProfileData.AddOrUpdate(null, ProfileDataTypes.AttachedDocument, name, fileInfo.FullName, doc))
					{
						reason = AppendReason(reason, string.Format("Could not add Attached Document '{0}'", name));
						++err;
					}
				}
			}
			return (err == 0);
		}
		#endregion DoAttachedDocumentsUpdate

		#region DoPricelistFilterUpdate

		/// <summary>
		/// IsFirst is read before it is cleared, so only the first price list filter update in an
		/// import passes true to GetAllUnzippedFiles. Files are unpacked under _import.BaseDir.
		/// </summary>
		private bool DoPricelistFilterUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			bool first = _import.IsFirst;
			_import.IsFirst = false;		
			List<FileInfo> fileList;
			if (!GetAllUnzippedFiles(smartObj, _import.BaseDir, false, first, out fileList, ref reason))
				return false;

			if (!UpdatePriceListFilter(fileList, ref reason))
				return false;

			return true;
		}

		/// <summary>
		/// Adds new price list filters and replaces existing ones from the given files. Files no
		/// longer on disk are skipped. Per-file failures are counted, and the method returns true
		/// only when none occurred.
		/// </summary>
		private bool UpdatePriceListFilter([NotNull]List<FileInfo> files, [CanBeNull] ref string reason)
		{
			int err = 0;

			if (files.Count > 0) {
				foreach (var fileInfo in files) {
					if (!File.Exists(fileInfo.FullName)) {
						continue;
					}
					
					PLFilterDoc doc = new PLFilterDoc();
					doc.Load(fileInfo.FullName, false);

					var name = fileInfo.Name;
					// The code is the file name without its extension, so "Roof.plf" gives the
					// code "Roof", which is looked up in the table.
					var code = name.Replace(fileInfo.Extension, "");

					var xm8Tables = _xm8State.Xm8Tables;
					IPriceListFilter table = xm8Tables.PriceListFilter;
					PLFilterDoc existing;
					if (table.Get(code, out existing)) {

						// An existing filter is replaced only when the incoming one is strictly
						// newer. An equal or older timestamp is logged and skipped.
						if (existing.LastModified >= doc.LastModified) {
							Log.WriteLog(LogLevel.Message, "Skipping Price List Filter '{0}' in profile '{1}'.  Existing item is same or newer '{2}' >= '{3}'", code, _xm8State.ProfileCode, existing.LastModified, doc.LastModified);
							continue;
						}

						if (!table.Update(code, doc)) {
							reason = AppendReason(reason, string.Format("Could not update Price List Filter '{0}'", name));
							++err;
						}
					}
					else {
						if (!table.Add(doc)) {
							reason = AppendReason(reason, string.Format("Could not add Price List Filter '{0}'", name));
							++err;
						}
					}
				}
			}
			return (err == 0);
		}

		#endregion

		#region DoXactInfoEstimateUpdate

		/// <summary>
		/// Merges the download record of an incoming XactInfo estimate into the existing project
		/// found by transaction ID or claim number. When there is no match, or the project holds an
		/// IihImport lock, AutomaticUpdateError is set and the user is asked whether to delete the
		/// update. Yes returns true, ending the update, and No returns false with a reason. The
		/// target is saved through SaveWorkEstimate.
		/// </summary>
		private bool DoXactInfoEstimateUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			AttachedFile file = smartObj.Files[0];
			EstData estData = new EstData(_xm8State);
			estData.DoubleZip = false;
			if (!estData.Load(file.GetContent(true), false))
			{
				string desc = Core.Data.Res.RS.COULD_NOT_LOAD_XML_FROM_FILE(smartObj.Filename + "." + file.Extension);
				reason = AppendReason(reason, RS.EWD2_REASON(desc, estData.LastErrorMsg ?? "<null>"));
				return false;
			}

			EstimateRecord estRec;
			string xnid = smartObj.Properties.GetValue(PropertyID.TransactionID);
			string claim = smartObj.Properties.GetValue(PropertyID.ClaimNum);
			if (!XfrUtils.GetRecordByXnIDOrClaim(_xm8State, xnid, string.Empty, claim, false, out estRec) ||
				estRec == null || estRec.Name == null)
			{
				smartObj.Properties.SetValue(PropertyID.AutomaticUpdateError, "Yes", true);
				string noProjInTarget = RS.ASGN_NOT_FOUND_ON_UPDATE_SMART_OBJ + " \n" +
										RS.DELETE_UPDATE_SMART_OBJ(Core.Data.Res.RS.SMOBJ_TYPE_XIF_DATA_UP);
				bool cancel = AskQuestion(noProjInTarget, false) == Core.Data.ApplicationData.BoolEnum.Yes;
				if (cancel)
				{
					return true;
				}
				reason = AppendReason(reason, Core.Data.Res.RS.COULD_NOT_GET_TYPE_CODE(RS.PROJECT, estData.Info.ProjCode ?? "<null>"));
				return false;
			}

			// we now have enough to know which project to update
			EstData targetData = new EstData(_xm8State);
			string junk;

			var estimate = _xm8State.Xm8Tables.Estimate;
			if (!estimate.SelectDoc(estRec.Profile, estRec.Name, targetData, true, out junk))
			{
				string ewd =  Core.Data.Res.RS.COULD_NOT_GET_TYPE_CODE(RS.PROJECT, estData.Info.ProjCode ?? "<null>");
				reason = AppendReason(reason, RS.EWD2_REASON(ewd, junk ?? "<null>"));
				return false;
			}
			string projCode = targetData.Info.ProjCode;
			// The lock check uses the project code from the loaded target rather than the record
			// name. It only tests for an existing lock and takes none itself.
			if (estimate.IsLocked(estRec.Profile, projCode, LockTypeEnum.IihImport))
			{
				smartObj.Properties.SetValue(PropertyID.AutomaticUpdateError, "Yes", true);
				string projLocked = RS.SMOBJ_MGR_TRG_EST_IN_USE(estRec.Name);
				string noProjInTarget = projLocked + " \n" + RC.GetStr("DELETE_UPDATE_SMART_OBJ");
				bool cancel = AskQuestion(noProjInTarget, false) == Core.Data.ApplicationData.BoolEnum.Yes;
				if (cancel)
				{
					return true;
				}
				reason = AppendReason(reason, RS.DATATRANSFER_CANT_IMPORT_XACTINFO_PROJECT_LOCKED(projCode ?? "<null>"));
				return false;
			}

			// always save download record.

			XIDownloadDoc record;
			// Only the first incoming download record is copied. It is added only when the target
			// has no record with the same download time, so repeating an update adds no duplicate.
			if (estData.XIDownloadsDoc.GetFirst(out record)) {

				var dlr = targetData.XIDownloadsDoc;
				XIDownloadDoc first;
				if (!(dlr.Get(record.DownloadDateTime, out first))) {
					dlr.Add(null, record);
				}
			}

			return XfrUtils.SaveWorkEstimate(_xm8State, targetData, AddingEstimate, AddedEstimate, ref reason);
		}

		#endregion DoXactInfoEstimateUpdate

		#region DoClaimSearchUpdate

		/// <summary>
		/// GetUpdateEstimateData returns Failed, Done, or data for AttachISOClaimSearch to attach.
		/// The locked flag reports whether this call holds a lock, and the finally block releases
		/// it only in that case.
		/// </summary>
		private bool DoClaimSearchUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			EstimateRecord location = null;
			IEstimate estimate = _xm8State.Xm8Tables.Estimate;
			bool locked = false;
			try {
				EstData impData = null;
				GetUpdateEstimateDataEnum result = GetUpdateEstimateData(smartObj, Core.Data.Res.RS.SMOBJ_TYPE_ICS_EST, true, out locked, out impData, out location, ref reason);
				if (result == GetUpdateEstimateDataEnum.Failed)
				{
					return false;
				}
				if (result == GetUpdateEstimateDataEnum.Done)
				{
					return true;
				}
				return AttachISOClaimSearch(smartObj, 0, impData, ref reason);
			}
			finally {
				if (locked && location != null) {
					estimate.Unlock(location.Profile, location.Name);
				}
			}
		}

		#endregion DoClaimSearchUpdate

		#region DoXm8PrevLossUpdate

		/// <summary>
		/// Follows the same pattern as the claim search update, with prior loss data attached
		/// through AttachXm8PrevLoss.
		/// </summary>
		private bool DoXm8PrevLossUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			EstimateRecord location = null;
			IEstimate estimate = _xm8State.Xm8Tables.Estimate;
			bool locked = false;
			try {
				EstData impData = null;
				GetUpdateEstimateDataEnum result = GetUpdateEstimateData(smartObj, Core.Data.Res.RS.SMOBJ_TYPE_PREV_LOSS, true, out locked, out impData, out location, ref reason);
				if (result == GetUpdateEstimateDataEnum.Failed)
				{
					return false;
				}
				if (result == GetUpdateEstimateDataEnum.Done)
				{
					return true;
				}
				return AttachXm8PrevLoss(smartObj, 0, impData, ref reason);
			}
			finally {
				if (locked && location != null) {
					estimate.Unlock(location.Profile, location.Name);
				}
			}
		}
		#endregion DoXm8PrevLossUpdate

		#region Message

		/// <summary>
		/// Builds a display label from the type description. The QR and reject prefixes are added
		/// first, then a reassign prefix or the collaborate label, which replaces the whole text. A
		/// QR item with source "REJ" becomes reject + " " + QR + " " + description. The switch at
		/// the end overrides everything for referral assignments and collaborate requests.
		/// </summary>
		public static string GetTypeText(SmartObjectTypeEnum type, [NotNull] PropertyList properties)
		{
			TypeInfo typeInfo = TypeInfo.GetTypeInfo(type);
			string reqType = typeInfo != null ? typeInfo.Description : string.Empty;
			if (properties.HasValue(PropertyID.Xm8Details, "QR"))
			{
				reqType = RS.QUALITY_REVIEW_ABBREV + " " + reqType;
			}

			string subSrc = properties.GetValue(PropertyID.XC_UI_SO_SOURCE_TYPE);
			if (subSrc == "REJ")
			{
				reqType = RS.XC_UI_SO_SL_REJECT + " " + reqType;
			}

			if (properties.HasValue(PropertyID.Xm8Details, "REASSIGNED"))
			{
				reqType = RS.PFD_REASGN + "- " + reqType;
			}
			else if (properties.HasValue(PropertyID.Xm8Details, "COLLABORATE"))
			{
				reqType = RS.XC_UI_REQ_FORM_COLLABORATE_ASGN;
			}

			if (typeInfo != null)
			{
				switch (typeInfo.Type)
				{
					case SmartObjectTypeEnum.Assignment:
						if (subSrc == "Referral")
						{
							TypeInfo subTypeInfo = TypeInfo.GetTypeInfo(SmartObjectTypeEnum.PJDReferral);
							reqType = subTypeInfo != null ? subTypeInfo.Description : string.Empty;
						}
						break;
					case SmartObjectTypeEnum.EstimateRequestFormCR:
						if (subSrc == "REQ COLLABORATE")
						{
							reqType = Core.Data.Res.RS.SMOBJ_TYPE_COL_ASG_REQ;
						}
						break;
				}
			}

			return reqType;
		}

		/// <summary>
		/// Update Claim Assignment Record with AdjusterReport
		/// </summary>
		/// <returns>true if successful</returns>
		public static bool UpdateRoofResponseMessage([NotNull] IXm8State xm8State, [CanBeNull] SmartObject smartObj, out string reason)
		{
			#region Validation and setup

			// Only a project being edited in this session, or a failed update, returns false.
			// Every "nothing to do" case returns true with a null reason, and only the first
			// file's content is used.
			if (smartObj == null)
			{
				reason = null;
				return true; // Nothing to do
			}
			bool fnd = false;
			byte[] xxml = null;
			foreach (var fl in smartObj.Files)
			{
				xxml = fl.GetContent(true);
				fnd = true; // RRs should have only one file
				break;
			}
			if (!fnd || xxml == null || xxml.Length == 0)
			{
				reason = null;
				return true; // nothing to attach
			}
			int ignore = 0;

			#endregion

			string xnid = smartObj.Properties.GetValue(PropertyID.XActNetID);
			string claimAdj = smartObj.Properties.GetValue(PropertyID.ClaimAdjustorNo);
			string claim = smartObj.Properties.GetValue(PropertyID.ClaimNum);
			// A missing XactNet ID ends the method here, even when a claim number is present.
			if (xnid.Length == 0 || xxml.Length == 0)
			{
				reason = null;
				return true; // all done
			}

			// 1)  Match XactNet ID, Claim Adjuster or Claim Number to estimate.
			string typeText = GetTypeText(smartObj.Type, smartObj.Properties);
			EstimateRecord location;
			if (!XfrUtils.GetRecordByXnIDOrClaim(xm8State, xnid, claimAdj, claim, false, out location) ||
				location == null || location.Name == null)
			{
				reason = null;
				return true; // No match found.
			}

			// 2)  Add the file as the next attached document

			IEstimate estimate = xm8State.Xm8Tables.Estimate;
			// The method checks for a ThisSessionEdit lock but takes no lock around the select and
			// update below.
			if (estimate.IsLocked(location.Profile, location.Name, LockTypeEnum.ThisSessionEdit))
			{
				reason = RS.GLOBAL_PROJ_CURRENTLY_IN_USE(location.Name);
				return false;
			}

			// The attachment name is the type text plus ".TXT", passed through MakeFileNameLegal.
			string name = SysFile.MakeFileNameLegal(String.Format("{0}.TXT", typeText));
			EstData data = new EstData(xm8State);
			// When SelectDoc fails, its reason is overwritten with null below and true is
			// returned.
			if (estimate.SelectDoc(location.Profile, location.Name, data, true, out reason))
			{
				data.AttachedDocs.Add(xxml, name, out ignore);
				if (!estimate.UpdateDoc(data.Xm8State, location.Profile, location.Name, data))
				{
					reason = RS.COULD_NOT_FIND_PROJECT_XACTNET_OPR(xnid, typeText);
					return false;
				}
			}
			// No estimate found that corresponded to the selected upload, so do nothing!  No error.

			reason = null;
			return true;
		}

		/// <summary>
		/// Stores the smart object as a new inbox message. A file with MSG_EXTENSION supplies the
		/// body, and all other files are zipped into Attach. For source type ATTACH, a failed roof
		/// response attach turns off automatic handling and shows the reason, but the message is
		/// still added. The out parameter replaces any text the caller's reason held.
		/// </summary>
		private bool DoMessage([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			MessageRecord record = new MessageRecord
			{
				Date = new XWDateTime(true),
				From = smartObj.Sender,
				Inbox = true,
				Status = MessageStatus.New,
				Subject = smartObj.Properties.GetValue(PropertyID.Subject),
				To = smartObj.Recipients[0],
				UserID = _xm8State.UserCode
			};
			string action = smartObj.Properties.GetValue(PropertyID.XC_UI_SO_SOURCE_TYPE);
			if (action.ToUpper() == "ATTACH")
			{
				// First try to attach this to the first estimate that matches the claim number and adjustor.
				if (!UpdateRoofResponseMessage(_xm8State, smartObj, out reason))
				{
					smartObj.SetAutomatic(false);
					this.OnMessageBox(reason);
				}
			}
			var zip = new XactZip();
			bool filesAdded = false;
			foreach (var file in smartObj.Files)
			{
				// read the parts
				var content = file.GetContent(true) ?? new byte[0];
				// The body is decoded as UTF-8. If several files carry the message extension, the
				// last one sets the body and the name.
				if (file.Extension == MSG_EXTENSION)
				{
					string msg = Encoding.UTF8.GetString(content);
					record.Message = msg;
					record.Name = Path.ChangeExtension(smartObj.Filename, file.Extension);
				}
				else
				{
					zip.AddFile(file.OriginalName, content, file.Modified.DateTime);
					filesAdded = true;
				}
			}

			if (filesAdded)
			{
				byte[] data;
				if (!zip.SaveToByteArray(false, out data))
				{
					reason = AppendReason(reason, RS.COULD_NOT_ADD_TO_MESSAGE_TABLE);
					return false;
				}
				record.Attach = data;
			}

			string sent = String.Empty;
			// Subjects longer than 58 characters are cut, so a 70-character subject keeps its
			// first 58.
			record.Subject = record.Subject.Length > 58 ? record.Subject.Substring(0, 58) : record.Subject;

			if (!_xm8State.Xm8Tables.Message.Add(record, ref sent))
			{
				reason = AppendReason(reason, RS.COULD_NOT_ADD_TO_MESSAGE_TABLE);
				return false;
			}
			return true;
		}
		#endregion Message

		#region MIL

		/// <summary>
		/// Dumps the smart object's files into destDir and rejects any name that resolves outside
		/// it, then runs UpdateMILNew on the full paths. Success resets the greatest price date. On
		/// failure with automatic updates on, the flag is removed and NextAutoUpdate is pushed to
		/// the coming Saturday. The dump is cleaned up on every return path.
		/// </summary>
		private bool DoMilUpdate([NotNull] SmartObject smartObj, [NotNull] string destDir, IDynamicProgress prog, [CanBeNull] ref string reason)
		{
			string dumpAndRestore = smartObj.DumpAndRestore(destDir, _xm8State.CoreTables, true);
			PropertyList properties = smartObj.Properties;

			string upDwld = properties.GetValue(PropertyID.UpDownload);

			string instate = properties.GetValue(PropertyID.InState);
			string partialMil = properties.GetValue(PropertyID.PartialMil);

			int numFiles = smartObj.Files.Count;
			string[] fullFile = new string[numFiles];
			int i;
			for (i = 0; i < numFiles; ++i) {
				fullFile[i] = Path.Combine(destDir, smartObj.Files[i].OriginalName);
				// A name such as "..\x.dat" resolves outside destDir and is rejected. The dump is
				// cleaned up before returning.
				if (!IsPathInsideFolder(destDir, fullFile[i])) {
					reason = AppendReason(reason, string.Format("{0} update failed. (reason: 'Invalid file name '{1}'')", _xm8State.GenericMILText, smartObj.Files[i].OriginalName));
					SmartObject.CleanupDumpAndRestore(dumpAndRestore);
					return false;
				}
			}

			string msg;
			bool ret = _xm8State.CoreTables.UpdateMILNew(fullFile, prog, upDwld, instate, partialMil, out msg);
			if (ret)
			{
				_xm8State.ResetGreatestPriceDate();
			}

			if (!ret) {

				reason = AppendReason(reason, string.Format("{0} update failed. (reason: '{1}')", _xm8State.GenericMILText, msg));

				// A non-empty "mil_update" variable also raises an error. The value "-1" sets the
				// next update to two minutes ahead.
				string env = Environment.GetEnvironmentVariable("mil_update");
				if (!String.IsNullOrEmpty(env))
				{
					this.OnError(String.Format("{0} Update Failed", _xm8State.GenericMILText));
				}
				string autoUpdate = properties.GetValue(PropertyID.AutomaticUpdates);
				if (autoUpdate.ToUpper().StartsWith("Y")) {
					// Remove auto update on failure, but only if upload occurred.
					properties.Remove(PropertyID.AutomaticUpdates);

					// do not update this smart object more often than the next weekend to avoid repeating last weeks failure.
					DateTime nextUpdateable = DateTime.Today;
					// On a Wednesday this lands three days later, and on a Saturday it stays
					// today. The time is midnight because it starts from DateTime.Today.
					while (nextUpdateable.DayOfWeek != DayOfWeek.Saturday) {
						nextUpdateable = nextUpdateable.AddDays(1);
					}
					if (env != null && env == "-1") {
						// used to aid in simulating task scheduler failure.
						nextUpdateable = DateTime.Now.AddMinutes(2);
					}

					XWDateTime xwDateTime = new XWDateTime(nextUpdateable, SaveFormat.ExportExternal);

					String externalTime = XWDateTime.ToDb(xwDateTime);
					properties.SetValue(PropertyID.NextAutoUpdate, externalTime, true);
					smartObj.UpdateHeaderProperties();
				}
			}

			SmartObject.CleanupDumpAndRestore(dumpAndRestore);

			return ret;
		}

		/// <summary>
		/// Resolves both paths to full form and compares them ignoring case, using the current
		/// directory when baseDir is empty. The trailing separator keeps "C:\data" from matching
		/// "C:\database\x".
		/// </summary>
		private static bool IsPathInsideFolder(string baseDir, string path)
		{
			string root = String.IsNullOrEmpty(baseDir) ? Directory.GetCurrentDirectory() : Path.GetFullPath(baseDir);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				root += Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Loads the carrier discounts document from the file keyed "001" and stores it in instance
		/// data as ICSCarrierDiscounts. Each step returns false with its own reason on failure.
		/// </summary>
		private bool DoMilDiscounts([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
		{
			AttachedFile file = smartObj.Files["001"];
			string md = this._xm8State.GenericMILText;
			if (file == null) {
				reason = AppendReason(reason, String.Format("Could not find {0} Carrier Discounts zip in Smart Object '{1}'", md, smartObj.Filename));
				return false;
			}

			MILCarrierDiscountsDoc obj = new MILCarrierDiscountsDoc();
			if (!obj.Load(file.GetContent(true), true))
			{
				reason = AppendReason(reason, String.Format("Could not load {0} Carrier Discounts doc from file '{1}'", md, smartObj.Filename + "." + file.Extension));
				return false;
			}

			if (!_xm8State.CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.ICSCarrierDiscounts, obj)) {
				reason = AppendReason(reason, String.Format("Could not add {0} Carrier Discounts doc to table", md));
				return false;
			}

			return true;
		}
		#endregion MIL
	}
}
