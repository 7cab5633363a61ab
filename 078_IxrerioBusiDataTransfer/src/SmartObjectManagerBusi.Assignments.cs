/*
 * Imports assignment smart objects into work estimates. DoAssignment is the entry point. For an
 * online style change whose estimate already exists, it only moves that estimate to a new owner.
 * Otherwise it picks the ASG attachment and any INF notes, reads the first four characters to
 * choose between the old-format and the current import, and for quality-review jobs rewrites the
 * package first. ImportAssignment loads the estimate data, resolves a project name, adjusts
 * status, contacts, addresses and notes, saves through SaveWorkEstimate and hands a clone back
 * through info. Failures append text to the shared reason string through AppendReason, and
 * auto-complete candidates are queued in _toAutoComplete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Search;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.SystemDoc;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Win32;
using Microsoft.Win32;

namespace Ixrerio.Busi.DataTransfer
{
	/// <summary>
	/// Processes Smart Objects
	/// </summary>
	public partial class SmartObjectManagerBusi
	{
		/// <summary>
		/// Returns true when the smart object is handled. That includes the early reassignment path
		/// and a REJ job that carries no ASG content. On the current-format path, info receives the
		/// imported EstData from ImportAssignment, and this is then cast to EstimateDoc to attach
		/// extra files.
		/// </summary>
		private bool DoAssignment([NotNull] SmartObject smartObj, object info, [CanBeNull] ref string reason)
		{
			// QR jobs are those whose EstimateJobType property has the value "QR". This flag
			// changes the estimate lookup, the project code and the package rewrite below.
			bool isQR = smartObj.Properties.HasValue(PropertyID.EstimateJobType, "QR");

			// If this is an online build, a style change, and the estimate has already been
			// taken down, then just assign the estimate to the new user.
			if ((BuildType.Online != BuildOnlineEnum.NotOnline) &&
				(SmartObjectTypeEnum.Style == smartObj.Type) &&
				(smartObj.Recipients.Count > 0))
			{
				// Only the first recipient is used. The text before its last '@' is taken as the
				// user's external ID; a recipient with no '@' skips this shortcut.
				string userAddr = smartObj.Recipients[0];
				if (userAddr.Contains("@"))
				{
					int ix = userAddr.LastIndexOf('@');
					string userExternalID = userAddr.Substring(0, ix);
					UserRecord user;
					if (_xm8State.CoreTables.User.Get(userExternalID, out user))
					{
						string xnid = smartObj.Properties.GetValue(PropertyID.ExternalID);
						string exportxnid = smartObj.Properties.GetValue(PropertyID.ExportExternalID);
						IEstimate root = _xm8State.Xm8Tables.Estimate;
						// At least one of the two external IDs must be present to look up an
						// existing estimate. Otherwise control falls through to the normal
						// attachment import.
						if (!string.IsNullOrEmpty(xnid) || !string.IsNullOrEmpty(exportxnid))
						{
							EstimateRecord est;
							if (XfrUtils.GetByXnID(_xm8State, xnid, exportxnid, isQR, out est))
							{
								// The document is only rewritten when the owner differs. Either
								// way the style change counts as done and returns true, even if
								// SelectDoc fails and sets reason, so no ASG is imported.
								if (est.User != user.Code)
								{
									EstData d = new EstData(_xm8State);
									if (root.SelectDoc(est.Profile, est.Name, d, true, out reason))
									{
										d.Info.User = user.Code;
										d.Info.UserName = user.UserDoc.UserName;
										root.UpdateDoc(d.Xm8State, est.Profile, est.Name, d);
									}
								}
								return true;
							}
						}
					}
				}
			}

			byte[] asgBytes = null;
			byte[] infoBytes = null;
			string magicNumber = string.Empty;
			bool foundASG = false;
			// Candidates are ASG-format, 001-extension or ZIP-format files that do not have the
			// PLI extension. Once an ASG-format file is seen, later candidates are skipped. A 001
			// or ZIP file only keeps its bytes if no ASG file follows it. When several INF files
			// exist, the last one wins.
			foreach (AttachedFile attache in smartObj.Files)
			{
				if (attache.Format == "ASG" || 
					attache.Extension == "001" || 
					attache.Format == "ZIP"
					)
				{
					if(attache.Extension != PLI_EXTENSION)
					{
						if (foundASG)
							continue;
						asgBytes = attache.GetContent(true);
						if (asgBytes != null)
						{
							// The magic number is the first four characters decoded as UTF-8.
							// Content shorter than that leaves '\0' in the remaining slots, so
							// neither the old-format test nor the "PK" test matches.
							MemoryStream m = new MemoryStream(asgBytes);
							char[] chBuf = new char[4];
							using(StreamReader r = new StreamReader(m, System.Text.Encoding.UTF8))
							{
								r.Read(chBuf, 0, 4);
								r.Close();
							}
							magicNumber = new string(chBuf);
						}
						if (attache.Format != "ASG")
							continue;//keep going to look at other attachments.
						foundASG = true; //only the first asg attachment is used.
					}
				}
				else if(attache.Format == "INF")
				{
					infoBytes = attache.GetContent(true);
				}
			}

			if (asgBytes == null)
			{
				// A rejection job without ASG content is accepted as success rather than reported
				// as a missing file.
				if (smartObj.Properties.GetValue(PropertyID.XacJobType) == "REJ")
					return true;

				reason = AppendReason(reason, "Could not find ASG file");
				return false;
			}

			// QR assignments are filed under the quality-review abbreviation; all others use the
			// ProjectName property.
			string projCode = ((isQR) ? RS.QUALITY_REVIEW_ABBREV : smartObj.Properties.GetValue(PropertyID.ProjectName));
			bool result;
			if (magicNumber == "0ASN" || magicNumber == "1ASN")
				result = ImportOldAssignment(asgBytes, smartObj, projCode, info, ref reason);
			else
			{
				// Content starting with "PK", the zip signature, is treated as zipped when loaded
				// and re-saved.
				bool zipped = magicNumber.StartsWith("PK");
				if (isQR)
				{//For QR, add original asg project's assignment causing the QR into asg project since legacy apps
					XactZip originalzip = new XactZip();
					string loadError;
					if (originalzip.Load(asgBytes, out loadError) == false)
					{
						if (!String.IsNullOrEmpty(loadError))
							reason = AppendReason(reason, loadError);
						return false;
					}
					
					XactZip addonlyzip = new XactZip();
					
					List<string> newzipfiles = new List<string>(new string[] {"XACTDOC.XML"});
					originalzip.CopyTo(addonlyzip, newzipfiles, true);
					byte[] origassignment;
					addonlyzip.SaveToByteArray(false, out origassignment);
					
					EstData orgDoc = new EstData(_xm8State);
					if (!orgDoc.Load(asgBytes, zipped))//Load must be before SaveXSSElements since path and profile may not be set
					{
						reason = AppendReason(reason, orgDoc.LastErrorMsg);
						return false;
					}
					bool changed = false;
					if (origassignment != null && origassignment.Length != 0)
					{
						orgDoc.Info.OrigAttachedFiles = null;
						orgDoc.Info.OrigAttachedFiles = origassignment;
						changed = true;
					}
					// asgBytes is only replaced when the extracted assignment has content;
					// otherwise the original bytes are imported unchanged.
					if(changed)
						orgDoc.Save(out asgBytes, zipped);
				}

				result = ImportAssignment(asgBytes, smartObj, projCode, zipped, infoBytes, ref info, false, ref reason);
				int extraIndex;
				int supplementIndex;
				int photoIndex;
				// Extra files are attached only after a successful import and only when
				// GetExtraFileIndexes reports them. A failure here clears result, which also skips
				// PostRestoreEstimate.
				if (result && GetExtraFileIndexes(smartObj, true, out extraIndex, out supplementIndex, out photoIndex))
				{
					if (!AttachExtraEstimateFiles(smartObj, (EstimateDoc)info, extraIndex, supplementIndex, photoIndex, ref reason))
						result = false;
				}
			}
			// Runs for both old and current formats, but only after every earlier step succeeded.
			if(result)
			{
				if(!PostRestoreEstimate(smartObj, false, ref reason))
					result = false;
			}
			return result;
		}

		/// <summary>
		/// Compares the part after the first '@' of oneAddr with the same part of each
		/// delimiter-separated entry in xnetAddr, using exact, case-sensitive equality. Only the
		/// two whole strings are trimmed, not each entry, and entries without '@' are compared
		/// whole. Example: "a@hub1" against "b@hub2", delimiter, "c@hub1" reduces to "hub1" versus
		/// "hub2" and "hub1", so the result is true.
		/// </summary>
		private static bool DuplicateAddressFound([NotNull] string oneAddr, [NotNull] string xnetAddr)
		{
			string investigatedEmailAddr = oneAddr.Trim();
			string xnAddrs = xnetAddr.Trim();
			char delimiter = SmartObject.XactNetAddressDelimiter;
			int ix = investigatedEmailAddr.IndexOf('@');
			if (ix >= 0)
				investigatedEmailAddr = investigatedEmailAddr.Substring(ix + 1);

			if (xnAddrs.IndexOf(delimiter) >= 0)
			{
				string[] delimitedAddresses = xnAddrs.Split(delimiter);
				int count = delimitedAddresses.Length;
				for (int i = 0; i < count; i++)
				{
					ix = delimitedAddresses[i].IndexOf('@');
					if (ix >= 0)
						delimitedAddresses[i] = delimitedAddresses[i].Substring(ix + 1);
					if (delimitedAddresses[i] == investigatedEmailAddr)
						return true;
				}
			}
			else
			{
				ix = xnAddrs.IndexOf('@');
				if (ix >= 0)
					xnAddrs = xnAddrs.Substring(ix + 1);
				if (xnAddrs == investigatedEmailAddr)
					return true;
			}

			return false;
		}

		/// <exclude />
        private bool CreateValuationAssignment( [NotNull] EstimateDoc estProj, [CanBeNull] ref string reason)
		{
		    // GaltavexTx uses the project code as the claim when it is in the current name format,
		    // otherwise the coverage claim. Other companies use the client name.
		    string claim = _xm8State.CompanyType == CompanyTypeEnum.GaltavexTx
                ? (ValidProjData.IsProjNameCurrentFormat(estProj.Info.ProjCode, _xm8State)
                    ? estProj.Info.ProjCode
                    : estProj.Adm.CoverageLossInfo.Claim)
                : estProj.Contacts.Client.Name;

		    string projProfile = _xm8State.ProfileCode;
			string projCode;
			bool findClaimFailed;
			// Failure leaves nothing saved and appends a message to reason.
			if (!EstData.FindEstName(
                projProfile, 
                claim,
                _xm8State, 
                                     true, out projCode, out findClaimFailed))
			{
				reason = AppendReason(reason, string.Format("Could not find Project name {0}", estProj.Contacts.Client.Name));
				return false;
			}

		    // Policies of commercial type give a Commercial valuation; everything else is
		    // Residential.
		    ValuationType radioButton =
		        estProj.Adm.CoverageLossInfo.IsCommercialTypePolicy ? ValuationType.Commercial : ValuationType.Residential;

		    EstimateDoc protoEstimateDoc = new EstimateDoc();
			ProjInfoDoc projInfoDoc = new ProjInfoDoc();
			projInfoDoc.CloneReferenceFrom(estProj.Info);
			projInfoDoc.ProfileCode = projProfile;
			protoEstimateDoc.Info = projInfoDoc;
			ProjInfoDoc infoDoc = protoEstimateDoc.Info;

            // The new estimate's upload and project-completed dates are set to year 1, month 1,
            // day 1 instead of being copied from the source.
            infoDoc.DateTimeUpload = new XWDateTime(1, 1, 1);

			AdmDoc admDoc = new AdmDoc(estProj.Adm);
			admDoc.CloneReferenceFrom(estProj.Adm);
			admDoc.DateProjectCompleted = new XWDateTime(1, 1, 1);
			protoEstimateDoc.Adm = admDoc;
			// make actually on site date blank
			admDoc.SetOnsiteEmpty();
			// Bug 5261
			admDoc.SetPrintOnsiteEmpty();

			PrmDoc prmDoc = new PrmDoc(estProj.Prm);
			prmDoc.CloneReferenceFrom(estProj.Prm);
			protoEstimateDoc.Prm = prmDoc;

			ContactsDoc contactDoc = new ContactsDoc();
			contactDoc.CloneReferenceFrom(estProj.Contacts);
			protoEstimateDoc.Contacts = contactDoc;

			XNetInfoDoc xnetInfoDoc = new XNetInfoDoc();
			xnetInfoDoc.CloneReferenceFrom(estProj.XNetInfo);
			protoEstimateDoc.XNetInfo = xnetInfoDoc;
			DateTime now = DateTime.Now;
			// The ID joins FIELD_VAL, the current tick count and the user code. For example, ticks
			// 638000000000000000 and user code U1 give FIELD_VAL followed by
			// "638000000000000000U1". Two calls by the same user differ as long as the tick count
			// changes.
			protoEstimateDoc.XNetInfo.ValuationID = FIELD_VAL + now.Ticks + _xm8State.UserCode;

			infoDoc.ProjCode = projCode;
			infoDoc.Unopened = true;
			infoDoc.ProjType = ProjectType.WorkOrder;
			infoDoc.ValuationType = radioButton;
			infoDoc.DateTimeDownload = new XWDateTime(true);
			// The price list is passed only when it is non-empty; otherwise null is given.
			EDPL.EDPL.FillEstimateDefaults(projCode, protoEstimateDoc, _xm8State, ((protoEstimateDoc.Prm.PriceList.Length > 0) ? protoEstimateDoc.Prm.PriceList : null), true);

			if (XfrUtils.SaveWorkEstimate(_xm8State, protoEstimateDoc, AddingEstimate, AddedEstimate, ref reason))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Loads projBytes into an EstData, rewrites it for this installation, saves it as a work
		/// estimate and returns a clone through info. When fromOldAssignment is true, dates and
		/// defaults are always refilled, status is forced to LabelsPrinted, and sender address
		/// merging is narrowed.
		/// </summary>
		private bool ImportAssignment(byte[] projBytes, [NotNull] SmartObject smartObj, string asgnCode, bool zipped, byte[] infoBytes, ref object info, bool fromOldAssignment, [CanBeNull] ref string reason)
		{
		    CompanyTypeEnum xfrCompanyType = _xm8State.CompanyType;

			PropertyList pl = smartObj.Properties;
			bool isQR = pl.HasValue(PropertyID.EstimateJobType, "QR");

			bool isAsignmentReject = false;
			
			// Enum.Parse throws when XacJobType is not a SmartObjectOperations name, so these
			// object types must carry a valid job type.
			if (smartObj.Type == SmartObjectTypeEnum.CosNewDocg || (int)smartObj.Type == 136)
			{
				SmartObjectOperations soop = (SmartObjectOperations)Enum.Parse(typeof(SmartObjectOperations), pl.GetValue(PropertyID.XacJobType));
				if (soop == SmartObjectOperations.Assignment)
					isAsignmentReject = true;
			}

			EstData embeds = new EstData(_xm8State);
			if (!embeds.Load(projBytes, zipped))
			{
				reason = AppendReason(reason, embeds.LastErrorMsg);
				return false;
			}
            ProjInfoDoc embedsInfo = embeds.Info;
			embedsInfo.AsgnCode = asgnCode;
			
			//Check if find claim will success
			string projProfileCode = _xm8State.ProfileCode;
            AdmDoc embedsAdmDoc = embeds.Adm;
			string claim;
            // The claim source depends on the case. GaltavexTx uses the project code when it is in
            // the current name format, else the coverage claim. Rejected assignments use the
            // coverage claim, and everything else uses the client name.
            if (xfrCompanyType == CompanyTypeEnum.GaltavexTx)
                claim = ValidProjData.IsProjNameCurrentFormat(embedsInfo.ProjCode, _xm8State)
                    ? embedsInfo.ProjCode
                    : embedsAdmDoc.CoverageLossInfo.Claim;
            else if (isAsignmentReject)
        		claim = embedsAdmDoc.CoverageLossInfo.Claim;
            else
                claim = embeds.Contacts.Client.Name;

            string projCode;			
			bool findClaimFailed;
			if (!EstData.FindEstName(projProfileCode, claim, _xm8State, false, out projCode, out findClaimFailed))
			{
				reason = AppendReason(reason, string.Format("Could not find Project name {0}", embeds.Contacts.Client.Name));
				return false;
			}

			EstimateRecord est = null;
			string origProjectGUID;
			// If the profile already holds an estimate with this project GUID, the import gets a
			// new GUID. The orig XSS files are then copied from the old GUID. The cache must be
			// initialised before the copy and closed after it.
			if (_xm8State.Xm8Tables.Estimate.GetByProjectTask(projProfileCode, embedsInfo.ProjectGUID, out est))
			{
				origProjectGUID = embedsInfo.ProjectGUID;
				embedsInfo.ProjectGUID = Guid.NewGuid().ToString();

				//Since this is a duplicate assignment, we must copy over
				//the "orig" *.XSS files that belong to the duplicate assignment.
				//Tell the calling code to do this by way of these calls to XSS cache:
				embeds.InitXSSCache(false);
				embeds.CopyXSSFilesToThisEstData(embeds,
								   embedsInfo.ProfileCode,
								   origProjectGUID);
				embeds.CloseXSSCache();
			}

			// The resolved project name is written back into the smart object's properties, so
			// later steps such as PostRestoreEstimate see it too.
			pl.SetValue(PropertyID.ClaimNum, projCode, true);
			pl.SetValue(PropertyID.ProjectName, projCode, true);
			embedsInfo.ProjCode = projCode;
            embedsInfo.Collaborate = pl.HasValue(PropertyID.EstimateJobType, "COLLABORATE");
              
            // Not a quality review assignment - set up sub entities 
			if (!isQR)
			{
				embedsInfo.ProfileCode = projProfileCode;

				// Only use completed ASG file's ValuationID.  Don't reset it
				if (smartObj.Type == SmartObjectTypeEnum.CompletedAssignment)
				{
					embedsInfo.ProjType = ProjectType.WorkOrder;
					// An empty ValuationID is replaced with the current tick count as a string.
					if (embeds.XNetInfo.ValuationID.Length == 0)
					{
						DateTime now = DateTime.Now;
						embeds.XNetInfo.ValuationID = now.Ticks.ToString();
					}
				}
				// Completed assignments with no valuation type recorded default to Residential.
				if (smartObj.Type == SmartObjectTypeEnum.CompletedAssignment && embedsInfo.ValuationTypeRawString.Length == 0)
					embedsInfo.ValuationType = ValuationType.Residential;

				// When there is no mortgage, or the first one has no mortgagee, the coverage
				// mortgagee is copied into the first mortgage. A mortgage entry is created if the
				// list is empty.
				if (embeds.Client.Mortgages.Count == 0 || embeds.Client.Mortgages[0].Mortgagee.Length == 0)
				{
					string mortgageInfo = embedsAdmDoc.CoverageLossInfo.Mortgagee;
					if (mortgageInfo.Length > 0)
					{
						if (embeds.Client.Mortgages.Count == 0)
							embeds.Client.Mortgages.Add(new MortgageDoc());

						embeds.Client.Mortgages[0].Mortgagee = mortgageInfo;
					}
				}
				
                embeds.RemoveEmptyContactMethods();
				
                embedsInfo.AppType = ApplicationType.External;
				// Onsite answered flags are reset only for current-format imports whose status is
				// ClosedWork or LabelsPrinted.
				if (!fromOldAssignment)
				{
					if (embedsInfo.Status == ProjectStatus.ClosedWork || embedsInfo.Status == ProjectStatus.LabelsPrinted)
						embeds.ResetOnsiteAnsweredFlags();
				}
					
				embeds.ReattachBadExternalFiles();

				if ((embedsInfo.DateTimeDownload.IsEmpty && embedsInfo.DateTimeLastModified.IsEmpty) || fromOldAssignment)
				{//Assignments from research fall through here with blank DateTimeDownload and old assignmnents don't have dates at all
					embedsInfo.DateTimeDownload = new XWDateTime(true, Core.Sys.SaveFormat.PathAndProfileOnly);
					EDPL.EDPL.FillEstimateDefaults(projCode, embeds, _xm8State, ((embeds.Prm.PriceList.Length > 0) ? embeds.Prm.PriceList : null), true);
				}
				else if (embedsInfo.Status == ProjectStatus.LabelsPrinted || embedsInfo.DateTimeDownload.IsEmpty)// If we receive Print Request just set the DLD to now.  This will be an ESX sent though the Hub.
					embedsInfo.DateTimeDownload = new XWDateTime(true, Core.Sys.SaveFormat.PathAndProfileOnly);

                //Zip Code matching - PL test harness is missing several zip codes used in
                //regression ASGs. Decided to check for a newly downloaded price when the
                //work estimate is downloaded.
                XfrUtils.DoPLZipCodeMatching(embeds);

				// Check to see if property mailing address should be primary
				if (projProfileCode == "5M")
				{
					AddressDoc addrDoc;
					if (embeds.Client.Addresses.Get("Property", out addrDoc))
						addrDoc.Primary = true;
					else if (embeds.Client.Addresses.Get("Home", out addrDoc))
						addrDoc.Primary = true;
				}

				// Old-format imports, and any import without a status, start as LabelsPrinted and
				// unopened.
				if (embedsInfo.Status == ProjectStatus.NoStatus || fromOldAssignment)
				{
					embedsInfo.Status = ProjectStatus.LabelsPrinted;
					embedsInfo.Unopened = true;
				}
			}
			
			if (smartObj.Type == SmartObjectTypeEnum.AgencyReviewRequest || smartObj.Type == SmartObjectTypeEnum.Request || smartObj.Type == SmartObjectTypeEnum.New)
			{
				// Without the boosting handler, a non-GaltavexTx request or new assignment that
				// has no AG0 file needs an inventory sheet. Agency review requests keep their
				// status. With the handler, or for GaltavexTx, all three types become Received.
				if (_xm8State.IsAvailable(AvailableEnum.BoostingHandler) == false && xfrCompanyType != CompanyTypeEnum.GaltavexTx)
				{
					// An AG0 attachment marks an agency assignment; without one, Request and New
					// types need an inventory sheet.
					bool hasAgencyAssignment = (smartObj.Files["AG0"] != null);
					if (hasAgencyAssignment == false && (smartObj.Type == SmartObjectTypeEnum.Request || smartObj.Type == SmartObjectTypeEnum.New))
						embedsInfo.Status = ProjectStatus.NeedInventorySheet;
				}
				else
					embedsInfo.Status = ProjectStatus.Received;
			}
			else if (smartObj.Type == SmartObjectTypeEnum.CosNewDocg || (int)smartObj.Type == 136)
			{
				// The claim for a rejected assignment was taken from the coverage claim above, so
				// the client name can be cleared here.
				SmartObjectOperations soop = (SmartObjectOperations)Enum.Parse(typeof(SmartObjectOperations), pl.GetValue(PropertyID.XacJobType));
				if (soop == SmartObjectOperations.Assignment)
					embeds.Client.Name = String.Empty;
			}

			// An empty address becomes the sender. Otherwise the sender is put in front with the
			// delimiter, unless its domain is already listed. For example, "x@hubB" from sender
			// "y@hubA" becomes "y@hubA", the delimiter, then "x@hubB". For old-format imports this
			// only happens when the address already contains the sender text.
			string address = embedsInfo.XactnetAddr;
			if (address.Length == 0)
				address = smartObj.Sender;
			else if (!fromOldAssignment || address.Contains(smartObj.Sender))
				if (!DuplicateAddressFound(smartObj.Sender, address))
					address = smartObj.Sender + SmartObject.XactNetAddressDelimiter + address;
			
			embedsInfo.XactnetAddr = address;

			// Notes are replaced by the INF text with carriage returns stripped, so CRLF line ends
			// become LF.
			if (infoBytes != null)
			{ //Info was included in transmit so replace the notes field
				MemoryStream m = new MemoryStream(infoBytes);
				TextReader tr = new StreamReader(m, System.Text.Encoding.UTF8);
				embedsInfo.Notes = tr.ReadToEnd().Replace("\r", "");
				tr.Close();
			}

			if (!isQR)
			{
				if (projProfileCode == "8H")
					embedsAdmDoc.EditOnClaim = true;

				XfrUtils.SetCatastropheCodeUpperCase(embedsAdmDoc.CoverageLossInfo);

				if (_xm8State.IsAvailable(AvailableEnum.GARDERARequestOnlySelectableDamages))
					embedsAdmDoc.TOLSelectOnly = true;

                // This only applies when the product is not the remodeler build and there is no
                // Home address. After the second Get, homeAddr holds the Property address, whose
                // fields are copied into a new Home entry.
                if (false == BuildType.IsRemodeler(BuildType.Product) &&
                     false == embeds.Contacts.Client.Addresses.Get("Home", out AddressDoc homeAddr) &&
                     embeds.Contacts.Client.Addresses.Get("Property", out homeAddr))
                {
                    //Copy Property Address to Home Address
                    AddressDoc addr = new AddressDoc
                    {
                        Type = "Home",
                        Street = homeAddr.Street,
                        Street2 = homeAddr.Street2,
                        Street3 = homeAddr.Street3,
                        City = homeAddr.City,
                        State = homeAddr.State,
                        PostalUnformatted = homeAddr.PostalUnformatted,
                        Country = homeAddr.Country
                    };
                    embeds.Contacts.Client.Addresses.Add(addr);
                }

				//If we are a Galtavex company type and we are not a referral assignment... then create a Valuation estimate.
				if (Core.Interface.ITables.CoreStateBase.IsGaltavexCompanyType(_xm8State) && !embedsInfo.Referral ) 
				{                    
					CreateValuationAssignment(embeds, ref reason);
				}

			}
			else
			{
				// On the first QR import, OrigDoc is filled from a clone's DOM. The clone has the
				// ORGDOC attribute on PROJECT_INFO cleared and a copy of the external-files
				// element appended. Later QR imports keep the stored OrigDoc.
				embedsInfo.CanResetQR = true;
				if(embedsInfo.OrigDoc.Length == 0)
				{
					embedsInfo.AsgnCode = RS.QUALITY_REVIEW_ABBREV;
					EstData clone;
					if (!embeds.Clone(out clone, out reason))
						return false;
					clone.DoubleZip = false;
					Core.Sys.ScaledXML.Document newDom = clone.GetDOM();
					Core.Sys.ScaledXML.Element root = newDom.HeadElement;
					//clear the original document attribute and attach the external files
					XMLTag projectInfoTag = XMLTagStrings.GetTag("PROJECT_INFO");
					XMLTag orgDocTag = XMLTagStrings.GetTag("ORGDOC");
					Core.Sys.ScaledXML.Element projInfo = root.RecursiveFindElement(projectInfoTag, null);
					projInfo.SetAttributeValue(orgDocTag, "");

					Core.Sys.ScaledXML.Document orgDOM = embeds.GetDOMForExtFiles();
					if (orgDOM != null)
					{
						Core.Sys.ScaledXML.Element orgRoot = orgDOM.HeadElement;
						Core.Sys.ScaledXML.Element newRoot = newDom.CopyElementWithID(orgRoot, true);
						root.AppendChild(newRoot);
					}
					byte[] toBytes;
					newDom.Write(out toBytes, false, false);
					embedsInfo.OrigDoc = toBytes;
				}
			}

			//Record unopened for logging later :
			if (fromOldAssignment == false)
				embedsInfo.Unopened = true;
						
			// PR54075 pass smartObj.Recipients to find updation versioned user estimate assigned by Hub.
			if (SaveWorkEstimate(embeds, GetNewUserCode(smartObj, embedsInfo), ref reason))
			{
				//Send the field assignment to the outbox for single direct routes
				if (pl.GetValue(PropertyID.IsSingleDirectRoute) == "Yes")
					XfrUtils.CreateOutboxFieldAssignment(_xm8State, new EstimateDoc((EstimateDoc)embeds));
			}
			else
				return false;

			// The caller receives a clone rather than embeds itself. A clone failure returns false
			// even though the estimate is already saved.
			EstData returnEmbeds;
			if (!embeds.Clone(out returnEmbeds, out reason))
				return false;
			info = returnEmbeds;

			// Estimates flagged for auto-complete are queued as a pair of profile code and project
			// code.
			if (returnEmbeds.Info.AutoComplete)
				_toAutoComplete.Add(new string[] { projProfileCode, returnEmbeds.Info.ProjCode });
			return true;
		}

		private string GetNewUserCode(SmartObject smartObj, ProjInfoDoc projInfoDoc)
		{
			// The default owner is the current user only for non-GaltavexTx assignments. Otherwise
			// it is empty, unless a recipient is given.
			string userCode = (projInfoDoc.IsAsgn && (_xm8State.CompanyType != CompanyTypeEnum.GaltavexTx)) ? _xm8State.UserCode : "";
			// A recipient overrides the default with the text before its last '@'. A recipient
			// without '@' keeps the default.
			if (smartObj.Recipients.Count > 0)
			{
				string userAddr = smartObj.Recipients[0];
				int ix = userAddr.LastIndexOf('@');
				if (ix != -1) 
					userCode = userAddr.Substring(0, ix); 
			}
			return userCode;
		}

		#region Static Methods

		/// <exclude />
		[NotNull]
		private static XWDateTime GetDateFromBuffer([CanBeNull] string buffer)
		{
			int year, month, day;
			// The first eight characters are read as MMDDYYYY, so a non-null buffer must hold at
			// least eight characters or Substring throws. Null or non-numeric parts give a default
			// XWDateTime.
			if (buffer != null && Int32.TryParse(buffer.Substring(4, 4), out year) &&
				Int32.TryParse(buffer.Substring(0, 2), out month) && Int32.TryParse(buffer.Substring(2, 2), out day))
			{
				return new XWDateTime(year, month, day);
			}
			return new XWDateTime();
		}

		#endregion
	}
}
