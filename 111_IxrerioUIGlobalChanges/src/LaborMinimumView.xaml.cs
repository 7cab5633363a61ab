/*
 * Labor-minimum panel for global changes. It only loads its XAML content and, once Initialize
 * runs, uses the presenter as data context, so its behaviour comes through bindings.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System.Windows;
	using System.Windows.Controls;

	using Core.Sys;
	using Core.UI;
	
	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;
	using Ixrerio.Data.Res;
	using Ixrerio.UI.Proj;



	public partial class LaborMinimumView : ControlBase, IViewControl<LaborMinimumPresenter, LaborMinimumModel>
	{
		public LaborMinimumView()
			: base() {
			this.InitializeComponent();
		}


		public void Initialize(LaborMinimumPresenter presenter) {
			this.DataContext = presenter;
		}
	}
}
