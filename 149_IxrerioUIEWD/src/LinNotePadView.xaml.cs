/*
 * Binds the note pad to its presenter. The HTML note editor gets its own sub-presenter, yes/no
 * prompts from the presenter are shown as questions whose answer goes to the supplied callback,
 * Escape is reported as cancel, and the editor's plain text is copied to the presenter.
 */
using System.Windows.Input;
using Core.UI;
using Core.Sys;
using Core.UI.Extended;
using Core.MP.Model;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for LinNotePadView.xaml
    /// </summary>
    public partial class LinNotePadView : ControlBase, IViewControl<LinNotePadPresenter, LinNotePadModel>
    {
		#region Members
		private LinNotePadPresenter _presenter;
		#endregion

		#region constructor
		public LinNotePadView()
		{
			InitializeComponent();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// A null presenter leaves the view unbound. The prompt handler is attached before
		/// Initialized, so prompts raised during Initialized are shown.
		/// </summary>
		public void Initialize(LinNotePadPresenter presenter)
		{
			if (presenter is not null)
			{
				_presenter = presenter;
				DataContext = _presenter;

				_htmlNote.Initialize(_presenter.HtmlNotePresenter);
				_presenter.ShowPromptAction += ShowYesNo;

				_presenter.Initialized();
			}
		}

		internal void SetInitialFocus()
		{
			_htmlNote.Focus();
		}
		#endregion

		#region Private Methods
		private void ControlBase_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				_presenter.CancelPressed();
			}
		}

		/// <summary>
		/// The answer goes back through onClosed rather than through a return value.
		/// </summary>
		private void ShowYesNo(string prompt, MessageBoxModel.MessageBoxDialogClosed onClosed)
		{
			MessageBoxNew.YesNoQuestion(this, prompt, onClosed);
		}

		/// <summary>
		/// Ignored when no presenter is bound or no event data is given.
		/// </summary>
		private void RtfTextChanged(object sender, RtfTextChangedEventArgs args)
		{
			if (_presenter is not null && args is not null)
			{
				_presenter.PlainText = args.PlainText;
			}
		}
		#endregion
	}
}
