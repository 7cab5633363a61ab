/*
 * Drives the LANNERA sample submission form over a LanneraSubmitModel. Most bound properties read
 * and write the model directly and raise change notifications, while the sample rows are wrapped
 * in LanneraSampleItemViewModel instances. Print preview and send-and-print first validate the
 * form, then write a CustomItemsDoc built from the form and the submitted samples into the
 * estimate, and render through the ShowReport delegate. When the estimate has an XactNet
 * transaction on a non-QR assignment, send also builds a temporary estimate, renders a PDF and
 * posts a smart object carrying a ZIP of that estimate and the PDF. Closing writes the form fields
 * back only when they differ from what is stored.
 */
using Core.MP;
using Core.MP.Presenter;
using Core.MP.XactNet.Presenter;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Core.Sys.MVVM;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Rpt.DataParse;
using Core.Busi.SmartObjects;
using Core.Data;

namespace Ixrerio.MP.EWD.ViewModel
{
  public class LanneraSubmitViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    #region Public Properties

    // Readonly bindings
    [CanBeNull]
    public string CatCode               { get { return _model.CatCode; } }
    [NotNull]
    public string CurrentDate           { get { return DateTime.Now.ToShortDateString(); } }
    [CanBeNull]
    public string LossDate              { get { return _model.LossDate == XWDateTime.MinValue ? String.Empty : _model.LossDate.ToShortDateString(); } }

    // Bindings
    public bool IsSameDayService { get { return _model.IsSameDayService; } set { _model.IsSameDayService = value; OnChange("IsSameDayService"); } }
    public bool IsInvoicedToInsurance { get { return _model.IsInvoicedToInsurance; } set { _model.IsInvoicedToInsurance = value; OnChange("IsInvoicedToInsurance"); } }
    public bool IsInvoicedToThirdParty { get { return _model.IsInvoicedToThirdParty; } set { _model.IsInvoicedToThirdParty = value; OnChange("IsInvoicedToThirdParty"); } }
    public bool IsReturnToServer { get { return _model.IsReturnToServer; } set { _model.IsReturnToServer = value; OnChange("IsReturnToServer"); } }
    [CanBeNull]
    public string InsuranceCompany { get { return _model.InsuranceCompany; } set { _model.InsuranceCompany = value; OnChange("InsuranceCompany"); } }
    [CanBeNull]
    public string ClaimOffice { get { return _model.ClaimOffice; } set { _model.ClaimOffice = value; OnChange("ClaimOffice"); } }
    [CanBeNull]
    public string Adjuster { get { return _model.Adjuster; } set { _model.Adjuster = value; OnChange("Adjuster"); } }
    [CanBeNull]
    public string AdjusterPhone { get { return _model.AdjusterPhone; } set { _model.AdjusterPhone = value; OnChange("AdjusterPhone"); } }
    [CanBeNull]
    public string ThirdPartyCompany { get { return _model.ThirdPartyCompany; } set { _model.ThirdPartyCompany = value; OnChange("ThirdPartyCompany"); } }
    [CanBeNull]
    public string ThirdPartyName { get { return _model.ThirdPartyName; } set { _model.ThirdPartyName = value; OnChange("ThirdPartyName"); } }
    [CanBeNull]
    public string ThirdPartyPhone { get { return _model.ThirdPartyPhone; } set { _model.ThirdPartyPhone = value; OnChange("ThirdPartyPhone"); } }
    [CanBeNull]
    public string ThirdPartyFax { get { return _model.ThirdPartyFax; } set { _model.ThirdPartyFax = value; OnChange("ThirdPartyFax"); } }
    [CanBeNull]
    public string ThirdPartyEmail { get { return _model.ThirdPartyEmail; } set { _model.ThirdPartyEmail = value; OnChange("ThirdPartyEmail"); } }
    /// <summary>
    /// The three CompletedBy flags act as one radio group over a single model value. Each setter
    /// acts only on true, so the false a group sends while unchecking an option never clears the
    /// choice. Only the property that was set raises a notification.
    /// </summary>
    public bool IsCompletedByAdjuster
    {
      get { return _model.CompletedBy == LANNERACompletedBy.Adjuster; }
      set
      {
        if (value)
        {
          _model.CompletedBy = LANNERACompletedBy.Adjuster;
          OnChange("IsCompletedByAdjuster");
        }
      }
    }
    public bool IsCompletedByThirdParty
    {
      get { return _model.CompletedBy == LANNERACompletedBy.ThirdParty; }
      set
      {
        if (value)
        {
          _model.CompletedBy = LANNERACompletedBy.ThirdParty;
          OnChange("IsCompletedByThirdParty");
        }
      }
    }
    public bool IsCompletedByOther
    {
      get { return _model.CompletedBy == LANNERACompletedBy.Other; }
      set
      {
        if (value)
        {
          _model.CompletedBy = LANNERACompletedBy.Other;
          OnChange("IsCompletedByOther");
        }
      }
    }
    [CanBeNull] public string OtherName { get { return _model.OtherName; } set { _model.OtherName = value; OnChange("OtherName"); } }
    [CanBeNull] public string ClaimNumber { get { return _model.ClaimNumber; } }
    [CanBeNull] public string InsuredName { get { return _model.InsuredName; } }
    [CanBeNull] public string LossCityStateZip { get { return _model.LossCityStateZip; } }
    /// <summary>
    /// This setter raises no change notification. It is written through SelectedClaimType.
    /// </summary>
    public LANNERAClaimType ClaimType { get { return _model.ClaimType; } set { _model.ClaimType = value; } }
    /// <summary>
    /// Every value other than Commercial is shown as the residential text.
    /// </summary>
    [NotNull] public string LocationType { get { return _model.LocationType == LANNERALocationType.Commercial ? Data.Res.RS.COMMERCIAL : Data.Res.RS.RESIDENTIAL; } }

    private bool _requirementsVisible;
    private bool _returnToServerOptionEnabled;
    private KeyValuePair<string, LANNERAClaimType> _selectedClaimType;
    public bool RequirementsVisible
    {
      get
      {
        return _requirementsVisible;
      }

      set
      {
        _requirementsVisible = value;
        OnChange("RequirementsVisible");
        // The toggle text is derived from RequirementsVisible, so both notifications are raised.
        OnChange("RequirementsVisibilityToggleText");
      }
    }

    [NotNull]
    public string RequirementsVisibilityToggleText
    {
      get
      {
        return RequirementsVisible ? "Hide Requirements" : "Show Requirements";
      }
    }

    [NotNull]
    public ObservableCollection<KeyValuePair<string, LANNERAClaimType>> ClaimTypes { get; set; }

    [CanBeNull]
    public KeyValuePair<string, LANNERAClaimType> SelectedClaimType
    {
      get
      {
        return _selectedClaimType;
      }

      set
      {
        _selectedClaimType = value;
        // Selecting an entry writes its enum value straight to the model's ClaimType.
        ClaimType = _selectedClaimType.Value;
        OnChange("SelectedClaimType");
      }
    }

    public bool ReturnToServerOptionEnabled
    {
      get
      {
        return _returnToServerOptionEnabled;
      }

      set
      {
        _returnToServerOptionEnabled = value;
        OnChange("ReturnToServerOptionEnabled");
        // Any change to the enabled state also clears IsReturnToServer, so a return choice made
        // earlier does not carry over.
        IsReturnToServer = false;
      }
    }

    [NotNull]
    public ObservableCollection<LanneraSampleItemViewModel> LanneraSampleItems { get; set; }

    // These need to be changed if the lannera requirements text in the uxdoc changes
    [NotNull]
    public string RequirementsText
    {
      get
      {
        // Builds two numbered lists, flooring (four items) and siding (three items), under a
        // heading, using newlines and leading spaces for indentation.
        return Data.Res.RS.SAMPLE_REQUIREMENTS + "\n " +  Data.Res.RS.SAMPLE_REQUIREMENTS_FLOORING + "\n" +
            "   1. " + Data.Res.RS.SAMPLE_REQUIREMENTS_FLOORING_1 + "\n" +
            "   2. " + Data.Res.RS.SAMPLE_REQUIREMENTS_FLOORING_2 + "\n" +
            "   3. " + Data.Res.RS.SAMPLE_REQUIREMENTS_FLOORING_3 + "\n" +
            "   4. " + Data.Res.RS.SAMPLE_REQUIREMENTS_FLOORING_4 + "\n" +
            " " + Data.Res.RS.SAMPLE_REQUIREMENTS_SIDING + "\n" +
            "   1. " + Data.Res.RS.SAMPLE_REQUIREMENTS_SIDING_1 + "\n" +
            "   2. " + Data.Res.RS.SAMPLE_REQUIREMENTS_SIDING_2 + "\n" +
            "   3. " + Data.Res.RS.SAMPLE_REQUIREMENTS_SIDING_3;
      }
    }

    private bool _isPrinting;
    private string _busyContent;
    public bool IsPrinting { get { return _isPrinting; } set { _isPrinting = value; OnChange("IsPrinting"); } }
    [CanBeNull]
    public string BusyContent { get { return _busyContent; } set { _busyContent = value; OnChange("BusyContent"); } }
    [CanBeNull]
    public string SendAndPrintBtnText { get; private set; }
    public bool SendAndPrintBtnVisible { get; private set; }
    [NotNull]
    public RelayCommand CloseCommand { get; private set; }
    [NotNull]
    public RelayCommand SendAndPrintCommand { get; private set; }
    [NotNull]
    public RelayCommand PrintPreviewCommand { get; private set; }
    [NotNull]
    public RelayCommand ToggleRequirementsVisibilityCommand { get; private set; }
    #endregion

    #region Public Methods
    public LanneraSubmitViewModel([NotNull] LanneraSubmitModel model)
    {
      CloseCommand = new RelayCommand(CloseView);
      SendAndPrintCommand = new RelayCommand(SendAndPrint);
      PrintPreviewCommand = new RelayCommand(PrintPreview);
      ToggleRequirementsVisibilityCommand = new RelayCommand(ToggleRequirementsVisibility);

      // The model must be set before ClaimTypes and SelectedClaimType are built, because both read
      // the model through ClaimType.
      _model = model;
      var profileCode = _model.Xm8State.ProfileCode;
      ClaimTypes = new ObservableCollection<KeyValuePair<string, LANNERAClaimType>>
      {
        new KeyValuePair<string, LANNERAClaimType>(CustomItemsDoc.GetClaimTypeDesc(LANNERAClaimType.Fire, profileCode), LANNERAClaimType.Fire),
        new KeyValuePair<string, LANNERAClaimType>(CustomItemsDoc.GetClaimTypeDesc(LANNERAClaimType.Misc, profileCode), LANNERAClaimType.Misc),
        new KeyValuePair<string, LANNERAClaimType>(CustomItemsDoc.GetClaimTypeDesc(LANNERAClaimType.Construction, profileCode), LANNERAClaimType.Construction),
        new KeyValuePair<string, LANNERAClaimType>(CustomItemsDoc.GetClaimTypeDesc(LANNERAClaimType.Service, profileCode), LANNERAClaimType.Service)
      };
      // Preselects the entry that matches the model's claim type. If none matches, FirstOrDefault
      // yields a default pair, and its Value is written back through the setter.
      SelectedClaimType = ClaimTypes.FirstOrDefault(c => c.Value == ClaimType);

      LanneraSampleItems = new ObservableCollection<LanneraSampleItemViewModel>();
      foreach(var lanneraSampleItem in _model.LanneraSampleItems.Select(lanneraSampleItemModel => new LanneraSampleItemViewModel(lanneraSampleItemModel))) {
        LanneraSampleItems.Add(lanneraSampleItem);
      }

      // Upload is enabled only when the estimate has a non-empty XactNet transaction ID and is an
      // assignment that is not a QR assignment. The button text follows that choice.
      _canUploadToXactNet = _model.EstData.XNetInfo.TransactionID.Length > 0 &&
        _model.EstData.Info.IsAsgn && !_model.EstData.Info.IsQRAsgn;

      SendAndPrintBtnVisible = true;
      SendAndPrintBtnText = _canUploadToXactNet ? "Send and Print" : "Print";

      // The callback sets ReturnToServerOptionEnabled, which also resets IsReturnToServer to false
      // whenever the result arrives.
      _model.Xm8State.IsAvailableAsync(Core.Interface.ITables.AvailableEnum.CanReturnToSFXCORErequestor,
          result =>
          {
            // If result is true, that indicates that we do not have the ability to return
            // to server and we display the option
            ReturnToServerOptionEnabled = !result;
          });

    }

    private void CloseView()
    {
      // The edited form is saved back only when it differs from the stored custom items, so
      // closing without edits does not mark the estimate as changed.
      // The sample items already stored (by a send, a print or a preview) are kept with their IDs.
      var currentCustomItemsDoc = _model.EstData.CustomItems;
      // The new doc holds only the form fields. The loop copies every existing custom item into
      // it, so the comparison covers header and items together.
      var updatedCustomItemsDoc = GetUpdatedBaseCustomItemsDoc();
      foreach (CustomItemDoc customItemDoc in currentCustomItemsDoc)
        updatedCustomItemsDoc.Add(new CustomItemDoc(customItemDoc));
      if (CustomItemsDoc.IsDifferent(currentCustomItemsDoc, updatedCustomItemsDoc))
      {
        _model.EstData.CustomItems = updatedCustomItemsDoc;

        _model.EstData.Changed = true;
      }

      FinishWithViewModel(null);
    }

    private void SendAndPrint()
    {
      // On failure ValidateFields has already shown the warning, and nothing in the estimate is
      // changed.
      if (!ValidateFields())
      {
        return;
      }

      IsPrinting = true;
      // Both branches store custom items that include the samples. Only the upload path stamps
      // LANNERA IDs onto the matching summary items.
      if (_canUploadToXactNet)
      {
        BusyContent = "Uploading to XactNet...";
        SendToXactNet();
      }
      else
      {
        _model.EstData.CustomItems = GetUpdatedCustomItems(false);
      }

      BusyContent = "Printing...";
      // Printing runs after any upload and then closes the view, which keeps the sample items just
      // set.
      SysFunc.RunFunc(ShowReport, _model.EstData, PrintFormat.Print);
      // CloseView compares against the custom items just stored, which include the samples, and
      // finishes the view before IsPrinting is cleared.
      CloseView();
      IsPrinting = false;
    }

    private void PrintPreview()
    {
      if (!ValidateFields())
      {
        return;
      }

      IsPrinting = true;
      BusyContent = "Generating Report...";
      // Preview replaces the estimate's custom items with the form contents, sample items
      // included, but does not set Changed. CloseView keeps those sample items.
      _model.EstData.CustomItems = GetUpdatedCustomItems(false);
      // The report is rendered from the live estimate, which now holds the form contents.
      SysFunc.RunFunc(ShowReport, _model.EstData, PrintFormat.Preview);
      IsPrinting = false;
    }

    private void ToggleRequirementsVisibility()
    {
      RequirementsVisible = !RequirementsVisible;
    }
    #endregion

    #region Public members
    /// <summary>
    /// Supplied by the owner of the view model and called through SysFunc.RunFunc with the estimate
    /// and a print format. For the PDF format its result is used as the path of the rendered file,
    /// and an empty string means no file.
    /// </summary>
    public Func<EstData, PrintFormat, string> ShowReport; 
#endregion
    #region Private Fields
    private LanneraSubmitModel _model;
    private bool _canUploadToXactNet;
    #endregion
    #region Private Methods
    [NotNull]
    private CustomItemsDoc GetUpdatedCustomItems(bool setLanneraIDs)
    {
      var customItemsDoc = GetUpdatedBaseCustomItemsDoc();
      // Appends one custom item per sample flagged for submission to the base doc.
      AddIndividualCustomItemDocs(ref customItemsDoc, setLanneraIDs);

      return customItemsDoc;
    }

    [NotNull]
    private CustomItemsDoc GetUpdatedBaseCustomItemsDoc()
    {
      // AdjusterFax and AdjusterEmail have no form fields, so they are carried over from the
      // estimate's current custom items. TodaysDate is stamped fresh on every build.
      var customItemsDoc = new CustomItemsDoc
      {
        CatCode = CatCode,
        Express = IsSameDayService,
        TodaysDate = new XWDateTime(true),
        InvoiceToInsurance = IsInvoicedToInsurance,
        InvoiceToThirdParty = IsInvoicedToThirdParty,
        DateOfLoss = _model.LossDate,
        InsuredName = InsuredName,
        ClaimNumber = ClaimNumber,
        InsuranceCompany = InsuranceCompany,
        LocationType = _model.LocationType,
        ClaimOffice = ClaimOffice,
        ClaimType = ClaimType,
        CompletedBy = _model.CompletedBy,
        OtherCompletedBy = OtherName,
        City = _model.City,
        State = _model.State,
        Zip = _model.Zip,
        Adjuster = Adjuster,
        AdjusterPhone = AdjusterPhone,
        AdjusterFax = _model.EstData.CustomItems.AdjusterFax,
        AdjusterEmail = _model.EstData.CustomItems.AdjusterEmail,
        ThirdParty = ThirdPartyName,
        ThirdPartyCompany = ThirdPartyCompany,
        ThirdPartyPhone = ThirdPartyPhone,
        ThirdPartyFax = ThirdPartyFax,
        ThirdPartyEmail = ThirdPartyEmail,
        ServerOwned = IsReturnToServer,
      };

      return customItemsDoc;
    }

    private void AddIndividualCustomItemDocs([NotNull] ref CustomItemsDoc customItemsDoc, bool setLanneraIDs)
    {
      // IDs are handed out consecutively from a local copy of NextAvailLanneraID. For example,
      // with a start of 7 and rows flagged true, false, true, the two submitted items get 7 and 8.
      var nextAvailLanneraID = _model.EstData.NextAvailLanneraID;
      foreach(var lanneraSampleItem in LanneraSampleItems) {
        // Rows not flagged for submission are skipped and use up no ID.
        if(lanneraSampleItem.IsSampleSubmission) {
          var customItemDoc = new CustomItemDoc
          {
            CompanyID = "LANNERA", // The string "LANNERA" is not translated into other langauges. It is left in english. This should not be changed.
            Color = lanneraSampleItem.SampleColor,
            Note = lanneraSampleItem.Notes,
            Unit = lanneraSampleItem.UnitOfMeasurement,
            Cat = lanneraSampleItem.Category,
            Sel = lanneraSampleItem.Selection,
            SampleType = lanneraSampleItem.SampleType,
            Desc = lanneraSampleItem.SampleDescription,
            Room = lanneraSampleItem.RoomName,
            LaborRate = lanneraSampleItem.LaborRate,
            AsbestosTest = lanneraSampleItem.IsTestingForAsbestos,
            AreaOfLoss = lanneraSampleItem.LossArea,
            LanneraID = nextAvailLanneraID
          };
          nextAvailLanneraID++;

          // Only the send path (setLanneraIDs true) stamps IDs onto the summary items. Preview builds
          // the same custom items without touching the sum items.
          if(setLanneraIDs) {
            SumItemDoc sumItemDoc;
            // When the SumID is not found, no summary item is stamped, but the custom item is
            // still added.
            if(_model.EstData.Get(lanneraSampleItem.SumID, out sumItemDoc)) {
              sumItemDoc.LanneraID = customItemDoc.LanneraID;
            }
          }

          customItemsDoc.Add(customItemDoc);
        }
      }
    }

    /// <summary>
    /// Every check runs and every missing field is collected, so the user sees all problems in one
    /// warning rather than only the first. Fields that depend on an invoice option are required
    /// only when that option is checked.
    /// </summary>
    private bool ValidateFields()
    {
      var invalidFields = new StringBuilder();

      // Validate top level parameters in order of appearance
      CheckValidationError((IsInvoicedToInsurance && string.IsNullOrWhiteSpace(AdjusterPhone)), "Adjuster Phone Number", ref invalidFields);
      CheckValidationError((IsInvoicedToThirdParty && string.IsNullOrWhiteSpace(ThirdPartyCompany)), "Contractor/Other Company", ref invalidFields);
      CheckValidationError((IsInvoicedToThirdParty && string.IsNullOrWhiteSpace(ThirdPartyName)), "Contractor/Other Name", ref invalidFields);
      CheckValidationError((IsInvoicedToThirdParty && string.IsNullOrWhiteSpace(ThirdPartyPhone)), "Contractor/Other Number", ref invalidFields);

      CheckValidationError(string.IsNullOrWhiteSpace(ClaimNumber), "Claim Number", ref invalidFields);
      CheckValidationError(string.IsNullOrWhiteSpace(InsuredName), "Insured Name", ref invalidFields);
      CheckValidationError(string.IsNullOrWhiteSpace(LossCityStateZip), "City/St/Zip of Loss", ref invalidFields);
      CheckValidationError(string.IsNullOrWhiteSpace(LocationType), "Location Type", ref invalidFields);

      // Validate sample items parameters
      foreach(var lanneraSampleItem in LanneraSampleItems) {
        // Each sample row appends its own missing fields to the same builder.
        lanneraSampleItem.ValidateFields(ref invalidFields);
      }

      if(invalidFields.Length > 0)
      {
        SendWarning("The following information must be filled out prior to generating the report:\n\t" + invalidFields);
      }

      // The result is true only when no check appended anything.
      return invalidFields.Length == 0;
    }

    /// <summary>
    /// Appends the description only when the condition is true, with a newline-and-tab separator
    /// before every entry except the first. For example, missing Claim Number and Insured Name
    /// produce "Claim Number\n\tInsured Name", and the warning prefix ending in "\n\t" puts each
    /// entry on its own indented line.
    /// </summary>
    private static void CheckValidationError(bool condition, [NotNull] string fieldDescription, [NotNull] ref StringBuilder invalidFields)
    {
      if (!condition)
        return;

      if(invalidFields.Length > 0)
      {
        invalidFields.Append("\n\t");
      }

      invalidFields.Append(fieldDescription);
    }
    private void SendToXactNet()
    {
        // The live estimate gets the custom items with their new LANNERA IDs first, so the
        // temporary copy below and the later print both see them.
        _model.EstData.CustomItems = GetUpdatedCustomItems(true);
        // Here we create a modified temporary EstData doc.
        var tempEstData = new EstData(_model.Xm8State)
        {
            CustomItems = new CustomItemsDoc(_model.EstData.CustomItems),
            XNetInfo =
            {
                TransactionID = _model.EstData.XNetInfo.TransactionID
            },
            Info =
            {
                ProfileCode = _model.EstData.Info.ProfileCode,
                ProjectGUID = _model.EstData.Info.ProjectGUID
            }
        };
        // The PDF is rendered from the temporary estimate. An empty path means there is nothing to
        // attach or delete.
        var reportPdfPath = SysFunc.RunFunc(ShowReport, tempEstData, PrintFormat.PDF);

        // Setup the smart object
        var updateObject = new LanneraItemsUpdate(_model.Xm8State)
        {
            ClaimNumber = tempEstData.CustomItems.ClaimNumber,
            ItemName = "LANNERA Submit Form",
            Profile = _model.Xm8State.ProfileCode,
            TransactionID = tempEstData.XNetInfo.TransactionID,
            TransactionID2 = tempEstData.XNetInfo.TransactionID2,
            Internal = "TRACOMP  2220005",
            Recipients = {SmartObject.XactNetHome}
        };

        // Return the item to the requestor that sent the assignment when it is server owned
        if(_model.EstData.Xm8State.CompanyType != CompanyTypeEnum.SFRegional &&
            _model.EstData.Info.IsAsgn &&
            _model.EstData.Info.SystemID.Length > 0 &&
            !_model.EstData.Info.IsFieldAsgn &&
            _model.EstData.Info.AsgnCode.CompareTo("XCORESTX") != 0 &&
            _model.EstData.CustomItems.ServerOwned)
        {
            updateObject.Properties.Add(new Property(PropertyID.Recipient, "Recipient Change To SF Regional"));
        }

        // Attach ZIP and PDF
        var temp = XwFilename.GetNewTempFilename();

        tempEstData.DoubleZip = false;
        // The temporary estimate is saved to a new temp file, which becomes the ZIP attachment.
        tempEstData.Save(temp.ToString(), true);
        tempEstData.DoubleZip = false;

        // Both attachments are registered before Create, which builds the smart object from them.
        updateObject.Files.Add(new AttachedFile(temp.ToString(), "ZIP", "001", false, true));

        if (reportPdfPath.Length > 0) // If report path exists, then attach it
        {
            updateObject.Files.Add(new AttachedFile(reportPdfPath, "", "PDF", false, true));
        }
        // Create smart object
        updateObject.Create(DirectoryType.Processing, tempEstData.Xm8Tables.Core);

        // Cleanup Zip file and pdf
        File.Delete(temp.ToString());
        // The temp ZIP and the PDF are deleted only after Create has run.
        if(reportPdfPath.Length > 0)
        {
            File.Delete(reportPdfPath);
        }
    }
    #endregion
  }
}
