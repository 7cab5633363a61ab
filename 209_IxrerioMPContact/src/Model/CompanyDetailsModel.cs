/*
 * Presents one company document's XactNet address, primary contact, position and quick notes as
 * bindable text properties. Each setter reports the change through the PropertyChanged delegate.
 * Initialize stores the document, lets subclasses set maximum lengths, applies the XactNet hiding
 * flag and copies the document fields into the properties. SaveInformation writes them back.
 */
using System;

using Core.Sys;

using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Model
{
    public class CompanyDetailsModel
    : IModel
    {
        private const System.Windows.Visibility SHOW = System.Windows.Visibility.Visible;
        private const System.Windows.Visibility HIDE = System.Windows.Visibility.Collapsed;

        private string
            _positionText,
            _primaryContactText,
            _quickNotesText,
            _xactNetText;
        private System.Windows.Visibility _xactNetVisibility;
        private CompanyDoc _company;

        /// <summary>
        /// HideXnet is read only inside InitForm, so it must be set before Initialize to take
        /// effect.
        /// </summary>
        public IXm8State   Xm8State;

        /// <summary>
        /// hides xactnet.
        /// </summary>
        internal bool HideXnet, ReadOnly;

        internal DelegateShowWarning ShowWarning
        {
            get;
            set;
        }

        public OnPropertyChangedDelegate PropertyChanged { get; set; }

        internal string PositionText
        {
            get { return _positionText; }
            set { _positionText = value; OnChange("PositionText"); }
        }

        /// <summary>
        /// The defaults of 25 and 31 stay in force unless a subclass changes them in
        /// SetUpMaxLengths.
        /// </summary>
        private int _primaryContactMaxLength = 25;
        internal int PrimaryContactMaxLength
        {
            get { return _primaryContactMaxLength; }
            set { _primaryContactMaxLength = value; OnChange("PrimaryContactMaxLength"); }
        }

        internal string PrimaryContactText
        {
            get { return _primaryContactText; }
            set { _primaryContactText = value; OnChange("PrimaryContactText"); }
        }

        internal string QuickNotesText
        {
            get { return _quickNotesText; }
            set { _quickNotesText = value; OnChange("QuickNotesText"); }
        }

        private int _xactNetMaxLength = 31;
        internal int XactNetMaxLength
        {
            get { return _xactNetMaxLength; }
            set { _xactNetMaxLength = value; OnChange("XactNetMaxLength"); }
        }

        internal string XactNetText
        {
            get { return _xactNetText; }
            set { _xactNetText = value; OnChange("XactNetText"); }
        }

        /// <summary>
        /// The backing field starts at Visibility.Visible, the enum's zero value, so the address
        /// shows unless HideXnet collapses it.
        /// </summary>
        internal System.Windows.Visibility XactNetVisibility
        {
            get { return _xactNetVisibility; }
            set { _xactNetVisibility = value; OnChange("XactNetVisibility"); }
        }

        public CompanyDoc Company
        {
            get { return _company; }
            set { _company = value; }
        }
        private string _nagMemType = "";
        public string NagMemType
        {
            get { return _nagMemType; }
            set { _nagMemType = value; }
        }

        public void Initialize(CompanyDoc company, string nagMemType, IXm8State xm8State)
        {
            Xm8State = xm8State;
            _company = company;
            _nagMemType = nagMemType;
            InitForm();
        }

        private void InitForm()
        {
            SetUpMaxLengths();
            if (HideXnet)
                XactNetVisibility = System.Windows.Visibility.Collapsed;
            FillFields();
        }

        public virtual void Refresh()
        {
            FillFields();
        }

        /// <summary>
        /// Always reports success once the values are written to the document.
        /// </summary>
        public virtual bool SaveInformation()
        {
            SaveToDoc();
            return true;
        }

        /// <summary>
        /// Only stores the flag and raises no change notification.
        /// </summary>
        public virtual void SetReadOnly(bool readOnly)
        {
            ReadOnly = readOnly;
        }

        protected virtual void SaveToDoc()
        {
            // The three single-line fields are trimmed before saving, while the notes are stored
            // as typed. For example, " Ann " is saved as "Ann".
            _company.XactNetAddress          = XactNetText.Trim();
            _company.PrimaryContact          = PrimaryContactText.Trim();
            _company.PrimaryContactPosition  = PositionText.Trim();
            ((ContactBaseDoc)_company).Notes.Notes = QuickNotesText;
        }

        protected virtual void SetUpMaxLengths()
        {
            // To be set in decendants
        }

        /// <summary>
        /// Assigning through the properties rather than the fields raises a change notification for
        /// each value, so a bound view picks them up.
        /// </summary>
        protected virtual void FillFields()
        {
            XactNetText          = _company.XactNetAddress;
            PrimaryContactText   = _company.PrimaryContact;
            PositionText         = _company.PrimaryContactPosition;
            QuickNotesText       = ((ContactBaseDoc)_company).Notes.Notes;
        }
        private void OnChange(string propName)
        {
            // Copying the delegate to a local first means the check and the call use the same
            // target, even if PropertyChanged is reassigned between them.
            var tChanged = PropertyChanged;
            if (tChanged != null)
                tChanged(propName);
        }


        internal delegate void DelegateShowWarning(string message);

        public delegate void OnPropertyChangedDelegate(string propertyName);
    }
}
