using System;
using System.ComponentModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Class responsible for processing data from the PolicyTypeDialog, such as building the PolicyTypeEntries.
    /// </summary>
    public class PolicyTypeModel : IModel
    {
        private readonly MultLangTextDoc _origDoc;
        private string _policyType;

        /// <summary>
        /// A null or empty policyType leaves IsModify false; any non-empty value marks the dialog
        /// as editing an existing type.
        /// </summary>
        public PolicyTypeModel(string policyType, [CanBeNull]  MultLangTextDoc langDoc, [NotNull] IXm8State xm8State)
        {
            Xm8State = xm8State;
            
            // If there are no available translations, just show an English version
            if (langDoc == null)
            {
                // The substitute document holds only an en-US entry, so the original document and
                // the change comparison both start from English alone.
                langDoc = new MultLangTextDoc();
                langDoc.Add(new LangTextDoc() { Text = policyType, Culture = "en-US"});
            }
            // _origDoc and MLDoc refer to the same instance, and entry edits go into MLDoc, so
            // change detection compares against the edited document.
            _origDoc = langDoc;

            MLDoc = langDoc;
            Entries = new PolicyTypeEntries();

            _policyType = policyType = policyType ?? string.Empty;
            if (_policyType.Length != 0) IsModify = true;

            // Always create a LangTextDoc for en-US. There is no reason for making the en-US localization optional.
            {
                // The en-US entry is always built from policyType rather than from langDoc, so a
                // stored English text differs from what is shown whenever it does not match the
                // passed-in value.
                LangTextDoc doc = new LangTextDoc
                {
                    Culture = "en-US",
                    Text = _policyType
                };
                AddEntryForDoc(doc);
            }
            
            // Add localizations for french, spanish and dutch, if available
            LangTextDoc langTextDoc;
            // Each optional language gets an entry only when its localization is available; a
            // missing translation yields an entry with no text.
            if (xm8State.IsAvailable(AvailableEnum.French))
            {
                if (!langDoc.Get("fr-CA", out langTextDoc))
                    langTextDoc = new LangTextDoc(){Culture = "fr-CA"};

                AddEntryForDoc(langTextDoc);
            }

            if (xm8State.IsAvailable(AvailableEnum.Spanish))
            {
                if (!langDoc.Get("es-MX", out langTextDoc))
                    langTextDoc = new LangTextDoc() { Culture = "es-MX" };

                AddEntryForDoc(langTextDoc);
            }

            if (xm8State.IsAvailable(AvailableEnum.Dutch))
            {
                if (!langDoc.Get("nl-NL", out langTextDoc))
                    langTextDoc = new LangTextDoc(){Culture = "nl-NL"};

                AddEntryForDoc(langTextDoc);
            }
        }

        /// <summary>
        /// Always English (en-US) policy type code
        /// </summary>
        [CanBeNull]
        public string OrigCode { [CanBeNull] get; [CanBeNull] set; }

        public MultLangTextDoc MLDoc { get; private set; }
        internal PolicyTypeEntries Entries { get; private set; }
        internal IXm8State Xm8State { get; private set; }
        internal bool IsModify { get; private set; }

        /// <summary>
        /// Whether the user completed the dialog, clicking OK.
        /// </summary>
        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// Returns the entry corresponding to en-US, or null if that does not exist for some reason.
        /// </summary>
        public PolicyTypeEntry EnglishEntry
        {
            [CanBeNull]
            get { return Entries.Where(entry => entry.CultureCode == "en-US").FirstOrDefault(); }
        }

        /// <summary>
        /// If any data has changed (either English or French or Spanish), we need
        /// to save it and the MP PolicyType package must be updated.
        /// </summary>
        internal bool PolicyTypeChanged
        {
            get
            {
                LangTextDoc doc;
                // Changed means any culture in MLDoc is missing from the original or has different
                // text; an empty or null MLDoc counts as unchanged.
                if (MLDoc != null && MLDoc.GetFirst(out doc))
                {
                    do
                    {
                        // Find the same doc in the original recordset, 
                        // and see if it differs in any way

                        LangTextDoc origDoc;
                        _origDoc.Get(doc.Culture, out origDoc);
                        if (origDoc == null || doc.Text != origDoc.Text)
                            return true;

                    } while (MLDoc.GetNext(ref doc));
                }

                return false;
            }
        }

        /// <summary>
        /// Subscribes to the entry's PropertyChanged event and adds the entry.
        /// </summary>
        private void AddEntryForDoc([NotNull] LangTextDoc doc)
        {
            PolicyTypeEntry entry = new PolicyTypeEntry(doc);
            entry.PropertyChanged += PolicyTypeEntryPropertyChanged;
            Entries.Add(entry);
        }

        /// <summary>
        /// After a policy type entry has changed, we update the langtext doc to be the same.
        /// </summary>
        /// <param name="sender">policy entry</param>
        /// <param name="e">changed property</param>
        private void PolicyTypeEntryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var policyTypeEntry = sender as PolicyTypeEntry;
            if (policyTypeEntry != null)
            {
                if (e.PropertyName == PolicyTypeEntry.TEXT_PROPERTY)
                {
                    // Removing before adding keeps one entry per culture in MLDoc.
                    MLDoc.Remove(policyTypeEntry.CultureCode);
                    LangTextDoc langTextDoc = new LangTextDoc() {Text = policyTypeEntry.Text, Culture = policyTypeEntry.CultureCode};
                    MLDoc.Add(langTextDoc);
                }
            }
        }

        /// <summary>
        /// OnComplete receives null when no record exists for the type and code.
        /// </summary>
        public static void GetPCADocAsync(string type, string code, [NotNull] IXm8State xm8State, [NotNull] Action<MultLangTextDoc> OnComplete)
        {
            xm8State.Xm8Tables.PCA.GetAsync(type, code, (PCADocRecord record) =>
            {
                OnComplete(record == null? null: record.Doc);
            });    
        }
    }
}
