/*
 * Holds the state of a rich-text dialog that keeps one text per culture in a MultLangTextDoc, plus
 * a code. The constructor loads the current culture's text into RtfText. On a culture switch,
 * OnReloadContent first writes the edited text back into MLDoc through UpdateFromEditor, then
 * loads the new culture's text. Edits go to MLDoc, while SavedMLDoc is a separate document built
 * from the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using System.Windows.Media.Media3D;
using Core.MP.Model;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Interface.ITables;
using Core.MP.Model.UI;
using Ixrerio.Data.SystemDoc;
using Core.Data;
using Core.MP.Model.UI.Extended;
using Core.Data.Res;

namespace Ixrerio.MP.Proj.Model
{
    public class PCAModel : RtfEditorDialogModel
    {
        #region INTERNAL
        internal MultLangTextDoc MLDoc
        {
            [NotNull]
            get;
            [NotNull]
            private set;
        }

        //not private so other classes can use it publicly
        public MultLangTextDoc SavedMLDoc
        {
            [NotNull]
            get;
            [NotNull]
            internal set;
        }

        internal IXm8State Xm8State
        {
            [NotNull]
            get;
            [NotNull]
            private set;
        }
         
        /// <summary>
        /// culture, like en-US
        /// </summary>
        public string Culture
        {
            get;
            private set;
        }

        public string PolicyString { get; private set; }
        internal bool IsModify { get; private set; }

        public string OldCode { get; private set; }
        #endregion

        public PCAModel([CanBeNull] MultLangTextDoc mlDoc, string policyString, string code, bool modify, bool readOnly, [NotNull] ICollection<string> existingCodes, [NotNull] IXm8State xm8State)
            : base(readOnly, xm8State)
        {
            Xm8State = xm8State;
            MaxLength = 8000; 

            // A given mlDoc is used as is, so edits change the caller's instance.
            MLDoc = (mlDoc != null) ? mlDoc : new MultLangTextDoc();
            SavedMLDoc = (mlDoc != null)? new MultLangTextDoc(mlDoc) : new MultLangTextDoc();
            _existingCodes = existingCodes;
            
            PolicyString = policyString;
            IsModify = modify;

            // Culture is still null here, so any non-null current culture takes the loading branch
            // of LoadLanguageText.
            _text = LoadLanguageText(Cultures.Current);
            NameText = OldCode = code;
            RtfText = _text.Text;
        }

        protected override void OnReloadContent(string culture)
        {
            if (culture != Culture)
            {
                // Must run before LoadLanguageText, which replaces Culture; UpdateFromEditor
                // stores RtfText under the culture still set.
                UpdateFromEditor();
                _text = LoadLanguageText(culture);
                RtfText = _text.Text;
            }
        }

        LangTextDoc _text;

        [NotNull]
        private LangTextDoc LoadLanguageText(string culture)
        {
            // A new culture is looked up in MLDoc; the same culture just copies the editor text
            // into the cached _text.
            if (Culture != culture)
            {
                Culture = culture;
                LangTextDoc doc = new LangTextDoc();
                if (MLDoc != null)
                {
                    MLDoc.Get(culture, out doc);
                    // doc is null when the culture has no entry; the new one takes the present
                    // RtfText and is added so later lookups find it.
                    if (doc == null)
                    {
                        doc = new LangTextDoc() {Culture = culture, Text = RtfText};
                        MLDoc.Add(doc);
                    }
                }
                
                return doc;
            }
            _text.Text = RtfText;
            return _text;
        }

        ICollection<string> _existingCodes;
        internal bool CodeExists(string code)
        {
            return _existingCodes.Contains(code);
        }

        internal void UpdateFromEditor()
        {
            if (MLDoc == null)
                return;

            LangTextDoc doc;
            MLDoc.Get(Culture, out doc);
            // An empty editor with no entry stores nothing; empty text over an existing entry
            // still replaces it.
            if (RtfText.Length == 0 && doc == null)
                return;
            // Remove then Add, so the culture ends with a fresh entry holding RtfText.
            MLDoc.Remove(Culture);
            doc = new LangTextDoc() {Text = RtfText, Culture = Culture};
            MLDoc.Add(doc);
        }
    }
}
