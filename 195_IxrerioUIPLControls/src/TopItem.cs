/*
 * Edits the price list's default activity, O&P, tax and usage settings through four drop-down
 * lists. Initialize fills each list through SetCombos, applies read-only state, then loads the
 * current selections with GetFreshData, which needs the lists already filled. While GetFreshData
 * sets the indexes, _updating makes the SelectedIndexChanged handlers return early. Otherwise each
 * handler calls PrepareUndo, maps the chosen index back to a value and writes it to the PL
 * context, either as use-default or as an explicit value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid;

using Core.Interface.ITables;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.PLControls
{
	public class TopItem : PLScreen
	{
		#region members
		private System.Windows.Forms.Label _defActLbl;
		private System.Windows.Forms.ComboBox _defAct;
		private Core.UI.NoFlickerGroupBox _priceAttrib;
		private System.Windows.Forms.Label _onpLbl;
		private System.Windows.Forms.Label _usageLbl;
		private System.Windows.Forms.Label _taxLbl;
		private System.Windows.Forms.ComboBox _onp;
		private System.Windows.Forms.ComboBox _usage;
		private System.Windows.Forms.ComboBox _tax;
		private System.Windows.Forms.Label _title;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region variables
		/// <summary>
		/// True only while GetFreshData sets the indexes, so those programmatic changes call no
		/// PrepareUndo and write nothing back to the PL context.
		/// </summary>
		private bool _updating;	// flag to prevent setting of dropdowns from tracking as a user change
		#endregion

		#region constructor
		public TopItem()
		{
			InitializeComponent();
			Core.UI.LanguageReplacer.Replace(this);
		}
		#endregion

		#region overrides and overloads
		public void Initialize (PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
		{
			base.Initialize (plDataMod, plPath, plDelegates, xm8State);

			// When this feature is available the O&P label takes a resource text and the usage
			// list and its label are hidden, though SetCombos and GetFreshData still fill and
			// select the usage list.
			if (xm8State.IsAvailable (AvailableEnum.PL_EWD2_STYLE))
			{
				_onpLbl.Text = RS.EWD2_M_M;
				_usage.Visible = false;
				_usageLbl.Visible = false;
			}

			// Must run before GetFreshData, because setting a nonnegative SelectedIndex on an
			// empty list throws ArgumentOutOfRangeException.
			SetCombos();

			SetReadOnly();
			GetFreshData();
		}

		public override void GetFreshData ()
		{
			int selIdx;

			PL_Context pl = _plDataMod.GetPL();

			_updating = true;

			// Each Lookup call turns a setting's IsDefault flag and value into the list index that
			// shows it.
			_plDataMod.LookupDefActIndex (pl.DefActIsDefault, pl.DefAct, out selIdx);
			_defAct.SelectedIndex = selIdx;

			_plDataMod.LookupOPIndex (pl.OPableIsDefault, pl.OPable, out selIdx);
			_onp.SelectedIndex = selIdx;

			_plDataMod.LookupTaxTypeIndex (pl.TaxableIsDefault, pl.Taxable, out selIdx);
			_tax.SelectedIndex = selIdx;

			_plDataMod.LookupCoverageIndex (pl.CoverageIsDefault, pl.Coverage, out selIdx);
			_usage.SelectedIndex = selIdx;

			_updating = false;

			CheckRestoreScreenState();
		}

		public override void SetReadOnly()
		{
			base.SetReadOnly ();

			_onp.Enabled = !_readOnly;
			_usage.Enabled = !_readOnly;
			_tax.Enabled = !_readOnly;
			_defAct.Enabled = !_readOnly;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopItem));
			this._defActLbl = new System.Windows.Forms.Label();
			this._defAct = new System.Windows.Forms.ComboBox();
			this._priceAttrib = new Core.UI.NoFlickerGroupBox();
			this._usage = new System.Windows.Forms.ComboBox();
			this._tax = new System.Windows.Forms.ComboBox();
			this._onp = new System.Windows.Forms.ComboBox();
			this._taxLbl = new System.Windows.Forms.Label();
			this._usageLbl = new System.Windows.Forms.Label();
			this._onpLbl = new System.Windows.Forms.Label();
			this._title = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
			this._priceAttrib.SuspendLayout();
			this.SuspendLayout();
			// 
			// _textEdit
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top)
                        | DevExpress.XtraEditors.Controls.BorderSide.Right) | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._textEdit.Properties.ContextMenu = null;
			this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Native;
			// 
			// _rateEdit
			// 
			this._rateEdit.Properties.AllowFocused = false;
			this._rateEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top)
                        | DevExpress.XtraEditors.Controls.BorderSide.Right) | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._rateEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._rateEdit.Properties.ContextMenu = null;
			this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
			this._rateEdit.Properties.FormatString = "0.000";
			this._rateEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._rateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._rateEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Native;
			// 
			// _dollarEdit
			// 
			this._dollarEdit.Properties.AllowFocused = false;
			this._dollarEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top)
                        | DevExpress.XtraEditors.Controls.BorderSide.Right) | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._dollarEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._dollarEdit.Properties.ContextMenu = null;
			this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
			this._dollarEdit.Properties.FormatString = "0.00";
			this._dollarEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._dollarEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._dollarEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Native;
			// 
			// _textROEdit
			//
			this._textROEdit.Properties.AllowFocused = false;
			this._textROEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top)
                        | DevExpress.XtraEditors.Controls.BorderSide.Right) | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textROEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._textROEdit.Properties.ContextMenu = null;
			this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textROEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._textROEdit.Properties.ReadOnly = true;
			this._textROEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._textROEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Native;

			//
			// _checkEdit
			//
			this._checkEdit.Properties.AllowFocused = false;
			this._checkEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top)
							| DevExpress.XtraEditors.Controls.BorderSide.Right) | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.MiddleLeft;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			this._checkEdit.Properties.ContextMenuStrip = null;
			this._checkEdit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this._checkEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Native;

			//
			// _timer
			//
			this._timer.Enabled = false;

			// 
			// _defActLbl
			// 
			this._defActLbl.ContextMenu = this._emptyMenu;
			this._defActLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._defActLbl.Location = new System.Drawing.Point(8, 48);
			this._defActLbl.Name = "_defActLbl";
			this._defActLbl.Size = new System.Drawing.Size(110, 32);
			this._defActLbl.TabIndex = 1;
			this._defActLbl.Text = "Default Activity:";
			this._defActLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _defAct
			// 
			this._defAct.ContextMenu = this._emptyMenu;
			this._defAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._defAct.Location = new System.Drawing.Point(126, 48);
			this._defAct.Name = "_defAct";
			this._defAct.Size = new System.Drawing.Size(89, 21);
			this._defAct.TabIndex = 2;
			this._defAct.SelectedIndexChanged += new System.EventHandler(this._defAct_SelectedIndexChanged);
			// 
			// _priceAttrib
			// 
			this._priceAttrib.ContextMenu = this._emptyMenu;
			this._priceAttrib.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this._usage,
																					   this._tax,
																					   this._onp,
																					   this._taxLbl,
																					   this._usageLbl,
																					   this._onpLbl});
			this._priceAttrib.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._priceAttrib.Location = new System.Drawing.Point(8, 80);
			this._priceAttrib.Name = "_priceAttrib";
			this._priceAttrib.Size = new System.Drawing.Size(252, 100);
			this._priceAttrib.TabIndex = 3;
			this._priceAttrib.TabStop = false;
			this._priceAttrib.Text = "Price Attributes";
			// 
			// _usage
			// 
			this._usage.ContextMenu = this._emptyMenu;
			this._usage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._usage.Location = new System.Drawing.Point(66, 72);
			this._usage.Name = "_usage";
			this._usage.Size = new System.Drawing.Size(178, 21);
			this._usage.TabIndex = 9;
			this._usage.SelectedIndexChanged += new System.EventHandler(this._usage_SelectedIndexChanged);
			// 
			// _tax
			// 
			this._tax.ContextMenu = this._emptyMenu;
			this._tax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._tax.Location = new System.Drawing.Point(66, 46);
			this._tax.Name = "_tax";
			this._tax.Size = new System.Drawing.Size(178, 21);
			this._tax.TabIndex = 7;
			this._tax.SelectedIndexChanged += new System.EventHandler(this._tax_SelectedIndexChanged);
			// 
			// _onp
			// 
			this._onp.ContextMenu = this._emptyMenu;
			this._onp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._onp.Location = new System.Drawing.Point(66, 20);
			this._onp.Name = "_onp";
			this._onp.Size = new System.Drawing.Size(178, 21);
			this._onp.TabIndex = 5;
			this._onp.SelectedIndexChanged += new System.EventHandler(this._onp_SelectedIndexChanged);
			// 
			// _taxLbl
			// 
			this._taxLbl.ContextMenu = this._emptyMenu;
			this._taxLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._taxLbl.Location = new System.Drawing.Point(8, 50);
			this._taxLbl.Name = "_taxLbl";
			this._taxLbl.Size = new System.Drawing.Size(57, 17);
			this._taxLbl.TabIndex = 6;
			this._taxLbl.Text = "Tax:";
			this._taxLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _usageLbl
			// 
			this._usageLbl.ContextMenu = this._emptyMenu;
			this._usageLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._usageLbl.Location = new System.Drawing.Point(8, 76);
			this._usageLbl.Name = "_usageLbl";
			this._usageLbl.Size = new System.Drawing.Size(57, 17);
			this._usageLbl.TabIndex = 8;
			this._usageLbl.Text = "Usage:";
			this._usageLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _onpLbl
			// 
			this._onpLbl.ContextMenu = this._emptyMenu;
			this._onpLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._onpLbl.Location = new System.Drawing.Point(8, 24);
			this._onpLbl.Name = "_onpLbl";
			this._onpLbl.Size = new System.Drawing.Size(57, 17);
			this._onpLbl.TabIndex = 4;
			this._onpLbl.Text = "O&&P:";
			this._onpLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _title
			// 
			this._title.ContextMenu = this._emptyMenu;
			this._title.Dock = System.Windows.Forms.DockStyle.Top;
			this._title.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._title.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._title.Location = new System.Drawing.Point(5, 32);
			this._title.Name = "_title";
			this._title.Size = new System.Drawing.Size(590, 23);
			this._title.TabIndex = 0;
			this._title.Text = "Default values for all items:";
			this._title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TopItem
			// 
			this.ContextMenu = this._emptyMenu;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._title,
																		  this._priceAttrib,
																		  this._defAct,
																		  this._defActLbl});
			this.Name = "TopItem";
			this.Controls.SetChildIndex(this._defActLbl, 0);
			this.Controls.SetChildIndex(this._defAct, 0);
			this.Controls.SetChildIndex(this._priceAttrib, 0);
			this.Controls.SetChildIndex(this._title, 0);
			this.Controls.SetChildIndex(this._placeHolder, 0);
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			this._priceAttrib.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

		#region private functions
		/// <summary>
		/// Fills the four lists. For each one, the index that stands for use-default (lookup with
		/// true) has its text replaced by PLConst.Def followed by the text of the entry for the
		/// actual default value (lookup with false). If iDef were 0 and iNonDef were 2, entry 0
		/// would read PLConst.Def plus entry 2. A null choice array leaves that list empty.
		/// </summary>
		private void SetCombos()
		{
			string[] choices = null;
			int iDef = 0;
			int iNonDef = 0;

			PL_Context pl = _plDataMod.GetPL();

			_defAct.Items.Clear();
			choices = _plDataMod.GetDefActChoices(false);
			if (choices != null)
			{
				_plDataMod.LookupDefActIndex (true, pl.DefActDefault, out iDef);
				_plDataMod.LookupDefActIndex (false, pl.DefActDefault, out iNonDef);
				choices[iDef] = PLConst.Def + choices[iNonDef];
				_defAct.Items.AddRange(choices);
				choices = null;
			}

			_onp.Items.Clear();
			choices = _plDataMod.GetOPChoices();
			if (choices != null)
			{
				_plDataMod.LookupOPIndex (true, pl.OPableDefault, out iDef);
				_plDataMod.LookupOPIndex (false, pl.OPableDefault, out iNonDef);
				choices[iDef] = PLConst.Def + choices[iNonDef];
				_onp.Items.AddRange(choices);
				choices = null;
			}

			_tax.Items.Clear();
			choices = _plDataMod.GetTaxTypeChoices();
			if (choices != null)
			{
				_plDataMod.LookupTaxTypeIndex (true, pl.TaxableDefault, out iDef);
				_plDataMod.LookupTaxTypeIndex (false, pl.TaxableDefault, out iNonDef);
				choices[iDef] = PLConst.Def + choices[iNonDef];
				_tax.Items.AddRange(choices);
				choices = null;
			}

			_usage.Items.Clear();
			choices = _plDataMod.GetUsageChoices();
			if (choices != null)
			{
				_plDataMod.LookupCoverageIndex (true, pl.CoverageDefault, out iDef);
				_plDataMod.LookupCoverageIndex (false, pl.CoverageDefault, out iNonDef);
				choices[iDef] = PLConst.Def + choices[iNonDef];
				_usage.Items.AddRange(choices);
				choices = null;
			}
		}
		#endregion
		
		#region events and delegates
		private void _defAct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_updating == true)
				return;

			// Called before any change reaches the PL context.
			PrepareUndo();

			bool isDef;
			string opText;
			// When the default entry is chosen only SetDefActIsDefault(true) is called and no
			// explicit activity is written; otherwise the looked-up text is set through SetDefAct.
			_plDataMod.LookupDefActValues (_defAct.SelectedIndex, out isDef, out opText);

			if (isDef == true)
				_plDataMod.GetPL().SetDefActIsDefault (isDef);
			else
				_plDataMod.GetPL().SetDefAct (opText);
		}

		private void _onp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_updating == true)
				return;

			PrepareUndo();

			bool isDef;
			bool opable;
			// Same pattern as the default activity handler: the default entry sets
			// OPableIsDefault, and any other entry sets the explicit O&P flag.
			_plDataMod.LookupOPValues (_onp.SelectedIndex, out isDef, out opable);

			if (isDef == true)
				_plDataMod.GetPL().SetOPableIsDefault (isDef);
			else
				_plDataMod.GetPL().SetOPable (opable);
		}

		private void _tax_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_updating == true)
				return;

			PrepareUndo();

			bool isDef;
			bool taxType;
			// The default entry sets TaxableIsDefault; any other entry sets the explicit taxable
			// flag.
			_plDataMod.LookupTaxTypeValues (_tax.SelectedIndex, out isDef, out taxType);

			if (isDef == true)
				_plDataMod.GetPL().SetTaxableIsDefault (isDef);
			else
				_plDataMod.GetPL().SetTaxable (taxType);
		}

		private void _usage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_updating == true)
				return;

			PrepareUndo();

			bool isDef = false;
			CovBaseType covTypes = default(CovBaseType);
			// The default entry sets CoverageIsDefault; any other entry sets the CovBaseType value
			// found for the index.
			_plDataMod.LookupCoverageValue (_usage.SelectedIndex, out isDef, out covTypes);

			if (isDef == true)
				_plDataMod.GetPL().SetCoverageIsDefault (isDef);
			else
				_plDataMod.GetPL().SetCoverage (covTypes);
		}

		#endregion
	}
}
