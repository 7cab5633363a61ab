/*
 * Code-behind for the bay-window dimension control. Initialize sets the presenter as DataContext,
 * subscribes to its message and focus events, and shows the default picture. When a spinner gets
 * focus, the presenter is asked for the picture that matches that spinner's name. When the panel
 * loses focus, the default picture comes back.
 */
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter.Dim;

namespace Ixrerio.UI.Dim {
  /// <summary>
  /// Interaction logic for BayWinControlView.xaml
  /// </summary>
  public partial class BayWinControlView : Core.UI.ControlBase, Core.Sys.IViewControl<BaseDimControlPresenter, BaseDimControlModel> {
        private BayWinControlPresenter _presenter;
    public BayWinControlView() {
      InitializeComponent();
    }

    /// <summary>
    /// A presenter of another type makes the cast throw; a null presenter leaves the view unwired
    /// and without the default picture.
    /// </summary>
    public void Initialize(BaseDimControlPresenter presenter) {
      DataContext = _presenter = (BayWinControlPresenter)presenter;
      if ( _presenter != null ) {
        _presenter.ShowMessage += ShowMessageHandler;
        _presenter.SetFocus += SetFocus;
        _presenter.Initialized();
      }
      if (_presenter != null)
        ImageFromControlName("");
    }

    private void SetFocus() {
      _openWallSpinner.Focus();
    }

    /// <summary>
    /// Matches on the control's Name, so these cases have to match the names given in XAML. Any
    /// other name gets the plain picture.
    /// </summary>
    private void ImageFromControlName(string name) {
      switch ( name ) {
        case "_frontWallSpinner":
          _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_BayWindow_a.jpg");
          break;
        case "_openWallSpinner":
          _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_BayWindow_b.jpg");
          break;
        case "_distanceSpinner":
          _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_BayWindow_c.jpg");
          break;
        case "_frontWallHeightSpinner":
          _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_BayWindow_d.jpg");
          break;
        case "_openWallHeightSpinner":
          _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_BayWindow_e.jpg");
          break;
        default:
          _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_BayWindow.jpg");
          break;
      }
    }

    /// <summary>
    /// Shows a yes/no question or a warning, and passes the presenter's callback so that it
    /// receives the result.
    /// </summary>
    private void ShowMessageHandler(bool YesNoOption, string message, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closedEvent) {
      if ( YesNoOption ) {
        Core.UI.MessageBoxNew.YesNoQuestion(this, message, closedEvent);
      }
      else {
        Core.UI.MessageBoxNew.Warning(this, message, closedEvent);
      }
    }

    /// <summary>
    /// Restores the plain picture whenever focus leaves the panel.
    /// </summary>
    private void StackPanel_LostFocus(object sender, RoutedEventArgs e) {
      _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_BayWindow.jpg");
    }

    private void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs) {
      // Focus from anything other than a unit spinner leaves the picture unchanged.
      XactUnitUpDown upDown = sender as XactUnitUpDown;
      if(upDown!=null)
        ImageFromControlName(upDown.Name);
    }
    }
}
