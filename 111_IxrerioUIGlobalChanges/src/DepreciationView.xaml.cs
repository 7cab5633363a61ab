/*
 * Depreciation panel for global changes, bound to its presenter.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System.Windows;
	using System.Windows.Controls;

	using Core.UI;
	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;

	

	public partial class DepreciationView : ControlBase, Core.Sys.IViewControl<DepreciationPresenter, DepreciationModel>
	{
		public DepreciationView()
			: base() {
			this.InitializeComponent();
		}


		/// <summary>
		/// Besides setting the data context, this gives the embedded _calcBoxDeprec control the
		/// presenter's DeprCalcBoxPresenter, so that control works from its own sub-presenter.
		/// </summary>
		public void Initialize(DepreciationPresenter presenter) {
			this.DataContext = presenter;
			this._calcBoxDeprec.Initialize(presenter.DeprCalcBoxPresenter);
		}
	}
}
