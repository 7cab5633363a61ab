using Core.UI;
using DevExpress.XtraEditors;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.PLControls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    public class PLInfo : PLScreen
    {
        private System.Windows.Forms.TextBox _name;
        private System.Windows.Forms.Label _nameLbl;
        private System.Windows.Forms.TextBox _descEdit;
        private System.Windows.Forms.Label _descLbl;
        private System.Windows.Forms.TextBox _notes;
        private System.Windows.Forms.Label _notesLbl;
        private System.Windows.Forms.Label _lastModLbl;
        private System.Windows.Forms.Label _lastMod;
        // required designer variable
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _lblUserLbl;
        private System.Windows.Forms.Label _lblUser;
        private System.Windows.Forms.Label _lblCreationTypeLbl;
        private System.Windows.Forms.Label _lblCreationType;
        private System.Windows.Forms.Label _lblOrigCopyLbl;
        private System.Windows.Forms.Label _lblOrigCopy;
        private System.Windows.Forms.Label _currencyLbl;
        private System.Windows.Forms.ComboBox _currencyCmb;
        private System.Windows.Forms.Label _origCurrencyLbl;
        private System.Windows.Forms.Label _origCurrency;
        private System.Windows.Forms.Label _labelProfile;
        private bool _updating;
        private System.Windows.Forms.Button _btnPlProtection;
        private bool _canRename = false;
        private Label _profileLbl;
        private Core.Data.CurrenciesDoc _currencies;

        public PLInfo()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        public void Initialize(Busi.PLData.PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
        {
            base.Initialize(plDataMod, plPath, plDelegates, xm8State);

            _name.MaxLength = 20;
            _descEdit.MaxLength = 40;
            _notes.MaxLength = 4000;

            _canRename = Xm8State.GetProfilesWithAvailable(Core.Interface.ITables.AvailableEnum.RenamePriceLists)
                .Contains(plDataMod.PL.PLDoc.PLInfo.ProfileCode);

            _currencies = Xm8State.CurrencyInfo.Currencies;

            FillCurrencyCombo();
            SetReadOnly();

            _btnPlProtection.Enabled = !_plDataMod.PL.PLDoc.PLInfo.FendanexPricing;

            GetFreshData();
        }

        override public void GetFreshData()
        {
            Busi.PLData.PL_Context plCtx = _plDataMod.GetPL();

            _updating = true;
            _name.Text = plCtx.Name;
            _descEdit.Text = plCtx.Desc;
            _notes.Text = FixLineBreaks(plCtx.Note);
            if (plCtx.Modified == Core.Sys.XWDateTime.MinValue)
            {
                _lastMod.Text = "";
                _lastModLbl.Visible = false;
            }
            else
            {
                _lastMod.Text = RS.PL_CONTROLS__AT_(plCtx.Modified.ToShortDateString(), plCtx.Modified.ToShortTimeString());
                _lastMod.Visible = true;
            }
            _lblUser.Text = plCtx.ModifiedBy;
            _lblCreationType.Text = plCtx.CreationType;
            _lblOrigCopy.Text = plCtx.OriginalCopyName;

            // index 0 == 1 on Projecotr CurrencyDoc Index
            _currencyCmb.SelectedIndex = plCtx.Currency - 1;

            Core.Data.CurrencyDoc currencyDoc;
            _currencies.Get(plCtx.OrigCurrency, out currencyDoc);
            var desc = currencyDoc.Description;
            currencyDoc.DisplayDesc = Xm8State.Translator.MiscStrToDisplay(desc);
            _origCurrency.Text = currencyDoc.ToString();

            _profileLbl.Text = ProfileCodeToDisplayName(plCtx.ProfileCode);

            _updating = false;

            CheckRestoreScreenState();
        }

        private void FillCurrencyCombo()
        {
            _currencyCmb.BeginUpdate();
            _currencyCmb.Items.Clear();

            foreach (Core.Data.CurrencyDoc currencyDoc in _currencies)
            {
                if (currencyDoc.ID != 0)
                {
                    var desc = currencyDoc.Description;
                    currencyDoc.DisplayDesc = Xm8State.Translator.MiscStrToDisplay(desc);
                    _currencyCmb.Items.Add(currencyDoc);
                }
            }
            _currencyCmb.EndUpdate();
        }

        private string ProfileCodeToDisplayName(string profileCode)
        {
            if (PriceListSelectionItem.IsNoProfile(profileCode))
                return RS.NO_SPECIFIC_PROFILE;

            return Core.Data.Language.GetTranslatedProfileName(Xm8State.CoreTables.ProfileMethods.GetProfileName(profileCode));
        }

        private static string FixLineBreaks(String text)
        {
            // are all lines broken with \r\n, or only with \n?
            int pos = text.IndexOf('\n');
            while (pos >= 0)
            {
                int posIncrement = 1;
                if (pos == 0 || text[pos - 1] != '\r')
                {
                    text = text.Insert(pos, "\r");
                    posIncrement = 2; // Skip a char because of \r inserted
                }

                pos = text.IndexOf('\n', pos + posIncrement);
            }

            return text;
        }

        override public void SetReadOnly()
        {
            _updating = true;
            base.SetReadOnly();
            _name.ReadOnly = _readOnly || !_canRename;
            _descEdit.ReadOnly = _readOnly;
            _notes.ReadOnly = _readOnly;
            _currencyCmb.Enabled = !_readOnly;
            _updating = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PLInfo));
            this._name = new System.Windows.Forms.TextBox();
            this._nameLbl = new System.Windows.Forms.Label();
            this._descEdit = new System.Windows.Forms.TextBox();
            this._descLbl = new System.Windows.Forms.Label();
            this._notes = new System.Windows.Forms.TextBox();
            this._notesLbl = new System.Windows.Forms.Label();
            this._lastModLbl = new System.Windows.Forms.Label();
            this._lastMod = new System.Windows.Forms.Label();
            this._lblUserLbl = new System.Windows.Forms.Label();
            this._lblUser = new System.Windows.Forms.Label();
            this._lblCreationTypeLbl = new System.Windows.Forms.Label();
            this._lblCreationType = new System.Windows.Forms.Label();
            this._lblOrigCopyLbl = new System.Windows.Forms.Label();
            this._lblOrigCopy = new System.Windows.Forms.Label();
            this._currencyLbl = new System.Windows.Forms.Label();
            this._currencyCmb = new System.Windows.Forms.ComboBox();
            this._origCurrencyLbl = new System.Windows.Forms.Label();
            this._origCurrency = new System.Windows.Forms.Label();
            this._labelProfile = new System.Windows.Forms.Label();
            this._btnPlProtection = new System.Windows.Forms.Button();
            this._profileLbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
            this.SuspendLayout();
            // 
            // _textEdit
            // 
            this._textEdit.Properties.AllowFocused = false;
            this._textEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Right | DevExpress.XtraEditors.Controls.BorderSide.Bottom | DevExpress.XtraEditors.Controls.BorderSide.Left;
            this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textEdit.Properties.ContextMenu = null;
            this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Toolbar;
            // 
            // _rateEdit
            // 
            this._rateEdit.Properties.AllowFocused = false;
            this._rateEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Right | DevExpress.XtraEditors.Controls.BorderSide.Bottom | DevExpress.XtraEditors.Controls.BorderSide.Left;
            this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rateEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._rateEdit.Properties.ContextMenu = null;
            this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
            this._rateEdit.Properties.FormatString = "0.000";
            this._rateEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._rateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._rateEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Toolbar;
            // 
            // _dollarEdit
            // 
            this._dollarEdit.Properties.AllowFocused = false;
            this._dollarEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Right | DevExpress.XtraEditors.Controls.BorderSide.Bottom | DevExpress.XtraEditors.Controls.BorderSide.Left;
            this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._dollarEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._dollarEdit.Properties.ContextMenu = null;
            this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
            this._dollarEdit.Properties.FormatString = "0.00";
            this._dollarEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._dollarEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._dollarEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Toolbar;
            // 
            // _textROEdit
            // 
            this._textROEdit.Properties.AllowFocused = false;
            this._textROEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Right | DevExpress.XtraEditors.Controls.BorderSide.Bottom | DevExpress.XtraEditors.Controls.BorderSide.Left;
            this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textROEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textROEdit.Properties.ContextMenu = null;
            this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._textROEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textROEdit.Properties.ReadOnly = true;
            this._textROEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textROEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Toolbar;
            // 
            // _checkEdit.Properties
            // 
            this._checkEdit.Properties.AllowFocused = false;
            this._checkEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Right | DevExpress.XtraEditors.Controls.BorderSide.Bottom | DevExpress.XtraEditors.Controls.BorderSide.Left;
            this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Right;
            this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this._checkEdit.Properties.ContextMenu = this._emptyMenu;
            this._checkEdit.Properties.ContextMenuStrip = null;
            this._checkEdit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this._checkEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Toolbar;
            // 
            // _timer
            // 
            this._timer.Enabled = false;
            // 
            // placeHolder
            // 
            this._placeHolder.Location = new System.Drawing.Point(585, 295);
            this._placeHolder.TabIndex = 21;
            // 
            // _name
            // 
            this._name.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._name.ContextMenuStrip = this._textBoxMenu;
            this._name.Location = new System.Drawing.Point(74, 16);
            this._name.Name = "_name";
            this._name.Size = new System.Drawing.Size(198, 20);
            this._name.TabIndex = 1;
            this._name.TextChanged += new System.EventHandler(this._name_TextChanged);
            this._name.Leave += new System.EventHandler(this._name_Leave);
            this._name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._name_KeyPress);
            // 
            // _nameLbl
            // 
            this._nameLbl.ContextMenu = this._emptyMenu;
            this._nameLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._nameLbl.Location = new System.Drawing.Point(8, 19);
            this._nameLbl.Name = "_nameLbl";
            this._nameLbl.Size = new System.Drawing.Size(64, 15);
            this._nameLbl.TabIndex = 0;
            this._nameLbl.Text = "Name:";
            // 
            // _descEdit
            // 
            this._descEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._descEdit.ContextMenuStrip = this._textBoxMenu;
            this._descEdit.Location = new System.Drawing.Point(74, 48);
            this._descEdit.Name = "_descEdit";
            this._descEdit.Size = new System.Drawing.Size(515, 20);
            this._descEdit.TabIndex = 3;
            this._descEdit.TextChanged += new System.EventHandler(this._desc_TextChanged);
            // 
            // _descLbl
            // 
            this._descLbl.ContextMenu = this._emptyMenu;
            this._descLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descLbl.Location = new System.Drawing.Point(8, 51);
            this._descLbl.Name = "_descLbl";
            this._descLbl.Size = new System.Drawing.Size(64, 15);
            this._descLbl.TabIndex = 2;
            this._descLbl.Text = "Description:";
            // 
            // _notes
            // 
            this._notes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._notes.ContextMenuStrip = this._textBoxMenu;
            this._notes.Location = new System.Drawing.Point(74, 80);
            this._notes.Multiline = true;
            this._notes.Name = "_notes";
            this._notes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._notes.Size = new System.Drawing.Size(515, 92);
            this._notes.TabIndex = 5;
            this._notes.TextChanged += new System.EventHandler(this._notes_TextChanged);
            // 
            // _notesLbl
            // 
            this._notesLbl.ContextMenu = this._emptyMenu;
            this._notesLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._notesLbl.Location = new System.Drawing.Point(8, 83);
            this._notesLbl.Name = "_notesLbl";
            this._notesLbl.Size = new System.Drawing.Size(64, 15);
            this._notesLbl.TabIndex = 4;
            this._notesLbl.Text = "Notes:";
            // 
            // _lastModLbl
            // 
            this._lastModLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lastModLbl.ContextMenu = this._emptyMenu;
            this._lastModLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lastModLbl.Location = new System.Drawing.Point(71, 266);
            this._lastModLbl.Margin = new System.Windows.Forms.Padding(3);
            this._lastModLbl.Name = "_lastModLbl";
            this._lastModLbl.Size = new System.Drawing.Size(88, 15);
            this._lastModLbl.TabIndex = 13;
            this._lastModLbl.Text = "Last Modified:";
            // 
            // _lastMod
            // 
            this._lastMod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lastMod.ContextMenu = this._emptyMenu;
            this._lastMod.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lastMod.Location = new System.Drawing.Point(176, 266);
            this._lastMod.Margin = new System.Windows.Forms.Padding(3);
            this._lastMod.Name = "_lastMod";
            this._lastMod.Size = new System.Drawing.Size(135, 15);
            this._lastMod.TabIndex = 15;
            // 
            // _lblUserLbl
            // 
            this._lblUserLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblUserLbl.ContextMenu = this._emptyMenu;
            this._lblUserLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblUserLbl.Location = new System.Drawing.Point(71, 287);
            this._lblUserLbl.Margin = new System.Windows.Forms.Padding(3);
            this._lblUserLbl.Name = "_lblUserLbl";
            this._lblUserLbl.Size = new System.Drawing.Size(88, 15);
            this._lblUserLbl.TabIndex = 14;
            this._lblUserLbl.Text = "Modified by User:";
            // 
            // _lblUser
            // 
            this._lblUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblUser.ContextMenu = this._emptyMenu;
            this._lblUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblUser.Location = new System.Drawing.Point(176, 287);
            this._lblUser.Margin = new System.Windows.Forms.Padding(3);
            this._lblUser.Name = "_lblUser";
            this._lblUser.Size = new System.Drawing.Size(135, 15);
            this._lblUser.TabIndex = 16;
            // 
            // _lblCreationTypeLbl
            // 
            this._lblCreationTypeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblCreationTypeLbl.ContextMenu = this._emptyMenu;
            this._lblCreationTypeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblCreationTypeLbl.Location = new System.Drawing.Point(317, 266);
            this._lblCreationTypeLbl.Margin = new System.Windows.Forms.Padding(3);
            this._lblCreationTypeLbl.Name = "_lblCreationTypeLbl";
            this._lblCreationTypeLbl.Size = new System.Drawing.Size(88, 15);
            this._lblCreationTypeLbl.TabIndex = 17;
            this._lblCreationTypeLbl.Text = "Creation Type:";
            // 
            // _lblCreationType
            // 
            this._lblCreationType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblCreationType.ContextMenu = this._emptyMenu;
            this._lblCreationType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblCreationType.Location = new System.Drawing.Point(422, 266);
            this._lblCreationType.Margin = new System.Windows.Forms.Padding(3);
            this._lblCreationType.Name = "_lblCreationType";
            this._lblCreationType.Size = new System.Drawing.Size(135, 15);
            this._lblCreationType.TabIndex = 19;
            // 
            // _lblOrigCopyLbl
            // 
            this._lblOrigCopyLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblOrigCopyLbl.ContextMenu = this._emptyMenu;
            this._lblOrigCopyLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblOrigCopyLbl.Location = new System.Drawing.Point(317, 287);
            this._lblOrigCopyLbl.Margin = new System.Windows.Forms.Padding(3);
            this._lblOrigCopyLbl.Name = "_lblOrigCopyLbl";
            this._lblOrigCopyLbl.Size = new System.Drawing.Size(88, 15);
            this._lblOrigCopyLbl.TabIndex = 18;
            this._lblOrigCopyLbl.Text = "Original Copy:";
            // 
            // _lblOrigCopy
            // 
            this._lblOrigCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblOrigCopy.ContextMenu = this._emptyMenu;
            this._lblOrigCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblOrigCopy.Location = new System.Drawing.Point(422, 287);
            this._lblOrigCopy.Margin = new System.Windows.Forms.Padding(3);
            this._lblOrigCopy.Name = "_lblOrigCopy";
            this._lblOrigCopy.Size = new System.Drawing.Size(135, 15);
            this._lblOrigCopy.TabIndex = 20;
            // 
            // _currencyLbl
            // 
            this._currencyLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._currencyLbl.AutoSize = true;
            this._currencyLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._currencyLbl.Location = new System.Drawing.Point(8, 187);
            this._currencyLbl.Name = "_currencyLbl";
            this._currencyLbl.Size = new System.Drawing.Size(52, 13);
            this._currencyLbl.TabIndex = 6;
            this._currencyLbl.Text = "Currency:";
            // 
            // _currencyCmb
            // 
            this._currencyCmb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._currencyCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._currencyCmb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._currencyCmb.FormattingEnabled = true;
            this._currencyCmb.Location = new System.Drawing.Point(74, 183);
            this._currencyCmb.Name = "_currencyCmb";
            this._currencyCmb.Size = new System.Drawing.Size(174, 21);
            this._currencyCmb.TabIndex = 7;
            this._currencyCmb.SelectedIndexChanged += new System.EventHandler(this._currencyCmb_SelectedIndexChanged);
            // 
            // _origCurrencyLbl
            // 
            this._origCurrencyLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._origCurrencyLbl.AutoSize = true;
            this._origCurrencyLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._origCurrencyLbl.Location = new System.Drawing.Point(254, 186);
            this._origCurrencyLbl.Name = "_origCurrencyLbl";
            this._origCurrencyLbl.Size = new System.Drawing.Size(90, 13);
            this._origCurrencyLbl.TabIndex = 8;
            this._origCurrencyLbl.Text = "Original Currency:";
            // 
            // _origCurrency
            // 
            this._origCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._origCurrency.AutoSize = true;
            this._origCurrency.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._origCurrency.Location = new System.Drawing.Point(369, 187);
            this._origCurrency.Name = "_origCurrency";
            this._origCurrency.Size = new System.Drawing.Size(0, 13);
            this._origCurrency.TabIndex = 9;
            // 
            // _labelProfile
            // 
            this._labelProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._labelProfile.AutoSize = true;
            this._labelProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelProfile.Location = new System.Drawing.Point(8, 214);
            this._labelProfile.Name = "_labelProfile";
            this._labelProfile.Size = new System.Drawing.Size(39, 13);
            this._labelProfile.TabIndex = 10;
            this._labelProfile.Text = "Profile:";
            // 
            // _btnPlProtection
            // 
            this._btnPlProtection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnPlProtection.Location = new System.Drawing.Point(74, 237);
            this._btnPlProtection.Name = "_btnPlProtection";
            this._btnPlProtection.Size = new System.Drawing.Size(115, 23);
            this._btnPlProtection.TabIndex = 12;
            this._btnPlProtection.Text = "Price List Protection";
            this._btnPlProtection.UseVisualStyleBackColor = true;
            this._btnPlProtection.Click += new System.EventHandler(this._btnPlProtection_Click);
            // 
            // _profileLbl
            // 
            this._profileLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._profileLbl.AutoSize = true;
            this._profileLbl.Location = new System.Drawing.Point(71, 214);
            this._profileLbl.Name = "_profileLbl";
            this._profileLbl.Size = new System.Drawing.Size(0, 13);
            this._profileLbl.TabIndex = 50;
            // 
            // PLInfo
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(3, 3);
            this.Controls.Add(this._profileLbl);
            this.Controls.Add(this._btnPlProtection);
            this.Controls.Add(this._labelProfile);
            this.Controls.Add(this._currencyCmb);
            this.Controls.Add(this._currencyLbl);
            this.Controls.Add(this._origCurrency);
            this.Controls.Add(this._origCurrencyLbl);
            this.Controls.Add(this._lblUser);
            this.Controls.Add(this._lblUserLbl);
            this.Controls.Add(this._lblCreationTypeLbl);
            this.Controls.Add(this._notes);
            this.Controls.Add(this._lblOrigCopy);
            this.Controls.Add(this._lblOrigCopyLbl);
            this.Controls.Add(this._lblCreationType);
            this.Controls.Add(this._notesLbl);
            this.Controls.Add(this._lastMod);
            this.Controls.Add(this._lastModLbl);
            this.Controls.Add(this._descEdit);
            this.Controls.Add(this._descLbl);
            this.Controls.Add(this._name);
            this.Controls.Add(this._nameLbl);
            this.Name = "PLInfo";
            this.Size = new System.Drawing.Size(594, 330);
            this.Controls.SetChildIndex(this._nameLbl, 0);
            this.Controls.SetChildIndex(this._name, 0);
            this.Controls.SetChildIndex(this._descLbl, 0);
            this.Controls.SetChildIndex(this._descEdit, 0);
            this.Controls.SetChildIndex(this._lastModLbl, 0);
            this.Controls.SetChildIndex(this._lastMod, 0);
            this.Controls.SetChildIndex(this._notesLbl, 0);
            this.Controls.SetChildIndex(this._lblCreationType, 0);
            this.Controls.SetChildIndex(this._lblOrigCopyLbl, 0);
            this.Controls.SetChildIndex(this._lblOrigCopy, 0);
            this.Controls.SetChildIndex(this._notes, 0);
            this.Controls.SetChildIndex(this._lblCreationTypeLbl, 0);
            this.Controls.SetChildIndex(this._lblUserLbl, 0);
            this.Controls.SetChildIndex(this._lblUser, 0);
            this.Controls.SetChildIndex(this._placeHolder, 0);
            this.Controls.SetChildIndex(this._origCurrencyLbl, 0);
            this.Controls.SetChildIndex(this._origCurrency, 0);
            this.Controls.SetChildIndex(this._currencyLbl, 0);
            this.Controls.SetChildIndex(this._currencyCmb, 0);
            this.Controls.SetChildIndex(this._labelProfile, 0);
            this.Controls.SetChildIndex(this._btnPlProtection, 0);
            this.Controls.SetChildIndex(this._profileLbl, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion

        #region Eventhandlers

        private void _name_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (_readOnly)
            {
                e.Handled = true;
                return;
            }

            if (!Data.ValidData.IsValidCharForPLCode(e.KeyChar))
                e.Handled = true;
        }

        private void _name_TextChanged(object sender, System.EventArgs e)
        {
            if (_updating) return;

            string name = _name.Text;

            if (!Data.ValidData.IsValidPLName(name))
            {
                _updating = true;
                _name.Text = _plDataMod.GetPL().Name;
                _updating = false;
            }

            PrepareUndo();
            string oldName = _plDataMod.GetPL().Name;
            _lastRes = _plDataMod.GetPL().SetName(_name.Text);
            _plDelegates.ChgPLName(oldName);
        }

        private void _desc_TextChanged(object sender, System.EventArgs e)
        {
            if (_updating) return;

            PrepareUndo();
            _lastRes = _plDataMod.GetPL().SetDesc(_descEdit.Text);
        }

        private void _notes_TextChanged(object sender, System.EventArgs e)
        {
            if (_updating) return;

            PrepareUndo();
            _lastRes = _plDataMod.GetPL().SetNote(_notes.Text);
        }

        private void _name_Leave(object sender, System.EventArgs e)
        {
            if (_plDelegates != null)
                _plDelegates.EndNameChanges();
        }

        private void _currencyCmb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_updating) return;

            int currencyCode = _currencyCmb.SelectedIndex + 1;
            if (ValidateCurrency(currencyCode))
            {
                PrepareUndo();
                _lastRes = _plDataMod.GetPL().SetCurrency(currencyCode);

                // Update current culture currency symbol
                string cultureSymbol = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
                Core.Data.CurrencyDoc currencyDoc;
                if (Xm8State.CurrencyInfo.Currencies.Get(currencyCode, out currencyDoc))
                {
                    var thisSymbol = currencyDoc.Symbol;
                    if (thisSymbol != cultureSymbol)
                        System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol = thisSymbol;
                }
            }
        }

        private bool ValidateCurrency(int newCurr)
        {
            int oldCurrency = _plDataMod.GetPL().Currency;
            int origCurrency = _plDataMod.GetPL().OrigCurrency;

            // Confirm change
            if (newCurr != oldCurrency && newCurr != origCurrency)
            {
                if (MessageBoxOld.YesNoQuestion(this, RS.CURRENCY_PL_CHANGE) == DialogResult.No)
                {
                    _updating = true;
                    _currencyCmb.SelectedIndex = oldCurrency - 1;
                    _updating = false;

                    return false;
                }
            }

            return true;
        }

        private void _btnPlProtection_Click(object sender, System.EventArgs e)
        {
            PrepareUndo();
            using (UI.Global.Protection frmProtection = new UI.Global.Protection())
            {
                frmProtection.Initialize(_plDataMod, _plDataMod.PL.PLDoc.PLInfo.FendanexPricing);
                if (frmProtection.ShowDialog(this) == DialogResult.OK)
                {
                    _readOnly = _plDataMod.IsReadOnly || !_plDataMod.UserCanModify;
                    SetReadOnly();
                }
            }
        }
        #endregion
    }
}
