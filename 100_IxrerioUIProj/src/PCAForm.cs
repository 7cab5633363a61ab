/*
 * Modal rich-text editor for a coded document that stores one text per culture in a
 * MultLangTextDoc. Create builds the form, initializes it, shows it and returns whether a save
 * passed every check. The editor shows one culture's text at a time. Before a culture switch, a
 * save or a change check, UpdateFromEditor writes the editor content back into _mlDoc under
 * _culture. A save trims the code, rejects an empty code or empty text, and rejects a code already
 * in the PCA table for this policy string unless an existing document keeps its own code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.Res;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Data.SystemDoc;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// Summary description for PCAForm.
    /// </summary>
    public class PCAForm : RtfEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// When true and the code is unchanged, saving skips the duplicate-code lookup.
        /// </summary>
        private bool _modify;
        private IXm8State _xm8State;
        /// <summary>
        /// Set only by a save that passed all checks, and read by Create after the dialog closes.
        /// </summary>
        private bool _validSaveTookPlace;
        /// <summary>
        /// The LangTextDoc for _culture that the editor is showing.
        /// </summary>
        private LangTextDoc _text;
        private string _policyString;
        private string _code;
        private MultLangTextDoc _mlDoc;
        /// <summary>
        /// Baseline copy made in Initialize, against which PCAForm_ContentChanged compares each
        /// culture's text.
        /// </summary>
        private MultLangTextDoc _origMlDoc;
        /// <summary>
        /// The culture whose text is in the editor; it stays unset until the first
        /// LoadLanguageText.
        /// </summary>
        private string _culture;

        public PCAForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ReplaceLanguage();
            // A language change raised by the base form swaps the editor to that culture's text.
            ReloadContent += this.ReloadLanguageContent;
        }

        internal void Initialize(MultLangTextDoc mlDoc, 
                                    string policyString,
                                   string code, 
                                   bool modify, 
                                   bool readOnly, 
                                   IXm8State xm8State)
        {
            _xm8State = xm8State;
            _mlDoc = mlDoc;
            // A separate instance is built because UpdateFromEditor edits _mlDoc in place and the
            // baseline must keep the starting texts; a null document becomes an empty one.
            _origMlDoc = _mlDoc != null ? new MultLangTextDoc(_mlDoc) : new MultLangTextDoc();
            base.Initialize( xm8State, new EditFlags[] { default(EditFlags), EditFlags.Edit, EditFlags.Save, EditFlags.Save | EditFlags.Exit } );
            // With _culture still unset, LoadLanguageText takes its first branch, returns the
            // stored or an empty text, and records the current culture.
            _text = LoadLanguageText( Cultures.Current );
            _policyString = policyString;
            _modify = modify;
            _code = code;
            _rtfEditorCtrl.ReadOnly = readOnly;

            if (readOnly)
            {
                // In read-only mode the editor gets only the Edit and Save flags instead of the
                // four passed to base.Initialize.
                _rtfEditorCtrl.EditorCtrlFlags = new EditFlags[] { EditFlags.Edit, EditFlags.Save };
            }

            base.Code = code;
            base.RtfContent = _text.Text;
            // Runs after Code and RtfContent are set, so the loaded text becomes the editor's
            // starting content.
            _rtfEditorCtrl.UpdateOrigContent();

            // Only the exact string "Fraud Language" gets the fraud caption; every other policy
            // string gets the other name.
            _rtfEditorCtrl.Type = (policyString == "Fraud Language" ? RS.PCA_FRAUD_NAME : RS.PCA_SL_NAME); 
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // _rtfEditorCtrl
            //
            _rtfEditorCtrl.EditorCtrlFlags = new EditFlags[]{
                                                                default(EditFlags),
                                                                EditFlags.Edit,
                                                                EditFlags.Save
                                                            };
            this._rtfEditorCtrl.MaxCodeLength = 25;
            this._rtfEditorCtrl.OriginalString = "";
            this._rtfEditorCtrl.Size = new System.Drawing.Size(588, 340);
            this._rtfEditorCtrl.Type = "EBRCB Na&me";
            //
            // PCAForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(588, 364);
            this.MaxCodeLength = 25;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "PCAForm";
            this.Text = "EBRCB Form";
            this.Type = "EBRCB Na&me";
            this.FormSaveAndExit += new Core.UI.Extended.RtfEditorForm.FormSaveAndExitEventHandler(this.PCAForm_FormSaveAndExit);
            this.ContentChanged += new Core.UI.Extended.RtfEditorForm.ContentChangedEventHandler(this.PCAForm_ContentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public bool ValidSaveTookPlace
        {
            get
            {
                return _validSaveTookPlace;
            }
        }

        public MultLangTextDoc MLDoc
        {
            get{ return _mlDoc; }
        }

        public LangTextDoc TextDoc
        {
            get{ return _text; }
        }

        public string DocCode
        {
            get { return _code; }
        }

        public string Culture
        {
            get{ return _culture; }
        }
        
        /// <summary>
        /// The using disposes the form after the modal dialog returns. The result is true when any
        /// save during the session passed its checks, even if the user edited again afterwards
        /// without saving.
        /// </summary>
        public static bool Create(IWin32Window owner,
                                        MultLangTextDoc mlDoc,
                                        string policyString,
                                        string code, 
                                        bool modify, 
                                        bool readOnly, 
                                        IXm8State xm8State)
        {
            using (var pca = new PCAForm())
            {
                pca.Initialize(mlDoc, policyString, code, modify, readOnly, xm8State);
                pca.ShowDialog(owner);
                return pca.ValidSaveTookPlace;
            }            
        }

        /// <summary>
        /// Replaces the entry for _culture in _mlDoc with a new LangTextDoc holding the editor
        /// text. Nothing is stored when the editor is empty and that culture has no entry yet, so a
        /// culture visited without typing adds nothing. An editor emptied for an existing culture
        /// still stores an empty text.
        /// </summary>
        private void UpdateFromEditor()
        {
            if (_mlDoc == null) 
                return;

            LangTextDoc source;

            _mlDoc.Get(_culture, out source);

            if (base.RtfContent.Length == 0 && source == null)
                return;

            _mlDoc.Remove(_culture);

            source = new LangTextDoc();

            source.Text = base.RtfContent;
            source.Culture = _culture;

            _mlDoc.Add(source);
        }

        private void ReloadLanguageContent(string culture)
        {
            // The outgoing culture's text is stored in _mlDoc before the new one loads, and a
            // reload for the same culture does nothing.
            if (culture != _culture) 
            {
                UpdateFromEditor();
                _text = LoadLanguageText(culture);
                base.RtfContent = _text.Text;
            }
        }

        /// <summary>
        /// For a new culture this returns the stored text, or an empty LangTextDoc when _mlDoc is
        /// null or has no entry, and records the culture. For the same culture it copies the editor
        /// content into _text and returns _text.
        /// </summary>
        private LangTextDoc LoadLanguageText(string culture)
        {
            LangTextDoc source;

            if (_culture != culture)
            {
                // This is the fallback for a null _mlDoc; otherwise Get's out parameter replaces
                // it, which is why null is checked again below.
                source = new LangTextDoc();

                if (_mlDoc != null)
                {
                    _mlDoc.Get(culture, out source);

                    if (source == null) 
                        source = new LangTextDoc();
                }
                
                _culture = culture;
                return source;
            }
            else
                _text.Text = base.RtfContent;

            return _text;
        }
        
        private void PCAForm_FormSaveAndExit(object sender, SaveAndExitEventArgs e)
        {
            UpdateFromEditor();

            bool exit = e.Exit;
        
            // The requested exit is kept in a local and cleared here, so any failed check keeps
            // the form open; the exit is restored only after every check passes.
            e.Exit = false;
            
            base.Code = base.Code.Trim();
            
            if (base.Code.Length == 0)
            {   MessageBoxOld.Warning(this, RS.PCA_EMPTY);
                return;
            }

            if (base.RtfContent.Trim().Length == 0)
            {   MessageBoxOld.Warning(this, RS.PCA_AGREE_EMPTY);
                return;
            }

            // The lookup runs for a new document or a renamed one. For example, editing code "A"
            // and keeping "A" skips it, while renaming it to "B" fails if "B" already exists.
            if (!_modify || base.Code != _code)
            {
                if (PCAForm.GetPCADoc(_policyString, Code, _xm8State) != null)
                {   MessageBoxOld.Warning(this, RS.PCA_USED);   
                    return;
                }
            }

            // The saved code becomes the baseline that PCAForm_ContentChanged compares against.
            _code = base.Code;
            _text.Text = RtfContent;
            _validSaveTookPlace = true;

            if (exit)
            {   e.Exit = true;
                Close();
            }
        }

        /// <summary>
        /// Returns the stored document for this type and code, or null when the PCA table reports
        /// no record.
        /// </summary>
        public static MultLangTextDoc GetPCADoc(string type, string code, IXm8State xm8State)
        {
            PCADocRecord rec;

            if (xm8State.Xm8Tables.PCA.Get(type, code, out rec))
                return rec.Doc;

            return null;
        }

        /// <summary>
        /// Reports a change when any culture in _mlDoc is missing from _origMlDoc or has different
        /// text, or when the code differs from _code. UpdateFromEditor runs first so the editor's
        /// current text is included.
        /// </summary>
        private bool PCAForm_ContentChanged()
        {
            UpdateFromEditor();

            LangTextDoc origCopy;

            if (_mlDoc != null
                && _mlDoc.GetFirst(out origCopy))
            {
                do
                {
                    LangTextDoc tempDoc;

                    _origMlDoc.Get(origCopy.Culture, out tempDoc);

                    if (tempDoc == null
                        || (origCopy.Text != tempDoc.Text))
                    {
                        return true;
                    }
                }
                while (_mlDoc.GetNext(ref origCopy));
            }

            return (Code != _code);
        }
    }
}
