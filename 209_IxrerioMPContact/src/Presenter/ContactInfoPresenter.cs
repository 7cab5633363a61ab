/*
 * Presenter for the contact dialog. It hosts a name presenter and a details presenter built from
 * sub-models the model supplies, and turns the dialog's buttons into dialog results. The read-only
 * flag decides at construction whether OK is shown and whether the cancel button reads close or
 * cancel. Closing goes through OnClosing; for an editable, modified contact it either saves
 * automatically when the global close-all override is set, or asks the user whether to save.
 * CloseWindow marks the dialog as free to close and calls the base close only when not already
 * inside OnClosing. OK closes only after a successful save.
 */
using System;
using System.Linq.Expressions;
using Core.Busi;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;

namespace Ixrerio.MP.Contact.Presenter
{
    public class ContactInfoPresenter : PresenterDialog<ContactInfoModel>
    {
        protected ContactNamePresenter _contactNamePresenter;
        protected ContactDetailsPresenter _contactDetailsPresenter;

        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        public ContactNamePresenter ContactNamePres { get; set; }
        public ContactDetailsPresenter ContactDetailsPres { get; set; }

        public bool OkButtonVisible
        {
            get { return _model.OkButtonVisible; }
            set
            {
                _model.OkButtonVisible = value;
                OnChange(() => OkButtonVisible);
            }
        }

        public bool DeleteButtonVisible
        {
            get { return _model.DeleteButtonVisible; }
            set 
            { 
                _model.DeleteButtonVisible = value;
                OnChange(() => DeleteButtonVisible);
            }
        }

        public String CancelButtonText
        {
            get { return _model.CancelButtonText; }
            set 
            { 
                _model.CancelButtonText = value;
                OnChange(() => CancelButtonText);
            }
        }

        public bool IsClaimRep
        {
            get { return _model.IsClaimRep; }
        }

        public String Title { get { return _model.Title; } }

        public ContactInfoPresenter(ContactInfoModel model)
            : base(model)
        {
            // Button state is fixed once from the model's flags here; nothing in this presenter
            // recomputes it later.
            if (FlagFunctions.IsFlagOn(Flags, ContactFlags.READ_ONLY))
            {
                OkButtonVisible = false;
                CancelButtonText = RS.CONTACT_CLOSE;
            }
            else
            {
                OkButtonVisible = true;
                CancelButtonText = RS.CANCEL;
            }
            
            // The sub-presenters are built after the button state is set, and each subscribes to
            // its own sub-model.
            ContactNamePres = new ContactNamePresenter(_model.GetContactNameModel());
            ContactDetailsPres = new ContactDetailsPresenter(_model.GetContactDetailsModel());
        }

        public ContactFlags Flags { get { return _model.Flags; } }

        public override void Initialized()
        {
        }

        public void Refresh()
        {
            _model.RefreshModels();
        }

        /// <summary>
        /// _okToClose is set by CloseWindow and stays set. _closing is true only during OnClosing,
        /// so a CloseWindow reached from the save or cancel path there does not start a second
        /// close.
        /// </summary>
        private bool _okToClose;
        private bool _closing;

        public override bool OnClosing()
        {
            _closing = true;
            bool result = ShouldExit();
            _closing = false;
            return result;
        }

        /// <summary>
        /// Example: an unmodified contact returns true. A modified, editable contact prompts, and
        /// if the answer arrives at once, yes with a successful save or no both reach CloseWindow,
        /// set _okToClose and return true. If the answer comes later, false is returned now, and
        /// the later CloseWindow closes the window through the base call.
        /// </summary>
        bool ShouldExit()
        {
            if (_okToClose || _model == null)
            {
                return true;                 // OK
            }

            // prompt to exit
            if ((_model.Flags & ContactFlags.READ_ONLY) != ContactFlags.READ_ONLY &&
                _model.ContactHasBeenModified())
            {
                if (GlobalWindowManager.CloseAllWindowsOverride)
                {
                    OkClick();
                }
                else
                {
                    AskYesNoQuestion(RS.REP_UI_CHANGES_NOT_SAVED, response =>
                    {
                        if (response)
                        {
                            OkClick();
                        }
                        else // close without saving changes
                        {
                            CancelClick();
                        }
                    });
                }

                // The result is whatever the save or prompt path has already left in _okToClose;
                // false keeps the window open.
                return _okToClose;
            }

            return true; //Ok

        }

        public override void CloseWindow()
        {
            _okToClose = true;
            if (!_closing)
            {
                base.CloseWindow();
            }
        }

        public void OkClick()
        {
            // A failed save sets the result to None and leaves the window open so the user can
            // correct the input.
            _model.SaveInformation(wasSaved =>
            {
                if (wasSaved)
                {
                    _model.DialogResult = Core.MP.Model.Result.OK;
                    CloseWindow();
                }
                else
                {
                    _model.DialogResult = Core.MP.Model.Result.None;
                }
            });
        }

        public void CancelClick()
        {
            _model.DialogResult = Core.MP.Model.Result.Cancel;
            CloseWindow();
        }

        public void DeleteClick()
        {
            // This only records the Delete result and closes; any deletion is left to whoever
            // reads DialogResult.
            _model.DialogResult = Core.MP.Model.Result.Delete;
            CloseWindow();
        }
    }
}
