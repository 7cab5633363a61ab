/*
 * Coverages panel for global changes. Initialize makes the presenter its data context, so display
 * and editing run through XAML bindings to that presenter.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System.Windows;
	using System.Windows.Controls;

	using Core.UI;
	using Core.Sys;
	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;
	

	public partial class CoveragesView : ControlBase, IViewControl<CoveragesPresenter, CoveragesModel>
	{
		public CoveragesView()
			: base() {
			this.InitializeComponent();
		}


		public void Initialize(CoveragesPresenter presenter) {
			this.DataContext = presenter;
		}
	}
}
