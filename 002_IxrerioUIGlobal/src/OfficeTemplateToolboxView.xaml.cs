/*
 * Hosts the office template toolbox window on the shared window base for its presenter and model.
 * On initialization it gives the presenter the token list's selected-items collection and
 * subscribes the generic dialog opener to the presenter's smart-list dialog request. Closing
 * cleanup removes that subscription before the base cleanup runs.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Timer = System.Threading.Timer;

namespace Ixrerio.UI.Global {
  public class OfficeTemplateToolboxWrapper : WindowBase<OfficeTemplateToolboxPresenter, OfficeTemplateToolboxModel> {}

  public partial class OfficeTemplateToolboxView : OfficeTemplateToolboxWrapper, IViewControl<OfficeTemplateToolboxPresenter, OfficeTemplateToolboxModel> {

    public OfficeTemplateToolboxView () {
      InitializeComponent ();
      // Set after InitializeComponent, so it overrides any SizeToContent value assigned in the
      // markup.
      SizeToContent = SizeToContent.Manual;
    }

    protected override void OnInitialize ([NotNull] OfficeTemplateToolboxPresenter presenter) {
      _presenter.SelectedTokens = _tokenItemList.SelectedItems;
      _presenter.ShowProjectSmartListDialog += OpenDialog<ProjectSmartListDialogModel,ProjectSmartListDialogView,ProjectSmartListDialogPresenter>;
    }

    protected override void OnClosedCleanUp () {
      _presenter.ShowProjectSmartListDialog -= OpenDialog<ProjectSmartListDialogModel,ProjectSmartListDialogView,ProjectSmartListDialogPresenter>;
      base.OnClosedCleanUp ();
    }
  }

}
