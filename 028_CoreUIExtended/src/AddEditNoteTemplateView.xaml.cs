/*
 * Hosts the add/edit note template window. When the presenter raises SetPlainText, the handler
 * copies the rich-text editor's plain text into presenter.PlainText, so the presenter pulls the
 * text when it needs it. The subscription is made in OnInitialize and removed in OnClosedCleanUp.
 */
using System.Windows;

using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;

namespace Core.UI.Extended
{
    public class AddEditNoteTemplateViewWindowWrapper : WindowBase<AddEditNoteTemplatePresenter, AddEditNoteTemplateModel>
    {
        public AddEditNoteTemplateViewWindowWrapper()
            : base()
        {
        }
    }
    
    public partial class AddEditNoteTemplateView : AddEditNoteTemplateViewWindowWrapper
    {
        public AddEditNoteTemplateView()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(AddEditNoteTemplatePresenter presenter)
        {
            // With a null presenter the editor is left uninitialized, but the focus call and the
            // base initialization still run.
            if (presenter != null)
            {
                presenter.SetPlainText += SetPlainText;
                this._rtfEditor.Initialize(presenter.RtfEditorPresenter);
            }
            this._codeInput.Focus();
            base.OnInitialize(presenter);
        }
        private void SetPlainText()
        {
            _presenter.PlainText = this._rtfEditor.PlainText;
        }
        protected override void OnClosedCleanUp()
        {
            if (this._presenter != null)
            {
                this._presenter.SetPlainText -= SetPlainText;
            }
            base.OnClosedCleanUp();
        }
    }
}
