/*
 * Backs a dialog for choosing a claim status, exposing it both as an enum and as localized display
 * text from one list. EnumToString and StringToEnum translate through the same resource strings,
 * so every list entry maps back to its own enum value. OK and Cancel set DialogResult to true or
 * false and then close the window.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Sys.MVVM;
using Ixrerio.Data.ProjDoc;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.ViewModel
{
  public class ClaimStatusSelectorViewModel : ViewModelDialog<ViewModelBaseEventArgs>
  {
    public ClaimStatusEnum StatusSelection { get; set; }
    public List<string> StatusList { get; set; }
    /// <summary>
    /// This is the binding path for the text list: getting maps the enum to its resource string,
    /// and setting maps the text back. Text that matches no status becomes None.
    /// </summary>
    public string StatusSelectionText
    {
      get { return EnumToString(StatusSelection); }
      set { StatusSelection = StringToEnum(value); }
    }

    public ButtonListModel Buttons { get; set; }

    public ClaimStatusSelectorViewModel(ClaimStatusEnum selection)
    {
      StatusList = ClaimStatusList();
      StatusSelection = selection;

      Buttons = new ButtonListModel();
      Buttons.CreateButton(new ButtonController(true, Core.Data.Res.RS.OK, OkClick));
      Buttons.CreateButton(new ButtonController(true, Core.Data.Res.RS.CANCEL, CancelClicks));
      Buttons.ListOrientation = Orientation.Horizontal;
    }

    /// <summary>
    /// The order here is the display order, with None last.
    /// </summary>
    public static List<string> ClaimStatusList()
    {
      return new List<string>()
             {
               EnumToString(ClaimStatusEnum.Repudiated),
               EnumToString(ClaimStatusEnum.CashSettled),
               EnumToString(ClaimStatusEnum.Withdrawn),
               EnumToString(ClaimStatusEnum.Policy),
               EnumToString(ClaimStatusEnum.SupplierAppointed),
               EnumToString(ClaimStatusEnum.None),
             };
    }

    public static string EnumToString(ClaimStatusEnum item)
    {
      var claimStatus = item;

      switch (claimStatus)
      {
        case ClaimStatusEnum.Repudiated:
          return RS.CLAIM_STATUS_REPUDIATED;
        case ClaimStatusEnum.CashSettled:
          return RS.CLAIM_STATUS_CASH_SETTLED;
        case ClaimStatusEnum.Withdrawn:
          return RS.CLAIM_STATUS_WITHDRAWN;
        case ClaimStatusEnum.Policy:
          return RS.CLAIM_STATUS_UNDER_POLICY;
        case ClaimStatusEnum.SupplierAppointed:
          return RS.CLAIM_STATUS_SUPPLIER_APPOINTED;
        // Any value without its own case, None included, maps to the none text.
        default:
          return RS.CLAIM_STATUS_NONE;
      }
    }

    /// <summary>
    /// Matches by exact string equality against the current resource strings, so text that differs
    /// in casing or spacing falls back to None.
    /// </summary>
    public static ClaimStatusEnum StringToEnum(string item)
    {
      if (item == RS.CLAIM_STATUS_REPUDIATED) return ClaimStatusEnum.Repudiated;
      if (item == RS.CLAIM_STATUS_CASH_SETTLED) return ClaimStatusEnum.CashSettled;
      if (item == RS.CLAIM_STATUS_WITHDRAWN) return ClaimStatusEnum.Withdrawn;
      if (item == RS.CLAIM_STATUS_UNDER_POLICY) return ClaimStatusEnum.Policy;
      if (item == RS.CLAIM_STATUS_SUPPLIER_APPOINTED) return ClaimStatusEnum.SupplierAppointed;
      return ClaimStatusEnum.None;
    }

    private void OkClick()
    {
      DialogResult = true;
      CloseWindow();
    }

    private void CancelClicks()
    {
      DialogResult = false;
      CloseWindow();
    }
  }
}
