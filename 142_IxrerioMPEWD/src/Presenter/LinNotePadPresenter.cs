/*
 * Thin presenter for the note pad. The bound text properties, the nested rich-text presenter and
 * the button list all read from or write to the model, and the model's property changes are
 * re-raised through OnChange.
 */
using System;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.MP.EWD.Model;
using Core.MP.Model;
using Core.MP.Presenter.UI.Extended;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinNotePadPresenter : Presenter<LinNotePadModel>
    {
        #region Construction
        public LinNotePadPresenter(LinNotePadModel model) : base(model) 
        {
            _model.PropertyChanged += OnChange;
        }
        #endregion

        #region Presenter Overrides

        public override void Initialized()
        {
        }
        #endregion

        #region Databinding

        public ButtonListModel NotePadButtonListModel
        {
            get { return _model.NotePadButtonListModel; }
        }
        
        #region RTF Contents

        public RtfEditorPresenter HtmlNotePresenter
        {
            get { return _model.HtmlNotePresenter; }
        }
        public string RtfContent
        {
            get { return _model.RtfContent; }
            set { _model.RtfContent = value; }
        }

        [NotNull]
        public string PlainText
        {
            get { return _model.PlainText; }
            set { _model.PlainText = value; }
        }

        #endregion
        #endregion

        #region Command Handlers
        public void CancelPressed()
        {
            _model.CancelClicked();
        }

        /// <summary>
        /// Stored on the model rather than subscribed to an event, so it can be assigned at any
        /// time and the model always sees the latest value.
        /// </summary>
        public Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowPromptAction
        {
            get { return _model.ShowPromptAction; }
            set { _model.ShowPromptAction = value; }
        }

        #endregion

        #region Public Methods

        internal void FlushData()
        {
            // Only delegates to the model. The constructor's PropertyChanged subscription is not
            // removed here.
            _model.FlushData();
        }
        #endregion
    }
}
