/*
 * Modal window that shows a category smart list. It derives from CategorySmartListWrapper, which
 * fixes WindowBase to CatSLPresenter and PLCatModel.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System.Windows;

	using Core.UI;
	using Ixrerio.Data.Res;
	using Ixrerio.MP.GlobalChanges.Presenter;


	/// <summary>
	/// Interaction logic for CategorySmartListView.xaml
	/// </summary>
	public partial class CategorySmartListView : CategorySmartListWrapper
	{
		#region constructor

		public CategorySmartListView()
			: base() {
			this.InitializeComponent();
		}

		#endregion


		/// <summary>
		/// Binds the window to the presenter, sets the localized title and passes the inner _catSL
		/// control the presenter's SlPresenter.
		/// </summary>
		protected override void OnInitialize(CatSLPresenter presenter) {
			this.DataContext = presenter;
			this.Title = RS.CATEGORY_SMARTLIST;
			this._catSL.Initialize(presenter.SlPresenter);
		}
	}
}
