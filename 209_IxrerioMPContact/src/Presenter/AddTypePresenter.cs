/*
 * Backs a dialog where the user enters a type name. The constructor resets DialogAccepted and
 * DialogResult to false. Initialized then subscribes to model changes and asks the view to focus
 * the input. Type is clipped to MaxLength, and commas are stripped after each text change. OK
 * accepts only a name that is not blank and differs from the reserved custom label; otherwise it
 * warns and refocuses the input.
 */
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.Model;
using Core.Data;

namespace Ixrerio.MP.Contact.Presenter
{
    public class AddTypePresenter : PresenterDialog<AddTypeModel>
    {
        /// <summary>
        /// Stops InputTypeTextChanged from stripping commas again if its own write to _model.Type
        /// triggers the handler a second time.
        /// </summary>
        private bool _alreadyChanging;
        
        public delegate void DelegateFocusInputType();
        public DelegateFocusInputType EventFocusInputType { get; set; }

        public delegate void DelegateFormatInputType(int maxLength, TextValidator.CharacterCasing characterCasing);
        public DelegateFormatInputType EventFormatInputType { get; set; }
        
        public delegate void DelegateReadOnly(bool value);
        public DelegateReadOnly EventReadOnly { get; set; }

        public RelayCommandBase OnOkCommand { get; private set; }

        public AddTypePresenter(AddTypeModel model)
            : base(model)
        {
            OnOkCommand = new MenuRelayCommand(OkClick);
			DialogResult = false;
            _model.DialogAccepted = false;
            _alreadyChanging = false;
            // An empty property name is the binding convention for "all properties changed", so
            // the view rereads every value.
            OnChange(string.Empty);
        }

        public override void Initialized()
        { 
            _model.PropertyChanged += OnChange;
            // Passing true runs the event check before focusing the input; callers that pass false
            // skip only that check.
            Initialized(true);
        }
        
        public void Initialized(bool testEvents)
        {
            if (testEvents)
                TestEvents();

            if (EventFocusInputType != null)
                EventFocusInputType();
        }

        private void TestEvents()
        {
        }

        [NotNull]
        public string Type
        {
            get {return _model.Type;}
            set
            {
                if (_model.Type != value)
                {
                    // Example: with MaxLength 5, assigning "Plumbing" stores "Plumb". The equality
                    // check above compares the unclipped value.
                    if (value.Length > MaxLength)
                        value = value.Substring(0, MaxLength);
                    
                    _model.Type = value;
                }
            }
            
        }

        public int MaxLength
        {
            get { return _model.MaxLength; }
            set { _model.MaxLength = value; }
        }

        public TextValidator.CharacterCasing CharacterCasing
        {
            get { return _model.CharacterCasing; }
            set { _model.CharacterCasing = value; }
        }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set
            {
                _model.ReadOnly = value;
                if (EventReadOnly != null)
                    EventReadOnly(value);
            }
        }

        public void InputTypeTextChanged()
        {
            string text = _model.Type;
            // Empty text skips comma removal, but the view is still asked below to reapply the
            // length and casing.
            if (!_alreadyChanging && text.Length > 0)
            {
                _alreadyChanging = true;
                if (text.IndexOf(',') >= 0)
                {		  
                    // Remove any commas.
                    text = text.Replace(",", string.Empty);
                    // Example: "A,B" is stored as "AB". If this write raises the text change
                    // again, the flag makes the inner call skip the comma step.
                    _model.Type = text;
                }
                _alreadyChanging = false;
            }

            if (EventFormatInputType != null)
                EventFormatInputType(MaxLength, CharacterCasing);
        }

        public void CancelClick()
        {
            _model.DialogAccepted = false;
            CloseWindow();
        }

        public void OkClick()
        {
            string customText = RS.CONTACT_TYPE_CUSTOM;
            //Type cannot be "Custom".
            if (string.CompareOrdinal(Type, customText) == 0)
            {
                SendWarning("Cannot use Type" + customText);
                if (EventFocusInputType != null)
                    EventFocusInputType();
                return;
            }

            //Type cannot be empty.
            if (_model.Type.Trim().Length != 0)
            {
                _model.DialogAccepted = true;
                CloseWindow();
            }
            else
            {
                SendWarning(RS.NAME_CANNOT_BE_EMPTY);
                if (EventFocusInputType != null)
                    EventFocusInputType();
            }
        }
    }
}
