/*
 * A modal dialog that scales the labor, material, equipment and market-conditions prices of a
 * price list by user-entered percentages and can set the taxable flag on all of its items.
 * Initialize must be called after construction, because it supplies the price list and builds the
 * progress callback that every pass shares. On OK, each UI percentage becomes a multiplier. Only
 * factors that differ from 100 run their pass, and each pass resets the progress bar's range
 * before handing the callback to the price list. If anything ran, the price list is stamped with
 * the modification time and user and the result is OK. Otherwise the result is Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.PLExtended
{
    public class FactorComponentForm : Xm8Form
    {
        public FactorComponentForm()
        {
            InitializeComponent();

            ReplaceLanguage();
        }

        #region Initialization
        /// <summary>
        /// Must run before the OK button is clicked, since the OK handler depends on _pl and
        /// _progInfo. The combos start at index 0, which is the "Increase" item.
        /// </summary>
        public void Initialize(PriceList pl, IXm8State xm8State)
        {
            // Set the xm8State
            Initialize(xm8State);

            _pl = pl;
            // The callback writes each reported count straight into the progress bar, so each pass
            // sets Maximum before it starts.
            _progInfo = new ItemTreeDoc.FilterProgressInfo(ProgressFunc);

            InitTaxableCombo();

            _labelAction.Text = "";
            _cbFactorTypeLabor.SelectedIndex = (int)Increase;
            _cbFactorTypeMaterial.SelectedIndex = (int)Increase;
            _cbFactorTypeEquipment.SelectedIndex = (int)Increase;
            _cbFactorTypeMktConditions.SelectedIndex = (int)Increase;
        }
        #endregion

        /// <summary>
        /// components can be null, so it is disposed only when present and only on an explicit
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fetched on first use and cached, so the market-conditions and taxable passes share one
        /// item list per dialog.
        /// </summary>
        private List<string> AllItems => _allItems ?? (_allItems = _pl.GetCompleteItemList());

        private void InitTaxableCombo()
        {
            _comboBoxTaxable.Items.Clear();
            _comboBoxTaxable.BeginUpdate();

            _comboBoxTaxable.Items.AddRange(new object[] { _NoChange, _Taxable, _TaxableExempt });
            _comboBoxTaxable.EndUpdate();
            _comboBoxTaxable.Text = _NoChange;
        }

        /// <summary>
        /// ProgressBar.Value throws if count falls outside 0..Maximum, so each pass's reported
        /// counts must stay within the range set for it.
        /// </summary>
        public void ProgressFunc(int count)
        {
            _progressBar.Value = count;
        }

        /// <summary>
        /// Converts the UI value into a percentage of the current price. Increase 10 gives 110 and
        /// decrease 10 gives 90. Decrease 150 gives max(0, -50) = 0, so a decrease never goes
        /// negative. A field value of 0 yields 100 in either direction, which means no change. Any
        /// index other than Increase counts as a decrease.
        /// </summary>
        private static double GetDataPercentFromUIPercent(ComboBox cb, NumberField nf)
        {
            double percentForCOM = nf.Value;
            if (cb.SelectedIndex == (int)Increase)
                percentForCOM += 100;
            else
                percentForCOM = Math.Max(0, 100 - percentForCOM);
            return percentForCOM;
        }

        #region Designer generated
        // DO NOT modify this function using the code editor!!!
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FactorComponentForm));
            _labelAction = new Label();
            _numberFieldLabor = new NumberField();
            _progressBar = new ProgressBar();
            _comboBoxTaxable = new ComboBox();
            _labelTaxable = new Label();
            _labelLabor = new Label();
            _buttonCancel = new Button();
            _buttonOK = new Button();
            _numberFieldMaterial = new NumberField();
            _labelMaterial = new Label();
            _numberFieldEquipment = new NumberField();
            _labelEquipment = new Label();
            _numberFieldMarketConditions = new NumberField();
            _labelMarketConditions = new Label();
            _cbFactorTypeLabor = new ComboBox();
            _cbFactorTypeMaterial = new ComboBox();
            _cbFactorTypeEquipment = new ComboBox();
            _cbFactorTypeMktConditions = new ComboBox();
            SuspendLayout();
            // 
            // _labelAction
            // 
            _labelAction.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _labelAction.FlatStyle = FlatStyle.System;
            _labelAction.Location = new Point(8, 147);
            _labelAction.Name = "_labelAction";
            _labelAction.Size = new Size(126, 16);
            _labelAction.TabIndex = 16;
            _labelAction.Text = "Gathering user input";
            _labelAction.TextAlign = ContentAlignment.BottomLeft;
            // 
            // _numberFieldLabor
            // 
            _numberFieldLabor.AllowNegative = false;
            _numberFieldLabor.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _numberFieldLabor.Location = new Point(318, 8);
            _numberFieldLabor.Name = "_numberFieldLabor";
            _numberFieldLabor.NumberDecimalPlaces = 1;
            _numberFieldLabor.NumberIntegerPlaces = 3;
            _numberFieldLabor.Size = new Size(48, 20);
            _numberFieldLabor.TabIndex = 2;
            _numberFieldLabor.Text = "0";
            _numberFieldLabor.TextAlign = HorizontalAlignment.Right;
            _numberFieldLabor.Value = 0.0;
            // 
            // _progressBar
            // 
            _progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _progressBar.Location = new Point(8, 167);
            _progressBar.Name = "_progressBar";
            _progressBar.Size = new Size(358, 13);
            _progressBar.TabIndex = 17;
            _progressBar.Visible = false;
            // 
            // _comboBoxTaxable
            // 
            _comboBoxTaxable.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _comboBoxTaxable.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboBoxTaxable.Location = new Point(236, 104);
            _comboBoxTaxable.Name = "_comboBoxTaxable";
            _comboBoxTaxable.Size = new Size(130, 21);
            _comboBoxTaxable.TabIndex = 13;
            // 
            // _labelTaxable
            // 
            _labelTaxable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _labelTaxable.FlatStyle = FlatStyle.System;
            _labelTaxable.Location = new Point(8, 106);
            _labelTaxable.Name = "_labelTaxable";
            _labelTaxable.Size = new Size(222, 16);
            _labelTaxable.TabIndex = 12;
            _labelTaxable.Text = "Global Change to &Taxable:";
            // 
            // _labelLabor
            // 
            _labelLabor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _labelLabor.FlatStyle = FlatStyle.System;
            _labelLabor.Location = new Point(8, 10);
            _labelLabor.Name = "_labelLabor";
            _labelLabor.Size = new Size(222, 13);
            _labelLabor.TabIndex = 0;
            _labelLabor.Text = "Factor &Labor Prices By:";
            // 
            // _buttonCancel
            // 
            _buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _buttonCancel.DialogResult = DialogResult.Cancel;
            _buttonCancel.FlatStyle = FlatStyle.System;
            _buttonCancel.Location = new Point(291, 136);
            _buttonCancel.Name = "_buttonCancel";
            _buttonCancel.Size = new Size(75, 23);
            _buttonCancel.TabIndex = 15;
            _buttonCancel.Text = "Cancel";
            _buttonCancel.Click += _buttonCancel_Click;
            // 
            // _buttonOK
            // 
            _buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _buttonOK.FlatStyle = FlatStyle.System;
            _buttonOK.Location = new Point(211, 136);
            _buttonOK.Name = "_buttonOK";
            _buttonOK.Size = new Size(75, 23);
            _buttonOK.TabIndex = 14;
            _buttonOK.Text = "OK";
            _buttonOK.Click += _buttonOK_Click;
            // 
            // _numberFieldMaterial
            // 
            _numberFieldMaterial.AllowNegative = false;
            _numberFieldMaterial.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _numberFieldMaterial.Location = new Point(318, 32);
            _numberFieldMaterial.Name = "_numberFieldMaterial";
            _numberFieldMaterial.NumberDecimalPlaces = 1;
            _numberFieldMaterial.NumberIntegerPlaces = 3;
            _numberFieldMaterial.Size = new Size(48, 20);
            _numberFieldMaterial.TabIndex = 5;
            _numberFieldMaterial.Text = "0";
            _numberFieldMaterial.TextAlign = HorizontalAlignment.Right;
            _numberFieldMaterial.Value = 0.0;
            // 
            // _labelMaterial
            // 
            _labelMaterial.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _labelMaterial.FlatStyle = FlatStyle.System;
            _labelMaterial.Location = new Point(8, 34);
            _labelMaterial.Name = "_labelMaterial";
            _labelMaterial.Size = new Size(222, 16);
            _labelMaterial.TabIndex = 3;
            _labelMaterial.Text = "Factor &Material Prices By:";
            // 
            // _numberFieldEquipment
            // 
            _numberFieldEquipment.AllowNegative = false;
            _numberFieldEquipment.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _numberFieldEquipment.Location = new Point(318, 56);
            _numberFieldEquipment.Name = "_numberFieldEquipment";
            _numberFieldEquipment.NumberDecimalPlaces = 1;
            _numberFieldEquipment.NumberIntegerPlaces = 3;
            _numberFieldEquipment.Size = new Size(48, 20);
            _numberFieldEquipment.TabIndex = 8;
            _numberFieldEquipment.Text = "0";
            _numberFieldEquipment.TextAlign = HorizontalAlignment.Right;
            _numberFieldEquipment.Value = 0.0;
            // 
            // _labelEquipment
            // 
            _labelEquipment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _labelEquipment.FlatStyle = FlatStyle.System;
            _labelEquipment.Location = new Point(8, 58);
            _labelEquipment.Name = "_labelEquipment";
            _labelEquipment.Size = new Size(222, 16);
            _labelEquipment.TabIndex = 6;
            _labelEquipment.Text = "Factor &Equipment Prices By:";
            // 
            // _numberFieldMarketConditions
            // 
            _numberFieldMarketConditions.AllowNegative = false;
            _numberFieldMarketConditions.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _numberFieldMarketConditions.Location = new Point(318, 80);
            _numberFieldMarketConditions.Name = "_numberFieldMarketConditions";
            _numberFieldMarketConditions.NumberDecimalPlaces = 1;
            _numberFieldMarketConditions.NumberIntegerPlaces = 3;
            _numberFieldMarketConditions.Size = new Size(48, 20);
            _numberFieldMarketConditions.TabIndex = 11;
            _numberFieldMarketConditions.Text = "0";
            _numberFieldMarketConditions.TextAlign = HorizontalAlignment.Right;
            _numberFieldMarketConditions.Value = 0.0;
            // 
            // _labelMarketConditions
            // 
            _labelMarketConditions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _labelMarketConditions.FlatStyle = FlatStyle.System;
            _labelMarketConditions.Location = new Point(8, 82);
            _labelMarketConditions.Name = "_labelMarketConditions";
            _labelMarketConditions.Size = new Size(222, 16);
            _labelMarketConditions.TabIndex = 9;
            _labelMarketConditions.Text = "Factor Market &Conditions By:";
            // 
            // _cbFactorTypeLabor
            // 
            _cbFactorTypeLabor.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _cbFactorTypeLabor.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbFactorTypeLabor.FlatStyle = FlatStyle.System;
            _cbFactorTypeLabor.FormattingEnabled = true;
            _cbFactorTypeLabor.Items.AddRange(new object[] { "Increase", "Decrease" });
            _cbFactorTypeLabor.Location = new Point(236, 7);
            _cbFactorTypeLabor.Name = "_cbFactorTypeLabor";
            _cbFactorTypeLabor.Size = new Size(76, 21);
            _cbFactorTypeLabor.TabIndex = 1;
            // 
            // _cbFactorTypeMaterial
            // 
            _cbFactorTypeMaterial.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _cbFactorTypeMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbFactorTypeMaterial.FlatStyle = FlatStyle.System;
            _cbFactorTypeMaterial.FormattingEnabled = true;
            _cbFactorTypeMaterial.Items.AddRange(new object[] { "Increase", "Decrease" });
            _cbFactorTypeMaterial.Location = new Point(236, 32);
            _cbFactorTypeMaterial.Name = "_cbFactorTypeMaterial";
            _cbFactorTypeMaterial.Size = new Size(76, 21);
            _cbFactorTypeMaterial.TabIndex = 4;
            // 
            // _cbFactorTypeEquipment
            // 
            _cbFactorTypeEquipment.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _cbFactorTypeEquipment.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbFactorTypeEquipment.FlatStyle = FlatStyle.System;
            _cbFactorTypeEquipment.FormattingEnabled = true;
            _cbFactorTypeEquipment.Items.AddRange(new object[] { "Increase", "Decrease" });
            _cbFactorTypeEquipment.Location = new Point(236, 56);
            _cbFactorTypeEquipment.Name = "_cbFactorTypeEquipment";
            _cbFactorTypeEquipment.Size = new Size(76, 21);
            _cbFactorTypeEquipment.TabIndex = 7;
            // 
            // _cbFactorTypeMktConditions
            // 
            _cbFactorTypeMktConditions.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _cbFactorTypeMktConditions.DisplayMember = "0";
            _cbFactorTypeMktConditions.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbFactorTypeMktConditions.FlatStyle = FlatStyle.System;
            _cbFactorTypeMktConditions.FormattingEnabled = true;
            _cbFactorTypeMktConditions.Items.AddRange(new object[] { "Increase", "Decrease" });
            _cbFactorTypeMktConditions.Location = new Point(236, 80);
            _cbFactorTypeMktConditions.Name = "_cbFactorTypeMktConditions";
            _cbFactorTypeMktConditions.Size = new Size(76, 21);
            _cbFactorTypeMktConditions.TabIndex = 10;
            // 
            // FactorComponentForm
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(374, 166);
            Controls.Add(_cbFactorTypeMktConditions);
            Controls.Add(_cbFactorTypeEquipment);
            Controls.Add(_cbFactorTypeMaterial);
            Controls.Add(_cbFactorTypeLabor);
            Controls.Add(_numberFieldMarketConditions);
            Controls.Add(_numberFieldEquipment);
            Controls.Add(_numberFieldMaterial);
            Controls.Add(_numberFieldLabor);
            Controls.Add(_labelMarketConditions);
            Controls.Add(_labelEquipment);
            Controls.Add(_labelMaterial);
            Controls.Add(_labelAction);
            Controls.Add(_progressBar);
            Controls.Add(_comboBoxTaxable);
            Controls.Add(_labelTaxable);
            Controls.Add(_labelLabor);
            Controls.Add(_buttonCancel);
            Controls.Add(_buttonOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FactorComponentForm";
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Factor Price List Components";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Db updates
        private List<string> _allItems;

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            // Display the progress bar
            _progressBar.Visible = true;

            // Adjust size of dialog
            ClientSize = new Size(ClientSize.Width, _progressBar.Bottom + 6);

            // The wait indicator is held for the whole set of passes and released before the
            // dialog closes.
            using (new WaitIndicator())
            {
                bool modified = false;

                double dataPercentage = GetDataPercentFromUIPercent(_cbFactorTypeLabor, _numberFieldLabor);
                // Skips a pass whose factor is 100, because it would leave the prices unchanged
                // and would otherwise mark the price list as modified.
                if (SysMath.CompareDoubles(dataPercentage, 100) != 0)
                {
                    DoLaborFactoring(dataPercentage);
                    modified = true;
                }

                dataPercentage = GetDataPercentFromUIPercent(_cbFactorTypeMaterial, _numberFieldMaterial);
                if (SysMath.CompareDoubles(dataPercentage, 100) != 0)
                {
                    DoMaterialFactoring(dataPercentage);
                    modified = true;
                }

                dataPercentage = GetDataPercentFromUIPercent(_cbFactorTypeEquipment, _numberFieldEquipment);
                if (SysMath.CompareDoubles(dataPercentage, 100) != 0)
                {
                    DoEquipmentFactoring(dataPercentage);
                    modified = true;
                }

                dataPercentage = GetDataPercentFromUIPercent(_cbFactorTypeMktConditions, _numberFieldMarketConditions);
                if (SysMath.CompareDoubles(dataPercentage, 100) != 0)
                {
                    DoMarketConditionsFactoring(dataPercentage);
                    modified = true;
                }

                // Compares the selected text with the localized strings. The "don't change" choice
                // matches neither branch, so the taxable flags are left alone.
                if (_comboBoxTaxable.Text == _Taxable)
                {
                    DoChangeTaxable(AllItems, true);
                    modified = true;
                }
                else if (_comboBoxTaxable.Text == _TaxableExempt)
                {
                    DoChangeTaxable(AllItems, false);
                    modified = true;
                }

                // Only when some pass ran does the price list get a new modification timestamp and
                // the current user code.
                if (modified)
                {
                    // Mark the price list as modified
                    _pl.PLDoc.PLInfo.Modified = new XWDateTime(true);
                    _pl.PLDoc.PLInfo.User = Xm8State.UserCode;
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    DialogResult = DialogResult.Cancel; // Cancel - no changes were made
                }
            }

            // The feature use is counted on every OK click, whether or not anything changed.
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.PLFactorComponent);
            Close();
        }

        private void DoLaborFactoring(double percentage)
        {
            // Turns the percentage into a multiplier, so 110 becomes 1.1 and 90 becomes 0.9.
            var percentForDB = percentage / 100;
            _progressBar.Value = 0;
            _progressBar.Maximum = _pl.PLDoc.Components.LaborComponents.Count;
            _labelAction.Text = RS.PL_UI_EXT_LABOR;
            _labelAction.Update();
            _pl.FactorLabComponents(_progInfo, percentForDB);
        }

        private void DoMaterialFactoring(double percentage)
        {
            var percentForDB = percentage / 100;
            _progressBar.Value = 0;
            _progressBar.Maximum = _pl.PLDoc.Components.MaterialComponents.Count;
            _labelAction.Text = RS.PL_UI_EXT_MATERIAL;
            _labelAction.Update();
            _pl.FactorMatComponents(_progInfo, percentForDB);
        }

        private void DoEquipmentFactoring(double percentage)
        {
            var percentForDB = percentage / 100;
            _progressBar.Value = 0;
            _progressBar.Maximum = _pl.PLDoc.Components.EquipmentComponents.Count;
            _labelAction.Text = RS.PL_UI_EXT_EQUIPMENT;
            _labelAction.Update();
            _pl.FactorEquComponents(_progInfo, percentForDB);
        }

        private void DoMarketConditionsFactoring(double percentage)
        {
            double percentForDB = percentage / 100;
            _progressBar.Value = 0;
            // The range is sized by the item count rather than by a component list, because this
            // factor covers every item.
            _progressBar.Maximum = AllItems.Count;
            _labelAction.Text = RS.PL_UI_EXT_MARKET_COND;
            _labelAction.Update();
            _pl.FactorMarketConditions(_progInfo,percentForDB);
        }

        private void DoChangeTaxable(List<string> items, bool taxable)
        {
            _progressBar.Value = 0;
            // The range is set to twice the item count, so the callback may report up to 2 × items
            // during this pass.
            _progressBar.Maximum = AllItems.Count * 2;
            _labelAction.Text = RS.PL_UI_EXT_TAXABLE;
            _labelAction.Update();
            _pl.ChangeTaxFlag(_progInfo, items, taxable);
        }

        /// <summary>
        /// Nothing is applied. The price list is left untouched.
        /// </summary>
        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        #region Members
        private PriceList _pl;
        private ItemTreeDoc.FilterProgressInfo _progInfo;

        #endregion
        #region Local Constants
        /// <summary>
        /// This is the index of the "Increase" entry in each factor combo.
        /// GetDataPercentFromUIPercent treats every other index as a decrease.
        /// </summary>
        private const int Increase = 0;
        /// <summary>
        /// These are the localized display texts for the taxable combo. The OK handler picks the
        /// taxable action by matching against these exact strings.
        /// </summary>
        private readonly string _NoChange = RS.PL_UI_EXT_DONT_CHANGE;
        private readonly string _Taxable = RS.PL_UI_EXT_TAXABLE;
        private readonly string _TaxableExempt = RS.PL_UI_EXT_EXEMPT;
        #endregion
        #region Designer generated members
        private Label _labelAction;
        private ProgressBar _progressBar;
        private ComboBox _comboBoxTaxable;
        private Button _buttonCancel;
        private Button _buttonOK;
        private NumberField _numberFieldLabor;
        private Label _labelLabor;
        private Label _labelTaxable;
        private NumberField _numberFieldMaterial;
        private Label _labelMaterial;
        private NumberField _numberFieldEquipment;
        private Label _labelEquipment;
        private Label _labelMarketConditions;
        private NumberField _numberFieldMarketConditions;
        private ComboBox _cbFactorTypeLabor;
        private ComboBox _cbFactorTypeMaterial;
        private ComboBox _cbFactorTypeEquipment;
        private ComboBox _cbFactorTypeMktConditions;
        private Container components;
        #endregion
    }
}
