/*
 * Control for flood coverage whose presenter is held only in DataContext. Initialize binds the
 * presenter and tells it so; Refresh asks it to reload and CleanUpControl asks it to clean up.
 * Each step does nothing when there is no FloodCoveragePresenter.
 */
using Ixrerio.Busi;
using Ixrerio.MP.EWD.Presenter;

#pragma warning disable 67

namespace Ixrerio.UI.EWD
{
  using Core.Sys;
  using Core.UI;
  using Telerik.Windows.Controls;
  using MP.EWD.Model;
  using System.Windows;

  /// <summary>
  /// Interaction logic for FloodCoverageView.xaml
  /// </summary>
  public partial class FloodCoverageView : ControlBase, IViewControl<FloodCoveragePresenter, FloodCoverageModel>, IInspectionView, IRefresh
  {
    public FloodCoverageView()
    {
		  this.InitializeComponent();
    }

    public void Initialize(FloodCoveragePresenter presenter)
    {
      if (presenter == null) return;
      DataContext = presenter;
      // Initialized is called only after DataContext is set, so bindings already point at the
      // presenter.
      presenter.Initialized();
    }

    public void Refresh()
    {
      var presenter = DataContext as FloodCoveragePresenter;
	  if (presenter != null)
	  {
	     presenter.ReloadData();
	  }
    }

    public override void CleanUpControl()
    {
      var presenter = DataContext as FloodCoveragePresenter;
	  if (presenter != null)
	  {
	      presenter.CleanUpPresenter();
	  }

      base.CleanUpControl();
    }

    /// <summary>
    /// Returns Focus() on this control, whether or not arg is a RequiredField.
    /// </summary>
    public bool SetFocus(object arg)
    {
      if (arg == null || !(arg is RequiredField))
        return Focus();

      return Focus();
    }
  }
}
