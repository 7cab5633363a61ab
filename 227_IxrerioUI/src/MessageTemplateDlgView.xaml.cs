/*
 * Code-behind for the message template dialog. SetupMessage sets each new document to paged
 * layout, with no spacing after paragraphs and a margin of 5 on each side. OnInitialize runs the
 * base initialization before it focuses the name box.
 */
using System.Windows;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Core.UI;
using Telerik.Windows.Documents.Layout;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.MP.XactNet.Model;

namespace Ixrerio.UI {
	public class MessageTemplateDlgWindowWrapper : WindowBase<MessageTemplatePresenter, MessageTemplateModel> { }
	public partial class MessageTemplateDlgView:MessageTemplateDlgWindowWrapper {
		public MessageTemplateDlgView() {
			InitializeComponent();
		}

		#region TelerikFix
		void SetupMessage( object sender, SetupDocumentEventArgs e ) {
			// A null argument leaves the document defaults untouched.
			if ( e == null )
				return;

			e.Document.LayoutMode = DocumentLayoutMode.Paged;
			e.Document.ParagraphDefaultSpacingAfter = 0;
			e.Document.SectionDefaultPageMargin = new Padding( 5, 5, 5, 5 );
		}
		#endregion TelerikFix
		protected override void OnInitialize( MessageTemplatePresenter presenter ) {
			// Base initialization runs first so the presenter is bound before focus moves to the
			// name box.
			base.OnInitialize( presenter );
			this._nameTextBox.Focus();
		}
	}
}
