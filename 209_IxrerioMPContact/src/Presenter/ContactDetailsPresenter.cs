/*
 * Presenter for the contact details part of a dialog. It exposes the model's fields as bindable
 * properties and forwards the model's message box, control state and focus requests to delegates
 * the view supplies. It also re-raises the model's property changes as its own. The constructor
 * wires these hooks when a model is given and builds two commands, and CleanUpMemory detaches
 * them. The company picker command builds a smart list presenter seeded with the current company
 * text and hands it to the view through ShowCompanyFromPresenterSL. When that window closes, the
 * chosen value is written back into CompanyText. Validation and saving go to the model with
 * completion callbacks.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Busi;
using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using TextChangedArgs = Core.Sys.TextChangedArgs;

namespace Ixrerio.MP.Contact.Presenter
{
    public class ContactDetailsPresenter : PresenterDialog<ContactDetailsModel>
    {
        /// <summary>
        /// The model's message box requests are routed to this view callback; when it is unset,
        /// EventMessageBoxNew drops them.
        /// </summary>
        public delegate void DelegateMessageBoxNew(string message, MessageBoxModel.MessageBoxDialogClosed closeEvent);
        public DelegateMessageBoxNew ViewMessageBoxNew { get; set; }

        /// <summary>
        /// Carries the model's requests to change a named control's read-only, enabled and visible
        /// state; the nullable values reach the view exactly as the model sent them.
        /// </summary>
        public delegate void DelegateMakeVisible(string controlName, bool? readOnly, bool? enable, bool? visible);
        public DelegateMakeVisible ViewMakeVisible { get; set; }

        public DelegateInitForm ViewInitForm { get; set; }
        public delegate void DelegateInitForm();

        public delegate void DelegateSetFocusedControl(string controlName);
        public DelegateSetFocusedControl ViewSetFocusedControl { get; set; }

        /// <summary>
        /// Raised with a fully configured smart list presenter, so the view layer can open the
        /// company picker window.
        /// </summary>
        public event Action<ContactSmartListPresenter> ShowCompanyFromPresenterSL;

        public ICommand InputCompanyTextChanged { get; private set; }
        public ICommand ShowInputCompanySL { get; private set; }

        /// <summary>
        /// These properties keep no copy of their own and read and write the model directly, so the
        /// view and the model share one value.
        /// </summary>
        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
            set { _model.Xm8State = value; }
        }

        public ContactDoc Contact
        {
            get { return _model.Contact; }
            set { _model.Contact = value; }
        }

        public bool ParentIsClosing
        {
            get { return _model.ParentIsClosing; }
            set { _model.ParentIsClosing = value; }
        }

        public string CompanyName
        {
            get { return _model.CompanyName; }
            set { _model.CompanyName = value; }
        }

        public ObservableCollection<string> CompanyItemList
        {
            get { return _model.CompanyItemList; }
            set { _model.CompanyItemList = value; }
        }

        public string CompanyText
        {
            get { return _model.CompanyText; }
            set { _model.CompanyText = value; }
        }

        public string XactNetAddressName
        {
            get { return _model.XactNetAddressName; }
            set { _model.XactNetAddressName = value; }
        }

        public string XactNetAddressLabelName
        {
            get { return _model.XactNetAddressLabelName; }
            set { _model.XactNetAddressLabelName = value; }
        }

        public string PositionText
        {
            get { return _model.PositionText; }
            set { _model.PositionText = value; }
        }

        public string XactNetAddressText
        {
            get { return _model.XactNetAddressText; }
            set { _model.XactNetAddressText = value; }
        }

        public string QuickNotesText
        {
            get { return _model.QuickNotesText; }
            set { _model.QuickNotesText = value; }
        }

        public bool HideXNet
        {
            get { return _model.HideXNet; }
            set { _model.HideXNet = value; }
        }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set { _model.ReadOnly = value; }
        }

        /// <summary>
        /// Fixed input limits for the view's text boxes: 80 characters for position, 31 for the
        /// network address and 4000 for notes.
        /// </summary>
        public int PositionMaxLength
        {
            get { return 80; }
        }

        public int XactNetMaxLength
        {
            get { return 31; }
        }

        public int NotesMaxLength
        {
            get { return 4000; }
        }

        public string OKText
        {
            get { return Core.Data.Res.RS.OK; }
        }

        public string CancelText
        {
            // Until a caller sets a custom caption, this falls back to the shared cancel resource;
            // SetReadOnly, for example, switches it to the close caption.
            get { return _cancelText ?? Core.Data.Res.RS.CANCEL; }
            set
            {
                _cancelText = value;
                // Raised by hand because this caption lives in the presenter, not the model, so no
                // model change event covers it.
                OnChange("CancelText");
            }
        }

        public bool OKVisible
        {
            // Derived from ReadOnly with no stored value, so the OK button is offered only while
            // editing is allowed.
            get { return !ReadOnly; }
        }

        private string _cancelText;

        public ContactDetailsPresenter(ContactDetailsModel model) : base(model)
        {
            // Subscriptions are made only for a non-null model, but the commands are created
            // either way.
            if (model != null)
            {
                _model = model;

                _model.PresenterMessageBoxNew += EventMessageBoxNew;
                _model.PresenterMakeVisible += MakeVisible;
                _model.PresenterSetFocusedControl += SetFocusedControl;
                _model.PropertyChanged += ModelPropertyChanged;
            }

            InitializeCommands();
        }

        public override void Initialized() { }

        public override void CleanUpMemory()
        {
            // The model's callback fields are cleared outright, which also drops anything else
            // attached to them. PropertyChanged is unsubscribed only for this presenter's handler.
            _model.PresenterMessageBoxNew = null;
            _model.PresenterMakeVisible = null;
            _model.PresenterSetFocusedControl = null;

            _model.PropertyChanged -= ModelPropertyChanged;
            base.CleanUpMemory();
        }

        /// <summary>
        /// Function called by the view to setup initial state for the view.
        /// </summary>
        public virtual void ModelInitForm()
        {
            _model.InitForm();
        }

        /// <summary>
        /// Opens the company picker as a smart list with instant recall, and applies the user's
        /// choice when that window closes.
        /// </summary>
        private void ShowInputCompanySLHandler()
        {
            // Turn on instant recall mode
            SmartListModel.SLFlags flags = SmartListModel.SLFlags.InstantRecall;

            if (ReadOnly)
            {
                // The flag is added to instant recall, not put in its place, so read-only mode
                // gets both behaviours.
                flags |= SmartListModel.SLFlags.UseScrollingStateOnWindowOpen;
            }

            Model.AdministrativeSmartlistModel model = new Model.AdministrativeSmartlistModel(SmartListModel.SmartListIDEnum.Administrative_List);
            // The current CompanyText is passed as a one-element array, which starts the list at
            // what the user has already typed.
            model.Initialize(_model.CompanyTable, _model.Xm8State, _model.Xm8State.Translator, new [] { CompanyText }, flags);

            ContactSmartListPresenter presenter = new ContactSmartListPresenter(model);
            // A non-empty selection such as "X" is added to CompanyItemList only if it is absent,
            // so repeated picks make no duplicates, and then becomes CompanyText. An empty
            // selection clears CompanyText.
            presenter.WindowClosedEvent += (returnedModel) =>
            {
                string type = returnedModel.SelectedType;
                if (type.Length > 0)
                {
                    if (!CompanyItemList.Contains(type))
                    {
                        CompanyItemList.Add(type);
                    }
                    CompanyText = type;
                }
                else
                {
                    CompanyText = string.Empty;
                }
            };

            // The picker is shown only through subscribers of ShowCompanyFromPresenterSL; this
            // presenter opens no window itself.
            SysAction.RunAction(ShowCompanyFromPresenterSL, presenter);
        }

        void InitializeCommands()
        {
            InputCompanyTextChanged = new RelayCommand<TextChangedArgs>(CompanyTextChanged);
            ShowInputCompanySL = new RelayCommand(ShowInputCompanySLHandler);
        }

        private void CompanyTextChanged([NotNull] TextChangedArgs textChangedArgs)
        {
            // Only a non-null new value triggers validation, and the callback ignores the
            // validation outcome.
            if (textChangedArgs.NewValue != null)
            {
                ValidateCompany(wasValid =>
                {
                    // place holder for an event handler
                });
            }
        }

        public void ValidateCompany(Action<bool> onComplete)
        {
            // Validation runs in the model, and the result arrives through onComplete rather than
            // a return value.
            _model.ValidateCompany(onComplete);
        }

        #region Delegate Callbacks
        private void EventMessageBoxNew(string message, MessageBoxModel.MessageBoxDialogClosed closeEvent)
        {
            // The delegate is copied to a local before the null check, so a reassignment between
            // the check and the call cannot cause a null invocation.
            DelegateMessageBoxNew handler = ViewMessageBoxNew;
            if (handler != null) handler(message, closeEvent);
        }

        private void MakeVisible(string controlName, bool? readOnly, bool? enable, bool? visible)
        {
            DelegateMakeVisible handler = ViewMakeVisible;
            if (handler != null) handler(controlName, readOnly, enable, visible);
        }

        private void SetFocusedControl(string controlName)
        {
            DelegateSetFocusedControl handler = ViewSetFocusedControl;
            if (handler != null) handler(controlName);
        }

        private void ModelPropertyChanged(string propertyName)
        {
            // Re-raised under the same name so that bindings to the pass-through properties above
            // refresh when the model changes.
            OnChange(propertyName);
        }
        #endregion

        public void SaveInformation(Action<bool> onComplete)
        {
            // Saving is done by the model; onComplete receives whether it succeeded, which
            // ContactInfoPresenter uses to decide whether to close.
            _model.SaveInformation(onComplete);
        }

        public IXm8State GetXm8State()
        {
            return Xm8State;
        }

        public void SetReadOnly(bool isFlagOn)
        {
            ReadOnly = isFlagOn;
            // Besides setting the flag, this relabels the cancel button with the close caption.
            CancelText = Ixrerio.Data.Res.RS.CONTACT_CLOSE;
        }
    }
}
