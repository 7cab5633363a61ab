using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Control = System.Windows.Controls.Control;

namespace Ixrerio.MP.EWD.Model.AdminInfo
{
    /// <summary>
    ///    Used by the admin info dialog.  Holds the personnel
    ///    data.
    /// </summary>
    public class PersonnelItem: INotifyPropertyChanged
    {

        private string _smartAppearLabel;
        private string _smartEditorText;
        private int _widthBinding;
        private bool _smartEditorReadOnly;
        private string _warningMessage = "";
        private bool _showErrors;
        private ObservableCollection<string> _autoCompleteItems = new ObservableCollection<string>();
        private int _maxLength;

        /// <summary>
        /// Anything other than null will be Executed by the User Control's OnLostFocus event.
        /// Use it to perform behind the scenes changes to the Personell Item in the thread of the UI Manager.  
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        /// <summary>
        /// Wires the focus commands to the OnLostFocus and OnGotFocus hooks; with no hook assigned
        /// the commands still exist and simply run nothing.
        /// </summary>
        public PersonnelItem()
        {
            LostFocusCommand = new RelayCommand<RoutedEventArgs>(LostFocusValidation);
            GotFocusCommand = new RelayCommand<RoutedEventArgs>(GotFocus);
        }



        public ICommand ButtonCommand { get; set; }

        /// <summary>
        ///   Vars and field names in the view that need to take place after the "SetValue"
        ///   processes when "GotFocus" is actually run first.
        /// </summary>
        /// <remarks>
        ///     When clock is clicked and the date is updated, GotFocus is actually 
        ///     run first (though, the SetValue is performed first under normal circumstances).
        ///     This causes the GotFocus event overwrite the value in "vars" from the SetValue action.
        ///     So, need to set this variable for "GotFocus" anytime the clock is cliecked to get the
        ///     desired effect.  
        /// </remarks>
        public Action<PersonnelItem, RoutedEventArgs> OnGotFocus { get; set; }

        /// <summary>
        ///   Vars and field names in the view that need to take place after the "SetValue"
        ///   processes when "LostFocus" is actually run first.
        /// </summary>
        /// <remarks>
        ///     When clock is clicked and the date is updated, LostFocus is actually 
        ///     run first (though, the SetValue is performed first under normal circumstances).
        ///     This causes the LostFocus event overwrite the value in "vars" from the SetValue action.
        ///     So, need to set this variable for "LostFocus" anytime the clock is cliecked to get the
        ///     desired effect.  
        /// </remarks>
        public Action<PersonnelItem, RoutedEventArgs> OnLostFocus { get; set; }

        public ICommand LostFocusCommand { get; set; }
        public ICommand GotFocusCommand { get; set; }
        public ICommand SaveCommand { get; set; }

        public ContactBaseDoc Doc { get; set; }
        public string PersonnelLabel { get; set; }
        /// <remarks>
        /// I have to keep track of this for the master search, I use the name in the UDR, if 
        /// the name is different than the one in the control, do special stuff.  Don't ask.
        /// </remarks>
        public string PrevSmartEditorText { get; private set; }

        /// <summary>
        /// Clears the text without going through the SmartEditorText setter, so SaveCommand is not
        /// executed and PrevSmartEditorText keeps its old value.
        /// </summary>
        public void ClearSmartEditorTextNoSave()
        {
            _smartEditorText = string.Empty;
            OnChange("SmartEditorText");
        }

        public string SmartEditorText
        {
            get
            {
                return _smartEditorText;
            }
            set
            {
                // The previous text is captured before the new one is stored, so
                // PrevSmartEditorText always holds the value from just before the last assignment
                // through this setter.
                PrevSmartEditorText = _smartEditorText;
                _smartEditorText = value;
                OnChange("SmartEditorText");

                // Every assignment saves, even when the new text equals the old one; SaveCommand
                // receives this item as its parameter.
                if (SaveCommand != null)
                    SaveCommand.Execute(this);

            }
        }

        public string SmartAppearLabel
        {
            get { return _smartAppearLabel; }
            set
            {
                _smartAppearLabel = value;
                OnChange("SmartAppearLabel");
            }
        }

        /// <summary>
        /// The width of the parent border to which all other comtrols except the 
        /// Label control are bound.
        /// </summary>
        /// <remarks>
        /// Only two widths bindings are supported; one for Homeowner, and one for 
        /// Builder. Any other value will not bindt the border control to a width 
        /// property.
        /// </remarks>
        public int WidthBinding
        {
            get { return _widthBinding; }
            set
            {
                _widthBinding = value;
                OnChange("WidthBinding");
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, and the attribute tells callers it is
        /// expected to stay non-null.
        /// </summary>
        [NotNull]
        public string WarningMessage
        {
            get { return _warningMessage; }
            set
            {
                _warningMessage = value;
                OnChange("WarningMessage");
            }
        }

        public bool ShowErrors
        {
            get { return _showErrors; }
            set
            {
                _showErrors = value;
                OnChange("ShowErrors");
            }
        }

      

        public bool SmartEditorReadOnly
        {
            get { return _smartEditorReadOnly; }
            set
            {
                _smartEditorReadOnly = value;
                OnChange("SmartEditorReadOnly");
            }
        }

        #region Needed for smart controls
        public RequiredField ReqField { get; set; }
        public bool ButtonVisible { get; set; }
        public AdminContactType Type { get; set; }

        /// <summary>
        /// Convert to the CompanyTypeEnum that the smart object control wants.
        /// </summary>
        /// <remarks>
        /// ConatactTypeEnum is a subset.
        /// </remarks>
        public string TypeAsCompanyTypeString
        {
            get
            {
                // Only the three company types map to a string; every other contact type,
                // including the person types, yields null.
                switch (Type)
                {
                    case AdminContactType.CarpenterCompany : 
                        return "Reference";
                    case AdminContactType.HomeownerCompany:
                        return "Agency";
                    case AdminContactType.OtherCompany:
                        return "Contractor";

                }
                return null;
            }
        }

        public ContactTypeEnum? TypeAsContactTypeEnum
        {
            get
            {
                // Only the three person types map to an enum value; company types and any other
                // value yield null, hence the nullable return type.
                switch (Type)
                {
                    case AdminContactType.Carpenter:
                        return ContactTypeEnum.REFERENCE;
                    case AdminContactType.Owner:
                        return ContactTypeEnum.Agency;
                    case AdminContactType.Other:
                        return ContactTypeEnum.Contractor;
                   
                }
                return null;
            }
        }

       
        [CanBeNull]
        public IXm8State State { get; set; }

        #endregion
        /// <summary>
        /// This keeps track of the typed string for the auto-complete search for the expand down box.
        /// </summary>
        /// <returns>
        /// This keeps track of the typed string for the auto-complete search for the expand down box.
        /// </returns>
        /// <value>
        /// This keeps track of the typed string for the auto-complete search for the expand down box.
        /// </value>
        /// <remarks>
        /// This keeps track of the typed string for the auto-complete search for the expand down box.
        /// </remarks>
        public ObservableCollection<string> AutoCompleteItems
        {
            get { return _autoCompleteItems; }
            set
            {
                _autoCompleteItems = value;
                OnChange("AutoCompleteItems");
            }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                _maxLength = value;
                OnChange("MaxLength");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first so a subscriber removed on another thread between
        /// the null check and the call cannot cause a null reference.
        /// </summary>
        public void OnChange(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

     
      

        /// <summary>
        /// Forwards to the OnLostFocus hook together with the routed event arguments; this is where
        /// the assigned hook takes effect.
        /// </summary>
        private void LostFocusValidation(RoutedEventArgs e)
        {
            SysAction.RunAction(OnLostFocus, this, e);
        }

        /// <summary>
        /// Forwards to the OnGotFocus hook together with the routed event arguments.
        /// </summary>
        private void GotFocus(RoutedEventArgs e)
        {
            SysAction.RunAction(OnGotFocus, this, e);
        }

    }
}
