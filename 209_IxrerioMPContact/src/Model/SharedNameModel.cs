/*
 * Holds the settings and state for a shared name and contact-method editor. Every settable
 * property raises OnChangeEvent with its own name. The presenter answers address validation
 * through AddressFieldsValid and reacts to refresh and read-only requests through
 * DoPresenterRefresh and ReadOnlyChanged, which subclasses fire via the protected helpers.
 * InitPhoneControl passes the default phone type and primary flag on to the phone control model.
 */
using System;

using Core.Sys;

using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Model
{
    public class SharedNameModel
    {
        /// <summary>
        /// Receives the property name for every change raised by the setters below.
        /// </summary>
        public event Action<string> OnChangeEvent;

        /// <summary>
        /// Supplies the answer used by IsAddressValid, so address validity is decided by whatever
        /// handler the presenter attaches here.
        /// </summary>
        internal event Func<bool> AddressFieldsValid;

        internal event Action DoPresenterRefresh;

        internal event Action<bool> ReadOnlyChanged;
        internal delegate void DelegateMessageBox(string message);
        internal delegate void DelegateSetFocus(string controlName, bool simpleFocus);
        /// <summary>
        /// Presenter callbacks for messages and focus. They are set from outside the class and are
        /// not invoked in the code shown here.
        /// </summary>
        internal DelegateMessageBox _presenterMessageBox;
        internal DelegateSetFocus _presenterSetFocus;

        private string _defAddrType;
        private string _defPhoneType;
        private string _startQuickCode;
        private PhoneControlModel _phoneControlModel;
        private IXm8State _xm8State;
        private bool _readOnly,
        _slInserting; // SL sem er í bakgrunni notað til að velja name/cont

        private string
          _nameControlName,
          _emailControlName,
          _quickCodeControlName;

        private bool _noQuickCode;

        private bool
        _assignment,
        _defPrimary,
        _compressed,
        _nameLastFirst; // Eftirnafn/nafn skeyti baka til

        public SharedNameModel() // ekki má ná í ixrerio tables fyrir sameign þar sem það virkar líka á skrifstofuupplýsingar sem
        {                       // eru işnýttar. Ixrerio.Tables er null ef işnýtt.. og şí notað tilmiðun.
            // Only _defPrimary gets a non-default value here. The three string defaults go through
            // their setters, but nothing can have subscribed to OnChangeEvent during construction,
            // so no handler sees those changes.
            _defPrimary = true;
            DefPhoneType = "";
            DefAddrType = "";
            StartQuickCode = "";
        }


        /// <summary>
        /// Sjálfgefinn a– vía nũja adda
        /// </summary>
        public string DefAddrType
        {
            get { return _defAddrType; }
            set { _defAddrType = value; OnChange("DefAddrType"); }
        }

        /// <summary>
        /// sjalfgefid grunn notkun sje tid er gefin
        /// </summary>
        public string DefPhoneType
        {
            get { return _defPhoneType; }
            set { _defPhoneType = value; OnChange("DefPhoneType"); }
        }

        protected internal string StartQuickCode
        {
            get { return _startQuickCode; }
            set { _startQuickCode = value; OnChange("StartQuickCode"); }
        }

        public PhoneControlModel PhoneControlModel
        {
            get { return _phoneControlModel; }
            internal set { _phoneControlModel = value; OnChange("PhoneControlModel"); }
        }

        internal IXm8State Xm8State
        {
            get { return _xm8State; }
            set
            {
                _xm8State = value;
                OnChange("Xm8State");
            }
        }

        internal bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; OnChange("ReadOnly"); }
        }

        internal bool SlInserting
        {
            get { return _slInserting; }
            set { _slInserting = value; OnChange("SlInserting"); }
        }

        internal string NameControlName
        {
            get { return _nameControlName; }
            set { _nameControlName = value; OnChange("NameControlName"); }
        }

        internal string EmailControlName
        {
            get { return _emailControlName; }
            set { _emailControlName = value; OnChange("EmailControlName"); }
        }

        internal string QuickCodeControlName
        {
            get { return _quickCodeControlName; }
            set { _quickCodeControlName = value; OnChange("QuickCodeControlName"); }
        }

        internal bool NoQuickCode
        {
            get { return _noQuickCode; }
            set { _noQuickCode = value; OnChange("NoQuickCode"); }
        }

        internal bool Assignment
        {
            get { return _assignment; }
            set { _assignment = value; OnChange("Assignment"); }
        }

        internal bool DefPrimary
        {
            get { return _defPrimary; }
            set { _defPrimary = value; OnChange("DefPrimary"); }
        }

        internal bool Compressed
        {
            get { return _compressed; }
            set { _compressed = value; OnChange("Compressed"); }
        }

        public bool NameLastFirst
        {
            get { return _nameLastFirst; }
            set { _nameLastFirst = value; OnChange("NameLastFirst"); }
        }


        /// <summary>
        /// PhoneControlModel and Xm8State must be set beforehand. DefPrimary is copied first so
        /// that Initialize and InitForm already see it. The phone type default and the core lists
        /// come from this model and its state.
        /// </summary>
        internal virtual void InitPhoneControl(ContactBaseDoc contMethOrigin, ContactMethodsDoc contactMethods)
        {
            PhoneControlModel.DefPrimary = DefPrimary;
            PhoneControlModel.Initialize(contMethOrigin, contactMethods, DefPhoneType, Xm8State.CoreTables.Lists, Xm8State);
            PhoneControlModel.InitForm();
        }

        protected void OnChange(string str)
        {
            var onChange = OnChangeEvent;
            if (onChange != null) onChange(str);
        }

        /// <summary>
        /// Lets subclasses ask the presenter whether the address fields are valid without depending
        /// on the presenter directly.
        /// </summary>
        protected bool IsAddressValid()
        {
            return AddressFieldsValid.RunFunc(true);
        }

        protected void HavePresenterRefresh()
        {
            DoPresenterRefresh.RunAction();
        }

        /// <summary>
        /// Passes the new read-only state on to ReadOnlyChanged subscribers. It does not change
        /// _readOnly itself.
        /// </summary>
        protected void InformPresenterReadOnlyChange(bool isReadOnly)
        {
            ReadOnlyChanged.RunAction(isReadOnly);
        }
    }
}
