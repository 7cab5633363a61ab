/*
 * Holds the state of an RTF editor dialog and loads and saves note templates through the
 * ICoreState given to each constructor. RtfEditorDialogModel keeps the working name and RTF text
 * beside their original values, along with length limits and combo box data. Its ChangeLangAsync
 * turns a culture prefix into a full language code and raises ReloadContent before calling the
 * caller's completion action. RtfEditorModel reads every stored note template from the instance
 * data table as byte arrays, parses each one into a NoteTemplateDoc, and writes a single template
 * back by its code.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;

namespace Core.MP.Model.UI.Extended
{
    public class RtfEditorDialogModel : IModel
    {
        #region Public Delegates
        /// <summary>
        /// Signature of ReloadContent; the culture passed is the resolved language code, or null
        /// when ChangeLangAsync found no match.
        /// </summary>
        public delegate void ReloadContentEventHandler(string culture);
        public delegate bool ContentChangedEventHandler();
        #endregion

        #region Constructor(s)
        public RtfEditorDialogModel(bool isReadOnly, ICoreState coreState)
        {
            ReadOnly = isReadOnly;
            CoreState = coreState;

            // Text cap of 4000; MaxNameLength is not set here, so it stays 0 until a caller
            // assigns it.
            MaxLength = 4000;

            // Original and working copies start as empty strings rather than null, even though the
            // originals are marked CanBeNull.
            OriginalName = NameText = string.Empty;
            OriginalText = RtfText = string.Empty;
        }
        #endregion

        #region Public Properties
        //////////////////////////////////////////////////////
        [CanBeNull]
        public string OriginalName { get; set; }
        [CanBeNull]
        public string OriginalText { get; set; }

        public bool ReadOnly { get; set; }
        public bool SaveOccurred { get; protected internal set; }

        [NotNull]
        public ICoreState CoreState { get; set; }
        public int MaxLength { get; set; }
        public int MaxNameLength { get; set; }
        public string NameLabel { get; set; }
        public string NameText { get; set; }
        public string RtfText { get; set; }
        public IEnumerable ComboBoxItemsSource { get; set; }
        public object ComboBoxSelectedItem { get; set; }
        public string ComboBoxLabel { get; set; }
        //////////////////////////////////////////////////////
        #endregion

        #region Internal Methods
        //////////////////////////////////////////////////////
        internal void ChangeLangAsync([NotNull]string culturePrefix, [NotNull]Action onComplete)
        {
            // Stays null unless a record's code prefix matches, and in that case null is what
            // ReloadContent receives.
            string culture = null;
            CoreState.LanguageMethods.GetAvailableLanguagesAsync(false, records =>
            {
                foreach (var record in records)
                {
                    // Uses a case-sensitive comparison, and the first matching record wins because
                    // of the break.
                    if (string.Compare(CultureItem.GetPrefix(record.Code), culturePrefix) == 0)
                    {
                        culture = record.Code;
                        break;
                    }
                }
                // Raised even when nothing matched; onComplete runs only after the ReloadContent
                // handlers have returned.
                this.OnReloadContent(culture);
                SysAction.RunAction(onComplete);
            });
        }
        //////////////////////////////////////////////////////
        #endregion

        #region Protected Methods
        protected virtual void OnReloadContent(string culture)
        {
            ReloadContent?.Invoke(culture);
        }
        #endregion
        public event ReloadContentEventHandler ReloadContent;
    }

    public class RtfEditorModel : IModel
    {
        #region Constructor(s)
        public RtfEditorModel([NotNull]ICoreState state)
        {
            CoreState = state;
        }
        #endregion

        #region Internal Properties
        /////////////////////////////////////////////////
        [NotNull]
        internal ICoreState CoreState { get; private set; }
        [NotNull]
        internal string OriginalName { get; set; }
        [NotNull]
        internal string OriginalString { get; set; }
        /////////////////////////////////////////////////
        #endregion

        #region Internal Methods
        /////////////////////////////////////////////////
        internal void LoadNoteTemplatesAsync([NotNull]Action<System.Collections.Generic.IList<NoteTemplateDoc>> onComplete)
        {
            // Callback for GetListAsync: each byte array is one stored template, and an array
            // whose Load returns false is dropped.
            Action<ObservableCollection<byte[]>> act = byteArrays =>
            {
                var items = new System.Collections.Generic.List<Data.NoteTemplateDoc>();

                // A null collection yields an empty list, so onComplete is still called.
                if (byteArrays != null)
                {
                    foreach (var stream in byteArrays)
                    {
                        var doc = new NoteTemplateDoc();
                        if (doc.Load(stream, true))
                        {
                            items.Add(doc);
                        }
                    }
                }

                SysAction.RunAction(onComplete, items);
            };

            CoreState.CoreTables.InstanceData.GetListAsync(InstanceDataType.NoteTemplate,null, act);
        }

        internal void SaveNoteTemplateAsync([NotNull]string code, [NotNull]byte[] bytes, [NotNull]Action<bool> onComplete)
        {
            // Adds or replaces the NoteTemplate entry keyed by code, and the store's success flag
            // goes straight to onComplete.
            CoreState.CoreTables.InstanceData.AddOrUpdateAsync(null, InstanceDataType.NoteTemplate, code, 
                null, bytes, onComplete);
        }
        /////////////////////////////////////////////////
        #endregion
    }
}
