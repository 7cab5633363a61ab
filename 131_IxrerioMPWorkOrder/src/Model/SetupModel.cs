using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.MP.WorkOrder.Presenter;

namespace Ixrerio.MP.WorkOrder.Model
{
#if false // A repeat of ../CategoryItem.cs with fewer members; the models and presenters share that fuller class.
  public class CategoryItem {
  public string Code { get; set; }
  public string Description { get; set; }
}
#endif


public class SetupModel : WorkOrderDataModel
{
  public Action<string> PropertyChanged;
  private string _contractorCodeText;
  private string _contractorNameText;
  private string _primaryContactText;
  private PhoneItem _phoneSelectedItem;
  private string _selectedPhoneNumberLabel;

  public SetupModel (WorkOrderData data)
    : base (data)
  {
    SetupDoc = Data.WorkOrderInfo.SetupInfo;
    PhoneItems = new ObservableCollection<PhoneItem>();
    LoadSelectedCompany (ContDoc);

    if (State.IsAvailable (AvailableEnum.MarginAndMarkup)) {
      MarginAndMarkupVisible = true;
      OverheadProfitVisible = false;
    } else {
      MarginAndMarkupVisible = false;
      OverheadProfitVisible = true;
    }

    // If O&P are zero then hide the overhead and profit fields
    // unless user is IXRERIO-User
    if (data.WorkOrderEDPL.ED.IsAddonsAllZero() && !State.IsAvailable (AvailableEnum.USER_IXRERIO))
      OverheadProfitVisible = false;

    LCMChoice lcmChoice = data.ConnectedEDPL.ED.GetEffectiveLaborCostModel();
    // Labour minimums are hidden under the actual-cost-with-all-hours model; Save then leaves the
    // stored labour minimums unchanged.
    LaborCostModelVisible = lcmChoice != LCMChoice.ActualLabCostWithAllLabHours;
    IsLaborMinimums = lcmChoice != LCMChoice.FixedLabRateWithLabMinimums;

    TotalTaxModel = new CalcBoxModel {
      Format = CalcBoxFormat.Currency,
      DoubleVal = SetupDoc.Taxes,
      MinValue = 0,
      MaxValue = 99999999.00
    };
    LabMinCalcBoxModel = new CalcBoxModel {
      Format = CalcBoxFormat.Currency,
      DoubleVal = SetupDoc.LaborMinimums,
      MinValue = 0,
      MaxValue = 99999999.00
    };
  }


  public void LoadSelectedCompany (ContractorDoc contractorDoc)
  {
    ContractorCodeText = contractorDoc.QuickCode;
    ContractorNameText = contractorDoc.Name;
    PrimaryContactText = contractorDoc.PrimaryContact;
    LoadPhoneTypeCbx (contractorDoc.ContactMethods);
  }

  private void LoadPhoneTypeCbx (ContactMethodsDoc phonesDoc)
  {
    // The phone box is enabled only when a contractor code is present; ContractorCodeText must be
    // non-null here.
    PhoneComboBoxEnabled = ContractorCodeText.Length > 0;

    PhoneItems.Clear();
    PhoneDoc phoneDoc;

    if (phonesDoc.GetFirstPhone (out phoneDoc))
      do {
        PhoneItem phoneItem = new PhoneItem {
          PhoneType = Data.ConnectedEDPL.Translator.PhoneTypeDescToDisplay (phoneDoc.Type)
        };
        // The primary phone is marked with a leading asterisk on its type.
        if (phoneDoc.Primary)
          phoneItem.PhoneType = "*" + phoneItem.PhoneType;

        phoneItem.PhoneNumber = PhoneFormatting.FormatPhone (phoneDoc.PhoneUnformatted,
          phoneDoc.Extension, RS.DEFAULT_PHONE_EXT_SEP, true, phoneDoc.Format);
        PhoneItems.Add (phoneItem);
      } while (phonesDoc.GetNextPhone (ref phoneDoc));

    // The first phone is selected by default; with no phones the previous selection stays.
    if (PhoneItems.Count > 0) {
      PhoneSelectedItem = PhoneItems[0];
      PhoneSelectedIndex = 0;
    }
  }

#region Properties

  [NotNull]
  public CalcBoxModel LabMinCalcBoxModel { get; set; }
  public CalcBoxModel TotalTaxModel { get; set; }
  public SetupInfoDoc SetupDoc { get; set; }

  public double MarginOrOverheadValue
  {
    get { return SetupDoc.Addon1; }
    set { SetupDoc.Addon1 = value; }
  }

  public double MarkupOrProfitValue
  {
    get { return SetupDoc.Addon2; }
    set { SetupDoc.Addon2 = value; }
  }

  public string JobInstructionsText
  {
    get { return SetupDoc.JobInstructions; }
    set { SetupDoc.JobInstructions = value; }
  }

  public bool MarginAndMarkupVisible { get; set; }
  public bool OverheadProfitVisible { get; set; }
  public bool LaborCostModelVisible { get; private set; }
  public bool IsLaborMinimums { get; private set; }

  public bool CumulativeOPChecked
  {
    get { return SetupDoc.CumulativeOP; }
    set { SetupDoc.CumulativeOP = value; }
  }

  public bool MarginChecked
  {
    get { return SetupDoc.IsMargin; }
    set { SetupDoc.IsMargin = value; }
  }

  public string ContractorCodeText
  {
    get { return _contractorCodeText; }
    set
    {
      _contractorCodeText = value;
      if (PropertyChanged != null)
        PropertyChanged ("ContractorCodeText");
    }
  }

  public string ContractorNameText
  {
    get { return _contractorNameText; }
    set
    {
      _contractorNameText = value;
      if (PropertyChanged != null)
        PropertyChanged ("ContractorNameText");
    }
  }

  public string PrimaryContactText
  {
    get { return _primaryContactText; }
    set
    {
      _primaryContactText = value;
      if (PropertyChanged != null)
        PropertyChanged ("PrimaryContactText");
    }
  }

  public ContractorDoc ContDoc
  {
    get { return SetupDoc.Contractor; }
    set { SetupDoc.Contractor = value; }
  }

  public bool PhoneComboBoxEnabled { get; set; }
  public ObservableCollection<PhoneItem> PhoneItems { get; set; }

  public PhoneItem PhoneSelectedItem
  {
    get { return _phoneSelectedItem; }
    set
    {
      _phoneSelectedItem = value;
      // Setting a null item throws, since the label reads its phone number.
      SelectedPhoneNumberLabel = value.PhoneNumber;
      if (PropertyChanged != null)
        PropertyChanged ("PhoneSelectedItem");
    }
  }

  public string SelectedPhoneNumberLabel
  {
    get { return _selectedPhoneNumberLabel; }
    set
    {
      _selectedPhoneNumberLabel = value;
      if (PropertyChanged != null)
        PropertyChanged ("SelectedPhoneNumberLabel");
    }
  }

  public int PhoneSelectedIndex { get; set; }

#endregion Properties


  public void Save ()
  {
    // Taxes are always written back, labour minimums only when their field is shown.
    if (LaborCostModelVisible)
      SetupDoc.LaborMinimums = LabMinCalcBoxModel.DoubleVal;
    SetupDoc.Taxes = TotalTaxModel.DoubleVal;
  }
}

}
