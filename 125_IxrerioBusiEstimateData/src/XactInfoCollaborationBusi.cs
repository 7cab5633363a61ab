/*
 * Moves estimates between this program and XactInfo in both directions. Outbound,
 * SendFinalToXactInfo and CollaborateWXactInfo each build a detached copy of the estimate with
 * CreateXactInfoProject, then PackageXIIntoOutbox saves it to a temp zip and files it as an
 * Estimate SmartObject in the outbox. Inbound, ImportNewXIDownloadsIntoProject walks the
 * estimate's downloads and hands each one not yet imported to ImportDownloadIntoProject. That
 * method parses the download's XML into a new dated root grouping, nested child groupings and line
 * items. During import, the instance field _curParentGrp tells the IsChildNameUnique callback
 * which grouping's children to check, so it must be set before every Uniquify.MakeUnique call.
 */
using System;
using System.IO;
using System.Xml;

using Core.Busi.SmartObjects;
using Core.Sys;
using Core.Interface.ITables;
using Core.Data;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EstimateData
{
  public class XactInfoCollaborationBusi
  {
    #region Collaboration

    public static void SendFinalToXactInfo(EstData ed)
    {
      EstimateDoc xiDoc = CreateXactInfoProject(ed);
      
      // This must follow CreateXactInfoProject, which sets the status to New; setting it earlier
      // would be overwritten.
      xiDoc.Info.Status = ProjectStatus.FINAL;

      string stamp;
      PackageXIIntoOutbox(xiDoc, ed.Xm8State, null, out stamp);
    }

    /// <summary>
    /// Sets IsCollaboration on the caller's estimate itself, not only on the copy. It returns the
    /// outbox record stamp, or null when the copy could not be saved to the temp zip.
    /// </summary>
    public static string CollaborateWXactInfo(string toEmail, string message, EstData ed)
    {
      // Converts each CRLF to <BR>; a null message throws NullReferenceException from
      // string.Replace before anything is changed.
      message = FormatMessageProperly(message);

      ed.XactInfo.IsCollaboration = true;

      EstimateDoc xiDoc = CreateXactInfoProject(ed);

      // The recipient address and greeting are written only to the outgoing copy, never to ed.
      xiDoc.Contacts.Client.ContactMethods.Email.Address = toEmail;
      xiDoc.XactInfo.CustomGreeting.DecodedText = message;

      // Make the DB ID line up with the XNET tran ID
      if (xiDoc.XNetInfo.TransactionID.Length > 0)
        xiDoc.XactInfo.XactInfoID = xiDoc.XNetInfo.TransactionID;

      string stamp;
      PackageXIIntoOutbox(xiDoc, ed.Xm8State, null, out stamp);

      return stamp;
    }

    /// <summary>
    /// Copies info from ed2 into a new project to be sent
    /// </summary>
    private static EstimateDoc CreateXactInfoProject(EstData ed2)
    {
      EstimateDoc xiDoc = new EstimateDoc();

      // Assign copies the estimate wholesale; the lines below then override or clear the fields
      // that must differ in the outgoing copy.
      xiDoc.Assign(ed2);

      // The copy goes out as a new standard project with no associated XactInfo or valuation code.
      xiDoc.Info.Status = ProjectStatus.New;
      xiDoc.Info.ProjType = ProjectType.Standard;      
      xiDoc.Info.AssociatedXactInfoCode = string.Empty;
      xiDoc.Info.AssociatedValuationCode = string.Empty;

      // Type of Claim
      xiDoc.Adm.CoverageLossInfo.PolicyType = ed2.Adm.CoverageLossInfo.PolicyType;

      // company header
      CompanyHeaderDoc companyHdrDoc;

      ICompanyHeader company = ed2.Xm8Tables.CompanyHeader;

      // The header is looked up by the company header value already in the copy's ClaimInfo; when
      // Get returns false, Prm.CompanyHeader keeps whatever Assign left there.
      if (company.Get(company.Profile, xiDoc.ClaimInfo.CompanyHeader, out companyHdrDoc))
      {
        xiDoc.Prm.CompanyHeader = companyHdrDoc;
      }

      // claim info header
      xiDoc.ClaimInfo.UserID = ed2.Info.User;
      xiDoc.ClaimInfo.DateCreated = new XWDateTime(true, Core.Sys.SaveFormat.DateTime);
      // DateCreated is built fresh, while the last-modified time is copied from the source
      // estimate.
      xiDoc.ClaimInfo.DateLastModified = ed2.Info.DateTimeLastModified;
      xiDoc.ClaimInfo.FileNotes = "";

      // estimate header
      xiDoc.XNetInfo.TransactionID = ed2.XNetInfo.TransactionID;

      // Phone
      Ixrerio.Data.Contact.PhoneDoc primaryPhone;
      // Only the number and extension of the source's primary phone are copied; if the source has
      // none, the copy's phones are left as Assign made them.
      ed2.Client.ContactMethods.GetPrimaryPhone(out primaryPhone);

      if (primaryPhone != null)
      {
        // Find or create phone
        Ixrerio.Data.Contact.PhoneDoc destPhone;
        xiDoc.Client.ContactMethods.GetPrimaryPhone(out destPhone);
        bool obtainedPhone = (destPhone != null);

        // Find-or-create: an existing primary phone on the copy is overwritten in place, otherwise
        // a new Home phone is filled first and added afterwards.
        if (!obtainedPhone)
        {
          destPhone = new Ixrerio.Data.Contact.PhoneDoc();
          destPhone.Type = "Home";
        }

        destPhone.PhoneUnformatted = primaryPhone.PhoneUnformatted;
        destPhone.Extension = primaryPhone.Extension;

        if (!obtainedPhone)
        {
          xiDoc.Client.ContactMethods.AddPhone(destPhone);
        }
      }

      // Address
      Ixrerio.Data.Contact.AddressDoc primaryAddress = null;
      ed2.Client.Addresses.GetPrimary(out primaryAddress);

      // The client name is copied only when the source has a primary address.
      if (primaryAddress != null)
      {
        xiDoc.Client.Name = ed2.Client.Name;

        Ixrerio.Data.Contact.AddressDoc destAddress = null;
        xiDoc.Client.Addresses.GetPrimary(out destAddress);
        bool obtainedAddress = (destAddress != null);

        if (!obtainedAddress)
        {
          destAddress = new Ixrerio.Data.Contact.AddressDoc();
          destAddress.Type = "Home";
        }
        destAddress.Street = primaryAddress.Street;
        destAddress.Street2 = primaryAddress.Street2;
        destAddress.Street3 = primaryAddress.Street3;
        destAddress.City = primaryAddress.City;
        destAddress.State = primaryAddress.State;
        destAddress.Postal = primaryAddress.Postal;
        // Only two countries survive: USA stays USA, and any other value, including an unset one,
        // becomes CANADA.
        destAddress.Country = (primaryAddress.Country == CountryType.USA) ? CountryType.USA : CountryType.CANADA;

        if (!obtainedAddress)
        {
          xiDoc.Client.Addresses.Add(destAddress);
        }
      }

      // send info to XactInfoSpecific
      xiDoc.XactInfo.IsCollaboration = true; // Set IsCollab = true all times we send from Estimate project
      // A fixed sponsor flag and sponsor code are written on every outgoing copy.
      xiDoc.XactInfo.Sponsor.UseSponsor = "yes";
      xiDoc.XactInfo.Sponsor.SponsorCode = "contents_48";

      return xiDoc;
    }

    /// <summary>
    /// Packages the estimate (and an optional report) into the outbox
    /// to eventually be sent on to the recipient.
    /// </summary>
    /// <returns>Returns true if the package was placed in the outbox.</returns>
    private static bool PackageXIIntoOutbox(EstimateDoc xiDoc, IXm8State xm8State, string reportFileName, out string stamp)
    {
      SmartObject estimatesObj = new SmartObject(SmartObjectTypeEnum.Estimate, xm8State);

      // The package is addressed to SmartObject.XactNetHome only.
      estimatesObj.Recipients.Add(SmartObject.XactNetHome);

      PropertyList props = estimatesObj.Properties;

      props.SetValue(PropertyID.ClaimNum, xiDoc.Info.ProjCode);
      // TransactionID is first set to the project code and then set again from the XNet
      // transaction ID; the later call passes false as its third argument.
      props.SetValue(PropertyID.TransactionID, xiDoc.Info.ProjCode);
      // Joins profile code and profile name with a dash, e.g. "P1" and "Home" give "P1-Home".
      string xmUsrNumber = xiDoc.Info.ProfileCode + "-" + xm8State.Xm8Tables.ProfileName;
      props.SetValue(PropertyID.XactnetUserNumber, xmUsrNumber);
	  props.SetValue(PropertyID.TransactionID, xiDoc.XNetInfo.TransactionID, false);
      props.SetValue(PropertyID.TransactionID2, xiDoc.XNetInfo.TransactionID2, false);

      string claim = xiDoc.Adm.CoverageLossInfo.GetClaimUnformatted(xm8State.IsAvailable(AvailableEnum.CL_HTP));
      props.SetValue(PropertyID.ClaimNumberUnformatted, claim, false);

      string zipFileName = null;

      try
      {
        xiDoc.DoubleZip = false;

        // GetTempFileName creates an empty temp file and returns its path; the save then writes
        // the zip over it.
        zipFileName = Path.GetTempFileName();

        // On a failed save the method returns false with a null stamp. The finally block still
        // runs and deletes again, which is harmless because File.Delete does not throw for a
        // missing file.
        if (!((XactDoc)xiDoc).Save(zipFileName, true))
        {
          File.Delete(zipFileName);

          stamp = null;

          return false; 
        }

        estimatesObj.Files.Add(new AttachedFile(zipFileName, "ZIP", "001", true, false));

        if (!String.IsNullOrEmpty(reportFileName)) // if present attach report
        {
          estimatesObj.Files.Add(new AttachedFile(reportFileName, "PDF", "pdf", false, false));
        }

        // Create runs inside the try, so the temp zip and report still exist while the package is
        // built; finally deletes both afterwards, even when Create throws.
        estimatesObj.Create(DirectoryType.Outbox, xm8State.CoreTables);
      }
      finally
      {
        if (zipFileName != null)
          File.Delete(zipFileName);

        // The report file is deleted whether or not packaging succeeds, so the caller must not
        // reuse it.
        if (!String.IsNullOrEmpty(reportFileName))
          File.Delete(reportFileName);
      }

      // Read only after Create succeeds; if Create throws, the exception leaves after cleanup and
      // stamp is never assigned.
      stamp = estimatesObj.Record.Stamp;

      return true;
    }

    /// <summary>
    /// Replaces the line breaks in the message with <BR>.
    /// </summary>
    private static string FormatMessageProperly(string message)
    {
      // Only the CRLF pair is replaced: "a\r\nb" becomes "a<BR>b", but a lone "\n" or "\r" is left
      // as it is.
      message = message.Replace("\r\n", "<BR>");
      return message;
    }

    #endregion

    #region Send XI Downloads to Estimate

    /// <summary>
    /// Stops at the first download whose HasBeenImported is false; an empty collection gives false.
    /// </summary>
    public static bool HasPendingXactInfoDownloads(EstData ed)
    {
      XIDownloadDoc doc;
      XIDownloadsDoc xiDownloadsDoc = ed.XIDownloadsDoc;

      if (xiDownloadsDoc.GetFirst(out doc))
      {
        do
        {
          if (!doc.HasBeenImported) { return true; }
        } while (xiDownloadsDoc.GetNext(ref doc));
      }

      return false;
    }

    /// <summary>
    /// Imports each pending download through a fresh instance, so no _curParentGrp value carries
    /// over from this one. A second call skips downloads already flagged by
    /// ImportDownloadIntoProject.
    /// </summary>
    public void ImportNewXIDownloadsIntoProject(EstData ed)
    {
      XactInfoCollaborationBusi xiCB = new XactInfoCollaborationBusi();

      XIDownloadDoc doc;
      XIDownloadsDoc xiDownloadsDoc = ed.XIDownloadsDoc;

      if (xiDownloadsDoc.GetFirst(out doc))
      {
        do
        {
          if (!doc.HasBeenImported)
          {
            xiCB.ImportDownloadIntoProject(doc, ed);
          }
        } while (xiDownloadsDoc.GetNext(ref doc));
      }
    }

    #region Fields

    /// <summary>
    /// Relative XPath names, so SelectNodes matches only direct children named ITEM or GROUP of the
    /// node it is run on.
    /// </summary>
    private const string ITEM_PATH = "ITEM";
    private const string GROUP_PATH = "GROUP";

    private const string TAG_ITEM_ID = "id";
    private const string TAG_TYPE = "type";
    private const string TAG_ITEM_CODE = "itemCode";
    private const string TAG_DESC = "desc";
    private const string TAG_PURCH_DATE = "purchDate";
    private const string TAG_ANNUAL_DEPR = "annualDepr";
    private const string TAG_MAX_DEPR = "maxDepr";
    private const string TAG_QTY = "qty";
    private const string TAG_PRICE = "price";

    private const string TAG_MIL_GRP_ID = "milGroupID";
    private const string TAG_MIL_ITEM_ID = "milItemID";
    private const string TAG_MIL_STORE_ID = "milStoreID";

    /// <summary>
    /// The last character is the action and the rest is split into category and selector, e.g. "+"
    /// and "USRMISC".
    /// </summary>
    private const string DEFAULT_ITEM_CODE = "USRMISC+";
    /// <summary>
    /// Leap days are ignored: 730 days gives an age of 2.0 years.
    /// </summary>
    private const double DAYS_IN_YEAR = 365d;

    /// <summary>
    /// The grouping whose children IsChildNameUnique checks; AddChildrenAndItems resets it on every
    /// loop pass because its recursive call changes it.
    /// </summary>
    private GroupingDoc _curParentGrp;

    #endregion

    public void ImportDownloadIntoProject(XIDownloadDoc downloadDoc, EstData estData)
    {
      //load the downloaded groupings and items
      XmlDocument ssDoc = new XmlDocument();
      // With no resolver, LoadXml does not fetch external DTDs or entities.
      ssDoc.XmlResolver = null;
      // Malformed XML throws XmlException here, before any grouping is added, so the download
      // stays unimported.
      ssDoc.LoadXml(downloadDoc.XML);

      XWDateTime downloadDateTime = downloadDoc.DownloadDateTime;

      GroupingDoc rootGrp = new GroupingDoc();
      // Points the uniqueness check at the estimate root, so the new dated code does not clash
      // with an existing top-level grouping code.
      _curParentGrp = estData.RootGroup;
      rootGrp.Code = Uniquify.MakeUnique(downloadDateTime.ToShortDateString(), 12, IsChildNameUnique);
      rootGrp.Desc = RS.DEFAULT_IMPORT_ADDED;
      rootGrp.ID = estData.NextAvailGrpID;

      // Items and child groupings are added only when the new root grouping is accepted. The
      // download is marked imported at the end in either case.
      if (estData.AddNewGroup(estData.RootGroup, null, rootGrp))
      {
        AddItems(ssDoc.SelectNodes(ITEM_PATH), rootGrp, estData);
        AddChildrenAndItems(ssDoc.SelectNodes(GROUP_PATH), rootGrp, estData);
      }

      downloadDoc.HasBeenImported = true;
    }

    #region Helper Methods

    private static void AddItems(XmlNodeList itemNodes, GroupingDoc toGrp, EstData estData)
    {
      foreach (XmlNode itemNode in itemNodes)
      {
        TransferItemDoc itemDoc = GetItemDocFromXIItemDoc(itemNode, estData);
        // Each item takes the next free line item ID and is appended to the end of the target
        // grouping as a standard insert.
        estData.LIN_AppendItem(toGrp.ID, estData.NextAvailLinID, itemDoc, 0, LinInsertSource.Standard, true);
      }
    }

    private void AddChildrenAndItems(XmlNodeList grpNodes, GroupingDoc parentGroup, EstData estData)
    {
      // recursively add child Groups and items to them...
      foreach (XmlNode grpNode in grpNodes)
      {
        GroupingDoc newGrp = new GroupingDoc();
        _curParentGrp = parentGroup;
        // A GROUP node without a name attribute throws NullReferenceException here.
        newGrp.Code = Uniquify.MakeUnique(grpNode.Attributes["name"].Value, 12, IsChildNameUnique);
        newGrp.Desc = RS.DEFAULT_IMPORT_ADDED;
        newGrp.ID = estData.NextAvailGrpID;

        if (estData.AddNewGroup(parentGroup, null, newGrp))
        {
          AddItems(grpNode.SelectNodes(ITEM_PATH), newGrp, estData);
          AddChildrenAndItems(grpNode.SelectNodes(GROUP_PATH), newGrp, estData);
        }
      }
    }

    private static TransferItemDoc GetItemDocFromXIItemDoc(XmlNode xiItemNode, EstData estData)
    {
      TransferItemDoc transferDoc = TransferItemDoc.Create();

      // The type attribute is required; a missing one throws NullReferenceException, unlike the
      // optional attributes read below.
      string itemType = xiItemNode.Attributes[TAG_TYPE].Value;

      // A missing or empty itemCode falls back to DEFAULT_ITEM_CODE.
      string strItemCode = GetAttributeValue(TAG_ITEM_CODE, xiItemNode, DEFAULT_ITEM_CODE);
      string itemID = GetAttributeValue(TAG_ITEM_ID, xiItemNode, string.Empty);

      string cat, sel, act;
      if (string.IsNullOrEmpty(strItemCode))
      {
        cat = MiscStrings.MILCategoryCode;
        sel = "MISC";
        act = "+";
      }
      else
      {
        ExtractItemCodePieces(strItemCode, out cat, out sel, out act);  // split act off and use the rest (cat and sel) for this case
      }

      string desc = GetAttributeValue(TAG_DESC, xiItemNode, "");

      DateTime purchaseDate = GetDateTimeAttributeValue(TAG_PURCH_DATE, xiItemNode, DateTime.MinValue);
      double itemAge = 0;

      // Age stays 0 for a missing or unparsable date, for today, and for any future date.
      if (purchaseDate != DateTime.MinValue)
        if (purchaseDate < DateTime.Today)
          itemAge = GetItemAge(purchaseDate);

      double annualDepr = GetDoubleAttributeValue(TAG_ANNUAL_DEPR, xiItemNode, 0);

      double lifeExpectancy = 0;
      // Life expectancy is computed only for a positive annual depreciation; zero or negative
      // leaves it 0.
      if (SysMath.CompareDoubles(annualDepr, 0) > 0)
        lifeExpectancy = Item.GetCorrectedLifeExpectancy(annualDepr, true);

      // When absent, maximum depreciation defaults to 1 and quantity to the string "1"; the
      // quantity is passed on unparsed.
      double maxDepr = GetDoubleAttributeValue(TAG_MAX_DEPR, xiItemNode, 1);

      string qty = GetAttributeValue(TAG_QTY, xiItemNode, "1");
      double unitPrice = GetDoubleAttributeValue(TAG_PRICE, xiItemNode, 0);

      // Each of these IDs is -1 when the attribute is absent or not a valid decimal.
      decimal milGroupID = GetDecimalAttributeValue(TAG_MIL_GRP_ID, xiItemNode, -1);
      decimal milItemID = GetDecimalAttributeValue(TAG_MIL_ITEM_ID, xiItemNode, -1);
      decimal milStoreID = GetDecimalAttributeValue(TAG_MIL_STORE_ID, xiItemNode, -1);

      SearchResultItem srItem = new SearchResultItem();
      srItem.GroupID = milGroupID;
      srItem.VendorID = milStoreID;
      srItem.ItemID = milItemID;
      
      transferDoc.GetFromXactInfoItemData(estData.Xm8State, estData, itemID, itemType, desc, unitPrice, qty, estData.Adm.CoverageLossInfo.Coverages, cat, sel, act, itemAge, maxDepr, srItem, estData.Xm8Tables, lifeExpectancy);

      return transferDoc;
    }

    #region Helper Functions

    private bool IsChildNameUnique(string childName)
    {
      // The comparison below ignores case, so "Kitchen" and "KITCHEN" count as the same code; a
      // parent with no children accepts any name.
      childName = childName.ToUpper();

      GroupingDoc grp;
      if (_curParentGrp.GetFirst(out grp)) // Root children should also be checked
      {
        do
        {
          if (String.Compare(grp.Code, childName, true) == 0)
          { return false; }
        } while (_curParentGrp.GetNext(ref grp));
      }

      return true;
    }

    private static double GetItemAge(DateTime purchaseDate)
    {
      return (DateTime.Today - purchaseDate).TotalDays / DAYS_IN_YEAR;
    }

    private static void ExtractItemCodePieces(string itemCode, out string cat, out string sel, out string act)
    {
      // The action is the last character: "ABCDEF+" gives act "+", and "ABCDEF" goes on to
      // Item.ExtractCodePieces. An empty code makes Substring throw.
      int lastCharPos = itemCode.Length - 1;
      act = itemCode.Substring(lastCharPos); //last character is the Action
      itemCode = itemCode.Substring(0, lastCharPos);  // seperates the cat and sel from the act
      Item.ExtractCodePieces(itemCode, out cat, out sel);
    }

    private static DateTime GetDateTimeAttributeValue(string attrName, XmlNode node, DateTime defaultValue)
    {
      string val = GetAttributeValue(attrName, node, null);

      if (!String.IsNullOrEmpty(val))
      {
        int day, month, year;

        // The date is read as month/day/year: "03/15/2020" gives March 15, 2020. Fewer than three
        // pieces throws IndexOutOfRangeException, and an impossible date throws from the DateTime
        // constructor.
        string[] pieces = val.Split('/');

        if (SysConvert.StringToInt(pieces[1], out day) &&
            SysConvert.StringToInt(pieces[0], out month) &&
            SysConvert.StringToInt(pieces[2], out year))
        {
          return new DateTime(year, month, day);
        }
      }
      return defaultValue;
    }

    private static decimal GetDecimalAttributeValue(string attrName, XmlNode node, decimal defaultValue)
    {
      string val = GetAttributeValue(attrName, node, null);

      if (val != null)
      {
        decimal dVal;
        // TryParse uses the current culture; on failure a warning is logged and the default is
        // kept.
        if (decimal.TryParse(val, out dVal)) { defaultValue = dVal; }
        else
        {
          Core.Data.Log.WriteLog(LogLevel.Warning, String.Format("Value recieved from XactInfo not in correct decimal format: {0}\n", val));
        }
      }

      return defaultValue;
    }

    private static double GetDoubleAttributeValue(string attrName, XmlNode node, double defaultValue)
    {
      string val = GetAttributeValue(attrName, node, null);
      double dVal;
      if (val != null)
      {
        // An unparsable value is ignored silently and the default is returned, unlike the decimal
        // reader, which logs.
        if (SysConvert.StringToDouble(val, out dVal)) { return dVal; }
      }

      return defaultValue;
    }

    private static string GetAttributeValue(string attrName, XmlNode node, string defaultValue)
    {
      // A missing attribute or an empty value yields defaultValue, so an empty string comes back
      // only when the default itself is empty.
      if (node.Attributes[attrName] != null)
      {
        string val = node.Attributes[attrName].Value;

        if (val == null)
        {val = "";}

        if (val.Length > 0)
        { return val; }
      }
      return defaultValue;
    }

    #endregion

    #endregion

    #endregion
  }
}
