/*
 * Base for one editable vendor export field. Subclasses hold the edited value and turn it into
 * either a plain string or a VendorFieldDoc. This class supplies the localized label and tooltip
 * text, a required-value check and two kinds of notification. When a subclass sets its value it
 * calls OnFieldChanged, which passes Path and the exported value to the FieldChanged callback,
 * while OnChange raises PropertyChanged for bound views.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
    public abstract class DynamicFieldDesc : INotifyPropertyChangedHandler, IDataErrorInfo
    {
        /// <summary>
        /// Receives Path and the exported value on each change while NotifyFieldChanged is true; a
        /// null callback makes OnFieldChanged do nothing.
        /// </summary>
        public Action<string, object> FieldChanged = null;

        public bool IsFromEst { get; set; }

        public bool IsRequired { get; set; }

        /// <summary>
        /// Subclass SetValue methods clear this to set a value quietly and then set it back to
        /// true, the same value the constructor gives it.
        /// </summary>
        public bool NotifyFieldChanged { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Only a VendorFieldDoc result is checked: a required field fails when its Value is null,
        /// empty or whitespace. resultText stays empty either way.
        /// </summary>
        public virtual bool GetIsValid(out string resultText)
        {
            resultText = "";
            if (IsRequired)
            {
                var vendorFieldDoc = GetValue() as VendorFieldDoc;
                if (vendorFieldDoc != null && String.IsNullOrWhiteSpace(vendorFieldDoc.Value))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Subclass indexers return this as the error text; a single space is non-empty, so
        /// IDataErrorInfo consumers treat the property as invalid while no visible message appears.
        /// </summary>
        public const String InvalidEmptySpace = " ";
        public const String DEFAULT_CULTURE = "en";

        private string _desc;
        private string _label;

        private Dictionary<string, string> _labelTranslations;
        private Dictionary<string, string> _descTranslations;

        private string _culture;
        private string _labelKey;
        private string _descKey;

        public Dictionary<string, string> LabelTranslations
        {
            get { return _labelTranslations ?? (_labelTranslations = new Dictionary<string, string>()); }
            set
            {
                _labelTranslations = value;
                OnChange(() => LabelTranslations);
                OnChange(() => Culture);
            }
        }

        public Dictionary<string, string> DescTranslations
        {
            get { return _descTranslations ?? (_descTranslations = new Dictionary<string, string>()); }
            set
            {
                _descTranslations = value;
                OnChange(() => DescTranslations);
                OnChange(() => Culture);
            }
        }

        public String Culture
        {
            get { return _culture ?? (_culture = DEFAULT_CULTURE); }
            set
            {
                // Label, Desc and HasToolTip all depend on the culture, so each is announced again
                // for bindings.
                _culture = value;
                OnChange(() => Label);
                OnChange(() => Desc);
                OnChange(() => HasToolTip);
            }
        }

        public string Label
        {
            get
            {   // Get all the different translations, then get the one for the current selected culture if availible.
                // Example: with Culture "fr" and only an "en" entry, the "en" text is used. With
                // neither entry, RC.GetStr(LabelKey) supplies the text when a key is set and the
                // label is still empty.
                if (LabelTranslations.ContainsKey(Culture))
                    _label = LabelTranslations[Culture];
                // Fall back to default if selected culture isn't availible.
                else if (LabelTranslations.ContainsKey(DEFAULT_CULTURE))
                    _label = LabelTranslations[DEFAULT_CULTURE];

                // A list of default resource strings.
                if (!String.IsNullOrEmpty(LabelKey) && String.IsNullOrEmpty(_label))
                {
                    _label = RC.GetStr(LabelKey);
                }

                return _label;
            }
        }

        public string LabelKey
        {
            get { return _labelKey; }
            set
            {
                _labelKey = value;
                if (!String.IsNullOrEmpty(_labelKey))
                {
                    // Keys are stored upper-cased, so "vendorName" becomes "VENDORNAME" before
                    // Label passes it to RC.GetStr.
                    _labelKey = _labelKey.ToUpper();
                }
            }
        }

        public string DescKey
        {
            get { return _descKey; }
            set
            {
                _descKey = value;
                if (!String.IsNullOrEmpty(_descKey))
                {
                    _descKey = _descKey.ToUpper();
                }
            }
        }

        public bool HasToolTip
        {
            get { return !String.IsNullOrEmpty(Desc); }
        }

        public string Desc
        {
            get
            {   // Get all the different translations, then get the one for the current selected culture if availible.
                // The lookup order matches Label: the current culture, then "en", then
                // RC.GetStr(DescKey) while the text is still empty.
                if (DescTranslations.ContainsKey(Culture))
                    _desc = DescTranslations[Culture];
                // Fall back to default if selected culture isn't availible.
                else if (DescTranslations.ContainsKey(DEFAULT_CULTURE))
                    _desc = DescTranslations[DEFAULT_CULTURE];

                // A list of default resource strings.
                if (!String.IsNullOrEmpty(DescKey) && String.IsNullOrEmpty(_desc))
                {
                    _desc = RC.GetStr(DescKey);
                }

                return _desc;
            }
        }

        protected DynamicFieldDesc()
        {
            NotifyFieldChanged = true;
        }

        public void OnFieldChanged(object value)
        {
            if (FieldChanged != null && NotifyFieldChanged)
            {
                FieldChanged(Path, value);
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange<T>(Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

        public virtual void OnChange(String propertyName)
        {
            // The handler is copied to a local first, so a subscriber that detaches between the
            // null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion // INotifyPropertyChanged Members

        #region IDataErrorInfo Members

        public string Error { get; set; }
        public abstract string this[string propertyName] { get; }

        #endregion // IDataErrorInfo Members

        public abstract object GetValue();

        public abstract object GetValue(out Type returnType);

        /// <summary>
        /// Every field kind takes a single string. With overrideIfNull false, a null value keeps
        /// the current value, and notifyOnPropertyChanged false mutes FieldChanged during the
        /// assignment.
        /// </summary>
        public abstract void SetValue(string value, bool notifyOnPropertyChanged = true, bool overrideIfNull = true);
    }
}
