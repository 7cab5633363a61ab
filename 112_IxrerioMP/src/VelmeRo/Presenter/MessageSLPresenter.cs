/*
 * Backs a list of messages and opens MessageDlgPresenter dialogs for new messages, replies,
 * duplicates and viewing, all through EventShowMessageDlg. The list itself is a SmartListPresenter
 * sharing this model, and its Add and View clicks are routed here. The model's Processing flag
 * keeps a second dialog or fetch from starting. Add, Reply and View set the flag, and it is
 * cleared when their dialog closes or when a record fetch fails. When an Add or Reply dialog
 * closes with a true result, EventRefreshAll is invoked.
 */
using System;
using System.Linq;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.VelmeRo.Model;

namespace Ixrerio.MP.VelmeRo.Presenter
    {
    /// <summary>
    /// The MessageSLPresenter.
    /// </summary>
    public class MessageSLPresenter : Presenter<MessageSLModel>
    {
        #region Constants and Fields

        /// <summary>
        /// Maximum reply subject length, counting the "RE: " prefix.
        /// </summary>
        private const int iMAX_LEN_SUBJECT = 58;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageSLPresenter"/> class.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        public MessageSLPresenter(MessageSLModel model)
			: base(model)
		{
            // The list presenter is created on the same model. SetupButtons subscribes to its
            // events, so it must run after this line.
            this.SmartListPresenter = new SmartListPresenter(model, false);
            this.SetupButtons();
		}
        #endregion

        #region Public Properties

        /// <summary>
        /// Passes straight through to the model. It is invoked after an Add or Reply dialog closes
        /// with a true result.
        /// </summary>
        public Action EventRefreshAll
            {
            get { return this._model.EventRefreshAll; }
            set { this._model.EventRefreshAll = value; }
            }

        /// <summary>
        /// Initialized checks this handler through TestEventList. Add and Reply return early when
        /// it is null.
        /// </summary>
        public Action<MessageDlgPresenter> EventShowMessageDlg { get; set; }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name
        {
            get
            {
                return _model.Name;
            }
        }

        /// <summary>
        /// Gets SmartListPresenter.
        /// </summary>
        public SmartListPresenter SmartListPresenter { get; private set; }

        /// <summary>
        /// Gets the Text to Replace Ok Button.
        /// </summary>
        public string TextToReplaceOkButton
        {
            get
            {
                return _model.TextToReplaceOkButton;
            }
        }

        /// <summary>
        /// Gets the View.
        /// </summary>
        public ViewID View
        {
            get
            {
                return _model.View;
            }
        }
        #endregion

        #region Public Methods

        #region Event Handlers

        public void AddButtonClick(object sender, EventArgs eventArgs)
            {
            // The guards run in order: Processing, then the handler, then registration. Nothing is
            // changed when any of them fails.
            if (this._model.Processing)
                {
                return;
                }
            if (this.EventShowMessageDlg == null)
                {
                return;
                }

            string regesteredAddress;
            if (!this.HasRegistered(out regesteredAddress))
                {
                return;
                }

            // Processing stays set until RefreshAfterMsgDlgClose runs on close. The registered
            // address is assigned after the dialog's constructor has run.
            this._model.Processing = true;
            MessageDlgPresenter msgDlg = new MessageDlgPresenter(this._model.CreateMessageDlgModel())
                    {
                    Address = regesteredAddress
                    };
            msgDlg.WindowClosedEvent += new Presenter<MessageDlgModel>.ClosedAction(RefreshAfterMsgDlgClose);
            this.EventShowMessageDlg(msgDlg);
            }

        public void DuplicateButtonClick()
            {
            string regesteredAddress;
            if (!this.HasRegistered(out regesteredAddress))
                {
                return;
                }

            // Returns quietly when nothing is selected or the current item is not a MsgRow.
            var message = this.SmartListPresenter.CurrentItem as MsgRow;
            if (message == null)
                {
                return;
                }
            // The record is fetched asynchronously. The completion handler opens an editable
            // (read-only false) dialog prefilled from the fetched record.
            this._model.GetRow(message, this.OnGetRowForDuplicateComplete);
            }

        private void OnGetRowForDuplicateComplete(bool succeeded, MessageRecord rec)
            {
            if (succeeded)
                {
                string message;
                // Any message from the model is shown as a warning after the dialog has been
                // handed to the host.
                MessageDlgPresenter msgDlg = new MessageDlgPresenter(this._model.CreateMessageDlgModel(rec, false, out message));
                this.EventShowMessageDlg(msgDlg);

                if (!string.IsNullOrEmpty(message))
                    {
                    this.SendWarning(message);
                    }
                }
            }

        /// <summary>
        /// Reads the address from the core tables. On failure it shows the model's registration
        /// error and returns false, and callers stop there.
        /// </summary>
        private bool HasRegistered(out string address)
            {
            bool isRegistered;
            address = IniFileRecord.GetXactNetAddress(this._model.State.CoreTables, out isRegistered);

            if (isRegistered || string.IsNullOrEmpty(address))
                {
                this.ShowError(_model.RcRegistrationError);
                return false;
                }
            return true;
            }

        public void Reply()
            {
            string regesteredAddress;
            if (!this.HasRegistered(out regesteredAddress))
                {
                return;
                }

            if (this._model.Processing)
                {
                return;
                }

            // The direct cast throws for a current item that is not a MsgRow; a null item passes
            // through to the null check below.
            var message = (MsgRow)this.SmartListPresenter.CurrentItem;
            if (message == null ||
                this.EventShowMessageDlg == null)
                {
                return;
                }

            this._model.Processing = true;
            string from = message.From;
            // For example, a 60-character subject becomes 64 characters with the prefix and is cut
            // to 58, keeping only the first 54 characters of the original subject.
            string subj = "RE: " + message.Subject;
            if (subj.Length > iMAX_LEN_SUBJECT)
                {
                subj = subj.Substring(0, iMAX_LEN_SUBJECT);
                }
            string errorMessage;
            // The reply is addressed to the original sender, sent from the registered address and
            // keeps the message's Name. It opens in editable mode.
            MessageDlgPresenter msgDlg = new MessageDlgPresenter(this._model.CreateMessageDlgModel(new MessageRecord { Subject = subj, To = from, From = regesteredAddress, Name = message.Name }, false, out errorMessage));
            msgDlg.WindowClosedEvent += new Presenter<MessageDlgModel>.ClosedAction(RefreshAfterMsgDlgClose);
            this.EventShowMessageDlg(msgDlg);

            if (!string.IsNullOrEmpty(errorMessage))
                {
                this.SendWarning(errorMessage);
                }
            }

        private void RefreshAfterMsgDlgClose(MessageDlgModel msgModel)
            {
            // The list is refreshed only for a non-null model that closed with a true result.
            // Processing is cleared in every case.
            if (msgModel != null 
                && msgModel.DialogResult)
                {
                // The delegate is copied to a local before the null check and the call.
                var refreshAll = this.EventRefreshAll;
                if (refreshAll != null)
                    {
                    refreshAll();
                    }
                }
            this._model.Processing = false;
            }

        public void Resend()
            {
            string regesteredAddress;
            if (!this.HasRegistered(out regesteredAddress))
                {
                return;
                }

            // Resend runs only when no other operation is in progress, and it marks one as started
            // before asking the model to resend the selected rows.
            if (!this._model.Processing)
                {
                this._model.Processing = true;
                this._model.ResendSelectedRows();
                }
            }

        private void OnGetRowForViewComplete(bool succeeded, MessageRecord rec)
            {
            // On a failed fetch or a null record, Processing is cleared here, because no dialog
            // will open to clear it.
            if (rec != null && 
                succeeded != false)
                {
                string message;
                // The dialog is read-only (true). The Title set in the initializer replaces the
                // new-mail title that the constructor set.
                MessageDlgPresenter msgModel = new MessageDlgPresenter(this._model.CreateMessageDlgModel(rec, true, out message))
                        {
                        Title = RS.XC_UI_MSG_SL_MAIL_FROM
                        };
                msgModel.WindowClosedEvent += (m) =>
                    {
                    // Runs on close whatever the dialog result. An inbox record not yet marked
                    // Opened is marked and saved through UpdateRecord, and then Processing is
                    // cleared.
                    if (rec.Status != MessageStatus.Opened
                        && rec.Inbox)
                        {
                        rec.Status = MessageStatus.Opened;
                        this._model.UpdateRecord(rec);
                        }
                    this._model.Processing = false;
                    };
                this.EventShowMessageDlg(msgModel);

                if (!string.IsNullOrEmpty(message))
                    {
                    this.SendWarning(message);
                    }
                }
            else
                {
                this._model.Processing = false;    
                }
            }

        private void SetupButtons()
            {
            // The list's Add and View clicks run this presenter's handlers. The Reply and Resend
            // buttons are stored on the model.
            this.SmartListPresenter.AddButtonClick += this.AddButtonClick;
            this.SmartListPresenter.ViewButtonClick += this.ViewButtonClick;
            this._model.ReplyButton = new ButtonController(true, this._model.RcReply, this.Reply);
            this._model.ResendButton = new ButtonController(true, this._model.RcResend, this.Resend);
            }

        public void ViewButtonClick(object sender, EventArgs eventArgs)
            {

            if (this._model.Processing)
                {
                return;
                }

            var msgRow = this.SmartListPresenter.CurrentItem as MsgRow;
            if (msgRow != null)
                {
                // Processing is set before the asynchronous fetch, so a second View click is
                // ignored until OnGetRowForViewComplete or the dialog's close handler clears it.
                this._model.Processing = true;
                this._model.GetRow(msgRow, OnGetRowForViewComplete);
                }
            }

        #endregion

        public override void Initialized()
            {
            // Checks that EventShowMessageDlg has been wired.
            TestEventList(EventShowMessageDlg);
            }

        #endregion
        }
    }
