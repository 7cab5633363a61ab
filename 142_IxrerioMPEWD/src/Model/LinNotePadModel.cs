/*
 * Backs a note attachment pad: it keeps the note text in RtfContent, loads it from a transfer item
 * in SetPadData, and on OK marks the item as a Note, stores the text and calls AcceptItem. The
 * constructor builds OK and Cancel button controllers bound to OkClicked and CancelClicked. An
 * empty note on an existing item triggers a yes/no prompt through ShowPromptAction. IsChanged
 * compares the text against the value taken in SetPadData.
 */
using System;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using ItemType = Jalterel.Core.Project.TransferItemType;

namespace Ixrerio.MP.EWD.Model
{
    //	ModelClass
    public class LinNotePadModel : IModel, IAttachPadModel
    {
        #region Interface Properties

        #region Delegates and Events
        internal delegate void OnPropertyChangedDelegate(string propertyName);

        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        public Action CancelItem { get; set; }

        public Action<bool, TransferItemDoc> AcceptItem { get; set; }

        /// <summary>
        /// Receives the question and the callback that runs when the message box closes.
        /// </summary>
        internal Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowPromptAction;
        #endregion

        #endregion

        #region  Fields
        ButtonController _okButton;
        ButtonController _cancelButton;

        TransferItemDoc _trItem;
        IXm8State _xm8State;
        string _origNote;
        /// <summary>
        /// Set by SaveEmptyNotePromptClosed; OkClicked reads it right after ShowPrompt returns, so
        /// a Yes counts only if the callback runs before ShowPrompt returns.
        /// </summary>
        bool _acceptAnyway;
        /// <summary>
        /// When true, an empty note always prompts before saving.
        /// </summary>
        bool _notInsertMode;
        #endregion

        public LinNotePadModel(TransferItemDoc trItem, IXm8State xm8State, bool readOnly, bool notInsertMode)
        {
            _trItem = trItem;
            _xm8State = xm8State;
            _notInsertMode = notInsertMode;

            // Must be set before InitButtons, which enables the OK button only when not read-only.
            ReadOnly = readOnly;
            InitButtons();

            HtmlNoteModel = new RtfEditorModel(_xm8State);
            HtmlNotePresenter = new RtfEditorPresenter(HtmlNoteModel);
        }

        #region Utility Methods
        void InitButtons()
        {
            NotePadButtonListModel = new ButtonListModel();

            _okButton = new ButtonController(!ReadOnly, RS.GENERIC_OK_BUTTON, OkClicked);
            NotePadButtonListModel.ButtonList.Add(_okButton);

            _cancelButton = new ButtonController(true, RS.GENERIC_CANCEL_BUTTON, CancelClicked);
            NotePadButtonListModel.ButtonList.Add(_cancelButton);
        }
        #endregion

        #region Utility Methods - private
        /// <summary>
        /// Non-note items count as having an empty original note.
        /// </summary>
        string GetOrigNote()
        {
            if (_trItem.Type != ItemType.Note)
                return "";
            return _trItem.ItemNote.Text;
        }

        void SaveEmptyNotePromptClosed(Result result, MessageBoxModel messageBoxModel)
        {
            if (result == Result.Yes)
                _acceptAnyway = true;
        }

		public bool DialogAccepted { get; private set; }

		public bool ReadOnly { get; private set; }

		internal ButtonListModel NotePadButtonListModel { get; private set; }

		internal RtfEditorModel HtmlNoteModel { get; private set; }

        public RtfEditorPresenter HtmlNotePresenter { get; private set; }

		string _rtfContent;
		internal string RtfContent
		{
			get { return _rtfContent; }
			set
			{
				_rtfContent = value;
                OnChange("RtfContent");
			}
		}

        void ShowPrompt(string question, MessageBoxModel.MessageBoxDialogClosed closedDelegate)
        {
            if (null != ShowPromptAction) ShowPromptAction(question, closedDelegate);
        }

        private void OnChange(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(prop);
        }
        #endregion

        #region IModel Members

        public bool IsChanged
        {
            get { return _origNote != RtfContent; }
        }

        [NotNull]
        public string PlainText { get; set; }

        /// <summary>
        /// A non-note item shows an empty editor, but _origNote is still read from ItemNote.Text,
        /// so ItemNote must not be null.
        /// </summary>
        public void SetPadData(TransferItemDoc trItem)
        {
            _trItem = trItem;
            if (_trItem.Type == ItemType.Note)
            {
                RtfContent = _trItem.ItemNote.Text;
                
                if (RtfContent != _trItem.ItemNote.Text)
                    _trItem.ItemNote.Text = RtfContent;
            }
            else
            {
                RtfContent = "";
            }
            _origNote = _trItem.ItemNote.Text;
        }

        /// <summary>
        /// Callbacks are cleared first; a read-only pad or empty RtfContent leaves the item
        /// untouched, otherwise the item becomes a Note holding the text. RtfContent must be
        /// non-null here.
        /// </summary>
        public void FlushData()
        {
            CancelItem = null;
            AcceptItem = null;
            ShowPromptAction = null;

            if (ReadOnly || RtfContent.Length == 0) return;
            var note = RtfContent;
            _trItem.Type = ItemType.Note;
            if (null != note) 
                _trItem.ItemNote.Text = note;
        }

        /// <summary>
        /// Emptiness is judged on PlainText while RtfContent is what gets stored. Example: in
        /// insert mode on a new item, empty text saves without a prompt and passes false to
        /// AcceptItem; on an existing note it prompts and stops unless Yes was given.
        /// </summary>
        public void OkClicked()
        {
            _acceptAnyway = false;
            var content = RtfContent;
            int len = PlainText.Length;
            if (len == 0)
            {
                if (_notInsertMode || GetOrigNote().Length != 0)
                {
                    ShowPrompt(RS.EWD2_LIN_SAVE_EMPTY_NOTE,
                               SaveEmptyNotePromptClosed);
                    if (!_acceptAnyway)
                        return;
                }
            }
            _trItem.Type = ItemType.Note;
            _trItem.ItemNote.Text = content;
            if (null != AcceptItem)
                AcceptItem(_acceptAnyway, _trItem);
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.LinAttachmentNote, _xm8State.ProfileCode);
        }

        public void CancelClicked()
        {
            // The text is restored before CancelItem so a later IsChanged reports no change.
            RtfContent = _origNote;
            if (null != CancelItem)
                CancelItem();
		}
		#endregion
	}
}
