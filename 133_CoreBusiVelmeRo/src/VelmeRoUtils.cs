using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.Res;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
    /// <summary>
    /// Static helpers for network addresses, queuing update requests, stamp formatting and transfer
    /// headers.
    /// </summary>
    public class VelmeRoUtils
    {
        /// <summary>
        /// Returns true if the user is registered.
        /// </summary>
        public static bool IsRegistered(ICoreState coreState)
        {
            if (coreState != null)
            {
                // The out flag marks the stored address as unused, and a user then counts as
                // unregistered even though an address is present.
                bool unused;
                var address = coreState.GetXactNetAddress(out unused);
                return !unused && !string.IsNullOrEmpty(address);
            }
            return false;
        }

        /// <summary>
		/// Get's the "current" user's velmero address."
		/// </summary>
        /// <param name="coreState"></param>
		/// <returns>The user's XN address.</returns>
        public static string GetCurrentUserVelmeroAddress([NotNull] ICoreState coreState)
		{
			return GetUserVelmeroAddress(coreState.UserCode, coreState);
		}

		/// <summary>
		/// Get's a specific user's velmero address."
		/// </summary>
		/// <param name="user">The user (or null for "current" user).</param>
        /// <param name="coreState"></param>
		/// <returns>The user's XN address.</returns>
        public static string GetUserVelmeroAddress([CanBeNull] string user, [NotNull] ICoreState coreState)
		{
		    string xnutaddress = String.Empty;
		    bool unused;
            var address = coreState.GetXactNetAddress(out unused);
		    if (!String.IsNullOrEmpty(address))
		    {
		        // The prefix uses the user passed in. The argument also decides whether
		        // "code@" is added at all.
		        if (!String.IsNullOrEmpty(user))
		        {
		            xnutaddress += user;
                    xnutaddress += "@";
		        }
                // With no stored address the result is empty, even when a user is given.
                xnutaddress += address;
		    }
		    return xnutaddress;
		}

		/// <summary>
		/// Get's the keycode of the user.
		/// </summary>
        /// <param name="coreTables"></param>
		/// <returns>The user's keycode.</returns>
        public static string GetKeyCode(ICoreTables coreTables)
		{
            return IniFileRecord.GetCDKey(coreTables);
		}

        /// <summary>
        /// Creates update requests based on other DownloadItems.
        /// </summary>
        /// <param name="invRecs">List of other pending downloads.</param>
        /// <param name="invTbl">The inventory to update.</param>
        /// <param name="coreState">The coreState.</param>
        /// <param name="reason">The failure reason.</param>
        /// <returns>Whether the update downloads were created.</returns>
        public static bool CreateRequests([NotNull] IEnumerable<InventoryRecord> invRecs, [NotNull] IInventory invTbl, [NotNull] ICoreState coreState, out string reason)
        {
            // Left null on success. When a record fails, it holds that record's failure reason.
            reason = null;
            List<InventoryRecordOriginalStatus> originals = new List<InventoryRecordOriginalStatus>();
            List<SmartObject> createdSmartObjects = new List<SmartObject>();
            List<string> createdFiles = new List<string>();

            foreach (InventoryRecord invRec in invRecs)
            {
                if (invRec != null)
                {
                    // The status is captured before CreateRequest changes it, so a rollback can
                    // restore it.
                    InventoryRecordOriginalStatus original = new InventoryRecordOriginalStatus(invRec);

                    // Everything here is all or nothing. One failure deletes the created smart
                    // objects and files and restores the status of every record already processed.
                    if (!CreateRequest(invRec, invTbl, coreState, createdSmartObjects, createdFiles, out reason))
                    {
                        // back out.
                        foreach (SmartObject smObj in createdSmartObjects)
                        {
                            smObj.DeleteFromTable();
                        }

                        foreach (string filename in createdFiles)
                        {
                            // Files written to the inbox by WriteAllFiles but not added to this
                            // list are left in place.
                            if (filename != null)
                                File.Delete(filename);
                        }

                        // The failing record itself was never added to the list, so only the
                        // records that completed before it are restored.
                        foreach (InventoryRecordOriginalStatus originalRec in originals)
                        {
                            originalRec.Record.Status = originalRec.Status;
                            invTbl.Update(originalRec.Record.ID, originalRec.Record);
                        }

                        return false;
                    }

                    // The record is added only after its request succeeds, which keeps the
                    // rollback list limited to records that were changed.
                    originals.Add(original);
                }
            }
            return true;
        }

        private class InventoryRecordOriginalStatus
        {
            internal InventoryRecord Record;
            internal InventoryStatusEnum Status;

            internal InventoryRecordOriginalStatus([NotNull] InventoryRecord record)
            {
                Record = record;
                Status = record.Status;
            }
        }

        private static bool CreateRequest([NotNull] InventoryRecord invRec, [NotNull] IInventory invTbl, [NotNull] ICoreState coreState, [NotNull] List<SmartObject> createdSmartObjects, [NotNull] List<string> createdFiles, out string reason)
        {
            // A record matching neither branch, with no service pack document and a negative ID,
            // is skipped and still counts as success.
            reason = null;

            ProgramUpdatesDoc updateDoc;
            if (coreState.CoreTables.ProgramUpdate.Get(ProgramUpdateTypeEnum.ServicePack, invRec.ID, out updateDoc))
            {
                string ownedBy;

                // Gives up if another party holds the service pack lock, so two service pack
                // installs cannot run at the same time.
                if (ServicePackLock.IsLockedBySomeoneElse(out ownedBy))
                {
                    reason = RS.SP_IN_PROGRESS(ownedBy ?? "<null>", ApplicationData.GetApplicationForDisplay() ?? "<null>");
                    return false;
                }

                var inboxPath = Paths.GetInboxPath(coreState.Instance);

                // Copy all files in the doc to the inbox. Current header download process will then take care of the rest...
                updateDoc.WriteAllFiles(inboxPath, true);

                // ...except that we need to fake up the header so that it is seen for what it really is
                for (int i = 0; i < updateDoc.Count; i++)
                {
                    ProgramUpdateDoc curDoc = updateDoc[i];
                    if (curDoc.Filename != null)
                    {
                        string hdrPath = Path.Combine(inboxPath, curDoc.Filename);
                        // Each path is added before the header is rewritten, so a later failure in
                        // this batch deletes it too.
                        createdFiles.Add(hdrPath);

                        // Only the first file ending in HDR is rewritten, with the current user as
                        // its sole recipient. The loop stops after it whether or not the dump
                        // returned data.
                        if (curDoc.Filename.ToUpper().EndsWith("HDR"))
                        {
                            SmartObject headerSmartObject = new SmartObject(hdrPath);
                            headerSmartObject.Recipients.Clear();
                            headerSmartObject.Recipients.Add(SmartObject.GetCurrentUsersAddress(coreState, false));
                            var hdrData = headerSmartObject.DumpHeader(false);
                            if (hdrData == null)
                                break;
                            File.WriteAllBytes(hdrPath, hdrData);
                            break;
                        }
                    }
                }
                // The service pack is handled by the inbox header process, so the record is marked
                // Processing rather than Queued.
                invRec.Status = InventoryStatusEnum.Processing;
                invTbl.Update(invRec.ID, invRec);
            }
            else if (invRec.ID >= 0)
            {
                // The record ID becomes the slot string of the request.
                UpdateRequest updateRequest = new UpdateRequest(coreState) { Slot = invRec.ID.ToString() };
                updateRequest.Properties.SetValue(PropertyID.Comment, invRec.Description, true);

                if (updateRequest.Create(DirectoryType.Outbox, coreState.CoreTables) == false)
                {
                    reason = RS.COULD_NOT_ADD_TYPE_CODE(updateRequest.TypeString ?? "<null>", updateRequest.GetDisplayName() ?? "<null>");

                    //failed to create the update request - revert to original state
                    return false;
                }

                //to be safe adding the upload update request to a list whether or not it's used later.
                createdSmartObjects.Add(updateRequest);

                invRec.Status = InventoryStatusEnum.Queued;
                invTbl.Update(invRec.ID, invRec);
            }
            return true;
        }

        public static bool RequestOldPendingDataUpdates([NotNull] ICoreState coreState, out int numRequestsCreated, out string reason)
        {
            numRequestsCreated = 0;
            reason = null;
            var invTbl = coreState.CoreTables.Inventory;

            InventoryRecord[] invRecs;
            // When GetPendingUpdates fails, nothing is requested and the result is still true.
            if (invTbl.GetPendingUpdates(out invRecs))
            {
                string minVersionToRequest =
                    VersionData.FormatVersionActualValue(BuildNo.MAJOR_VERSION, BuildNo.BASE_MINOR_VERSION);
                List<InventoryRecord> recsToRequestList = new List<InventoryRecord>();

                foreach (InventoryRecord invRec in invRecs)
                {
                    // Only program records with a nonzero ID are considered. Their version must
                    // lie from the base minor version of this major version up to the current
                    // version.
                    if (invRec.Target == InventoryTargetEnum.Program && invRec.ID != 0)
                    {
                        string serviceVersion = GetServicePackVersionFromInventoryRecord(invRec);

                        if (!string.IsNullOrEmpty(serviceVersion) &&
                            VersionData.CompareVersions(serviceVersion, minVersionToRequest) >= 0 &&
                            VersionData.CompareVersions(serviceVersion, VersionData.CurrentVersionActualValue) <= 0)
                        {
                            recsToRequestList.Add(invRec);
                        }
                    }
                }
                // Counts the records that were selected, even if CreateRequests later fails and
                // rolls them back.
                numRequestsCreated = recsToRequestList.Count;

                if (!CreateRequests(recsToRequestList.ToArray(), invTbl, coreState, out reason))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool RequestServicePacks([NotNull] ICoreState coreState, string targetServicePackVersion, out int numToRequest, out string reason)
        {
            var invTbl = coreState.CoreTables.Inventory;

            InventoryRecord[] invRecs;
            // Finding no pending updates is reported as a failure, while a list that filters down
            // to nothing is reported as success.
            if (!invTbl.GetPendingUpdates(out invRecs) || invRecs == null)
            {
                numToRequest = 0;
                reason = RS.NOTHING_TO_REQUEST;
                return false;
            }

            invRecs = GetServicePacksToRequest(invRecs, targetServicePackVersion);

            numToRequest = invRecs.Length;

            if (invRecs.Length == 0)
            {
                reason = RS.NOTHING_TO_REQUEST;
                return true;
            }

            if (!CreateRequests(invRecs, invTbl, coreState, out reason))
            {
                return false;
            }
            return true;
        }

        private static InventoryRecord[] GetServicePacksToRequest([NotNull] InventoryRecord[] recs, string targetServicePackVersion)
        {
            var recsToDownload = new List<InventoryRecord>();

            foreach(InventoryRecord rec in recs)
            {
                // Records with ID zero are never requested.
                if(rec.ID == 0) continue;

                bool requestIt = false;
                var servicePackVersion = GetServicePackVersionFromInventoryRecord(rec);

                // A record whose version cannot be read is always requested.
                if (servicePackVersion == null)
                {
                    requestIt = true;
                } 
                else
                {
                    // Non-XML records at or below the current version are requested. Newer
                    // records, and all XML records, are requested only when a target is given and
                    // they do not exceed it.
                    if (rec.Target != InventoryTargetEnum.XML && VersionData.CompareVersions(servicePackVersion, VersionData.CurrentVersionActualValue) <= 0)
                    {
                        requestIt = true;
                    }
                    else if (targetServicePackVersion != null)
                    {
                        requestIt = VersionData.CompareVersions(
                          servicePackVersion, targetServicePackVersion) <= 0;
                    }
                }

                if (requestIt)
                {
                    recsToDownload.Add(rec);
                }
            }

            return recsToDownload.ToArray();
        }

        /// <summary>
		/// Get's the filename for the version requested in the inventory item header, if available.
		/// </summary>
		/// <param name="rec">The inventory item record.</param>
		/// <returns>The requested version filename.</returns>
        public static string GetServicePackVersionFromInventoryRecord([NotNull] InventoryRecord rec)
		{
			// The serialized inventory item "header"
			var header = rec.GetHeader();

			// For services packs, the header is serialized version of the SO header
			if (!string.IsNullOrEmpty(header))
			{
				var downloaded = new SmartObject();
				downloaded.ReadDownloadedHeader(header);
				var v = downloaded.Properties.GetValue(PropertyID.Version);
			    if (string.IsNullOrEmpty(v) == false)
					return v;

                // When a header exists but has no version, null is returned without falling back
                // to the version number or the description.
                return null;            // Unknown version
			}

			// If no header, it's a pure version File.
            if (rec.Version != 0 && rec.Target == InventoryTargetEnum.XML)
			{
				// An XML record is treated as a version of the current major version, with its
				// number as the minor part.
				return VersionData.FormatVersionActualValue(
                    BuildNo.MAJOR_VERSION,
                    rec.Version.ToString());
			}

			// If this was not generated by the server, we may not always have the header...
			if (!string.IsNullOrEmpty(rec.Description))
			{
				// Description has form: "8.00.00.0005 for NT"
				string[] vals = rec.Description.Split(' ');
				if (vals.Length > 0)
				{
					// Split always returns at least one element, so the first word of the
					// description is taken as the version.
					return VersionData.ServicePackVersionToActualVersion(vals[0]);
				}
			}

			return null;    // Unknown version
		}

        /// <summary>
        /// Formats the stamp number to display not having the serialNumber and with the bytes in it backwards
        /// </summary>
        /// <param name="stamp"> the 12 digit / letter hex code of the number ( 6 bytes)</param>
        /// <param name="serialNumber"></param>
        public static string ConvertStamp([CanBeNull] string stamp, [CanBeNull] string serialNumber)
        {
            // The stamp is swapped, parsed as decimal, turned into hex and swapped again. Text
            // that does not parse as a number becomes 0.
            stamp = SwapString(ConvertToHex(SwapString(stamp)));

            // if no serial was invalid or already been stripped off skip over this
            if (serialNumber != null && serialNumber.Length >= 4)
            {
                // Only the first four characters of the serial are put in front of the stamp.
                return serialNumber.Substring(0, 4) + stamp;
            }
            return stamp;
        }

        /// <summary>
        /// Converts the decimal number in the string to an upper-case hex string
        /// </summary>
        /// <param name="str">string to be converted</param>
        /// <returns>The hex string</returns>
        [NotNull]
        private static string ConvertToHex(string str)
        {
            int stampAsDecimal;
            // When parsing fails, stampAsDecimal is 0 and the hex result is "0".
            int.TryParse(str, out stampAsDecimal);
            return Convert.ToString(stampAsDecimal, 16).ToUpper(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Swaps each of the pairs in the string
        /// </summary>
        /// <param name="str">string to be swapped</param>
        /// <returns>The newly swapped string</returns>
        [NotNull]
        private static string SwapString([CanBeNull] string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                str = "0";
            }

            // Short input is padded to eight characters by repeating its first character, so "0"
            // becomes "00000000". Null or empty input is treated as "0".
            while (str.Length < 8)
            {
                str += str[0];
            }

            // Puts the pairs at offsets 4, 2 and 0 first and keeps 6 and 7 at the end, so the
            // result is nine characters long.
            return new string(new[] {str[4], str[5], str[2], str[3], str[0], str[1], str[6], str[5], str[7]});
        }

        /// <summary>
        /// Build a header file for a smart object.
        /// </summary>
        /// <param name="smartObj">The smart object</param>
        /// <param name="hdrStream">Bytes of header stream.</param>
        /// <returns>The initialized Header</returns>
        [NotNull]
        public static Header BuildFileHeader([NotNull] SmartObject smartObj, [NotNull] byte[] hdrStream)
        {
            // The creation, access and write times all get the same local time, in FILETIME units.
            long now = DateTime.Now.ToFileTime();

            return new Header
            {
                Filename = smartObj.GetHeaderFilename(),
                Count = 1,
                CreationTime = now,
                LastAccessTime = now,
                LastWriteTime = now,
                Size = hdrStream.Length
            };
        }
        /// <summary>
        /// Build a header file for an AttachedFile.
        /// </summary>
        /// <param name="smartObj">The smart object</param>
        /// <param name="smObjFile">The attached file</param>
        /// <returns>The initialized Header</returns>
        [NotNull]
        public static Header BuildFileHeader([NotNull] SmartObject smartObj, [NotNull] AttachedFile smObjFile)
        {
            Header hdr = new Header
            {
                Filename = smartObj.Filename + "." + smObjFile.Extension,
                Count = 1,
                CreationTime = smObjFile.Created.ToFileTime(),
                LastAccessTime = smObjFile.Accessed.ToFileTime(),
                LastWriteTime = smObjFile.Modified.ToFileTime(),
                Size = smObjFile.GetContent(false).Length
            };

            return hdr;
        }
        /// <summary>
		/// Build a header file for transmission of a smart object.
		/// </summary>
		/// <param name="smartObj">The smart object</param>
		/// <param name="hdrStream">Bytes of header stream.</param>
		/// <returns>The initalized Header</returns>
        [NotNull]
        public static Header BuildTransmissionHeader([NotNull] SmartObject smartObj, [CanBeNull] byte[] hdrStream)
		{
			Header hdr = new Header();

			// With no header stream the count and size start at zero, and only the attached files
			// are counted.
			if (hdrStream != null)
			{
				hdr.Count = 1;
				hdr.Size = hdrStream.Length;
			}

			foreach (AttachedFile fl in smartObj.Files)
			{
				hdr.Count++;
				// The size adds up the content lengths as an int, so a very large total can
				// overflow.
				hdr.Size += fl.GetContent(false).Length;
			}

			return hdr;
		}
    }
}
