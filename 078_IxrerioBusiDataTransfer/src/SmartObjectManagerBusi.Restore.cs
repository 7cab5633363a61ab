using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using EstimateRecord = Ixrerio.Interface.ITables.EstimateRecord;

namespace Ixrerio.Busi.DataTransfer {
  public partial class SmartObjectManagerBusi {
    #region Import methods for XcDownloadBusi

    private bool ImportOldAssignment (
      [NotNull] byte[] fileBytes, 
      [NotNull] SmartObject smartObj, 
      [NotNull] string asgnCode,
      object info,
      [CanBeNull] ref string reason) {
      // Verify file is not empty
      MemoryStream ms = new MemoryStream (fileBytes);
      StreamReader sr = new StreamReader (ms, System.Text.Encoding.UTF8);
      // Reads at most 1775 characters; Pop slices the record left to right, so every field below
      // depends on the exact widths and order of the Pop calls before it. Any chars past cnt stay
      // '\0' in the buffer.
      char [] buf = new char [1775];
      int cnt = sr.Read (buf, 0, 1775);
      sr.Close ();
      // Only a file with no characters at all is rejected; a short file just yields empty fields
      // from the later Pops.
      if (cnt == 0) {
        reason = AppendReason (reason, "File is empty");
        return false;
      }
      string profCode = smartObj.GetProfile (_xm8State.ProfileCode);
      string nextName;
      bool skip;
      // Passing an empty base name asks for a fresh estimate name; nextName is not used further
      // here.
      bool success = EstData.FindEstName (profCode, string.Empty, _xm8State, false, out nextName, out skip);
      if (!success) {
        reason = AppendReason (reason, "Could not generate Estimate name");
        return false;
      }

      // Instance an Ixrerio's estimate document
      var doc = new EstimateDoc ();
      doc.SetConvertTag ("V8DateTimeRelated", false);
      ProjInfoDoc info_doc = doc.Info;
      PrmDoc prm_doc = doc.Prm;
      AdmDoc adm_doc = doc.Adm;
      ContactsDoc cont_doc = doc.Contacts;

      // Status, Download Time
      info_doc.Status = ProjectStatus.Received;
      info_doc.AsgnCode = asgnCode;
      info_doc.DateTimeDownload = new XWDateTime (true, SaveFormat.Utc);
      info_doc.LinImageChangedFlag = false;
      string xAddr = info_doc.XactnetAddr;
      // The sender goes first, then any address already on the doc, joined by
      // XactNetAddressDelimiter. A new EstimateDoc normally has none, so the result is just the
      // sender.
      xAddr = (string.IsNullOrEmpty(xAddr))? smartObj.Sender : 
        string.Concat(smartObj.Sender, SmartObject.XactNetAddressDelimiter,xAddr);
      info_doc.XactnetAddr = xAddr ?? string.Empty;
      // Skip leading fields
      string recString = new string (buf);
      // The first 14 characters (4+4+4+2) are skipped before the stamp field begins.
      Pop (ref recString, 4); // skip 4 characters
      Pop (ref recString, 4); // skip another 4 characters
      Pop (ref recString, 4); // skip another 4 characters
      Pop (ref recString, 2); // skip another 2 characters

      // Stamp
      // Last used Folder was used to force-override this information in the Data Transfer Process: 
      // The folder is where the Old Assignment was exported from
      string primaryProfile = smartObj.Properties.GetValue (PropertyID.LastUsedFolder);
      // A non-empty 16-char stamp means the 12-char price list follows and also sets
      // CheckPointPriceList. Either way, LastUsedFolder, when set, overrides the price list read
      // from the file.
      string stamp = Pop (ref recString, 16);
      if (stamp.Length > 0) {
        info_doc.Stamp = stamp;
        stamp = Pop (ref recString, 12);
        prm_doc.CheckPointPriceList = primaryProfile.Length > 0 ? primaryProfile : stamp;
        prm_doc.PriceList = primaryProfile.Length > 0 ? primaryProfile : stamp;
      } else {
        stamp = Pop (ref recString, 12);
        prm_doc.PriceList = primaryProfile.Length > 0 ? primaryProfile : stamp;
      }

      // Note: skip validation of price list because it may still be undisclosed

      //Date of claim + Claim #
      string s1 = Pop (ref recString, 8);
      adm_doc.DateReceived = GetDateFromBuffer (s1);
      string s2 = Pop (ref recString, 20);
      // Decided before the TOL field is read; a claim number is what makes the "no TOL" default
      // kick in below.
      bool isNotEmpty = !string.IsNullOrWhiteSpace (s2); 
      adm_doc.CoverageLossInfo.SetClaimUnformatted (
        _xm8State.IsAvailable (AvailableEnum.XA_to_XMP), 
        s2);

      // Skip 10 characters
      Pop (ref recString, 10); // Defendant
      // Adjuster Quick Code
      string adjQuickCode = Pop (ref recString, 8);
      cont_doc.ClaimRep.QuickCode = adjQuickCode;
      // Policy #
      string policyNum = Pop (ref recString, 12);
      adm_doc.CoverageLossInfo.SetPolicyUnformatted (
        _xm8State.IsAvailable (AvailableEnum.XA_to_XMP), 
        policyNum);

      //Date of Loss
      string dateOfLoss = Pop (ref recString, 8);
      adm_doc.DateOfLoss = GetDateFromBuffer (dateOfLoss);
      // TOL
      string tol = Pop (ref recString, 10);
      TOLDoc tolDoc = adm_doc.CoverageLossInfo.TOL;
      tolDoc.Code = tol;

      // A blank TOL only gets the placeholder code when a claim number exists; otherwise the blank
      // code read from the file stays.
      if (tol.Trim().Length == 0 && isNotEmpty) {
        tolDoc.Code = RS.DATATRANSFER_NO_TOL; // Note that code can't be empty!
        tolDoc.Desc = RS.DATATRANSFER_NO_TOL_SPECIFIED;
      }
      // Deductible
      string deduct = Pop (ref recString, 8);
      double dval;
      // A deductible that fails to parse leaves the document default in place without failing the
      // import.
      if (deduct.Length != 0) {
        if (SysConvert.StringToDouble (deduct, out dval)) {
          adm_doc.Deductible = dval;
        }
      }

      // Insured Name
      ClientDoc cltDoc = doc.Client;
      string ins1 = Pop (ref recString, 30);
      cltDoc.Name = ins1;

      // Customer Home Info: Address, Phone
      AddressDoc homeAddr = new AddressDoc {
          Type = "Home"
      };
      ins1 = Pop (ref recString, 30);
      homeAddr.Street = ins1;
      ins1 = Pop (ref recString, 22);
      homeAddr.City = ins1;
      ins1 = Pop (ref recString, 2);
      homeAddr.State = ins1;
      homeAddr.Country = State.GuessCountryFromStateAbbrev (CountryProductType.LordeVex, CountryType.USA, ins1);
      ins1 = Pop (ref recString, 10);
      homeAddr.PostalUnformatted = ins1;
      cltDoc.Addresses.Add (homeAddr);
      {
        var home = new PhoneDoc {Type = "Home"};
        ins1 = Pop(ref recString, 10);
        home.PhoneUnformatted = ins1;
        cltDoc.ContactMethods.AddPhone (home);
      }
      // Customer Work Info: Property Phone (and extension), Loss Location
      {
        var work = new PhoneDoc {Type = "Business"};
        // 14 chars hold a 10-digit phone and a 4-char extension; e.g. "5551234567  12" gives phone
        // "5551234567" and extension "  12" (or whatever Pop leaves of it).
        ins1 = Pop(ref recString, 14);  // 10 for phone + 4 extension
        {
          if (ins1.Length != 0) {
            // Substring(0, 10) assumes a non-empty field is at least 10 characters long.
            string phone = ins1.Substring (0, 10);
            work.PhoneUnformatted = phone;
            string extension = ins1.Substring (10, ins1.Length - 10);
            if (extension.Length > 0) {
              work.Extension = extension;
            }
          }
          // The business phone is added even when the field was empty, so there is always a work
          // phone entry.
          cltDoc.ContactMethods.AddPhone (work);
          var work_addr = new AddressDoc {
              Primary = true,
              Type = "Property"
          };
          ins1 = Pop (ref recString, 30);
          work_addr.Street = ins1;
          ins1 = Pop (ref recString, 22);
          work_addr.City = ins1;
          ins1 = Pop (ref recString, 2);
          work_addr.State = ins1;
          work_addr.Country = State.GuessCountryFromStateAbbrev (CountryProductType.LordeVex, CountryType.USA, ins1);
          ins1 = Pop (ref recString, 10);
          work_addr.PostalUnformatted = ins1;
          cltDoc.Addresses.Add (work_addr);

          // Notes
          string notes = string.Empty;
          // Four note lines of 66 chars each; empty lines are dropped, and a newline follows each
          // kept line except the fourth.
          int nnotes = 4;
          for (int i = 0; i < nnotes; ++i) {
            ins1 = Pop (ref recString, 66);
            if (ins1.Length > 0) {
              notes += ins1;
              if (i < nnotes - 1) {
                notes += "\n";
              }
            }
          }
          info_doc.Notes = notes ?? string.Empty;

          // Estimator Quick Code
          string est_qc = Pop (ref recString, 8);
          cont_doc.Estimator.QuickCode = est_qc;

          // Contractor Quick Code
          string contr_qc = Pop (ref recString, 10);
          cont_doc.Contractor.QuickCode = contr_qc;
          // One more record for the expanded format
          // Either there is a '\n' here or an entry for 2nd policy holder follows!
          int nlinef = recString.IndexOf ('\n');
          int holders_count = 1;
          // Each holder present takes 20+12+10+8 = 50 chars. A missing second holder skips 30+50 =
          // 80, and a missing third skips 30.
          if (nlinef != 0) {
            // Second policy holder
            ins1 = Pop (ref recString, 20);
            if (ins1.Length > 0) { // Its there
              Pop (ref recString, 12);
              Pop (ref recString, 10);
              Pop (ref recString, 8);
              ++holders_count;
              // Third policy holder
              ins1 = Pop (ref recString, 20);
              if (ins1.Length > 0) { // Its there
                Pop (ref recString, 12);
                Pop (ref recString, 10);
                Pop (ref recString, 8);
                ++holders_count;
              } else {
                Pop (ref recString, 30);
              }
            } else {
              Pop (ref recString, 30);
              Pop (ref recString, 50);
            }

            // Catastrophe
            ins1 = Pop (ref recString, 2);
            adm_doc.CoverageLossInfo.Catastrophe = ins1;
            // Skip the remaining names, if there are any in a buffer - we have always taken
            // Policy holder from the Insured Customer section 
            if (holders_count < 3) {
              // Skips 2 chars for each missing holder slot up to three; e.g. a single holder skips
              // 4.
              Pop (ref recString, 2 * (3 - holders_count));
            }
            // Lender#, lender name
            ins1 = Pop (ref recString, 15);
            MortgagesDoc mds = cltDoc.Mortgages;
            if (ins1.Length > 0) {
              // The loan number and the mortgagee both write into the first mortgage, which is
              // created the first time either one is present.
              if (mds.Count == 0) { // Empty list - get a new document
                mds.Add (new MortgageDoc());
              }

              mds[0].LoanNumber = ins1;
            }
            ins1 = Pop (ref recString, 40);
            if (ins1.Length > 0) {
              if (mds.Count == 0) { // Empty list - get a new document
                mds.Add (new MortgageDoc());
              }
              mds[0].Mortgagee = ins1;
            }
          } else {
            // Takes everything up to and including the newline, then drops all but the last 2
            // characters.
            Pop (ref recString, nlinef+1);
            // and last string in the buffer gives some indication about expanded format: e.g. the length
            if (recString.Length > 2) {
              Pop (ref recString, recString.Length - 2);
            }
          }
          byte [] xmlBuf;
          doc.Save (out xmlBuf, false);
          // The parsed old record is saved as XML and sent through the normal assignment import,
          // so it gets the same handling as a new-format assignment.
          return ImportAssignment (xmlBuf, smartObj, asgnCode, false, null, ref info, true, ref reason);
        }
      }
    }

    #endregion

    #region Restore methods for SmartObjRequest

    /// <summary>
    /// Calls the restore methodes: RestoreFile
    /// </summary>
    /// <param name="smartObj"></param>
    /// <param name="reason"></param>
    /// <returns></returns>
    private bool DoRestore (
      [NotNull] SmartObject smartObj,
      [CanBeNull] ref string reason) {
      
      // set default just in case anything goes wrong
      SetConflictResolution (smartObj);

      // so we'll find out if this is a collaborative assignment
      SmartObjectTypeEnum smartObjType = smartObj.Type;
      string dbType = ArchiveCodes.SmartObjectTypeToArchiveCode (smartObjType);
      PropertyList props = smartObj.Properties;

      // These response flags are read once for the whole object and shared by every archive file
      // restored in the loop.
      bool isCollaborate = 
        props.HasValue (PropertyID.SmartObjectResponse, "COLLABORATE");
      bool isReturnToSender = 
        props.HasValue (PropertyID.SmartObjectResponse, "Return To Sender");
      // A return-to-sender response cancels the read-only copy, even when "RO COPY" is present.
      bool isReadOnly = props.HasValue (PropertyID.SmartObjectResponse, "RO COPY") &&
                        !isReturnToSender;

      bool success = false;
      int index = 0;

      foreach (AttachedFile file in smartObj.Files) {
        if (file.Format == "ARC" || 
          file.Format == "ZIP") {
          // Version 1 marks a trusted archive format. ZIP files always count; ARC files count only
          // for an estimate archive whose version is 2002 or later.
          int version = 0;
          // only ZIP files should be trusted when it comes to version checking
          if (file.Format == "ZIP") {
            version = 1;
          } else if (smartObjType == SmartObjectTypeEnum.EstimateArchive) {
            // should be only one version at this point,
            // but we're using a for loop just in case.
            string[] versions = smartObj.GetVersions();
            foreach (string v in versions) {
              int parsed;
              // Versions that fail to parse become 0 and do not raise the version.
              int.TryParse (v, out parsed);
              if (parsed >= 2002) {
                version = 1;
              }
            }
          }

          string profile = smartObj.GetProfile (_xm8State.ProfileCode);

          // In some cases (regular restore) srcName and destName will be the same.
          // One case where this is not the case is when a duplicate estimate name is
          // found, and when the user chooses to rename the estimate.  In that case
          // we set destName to the new estimate name.
          string destName = null; // destination name for REPLACE and CONFLICT_RESOLUTION_UNLOCK_UNREAD 
          // For estimates the destination starts as OldEditID and falls back to EstimateDataLib;
          // other types always use EstimateDataLib.
          if (dbType == "ES") {
            string estCode = props.GetValue(PropertyID.OldEditID);
            if (estCode.Length == 0) {
              estCode = props.GetValue(PropertyID.EstimateDataLib);
            }
            _xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList (profile, estCode);
            destName = estCode;
          } else {
            destName = props.GetValue (PropertyID.EstimateDataLib);
          }

          // SAT, ICS and PLI files are attached afterwards by AttachExtraEstimateFilesIfPresent,
          // so here they are skipped rather than restored as archives.
          if (dbType == "ES") {
            // don't restore .pli, .sat, .ics here
            if (file.Extension == SAT_EXTENSION || file.Extension == ICS_EXTENSION || file.Extension == PLI_EXTENSION) {
              continue;
            }

            switch (smartObjType) {
            case SmartObjectTypeEnum.EstimateLowRes:
            case SmartObjectTypeEnum.Estimate:
            case SmartObjectTypeEnum.CollaborateEstimate:
            case SmartObjectTypeEnum.FinalEstimate:
            case SmartObjectTypeEnum.Assignment:
              // ESO only: Check for rename
              IEstimate estrec = _xm8State.Xm8Tables.Estimate;
              string origEstCode = destName;
              bool skip;
              // When the name already exists and the duplicate setting is not Overwrite, a new
              // free name is picked and the user is told about the rename.
              if (estrec.Exists (profile, destName) && smartObj.Duplicate != DuplicateOption.Overwrite) {
                // resolve conflicts
                if (!EstData.FindEstName (profile, destName, _xm8State, false, out destName, out skip)) {
                  reason =
                    AppendReason (reason,
                      string.Format ("Could not find Project name {0}", destName));
                  return false;
                }
                string s = RS.MSG_EST_RENAMED_AS (origEstCode, origEstCode, destName ?? "<null>");
                OnMessageBox (s);
              }
              break;
            }
          }

          bool isRerouteSendBack;
          // destName may have been replaced by the renamed code, and the post-restore steps below
          // must use that same name to find the record.
          success = RestoreSingleArchiveFile (
            smartObj,
            destName,
            smartObjType == SmartObjectTypeEnum.ReadOnlyPriceList,
            dbType,
            file,
            version,
            string.Empty,
            isCollaborate,
            isReadOnly,
            ref reason, out isRerouteSendBack);
          
          if (success) {
            // Skipped objects still go on to attach their extra files, but not to the post-restore
            // status and routing update.
            if (!smartObj.Skipped) {
              if (smartObjType == SmartObjectTypeEnum.ReadOnlyPriceList) {
                if (!PostRestoreReadOnlyPriceList (smartObj, ref reason)) {
                  success = false;
                }
              } else {
                if (!PostRestoreEstimate (smartObj, isRerouteSendBack, profile, destName, ref reason)) {
                  success = false;
                }
              }
            }
            if (success) {
              // Runs once per archive file, and each run scans every file of the object for
              // extras.
              success = AttachExtraEstimateFilesIfPresent (smartObj, dbType, profile, destName, ref reason);
            }
          }
          if (!success) {
            // index is raised when the restore or a step after it fails, and that also stops
            // the loop, so later files are not tried.
            ++index;
            break;
          }
        }
      }
      
      // The assignment type we are restoring is not in the file list
      if (!success && index == 0) {
        reason = AppendReason (reason, RS.DATA_XFR_SO_TYPE_NOT_AVAIL);
      }

      return success;
    }

    /// <summary>
    /// Find and import any attached files (like ICS and SAT).
    /// </summary>
    /// <param name="smartObj"></param>
    /// <param name="archCode"></param>
    /// <param name="profile"></param>
    /// <param name="estCode"></param>
    /// <param name="reason"></param>
    /// <returns></returns>
    private bool AttachExtraEstimateFilesIfPresent (
      [NotNull] SmartObject smartObj, 
      string archCode, 
      string profile, 
      string estCode,
      [CanBeNull] ref string reason) {
      // Only estimates carry extra files; every other archive type succeeds here without doing
      // anything.
      if (archCode != "ES") {
        return true;
      }
      int indexOfSatFile;
      int indexOfClaimSearchFile;
      int indexOfXm8PrevLoss;
      bool found = GetExtraFileIndexes (smartObj, false, out indexOfSatFile, out indexOfClaimSearchFile, out indexOfXm8PrevLoss);
      if (!found) {
        return true; // Nothing to be done
      }
      string msg;
      var estDoc = new EstData (_xm8State);
      if (!_xm8State.Xm8Tables.Estimate.SelectDoc (profile, estCode, estDoc,
                                                   true, out msg)) {
        reason = AppendReason (reason,
                               string.Format ("Could not get Estimate {0}. Reason: '{1}'",
                                              estCode, msg));
        return false;
      }
      return AttachExtraEstimateFiles 
        (smartObj, estDoc, indexOfSatFile, indexOfClaimSearchFile, indexOfXm8PrevLoss, ref reason);
    }

    private static bool GetExtraFileIndexes ([NotNull] SmartObject smartObj, bool exclude001, out int satIndex, 
      out int claimSearchIdx,  out int xm8PrevLossIdx) {
      satIndex = -1;
      claimSearchIdx = -1;
      xm8PrevLossIdx = -1;
      foreach (AttachedFile afile in smartObj.Files) {
        if (exclude001 && afile.Extension == "001") { // Possible enhancement in estimate logs
          continue;
        }
        // Files match on Format or Extension. If several files share a kind, the last index wins.
        if (afile.Format == SAT_EXTENSION || afile.Extension == SAT_EXTENSION) {
          satIndex = smartObj.Files.IndexOf (afile);
        } else if (afile.Format == ICS_EXTENSION || afile.Extension == ICS_EXTENSION) {
          claimSearchIdx = smartObj.Files.IndexOf (afile);
        } else if (afile.Format == PLI_EXTENSION || afile.Extension == PLI_EXTENSION) {
          xm8PrevLossIdx = smartObj.Files.IndexOf (afile);
        }
      }
      return satIndex != -1 || claimSearchIdx != -1 || xm8PrevLossIdx != -1;
    }

    private bool AttachExtraEstimateFiles ([NotNull] SmartObject smartObj, [NotNull] EstimateDoc estDoc, int satIndex, 
      int claimSearchIdx, int xm8PrevLossIdx, [CanBeNull] ref string reason) {
      int nerrors = 0;
      // All three attachments are tried even after one fails; the result is false if any of them
      // failed.
      if (satIndex >= 0 && !AttachSatelliteImage (smartObj, satIndex, estDoc, ref reason)) {
        ++nerrors;
      }

      if (claimSearchIdx >= 0 && !AttachISOClaimSearch (smartObj, claimSearchIdx, estDoc, ref reason)) {
        ++nerrors;
      }

      if (xm8PrevLossIdx >= 0 && !AttachXm8PrevLoss (smartObj, xm8PrevLossIdx, estDoc, ref reason)) {
        ++nerrors;
      }

      return nerrors == 0;
    }

    ///<summary>
    /// Make sure we are setting the FendanexPricing for the imported price list
    /// and save it
    ///</summary>
    ///<returns>false is fails to SelectDoc or AddOrUpdate (with overwrite)</returns>
    private bool PostRestoreReadOnlyPriceList (
      [NotNull] SmartObject obj,
      [CanBeNull] ref string reason) {
      IPriceList plTable = _xm8State.Xm8Tables.PriceList;
      string msg;
      string plName = obj.GetPropertyValue (PropertyID.EstimateDataLib) ?? "<null>";
      PLDoc plDoc;
      if (!plTable.SelectDoc (plName, out plDoc, out msg)) {
        reason = AppendReason (reason,
                               string.Format ("Could not get Price List {0}. Reason: '{1}'",
                                              plName, msg));
        return false;
      }
      // The price list is only saved when the flag actually changes, so a list that already has it
      // is not rewritten.
      if (!plDoc.PLInfo.FendanexPricing) {
        plDoc.PLInfo.FendanexPricing = true;
        if (!plTable.AddOrUpdateDoc (true, plName, plDoc)) {
          reason = AppendReason (reason, string.Format ("Could not update Price List {0}", plName));
          return false;
        }
      }
      return true;
    }

    ///<summary> 
    /// Retrieves profile and non-modified name for an SO file that came witin this object .
    /// Name never changes.  The destination name of an Estimate can be changed.
    /// </summary>
    ///<returns>false if smartObj is not for an estimate</returns>
    [NotNullAttribute]
    private bool GetEstimateKey ([NotNull] SmartObject smartObj, [NotNull] out string profile, [NotNull] out string name) {
      profile = string.Empty;
      name = string.Empty;

      string type = ArchiveCodes.SmartObjectTypeToArchiveCode (smartObj.Type);
      if (type != "ES") {
        return false;
      }
      PropertyList props = smartObj.Properties;
      string estCode = props.GetValue (PropertyID.OldEditID);
      // OldEditID wins over EstimateDataLib, the same order DoRestore uses for its default
      // destination name.
      name = estCode.Length == 0 ? props.GetValue (PropertyID.EstimateDataLib) : estCode;
      if (name.Length == 0) {
        return false;
      }
      profile = smartObj.GetProfile (_xm8State.ProfileCode) ?? string.Empty;
      return profile.Length > 0;
    }
    
    ///<summary> 
    /// At the end of a restore, update the XactNet addresses and the status 
    /// of the restored estimate.
    ///</summary>
    ///<return>false only if estrec.Update failed</return>
    private bool PostRestoreEstimate (
      [NotNull] SmartObject smartObj,
      bool isRerouteSendBack,
      [CanBeNull] ref string reason) {
      string profile, newEstName;
      if (!GetEstimateKey (smartObj, out profile, out newEstName)) {
        // This overload reports failure whenever the key can't be built, unlike the typed
        // overload, which returns true for non-estimates.
        return false; // not an estimate or doesn't know name - don't do estimate stuff
      }
      return PostRestoreEstimate (smartObj, isRerouteSendBack, profile, newEstName, ref reason);
    }

    private bool PostRestoreEstimate (
      [NotNull] SmartObject smartObj,
      bool isRerouteSendBack,
      string profile,
      string newEstName,
      [CanBeNull] ref string reason) {
      SmartObjectTypeEnum msgType = smartObj.Type;
      switch (msgType) {
      case SmartObjectTypeEnum.FinalEstimate:
      case SmartObjectTypeEnum.Estimate:
      case SmartObjectTypeEnum.CollaborateEstimate:
      case SmartObjectTypeEnum.EstimateLowRes:
      case SmartObjectTypeEnum.Assignment:
        break;
      default:
        return true; // not an estimate - don't do estimate stuff
      }
      PropertyList props = smartObj.Properties;
      // Reassigned objects and rejected collaborations leave the record untouched and count as
      // success.
      if (props.HasValue (PropertyID.SmartObjectResponse, "REASSIGNED")) {
        return true; // reassigned - don't do stuff
      }
      string satStatus = props.GetValue (PropertyID.Status);
      if (msgType == SmartObjectTypeEnum.CollaborateEstimate && satStatus == "REJ") {
        return true; // rejected - don't do estimate stuff
      }

      IEstimate estRec = _xm8State.Xm8Tables.Estimate;
      EstimateRecord rec;
      bool isReturnToSender = false;
      bool isCollaborate = props.HasValue (PropertyID.SmartObjectResponse, "COLLABORATE");

      if (estRec.Get (profile, newEstName, out rec)) {  // get the just restored estimate's record
        if (msgType == SmartObjectTypeEnum.CollaborateEstimate) {
          rec.Unopened = true;
        }

        string addrs = rec.XactNetAddresses;

        bool isSender = true;
        string[] arr = addrs.Split (SmartObject.XactNetAddressDelimiter);
        bool hasXNA = arr.Length > 1;

        bool hasAddress;
        string myAddress = (_xm8State.CoreTables == null) ? 
          string.Empty : IniFileRecord.GetXactNetAddress (_xm8State.CoreTables, out hasAddress);


        // When this installation's address heads the routing list it is removed, and this copy is
        // then not treated as coming from a new sender.
        if (addrs.Length > 0) {
          string firstAddress = hasXNA ? arr [0] : addrs;
          if (firstAddress == myAddress) {
            if (hasXNA) {
              int idx = addrs.IndexOf (SmartObject.XactNetAddressDelimiter);
              addrs = addrs.Substring (idx + 1);
            } else {
              addrs = string.Empty;
            }
            isSender = false;
          }
        }

        if (isSender && !isRerouteSendBack) {
          string sender = smartObj.Sender;
          // The part before '@' is dropped so the domain can be compared with this installation's
          // address.
          int idx = sender.IndexOf ('@');
          if (idx >= 0) {
            sender = sender.Substring (idx + 1);
          }
          if (msgType == SmartObjectTypeEnum.CollaborateEstimate && myAddress == sender) {
            isReturnToSender = true;
          } else if (addrs.Length > 0 && 
                     smartObj.Sender != addrs && 
                     !isCollaborate && 
                     msgType != SmartObjectTypeEnum.EstimateLowRes) {
            // Rebuilt the NextLevel routing table.
            addrs = string.Concat (smartObj.Sender, SmartObject.XactNetAddressDelimiter, addrs);
                 // Insert route addresses
          } else {
            addrs = smartObj.Sender; // Just send it back
          }
        }

        rec.XactNetAddresses = addrs;

        if (msgType == SmartObjectTypeEnum.CollaborateEstimate) {
          rec.Unopened = true;
        }

        //update the Estimate's status
        bool shouldUpdateEstimateStatus = false;
        ProjectStatus st = rec.ProjectStatus;

        // An empty route with status CMP marks the estimate Completed directly; this path does not
        // go through the status-update gate below.
        if (addrs.Length == 0) {
          string stt = props.GetValue (PropertyID.Status);
          if (stt == "CMP") {
            // Assignment was downloaded so the estimate is now complete.
            rec.ProjectStatus = ProjectStatus.Completed;
          } else {
            st = ProjectStatus.New;
            shouldUpdateEstimateStatus = true;
          }

        } else if (msgType == SmartObjectTypeEnum.CollaborateEstimate && !isReturnToSender) {
          st = ProjectStatus.Collaboration;
          shouldUpdateEstimateStatus = true;
        } else {
          //its open
          st = ProjectStatus.New;
          shouldUpdateEstimateStatus = true;
        }

        //if we need to update the status of an existing estimate do so now
        if (shouldUpdateEstimateStatus && 
            (_xm8State.IsAvailable (AvailableEnum.DownloadStatusUpdate)) &&
            (_xm8State.CompanyType != CompanyTypeEnum.Investigator)) {
          ProjectDoc estDoc;
          string msg;
          rec.ProjectStatus = st;

          // Defaults are filled only when going to New. The document is saved here, while the
          // record is saved later by UpdateRec.
          if (st == ProjectStatus.New && FillDefaultsOnCompleted) {
            EstData data = new EstData(_xm8State);
            if (
              !_xm8State.Xm8Tables.Estimate.SelectDoc (rec.Profile, rec.Name, data, true, out msg)) {
                reason = AppendReason (reason,
                  string.Format ("Could not get Estimate {0}. Reason: '{1}'",
                    rec.Name, msg));
              return false;
            }

            EDPL.EDPL.FillEstimateDefaults (rec.Name, data, _xm8State,
              (data.Prm.PriceList.Length > 0) ? data.Prm.PriceList : null,
              true);

            estDoc = data;

            rec.User = estDoc.Info.User;

            // update the estDoc
            _xm8State.Xm8Tables.Estimate.UpdateDoc (data.Xm8State, rec.Profile, rec.Name, data);
          }
        }

        if (msgType != SmartObjectTypeEnum.CollaborateEstimate && 
          rec.XnID.Length != 0 && rec.AssignmentName == "XFLDESTX") {
          rec.AssignmentName = "ASSIGN"; //just plain old assignment
        }

        if (msgType == SmartObjectTypeEnum.CollaborateEstimate && !isReturnToSender) {
          rec.Unopened = true;
        }
        if (isCollaborate) {
          rec.Unopened = true;
        }

        bool success = estRec.UpdateRec (rec.Profile, rec.Name, rec);

        if (!success) {
          reason = AppendReason (reason, 
            string.Format ("Could not update Estimate {0}", rec.Name));
        }
        return success;

      } // could not find 
      // A missing record is not an error, because nothing needs updating.
      return true;
    }

    /// <summary> 
    /// Restores a single archive file, reporting the progress.
    /// </summary>
    private bool RestoreSingleArchiveFile (
      [NotNull] SmartObject smartObj,
      [NotNull] string itemName, 
      bool isReadOnly,
      string type, 
      [NotNull] AttachedFile file,
      int version, 
      [NotNull] string xnetID,
      bool isCollaborate,
      bool isReadOnlyLock, 
      [CanBeNull] ref string reason,
      out bool isRerouteSendBack) {
      bool success = false;
      // Init and Complete always come in pairs because Complete runs in the finally block, even on
      // failure or exception.
      OnArchiveProgressInit (RS.RETRIEVING, ArchiveCodes.GetDisplayName (type, _xm8State), 1);
      try {
        OnArchiveProgressUpdate (itemName, 0);
        var e = new RestoreItemEventArgs (
          file,
          type,
          itemName,
          0,
          1,
          version,
          xnetID.Length != 0,
          isCollaborate,
          false,
          _xm8State,
          _soResults.ConflictActions, 
          reason);

        bool result = DoRestoreItem (e, isReadOnly, isReadOnlyLock, smartObj);
        isRerouteSendBack = e.IsRerouteSendBack;
        // The reason is carried over from the event args whether or not the restore succeeded.
        reason = AppendReason (reason, e.Reason);
        if (!result) {
          return false;
        }
        OnArchiveProgressUpdate (itemName, 1);
        success = true;
      } finally {
        OnArchiveProgressComplete ();
      }
      return success;
    }

    /// <summary>
    /// Restores the item according to its archive type
    /// </summary>
    /// <param name="e"></param>
    /// <param name="isReadOnly"></param>
    /// <param name="isReadOnlyLock"></param>
    /// <returns></returns>
    private bool DoRestoreItem (
      [NotNull] RestoreItemEventArgs e,
      bool isReadOnly, 
      bool isReadOnlyLock,
      [NotNull] SmartObject smartObj) {
      string type = e.Type;

      switch (type) {
      case "ES":
      case "XA":
        return DoRestoreEstimate (e, isReadOnlyLock, smartObj);
      case "PL":
        return DoRestorePriceList (
          e.File, e.Code, isReadOnly, e.FirstDisk, e.Version, smartObj, ref e.Reason);
      default:
        return RestoreItem (e, smartObj);
      }
    }

    /// <summary> 
    /// Loads a pricelist from a previously downloaded standard archive.
    /// </summary>
    private bool RestoreFromZip (
      [NotNull] string code, 
      [NotNull] PLDoc plDoc, 
      bool isTransfer, 
      [CanBeNull] ref string reason) {

      PLInfoDoc pl_info = plDoc.PLInfo;
      pl_info.Name = code;

      IPriceList plRec = _xm8State.Xm8Tables.PriceList;
      string[] users;
      // A lock held by other users stops the restore, and their names are reported in the message.
      if (!plRec.Lock (code, LockTypeEnum.Reg, null, out users)) {
        string mess = RS.DATATRANSFER_CANT_COPY_OVER_PL (code, string.Join (",", users ?? new string [0]));
        reason = AppendReason (reason, mess);
        OnError (mess);
        return false;
      }

      try {
        // Make sure profile has been set first since updating document can cause profile location stuff to be ignored.
        if (!pl_info.HasProfileState) {
          if (_xm8State.IsAvailable (AvailableEnum.ProfileState)) {
            pl_info.ProfileCode = _xm8State.ProfileCode;
          } else {
            pl_info.ProfileCode = "";
          }
        }

        if (!isTransfer) {
          pl_info.FendanexPricing = true;
        }

        // Keeps the archive's timestamps instead of stamping the save time.
        plDoc.KeepOriginalDateTime = true;
        bool success = plRec.AddOrUpdateDoc (null, pl_info.Name, plDoc);
        if (!success) {
          reason = AppendReason (reason, RS.PLD_CANT_WRITE_DB);
        }
        return success;
      } finally {
        // Unlock runs only when the lock was taken, since the failure path above returns before
        // the try.
        plRec.Unlock (code);
      }
    }

    #endregion
  }
}
