namespace Ixrerio.UI.EWD
{
  using Core.Sys;
  using Ixrerio.MP.EWD.Presenter;

  /// <summary>
  /// Dilog for the SummaryEdit Presenter/Dialog
  /// </summary>
  public partial class SummaryEditView : SummaryEditViewWrapper
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public SummaryEditView()
    {
      this.InitializeComponent();
      // Both dimensions are set to Manual so the window keeps the size given to it and does not
      // resize to its content.
      this.SizeToContent = System.Windows.SizeToContent.Manual; // the default is width only
    }

    /// <summary>
    /// On initialize
    /// </summary>
    /// 
    /// <param name="presenter">Presenter</param>
    protected override void OnInitialize([NotNull]SummaryEditPresenter presenter)
    {
      // This subscription keeps the view reachable from the model, so OnClosedCleanUp must remove
      // it.
      presenter.SummaryInfo.ShowSketchOptions += this.ShowSketchOptions;
      _groupingControl.Initialize(presenter.SummaryInfo);
      base.OnInitialize(presenter);
    }

    /// <summary>
    /// On closed clean up
    /// </summary>
    protected override void OnClosedCleanUp()
    {
      // _presenter can be null if the window closes before it is initialized.
      if (_presenter != null)
      {
        _presenter.SummaryInfo.ShowSketchOptions -= this.ShowSketchOptions;
      }

      base.OnClosedCleanUp();
    }

    /// <summary>
    /// Method to show the dialog
    /// </summary>
    /// 
    /// <param name="sketchItemPropPresenter">presenter to initialize the property dialog with</param>
    private void ShowSketchOptions([NotNull]ItemPropertiesPresenter sketchItemPropPresenter)
    {
      // Create a new properties view and initialize it...
      var itemPropertiesView = new ItemPropertiesView();
      itemPropertiesView.Initialize(sketchItemPropPresenter);

      // Set the new properties dialog owner and show it...
      itemPropertiesView.Owner = this;
      // ShowDialog blocks until the properties dialog closes, and Owner keeps it centred on and
      // above this window.
      itemPropertiesView.ShowDialog();
    }
  }
}
