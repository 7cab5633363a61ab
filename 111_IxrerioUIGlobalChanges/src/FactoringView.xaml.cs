/*
 * Factoring panel for global changes. The presenter is its data context, and the six embedded
 * controls _act1 to _act6 each receive the matching ActPresenter1 to ActPresenter6.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System.Windows;
	using System.Windows.Controls;

	using Core.UI;
	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;
	

	public partial class FactoringView : ControlBase, Core.Sys.IViewControl<FactoringPresenter, FactoringModel>
	{

		public FactoringView()
			: base() {
			this.InitializeComponent();
		}


		/// <summary>
		/// Each control is paired with the presenter of the same index; swapping two of these calls
		/// would bind a control to another slot's presenter.
		/// </summary>
		public void Initialize(FactoringPresenter presenter) {
			this.DataContext = presenter;

			this._act1.Initialize(presenter.ActPresenter1);
			this._act2.Initialize(presenter.ActPresenter2);
			this._act3.Initialize(presenter.ActPresenter3);
			this._act4.Initialize(presenter.ActPresenter4);
			this._act5.Initialize(presenter.ActPresenter5);
			this._act6.Initialize(presenter.ActPresenter6);
		}
	}
}
