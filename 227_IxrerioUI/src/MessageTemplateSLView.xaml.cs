/*
 * Code-behind for the template smart list. On initialization it subscribes to the presenter's
 * ViewMessageTemplate, which opens a modal template dialog, and binds the list control to the
 * presenter's SmartListPresenter. With a null presenter nothing is wired.
 */
using Core.UI;
using Ixrerio.MP.XactNet.Presenter;

namespace Ixrerio.UI {
	public class MessageTemplateSLWindowWrapper : WindowBase<MessageTemplateSLPresenter, MessageTemplateSLModel> { }
	public partial class MessageTemplateSLView:MessageTemplateSLWindowWrapper {
		public MessageTemplateSLView() {
			InitializeComponent();
		}

		#region Initialization
		static void ViewMessageTemplate( MessageTemplatePresenter presenter ) {
			var view = new MessageTemplateDlgView();
			view.Initialize( presenter );
			view.ShowDialog();
		}
		#endregion Initialization

		protected override void OnInitialize( MessageTemplateSLPresenter presenter ) {
			if ( presenter == null ) {
				return;
			}
			presenter.ViewMessageTemplate += ViewMessageTemplate;
			_smartListView.Initialize( presenter.SmartListPresenter );
		}

		protected override void OnClosedCleanUp() {
			if ( _presenter != null ) {
				// Removes the handler added in OnInitialize so the closed window no longer opens
				// template dialogs.
				_presenter.ViewMessageTemplate -= ViewMessageTemplate;
			}

			base.OnClosedCleanUp();
		}
	}
}
