/*
 * Hosts the RTF template add/edit dialog. Initialization connects its RTF editor control to the
 * editor presenter taken from the window's presenter. On first load the dialog focuses the code
 * box. On close it clears the editor text and gives it a new spell checker.
 */
namespace Ixrerio.UI.ClaimManager
{
    using System.Windows;
    using Core.UI;
    using Core.UI.Extended;
    using MP.ClaimManager.Presenter;
    using Telerik.Windows.Documents.Proofing;

    public partial class RtfTemplateAddEditView : RtfTemplateAddEditViewWrapper
    {
        public RtfTemplateAddEditView()
        {
            this.InitializeComponent();
            // Limits the RTF editor to at most 32767 characters.
            this._textrtfbox.MaxLength = 32767;

            this.Loaded += this.Onload;
        }

        private void Onload(object sender, RoutedEventArgs e)
        {
            // Detaching the handler here means the code box receives focus only on the first
            // Loaded event.
            this.Loaded -= this.Onload;

            this._codeTextbox.Focus();
        }

        protected override void OnInitialize(RtfTemplateAddEditPresenter presenter)
        {
            // A null presenter skips editor setup, but the base initialization below still runs.
            if (presenter != null) this._textrtfbox.Initialize(presenter.GetRtfEditorPresenter());

            base.OnInitialize(presenter);
        }

        protected override void OnClosed(System.EventArgs e)
        {
            this._textrtfbox.RtfText = null;
            this._textrtfbox.SpellChecker = new DocumentSpellChecker();

            base.OnClosed(e);
        }
    }
}
