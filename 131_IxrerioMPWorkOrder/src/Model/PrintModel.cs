/*
 * Builds the print page's state for a work order: price rows with current and original amounts,
 * report template choices, section check boxes and print options. Price rows are created and then
 * filled in the constructor. Templates and report documents load asynchronously through callbacks.
 * Print option flags read and write straight through to the work order document. Selection boxes
 * are turned into report node paths for printing, and unchecked ones are kept in the project's
 * print option settings when Save is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.MP.WorkOrder.Model;

namespace Ixrerio.MP.WorkOrder.Model
{
public class PrintModel : WorkOrderDataModel
{
  #region Constructors


  /// <summary>
  /// SetupPriceInfo must run before LoadPriceInfo, because loading writes amounts into the
  /// PriceInfo objects that setup creates.
  /// </summary>
  public PrintModel ([NotNull] WorkOrderData data)
    : base (data)
  {
    PrintButtonList = new ButtonListModel();
    SelectionButtonList = new ButtonListModel();
    PrintSelectionItems = new ObservableCollection<CheckBoxController>();
    Reports = new ObservableCollection<ReportTemplateSelectionItem>();

    SetupPriceInfo();
    LoadPriceInfo();

    // Any stored paper type outside the Plain..LetterHead range is reset to LetterHead (on all
    // pages) so the print page always starts from a known letterhead choice.
    if (this.PaperType < LetterHeadEnum.Plain || this.PaperType > LetterHeadEnum.LetterHead)
      this.PaperType = LetterHeadEnum.LetterHead;
  }

#endregion Constructors


#region Methods


  /// <summary>
  /// Needs SelectedReport and ReportDocExt to be set. Each checked item with a Tag is matched to a
  /// top-level section of the selected report; items without a Tag or without a matching section
  /// are skipped, and the rest give node paths in list order.
  /// </summary>
  internal string[] GetRestrictedSelections ()
  {
    List<string> result = new List<string>();
    IEnumerable<CheckBoxController> checkedShits = PrintSelectionItems.Where (item => item.IsChecked);
    foreach (CheckBoxController shit in checkedShits) {
      if (null == shit.Tag)
        continue;
      var topSect = ReportDocExt.Doc.GetTopLevelSection (SelectedReport.Name, shit.Tag.ToString());
      if (null != topSect)
        result.Add (ReportDocExt.GetNodePath (topSect));
    }
    return result.ToArray();
  }

  /// <summary>
  /// Types is reset to null before the request, then work order and project punch list templates
  /// for the current company type and profile are fetched, and the list goes to onComplete.
  /// </summary>
  internal void GetReportTemplateData (Action<List<ReportTemplateSelectionItem>> onComplete)
  {
    IReportTemplate objReportTemplate = State.CoreTables.ReportTemplate;
    objReportTemplate.Types = null;

    objReportTemplate.GetSelecitonItemsAsync (
      State.CompanyType, State.Xm8Tables.Profile,
      new[] {TemplateTypeEnum.Workorder, TemplateTypeEnum.ProjPunchList},
      onComplete);
  }

  internal void LoadReportDoc (string reportName, Action<ReportDoc> onComplete)
  {
    State.CoreTables.ReportTemplate.GetReportDocAsync (reportName, onComplete);
  }

  /// <summary>
  /// The project's print options hold the descriptions of unchecked items. For each item, its Tag's
  /// display string is looked up case-insensitively: a checked item removes its entry, and an
  /// unchecked item with no entry adds one. Example: unchecked "Photos" with no entry is added, and
  /// checking it later removes it. Each item needs a non-null Tag.
  /// </summary>
  internal void SaveRestrictedSelections ()
  {
    int count = PrintSelectionItems.Count;
    for (int i = 0; i < count; ++i) {
      PrintOptionSelection opt;
      bool found = false;
      CheckBoxController item = PrintSelectionItems[i];
      string value = Report.GetDisplayString (new MultiLangString (item.Tag.ToString()), string.Empty);
      PrintOptionSettings settings = ((ProjectDoc) Data.WorkOrderEDPL.ED).Setting.PrintOpts;
      if (settings.GetFirst (out opt)) {
        do {
          // Inside the do-while, continue jumps to GetNext, so the scan goes on to the next stored
          // option rather than leaving the loop.
          if (string.Compare (opt.Desc, value, StringComparison.CurrentCultureIgnoreCase) != 0)
            continue;
          found = true;
          if (!PrintSelectionItems[i].IsChecked)
            continue;
          settings.Remove (opt);
          break;
        } while (settings.GetNext (ref opt));
      }
      // An entry is added only when the item is unchecked and no entry was found, so an existing
      // entry is never duplicated.
      if (found || PrintSelectionItems[i].IsChecked)
        continue;
      PrintOptionSelection newOpt = new PrintOptionSelection { Desc = value };
      settings.Add (newOpt);
    }
  }

  /// <summary>
  /// Only the selections need saving here; the print option flags are written to the document as
  /// soon as they are set.
  /// </summary>
  public void Save ()
  {
    SaveRestrictedSelections();
  }


  /// <summary>
  /// Current amounts come from a new WorkOrderAccum over the estimate data, and original amounts
  /// from the stored estimate attributes. Each total is the sum of its five parts, and every
  /// assignment raises change notifications.
  /// </summary>
  private void LoadPriceInfo ()
  {
    EstData estData = Data.WorkOrderEDPL.ED;
    WorkOrderAccum acc = new WorkOrderAccum (Data, false, estData);
    // With MarginAndMarkup the overhead row is relabelled as margin or markup items, following the
    // IsMargin setting.
    if (State.IsAvailable (AvailableEnum.MarginAndMarkup))
      Overhead.VariableName = Data.WorkOrderInfo.SetupInfo.IsMargin ? RS.WO_UI_MARGIN_ITEMS : RS.WO_UI_MARKUP_ITEMS;

    double subTotalOp = acc.ItemTotalAddon;
    double subTotalNonOP = acc.ItemTotalNonAddon;
    double overHeadOrMargin = acc.Addon1Total;
    double profitOrMarkup = acc.Addon2Total;
    double laborMinimums = Data.WorkOrderInfo.SetupInfo.LaborMinimums;
    // Example: 1000 addon items, 500 non-addon, 50 labour minimums, 100 overhead and 100 profit
    // give 1750.
    double total = subTotalOp + subTotalNonOP + laborMinimums + overHeadOrMargin + profitOrMarkup;

    SubtotalOP.CurrentValue = subTotalOp;
    SubtotalNonOP.CurrentValue = subTotalNonOP;
    Overhead.CurrentValue = overHeadOrMargin;
    Profit.CurrentValue = profitOrMarkup;
    LaborMinimums.CurrentValue = laborMinimums;
    TotalData.CurrentValue = total;

    EstAttributesDoc estAttributes = Data.WorkOrderInfo.EstAttributes;
    double originalSubTotalOp = estAttributes.OrigItemsTotalOP;
    double originalSubTotalNonOP = estAttributes.OrigItemsTotalNonOP;
    double originalOverheadOrMargin = estAttributes.OrigAddon1;
    double originalProfitOrMarkup = estAttributes.OrigAddon2;
    double originalLaborMinimums = estAttributes.OrigLaborMinimums;
    double originalProjTotal = originalSubTotalOp + originalSubTotalNonOP +
      originalOverheadOrMargin + originalProfitOrMarkup + originalLaborMinimums;

    SubtotalOP.OriginalValue = originalSubTotalOp;
    SubtotalNonOP.OriginalValue = originalSubTotalNonOP;
    Overhead.OriginalValue = originalOverheadOrMargin;
    Profit.OriginalValue = originalProfitOrMarkup;
    LaborMinimums.OriginalValue = originalLaborMinimums;
    TotalData.OriginalValue = originalProjTotal;
  }


  private void SetupPriceInfo ()
  {
    bool alt = State.IsAvailable (AvailableEnum.MarginAndMarkup);

    SubtotalNonOP = new PriceInfo {
      VariableName = alt ? RS.WO_UI_PRINT_NON_MM_ITEMS : RS.WO_UI_NON_O_AND_P
    };

    SubtotalOP = new PriceInfo {
      VariableName = alt ? RS.WO_UI_PRINT_MM_ITEMS : RS.WO_UI_O_AND_P
    };

    // Under the fixed-labour-rate-with-minimums model this row is labelled as the base service
    // charge; under any other model it is labelled labour minimums.
    LaborMinimums = new PriceInfo {
      VariableName = Data.WorkOrderEDPL.ED.GetEffectiveLaborCostModel() ==
          LCMChoice.FixedLabRateWithLabMinimums ?
            RS.WO_UI_BASE_SERVICE_CHARGE : RS.LABOR_MINIMUMS
    };

    Overhead = new PriceInfo { VariableName = alt ? RS.WO_UI_MARGIN_ITEMS : RS.AUDIT_OVERHEAD };
    Profit = new PriceInfo { VariableName = alt ? RS.WO_UI_MARKUP_ITEMS : RS.AUDIT_PROFIT };
    TotalData = new PriceInfo { VariableName = RS.AUDIT_TOL };
  }


#endregion Methods


#region Properties

  internal bool IsBusy { get; set; }
  [NotNull]
  internal PriceInfo LaborMinimums { get; set; }

  /// <summary>
  /// This and the other check-box properties read and write the work order's print options
  /// directly, with no local copy.
  /// </summary>
  internal bool ExcludeItemCategoryOrGroupingPricesIsChecked
  {
    get { return Data.WorkOrderDoc.WorkOrderInfo.PrintOptions.NoPrices; }
    set { Data.WorkOrderDoc.WorkOrderInfo.PrintOptions.NoPrices = value; }
  }

  internal Core.Sys.ButtonControllers.ButtonController ExportButton { get; set; }

  internal bool HideOverheadAndProfit
    // Hide overhead and profit unless either is nonzero or user is IXRERIO-User
  {
    // True only when every addon is zero and the user lacks USER_IXRERIO.
    get { return Data.WorkOrderEDPL.ED.IsAddonsAllZero() && !State.IsAvailable (AvailableEnum.USER_IXRERIO); }
  }
  [NotNull]
  internal PriceInfo Overhead { get; set; }

  internal LetterHeadEnum PaperType
  {
    get { return ((PrintOptionSettings) Data.WorkOrderDoc.WorkOrderInfo.PrintOptions).PaperTypeSetting; }
    set { ((PrintOptionSettings) Data.WorkOrderDoc.WorkOrderInfo.PrintOptions).PaperTypeSetting = value; }
  }

  internal Core.Sys.ButtonControllers.ButtonController PrintButton { get; set; }
  [NotNull]
  internal ButtonListModel PrintButtonList { get; private set; }

  internal bool PrintCategoryNotesIsChecked
  {
    get { return Data.WorkOrderDoc.WorkOrderInfo.PrintOptions.PrintCatNotes; }
    set { Data.WorkOrderDoc.WorkOrderInfo.PrintOptions.PrintCatNotes = value; }
  }

  internal bool PrintJobNameIsChecked
  {
    get { return Data.WorkOrderDoc.WorkOrderInfo.PrintOptions.ShowClient; }
    set { Data.WorkOrderDoc.WorkOrderInfo.PrintOptions.ShowClient = value; }
  }

  internal bool PrintRoomNotesIsChecked
  {
    get { return Data.WorkOrderDoc.WorkOrderInfo.PrintOptions.PrintRoomNotes; }
    set { Data.WorkOrderDoc.WorkOrderInfo.PrintOptions.PrintRoomNotes = value; }
  }

  [NotNull]
  internal ObservableCollection<CheckBoxController> PrintSelectionItems { get; private set; }
  [NotNull]
  internal PriceInfo Profit { get; set; }
  [NotNull]
  internal ReportDocExt ReportDocExt { get; set; }

  [NotNull]
  internal ObservableCollection<ReportTemplateSelectionItem> Reports { get; private set; }
  [NotNull]
  internal ButtonListModel SelectionButtonList { get; private set; }
  internal ReportTemplateSelectionItem SelectedReport { get; set; }
  [NotNull]
  internal PriceInfo SubtotalNonOP { get; set; }
  [NotNull]
  internal PriceInfo SubtotalOP { get; set; }
  [NotNull]
  internal PriceInfo TotalData { get; set; }
  internal Core.Sys.ButtonControllers.ButtonController ViewButton { get; set; }

#endregion
}

}
