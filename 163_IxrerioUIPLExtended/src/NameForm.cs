/*
 * Collects a price list name, a currency and a profile in a fixed dialog, and checks the name
 * before closing with OK. Initialize must run after construction: it hands the state to the base
 * class and then fills and preselects both combo boxes from Xm8State, which GetProfileCode and the
 * OK handler also read. OK is enabled only while the name is non-empty and a currency is selected.
 * Clicking it runs IsNameValid, which may record in _isOverwrite that the user agreed to replace
 * an existing price list. Callers then read the choices through GetName, GetCurrency,
 * GetProfileCode and IsOverwrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using Core.Data;
using Core.UI;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.UI.PLExtended
{
    public class NameForm : Xm8Form
    {
        #region Fields (1) 

        /// <summary>
        /// Written only through the ref parameter of IsNameValid, and only when an existing price
        /// list is found and the overwrite question is asked.
        /// </summary>
        private bool _isOverwrite;

        #endregion Fields 



		#region Controls (9) 

        private ValidatorTextBox _textBoxName;
        private Button _buttonOK;
        private Button _buttonCancel;
        private Label _labelName;
        private ComboBox _currencyCmb;
        private Label _currencyLbl;
        private ComboBox _comboBoxProfile;
        private Label _labelProfile;
		private System.ComponentModel.Container components;

        #endregion Controls 





        #region Constructors (1) 

        public NameForm()
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        #endregion Constructors 

        #region Methods (16) 


        /// <summary>
        /// Each combo is filled before its default is chosen. Setting the currency index raises
        /// SelectedIndexChanged, which re-evaluates whether OK is enabled.
        /// </summary>
        public void Initialize(IXm8State xm8State)
        {
            base.Initialize(xm8State);
            FillCurrencyCombo();
            SetDefaultCurrency();
            FillProfileCombo();
            SetDefaultProfile();
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NameForm));
            _textBoxName = new ValidatorTextBox();
            _buttonOK = new Button();
            _buttonCancel = new Button();
            _labelName = new Label();
            _currencyCmb = new ComboBox();
            _currencyLbl = new Label();
            _comboBoxProfile = new ComboBox();
            _labelProfile = new Label();
            SuspendLayout();
            //
            // _textBoxName
            //
            _textBoxName.AllowAllSpecialChars = false;
            _textBoxName.AllowedSpecialChars = new char[] {'_', '(', ')', '-'};
            _textBoxName.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right);
            _textBoxName.CharacterCasing = CharacterCasing.Upper;
            _textBoxName.Location = new Point(90, 16);
            _textBoxName.MaxLength = 20;
            _textBoxName.Name = "_textBoxName";
            _textBoxName.Size = new Size(208, 20);
            _textBoxName.TabIndex = 1;
            _textBoxName.TextChanged += new EventHandler(_textBoxName_TextChanged);
            _textBoxName.KeyPress += new KeyPressEventHandler(_textBoxName_KeyPress);
            //
            // _buttonOK
            //
            _buttonOK.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Right);
            _buttonOK.Enabled = false;
            _buttonOK.FlatStyle = FlatStyle.System;
            _buttonOK.Location = new Point(138, 97);
            _buttonOK.Name = "_buttonOK";
            _buttonOK.Size = new Size(75, 23);
            _buttonOK.TabIndex = 6;
            _buttonOK.Text = "OK";
            _buttonOK.Click += new EventHandler(_buttonOK_Click);
            //
            // _buttonCancel
            //
            _buttonCancel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Right);
            _buttonCancel.DialogResult = DialogResult.Cancel;
            _buttonCancel.FlatStyle = FlatStyle.System;
            _buttonCancel.Location = new Point(226, 97);
            _buttonCancel.Name = "_buttonCancel";
            _buttonCancel.Size = new Size(75, 23);
            _buttonCancel.TabIndex = 7;
            _buttonCancel.Text = "Cancel";
            _buttonCancel.Click += new EventHandler(_buttonCancel_Click);
            //
            // _labelName
            //
            _labelName.FlatStyle = FlatStyle.System;
            _labelName.Location = new Point(16, 19);
            _labelName.Name = "_labelName";
            _labelName.Size = new Size(48, 23);
            _labelName.TabIndex = 0;
            _labelName.Text = "&Name:";
            //
            // _currencyCmb
            //
            _currencyCmb.DropDownStyle = ComboBoxStyle.DropDownList;
            _currencyCmb.FlatStyle = FlatStyle.System;
            _currencyCmb.FormattingEnabled = true;
            _currencyCmb.Location = new Point(90, 41);
            _currencyCmb.Name = "_currencyCmb";
            _currencyCmb.Size = new Size(208, 21);
            _currencyCmb.TabIndex = 3;
            _currencyCmb.SelectedIndexChanged += new EventHandler(_textBoxName_TextChanged);
            //
            // _currencyLbl
            //
            _currencyLbl.AutoSize = true;
            _currencyLbl.FlatStyle = FlatStyle.System;
            _currencyLbl.Location = new Point(16, 45);
            _currencyLbl.Name = "_currencyLbl";
            _currencyLbl.Size = new Size(52, 13);
            _currencyLbl.TabIndex = 2;
            _currencyLbl.Text = "Currency:";
            //
            // _comboBoxProfile
            //
            _comboBoxProfile.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboBoxProfile.FlatStyle = FlatStyle.System;
            _comboBoxProfile.FormattingEnabled = true;
            _comboBoxProfile.Location = new Point(90, 68);
            _comboBoxProfile.Name = "_comboBoxProfile";
            _comboBoxProfile.Size = new Size(208, 21);
            _comboBoxProfile.TabIndex = 5;
            //
            // _labelProfile
            //
            _labelProfile.AutoSize = true;
            _labelProfile.FlatStyle = FlatStyle.System;
            _labelProfile.Location = new Point(16, 72);
            _labelProfile.Name = "_labelProfile";
            _labelProfile.Size = new Size(39, 13);
            _labelProfile.TabIndex = 4;
            _labelProfile.Text = "Profile:";
            //
            // NameForm
            //
            AcceptButton = _buttonOK;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = _buttonCancel;
            ClientSize = new Size(314, 127);
            Controls.Add(_comboBoxProfile);
            Controls.Add(_labelProfile);
            Controls.Add(_currencyCmb);
            Controls.Add(_currencyLbl);
            Controls.Add(_labelName);
            Controls.Add(_buttonCancel);
            Controls.Add(_buttonOK);
            Controls.Add(_textBoxName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NameForm";
            Text = "Price List Name";
            ResumeLayout(false);
            PerformLayout();
        }

        public string GetName()
        {
            return _textBoxName.Text;
        }

        public string GetProfileCode()
        {
            // The display text is mapped back to a raw profile name. The "no specific profile"
            // entry yields an empty code rather than a lookup.
            string profileName = Language.ProfileNameFromDisplay(_comboBoxProfile.Text);
            if(profileName == RS.NO_SPECIFIC_PROFILE)
            {
                return "";
            }
            return Xm8State.CoreTables.ProfileMethods.GetProfileCode(profileName);
        }

        public bool IsOverwrite()
        {
            return _isOverwrite;
        }

        public int GetCurrency()
        {
            CurrencyDoc currManager = _currencyCmb.SelectedItem as CurrencyDoc;
            if (currManager != null)
            {
                return currManager.ID;
            }
            // Zero means nothing is selected; it is also the currency ID that FillCurrencyCombo
            // leaves out of the list.
            return 0; 
        }

        /// <summary>
        /// Returns true for a valid name with no existing price list. If the name exists, the user
        /// is asked only when askOverwrite is set and the existing list's profile is one they may
        /// edit, and the answer becomes both isOverwrite and the result. Every other case warns and
        /// returns false without touching isOverwrite.
        /// </summary>
        public static bool IsNameValid(string name, IXm8State xm8State,
            bool askOverwrite, ref bool isOverwrite)
        {
            if(!ValidData.IsValidPLName(name))
            {
                MessageBoxOld.WarningNoParent(RS.INVALID_PL_NAME);
                return false;
            }

            PriceListRecord item;
            // See if there is already a PL with the given name.
            if (xm8State.Xm8Tables.PriceList.Get(name, out item))
            {
                // Ask only if desired, otherwise simply discard.
                if (askOverwrite && 
                    xm8State.GetProfilesWithAvailable(AvailableEnum.EditPriceLists
                        ).Contains(item.ProfileCode))
                {
                    isOverwrite = MessageBoxOld.YesNoQuestionNoParent(
                        RS.PL_UI_EXT_ALREADY_EXISTS(name), MessageBoxDefaultButton.Button1) == DialogResult.Yes;
                    return isOverwrite;
                }
                else
                {
                    MessageBoxOld.WarningNoParent(RS.PL_UI_EXT_ALREADY_EXISTS(name));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles changes to the text box
        /// Enables or disables the OK button depending on whether or not there
        /// is anything in the text box
        /// </summary>
        private void _textBoxName_TextChanged(object sender, EventArgs e)
        {
            // Also wired to the currency combo's SelectedIndexChanged, so a change to either
            // control updates the button.
            _buttonOK.Enabled = _textBoxName.Text.Length > 0 && _currencyCmb.SelectedIndex >= 0;
        }

        private void _textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the key handled stops the character from being inserted. IsNameValid still
            // checks the whole name when OK is clicked.
            if (!ValidData.IsValidCharForPLName(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open and focus returns to the name box so it can be
            // corrected.
            if(IsNameValid(_textBoxName.Text, Xm8State, true, ref _isOverwrite))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                _textBoxName.Focus();
            }
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer already gives this button DialogResult.Cancel. The handler sets it
            // again and closes explicitly.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Fills the currency combobox with the available currency
        /// </summary>
        private void FillCurrencyCombo()
        {
            _currencyCmb.BeginUpdate();
            _currencyCmb.Items.Clear();
            foreach (CurrencyDoc currManager in Xm8State.CurrencyInfo.Currencies)
            {
                // exclude the imaginary, 0 valued, default currency since we don't want to make PL's in it.
                if (currManager.ID != 0)
                    _currencyCmb.Items.Add(currManager);
            }
            _currencyCmb.EndUpdate();
        }

        /// <summary>
        /// Sets the current default currency in the combo box
        /// </summary>
        private void SetDefaultCurrency()
        {
            // Selects the item whose ID matches the default currency. A default of 0 is not
            // listed, which leaves nothing selected, so OK stays disabled.
            int defaultId = Xm8State.CurrencyInfo.GetDefaultCurrency();
            // Cleared first so that a default that is not in the list, such as ID 0, leaves no
            // selection.
            _currencyCmb.SelectedIndex = -1;
            for (int i = 0; i < _currencyCmb.Items.Count; i++)
            {
                if (((CurrencyDoc)_currencyCmb.Items[i]).ID == defaultId)
                {
                    _currencyCmb.SelectedIndex = i;
                    break;
                }
            }
        }

        private void FillProfileCombo()
        {
            _comboBoxProfile.BeginUpdate();
            _comboBoxProfile.Items.Clear();

            // Only profiles allowed to create price lists are offered.
            List<string> profiles = Xm8State.GetProfilesWithAvailable(AvailableEnum.CreatePriceLists);

            List<string> names = new List<string>();
            bool hasNoSpecificProfile = false;
            foreach (string profCode in profiles)
            {
                if (PriceListSelectionItem.IsNoProfile(profCode))
                {
                    hasNoSpecificProfile = true;
                }
                else
                {
                    string rawName = Xm8State.CoreTables.ProfileMethods.GetProfileName(profCode);
                    names.Add(Language.GetTranslatedProfileName(rawName));
                }

            }
            // Only translated names are sorted. The no-specific entry is added ahead of them, so
            // for codes {none, B, A} the list reads no-specific, A, B.
            names.Sort();

            if (hasNoSpecificProfile)
            {
                _comboBoxProfile.Items.Add(RS.NO_SPECIFIC_PROFILE);
            }

            foreach(string name in names)
            {
                _comboBoxProfile.Items.Add(name);
            }

            _comboBoxProfile.EndUpdate();
        }

        private void SetDefaultProfile()
        {
            // Index 0 is the no-specific entry when it is present, otherwise the first sorted
            // name. An empty list leaves nothing selected.
            if (_comboBoxProfile.Items.Count > 0)
            {
                _comboBoxProfile.SelectedIndex = 0;
            }
        }
        #endregion Methods 
    }
}
