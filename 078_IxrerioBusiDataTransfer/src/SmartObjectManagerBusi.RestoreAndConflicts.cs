/*
 * Restores estimates and price lists carried by smart objects into the local tables, and settles
 * clashes with items already stored under the same code. An estimate restore takes a write lock on
 * the code, loads the file and checks product and profile, clears or renames existing copies,
 * adjusts reply routing, status and lock flags, and saves the work estimate before the lock is
 * released. A price list restore takes a lock under a fixed scope, resolves conflicts in a loop
 * that can change the code, and restores a document taken from the file's cache or from its zipped
 * content. Each conflict is settled by a stored per-group action, then the item's or context's
 * action, then silent mode, and finally a confirm handler whose answer is recorded through the
 * transfer context. Every transfer context built here is given the conflict actions and progress
 * delegates held in _soResults, and SetConflictResolution adds entries to those same actions.
 */
namespace Ixrerio.Busi.DataTransfer
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.PL;
    using Ixrerio.Busi.Search.PL;
    using Ixrerio.Data;
    using Ixrerio.Data.Contact;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.SystemDoc;
    using Ixrerio.Interface.ITables;

    using Core.Data;
    using Core.Data.SollaTro;
    using Core.Interface.ITables;
    using Core.Busi.SmartObjects;
    using Core.Sys;
    using SmartObjectTypeEnum = Core.Interface.ITables.SmartObjectTypeEnum;
    #endregion

    // - - - - - - - - - - - -

    public partial class SmartObjectManagerBusi
    {
        #region DoRestoreEstimate  (smartObj has already been tested)

        /// <summary>
        /// Refuses to restore when the estimate code is under a protected-read lock, otherwise
        /// takes a write lock for the current user and runs RestoreEstimate. The unlock sits in a
        /// finally block, so an exception thrown during the restore cannot leave the code locked.
        /// Each failure message is shown and appended to e.Reason with a trailing newline, so
        /// messages from several failures pile up in order.
        /// </summary>
        private bool DoRestoreEstimate([NotNull]RestoreItemEventArgs e,
            bool isReadOnlyLock, [NotNull] SmartObject smartObj)
        {
            // Cleared first so every early return below reports no send-back; only the address
            // loop in RestoreEstimate can set it to true.
            e.IsRerouteSendBack = false;

            // - - - - - - - - -
            IEstimate iEstTable = this._xm8State.Xm8Tables.Estimate;
            string profile = iEstTable.Profile;

            string code = e.Code;

            // An estimate held under a protected-read lock is reported as in use, and nothing is
            // restored or locked.
            if (iEstTable.IsLocked(profile, code, LockTypeEnum.ProtectedRead))
            {
                string msg = RS.SMOBJ_MGR_TRG_EST_IN_USE(code);
                this.OnMessageBox(msg);
                e.Reason += msg + "\n";
                return false;
            }

            bool success;
            string[] owner;
            // The write lock is keyed by profile and code and tagged with the current user code; a
            // refusal gives the same in-use message as the check above.
            success = iEstTable.Lock(profile, code, LockTypeEnum.Write,
                this._xm8State.UserCode, out owner);
            if (!success)
            {
                // not likely, since we just retested the lock above
                string msg = RS.SMOBJ_MGR_TRG_EST_IN_USE(code);
                this.OnMessageBox(msg);
                e.Reason += msg + "\n";
                return false;
            }

            try
            {
                EstData estData;
                return this.RestoreEstimate(e, isReadOnlyLock, smartObj, out estData);
            }
            finally
            {
                // Runs whatever RestoreEstimate returns or throws, keyed by the same profile and
                // code as the lock.
                iEstTable.Unlock(profile, code);
            }
        }
        #endregion

        #region DoRestorePriceList  (smartObj has already been tested)

        /// <summary>
        /// Wraps RestorePriceList in a write lock on the list code. If the lock is refused, the
        /// error goes through OnError, is appended to reason and nothing is restored; otherwise the
        /// lock is released in finally whatever the restore returns or throws.
        /// </summary>
        private bool DoRestorePriceList([NotNull]AttachedFile file,
            [NotNull]string code, bool isReadOnly, int firstDisk, int version, [NotNull]SmartObject smartObj,
            [CanBeNull]ref string reason)
        {
            var ILocks = this._xm8State.CoreTables.Locks;
            string[] owner;
            // Price list locks are keyed by the fixed "IXRERIO" scope and the list code with no user
            // code, so they are kept apart from estimate locks.
            if (!ILocks.Lock("IXRERIO", code, LockTypeEnum.Write, null, out owner))
            {
                string msg = RS.DATATRANSFER_UNABLE_TO_LOCK_PL(code);
                this.OnError(msg);
                reason = AppendReason(reason, msg);
                return false;
            }
            try
            {
                return this.RestorePriceList(code, isReadOnly, firstDisk, file, version,
                    smartObj, ref reason);
            }
            finally
            {
                ILocks.Unlock("IXRERIO", code);
            }
        }
        #endregion


        /// <summary>
        /// Loads the estimate bytes into a new EstData, which reaches the caller through estData
        /// even on failure, and decides whether this installation can take it. Version 0 is
        /// rejected as unconvertible, and a load failure, product mismatch, missing profile or
        /// failed profile validation each return false. Any exception is caught and its message
        /// shown, which also gives false.
        /// </summary>
        private bool EstimateSmartObjectProductProfileCheck([NotNull] SmartObject smartObj, int version, byte[] fileBytes, 
			[NotNull] XfrData xfrData, out EstData estData, [CanBeNull]ref string reason)
        {
            estData = new EstData(this._xm8State);

            bool result = false;
            try
            {
                if (version == 0)
                {
                    // The whole accumulated reason, not just the newly added text, is shown in the
                    // message box.
                    reason = AppendReason(reason, RS.DATA_TRANSFER_CANT_CONVERT);
                    this.OnMessageBox(reason);
                    return false;
                }

                // - - - -

                if (!estData.Load(fileBytes, true))
                {
                    string msg = RS.SMOBJ_MGR_FAILED_TO_LOAD_ESTIMATE(estData.LastErrorMsg ?? "<null>");
                    this.OnMessageBox(msg);
                    return false;
                }

                ProjInfoDoc projInfo = estData.Info;
                // When the estimate's build type is AnyProduct, its instance product stands in for
                // it in the comparison with this installation's product; any other build type is
                // compared as it is.
                BuildProductEnum estProduct = (projInfo.BuildType == BuildProductEnum.AnyProduct) ?
                    projInfo.InstanceProduct : projInfo.BuildType;

                BuildProductEnum destProduct = this._xm8State.InstanceProduct;

                // A true result from ProductsNeedToMatch rejects the estimate as not compatible.
                if (XfrEngine.ProductsNeedToMatch(destProduct, estProduct))
                {
                    this.OnMessageBox(RS.ESTIMATE_NOT_COMPATIBLE);
                    return false;
                }

                // The Profile Will Depend On What Role The User Is Logged In At
                // (Control Center, Field Tech PL Only, Work Station, etc)
                string craftType = smartObj.Properties.GetValue(PropertyID.Craftin);

                string estMasterStdProfCode = projInfo.ProfileCode;
                XfrItem item;
                // Runs only when the estimate names no profile or its profile is not installed. If
                // the Craftin property starts with Y in either case, the restore fails with a
                // not-installed reason; otherwise ValidateProfile is tried with XfrProfileEvent as
                // the callback, and on failure the current item's reason is shown.
                if (estMasterStdProfCode.Length == 0 ||
					!ProfileUtils.IsProfileInstalled(this._xm8State, estMasterStdProfCode, false, false))
                {
                    if (craftType.ToUpper().StartsWith("Y"))
                    {
                        reason = AppendReason(reason, RS.ESTIMATE_PROFILE_NOT_INSTALLED(estMasterStdProfCode ?? RS.NONE));
                        return false;
                    }
                    else if (!XfrEngine.ValidateProfile(xfrData, this._xm8State, estData, this.XfrProfileEvent))
                    {
                        item = xfrData.CurrentItem;
                        this.OnMessageBox(item.Reason);
                        return false;
                    }
                }
				// Reached when the product check passes and the profile is installed, or
				// validation accepted it.
				result = true;
            }
            catch (Exception ex)
            {
                this.OnMessageBox(ex.Message);
            }
            return result;
        }


        #region RestoreEstimate

        /// <summary>
        /// Builds a project transfer context, checks product and profile, clears or renames
        /// conflicting estimates, requests the first disk, then sets the project's code, profile,
        /// reply routing, status and lock flags before saving it as a work estimate.
        /// DoRestoreEstimate calls it while holding the estimate write lock. A failed save sets the
        /// result to false, but the recent-projects list and the auto-complete queue are still
        /// updated.
        /// </summary>
        private bool RestoreEstimate([NotNull]RestoreItemEventArgs e, bool isReadOnlyLock,
            [NotNull]SmartObject smartObj, out EstData estData)
        {
            bool result = true;

            var xfrData = new XfrData(XfrDataType.Project, this._xm8State, null,
                this._xm8State, this._soResults.ConflictActions,
                this._soResults.DynamicProgressDelegates, null);

            XfrItem item = xfrData.CurrentItem;

            item.Code = e.Code;
            // The smart object's profile, looked up with the current profile code passed in,
            // replaces the item's profile only when non-empty.
            string profileCode = smartObj.GetProfile(this._xm8State.ProfileCode);
            if (!string.IsNullOrEmpty(profileCode))
                item.SetProfileCode(profileCode);

            // Every company type except ClaimVision sends the restore to the Table destination;
            // ClaimVision keeps the context's default.
            if (this._xm8State.CompanyType != CompanyTypeEnum.ClaimVision)
                xfrData.DestType = XfrDestinationType.Table;

            // Check Bad-Product and Bad-Profile Here...
			// - - - - - - - - - - - - - -
			e.IsRerouteSendBack = false;
            // e.Reason is passed by ref, so the profile check appends its messages there; estData
            // is set here and used for the rest of the method.
            if (!this.EstimateSmartObjectProductProfileCheck(smartObj, e.Version, 
                e.File.GetContent(true), xfrData, out estData, ref e.Reason))
                return false;

            // Handle the presence of any conflicting (duplicated) estimates.
            string msg = string.Empty;

            IEstimate iEstTable = this._xm8State.Xm8Tables.Estimate;
            // Loops while an estimate exists under the item's profile and current RenamedCode. A
            // false return from DoConflictResolution ends the restore with its result and copies
            // the item's reason into e.Reason. An overwrite deletes the existing estimate and the
            // code is tested again; after a rename the new RenamedCode is tested, so the loop
            // keeps going until the code is free or the item is skipped, aborted or failed.
            while (iEstTable.Exists(item.ProfileCode, item.RenamedCode))
            {
                bool ok, delete;
                XfrConfirmFlag action;
                if (!this.DoConflictResolution(xfrData, out ok, out delete, out action))
                {
                    e.Reason = item.Reason;
                    // The smart object is marked skipped even though the item ends here, so
                    // callers can tell a skip from an abort.
                    if (action == XfrConfirmFlag.Skip)
                        smartObj.Skipped = true;
                    return ok;
                }
                if (action == XfrConfirmFlag.Skip)
                    smartObj.Skipped = true;
				if (delete)
				{
					// msg is passed by ref and reused for GetDisk below; any text it gets is
					// reported through OnError even when the delete succeeds.
					bool success = XfrUtils.DeleteEstimate(item.ProfileCode, item.RenamedCode, iEstTable, ref msg);
					if (msg.Length > 0)
						this.OnError(msg);
					if (!success)
					{
                        e.Reason += msg + "\n";
						return false;
					}
				}
			}

			// Insert Missing Disks (if previously removed)
			if (!this.GetDisk(e.FirstDisk, true, out msg))
			{
                e.Reason += msg + "\n";
                return false;
			}
	
			// - - - - - - -
			ProjInfoDoc projDoc = estData.Info;
			// The saved project takes the code and profile chosen during conflict resolution,
			// which differ from the incoming code after a rename; e.Code is updated to match
			// below.
			projDoc.ProjCode = item.RenamedCode;
			projDoc.ProfileCode = item.ProfileCode;

			string stamp = projDoc.Stamp;
			string xnaddr = projDoc.XactnetAddr;
			bool success1;
			// Without core tables the local address is empty, and the length check in the loop
			// means an empty recipient never counts as a match.
			string recipAddr = this._xm8State.CoreTables != null
				? IniFileRecord.GetXactNetAddress(this._xm8State.CoreTables, out success1)
				: string.Empty;
			
			string recip;
			bool rerouted = false;
			e.Code = item.RenamedCode;

			int index;
			bool more;
			// Walks the delimited address list from the front. Each recipient loses everything up
			// to and including '@' and is compared with the local address; on the first match the
			// project keeps only the entries after it and the item is flagged as a send-back.
			// Example, writing the delimiter as a comma: list "A,x@B,C" with local address B skips
			// A, strips x@ to match B, and leaves "C".
			do
			{
				index = xnaddr.IndexOf(SmartObject.XactNetAddressDelimiter);
				if (index >= 0)
				{
					recip = xnaddr.Substring(0, index);
					xnaddr = xnaddr.Substring(index + 1);
				}
				else
					recip = xnaddr;
				// Recorded before index is reused for the '@' search, so the loop ends after the
				// last entry, which has no delimiter after it.
				more = index >= 0;
				// Addition		: Strip off any SendImageFilter if any       
				index = recip.IndexOf('@');
				if (index >= 0)
					recip = recip.Substring(index + 1);
				if (recip.Length > 0)
				{
					if (recip == recipAddr)
					{
						rerouted = true;
						e.IsRerouteSendBack = true;
						projDoc.XactnetAddr = xnaddr;
						break;
					}
				}
			} while (more);

			// If this was rerouted, then reset this particular project's status from
			// CLOSED to OPEN so we can send it back once it has been tabulated.
			if (rerouted || e.IsReassignedFile)
			{
                // A closed project is reopened only when the tools-and-profiles feature is
                // available and the AutoReply property is not "Return To Sender"; otherwise its
                // status is kept.
                if (projDoc.Status == ProjectStatus.Closed &&
                    this._xm8State.IsAvailable(AvailableEnum.PLUToolsAndStdProfiles) &&
                    !smartObj.Properties.HasValue(PropertyID.AutoReply, "Return To Sender"))
				{
                    projDoc.Status = ProjectStatus.Open;
				}
			}

			if (e.IsCollaborate)
				projDoc.Collaborate = true;
			if (isReadOnlyLock)	
			{	// Read-Only Case
				// A read-only collaborating project is progress-locked, marked unopened, and loses
				// both transaction IDs and its assignment code.
				if (e.IsCollaborate)
				{
					projDoc.ProgressLock = true;
					projDoc.Unopened = true;
					estData.XNetInfo.TransactionID = string.Empty;
					estData.XNetInfo.TransactionID2 = string.Empty;
					projDoc.AsgnCode = string.Empty;
				}
				else
				{
					// A read-only project that is not collaborating has its external links reset
					// and, in a Fendanex online build outside ClaimVision, is also progress-locked
					// and marked unopened.
					estData.ResetExternalLinks();
                    if (BuildType.Online == BuildOnlineEnum.Fendanex)
                        if (estData.Xm8State.CompanyType != CompanyTypeEnum.ClaimVision)
                        {
                            projDoc.ProgressLock = true;
                            projDoc.Unopened = true;
                        }
				}
			}
            else if (e.IsCollaborate || BuildType.Online == BuildOnlineEnum.Fendanex)
            {
                // Writable restores are only marked unopened, and only when collaborating or in a
                // Fendanex online build.
                projDoc.Unopened = true;
            }

            // Uses the stamp read before the changes above; a project with a non-empty stamp has
            // its image-changed flag cleared unless it is archived.
            if (stamp.Length > 0 && projDoc.Status != ProjectStatus.Archived)
                projDoc.LinImageChangedFlag = false;

            // The download time is stamped only for open projects that were neither rerouted nor
            // reassigned, so a rerouted project reopened above keeps its earlier time.
            if (stamp.Length > 0 && projDoc.Status == ProjectStatus.Open &&
                !rerouted && !e.IsReassignedFile)
            {
                projDoc.DateTimeDownload = new XWDateTime(true, SaveFormat.LongWithMilliSeconds);
            }

            string errmsg = string.Empty;
            // AddingEstimate and AddedEstimate are passed in as callbacks, and the user code is
            // chosen from the smart object and the project; errmsg gathers the error text.
            if (!XfrUtils.SaveWorkEstimate(estData.Xm8State, estData, 
                this.AddingEstimate, this.AddedEstimate, this.GetNewUserCode(smartObj, projDoc), 
                ref errmsg))
            {
                if (errmsg.Length > 0)
                    this.OnError(errmsg);
                e.Reason += errmsg + "\n";
                result = false;
            }
            // Remove from old location and add to Recent Projects List
            this._xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(
                projDoc.ProfileCode, projDoc.ProjCode);

            // Auto-complete projects are queued in _toAutoComplete as profile and code pairs, even
            // when the save failed.
            if (projDoc.AutoComplete)
                this._toAutoComplete.Add(new[] {projDoc.ProfileCode, projDoc.ProjCode});

            return result;
        }
        #endregion

        // - - - - - - - - - - - - -

        #region Combine Pricelist

        private bool CombinePricelist([NotNull] SmartObject smartObj, 
            out string profileCode, out bool hasProfileState)
        {
            // Loads the smart object's price list and caches the document on the attached file,
            // returning its profile code and profile-state flag. When an origin profile is set and
            // the list has not been combined yet, the attached split-pricing list is merged into a
            // clone of the stored list; otherwise the first attached file that loads as a plain
            // price list is used.
            hasProfileState = false;
            string originCode = smartObj.Properties.GetValue(PropertyID.Lvl3xm8Profile);
            // Example: a non-empty origin code with PriceListAlreadyCombined false takes the
            // combine branch; once combined, a second call goes straight to the plain path.
            bool isUpdate = ((originCode.Length > 0) && !smartObj.PriceListAlreadyCombined);
            if (isUpdate)
            {
                string gcode;
                XactDoc xdoc;

                // When the stored list for the origin code is missing or null, the method returns
                // false with a null profile code, and the plain path below is not reached.
                if (this._xm8State.CoreTables.GlobalData.Get(GlobalDataType.CollairePriceLists, originCode, 
					out gcode, out xdoc) && (xdoc != null))
                {
                    // this will be the updated (combined) pricelist
                    var combinedpl = new PLDoc { CheckCRC = false };

                    // CRC checking is off while the clone is made and its CRC is reset, then
                    // turned back on for the combined document.
                    combinedpl.CloneReferenceFrom(xdoc);
                    combinedpl.ResetCRC_ToBeUsedOnlyOnDownloadFromLordeVex();
                    combinedpl.CheckCRC = true;
                    var plbusi = new PriceList(combinedpl);
                    foreach (AttachedFile afile in smartObj.Files)
                    {
                        byte[] data = afile.GetContent(true);
                        var splitpl = new SplitPricingPLDoc();
                        // The first file that loads as a split-pricing list and combines
                        // successfully is used: the combined document is cached on that file, the
                        // smart object is marked combined, and a search index is built if needed.
                        // Files that fail either step are passed over.
                        if (splitpl.Load(data, true) && plbusi.Combine(splitpl))
                        {
                            combinedpl.KeepOriginalDateTime = true;
                            afile.CachedData = combinedpl;
                            smartObj.PriceListAlreadyCombined = true;
                            
                            string lstrErr;
                            PlSearchProvider.CreatePLIndexIfNecessary(new PriceList(combinedpl),
                                this._xm8State.CoreTables, this._xm8State.Translator, out lstrErr);

                            profileCode = combinedpl.PLInfo.ProfileCode;
                            hasProfileState = combinedpl.PLInfo.HasProfileState;

                            Debug.Assert(profileCode != null);
                            return true;
                        }
                    }
                }
                // default to normal single pricelist in this case.  (below)
                profileCode = null;
                return false;
            }

			// Files with no content or that fail to load are passed over; when none load, the
			// result is false with a null profile code.
			foreach (AttachedFile afile in smartObj.Files)
			{
				byte[] data = afile.GetContent(true);	// Backwards compatability

				if (data != null)
				{
					var plDoc = new PLDoc {CheckCRC = false};
					if(plDoc.Load(data, true))
					{
						plDoc.ResetCRC_ToBeUsedOnlyOnDownloadFromLordeVex();
						plDoc.CheckCRC = true;

						profileCode = plDoc.PLInfo.ProfileCode;
					    hasProfileState = plDoc.PLInfo.HasProfileState;
						afile.CachedData = plDoc;
						return true;
					}
				}
			}

		    profileCode = null;
            return false;
        }
        #endregion

        // - - - - - - - - - - - - -

        #region RestorePriceList  (either with extended properties or no properties)

        private bool RestorePriceList([NotNull]string code,
            bool isReadOnly, int firstDisk, [NotNull]AttachedFile file,
            int version, [NotNull]SmartObject smartObj, [CanBeNull]ref string reason)
        {
            // Resolves code conflicts for the price list, requests the first disk, and restores
            // versions 0 and 1 through the file-based overload; every other version fails with an
            // unsupported-version reason. localCode follows any rename, so the restore uses the
            // final free code.
            string localCode = code;
            IPriceList iplTable = this._xm8State.Xm8Tables.PriceList;
            // Read-only restores forbid renaming, so a rename choice becomes a skip in
            // DoConflictResolution.
            var xfrData = new XfrData(XfrDataType.PL, this._xm8State, null,
                this._xm8State, this._soResults.ConflictActions, 
                this._soResults.DynamicProgressDelegates, null)
            {
                AllowRename = !isReadOnly
            };

            XfrItem item = xfrData.AllItems[0];
            // In silent mode the item's conflict action comes from the smart object's duplicate
            // option, so GetConflictStatus can settle it without asking.
            if (ApplicationData.Silent)
                item.ConflictAction = SmartObjectConflictAction(smartObj);

            item.Code = localCode;

            bool ok, delete;
            XfrConfirmFlag action;
            // Loops while a price list with localCode exists. A false return from
            // DoConflictResolution appends the item's reason and ends the restore with its result.
            while (iplTable.Exists((List<string>)null, localCode))
            {
                if (!this.DoConflictResolution(xfrData, out ok, out delete, out action))
                {
                    reason = AppendReason(reason, xfrData.CurrentItem.Reason);
                    if (action == XfrConfirmFlag.Skip)
                        smartObj.Skipped = true;
                    return ok;
                }
                if (action == XfrConfirmFlag.Skip)
                    smartObj.Skipped = true;
				if (delete)
				{
					// A failed delete returns false without adding anything to reason.
					if (!this.DeletePriceList(localCode))
						return false;
				}
				// Taken after every pass, including an overwrite, so the next Exists test checks
				// the code the item will actually be saved under.
				localCode = xfrData.CurrentItem.RenamedCode;
			}

			// Possibly Request Desired Disk
			string msg;
			if (!this.GetDisk(firstDisk, true, out msg))
			{
				reason = AppendReason(reason, msg);
				return false;
			}

			// - - - - -

			bool result;
			// Example: version 2 returns false with "Unsupported Price List version 2" appended to
			// reason.
			if (version == 0 || version == 1)
			{
                if (this.QueryArchiveProgressAborted())
                    return false;

                string attrib = smartObj.Properties.GetValue(PropertyID.Transfer);
                // Only the exact value "1" marks a transfer; empty or any other value gives false.
                bool isTransfer = (attrib == "1");
                result = this.RestorePriceList(localCode, file, isTransfer, ref reason);
			}
			else
			{
				reason = AppendReason(reason, string.Format("Unsupported Price List version {0}", version));
				result = false;
			}
			return result;
		}


        private bool RestorePriceList([NotNull]string code, [NotNull]AttachedFile file,
            bool isTransfer, [CanBeNull]ref string reason)
        {
            // Uses the document cached by CombinePricelist when there is one; otherwise the file
            // content must be a valid zip that loads as a price list, or the restore fails with a
            // reason.
            var plDoc = file.CachedData as PLDoc;

            if (plDoc == null)
            {
                byte[] zipData = file.GetContent(true);

                if (zipData == null || !XactZip.IsValidZip(zipData))
                {
                    reason = AppendReason(reason, RS.DATA_TRANSFER_CANT_CONVERT);
                    return false;
                }

                plDoc = new PLDoc();
                if (!plDoc.Load(zipData, true))
                {
                    reason = AppendReason(reason, RS.PL_UI_EXT_CANT_LOAD_PL_REASON(
                        plDoc.LastErrorMsg ?? "<null>"));
                    return false;
                }
                // A freshly loaded document gets CRC checking turned on here, matching the cached
                // documents, which already have it on.
                plDoc.CheckCRC = true;
            }
            return this.RestoreFromZip(code, plDoc , isTransfer, ref reason);
        }
        #endregion

        /// <summary>
        /// Maps a smart object type to the transfer data group used to key stored conflict actions.
        /// Estimate, report, photo, attachment and related types all map to Project, both
        /// price-list types to PL, each table or template type to its own group, and any unlisted
        /// type to None.
        /// </summary>
        private static XfrDataGroupEnum SmartObjectTypeToXfrDataGroup(SmartObjectTypeEnum type)
        {
            switch (type)
            {
                case SmartObjectTypeEnum.EstimateObsolete:
                case SmartObjectTypeEnum.Estimate:
                case SmartObjectTypeEnum.XmlReport:
                // RESX file is deprecated and should not be used.  This is handled above this point.
                case SmartObjectTypeEnum.Photo:
                case SmartObjectTypeEnum.EstimateBundle:
                case SmartObjectTypeEnum.Autoexec:
                case SmartObjectTypeEnum.EstimateXml:
                case SmartObjectTypeEnum.EstimateDoq:
                case SmartObjectTypeEnum.Report:
                case SmartObjectTypeEnum.Attachment:
                    return XfrDataGroupEnum.Project;
                case SmartObjectTypeEnum.PriceListObsolete:
                case SmartObjectTypeEnum.PriceList:
                    return XfrDataGroupEnum.PL;
                case SmartObjectTypeEnum.CompanyHeaderTable:
                    return XfrDataGroupEnum.CompanyHeader;
                case SmartObjectTypeEnum.TypeOfLossTable:
                    return XfrDataGroupEnum.TypeOfLoss;
                case SmartObjectTypeEnum.CoverageTable:
                    return XfrDataGroupEnum.Coverage;
                case SmartObjectTypeEnum.ContractorTable:
                    return XfrDataGroupEnum.Contractor;
                case SmartObjectTypeEnum.ClaimRep:
                    return XfrDataGroupEnum.ClaimRep;
                case SmartObjectTypeEnum.GroupCodeTable:
                    return XfrDataGroupEnum.GroupCode;
                case SmartObjectTypeEnum.MacroTable:
                    return XfrDataGroupEnum.Macro;
                case SmartObjectTypeEnum.ModelOpeningStatement:
                    return XfrDataGroupEnum.ModelOpenStatement;
                case SmartObjectTypeEnum.PriceNoteTable:
                    return XfrDataGroupEnum.PriceNote;
                case SmartObjectTypeEnum.ReferenceTable:
                    return XfrDataGroupEnum.Reference;
                case SmartObjectTypeEnum.UnitTypeTable:
                    return XfrDataGroupEnum.UnitType;
                case SmartObjectTypeEnum.SketchTemplateTable:
                    return XfrDataGroupEnum.SketchTemplate;
                case SmartObjectTypeEnum.PLFilter:
                    return XfrDataGroupEnum.PLFilter;
                case SmartObjectTypeEnum.EBRCB:
                    return XfrDataGroupEnum.EBRCB;
                case SmartObjectTypeEnum.ContactTable:
                    return XfrDataGroupEnum.Contact;
                case SmartObjectTypeEnum.CompanyTable:
                    return XfrDataGroupEnum.Company;
                case SmartObjectTypeEnum.NoteTemplate:
                    return XfrDataGroupEnum.NoteTemplate;
                case SmartObjectTypeEnum.ReportTemplate:
                    return XfrDataGroupEnum.ReportTemplate;
                case SmartObjectTypeEnum.ProjMgmtTemplate:
                    return XfrDataGroupEnum.ProjMgmtTemplate;
                case SmartObjectTypeEnum.AgencyTable:
                    return XfrDataGroupEnum.Agency;
                case SmartObjectTypeEnum.ProjMgmtResource:
                    return XfrDataGroupEnum.ProjMgmtResource;
                case SmartObjectTypeEnum.ProjMgmtSchedule:
                    return XfrDataGroupEnum.ProjMgmtSchedule;
                case SmartObjectTypeEnum.TagTable:
                    return XfrDataGroupEnum.Tag;
                case SmartObjectTypeEnum.ProcessActivityTable:
                    return XfrDataGroupEnum.ProcessActivity;
            }
            return XfrDataGroupEnum.None;
        }

        /// <returns>The value to use for the ConflictAction for the SmartObject, based on its [DUPLICATE] attribute.</returns>
        private static ConflictActionEnum SmartObjectConflictAction([NotNull]SmartObject smartObj)
        {
            // None and any unlisted option give Unknown. Unknown becomes Overwrite only in a
            // silent run whose command line has the overwrite parameter; Bypass still gives Skip
            // in such a run.
            ConflictActionEnum conflictAction;
            switch (smartObj.Duplicate)
            {
                case DuplicateOption.None:
                    conflictAction = ConflictActionEnum.Unknown;
                    break;
                case DuplicateOption.Bypass:
                    conflictAction = ConflictActionEnum.Skip;
                    break;
                case DuplicateOption.Overwrite:
                    conflictAction = ConflictActionEnum.Overwrite;
                    break;
                default:
                    conflictAction = ConflictActionEnum.Unknown;
                    break;
            }

            if ((conflictAction == ConflictActionEnum.Unknown) && 
                (ApplicationData.Silent && XwCommandLine.Contains(ParameterID.Overwrite)))
            {
                conflictAction = ConflictActionEnum.Overwrite;
            }

            return conflictAction;
        }

        /// <summary>
        /// Stores the smart object's fixed duplicate choice in the shared conflict actions, keyed
        /// by the type's group and a target built from the identity table and the current profile
        /// name, for this type and profile only. An Unknown choice stores nothing, so the conflict
        /// is still decided later.
        /// </summary>
        private void SetConflictResolution([NotNull]SmartObject smartObj)
        {
            ConflictActionEnum conflictAction = SmartObjectConflictAction(smartObj);
            if (conflictAction != ConflictActionEnum.Unknown)
            {
                XfrDataGroupEnum group = SmartObjectTypeToXfrDataGroup(smartObj.Type);
                string profileName = ProfileUtils.GetProfileName(this._xm8State.ProfileCode,
					this._xm8State.CoreTables);
                var destination = new TargetString(this._xm8State.Xm8Tables.Identity, profileName);

                this._soResults.ConflictActions.Add(group, destination, conflictAction,
                    ConflictSameActionForEnum.ThisTypeThisProfile);
            }
        }

        /// <summary>
        /// Returns true when the caller should carry on: after a rename, or after an overwrite with
        /// delete set. Returns false when the item is finished, with result holding its aborted,
        /// skipped or failed outcome for the caller to return. confirmFlag gives the final choice,
        /// including a rename turned into a skip.
        /// </summary>
        private bool DoConflictResolution([NotNull]XfrData xfrData, out bool result, 
            out bool delete, out XfrConfirmFlag confirmFlag)
        {
            XfrItem item = xfrData.CurrentItem;
            result = true;
            delete = false;

            // For ClaimVision on an online build or workstation, project and EstDoq items first
            // look for a stored Project-group action for the item's profile; a missing action, or
            // one outside the three mapped values, falls back to GetConflictStatus like every
            // other case.
            bool isWorkstation = (BuildType.Online != BuildOnlineEnum.NotOnline) || ApplicationData.IsWorkStation;
            if ((this._xm8State.CompanyType == CompanyTypeEnum.ClaimVision) && isWorkstation &&
                ((item.DataType == XfrDataType.Project) || (item.DataType == XfrDataType.EstDoq)))
            {
                ConflictActionEnum action;
                string profileName = ProfileUtils.GetProfileName(item.ProfileCode,
					this._xm8State.CoreTables);
                var destination = new TargetString(this._xm8State.Xm8Tables.Identity, profileName);
                ConflictActions conflictActions = xfrData.ConflictActions;
                if ((conflictActions != null) &&
                    conflictActions.Get(XfrDataGroupEnum.Project, destination, out action))
                {
                    switch (action)
                    {
                        case ConflictActionEnum.Overwrite:
                            confirmFlag = XfrConfirmFlag.Overwrite;
                            break;
                        case ConflictActionEnum.Skip:
                            confirmFlag = XfrConfirmFlag.Skip;
                            break;
                        case ConflictActionEnum.MergeOrRename:
                            confirmFlag = XfrConfirmFlag.MergeOrRename;
                            break;
                        default:
                            confirmFlag = this.GetConflictStatus(xfrData, false);
                            break;
                    }
                }
                else
                {
                    confirmFlag = this.GetConflictStatus(xfrData, false);
                }
			}
			else
			{
                confirmFlag = this.GetConflictStatus(xfrData, false);
			}

            switch (confirmFlag)
            {
                case XfrConfirmFlag.Cancel:
                    result = item.Aborted(Core.Data.Res.RS.USER_CANCELLED_OPERATION);
                    return false;
                case XfrConfirmFlag.Skip:
                    result = item.Skipped(Core.Data.Res.RS.USER_SKIPPED_ITEM);
                    return false;
                case XfrConfirmFlag.MergeOrRename:
                    // Renaming is turned into a skip when the context forbids it, fails when no
                    // rename handler is attached, and otherwise follows the handler: Abort and
                    // Skip end the item, and any other answer continues so the caller tests the
                    // new code.
                    if (!xfrData.AllowRename)
                    {
                        confirmFlag = XfrConfirmFlag.Skip;
                        result = item.Skipped(Core.Data.Res.RS.RENAME_NOT_ALLOWED);
                        return false;
                    }
                    else if (this.XfrRename == null)
                    {
                        result = item.Failed(Core.Data.Res.RS.COULD_NOT_RENAME_ITEM);
                        return false;
                    }
                    else
                    {
                        switch (this.XfrRename(xfrData))
                        {
                            case RenameActionEnum.Abort:
                                result = item.Aborted(Core.Data.Res.RS.USER_ABORTED_OPERATION);
                                return false;
                            case RenameActionEnum.Skip:
                                confirmFlag = XfrConfirmFlag.Skip;
                                result = item.Skipped(Core.Data.Res.RS.USER_SKIPPED_ITEM);
                                return false;
                        }
                    }
                    break;
                case XfrConfirmFlag.Overwrite:
                    string msg;
                    // Outside silent and backup modes, the existing item must pass CanBeDeleted or
                    // the item fails with its message. Success only sets delete; the caller does
                    // the deletion.
                    if (!xfrData.SilentMode && !xfrData.BackupMode && !xfrData.CanBeDeleted(out msg))
                    {
                        result = item.Failed(msg);
                        return false;
                    }
                    delete = true;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Checks in order: the item's own conflict action, the context's current action, silent
        /// mode giving Overwrite, dontAsk giving Continue, and finally the confirm handler. A
        /// stored action that maps to Continue counts as no choice and falls through to the next
        /// check.
        /// </summary>
        private XfrConfirmFlag GetConflictStatus([NotNull]XfrData xfrData, bool dontAsk)
        {
            XfrItem item = xfrData.CurrentItem;

            XfrConfirmFlag conflictStatus = XfrEngine.ConflictActionToFlag(item.ConflictAction);
            if (conflictStatus == XfrConfirmFlag.Continue)
                conflictStatus = XfrEngine.ConflictActionToFlag(xfrData.GetCurrentConflictAction());
            if (conflictStatus != XfrConfirmFlag.Continue)
                return conflictStatus;

            if (xfrData.SilentMode)
                return XfrConfirmFlag.Overwrite;
            else if (dontAsk)
                return XfrConfirmFlag.Continue;

            return this.DoXfrConfirm(xfrData);
        }

        /// <summary>
        /// With no confirm handler the item is skipped with a system message. A Skip, MergeOrRename
        /// or Overwrite answer is added to the context's conflict actions with the scope the
        /// handler returned, so later conflicts in that scope can be settled without asking; Cancel
        /// and any other answer are not recorded.
        /// </summary>
        private XfrConfirmFlag DoXfrConfirm([NotNull]XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;

            if (this.XfrConfirm == null)
            {
                item.Skipped(Core.Data.Res.RS.SYS_SKIPPED_ITEM);
                return XfrConfirmFlag.Skip;
            }

            ConflictSameActionForEnum conflictSameActionFor;
            XfrConfirmFlag r = this.XfrConfirm(xfrData, out conflictSameActionFor);
            switch (r)
            {
                case XfrConfirmFlag.Skip:
                    xfrData.AddToConflictActions(ConflictActionEnum.Skip, conflictSameActionFor);
                    break;
                case XfrConfirmFlag.MergeOrRename:
                    xfrData.AddToConflictActions(ConflictActionEnum.MergeOrRename, conflictSameActionFor);
                    break;
                case XfrConfirmFlag.Overwrite:
                    xfrData.AddToConflictActions(ConflictActionEnum.Overwrite, conflictSameActionFor);
                    break;
            }
            return r;
        }

        /// <summary>
        /// The BeginningYesNoQuestion handler may set AutoAnswer to supply the answer directly.
        /// Otherwise YesNoQuestion is asked with the default, and with neither handler attached the
        /// default itself is returned.
        /// </summary>
        private ApplicationData.BoolEnum AskQuestion(string question, bool isDefaultToYes)
        {
            var yesno = this.BeginningYesNoQuestion;
            var asyncEventArgs = new BeginYesNoEventArgs(question);
            if (yesno != null)
            {
                yesno(this, asyncEventArgs);
            }

            if (asyncEventArgs.AutoAnswer)
                return asyncEventArgs.IsAnswerYes ? ApplicationData.BoolEnum.Yes : ApplicationData.BoolEnum.No;

            var dele = this.YesNoQuestion;
            if (dele != null)
            {
                return dele.Invoke(question, isDefaultToYes);
            }

            return isDefaultToYes ? ApplicationData.BoolEnum.Yes : ApplicationData.BoolEnum.No;
        }
    }
}
