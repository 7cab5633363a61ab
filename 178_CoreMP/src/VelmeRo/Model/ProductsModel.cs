/*
 * Backs a products dialog. It keeps the dialog's controller and a button list, and reads the
 * product tree from the controller.
 */
using Core.Sys;
using Core.Busi.VelmeRo;
using Core.MP.ViewModel;

namespace Core.MP.VelmeRo.Model{

	public class ProductsModel : IModel {

		public ProductsModel([NotNull] ProductsDialogController controller) {
			this.Controller = controller;
			this.ButtonList = new ButtonListModel();
		}

		private ButtonListModel _buttonList;
		/// <summary>
		/// Read through Controller on each access, so assigning a new controller changes the tree
		/// shown.
		/// </summary>
		[NotNull]
		public CheckBoxTreeNode ProductsList { [NotNull]get { return this.Controller.TreeData; } }

		[NotNull]
		public ButtonListModel ButtonList { [NotNull]get { return this._buttonList; } [NotNull]set { this._buttonList = value; } }

		private ProductsDialogController _controller;
		[NotNull]
		public ProductsDialogController Controller { [NotNull]get { return this._controller; } [NotNull]set { this._controller = value; } }

		public bool UserClosing { get; set; }
	}
}
