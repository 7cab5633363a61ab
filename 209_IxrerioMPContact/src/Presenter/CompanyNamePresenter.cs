/*
 * Presents a company's name, quick code, email and addresses to a view, while the CompanyNameModel
 * does the work. The constructor builds a MultiAddressModel over the company's address list and
 * subscribes to the model's callbacks. Those callbacks pass visibility, value, message-box and
 * focus requests on to delegates the view assigns; each request is dropped when its delegate is
 * unset. Setting NameText regenerates the quick code through a callback unless the model is
 * initializing, and read-only changes switch address editing on or off. CleanupPresenter detaches
 * the callbacks so the model stops calling into this presenter.
 */
using System;
using System.ComponentModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Presenter
{
    public class CompanyNamePresenter : Presenter<CompanyNameModel>
    {
        /// <summary>
        /// Multi-Address control model
        /// </summary>
        [NotNull]
        public MultiAddressModel Addresses { get; private set; }

        public PhoneControlModel PhoneModel
        {
            get { return _model.PhoneControlModel; }
        }

        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
            set { _model.Xm8State = value; }
        }

        public string NameText
        {
            get { return _model.NameText; }
            set
            {
                _model.NameText = value;
                // While the model is initializing, filling the name leaves the quick code as
                // loaded.
                if (!_model.IsInitializing)
                {
                    _model.GenerateQuickCode(() =>
                    {
                        // QuickCodeText is notified only when generation calls back, so the view
                        // picks up the new code once it exists. This may happen after the NameText
                        // notification below.
                        OnChange(() => QuickCodeText);
                    });
                }
                OnChange(() => NameText);
            }
        }

        public string QuickCodeText
        {
            get { return _model.QuickCodeText; }
            set
            {
                _model.QuickCodeText = value;
                OnChange(() => QuickCodeText);
            }
        }

        /// <summary>
        /// This setter and the ones after it raise no change notification, unlike NameText and
        /// QuickCodeText. A bound view sees new values only through the model's own notifications
        /// or a reread.
        /// </summary>
        public string EmailText
        {
            get { return _model.EmailText; }
            set { _model.EmailText = value; }
        }

        public string NameControlName
        {
            get { return _model.NameControlName; }
            set { _model.NameControlName = value; }
        }
        public string EmailControlName
        {
            get { return _model.EmailControlName; }
            set { _model.EmailControlName = value; }
        }
        public string QuickCodeControlName
        {
            get { return _model.QuickCodeControlName; }
            set { _model.QuickCodeControlName = value; }
        }

        public bool Assignment
        {
            get { return _model.Assignment; }
            set
            {
                _model.Assignment = value;
                // Keeps the address model in step. It received the initial Assignment value at
                // construction and is updated only through this setter afterwards.
                Addresses.IsAssignment = value;
            }
        }

        public bool NoQuickCode
        {
            get { return _model.NoQuickCode; }
            set { _model.NoQuickCode = value; }
        }

        public bool DefPrimary
        {
            get { return _model.DefPrimary; }
            set { _model.DefPrimary = value; }
        }

        public bool Compressed
        {
            get { return _model.Compressed; }
            set { _model.Compressed = value; }
        }

        public bool SlInserting
        {
            get { return _model.SlInserting; }
            set { _model.SlInserting = value; }
        }

        /// <summary>
        /// Set ReadOnly to true to disable UI.
        /// </summary>
        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set { _model.ReadOnly = value; }
        }
        
        /// <summary>
        /// Get max email length
        /// </summary>
        public int EmailMaxLength
        {
            get { return 320; }
        }

        /// <summary>
        /// Get max name length
        /// </summary>
        public int NameMaxLength
        {
            get { return 256; }
        }

        /// <summary>
        /// Get max quick code length
        /// </summary>
        public int CodeMaxLength
        {
            get { return 15; }
        }


        public CompanyNamePresenter(CompanyNameModel model)
            : base(model)
        {
            // Makes sure _model refers to this model before Addresses reads _model.Xm8State and
            // the Assignment property below.
            _model = model;
            // Assignment is read from the model here, so the address model starts with the
            // company's current assignment flag.
            Addresses = new MultiAddressModel(model.Company.Addresses,
                                              model.DefAddrType,
                                              _model.Xm8State,
                                              null,
                                              Assignment, true);
            // Subscribing comes last, after Addresses exists, because DoPresenterRefresh and
            // OnReadOnlyChanged both use it.
            InitModelEvents();
        }

        public override void Initialized()
        {
        }
        
        private void InitModelEvents()
        {
            _model._presenterMakeVisible += MakeVisible;
            _model._presenterSetValue += SetValue;
            _model._presenterMessageBox += ShowMessageBox;
            _model._presenterSetFocus += SetFocus;
            
            _model.DoPresenterRefresh += DoPresenterRefresh; 
            _model.ReadOnlyChanged += OnReadOnlyChanged;
        }

        public virtual void InitPhoneControl()
        {
            _model.InitPhoneControl();
        }

        public virtual void FillFields()
        {
            _model.FillFields();
        }

        public void CleanupPresenter()
        {
            if (_model != null)
            {
                // Assigning null removes every subscriber on these four model fields, not only the
                // handlers added in InitModelEvents. The two events below are removed individually
                // with -=.
                _model._presenterMakeVisible = null;
                _model._presenterSetValue = null;
                _model._presenterMessageBox = null;
                _model._presenterSetFocus = null;
            
                _model.DoPresenterRefresh -= DoPresenterRefresh;
                _model.ReadOnlyChanged -= OnReadOnlyChanged;
            }
        }

        private void OnReadOnlyChanged(bool isReadOnly)
        {
            // Read-only mode turns address modifications off; leaving it turns them back on.
            Addresses.EnableAddressModifications = !isReadOnly;
        }
        #region MP to V interface
        
        /// <summary>
        /// Event handler to refresh the control
        /// </summary>
        private void DoPresenterRefresh() 
        {
            // Refresh requests from the model reach only the address control here.
            Addresses.Refresh();
        }

        #region Delegates

        public delegate void DelegateMakeVisible(string controlName, bool visible);
        public delegate void DelegateSetValue(string controlName, string controlText, string labelText, bool? readOnly);
        public delegate void DelegateMessageBox(string message);
        public delegate void DelegateSetFocus(string controlName, bool simpleFocus);

        /// <summary>
        /// Assigned by the view. While one is null, the matching relay method below drops the
        /// request without error.
        /// </summary>
        public DelegateMakeVisible _viewMakeVisible;
        public DelegateSetValue _viewSetValue;
        public DelegateMessageBox _viewMessageBox;
        public DelegateSetFocus _viewSetFocus;
        #endregion



        /// <summary>
        /// Set control visibility
        /// </summary>
        /// <param name="controlName">Control name</param>
        /// <param name="visible">Set to True to cause the control to be visible</param>
        private void MakeVisible(string controlName, bool visible)
        {
            if (_viewMakeVisible != null)
                _viewMakeVisible(controlName, visible);
        }

        /// <summary>
        /// Set control values
        /// </summary>
        /// <param name="controlName">Control name</param>
        /// <param name="controlText">Control text, set to NULL to not change</param>
        /// <param name="labelText">Label text, set to NULL to not change</param>
        /// <param name="readOnly">Control's read only mode, set to NULL to not change</param>
        private void SetValue(string controlName, string controlText, string labelText, bool? readOnly)
        {
            if (_viewSetValue != null)
                _viewSetValue(controlName, controlText, labelText, readOnly);
        }

        /// <summary>
        /// Pop message box with warning
        /// </summary>
        /// <param name="message">Message to display</param>
        private void ShowMessageBox(string message)
        {
            if (_viewMessageBox != null)
                _viewMessageBox(message);
        }

        /// <summary>
        /// Set control input focus
        /// </summary>
        /// <param name="controlName">Control name</param>
        /// <param name="simpleFocus">Set true for simple focus only</param>
        private void SetFocus(string controlName, bool simpleFocus)
        {
            if (_viewSetFocus != null)
                _viewSetFocus(controlName, simpleFocus);
        }
        #endregion
        

        #region MV to P interface
        /// <summary>
        /// UI calls this event handler on leaving the name field,
        /// a quick code is auto generated
        /// </summary>
        /// <param name="sender">UI control who invoked the event</param>
        /// <param name="e">UI event args</param>
        public void InputNameLeave(object sender, EventArgs e)
        {
            _model.InputNameLeave(sender, e);
        }
        #endregion
        
        public bool IsAvailable(AvailableEnum enumInQuestion)
        {
            // Answers from the model's Xm8State, so the result follows whichever state object the
            // Xm8State setter last assigned.
            return Xm8State.IsAvailable(enumInQuestion);
        }
    }
}
