using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Trail;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        #region Frequently used estimates
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyFreqUsedSession()
        {
            // NoInlining keeps each of these as a distinct stack frame, both for the synchronous
            // apply and for the async wrapper below.
            Master.ApplySession(FreqSession, Xm8Tables);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyFreqUsedSessionAsync(Action OnComplete)
        {
            Master.ApplySessionAsync(FreqSession, Xm8Tables, (result)=>
                {
                    // The completion runs whatever the result of the apply, and the result is not
                    // passed on.
                    OnComplete.RunAction();
                });
        }
        #endregion

        public void TestingSnapShot()
        {
            SnapShotDoc testingSnapShot = new SnapShotDoc();
            SketchDocument.TestingSnapShot(testingSnapShot);
            TestingSnapShots.Add(testingSnapShot);
        }

        public void SetSUVer()
        {
            // Setting the version stamp here must stay in step with the comparison in
            // IsFromNewerSU.
            Info.SUVersion = 11;
        }

        public bool IsFromNewerSU()
        {
            // Any version stamped above this build's value marks a document saved by a newer
            // release.
            return Info.SUVersion > 11;
        }
        #region Beg Advance and Collaboration

        /// <summary>
        /// Loads the sketch document when the estimate contains a SKETCHDOCUMENTS or
        /// SKETCHDOCUMENT element.
        /// </summary>
        public void LoadSketchDocumentIfExists()
        {
            if (
                ReadXMLElement(XMLTagStrings.GetTag("SKETCHDOCUMENTS")) != null
                ||
                ReadXMLElement(XMLTagStrings.GetTag("SKETCHDOCUMENT")) != null)
            {
                LoadSketchDocument();
            }
        }

        public void LoadSketchDocumentFromNunit(string assemblyFileName)
        {
            if (ReadXMLElement(XMLTagStrings.GetTag("SKETCHDOCUMENTS")) != null)
            {
                // The module lookup with an explicit assembly appears to prime the hook.
                // LoadSketchDocument then obtains the module again without the name.
                var sketchModule = Sketch.Interface.Hook.GetDocModule(assemblyFileName);
                LoadSketchDocument();
            }
        }

        public void LoadSketchDocument()
        {
            IDocModule sketchModule = Sketch.Interface.Hook.GetDocModule();
            if (sketchModule == null)
            {
                return;
            }


            // The sketch document is created once per estimate. Later calls only rerun the lookup
            // step when it has converted.
            if (_sketchDocument == null)
            {
                StateVariables sketchState = new StateVariables
                                                 {
                                                     ProfileCode = Xm8State.ProfileCode,
                                                     UserPrefs = (Dictionary<string, object>)Xm8State.SketchOptions
                                                 };
                // The host answers the sketch's state (IHost.StateVars) with the document's.
                SketchHost.SketchState = sketchState;
                _sketchDocument = sketchModule.CreateAppDocument(sketchState, SketchHost);
                if (_sketchDocument == null)
                {
                    return;
                }
                byte[] domBytes;
                GetDOM().Write(out domBytes, false, true);
                _sketchDocument.OpenDocument(domBytes);
                if (ReadXMLElement(XMLTagStrings.GetTag("SKETCHDOCUMENTS")) != null)
                {
                    // SketchLoaded is set only for the plural element. A document opened from the
                    // singular element leaves it unset.
                    SketchLoaded = true;
                }
            }
            if (_sketchDocument.HasConverted)
            {
                GenerateQuickLookup();
            }
        }

        public void LoadPrevLossSketchDocument(string claimNum)
        {
            IDocModule sketchModule = Sketch.Interface.Hook.GetDocModule();
            if (sketchModule == null)
            {
                return;
            }

            if (PrevLossSketchDocument != null)
            {
                // A matching claim number reuses the loaded document. Any other number discards it
                // and loads fresh.
                if (_curPrevLossClaimNum == claimNum) return;
                PrevLossSketchDocument = null;
            }
            var sketchState = new StateVariables
                                  {
                                      ProfileCode = Xm8State.ProfileCode,
                                      UserPrefs = (Dictionary<string, object>)Xm8State.SketchOptions
                                  };
            PrevLossSketchDocument =  sketchModule.CreateUnattachedAppDocument(sketchState);//Does not get attached to the estimate.
            if (PrevLossSketchDocument == null)
            {
                return;
            }
            byte[] domBytes;
            GetDOM().Write(out domBytes, false, true);
            PrevLossSketchDocument.OpenPrevLossDocument(domBytes, claimNum);
            _curPrevLossClaimNum = claimNum;
            if (PrevLossSketchDocument.HasConverted)
            {
                GenerateQuickLookup();
            }
        }

        public static IXm8Tables GetXm8Tables(string profileCode, [NotNullAttribute] IXm8State xm8State)
        {
            // ReSharper disable PossibleNullReferenceException
            if (xm8State == null) return null;
            return xm8State.GetXm8TablesForProfile(profileCode);
            // ReSharper restore PossibleNullReferenceException
        }

        public static IEstimate GetEstimateTable(string profileCode, [NotNullAttribute] IXm8State xm8State)
        {
            // ReSharper disable PossibleNullReferenceException
            return GetXm8Tables(profileCode, xm8State).Estimate;
            // ReSharper restore PossibleNullReferenceException
        }

        public bool CanBeUploaded()
        {
            ProjInfoDoc infoDoc = Info;
            // AB Communication can only be uploaded when completed or pended
            if (infoDoc.ProjType == ProjectType.AbCommunication && infoDoc.Status != ProjectStatus.Completed && infoDoc.Status != ProjectStatus.Pended)
            {
                return false;
            }
            // Upload is considered only for a registered user with an assigned estimate that
            // carries a transaction ID. Everything else falls through to false.
            if (Core.Busi.XactNet.XactNetUtils.IsRegistered(Xm8State) && Info.IsAsgn && (XNetInfo.TransactionID.Length != 0))
            {
                bool transposition = false;
                // A delimiter in the network address marks a transposed address, and transposed
                // projects are not uploadable.
                if (infoDoc.XactnetAddr.IndexOf(SmartObject.XactNetAddressDelimiter) != -1)
                {
                    transposition = true;
                }
                switch (infoDoc.Status)
                {
                    //estimates in these statuses cannot be uploaded.
                    
                    case ProjectStatus.Reassigned:
                    case ProjectStatus.AbCompleted:
                        break;
                    default:
                        //Unlocked projects that are not transposed can be uploaded.
                        if (!infoDoc.ProgressLock && !transposition)
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        #region API Related Methods

        /// <summary>
        /// Returns the Name if not blank; else the UserCode if not blank; else null.
        /// </summary>
        /// <returns>
        /// Returns the Name if not blank; else the UserCode if not blank; else
        /// null.
        /// </returns>
        public string GetDefTakenByForImage()
        {
            // The comment says blank falls back to null, but the code returns UserCode whenever
            // Name is empty. A null Name would throw.
            if (Xm8State.UserRecord.Name.Length > 0)
                return Xm8State.UserRecord.Name;
            else
                return Xm8State.UserCode;
        }

        /// <summary>
        /// Upload a document to the server. The document may contain any file type, not just
        /// Jalterel specific files.
        /// </summary>
        /// <param name="filename">
        /// The filename of the zip file, which includes the directory path.
        /// </param>
        /// <param name="docName">
        /// The intended name of the zip file, without directory prefix, and anything before or including
        /// the last backslash.
        /// </param>
        /// <param name="docTitle">
        /// The title (logical name) of the document.
        /// </param>
        /// <param name="ext">
        /// The zip file extension, including the leading period; usually .zip. If docName contains
        /// a proper extension, that extension is used to detect Word and Excel files.
        /// </param>
        /// <param name="attachToEstimate">
        /// If true, the zip file will be added to the Estimate document's attachments.
        /// </param>
        /// <param name="extFileID">
        /// The external file ID that will be applied to the attachment/Estimate.
        /// Should match the synonym/Estimate.
        /// </param>
        /// <param name="type">
        /// The type of document to associate with; e.g. "EST" for Estimate.
        /// </param>
        /// <param name="extFileIDDesignation">
        /// The designation that belongs with the external file ID;
        /// E.g. "Policy Enhance Reserve".
        /// </param>
        /// <param name="reason">
        /// If the upload fails, a reason will be returned here.
        /// </param>
        /// <returns>
        /// True if the function is successful; false if it is not.
        /// </returns>
        public bool UploadDocument(string filename, [NotNullAttribute]string docName, string docTitle, [NotNullAttribute]string ext,
            bool attachToEstimate, [NotNullAttribute]string extFileID, string type, string extFileIDDesignation, out string reason)
        {
            // Read the file into memory
            if (!File.Exists(filename))
            {
                reason = RS.PRINT_UI_CD_UPLOAD_FILE_NOT_FOUND;
                return false;
            }

        
            return UploadDocument(SysFile.ReadAllBytes(filename), docName, docTitle, ext,
                attachToEstimate, extFileID, type, extFileIDDesignation, out reason);
        }

        /// <summary>
        /// Upload a document to the server. The document may contain any file type, not just
        /// Jalterel specific files. A zip holding a single Jalterel file is unpacked first.
        /// </summary>
        /// <param name="doc">
        /// The file, represented as a byte array.
        /// </param>
        /// <param name="docName">
        /// The intended name of the file, without directory prefix, and anything before or including
        /// the last backslash.
        /// </param>
        /// <param name="docTitle">
        /// The title (logical name) of the document.
        /// </param>
        /// <param name="ext">
        /// The zip file extension, including the leading period; usually .zip. If docName contains
        /// a proper extension, that extension is used to detect Word and Excel files.
        /// </param>
        /// <param name="attachToEstimate">
        /// If true, the zip file will be added to the Estimate document's attachments.
        /// </param>
        /// <param name="extFileID">
        /// The external file ID that will be applied to the attachment/Estimate.
        /// Should match the synonym/Estimate.
        /// </param>
        /// <param name="type">
        /// The type of document to associate with; e.g. "EST" for Estimate.
        /// </param>
        /// <param name="extFileIDDesignation">
        /// The designation that belongs with the external file ID;
        /// E.g. "Policy Enhance Reserve".
        /// </param>
        /// <param name="reason">
        /// If the upload fails, a reason will be returned here.
        /// </param>
        /// <returns>
        /// True if the function is successful; false if it is not.
        /// </returns>
        public bool UploadDocument(byte[] doc, [NotNullAttribute]string docName, string docTitle, [NotNullAttribute]string ext,
            bool attachToEstimate, string extFileID, string type, string extFileIDDesignation, out string reason)
        {
            reason = "";
            ProjInfoDoc InfoV31 = Info;
            // An upload needs either a transaction ID or an assignment. Having just one of the two
            // is enough to get past this check.
            if ((XNetInfo.TransactionID.Length == 0) && (!InfoV31.IsAsgn))
            {
                reason = RS.PRINT_UI_CD_NO_ASSIGNMENT;
                return false;
            }

            string fileExt = SysFile.GetFileExtWithOutLeadingPeriod(docName);
            // The extension in docName takes precedence, and ext is used only when docName has
            // none.
            fileExt = (fileExt.Length > 0) ? fileExt : ext;
            bool isWordFile = SysFile.IsWordFileExt(fileExt);
            bool isExcelFile = SysFile.IsExcelFileExt(fileExt);

            // Only payloads that are neither Word nor Excel and that parse as a valid zip are
            // unpacked. Word and Excel files can themselves be zip containers, so they are passed
            // through whole.
            if (!isWordFile && !isExcelFile && XactZip.IsValidZip(doc))
            {
                // unpack as the file must be one of the Jalterel file types - not a true zip
                var zip1 = new XactZip();
                if (!zip1.Load(doc, out reason))
	            {
                    return false;
	            }
                var zipContents = zip1.CentralHeaderNames;
                // A zip with more than one entry is rejected outright. With exactly one entry,
                // that entry replaces the payload.
                if (zipContents.Count > 1)
                {
                    reason = "unexpected multiple zip files error";
                    return false;
                }
                // Indexing entry 0 assumes the zip has at least one entry. The count check above
                // only guards against more than one.
                doc = zip1.ReadFile(zipContents[0]);
            }

            // Build the temp file name and zip the document for the SmartObject
            // and for the estimate's attachments.
            string fileName = SysFile.MakeFileNameLegal(docName);
            // The "ixrerio_" prefix is added here and stripped again below when building the
            // destination name. The two steps must stay in step with each other.
            string tempFileName = Path.Combine(Paths.TempPath, "ixrerio_" + fileName.ToLower() + ext);
            
            var zip = new XactZip();
            zip.AddFile("CUSTOM.IXRERIO", doc);

            byte[] zipData;
            // The zip is serialized before it is attached and sent. The same zipData bytes feed
            // both the estimate attachment and the SmartObject file.
            zip.SaveToByteArray(false, out zipData);
            zip.Close(false);

            // Add it to the estimate's attachments if requested
            AttachmentDoc attachDoc;
            // An attachment is created only when no external file ID was supplied. When a caller
            // passes an ID, that ID is used as given and nothing is attached here.
            if (attachToEstimate && string.IsNullOrEmpty(extFileID))
            {
                if (Attachments.Add(zipData, tempFileName, type, docName, out attachDoc))
                {
                    extFileID = attachDoc.ExtFileID;
                    if (!string.IsNullOrEmpty(docTitle))
                    {
                        attachDoc.Title = docTitle;
                    }
                }
            }

            string cp = Xm8State.ProfileCode + "-" + Xm8Tables.ProfileName;

            // Set up all the fields for the SmartObject
            string recipient = InfoV31.XactnetAddr;

            // Adjust the recipient if the code's loss type has been applied.
            if (InfoV31.IsAsgn && !InfoV31.IsFieldAsgn || InfoV31.ProjType == ProjectType.AbCommunication)
            {
                int i = recipient.IndexOf(SmartObject.XactNetAddressDelimiter);
                if (i != -1)
                {
                    // Keeps everything up to and including the delimiter. For example, "ABC|XYZ"
                    // with a "|" delimiter becomes "ABC|".
                    recipient = recipient.Substring(0, i + 1);
                }
            }

            // An empty address falls back to the home network address, so a SmartObject is never
            // created without a recipient.
            if (recipient.Length == 0)
            {
                recipient = SmartObject.XactNetHome;
            }

            // Remove all the directory information from the temp filename
            int ind = tempFileName.LastIndexOf('\\');
            string destDocName = tempFileName.Substring(ind + 1, tempFileName.Length - ind - 1);
            destDocName = destDocName.Substring("ixrerio_".Length); // Chop off the ixrerio_ from the beginning

            SmartObjectTypeEnum docType = InfoV31.ProjType == ProjectType.AbCommunication ? SmartObjectTypeEnum.WebService : SmartObjectTypeEnum.FileSend;

            SmartObject smartObject = new SmartObject(docType, Xm8State);
            smartObject.Recipients.Add(recipient);
            smartObject.Files.Add(new AttachedFile(zipData, "CUS", "001", true));
            smartObject.SourceApplication = "Jalterel";

            smartObject.DestinationApplication = "XactCentral";
            PropertyList props = smartObject.Properties;
            props.SetValue(PropertyID.File, destDocName.ToUpper(), true);
            // The routing property is added only for this company type, on assigned non-field
            // projects that have a system ID, and never for the XCORESTX assignment code.
            if (Xm8State.CompanyType == CompanyTypeEnum.Renroro && InfoV31.IsAsgn && InfoV31.SystemID.Length != 0 && !InfoV31.IsFieldAsgn)
            {
                if (InfoV31.AsgnCode.CompareTo("XCORESTX") != 0)
                {
                    props.Add(new Property(PropertyID.Routing, "Recipient Change")); // Xactcentral switch
                }
            }
            props.SetValue(PropertyID.ProfileCode, cp, true);
            if (InfoV31.IsQRAsgn)
            {
                props.Add(new Property(PropertyID.Routing, "QR"));
            }
            props.SetValue(PropertyID.TransactionID, XNetInfo.TransactionID, false);
            props.SetValue(PropertyID.TransactionID2, XNetInfo.TransactionID2, false);
            if (InfoV31.ProjType == ProjectType.AbCommunication && (XNetInfo.ValuationID.Length != 0))
            {
                props.SetValue(PropertyID.ValuationID, XNetInfo.ValuationID, true);
                props.SetValue(PropertyID.PolicyNum, Adm.CoverageLossInfo.GetPolicyUnformatted(Xm8State.IsAvailable(AvailableEnum.InsertAssignedClaimInPolicyTag)), true);
            }
            string claimnumber = Adm.CoverageLossInfo.GetClaimUnformatted(Xm8State.IsAvailable(AvailableEnum.InsertAssignedClaimInPolicyTag));
            props.SetValue(PropertyID.ClaimNum, claimnumber, false);
            props.SetValue(PropertyID.FileNum, Adm.FileNumber, false);
            props.SetValue(PropertyID.BranchNum, Adm.BranchNumber, false);
            // Assumes a three-character prefix on the external file ID. For example, "EST123"
            // yields fn "123" and DocAppInfo "EST123,123.ATT123,<designation>,EST". IDs of three
            // characters or fewer send no DocAppInfo.
            if (attachToEstimate && extFileID != null && extFileID.Length > 3)
            {
                string fn = extFileID.Substring(3, extFileID.Length - 3);
                string tmp = fn;
                fn = tmp + ".ATT" + fn + "," + extFileIDDesignation + ",EST";
                props.SetValue(PropertyID.DocAppInfo, extFileID + "," + fn, true);
            }

            // Sumbit the SmartObject for processing.
            smartObject.Create(DirectoryType.WorkTransfer, Xm8Tables.Core);
            
            // Returns true once the SmartObject is created. The result of Create is not inspected
            // here.
            return true;
        }

        #endregion
        #endregion

        #region QuickCopy
        /// <summary>
        /// This is used when the current project needs to be copied
        /// Up to the server without changing the current project
        /// For example, copied to workorder, estimate. or to advance or collaborate.
        /// </summary>
        public void CreateQuickCopy(Action<string> onComplete)
        {
            
            // The copy gets a fresh GUID and cleared external links, so it is not confused with
            // the source project on the server.
            EstimateDoc newEstimateDoc = new EstimateDoc(this);
            EstData estDataCopy = new EstData(newEstimateDoc, Xm8State);

            // External links are reset before the code is assigned, so the copy carries no
            // identity from the original.
            estDataCopy.ResetExternalLinks();
            estDataCopy.Info.ProjectGUID = Guid.NewGuid().ToString();
            AddUniqueQuickCopyCodeAsync(estDataCopy.Info.ProjCode, Xm8State, estDataCopy, 1, onComplete);
        }

        public void AddUniqueQuickCopyCodeAsync([NotNullAttribute] string projName, [NotNullAttribute]IXm8State xm8State, EstData estDataCopy, int appendValue, Action<string> onComplete)
        {
            CompanyTypeEnum type = xm8State.CompanyType;
            // The name limit depends on company type: 13 characters for this company type, 20
            // otherwise. The unstripped name is kept for this company type, while others get
            // sanitized upper-case names.
            int maxFileNameLength = (type == CompanyTypeEnum.Renroro) ? 13 : 20;
            string baseProjName = type == CompanyTypeEnum.Renroro
                                      ? projName
                                      : StripInvalidXfrFilename(projName.Trim()).ToUpper();
             
            // This is the recursion limit. The appended suffix runs from 1 to 9999, and reaching
            // 10000 reports an empty string to onComplete.
            if (appendValue == 10000)
            {   //This part is to avoid infinite recursion - we should never get here.
                //Just to avoid an infinite loop
                onComplete("");
                return;
            }
            string appendValString = appendValue.ToString();
            string tmpStr = baseProjName + appendValString;
            // The base is cut so that base plus suffix fits the limit. For example, with a limit
            // of 20, a 20-character base and suffix "12" gives the first 18 characters followed by
            // "12". Once cut, the base stays truncated for this call only, because recursion
            // restarts from projName.
            if(tmpStr.Length > maxFileNameLength)
            {   //Too Long
                baseProjName = baseProjName.Substring(0, maxFileNameLength - appendValString.Length);
                tmpStr = baseProjName + appendValString;
            }
            estDataCopy.Info.ProjCode = tmpStr;
            // The XSS cache is rebuilt for the new code before files are copied, so the copied
            // files belong to the renamed project.
            estDataCopy.InitXSSCache(true);
            estDataCopy.CopyXSSFilesToThisEstDataAsync(estDataCopy, this, () =>
                {
#if false
                    EstimateQuickLookup quickLookup;
                    estDataCopy.Xm8Tables.Estimate.GetQuickLookupAsync(profile: estDataCopy.ProfileCode, projectCode: estDataCopy.Info.ProjCode, xm8State: estDataCopy.Xm8State,
                        onComplete: (tempQuickLookup) =>
                            {
                                // If no lookup row is stored yet, one is generated from the copy.
                                // Either way it takes the new code as its name.
                                quickLookup = (tempQuickLookup == null) ? estDataCopy.GenerateQuickLookup() : tempQuickLookup;
                                quickLookup.ProjName = estDataCopy.Info.ProjCode;

                                estDataCopy.Xm8Tables.Estimate.InsertQuickLookupAsync(quickLookup, (projStatus, reason2) =>
                                    {
                                        if (projStatus == ProcessAssignmentResult.EstimateAlreadyExists)
                                        {
                                            // For this company type, a reason beginning with '9'
                                            // means the name cannot be resolved by appending a
                                            // suffix. The user is asked for a new file number
                                            // instead.
                                            if ((type == CompanyTypeEnum.Renroro) && (reason2.Length != 0) && (reason2[0] == '9'))
                                            {     //You will have to rename the project
                                                onComplete.RunAction(RS.PROJ_UI_TAKE_NEW_FILENUM);
                                                return;
                                            }

                                            //Means that the estimate code was not unique. We need to append a 1 to the end.
                                            AddUniqueQuickCopyCodeAsync(projName, xm8State, estDataCopy, (appendValue + 1), onComplete);
                                        }
                                        else if (projStatus != ProcessAssignmentResult.ProjCreated)
                                        {
                                            onComplete.RunAction(reason2);
                                        }
                                        else
                                        {
                                            onComplete.RunAction("");
                                        }
                                    });
                            });
#else
                    // No part holds the quick-lookup store these calls name; the copy is registered in the
                    // estimate table, which tells an existing code apart from a failed add the same way.
                    if (xm8State.Xm8Tables.Estimate.Exists(xm8State.ProfileCode, estDataCopy.Info.ProjCode))
                        AddUniqueQuickCopyCodeAsync(projName, xm8State, estDataCopy, (appendValue + 1), onComplete);
                    else
                        onComplete.RunAction(xm8State.Xm8Tables.Estimate.Add(xm8State, estDataCopy) ? "" : RS.ADD_PROJECT_ERROR);
#endif
                });
        }

        #endregion
        public static void CopyInformationForNewValuation(EstData copyFrom, EstData copyTo,
            bool copyCompanyFromClaimRep)
        {
            if((copyFrom == null) || (copyTo == null))
            {
                return;
            }
            copyTo.Client = copyFrom.Client;
            copyTo.Contacts = copyFrom.Contacts;
            if (copyCompanyFromClaimRep)
            {
                // This assignment writes into the Contacts object shared with copyFrom. If
                // Contacts is a reference type, the source's agency changes too.
                copyTo.Contacts.Agency.QuickCode = copyFrom.Contacts.ClaimRep.Company.QuickCode;
            }

            AdmDoc f = copyFrom.Adm;
            AdmDoc t = copyTo.Adm;
            t.DateAssigned = f.DateAssigned;
            t.DateContacted = f.DateContacted;
            t.DateInspected = f.DateInspected;
            t.DateOfLoss = f.DateOfLoss;
            t.CoverageLossInfo.Policy = f.CoverageLossInfo.Policy;

            copyTo.Prm.PriceList = copyFrom.Prm.PriceList;
            copyTo.Prm.Jurisdiction = copyFrom.Prm.Jurisdiction;
            copyTo.Info.AssociatedEstimateCode = copyFrom.Info.AssociatedEstimateCode;
            copyTo.Info.ProfileCode = copyFrom.Info.ProfileCode;
        }
        //Valuation is true when we are looking for a name for a valuation.
        public static bool FindEstName(string profile, string projName, IXm8State xm8State, bool valuation, out string rtnName, out bool nameChanged)
        {
            // The lock serializes name reservation within this process, so two callers cannot
            // claim the same name between the Exists check and the AddItem call.
            lock (_renameLock)
            {
                nameChanged = false;
                var type = xm8State.CompanyType;

                var maxEstimateNameLength = (type == CompanyTypeEnum.Renroro) ? 13 : 20;

                var projNameStripped = type == CompanyTypeEnum.Renroro
                                    ? projName
                                    : StripInvalidXfrFilename(projName.Trim()).ToUpper();

                IEstimate tbl = xm8State.Xm8Tables.Estimate;
                var profileLists = xm8State.CoreTables.ProfileLists;
                int j;
                string num, tmpStr;
                if (!string.IsNullOrEmpty(projNameStripped))
                {
                    //Valuations must end with V, to make them automatically come up after the estimate.
                    if (valuation)
                    {
                        // The trailing V sorts valuations after their estimate. The truncation
                        // below keeps V as the last character.
                        projNameStripped += "V";
                    }
                    //Let us first try to see if this estimate name will work.
                    if (projNameStripped.Length >= maxEstimateNameLength)
                    {
                        // For a valuation, the name is cut to limit-1 and V is appended again. For
                        // example, a 20-character limit with "ABCDEFGHIJKLMNOPQRSTV" gives the
                        // first 19 characters followed by "V".
                        projNameStripped = projNameStripped.Substring(0, valuation
                                                                             ? maxEstimateNameLength - 1
                                                                             : maxEstimateNameLength);
                        if (valuation)
                        {
                            projNameStripped += "V";
                        }
                    }
                    // A name counts as free only if it is absent from the table and its
                    // reservation in the profile list succeeds. AddItem failing means another user
                    // already holds it.
                    if (!tbl.Exists(profile, projNameStripped) && profileLists.AddItem(profile, ProfileListType.ReservedEstimateName, projNameStripped, null))
                    {
                        rtnName = projNameStripped;
                        return true;
                    }
                    nameChanged = true;
                    // Note that a valuation name at this point still ends in V, so the suffix is
                    // appended after that V.
                    if (projNameStripped.Length >= maxEstimateNameLength)
                    {
                        projNameStripped = projNameStripped.Substring(0, valuation
                                                                             ? maxEstimateNameLength - 1
                                                                             : maxEstimateNameLength);
                    }
                    for (var i = 1; i < 10000; i++)
                    {
                        num = i.ToString();
                        tmpStr = projNameStripped + num;
                        if (valuation)
                        {
                            tmpStr += "V"; //MUST be at the end. Its position is guaranteed since we have checked our string.
                        }
                        // When base plus number overflows, the base is shortened and the same i is
                        // retried, because i-- offsets the loop increment. For example, with a
                        // limit of 20, a 20-character base and i=1 gives a 19-character base
                        // followed by "1".
                        if (tmpStr.Length > maxEstimateNameLength)
                        {
                            tmpStr = tmpStr.Substring(0, valuation
                                                             ? maxEstimateNameLength - num.Length - 1
                                                             : maxEstimateNameLength - num.Length);
                            projNameStripped = tmpStr;
                            i--;
                            continue;
                        }
                        if (!tbl.Exists(profile, tmpStr) && profileLists.AddItem(profile, ProfileListType.ReservedEstimateName, tmpStr, null))
                        {
                            rtnName = tmpStr;
                            return true;
                        }
                    }
                }
                //If we are here, the project name was not available. Use the time/date appended to the default project name (subject to uniqueness).
                nameChanged = true;
                // The fallback name is a timestamp. The online build steps back one second per
                // try, for up to 1000 tries.
                DateTime tmpDt = DateTime.Now;
                if (BuildType.Online != BuildOnlineEnum.NotOnline)
                {
                    for (j = 0; j < 1000; j++) //Just to avoid an infinite loop.
                    {
                        // The format is MMDDYY-HHMMSS. For example, 3 Jan 2024 at 09:05:07 gives
                        // "010324-090507".
                        tmpStr = string.Format("{0:D2}{1:D2}{2:D2}-{3:D2}{4:D2}{5:D2}", tmpDt.Month,
                                               tmpDt.Day, tmpDt.Year%100, tmpDt.Hour, tmpDt.Minute, tmpDt.Second);
                        // Existence is checked again after reserving, in case the estimate
                        // appeared between the first check and the reservation.
                        if (!tbl.Exists(profile, tmpStr) && profileLists.AddItem(profile, ProfileListType.ReservedEstimateName, tmpStr, null) && !tbl.Exists(profile, tmpStr))
                        {
                            rtnName = tmpStr;
                            return true;
                        }
                        tmpDt = tmpDt.AddSeconds(-1);
                    }
                }
                else
                {
                    // This timestamp has no dash, for example "010324090507", and the uniqueness
                    // test here checks only the table, not the profile list.
                    tmpStr = string.Format("{0:D2}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}",
                        tmpDt.Month, tmpDt.Day, tmpDt.Year % 100, tmpDt.Hour, tmpDt.Minute, tmpDt.Second);

                    IsUniqueDelegate uniqueDelegate = (newName) =>
                        tbl.Exists(profile, newName) == false;

                    rtnName = Uniquify.MakeUnique(tmpStr, MAX_UPGRADE_NOTE_DESC_LENGTH, uniqueDelegate);
                    
                    if (!string.IsNullOrEmpty(rtnName))
                    {
                        return true;
                    }
                }
                rtnName = string.Empty;
                // Reached when every candidate was taken. rtnName is empty in that case.
                return false; //Maxed out. This should never happen.
            }
        }

        public static string StripInvalidXfrFilename(string desc)
        {
            // This makes a name usable for transfer files. Separators, wildcards and dots become
            // '_', and angle brackets become parentheses. For example, "a b.c" becomes "a_b_c".
            return
                desc.Replace(' ', '_').Replace(',', '_').Replace('/', '_').Replace('\\', '_').Replace(':', '_').Replace(
                    '|', '_').Replace('*', '_').Replace('?', '_').Replace('<', '(').Replace('>', ')').Replace('.', '_').
                    Replace('"', '_');
        }
        
        /// <summary>
        /// A simple and inexpensive way to get all estimates in a profile.
        /// </summary>
        /// <param name="profilesAllowed">
        /// A list of profiles to obtain estimates from;
        /// if null is provided, the function searches all profiles.
        /// </param>
        /// <param name="onComplete">
        /// A list of EstimateSelectionItems representing the estimates;
        /// will be null if there is a failure
        /// </param>
        public static void GetEstimatesAsync([NotNullAttribute]IXm8State xm8State, [CanBeNullAttribute]string[] profilesAllowed,[NotNullAttribute]Action<List<EstimateSelectionItem>> onComplete)
        {
            IEstimate estimate = xm8State.Xm8Tables.Estimate;
            // The table's current filter is saved before the temporary filter is swapped in, and
            // restored in the callback. Another query issued on this table before the callback
            // completes would see the temporary filter.
            bool oldFilter = estimate.Filter;
            ProjFilterDoc oldDoc = estimate.FilterDoc;
            ProjFilterDoc newDoc = new ProjFilterDoc
            {
                UseFilter = true,
                FilterOff = false,
                AllProfiles = true,
                StatusCompleted = true,
                StatusInProgress = true,
                StatusNew = true,
                StatusPended = true,
                StatusUploaded = true,
                StatusReassigned = true,
                Valuations = false,
                WorkOrders = false,
                XactInfos = false
            };
            if (profilesAllowed != null)
            {
                newDoc.AllProfiles = false;
                newDoc.SetProfiles(profilesAllowed);
            }
            estimate.FilterDoc = newDoc;
            estimate.Filter = true;
            estimate.GetFilterSelectionItemsAsync((items) =>
            {
                if (items != null)
                {
                    ProfileMethods profileMethods = xm8State.CoreTables.ProfileMethods;
                    foreach (var item in items)
                    {
                        // The item's profile code is replaced in place by its translated display
                        // name.
                        item.Profile = Language.GetTranslatedProfileName(profileMethods.GetProfileName(item.Profile));
                    }
                }
                estimate.FilterDoc = oldDoc;
                estimate.Filter = oldFilter;
                // A null result from the table is passed on as null. Otherwise a copied list is
                // passed.
                onComplete.RunAction((items == null) ? null : items.ToList());
            });
        }

        ///<summary>
        /// Determines if CDM is available in the current country
        ///</summary>
        ///<param name="currentCountry">Allows for testing purposes</param>
        public static bool IsCDMAvailable(CountryType currentCountry)
        {
            // Russia defers to the culture-based check. Note that this re-enters the overload,
            // which maps the current culture back to a country.
            if (currentCountry == CountryType.Russia)
            {
                return IsCDMAvailable();
            }
            if (currentCountry == CountryType.Japan)
            {
                return true;
            }
            return false;
        }

        ///<summary>
        /// Determines if CDM is available in the current country
        ///</summary>
        public static bool IsCDMAvailable()
        {
            if (string.IsNullOrEmpty(Cultures.Current))
            {
            	return false;
            }
            return IsCDMAvailable(CountryCode.GetFromCode2(CulturePostfix(Cultures.Current)));
        }

        private static string CulturePostfix(string cultureCode)
        {
            // Takes the two characters after the first dash. For example, "en-US" gives "US". A
            // culture with fewer than two characters after the dash makes Substring throw.
            if (cultureCode.Contains("-"))
            {
                int startPos = cultureCode.IndexOf("-") + 1;
                string postfix = cultureCode.Substring(startPos, 2);
                return postfix;
            }
            return string.Empty;
        }

        /// <summary>
        /// Set to true once the user has acknowledged that there is no pricelist
        /// for an estimate.
        /// </summary>
        public bool UserConfirmedEmptyPL { get; set; }

        /// <summary>
        /// Set to true once the user has acknowledged that there is no jurisdiction
        /// for an estimate.
        /// </summary>
        public bool UserConfirmedEmptyJuris { get; set; }

        /// <summary>
        /// This is a value used for when a system reset occurs
        /// All other code use to determine that point by reading the systemid, or carrier name...
        /// </summary>
        public bool NewProject { get; set; }

        /// <summary>
        /// This is a simple set/get for when the estimate is changed.
        /// WhenLastChanged is used for such things as knowing when the estimate
        /// must be accumulated again. 
        /// Note: It would appear that ChangedThruAB should be used
        /// the majority of the time instead of Changed, since it prohibits some things from changing the
        /// changed value.
        /// </summary>
        public bool Changed
        {
            get { return _changed; }
            set
            {
                _changed = value;
                if (value)
                {
                    WhenLastChanged = DateTime.Now;
                    ChangedSinceLastTimedBackup = true;
                }
                // Observers are notified on every set, including false and unchanged values.
                OnChangedPropertyModified.RunAction(value);
            }
        }

        /// <summary>
        /// When is the last time that anything was changed?
        /// This value is updated whenever Chagned = true
        /// </summary>
        public DateTime WhenLastChanged { get; private set; }


        /// <summary>
        ///  When was Accumulate (Ignoring AllExceptComponentQuantity) called last?
        /// </summary>
        private DateTime WhenLastAccumulated_IgnoreAllExceptCompQty { get; set; }

        /// <summary>
        ///  When was Accumulate (Ignoring All) called last?
        /// </summary>
        private DateTime WhenLastAccumulated_IgnoreAll { get; set; }

        /// <summary>
        /// When was Accumulate (Ignoring None) called last?
        /// </summary>
        private DateTime WhenLastAccumulated_IgnoreNone { get; set; }

        /// <summary>
        /// When was Accumulate (Ignoring CategoryTAM)
        /// </summary>
        private DateTime WhenLastAccumulated_IgnoreCatTAM { get; set; }
        /// <summary>
        /// when was Accumulate (ignore MaterialInstallLaborCatPhaseCatTAM)
        /// </summary>
        private DateTime WhenLastAccumulated_IgnoreMILCatPhaseCatTAM { get; set; }

        /// <summary>
        /// when was Accumulate (ignore WhenLastAccumulated_IgnorePhaseSumCatTAM)
        /// </summary>
        private DateTime WhenLastAccumulated_IgnorePhaseSumCatTAM { get; set; }

        /// <summary>
        /// When was the grand total last calculated?
        /// </summary>
        private DateTime WhenGrandTotalLastCalculated { get; set; }


        /// <summary>
        /// Has Accumulate (IgnoreAllExceptCompQty) been called since the estimate was last changed?
        /// </summary>
        public bool UpdateWhenLastAccumulated_IgnoreAllExceptCompQty
        {
            // The stale test is a strict greater-than. A Reset call copies WhenLastChanged
            // exactly, so equal times count as up to date until the next change.
            get { return WhenLastChanged > WhenLastAccumulated_IgnoreAllExceptCompQty; }
        }

        /// <summary>
        /// Has Accumulate (IgnoreAll) been called since the estimate was last changed?
        /// </summary>
        public bool UpdateWhenLastAccumulated_IgnoreAll
        {
            get { return WhenLastChanged > WhenLastAccumulated_IgnoreAll; }
        }

        /// <summary>
        /// Has Accumulate (IgnoreNone) been called since the estimate was last changed?
        /// </summary>
        public bool UpdateWhenLastAccumulated_IgnoreNone
        {
            get { return WhenLastChanged > WhenLastAccumulated_IgnoreNone; }
        }

        /// <summary>
        /// Has Accumulate (IgnoreCatTAM) been called since the estimate was changed?
        /// </summary>
        public bool UpdateWhenLastAccumulated_IgnoreCatTAM
        {
            get { return WhenLastChanged > WhenLastAccumulated_IgnoreCatTAM; }
        }

        /// <summary>
        /// Has Accumulate (IgnoreMaterialInstallLaborCatPhaseCatTAM) been called since the estimate was changed?
        /// </summary>
        public bool UpdateWhenLastAccumulated_IgnoreMILCatPhaseCatTAM
        {
            get { return WhenLastChanged > WhenLastAccumulated_IgnoreMILCatPhaseCatTAM; }
        }
        /// <summary>
        /// Has Accumulate (IgnorePhaseSumCatTAM) been called since the estimate was last changed?
        /// </summary>
        public bool UpdateWhenLastAccumulated_IgnorePhaseSumCatTAM
        {
            get { return WhenLastChanged > WhenLastAccumulated_IgnorePhaseSumCatTAM; }
        }
        
        /// <summary>
        /// Has the grand total been calculated since the last time the estimate was changed?
        /// </summary>
        public bool UpdateGrandTotal
        {
            get { return WhenLastChanged > WhenGrandTotalLastCalculated;}            
        }

        /// <summary>
        /// Resets the comparison variable against when last accumulated.
        /// </summary>
        public void ResetWhenLastAccumulated_IgnoreAllExceptCompQty()
        {
            WhenLastAccumulated_IgnoreAllExceptCompQty = WhenLastChanged;
        }

        /// <summary>
        /// Resets the comparison variable against when last accumulated.
        /// </summary>
        public void ResetWhenLastAccumulated_IgnoreAll()
        {
            WhenLastAccumulated_IgnoreAll = WhenLastChanged;
        }

        /// <summary>
        /// Resets the comparison variable against when last acculated.
        /// </summary>
        public void ResetWhenLastAccumulated_IgnoreNone()
        {
            WhenLastAccumulated_IgnoreNone = WhenLastChanged;
        }

        /// <summary>
        /// Resets the comparison variable against when last acculated
        /// </summary>
        public void ResetWhenLastAccumulated_IgnoreCatTAM()
        {
            WhenLastAccumulated_IgnoreCatTAM = WhenLastChanged;
        }
        /// <summary>
        /// Resets the comparison variable against when last acculated
        /// </summary>
        public void ResetWhenLastAccumulated_IgnoreMILCatPhaseCatTAM()
        {
            WhenLastAccumulated_IgnoreMILCatPhaseCatTAM = WhenLastChanged;
        }
        /// <summary>
        /// Resets the comparison variable against when last acculated
        /// </summary>
        public void ResetWhenLastAccumulated_IgnorePhaseSumCatTAM()
        {
            WhenLastAccumulated_IgnorePhaseSumCatTAM = WhenLastChanged;
        }

        /// <summary>
        /// Resets when the grand total was last calculated.
        /// </summary>
        public void ResetWhenGrandTotalLastCalculated(bool useMinDate = false)
        {
            // Using MinValue forces UpdateGrandTotal to report stale as long as any change time is
            // set, so the next check recalculates.
            WhenGrandTotalLastCalculated = useMinDate ? DateTime.MinValue : WhenLastChanged;
        }

        /// <summary>
        /// Something changed, but may not always want to allow it to set the changed flag.
        /// </summary>
        public bool ChangedThruAB
        {
            set
            {
                // Completed and uploaded estimates ignore these changes, so they are not marked
                // dirty by AB-driven updates.
                if (Info.Status == ProjectStatus.Completed || Info.Status == ProjectStatus.Uploaded)
                {
                    return;
                }
                Changed = value;
            }
        }

        /// <summary>
        ///  This is a simple set/get for the referral codes.
        /// </summary>
        public List<string> Referrals { get; set; }

        
        /// <summary>
        /// Set whenever the estimate changes; cleared when a timed backup is made.
        /// </summary>
        public bool ChangedSinceLastTimedBackup { get; private set; }

       
        /// <summary>
        /// This is called when we make a backup, we need to set the changed flag back to false to determine when to make the next backup.
        /// </summary>
        public void ClearTimedBackupChanged()
        {
            ChangedSinceLastTimedBackup = false;
        }
        /// <summary>
        /// Is the estimate assigned to another estimator and open collaborate set to true
        /// </summary>
        /// <returns></returns>
        public bool IsCollaborateInProgress()
        {
            ProjectStatus status = Info.Status;
            ProjInfoDoc infoDoc = Info;
            if ((status == ProjectStatus.InProgress || status == ProjectStatus.Collaboration || status == ProjectStatus.ReopenCol) && infoDoc.IsAsgn && infoDoc.Collaborate)
            {
                return true;
            }
            return false;
        }

        public bool IsEstimateComplete()
        {
            ProjectStatus status = Info.Status;
            return
                status == ProjectStatus.Completed ||
                status == ProjectStatus.Uploaded ||
                status == ProjectStatus.Reassigned ||
                status == ProjectStatus.Pended ||
                status == ProjectStatus.AbAuthorized ||
                status == ProjectStatus.AbCompleted ||
                status == ProjectStatus.AbUploaded;
        }

        public static void SelectEstDataAsync(IXm8State xm8State, string profileCode, string estimateName, Action<bool, EstData, string> onComplete) // 0: result1, 1: newEstData, 2: reason1
        {
            // The state is copied before the profile is changed, so the caller's active profile is
            // left untouched.
            xm8State.ChangeProfileAsCopyAsync(profileCode, (stateCopy, reason)=>
                {
                    if(!string.IsNullOrEmpty(reason))
                    {
                        onComplete.RunAction(false, null, reason);
                        return;
                    }
                    IXm8State xm8StateCopy = stateCopy as IXm8State;
                    EstData newEstData = new EstData(xm8StateCopy);
                    IEstimate estimatesTable = xm8State.Xm8Tables.Estimate;
                    estimatesTable.SelectDocAsync(estimateName, newEstData, profileCode, true, (result, doc, reason2) =>
                        {
                            if (!result)
                            {
                                onComplete.RunAction(false, null, reason2);
                                return;
                            }
                            // A fresh EstData is built around the profile-copied state, and the
                            // selected doc is reference-cloned into it. The temporary instance
                            // used for selection is discarded.
                            newEstData = new EstData(newEstData.Xm8State);
                            result = newEstData.CloneReferenceFrom(doc);
                            if(!result)
                            {
                                onComplete.RunAction(false, null, newEstData.LastErrorMsg);
                                return;
                            }
                            // No profile switch is needed when the estimate has no profile or
                            // already matches the state. Otherwise the copied state is switched,
                            // and success depends on an empty reason.
                            if (newEstData.Info.ProfileCode == newEstData.Xm8State.ProfileCode || string.IsNullOrEmpty(newEstData.Info.ProfileCode))
                            {
                                onComplete.RunAction(true, newEstData, null);
                                return;
                            }
                            xm8StateCopy.ChangeProfileAsync(newEstData.Info.ProfileCode, reason3 =>
                                {
                                    onComplete.RunAction(string.IsNullOrEmpty(reason3), newEstData, reason3);
                                    return;
                                });
                        });
                });
        }
    }
}
