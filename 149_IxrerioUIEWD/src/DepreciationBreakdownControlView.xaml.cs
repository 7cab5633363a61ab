/*
 * Binds a DepreciationBreakdownControlPresenter as the view's data context and then calls its
 * Initialized method; a null presenter leaves the view unbound.
 */
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Interaction logic for DepreciationBreakdownControlView.xaml
	/// </summary>
	public partial class DepreciationBreakdownControlView : ControlBase, IViewControl<DepreciationBreakdownControlPresenter, DepreciationBreakdownControlModel>
	{
		private DepreciationBreakdownControlPresenter _presenter;

		public DepreciationBreakdownControlView()
		{
			InitializeComponent();
		}

		public void Initialize(DepreciationBreakdownControlPresenter presenter)
		{
			if (presenter != null)
			{
				_presenter = presenter;
				DataContext = _presenter;

				// Called only after DataContext has been set.
				_presenter.Initialized();
			}
		}
	}
}
