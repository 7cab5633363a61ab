/*
 * Hosts the category-selection change panel. The presenter becomes its data context. When the
 * presenter raises ShowCatSL or ShowSelectorSL, the view opens the matching smart-list window as a
 * modal dialog owned by this control.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System.Windows;

	using Core.UI;
	using Core.Sys;
	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;
	using Ixrerio.MP.Proj.Presenter;
	using Ixrerio.Data.Res;
	using Ixrerio.MP.Proj.Presenter.CategorySL;




	/// <summary>
	/// Interaction logic for CatSelChangeView.xaml
	/// </summary>
	public partial class CatSelChangeView : ControlBase, IViewControl<CatSelChangePresenter, CatSelChangeModel>
	{
		#region private data members

		private CatSelChangePresenter _presenter;
		#endregion






		#region constructor

		public CatSelChangeView() {
			this.InitializeComponent();
		}

		#endregion






		#region event handlers
		
		/// <summary>
		/// The show events open dialogs only after this has run, because the handlers are attached
		/// here.
		/// </summary>
		public void Initialize(CatSelChangePresenter presenter) {
			this.DataContext = this._presenter = presenter;

			this._presenter.ShowCatSL += this.ShowCatSL;
			this._presenter.ShowSelectorSL += this.ShowSelectorSL;
		}

		
		/// <summary>
		/// This initializes the selector before setting its owner, the reverse of ShowCatSL.
		/// ShowDialog blocks until the user closes the selector.
		/// </summary>
		private void ShowSelectorSL(EstimateSelectorSmartListPresenter presenter) {
			Ixrerio.UI.Proj.EstimateSelectorSmartList v = new Ixrerio.UI.Proj.EstimateSelectorSmartList();
			v.Initialize(presenter);
			v.SetOwner(this);
			v.ShowDialog();
		}


		/// <summary>
		/// The category smart list gets its owner first and then its presenter, then blocks until
		/// closed.
		/// </summary>
		private void ShowCatSL(CatSLPresenter catSLPresenter) {
			var view = new CategorySmartListView();
			view.SetOwner(this);
			view.Initialize(catSLPresenter);
			view.ShowDialog();
		}

		#endregion
	};
}
