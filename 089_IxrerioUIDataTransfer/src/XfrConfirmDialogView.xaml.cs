/*
 * A confirmation dialog window that sizes itself to its content and leaves presenter setup to the
 * base.
 */
using Ixrerio.MP.DataTransfer.Presenter;
using Core.Sys;

namespace Ixrerio.UI.DataTransfer
{
	#region Enums & Structs

	#endregion

	public partial class XfrConfirmDialogView : XfrConfirmDialogViewWrapper
	{
		public XfrConfirmDialogView()
		{
			this.InitializeComponent();
			// Set after InitializeComponent so the window fits the loaded layout in both
			// directions.
			this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		}

		protected override void OnInitialize([Core.Sys.NotNull] XfrConfirmDialogPresenter presenter)
		{
			base.OnInitialize(presenter);
		}
	}
}
