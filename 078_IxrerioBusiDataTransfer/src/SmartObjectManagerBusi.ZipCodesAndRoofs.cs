/*
 * Imports smart objects into the current profile and keeps estimates and global tables up to date.
 * The dispatcher sends each package by its type to a handler, and any type it does not handle goes
 * to a general restore. The zip code and QR rules handlers replace a global table document only
 * when the incoming copy is newer. The roof measurement and custom item handlers fetch and lock
 * the target estimate, merge the package's 001 file into it, save it and unlock it in a finally
 * block. The satellite image and prior loss attach helpers fill in an estimate document and save
 * it as a work estimate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.Search;

namespace Ixrerio.Busi.DataTransfer
{
  public partial class SmartObjectManagerBusi
  {
    /// <summary>
    /// Switches to the package's profile before dispatching, so every handler below reads and
    /// writes that profile's tables. The cases for a single assignment return the handler's result
    /// directly. The conditional cases use break when their test fails, and so does any type with
    /// no case, which sends the package to DoRestore.
    /// </summary>
    private bool ImportProfileSmartObject([NotNull] SmartObject smartObj, string profileCode, object info, IDynamicProgress prog, 
      [CanBeNull] ref string reason)
    {
      // Switch to correct profile
      ProfileUtils.SwitchProfile(profileCode, _xm8State, false);

      // Switch based on type
      switch (smartObj.Type)
      {
        case SmartObjectTypeEnum.Assignment:
        case SmartObjectTypeEnum.ProposalAssignment:
          return DoAssignment(smartObj, info, ref reason);

        // A cancellation is replayed as an assignment only when its reason property is REASSIGNED
        // and it holds exactly one assignment. Any other cancellation falls through to the
        // restore.
        case SmartObjectTypeEnum.Cancellation:
        case SmartObjectTypeEnum.ProposalCancellation:
          if (smartObj.Properties.HasValue(PropertyID.SMOBJ_PROP_REASON, "REASSIGNED") && GetAssignmentCount(smartObj) == 1)
          {
            return DoAssignment(smartObj, info, ref reason);
          }
          break;

        case SmartObjectTypeEnum.ProcessingInstructions:
          // Processing instructions with exactly one assignment go through the assignment path.
          // Zero or several assignments fall through to the restore.
          if (GetAssignmentCount(smartObj) == 1)
          {
            return DoAssignment(smartObj, info, ref reason);
          }
          break;

        case SmartObjectTypeEnum.ServerToEstimator:
          return DoXmlUpdate(smartObj, prog, ref reason);

        case SmartObjectTypeEnum.SatelliteImageUpdate:
          return DoSatelliteImage(smartObj, ref reason);

        case SmartObjectTypeEnum.CustomItemUpdate:
          return DoCustomItemUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.CustomFile:
          return DoCustomFileUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.RoofMeasurementUpdate:
          return DoRoofMeasurementUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.SystemSetup:
          return DoSystemSetupUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.CustomDocuments:
          return DoCustomDocumentsUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.AttachedDocuments:
          return DoAttachedDocumentsUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.XInfoUpdate:
          return DoXactInfoEstimateUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.ClaimSearchFile:
          return DoClaimSearchUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.Xm8PrevLossFile:
          return DoXm8PrevLossUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.DataTransfer:
          return DoDataTransfer(smartObj, ref reason);

        // All four collaboration types share one handler, and each passes false for its flag.
        case SmartObjectTypeEnum.CollaborateSktPLRequest:
        case SmartObjectTypeEnum.CollaborateSktPLResponse:
        case SmartObjectTypeEnum.CollaborateAddEstimateSummary:
        case SmartObjectTypeEnum.CollaborateTransferImages:
          return DoSollaTroorationUpdate(smartObj, false, ref reason);

        case SmartObjectTypeEnum.IOSInventoryRequestUpdate:
          return DoIOSInventoryUpdate(smartObj, ref reason);

        case SmartObjectTypeEnum.IOSPackOutInventoryUpdate:
          return DoPackOutInventoryImport(smartObj, ref reason);

        default:
          break;
      }

      // Do restore
      if (!DoRestore(smartObj, ref reason))
      {
        return false;
      }

      return true;
    }

    private bool AttachSatelliteImage([NotNull] SmartObject smartObj, int index, [NotNull] EstimateDoc estDoc,
      [CanBeNull] ref string reason)
    {
      // The attached file's original name holds the capture date. DateTime.Parse below throws if
      // that name is not a date string.
      AttachedFile file = smartObj.Files[index];

      string date = file.OriginalName;
      string latitude = smartObj.Properties.GetValue(PropertyID.Latitude);
      string longitude = smartObj.Properties.GetValue(PropertyID.Longitude);

      AddressDoc addr;
      // The client's Property address is tried first, and the Home address is used when Property
      // is missing or null.
      bool found = estDoc.Contacts.Client.Addresses.Get("Property", out addr);
      if (!found || addr == null)
      {
        found = estDoc.Contacts.Client.Addresses.Get("Home", out addr);
      }

      string desc = string.Empty;
      // Coordinates are written onto the address only when an address was found. Otherwise the
      // image description stays empty, but the image is still attached.
      if (found && addr != null)
      {
        addr.Latitude = latitude;
        addr.Longitude = longitude;
        desc = RS.SAT_IMAGE_DESCRIPTION_CS(addr.AllStreets(", "), addr.CityStatePostal, "", SysFormat.Coordinates(latitude, longitude), SysFormat.CoordinatesDM(latitude, longitude));
      }

      ProjImageDoc img = new ProjImageDoc
                           {
                             Desc = desc,
                             DateTaken = new XWDateTime(DateTime.Parse(date), SaveFormat.Xm8Interface)
                           };
      // A file with no content yields an empty byte array instead of a null image.
      img.Image = file.GetContent() ?? new byte[0];

      // Replaces any satellite image already set on the estimate. The work estimate is then saved,
      // and the save's result is returned.
      estDoc.Info.SatelliteImage = img;
      return XfrUtils.SaveWorkEstimate(_xm8State, estDoc, AddingEstimate, AddedEstimate, ref reason);
    }

    private bool AttachISOClaimSearch([NotNull] SmartObject smartObj, int index, [NotNull] EstimateDoc estDoc,
      [CanBeNull] ref string reason)
    {
      AttachedFile file = smartObj.Files[index];
      // The content is decrypted only when the file reports an encryption type. The name passed
      // along is the entry name the content is read under.
      byte[] content = file.GetContent(file.Encryption != EncryptionType.None, "ISO_CLAIM_SEARCH.XML");
      // When conversion fails, nothing is saved and the converter's reason is kept.
      if (!ConvertPrevLoss.ConvertClaimSearch(content, estDoc, ref reason))
      {
        return false;
      }
      return XfrUtils.SaveWorkEstimate(_xm8State, estDoc, AddingEstimate, AddedEstimate, ref reason);
    }

    private bool AttachXm8PrevLoss([NotNull] SmartObject smartObj, int index, [NotNull] EstimateDoc estDoc,
      [CanBeNull] ref string reason)
    {
      AttachedFile file = smartObj.Files[index];
      byte[] content = file.GetContent(file.Encryption != EncryptionType.None, "PREV_LOSS_INFO.XML");
      // Same flow as the claim search import, but the bytes go through the prior loss converter
      // for this product.
      if (!ConvertPrevLoss.ConvertIxrerio(content, estDoc, ref reason))
      {
        return false;
      }
      return XfrUtils.SaveWorkEstimate(_xm8State, estDoc, AddingEstimate, AddedEstimate, ref reason);
    }

    private bool DoSoldeFenZipCodes([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
    {
      // Get the zip from the smart object
      AttachedFile attachedFile = smartObj.Files["001"];
      if (attachedFile == null)
      {
        reason = AppendReason(reason, string.Format("Could not find SoldeFen Zip Codes zip in Smart Object '{0}'", smartObj.Filename));
        return false;
      }
      byte[] xmlArray = attachedFile.GetContent();
      // The second argument to Load is true in every loader in this file.
      XVZipCodesDoc zipCodesDoc = new XVZipCodesDoc();
      if (!zipCodesDoc.Load(xmlArray, true))
      {
        reason = AppendReason(reason, string.Format("Could not load SoldeFen Zip Codes doc from file '{0}'", smartObj.Filename + "." + attachedFile.Extension));
        return false;
      }

      // Add or update it based on last modified dates
      XactDoc existingDoc;
      IGlobalData globalData = _xm8State.CoreTables.GlobalData;
      // An existing row may hold a null document. In that case the comparison runs against a blank
      // XVZipCodesDoc.
      if (globalData.Get(GlobalDataType.ZipCodeSoldeFen, out existingDoc))
      {
        XVZipCodesDoc existingZips = new XVZipCodesDoc();
        if (existingDoc != null) existingZips.CloneReferenceFrom(existingDoc);

        // When both dates are empty, the skip test is bypassed and the row is always updated.
        // Otherwise an existing date equal to or later than the incoming one skips the update. A
        // skip still returns true, so an older package counts as imported.
        bool bothEmpty = zipCodesDoc.LastModified.IsEmpty && existingZips.LastModified.IsEmpty;
        if (!bothEmpty && existingZips.LastModified >= zipCodesDoc.LastModified)
        {
          Log.WriteLog(LogLevel.Message, "Skipping SoldeFen Zip Codes.  Existing item is same or newer '{0}' >= '{1}'", existingZips.LastModified, zipCodesDoc.LastModified);
        }
        else
        {
          if (!globalData.Update(GlobalDataType.ZipCodeSoldeFen, zipCodesDoc))
          {
            reason = AppendReason(reason, "Could not update SoldeFen Zip Codes doc in table");
            return false;
          }
        }
      }
      else
      {
        // No row of this type exists yet, so the incoming document is inserted instead of updated.
        if (!globalData.Add(GlobalDataType.ZipCodeSoldeFen, zipCodesDoc))
        {
          reason = AppendReason(reason, "Could not add SoldeFen Zip Codes doc to table");
          return false;
        }
      }
      return true;
    }

    private bool DoJalterelZipCodes([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
    {
      // Get the zip from the smart object
      AttachedFile attachedFile = smartObj.Files["001"];
      if (attachedFile == null)
      {
        reason = AppendReason(reason, string.Format("Could not find Jalterel Zip Codes zip in Smart Object '{0}'", smartObj.Filename));
        return false;
      }
      byte[] xmlArray = attachedFile.GetContent();
      // Same newer-wins flow as the SoldeFen handler, but for the Jalterel table and document
      // type.
      XEZipCodesDoc zipCodesDoc = new XEZipCodesDoc();
      if (!zipCodesDoc.Load(xmlArray, true))
      {
        reason = AppendReason(reason, string.Format("Could not load Jalterel Zip Codes doc from file '{0}'", smartObj.Filename + "." + attachedFile.Extension));
        return false;
      }

      // Add or update it based on last modified dates
      XactDoc existingDoc;
      IGlobalData globalData = _xm8State.CoreTables.GlobalData;
      if (globalData.Get(GlobalDataType.ZipCodeJalterel, out existingDoc))
      {
        XEZipCodesDoc existingZips = new XEZipCodesDoc();
        if (existingDoc != null) existingZips.CloneReferenceFrom(existingDoc);

        bool bothEmpty = zipCodesDoc.LastModified.IsEmpty && existingZips.LastModified.IsEmpty;
        if (!bothEmpty && existingZips.LastModified >= zipCodesDoc.LastModified)
        {
          Log.WriteLog(LogLevel.Message, "Skipping Jalterel Zip Codes.  Existing item is same or newer '{0}' >= '{1}'", existingZips.LastModified, zipCodesDoc.LastModified);
        }
        else
        {
          if (!globalData.Update(GlobalDataType.ZipCodeJalterel, zipCodesDoc))
          {
            reason = AppendReason(reason, "Could not update Jalterel Zip Codes doc in table");
            return false;
          }
          // The cached Jalterel zip codes are cleared after a successful update so later reads
          // see the new table. The add path does not clear them.
          _xm8State.ClearXEZipCodes();
        }
      }
      else
      {
        if (!globalData.Add(GlobalDataType.ZipCodeJalterel, zipCodesDoc))
        {
          reason = AppendReason(reason, "Could not add Jalterel Zip Codes doc to table");
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Same newer-wins flow as the zip code handlers, applied to the global QR rules document.
    /// </summary>
    private bool DoQRRules([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
    {
      // Get the zip from the smart object
      AttachedFile attachedFile = smartObj.Files["001"];
      if (attachedFile == null)
      {
        reason = AppendReason(reason, string.Format("Could not find QR Rules zip in Smart Object '{0}'", smartObj.Filename));
        return false;
      }
      byte[] xmlArray = attachedFile.GetContent();
      QrRulesDoc qrRulesDoc = new QrRulesDoc();
      if (!qrRulesDoc.Load(xmlArray, true))
      {
        reason = AppendReason(reason, string.Format("Could not load QR Rules doc from file '{0}'", smartObj.Filename + "." + attachedFile.Extension));
        return false;
      }

      // Add or update it based on last modified dates
      XactDoc existingDoc;
      IGlobalData globalData = _xm8State.CoreTables.GlobalData;
      if (globalData.Get(GlobalDataType.QRRules, out existingDoc))
      {
        QrRulesDoc existingRules = new QrRulesDoc();
        if (existingDoc != null) existingRules.CloneReferenceFrom(existingDoc);

        bool bothEmpty = qrRulesDoc.LastModified.IsEmpty && existingRules.LastModified.IsEmpty;
        if (!bothEmpty && existingRules.LastModified >= qrRulesDoc.LastModified)
        {
          Log.WriteLog(LogLevel.Message, "Skipping QR Rules.  Existing item is same or newer '{0}' >= '{1}'", existingRules.LastModified, qrRulesDoc.LastModified);
        }
        else
        {
          if (!globalData.Update(GlobalDataType.QRRules, qrRulesDoc))
          {
            reason = AppendReason(reason, "Could not update QR Rules doc in table");
            return false;
          }
        }
      }
      else
      {
        if (!globalData.Add(GlobalDataType.QRRules, qrRulesDoc))
        {
          reason = AppendReason(reason, "Could not add QR Rules doc to table");
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Compares the address with each item's Desc, ignoring case by upper-casing both sides. Items
    /// with a null Desc are skipped. A matching item whose Doc will not clone into a provider doc
    /// does not end the search. The result is null when no item yields a name. providerXnetAddress
    /// must not be null, and the caller checks this before calling.
    /// </summary>
    private static string FindProviderName(List<InstanceDataSelectionItem> items, string providerXnetAddress)
    {
      foreach (InstanceDataSelectionItem item in items)
      {
        if ((item.Desc != null) && providerXnetAddress.ToUpper() == item.Desc.ToUpper())
        {
          MsrProviderDoc msrProviderDoc = new MsrProviderDoc();
          if (msrProviderDoc.CloneReferenceFrom(item.Doc))
            return msrProviderDoc.ProviderName;
        }
      }
      return null;
    }

    /// <summary>
    /// Merges a roof measurement package into an existing estimate. It adds the measurements, then
    /// the images linked to the new measurement, then the attachments, and saves the estimate. If
    /// any step fails, the method returns false, and the estimate is not updated from this package.
    /// </summary>
    private bool DoRoofMeasurementResponse([NotNull] SmartObject smartObj, bool fullEstimate, [CanBeNull] ref string reason)
    {
      EstimateRecord estRecord = null;
      EstData estData = null;
      IEstimate estTable = _xm8State.Xm8Tables.Estimate;
      bool isLocked = false;
      try
      {
        // Skip anything for this estimate that has not downloaded yet
        string smartObjRestoreType = fullEstimate ? RS.XC_UI_COL_SKT_REQ : Core.Data.Res.RS.SMOBJ_TYPE_ROOF_MEASUREMENT_UPDATE;
        bool isProperty = smartObj.Type == SmartObjectTypeEnum.RoofResponseProperty;
        // The flag is inverted. A property value of "Yes" gives false, and any other value,
        // including a missing one, gives true.
        bool twelcomeSync = (smartObj.Properties.GetValue(PropertyID.SMOBJ_PROP_TWELCOME_SYNC) == "Yes") ? false : true;
        // Failed stops the import with its reason. Done means no merge is needed and counts as
        // success. Any other result carries a locked estimate record and data into the merge
        // below.
        SmartObjectManagerBusi.GetUpdateEstimateDataEnum result = GetUpdateEstimateData(smartObj, smartObjRestoreType, twelcomeSync, fullEstimate, out isLocked, 
          out estData, out estRecord, ref reason);
        if (result == SmartObjectManagerBusi.GetUpdateEstimateDataEnum.Failed)
        {
          return false;
        }
        if (result == SmartObjectManagerBusi.GetUpdateEstimateDataEnum.Done)
        {
          return true;
        }

        // Get current data from 001 file
        EstimateDoc updateDoc = GetUpdateData(smartObj);
        if (updateDoc == null)
        {
          reason = AppendReason(reason, "Could not load doc from 001 file");
          return false;
        }

        // Get the provider name
        string senderXnetAddress = smartObj.Sender;
        string providerName = String.Empty;
        if (senderXnetAddress != null)
        {
          senderXnetAddress = senderXnetAddress.ToUpper();
          // Only a sender with exactly one '@' is cut down, to the part after it. For example,
          // "A@B" becomes "B". A sender with no '@' or with several is looked up unchanged.
          string[] senderParts = senderXnetAddress.Split('@');
          // remove the extra @productline if it exists - BUG:43157
          if (senderParts.Length == 2)
            senderXnetAddress = senderParts[1];

          // Current providers are searched first, and the older provider list is searched only
          // when that finds nothing. An unmatched sender leaves the provider name empty, not null.
          List<InstanceDataSelectionItem> items = _xm8State.CoreTables.InstanceData.GetSelectionItems(InstanceDataType.MSR_PROVIDERS, true);
          string name = FindProviderName(items, senderXnetAddress);

          if (name == null)
          {
            items = _xm8State.CoreTables.InstanceData.GetSelectionItems(InstanceDataType.MSR_OLD_COM_PROVIDERS, true);
            name = FindProviderName(items, senderXnetAddress);
          }

          if (name != null)
            providerName = name;
        }

        // Add the new roof measurement docs to the current data
        var dstMeas = estData.RoofMeasurements;
        var srcMeas = updateDoc.RoofMeasurements;
        // Holds the ID of the last measurement added. The images below are linked to this ID.
        int newRoofMeasurementId = 0;
        bool foundData = false;
        if (srcMeas.Count > 0)
        {
          // Response from PC Measure
          var firstMeas = srcMeas[0];
          // Only the first entry's measurement bytes are checked. If that entry is null or empty,
          // nothing is added, and the package fails with "data is missing" even when later entries
          // carry data.
          if (firstMeas.RoofMeasurements != null)
          {
            if (firstMeas.RoofMeasurements.Length > 0)
            {
              RoofMeasurementDoc measDoc;
              if (srcMeas.GetFirst(out measDoc))
              {
                do
                {
                  // newMeasDoc refers to the same source document, which gets its property flag, a
                  // destination ID taken from NextAvailID, the provider and an import time before
                  // it is added.
                  RoofMeasurementDoc newMeasDoc = measDoc;
                  newMeasDoc.IsProperty = isProperty;
                  newMeasDoc.ID = dstMeas.NextAvailID;
                  newRoofMeasurementId = newMeasDoc.ID;
                  newMeasDoc.ProviderName = providerName;
                  newMeasDoc.DateImported = new XWDateTime(DateTime.Now, SaveFormat.ISO8601_NoMsec);
                  dstMeas.Add(newMeasDoc);

                  foundData = true;
                } while (srcMeas.GetNext(ref measDoc));
              }
            }
          }
        }
        else
        {
          // Response from RoofMom
          // Roof measurement in the sketch doc (old style of getting measreuments)
          if (updateDoc.SketchElement != null)
          {
            RoofMeasurementsDoc roofMeasurements = estData.RoofMeasurements;
            RoofMeasurementDoc roofMeasurement = new RoofMeasurementDoc();
            roofMeasurement.ID = roofMeasurements.NextAvailID;
            newRoofMeasurementId = roofMeasurement.ID;
            roofMeasurement.ProviderName = providerName;
            roofMeasurement.DateImported = new XWDateTime(DateTime.Now, SaveFormat.ISO8601_NoMsec);
            var domDoc = updateDoc.GetDOM();
            var elem = updateDoc.SketchElement;
            // The sketch element is copied out of the update document's DOM and made the head of a
            // new standalone document. Writing that document gives the XML bytes stored on the
            // measurement.
            var newElem = domDoc.CopyElementWithID(elem, true);
            var newDoc = new Core.Sys.ScaledXML.Document();
            newDoc.AbsorbElement(newElem);
            newDoc.HeadElement = newElem;
            byte[] xml;
            newDoc.Write(out xml, false, false); 
            roofMeasurement.RoofMeasurements = xml;
            roofMeasurements.Add(roofMeasurement);

            foundData = true;
          }
        }

        if (!foundData)
        {
          reason = AppendReason(reason, "Roof measurement data is missing");
          return false;
        }

        // Add any new images to the current data
        estData.InitXSSCache(true);
        ProjImagesDoc srcImgs = updateDoc.Images;
        ProjImagesDoc dstImgs = estData.Images;
        if(!estData.ConvertToXSS(srcImgs))
        {
          reason = AppendReason(reason, String.Format("Could not update add images to XSS"));
          return false;
        }
        // Each incoming image gets a fresh destination ID and is tied to the measurement just
        // added.
        foreach (ProjImageDoc img in srcImgs)
        {
          img.ID = dstImgs.NextAvailID;
          img.MeasurementID = newRoofMeasurementId;
          dstImgs.Add(img);
        }

        // Add any new attachments
        var srcAttachedDocs = updateDoc.AttachedDocs;
        var dstAttachedDocs = estData.AttachedDocs;
        AttachedDocument attachDoc;
        // The ID of each added attachment is not used.
        int unused = 0;
        if (srcAttachedDocs.GetFirst(out attachDoc))
        {
          do
          {
            dstAttachedDocs.Add(attachDoc.Attachment, attachDoc.Filename, out unused);
          }
          while (srcAttachedDocs.GetNext(ref attachDoc));
        }

        // Update the estimate
        if (!estTable.UpdateDoc(estData.Xm8State, estRecord.Profile, estRecord.Name, estData))
        {
          reason = AppendReason(reason, string.Format("Could not update Estimate {0}", estRecord.Name));
          return false;
        }

        // The confirmation box is shown only after the estimate is saved.
        string message = RS.GLOBAL_UPDATED(estRecord.Name);
        OnMessageBox(message);
      }
      finally
      {
        // Runs on every exit, including the early returns inside the try.
        if (estData != null)
        {
          estData.CloseXSSCache();
        }
        // The lock is released only when GetUpdateEstimateData reported one and a record came
        // back, so an estimate that was never locked is not unlocked.
        if (isLocked && (estRecord != null))
        {
          estTable.Unlock(estRecord.Profile, estRecord.Name);
        }
      }
      return true;
    }
  

    private bool DoRoofMeasurementRequest([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
    {
      // A roof measurement request is imported through the assignment path with no extra info,
      // which creates new claims.
      return DoAssignment(smartObj, null, ref reason);
    }

    private bool DoRoofMeasurementUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
    {
      // Figure out the correct smart object
      SmartObjectOperations so = (SmartObjectOperations)Enum.Parse(typeof(SmartObjectOperations), smartObj.Properties.GetValue(PropertyID.Operation));
      switch (so)
      {
        case SmartObjectOperations.REQ:
          // This will add new claims (assignments)
          return DoRoofMeasurementRequest(smartObj, ref reason);

        case SmartObjectOperations.RESPONSE:
        case SmartObjectOperations.UPDATE:
          // This will add a new roof measurement to existing claims (restore of estimates)
          return DoRoofMeasurementResponse(smartObj, false, ref reason);

        case SmartObjectOperations.REJ:
          return DoRoofMeasurementRejection(smartObj);

        default:
          break;
      }

      // An operation with no case returns false without setting a reason.
      return false;
    }

    private bool DoRoofMeasurementRejection([NotNull] SmartObject smartObj)
    {
      // Shows a rejection notice for the sender's network address from the properties. The result
      // is false only when an INF file is present and updating the stored response message fails.
      bool success = true;
      string xactnetAddress = smartObj.Properties.GetValue(PropertyID.SMOBJ_PROP_XACTNET_ADDRESS);

      // If the INF file exists, replace the msg in the resMessage Rejected Msg property (bug 38804)
      string message = "";
      AttachedFile file = smartObj.Files["INF"];
      if (file != null)
      {
        byte[] miscData = file.GetContent();
        if (miscData != null)
        {
          // Carriage returns are removed and a leading newline is added, so the INF text starts on
          // its own line under the rejection text.
          message = String.Format("\n{0}", SysConvert.ByteArrayToString(miscData).Replace("\r", String.Empty));
        }
        string update;
        // On failure, the package is marked not automatic and the update text is shown. Processing
        // still continues, so the rejection notice is shown as well.
        if (!UpdateRoofResponseMessage(_xm8State, smartObj, out update))
        {
          smartObj.SetAutomatic(false);
          OnMessageBox(update);
          success = false;
        }
      }

      string msg = RS.ROOF_MEASUREMENT_REJECTION(xactnetAddress, message);
      OnMessageBox(msg);
      return success;
    }

    private bool DoCustomItemUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
    {
      EstimateRecord estRecord = null;
      IEstimate estTable       = _xm8State.Xm8Tables.Estimate;
      bool isLocked            = false;
      try
      {
        // Skip anything for this estimate that has not downloaded yet
        EstData estData;
        // Uses the GetUpdateEstimateData overload without the fullEstimate argument. The three
        // outcomes are handled the same way as in the roof measurement response.
        SmartObjectManagerBusi.GetUpdateEstimateDataEnum result = GetUpdateEstimateData(smartObj, Core.Data.Res.RS.SMOBJ_TYPE_CUST_ITEM_UPDATE, true, out isLocked, out estData, out estRecord, ref reason);
        if (result == SmartObjectManagerBusi.GetUpdateEstimateDataEnum.Failed)
        {
          return false;
        }
        if (result == SmartObjectManagerBusi.GetUpdateEstimateDataEnum.Done)
        {
          return true;
        }

        // Get current data from 001 file
        EstimateDoc updateDoc = GetUpdateData(smartObj);
        if (updateDoc == null)
        {
          reason = AppendReason(reason, "Could not load doc from 001 file");
          return false;
        }

        // Items are appended in the package's order. An item with an LanneraID above zero is updated
        // using the list count right after its own insertion, which is its 1-based position.
        int count = updateDoc.CustomItems.Count;
        for (int i = 0; i < count; i++)
        {
          var item = updateDoc.CustomItems[i];
          estData.CustomItems.Add(item);
          if (item.LanneraID > 0)
          {
            estData.UpdateLanneraItem(item, estData.CustomItems.Count);
          }
        }
        // The custom items prompt is turned on only when the package brought at least one item,
        // and it is saved with the estimate below.
        if (count > 0)
        {
          estData.UI.ShowCustomItemsPrompt = true;
        }

        // Update the estimate
        if (!estTable.UpdateDoc(estData.Xm8State, estRecord.Profile, estRecord.Name, estData))
        {
          reason = AppendReason(reason, string.Format("Could not update Estimate {0}", estRecord.Name));
          return false;
        }
      }
      finally
      {
        // The lock taken by GetUpdateEstimateData is released on every exit, including the early
        // returns and a failed save.
        if (isLocked && (estRecord != null))
        {
          estTable.Unlock(estRecord.Profile, estRecord.Name);
        }
      }
      return true;
    }
  }
}
