/*
 * Code-behind for the modal form that edits a subroom's dimensions. OnInitialize subscribes to the
 * presenter's events for warnings, closing, control selection, image changes and the missing-walls
 * and subroom-code pick lists, then sets the first focus. On the first Loaded event it calls the
 * presenter's GetControl. Each ViewControl event puts a new shape-specific control into the lower
 * panel and records it, and the info button later reads that recorded control. Child dialogs open
 * modally with this window as their owner. The missing-walls presenter is kept in a field only
 * from the moment its dialog opens until its close event arrives.
 */
using System;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.UI.Proj;
using System.Windows.Controls;

namespace Ixrerio.UI.Dim {
  /// <summary>
  /// Interaction logic for BaseDimensionFormView.xaml
  /// </summary>
  public partial class BaseDimensionFormView {
    /// <summary>
    /// Holds the window that InfoButtonClick builds, so that the close button's handler can reach
    /// it. Each click of the info button replaces it.
    /// </summary>
    private InformationWindow InfoWin;
    /// <summary>
    /// The last control delivered by ViewControl. InfoButtonClick calls into it for the title and
    /// the text, so a control has to be set before the info button is used.
    /// </summary>
    private IBaseDim _currentShapeControl;
    /// <summary>
    /// Set only while the missing-walls dialog is open. MissingWallsClosed reads it and then clears
    /// it.
    /// </summary>
    private MissingWallsSLPresenter _wallsPresenter;

    public BaseDimensionFormView() {
      InitializeComponent();
    }

    protected override void OnInitialize(BaseDimensionFormPresenter presenter) {
      LanguageReplacer.Replace(this);
      _presenter.ShowWarningMessage += Message;
      _presenter.EventCloseForm += CloseForm;
      _presenter.ViewControl += SelectedViewControl;
      // The picture box shows whatever image the presenter sends through ChangeImage.
      _presenter.ChangeImage += image => { _pictureBox.Source = image; };
      _presenter.PresentMissingWallsSLView += PresentMissingWallsSLView;
      _presenter.ShowSubroomCodeSL += ShowSubroomCodeSL;


      // With no subroom code yet, focus goes to the text box inside the code field so the user can
      // type straight away. If no text box is found, nothing gets focus. When a code exists, the
      // shape combo box gets focus instead.
      if ( string.IsNullOrEmpty(_presenter.CurrentSubroom) ) {
        var smart = _SubRoomCodeSmartField.FindChildByType<TextBox>();
        if ( smart != null ) smart.Focus();
      }
      else {
        _shapeComboBox.Focus();
      }

      base.OnInitialize(presenter);
    }

    protected override void OnContentRendered(EventArgs e) {
      base.OnContentRendered(e);

      // Sizing is set after the first render, so the window fits the content that has actually
      // been laid out.
      SizeToContent = SizeToContent.WidthAndHeight;
    }

    /// <summary>
    /// Opens the subroom-code list modally, owned by this form. The call blocks until that list
    /// closes.
    /// </summary>
    private void ShowSubroomCodeSL([NotNull] SubroomCodeSLPresenter subroomCodeSlPresenter) {
      SubroomCodeSLView slView = new SubroomCodeSLView();
      slView.SetOwner(this);
      slView.ShowDialog(subroomCodeSlPresenter);
    }

    private void PresentMissingWallsSLView([NotNull] MissingWallsSLPresenter presenter) {
      _wallsPresenter = presenter;
      // The handler is attached and the field is set before ShowDialog, which blocks.
      // MissingWallsClosed depends on both when the dialog closes.
      _wallsPresenter.WindowClosedEvent += MissingWallsClosed;
      MissingWallsSLView window = new MissingWallsSLView {
        Owner = this
      };
      window.Initialize(presenter);
      window.ShowDialog();
    }

    /// <summary>
    /// Refreshes the form only when the presenter reports changed walls. It then detaches and
    /// clears the presenter, so the next dialog starts with a new subscription.
    /// </summary>
    private void MissingWallsClosed(MissingWallsSLModel model) {
      if ( _wallsPresenter.MissingWallsChanged ) {
        _presenter.refreshForm();
      }
      _wallsPresenter.WindowClosedEvent -= MissingWallsClosed;
      _wallsPresenter = null;
    }

    /// <summary>
    /// Every case builds a new view, clears the panel and adds the view, so the panel holds one
    /// shape control at a time. The "as" cast passes null when the control's type does not match
    /// the case. A null baseDim leaves the view uninitialized. For example, BayWindow with a null
    /// baseDim adds a BayWinControlView that is not wired to any presenter. An enum value with no
    /// case leaves the panel as it was, but the recorded control is still replaced.
    /// </summary>
    private void SelectedViewControl(SubroomTypeEnum subroomType, IBaseDim baseDim) {
      _currentShapeControl = baseDim;
      switch ( subroomType ) {
        case SubroomTypeEnum.BayWindow:
          BayWinControlView bwView = new BayWinControlView();

          if ( baseDim != null ) {
            bwView.Initialize(baseDim as BayWinControlPresenter);
          }
          
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(bwView);
          break;
        case SubroomTypeEnum.Box:
          BoxDimControlView boxView = new BoxDimControlView();
          if ( baseDim != null ) { boxView.Initialize(baseDim as BoxDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(boxView);
          break;
        case SubroomTypeEnum.Circle:
          CircleDimControlView circleDim = new CircleDimControlView();
          if ( baseDim != null ) { circleDim.Initialize(baseDim as CircleDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(circleDim);
          break;
        case SubroomTypeEnum.Clerestory:
          ClerestoryDimControlView clerView = new ClerestoryDimControlView();
          if ( baseDim != null ) { clerView.Initialize(baseDim as ClerestoryDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(clerView);
          break;
        case SubroomTypeEnum.Dormer:
          DormerDimControlView dormerView = new DormerDimControlView();
          if ( baseDim != null ) { dormerView.Initialize(baseDim as DormerDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(dormerView);
          break;
        case SubroomTypeEnum.Elevation:
          ElevationDimControlView elevDim = new ElevationDimControlView();
          if ( baseDim != null ) { elevDim.Initialize(baseDim as ElevationDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(elevDim);
          break;
        case SubroomTypeEnum.GableRoofBox:
          GaRoBoDimControlView garoDim = new GaRoBoDimControlView();
          if ( baseDim != null ) { garoDim.Initialize(baseDim as GaRoBoDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(garoDim);
          break;
        case SubroomTypeEnum.HipRoofBox:
          HiRoBoDimControlView hirobo = new HiRoBoDimControlView();
          if ( baseDim != null ) { hirobo.Initialize(baseDim as HiRoBoDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(hirobo);
          break;
        case SubroomTypeEnum.IntersectingCubes:
          IsectCuDimControlView isectCuView = new IsectCuDimControlView();
          if ( baseDim != null ) { isectCuView.Initialize(baseDim as IsectCuDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(isectCuView);
          break;
        case SubroomTypeEnum.Peaked:
          PeakDimControlView peak = new PeakDimControlView();
          if ( baseDim != null ) { peak.Initialize(baseDim as PeakDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(peak);
          break;
        case SubroomTypeEnum.SlopedCeiling:
          SlCeilDimControlView slcilDim = new SlCeilDimControlView();
          if ( baseDim != null ) { slcilDim.Initialize(baseDim as SlCeilDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(slcilDim);
          break;
        case SubroomTypeEnum.Stairway:
          StairwayDimControlView stairDim = new StairwayDimControlView();
          if ( baseDim != null ) { stairDim.Initialize(baseDim as StairwayDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(stairDim);
          break;
        case SubroomTypeEnum.Trapezoid:
          TrapDimControlView trapDim = new TrapDimControlView();
          if ( baseDim != null ) { trapDim.Initialize(baseDim as TrapDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(trapDim);
          break;
        case SubroomTypeEnum.Tray:
          TrayDimControlView trayDim = new TrayDimControlView();
          if ( baseDim != null ) { trayDim.Initialize(baseDim as TrayDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(trayDim);
          break;
        case SubroomTypeEnum.Triangle:
          TriDimControlView triDim = new TriDimControlView();

          if ( baseDim != null ) { triDim.Initialize(baseDim as TriDimControlPresenter); }
          _lowerPanel.Children.Clear();
          _lowerPanel.Children.Add(triDim);
         
          break;
      }
    }

    private void CloseForm(bool accept) {
      // The accept flag becomes the result that the caller of ShowDialog receives.
      DialogResult = accept;
      Close();
    }

    public void Message(string mes) {
      // Whatever button closes the warning, focus returns to the subroom code field.
      MessageBoxNew.Warning(this, mes, (r, m) => { PlaceFocusOnSubroomName(r, m); });
    }

    private void PlaceFocusOnSubroomName(Result result, MessageBoxModel messageboxmodel) {
      _SubRoomCodeSmartField.Focus();
    }

    #region Button Clicks

    /// <summary>
    /// Builds the info window in code rather than in XAML.
    /// </summary>
    private void InfoButtonClick(object sender, RoutedEventArgs e) {
      InfoWin = new InformationWindow();
      InfoWin.ResizeMode = ResizeMode.NoResize;
      // The shared dictionary is merged only when it is absent, so it is never merged twice.
      if ( !InfoWin.Resources.MergedDictionaries.Contains(ResourceDictionaryBase.SharedDirectory) ) {
        InfoWin.Resources.MergedDictionaries.Add(ResourceDictionaryBase.SharedDirectory);
      }
      InfoWin.Title = _currentShapeControl.GetShapeTitle();
      InfoWin.SizeToContent = SizeToContent;

      RadButton closeInfoWin = new RadButton();
      // Being the default button, it also closes the window when Enter is pressed.
      closeInfoWin.IsDefault = true;
      // This overrides the value copied from this form two lines earlier, so the info window
      // always fits its content.
      InfoWin.SizeToContent = SizeToContent.WidthAndHeight;
      closeInfoWin.Click += closeInfoWin_Click;
      closeInfoWin.Content = RS.GENERIC_CLOSE_BUTTON;
      closeInfoWin.MinWidth = 80;
      closeInfoWin.Margin = new Thickness(6);

      RadDockPanel dockPanel = new RadDockPanel();
      dockPanel.LastChildFill = true;
      dockPanel.Margin = new Thickness(3);
      TextBlock contextTB = new TextBlock();
      contextTB.Text = _currentShapeControl.GetShapeInfoText();
      // The info text is shown in a fixed-width font.
      contextTB.FontFamily = new System.Windows.Media.FontFamily("Courier New");
      
      dockPanel.Children.Add(closeInfoWin);
      dockPanel.Children.Add(contextTB);
      // The button docks to the bottom. LastChildFill lets the text block, which is the last
      // child, take the remaining space.
      RadDockPanel.SetDock(closeInfoWin, Dock.Bottom);
      InfoWin.Content = dockPanel;
      InfoWin.ShowDialog();

    }

    private void closeInfoWin_Click(object sender, RoutedEventArgs e) {
      // Clears the dictionaries merged into this window before closing it.
      InfoWin.Resources.MergedDictionaries.Clear();
      InfoWin.Close();
    }

    #endregion Button Clicks

    private void BaseDimensionFormViewWrapper_Loaded(object sender, RoutedEventArgs e) {
      // The handler removes itself, so GetControl runs only on the first Loaded event.
      Loaded -= BaseDimensionFormViewWrapper_Loaded;
      _presenter.GetControl();
    }
    
  }
}
