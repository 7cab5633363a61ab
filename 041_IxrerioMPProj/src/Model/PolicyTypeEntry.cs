using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Data class for PolicyTypeEntry, stored in PolicyTypeModel. 
    /// One text entry per available language
    /// </summary>
    public class PolicyTypeEntry : INotifyPropertyChanged
    {
        /// <summary>
        /// PolicyTypeModel matches on this name to copy the text back into its document; renaming
        /// the property requires changing this constant as well.
        /// </summary>
        internal const string TEXT_PROPERTY = "Text";

        private string _text;
        private string _cultureDisplay;

        public PolicyTypeEntry([NotNull] LangTextDoc doc)
        {
            CultureCode = doc.Culture;
            // Text is set before any handler can attach, so no notification is raised during
            // construction.
            Text = doc.Text;

            string cultureText = doc.Culture;
            try
            {
                // When no resource string exists, the culture code is shown in its place, for
                // example "fr-CA".
                cultureText = Language.GetResourceStringForCulture(cultureText);
            }
            catch (Exception)
            {
                //We were unable to get resources for the culture, display the culture code by itself as the language.
                cultureText = doc.Culture;
            }
            CultureDisplay = cultureText;
        }
        
        /// <summary>
        /// Policy Type, localized to whatever the text is inside of LangTextDoc.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                // Setting the same text raises nothing, so the owning model rewrites its document
                // only on a real change.
                if (value != _text)
                {
                    _text = value;
                    OnChange(TEXT_PROPERTY);
                }
            }
        }

        /// <summary>
        /// Culture description of the entry, "English", "Français", or "Español", based on the 
        /// culture of the LangTextDoc that we gave to the constructor.
        /// </summary>
        public string CultureDisplay
        {
            get { return _cultureDisplay; }
            set
            {
                if (value != _cultureDisplay)
                {
                    _cultureDisplay = value;
                    OnChange("CultureDisplay");
                }
            }
        }
        
        public string CultureCode { get; private set; }

        #region INotifyPropertyChange code
        private void OnChange(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    /// <summary>
    /// ItemSource for datagrid in PolicyTypeDialog.xaml 
    /// </summary>
    public class PolicyTypeEntries : ObservableCollection<PolicyTypeEntry>
    {

    }
}
