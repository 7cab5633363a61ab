/*
 * Builds the helper dialogs that the rich-text editor opens and handles their results: saving the
 * current text as a new note template, inserting a saved note template, and inserting an alias
 * name. Each Get method creates a model and presenter and subscribes to WindowClosedEvent, so the
 * work happens only after the user accepts the dialog. The presenter also keeps an original text
 * and name in the model, set through SetOriginalValues, and HasContentChanged compares against
 * them.
 */
using System;
using System.Text.RegularExpressions;
using Core.MP.Model.UI.Extended;
using Core.Sys;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using SmartListRows = Core.Data.SmartListRows;

namespace Core.MP.Presenter.UI.Extended
{
    public class RtfEditorPresenter : Presenter<RtfEditorModel>
    {
        public RtfEditorPresenter(RtfEditorModel model) : base(model)
        {
        }

        public override void Initialized()
        {
            // Raises a change notification with an empty property name rather than a named one.
            OnChange(string.Empty);
        }

        private void OnAddEditNoteTemplateClosed([NotNull] AddEditNoteTemplateModel model)
        {
            if (model != null && model.DialogAccepted)
            {
                SmartListRows.NoteTemplateSLRow noteTemplate = model.AddEditRow;
                var noteTemplateDoc = new NoteTemplateDoc
                {
                    Code = noteTemplate.Code,
                    NoteRtf = noteTemplate.Note,
                    Text = Regex.Replace(noteTemplate.NoteAsText ?? string.Empty, "\n", "  ")
                };
                byte[] savedNoteTemplateData;
                // If serialization fails, a warning is sent and the method stops before the
                // asynchronous save is attempted.
                if (!Core.Sys.XactDoc.Save(noteTemplateDoc, out savedNoteTemplateData))
                {
                    SendWarning(RS.SAVE_NOTE_TEMPLATES_FAILED);
                    return;
                }
                // The save runs asynchronously, and a false result raises the same warning.
                _model.SaveNoteTemplateAsync(noteTemplateDoc.Code, savedNoteTemplateData, result =>
                    {
                        if (!result)
                            SendWarning(RS.SAVE_NOTE_TEMPLATES_FAILED);
                    });
            }
        }

        private static void OnNoteTemplateDialogClosed([NotNull] NoteTemplateSmartListModel noteTemplateModel, [NotNull] Action<string> insertRtf)
        {
            if (noteTemplateModel != null && noteTemplateModel.DialogAccepted)
            {
                SmartListRows.NoteTemplateSLRow selectedNoteTemplate = noteTemplateModel.SelectedNoteTemplate;
                if (selectedNoteTemplate != null)
                {
                    string note;
                    // A template with empty text is not inserted.
                    if (!string.IsNullOrEmpty(note = selectedNoteTemplate.Note))
                        SysAction.RunAction(insertRtf, note);
                }
            }
        }

        private static void OnXpertAliasListClosed([NotNull] XpertAliasListModel xpertAliasListModel, [NotNull] Action<string> insertText)
        {
            if (xpertAliasListModel != null && xpertAliasListModel.DialogAccepted)
            {
                var xpertAliasText = xpertAliasListModel.SelectedItem;
                if (!string.IsNullOrEmpty(xpertAliasText))
                {
                    // The alias is inserted wrapped in square brackets, e.g. Name becomes [Name].
                    SysAction.RunAction(insertText, string.Format("[{0}]", xpertAliasText));
                }
            }
        }

        [NotNull]
        public AddEditNoteTemplatePresenter GetAddEditNoteTemplatePresenter([NotNull] string rtfText)
        {
            // The new template row is seeded with the current RTF text and empty strings for its
            // other two values.
            var addEditModel = new AddEditNoteTemplateModel(new SmartListRows.NoteTemplateSLRow(string.Empty, rtfText, string.Empty), _model.CoreState);
            var addEditPresenter = new AddEditNoteTemplatePresenter(addEditModel);
            addEditPresenter.WindowClosedEvent += OnAddEditNoteTemplateClosed;
            return addEditPresenter;
        }

        public void GetNoteTemplateSmartListPresenterAsync([NotNull] Action<NoteTemplateSmartListPresenter> onComplete, [NotNull] Action<string> insertRtf)
        {
            // If loading returns null, onComplete is never called and no dialog is produced.
            _model.LoadNoteTemplatesAsync(noteTemplates =>
                {
                    if (noteTemplates != null)
                    {
                        var noteTemplateModel = new NoteTemplateSmartListModel(_model.CoreState, noteTemplates);
                        var noteTemplatePresenter = new NoteTemplateSmartListPresenter(noteTemplateModel, false);
                        // insertRtf is captured so the chosen template can be inserted once the
                        // dialog closes.
                        noteTemplatePresenter.WindowClosedEvent += m => OnNoteTemplateDialogClosed(m, insertRtf);
                        SysAction.RunAction(onComplete, noteTemplatePresenter);
                    }
                });
        }

        [NotNull]
        public XpertAliasListPresenter GetXpertAliasListPresenter([NotNull] Action<string> onComplete)
        {
            var xpertAliasListModel = new XpertAliasListModel(_model.CoreState);
            var xpertAliasListPresenter = new XpertAliasListPresenter(xpertAliasListModel);
            xpertAliasListPresenter.WindowClosedEvent += m => OnXpertAliasListClosed(m, onComplete);
            return xpertAliasListPresenter;
        }

        public bool HasContentChanged([NotNull] string rtfText, [NotNull] string name)
        {
            // Reports a change when either the text or the name differs from the stored baseline.
            return !_model.OriginalString.Equals(rtfText) || !_model.OriginalName.Equals(name);
        }

        public void SetOriginalValues([NotNull] string rtfText, [NotNull] string name)
        {
            _model.OriginalString = rtfText;
            _model.OriginalName = name;
        }
    }
}
