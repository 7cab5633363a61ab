namespace Ixrerio.UI.EWD
{
  using Ixrerio.MP.EWD.Presenter;

  /// <summary>
  /// Tag Pane dialog
  /// </summary>
  public partial class TagPaneDialog : TagPaneDialogWrapper
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public TagPaneDialog()
    {
      this.InitializeComponent();
      // Both dimensions are set to Manual so the window keeps the size given to it and does not
      // resize to its content.
      this.SizeToContent = System.Windows.SizeToContent.Manual; // the default is width only
    }

    /// <summary>
    /// On Initialize
    /// </summary>
    /// 
    /// <param name="presenter">presenter</param>
    protected override void OnInitialize(TagPaneDialogPresenter presenter)
    {
      _tagPaneView.Initialize(presenter.TagPanePresenter);

      // The DataContext on the Window itself must be initialized or the bindings for OK/Cancel will fail.
      this.DataContext = presenter;
    }
  }
}
