/*
 * Code-behind for a message dialog. It limits what can be typed into the send-to box, opens
 * template dialogs and file dialogs when the presenter raises events, and enables Send or Delete
 * based on the attachment selection. OnInitialize wires the presenter events and forwards grid
 * selection changes. It then calls InitializeControls, which gives the rich text editor its
 * presenter and copies bold, italic and underline toggles onto the menu check marks. Closing
 * either template dialog returns focus to the message editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.FormatProviders;
using Ixrerio.Data.Res;
using Ixrerio.MP.XactNet.Presenter;

namespace Ixrerio.UI {
	public class MessageDlgViewWindowWrapper : WindowBase<MessageDlgPresenter, Ixrerio.MP.XactNet.Model.MessageDlgModel> { }

	public partial class MessageDlgView : MessageDlgViewWindowWrapper {
		public MessageDlgView() {
			InitializeComponent();

			// The dynamic mask character accepts any single character except whitespace and '|',
			// and its token is appended to the custom mask.
			var epsilon = _sendToTextBox.AddDynamicMaskChar( @"[^\s\|]", true );
			_sendToTextBox.CustomMask = @"40" + epsilon;
			// Focus is set once the box has loaded, since it cannot take focus before then.
			_sendToTextBox.Loaded += SendToTextBoxLoaded;
			_sendToTextBox.PreviewKeyDown += SendToKeyPress;

			// Set after InitializeComponent so the window keeps its own size instead of resizing
			// to its content.
			SizeToContent = SizeToContent.Manual;
		}

		protected override void OnInitialized( EventArgs e ) {
			_menuDelete.Header = Core.Data.Res.RS.DELETE;
			_menuAttach.Header = Ixrerio.Data.Res.RS.XC_UI_MSG_D_ATTACH;

			base.OnInitialized( e );
		}

		#region Focus related behavior
		// Selection requests from taking place following attachment read only value changes when text boxes have the focus
		void BoxGotFocus( object sender, RoutedEventArgs e ) {
			// Focus landing on the attachments grid itself keeps its selection; only the text
			// boxes clear it.
			if ( sender == _attachmentsBox ) 
				return;

			// Bug 59554: When editing or creating a Create Message if the attachment button is clicked the _attachmentsBox.SelectedIndex
			// does not match the view model SelectedIndex and the to do attachment is not removed when the ok button is clicked.
			// This is because an internal handler on the grid is selecting the row when the text box activates and the selected index
			// change handler in the view model does not get called.
			if ( _attachmentsBox != null )
				_presenter.SelectedIndex = -1;
		}

		// Callback to set focus to the this control during view initialization
		void SendToTextBoxLoaded( object sender, RoutedEventArgs e ) {
			_sendToTextBox.Focus();
			// The handler removes itself, so the send-to box takes focus only on the first Loaded
			// event.
			_sendToTextBox.Loaded -= SendToTextBoxLoaded;
		}

		void BoxLostFocus( object sender, RoutedEventArgs e ) {
			// Leaving a box re-evaluates the button states against the current attachment
			// selection.
			OkAndDeleteBtnsToggleEnabledProperty();
		}
		#endregion

		#region Rtf Editor control related behavior
		void ShowMessageTemplateSLView( MessageTemplateSLPresenter presenter ) {
			if ( presenter == null ) { return; }

			// Subscribed before ShowDialog so the handler is in place when the modal window
			// closes. A null model or a false DialogResult leaves RtfText unchanged.
			presenter.WindowClosedEvent += ( model ) => {
				if ( model != null && model.DialogResult ) {
					_presenter.RtfText = model.Text;
				}

				_rrtbMessage.Focus();
			};
			MessageTemplateSLView view = new MessageTemplateSLView();
			view.Initialize( presenter );
			view.ShowDialog();
		}

		void ShowMessageTemplateDlgView( MessageTemplatePresenter presenter ) {
			if ( presenter == null ) { return; }

			MessageTemplateDlgView view = new MessageTemplateDlgView();
			presenter.WindowClosedEvent += m => _rrtbMessage.Focus();
			view.Initialize( presenter );
			view.ShowDialog();
		}
		#endregion

		#region Context menu callbacks
		void OpenAttachmentsCMenu( object sender, RoutedEventArgs e ) {
			bool hasItemSelected = _attachmentsBox.SelectedItems.Count > 0;

			// Attach is offered only when the message is editable, while Delete depends only on
			// whether an attachment is selected.
			_menuAttach.Visibility = !_presenter.ReadOnly ? Visibility.Visible : Visibility.Collapsed;

			_menuDelete.Visibility = hasItemSelected ? Visibility.Visible : Visibility.Collapsed;
		}

		void OpenTemplateMenu( object sender, RadRoutedEventArgs e ) {
			_retrieveMenu.IsEnabled = !_presenter.ReadOnly;
			// Retrieve is blocked in read-only mode, and Save needs at least one character of
			// plain text in the editor.
			_saveMenu.IsEnabled = _rrtbMessage.PlainText.Length > 0;
		}

		void ReturnFocus( object sender, EventArgs e ) {

		}
		#endregion

		#region Event Handlers
		void SendToKeyPress( object sender, KeyEventArgs e ) {
			if ( e == null )
				return;

			switch ( e.Key ) {
				case Key.Space:
					// Spaces are swallowed so they never reach the masked box.
					e.Handled = true;
					break;
				case Key.D2:
					if ( Keyboard.Modifiers == ModifierKeys.Shift ) {
						// Shift with the D2 key is blocked once the masked text already holds an
						// '@'.
						e.Handled = _sendToTextBox.MaskedText.IndexOf( '@' ) != -1;
					}
					break;
			}
		}

		void OkAndDeleteBtnsToggleEnabledProperty() {
			// In read-only mode, Send is enabled only with exactly one attachment selected; for
			// example, two selected disables it. When editable, Delete is enabled with one or more
			// selected. The other button is left as it was.
			if ( _presenter.ReadOnly ) {
				_presenter.SendButton.IsEnabled =  _attachmentsBox.SelectedItems.Count == 1 ? true : false;
			}
			else {
				_presenter.DeleteButton.IsEnabled = _attachmentsBox.SelectedItems.Count > 0 ? true : false;
			}
		}
		#endregion
		#region Initialize Plot View and Presenter

		protected override void OnInitialize( MessageDlgPresenter presenter ) {
			if ( presenter != null ) {
				presenter.EventShowMessageTemplateDlg += ShowMessageTemplateDlgView;
				presenter.EventShowMessageTemplateSL += ShowMessageTemplateSLView;
				presenter.EventShowOpenFileDlg += OpenOpenFileDlg;
				presenter.EventShowSaveFileDlg += OpenSaveFileDlg;
				// Each selection change passes the whole current selection to the presenter, not
				// just the items added or removed.
				_attachmentsBox.SelectionChanged += ( o, e ) => _presenter.SelectedAttachmentChanges( _attachmentsBox.SelectedItems );
			}

			InitializeControls();
		}

		void InitializeControls() {
			OkAndDeleteBtnsToggleEnabledProperty();
			_rrtbMessage.Initialize( _presenter.GetRtfEditorPresenter() );
			_rrtbMessage.OnToggleBold += ( o, e ) => _boldMenu.IsChecked = e != null && e.NewValue;
			_rrtbMessage.OnToggleItalic += ( o, e ) => _italicMenu.IsChecked = e != null && e.NewValue;
			_rrtbMessage.OnToggleUnderline += ( o, e ) => _underlineMenu.IsChecked = e != null && e.NewValue;
			// This runs after the toggle on the line above. In read-only mode it overrides the
			// selection-based Send state until the next LostFocus re-evaluates it.
			_presenter.SendButton.IsEnabled = true;
			_sendToTextBox.Focus();
		}

		#endregion Initialize Plot View and Presenter

		#region Attachments Grid (file listing) Event Handlers

		void OnAttachmentDoubleClick( object sender, RowEventArgs rowEventArgs ) {
			_presenter.ActivateAttachment();
		}
		#endregion Attachments Grid (file listing) Event Handlers

		#region File Dialog Helpers
		[NotNull]
		static List<FileInfo> OpenOpenFileDlg( string[] filters, bool multiselect ) {
			var dlg = new System.Windows.Forms.OpenFileDialog();
			// Null filters leave the dialog with an empty filter and index 0. Otherwise the index
			// is set to the number of filters.
			dlg.Filter = (filters == null) ? string.Empty : SysFile.ConstructMultFilter( filters );
			dlg.FilterIndex = (filters == null) ? 0 : filters.Length;
			dlg.Multiselect = multiselect;

			var fileNames = new List<FileInfo>();
			// A cancelled dialog returns an empty list, never null.
			if ( dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK )
				foreach ( string s in dlg.FileNames ) {
					fileNames.Add( new FileInfo( s ) );
				}
			return fileNames;
		}

		static Stream OpenSaveFileDlg( string filter, string defaultExt, string defaultFileName ) {
			var dlg = new System.Windows.Forms.SaveFileDialog();
			dlg.Filter = filter;
			dlg.DefaultExt = defaultExt;
			dlg.FileName = defaultFileName;

			// The caller owns the stream returned by OpenFile; cancelling returns null.
			return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dlg.OpenFile() : null;
		}

		#endregion File Dialog Helpers
	}
}
