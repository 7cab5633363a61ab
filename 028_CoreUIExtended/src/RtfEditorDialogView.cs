/*
 * Hosts an RTF editor control in a WPF dialog and connects it to a dialog presenter. The
 * constructor forwards the editor's save and exit requests to the presenter. OnInitialize sets the
 * title, hands the editor its own presenter and subscribes to presenter callbacks for prompts,
 * warnings, web links and change checks. Closing detaches those callbacks unless the close was
 * cancelled, and Closed then clears bindings, drops references and editor handlers, and sets the
 * collection flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;

namespace Core.UI.Extended
{
	/// <summary>
	/// Interaction logic for RtfEditorDialogView.xaml
	/// </summary>
	public partial class RtfEditorDialogView : RtfEditorDialogViewWindow
	{
		#region constructor ......................................................
		public RtfEditorDialogView() {
			InitializeComponent();

			_rtfEditor.SaveAsync += SaveAsync;
			_rtfEditor.Exit += ExitDialog;
		}
		#endregion constructor

		#region Initialization ...................................................
		protected override void OnInitialize(RtfEditorDialogPresenter presenter) {
			// An empty or null presenter title keeps the window's existing title.
			if (!String.IsNullOrEmpty(presenter.Title)) {
				Title = presenter.Title;
			}

			_rtfEditor.Initialize(presenter.RtfEditorPresenter);

			_presenter.OpenWebSite += OpenWebSite;
			_presenter.ShowPrompt += ShowPrompt;
			_presenter.ShowWarning += ShowWarning;
			_presenter.HasContentChanged += HasContentChanged;

			base.OnInitialize(presenter);
		}

		private bool HasContentChanged() {
			return _rtfEditor.HasContentChanged;
		}
		#endregion Initialization

		#region common on closing/closed ..........................................
		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing(e);
			// Presenter callbacks are detached only when no handler cancelled the close, so a
			// cancelled close leaves the dialog fully wired.
			if (!e.Cancel) {
				CommonOnClosing();
			}
		}
		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);
			// clear all bindings
			BindingOperations.ClearAllBindings(_rtfEditor);
			CommonOnClosed();
		}

		private void CommonOnClosing() {
			_presenter.OpenWebSite  -= OpenWebSite;
			_presenter.ShowPrompt   -= ShowPrompt;
			_presenter.ShowWarning  -= ShowWarning;
			_presenter.HasContentChanged -= HasContentChanged;
		}

		private void CommonOnClosed() {
			//now the actual clean-up can take place              
			DataContext = null;
			Resources = null;
			_presenter = null;

			// event handlers
			_rtfEditor.CleanupContextMenu();
			// Editor handlers must be removed before the reference is cleared below, since
			// afterwards they can no longer be reached.
			_rtfEditor.SaveAsync -= SaveAsync;
			_rtfEditor.Exit -= ExitDialog;

			_rtfEditor = null;

			// enable garbage collection
			ApplicationData.Collect = true;
		}
		#endregion common on closing/closed

		#region methods ..........................................................
		protected void ShowWarning(string warning) {
			MessageBoxNew.Warning(this, warning);
		}

		public void ShowPrompt(MessageBoxPresenter mbPresenter) {
			// the message box dialog will inherit the styles of the owner window
			MessageBoxDialog mbd = new MessageBoxDialog();
			mbd.Initialize(mbPresenter);
			// The prompt is owned by this window, and because Show is modeless, ShowPrompt returns
			// without waiting for the user's answer.
			mbd.Owner = this;
			mbd.Show();
		}

		static void OpenWebSite(string url) {
			Process.Start(url);
		}
		private void SaveAsync(Action<bool> onComplete) {
			// The presenter reports the save's success or failure through onComplete.
			_presenter.SaveAsync(onComplete);
		}
		private void ExitDialog() {
			_presenter.Close();
		}
		#endregion methods
	}
}
