/*
 * Sets up the work order shell: five pages in order (setup, estimate attributes, notes, item list,
 * print), the shell title, and a single Close button in place of OK and Cancel. Page switches from
 * the base shell go through OnPageChange, which records the current page and then passes its name
 * to any ChangePage subscribers. The Rs properties expose the localized page names for binding.
 */
using System;
using System.Windows;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.WorkOrder.Model
{
public class WorkOrderShellModel : SetupShellModel
{
  #region Constants

  /// <summary>
  /// Image paths are pack-style component URIs in the UI assembly's Resources folder.
  /// </summary>
  public const string DEFAULT_IMAGE_SOURCE = "/Ixrerio.UI.WorkOrder;component/Resources/Blank.png";
  public const string VISITED_IMAGE_SOURCE = "/Ixrerio.UI.WorkOrder;component/Resources/Check.png";
  public const string SELECTED_IMAGE_SOURCE = "/Ixrerio.UI.WorkOrder;component/Resources/RightArrow.png";

#endregion

  protected internal event Action<string> ChangePage;

  public WorkOrderShellModel (WorkOrderData woData)
  {
    Data = woData;
    // Every page starts with the blank image and shows the arrow image while it is selected.
    Pages.Add (new SetupShellPage (RsSetupPage, DEFAULT_IMAGE_SOURCE, SELECTED_IMAGE_SOURCE, null));
    Pages.Add (new SetupShellPage (RsEstAttrPage, DEFAULT_IMAGE_SOURCE, SELECTED_IMAGE_SOURCE, null));
    Pages.Add (new SetupShellPage (RsNotesPage, DEFAULT_IMAGE_SOURCE, SELECTED_IMAGE_SOURCE, null));
    Pages.Add (new SetupShellPage (RsItemListPage, DEFAULT_IMAGE_SOURCE, SELECTED_IMAGE_SOURCE, null));
    Pages.Add (new SetupShellPage (RsPrintPage, DEFAULT_IMAGE_SOURCE, SELECTED_IMAGE_SOURCE, null));
    OkCancelHelpButtonAlignment = HorizontalAlignment.Right;
    OkCancelHelpFlowDirection = FlowDirection.RightToLeft;
    WorkOrderShellTitle = RS.GLOBAL_WORKORDER;
    CancelButtonIsVisible = false;
    OkBtnContent = RS.CLOSE;  // We don't want either OK or Cancel, just "Close"
  }


  protected override void OnPageChange (string pageName)
  {
    // CurrentPage is set before ChangePage fires, so handlers already see the new page. The
    // handler is copied first so that an unsubscribe between the null check and the call does no
    // harm.
    CurrentPage = pageName;
    Action<string> handler = ChangePage;
    if (null != handler)
      handler (pageName);
  }


#region Properties
// Properties required by the data binding and such

  public string WorkOrderShellTitle { get; set; }
  public WorkOrderData Data { get; set; }
  public bool Result { get; set; }

  public string RsSetupPage
  {
    get { return RS.WO_UI_SETUP_PAGE; }
  }

  public string RsEstAttrPage
  {
    get { return RS.WO_UI_EST_ATTR_PAGE; }
  }

  public string RsNotesPage
  {
    get { return RS.WO_UI_NOTES; }
  }

  public string RsItemListPage
  {
    get { return RS.WO_UI_ITEM_LIST; }
  }

  public string RsPrintPage
  {
    get { return RS.WO_UI_PRINT; }
  }

#endregion
}

}
