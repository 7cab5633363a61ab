namespace Ixrerio.UI.EWD
{
  using System.CodeDom.Compiler;
  using System.Windows;
  using System.Windows.Controls;
  using System.Xml.Serialization;
  using Core.Sys;
  using Core.UI;
  using Core.UI.Extended;
  using Ixrerio.MP.EWD.Model;
  using Ixrerio.MP.EWD.Presenter;
  using Ixrerio.MP.Proj;
  using Ixrerio.MP.Proj.Model.Preferences;
  using Ixrerio.UI.Global;
  using Ixrerio.UI.Proj;

  /// <summary>
  /// Dilog for the SummaryEdit
  /// </summary>
  public class SummaryEditViewWrapper : WindowBase<SummaryEditPresenter, SummaryInfoModel>
  {
  }

  /// <summary>
  /// Dilog for the TagPane
  /// </summary>
  public class TagPaneDialogWrapper : WindowBase<TagPaneDialogPresenter, TagPaneModel>
  {
  }

  /// <summary>
  /// Dialog for the Ticksheet
  /// </summary>
  public class TicksheetDlgViewWrapper : WindowBase<TicksheetDlgPresenter, TicksheetModel>
  {
  }

  /// <summary>
  /// Dialog for the Incomeplete items
  /// </summary>
  public class IncompleteItemViewWrapper : WindowBase<IncompleteItemPresenter, IncompleteItemModel>
  {
  }
}
