/*
 * Edits the compare and merge options held in a PLCompareMergeInfo through check boxes,
 * radio-button pairs and a percentage spinner. Initialize stores the info object and copies its
 * flags into the controls. Save copies the controls back into the same object. CBCheckedChanged,
 * wired to the top-level check boxes, recomputes which option panels are enabled. Initialize must
 * run before Save, because both read and write through _mergeInfo.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Core.UI;
using Ixrerio.Busi.PL;


namespace Ixrerio.UI.PLCompareMerge
{
	public class PreferencesControl : System.Windows.Forms.UserControl, IMerge
	{
		/// <summary>
		/// Set only by Initialize and null until then, so calling Save first would throw a
		/// NullReferenceException.
		/// </summary>
		PLCompareMergeInfo _mergeInfo;

		private System.Windows.Forms.GroupBox _groupBox1;
		private System.Windows.Forms.CheckBox _updateBrdCB;
		private System.Windows.Forms.CheckBox _updateCmpCB;
		private System.Windows.Forms.Panel _brdPanel;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton _updateBrdMaintainLaborRatesRB;
		private System.Windows.Forms.RadioButton _updateBrdUpdateLaborRatesRB;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton _updateBrdManualRB;
		private System.Windows.Forms.RadioButton _updateBrdAutoRB;
		private Line line1;
		private System.Windows.Forms.Panel _cmpPanel;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton _updateCmpMaintainLaborRatesRB;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.RadioButton _updateCmpManualRB;
		private System.Windows.Forms.RadioButton _updateCmpAutoRB;
		private Line line2;
		private System.Windows.Forms.Panel _sptPanel;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.RadioButton _updateSptMaintainLaborRatesRB;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.RadioButton _updateSptManualRB;
		private System.Windows.Forms.RadioButton _updateSptAutoRB;
		private Line line3;
		private System.Windows.Forms.CheckBox _updateSptCB;
		private System.Windows.Forms.CheckBox _updateItmCB;
		private System.Windows.Forms.Panel _itmPanel;
		private System.Windows.Forms.CheckBox _updateItemAllCB;
		private System.Windows.Forms.Panel _itmAllPanel;
		private System.Windows.Forms.CheckBox _itmCalcCB;
		private System.Windows.Forms.CheckBox _itmAssembliesCB;
		private System.Windows.Forms.CheckBox _itmActCB;
		private System.Windows.Forms.CheckBox _itmAttrCB;
		private System.Windows.Forms.CheckBox _itmUnitPriceCB;
		private System.Windows.Forms.CheckBox _itmDescCB;
		private System.Windows.Forms.CheckBox _itmDefnCB;
		private System.Windows.Forms.CheckBox _itmUnitCB;
		private System.Windows.Forms.Label label1;
		private AsymSpinner2 _itemDiffPercent;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox _updateSTaxCB;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton _updateSptUpdateUnitPricesRB;
		private System.Windows.Forms.RadioButton _updateCmpUpdateUnitPricesRB;
		private System.Windows.Forms.RadioButton _updateItemsManualRB;
		private System.Windows.Forms.CheckBox _showTargetNotInSource;
		private System.Windows.Forms.CheckBox _mergeAllCustGraphics;
		private System.Windows.Forms.CheckBox _updateMinCB;
		private System.Windows.Forms.Panel _minPanel;
		private System.Windows.Forms.RadioButton _updateMinManualRB;
		private System.Windows.Forms.RadioButton _updateMinAutoRB;
		private System.Windows.Forms.RadioButton _updateItemsAutoRB;



		public PreferencesControl()
		{
			InitializeComponent();
			// Runs after InitializeComponent so that every child control already exists when it is
			// passed the finished control tree.
			LanguageReplacer.Replace( this );

		}

		/// <summary>
		/// Holds on to the given info object, which Save writes back into, and then loads the
		/// controls from it.
		/// </summary>
		public void Initialize( PLCompareMergeInfo mergeInfo )
		{
			_mergeInfo = mergeInfo;
			SetFieldsFromInfo();

		}


		protected override void Dispose( bool disposing )
		{
			// components stays null unless the designer creates it, so the check keeps Dispose
			// from dereferencing null.
			if ( disposing && components != null )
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
			this._groupBox1 = new System.Windows.Forms.GroupBox();
			this._mergeAllCustGraphics = new System.Windows.Forms.CheckBox();
			this._showTargetNotInSource = new System.Windows.Forms.CheckBox();
			this._updateSTaxCB = new System.Windows.Forms.CheckBox();
			this._itmPanel = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this._itemDiffPercent = new Core.UI.AsymSpinner2();
			this.label1 = new System.Windows.Forms.Label();
			this._itmAllPanel = new System.Windows.Forms.Panel();
			this._itmDefnCB = new System.Windows.Forms.CheckBox();
			this._itmUnitCB = new System.Windows.Forms.CheckBox();
			this._itmAttrCB = new System.Windows.Forms.CheckBox();
			this._itmUnitPriceCB = new System.Windows.Forms.CheckBox();
			this._itmDescCB = new System.Windows.Forms.CheckBox();
			this._itmActCB = new System.Windows.Forms.CheckBox();
			this._itmAssembliesCB = new System.Windows.Forms.CheckBox();
			this._itmCalcCB = new System.Windows.Forms.CheckBox();
			this._updateItemAllCB = new System.Windows.Forms.CheckBox();
			this._updateItemsAutoRB = new System.Windows.Forms.RadioButton();
			this._updateItemsManualRB = new System.Windows.Forms.RadioButton();
			this._updateMinCB = new System.Windows.Forms.CheckBox();
			this._updateItmCB = new System.Windows.Forms.CheckBox();
			this._minPanel = new System.Windows.Forms.Panel();
			this._updateMinManualRB = new System.Windows.Forms.RadioButton();
			this._updateMinAutoRB = new System.Windows.Forms.RadioButton();
			this._sptPanel = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this._updateSptMaintainLaborRatesRB = new System.Windows.Forms.RadioButton();
			this._updateSptUpdateUnitPricesRB = new System.Windows.Forms.RadioButton();
			this.panel7 = new System.Windows.Forms.Panel();
			this._updateSptManualRB = new System.Windows.Forms.RadioButton();
			this._updateSptAutoRB = new System.Windows.Forms.RadioButton();
			this.line3 = new Core.UI.Line();
			this._updateSptCB = new System.Windows.Forms.CheckBox();
			this._cmpPanel = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this._updateCmpMaintainLaborRatesRB = new System.Windows.Forms.RadioButton();
			this._updateCmpUpdateUnitPricesRB = new System.Windows.Forms.RadioButton();
			this.panel4 = new System.Windows.Forms.Panel();
			this._updateCmpManualRB = new System.Windows.Forms.RadioButton();
			this._updateCmpAutoRB = new System.Windows.Forms.RadioButton();
			this.line2 = new Core.UI.Line();
			this._brdPanel = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this._updateBrdMaintainLaborRatesRB = new System.Windows.Forms.RadioButton();
			this._updateBrdUpdateLaborRatesRB = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this._updateBrdManualRB = new System.Windows.Forms.RadioButton();
			this._updateBrdAutoRB = new System.Windows.Forms.RadioButton();
			this.line1 = new Core.UI.Line();
			this._updateCmpCB = new System.Windows.Forms.CheckBox();
			this._updateBrdCB = new System.Windows.Forms.CheckBox();
			this._groupBox1.SuspendLayout();
			this._itmPanel.SuspendLayout();
			this._itmAllPanel.SuspendLayout();
			this._minPanel.SuspendLayout();
			this._sptPanel.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel7.SuspendLayout();
			this._cmpPanel.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this._brdPanel.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _groupBox1
			// 
			this._groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._groupBox1.Controls.Add(this._mergeAllCustGraphics);
			this._groupBox1.Controls.Add(this._showTargetNotInSource);
			this._groupBox1.Controls.Add(this._updateSTaxCB);
			this._groupBox1.Controls.Add(this._itmPanel);
			this._groupBox1.Controls.Add(this._updateMinCB);
			this._groupBox1.Controls.Add(this._updateItmCB);
			this._groupBox1.Controls.Add(this._minPanel);
			this._groupBox1.Controls.Add(this._sptPanel);
			this._groupBox1.Controls.Add(this._updateSptCB);
			this._groupBox1.Controls.Add(this._cmpPanel);
			this._groupBox1.Controls.Add(this._brdPanel);
			this._groupBox1.Controls.Add(this._updateCmpCB);
			this._groupBox1.Controls.Add(this._updateBrdCB);
			this._groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._groupBox1.Location = new System.Drawing.Point(8, 0);
			this._groupBox1.Name = "_groupBox1";
			this._groupBox1.Size = new System.Drawing.Size(688, 565);
			this._groupBox1.TabIndex = 0;
			this._groupBox1.TabStop = false;
			this._groupBox1.Text = "Preferences";
			// 
			// _mergeAllCustGraphics
			// 
			this._mergeAllCustGraphics.AutoSize = true;
			this._mergeAllCustGraphics.Location = new System.Drawing.Point(16, 540);
			this._mergeAllCustGraphics.Name = "_mergeAllCustGraphics";
			this._mergeAllCustGraphics.Size = new System.Drawing.Size(153, 17);
			this._mergeAllCustGraphics.TabIndex = 12;
			this._mergeAllCustGraphics.Text = "Merge All Custom Graphics";
			this._mergeAllCustGraphics.UseVisualStyleBackColor = true;
			// 
			// _showTargetNotInSource
			// 
			this._showTargetNotInSource.AutoSize = true;
			this._showTargetNotInSource.Location = new System.Drawing.Point(16, 519);
			this._showTargetNotInSource.Name = "_showTargetNotInSource";
			this._showTargetNotInSource.Size = new System.Drawing.Size(184, 17);
			this._showTargetNotInSource.TabIndex = 11;
			this._showTargetNotInSource.Text = "Show Target Items Not In Source";
			this._showTargetNotInSource.UseVisualStyleBackColor = true;
			this._showTargetNotInSource.CheckedChanged += new System.EventHandler(this.CBCheckedChanged);
			// 
			// _updateSTaxCB
			// 
			this._updateSTaxCB.AutoSize = true;
			this._updateSTaxCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateSTaxCB.Location = new System.Drawing.Point(16, 498);
			this._updateSTaxCB.Name = "_updateSTaxCB";
			this._updateSTaxCB.Size = new System.Drawing.Size(128, 18);
			this._updateSTaxCB.TabIndex = 10;
			this._updateSTaxCB.Text = "Update Sales Taxes";
			this._updateSTaxCB.CheckedChanged += new System.EventHandler(this.CBCheckedChanged);
			// 
			// _itmPanel
			// 
			this._itmPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._itmPanel.Controls.Add(this.label2);
			this._itmPanel.Controls.Add(this._itemDiffPercent);
			this._itmPanel.Controls.Add(this.label1);
			this._itmPanel.Controls.Add(this._itmAllPanel);
			this._itmPanel.Controls.Add(this._updateItemAllCB);
			this._itmPanel.Controls.Add(this._updateItemsAutoRB);
			this._itmPanel.Controls.Add(this._updateItemsManualRB);
			this._itmPanel.Location = new System.Drawing.Point(28, 261);
			this._itmPanel.Name = "_itmPanel";
			this._itmPanel.Size = new System.Drawing.Size(652, 168);
			this._itmPanel.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(268, 138);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(16, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "%";
			// 
			// _itemDiffPercent
			// 
			this._itemDiffPercent.Location = new System.Drawing.Point(216, 134);
			this._itemDiffPercent.Name = "_itemDiffPercent";
			this._itemDiffPercent.ShowZero = true;
			this._itemDiffPercent.Size = new System.Drawing.Size(48, 23);
			this._itemDiffPercent.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(0, 137);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(216, 31);
			this.label1.TabIndex = 2;
			this.label1.Text = "Display all items w/unit price differences >";
			// 
			// _itmAllPanel
			// 
			this._itmAllPanel.Controls.Add(this._itmDefnCB);
			this._itmAllPanel.Controls.Add(this._itmUnitCB);
			this._itmAllPanel.Controls.Add(this._itmAttrCB);
			this._itmAllPanel.Controls.Add(this._itmUnitPriceCB);
			this._itmAllPanel.Controls.Add(this._itmDescCB);
			this._itmAllPanel.Controls.Add(this._itmActCB);
			this._itmAllPanel.Controls.Add(this._itmAssembliesCB);
			this._itmAllPanel.Controls.Add(this._itmCalcCB);
			this._itmAllPanel.Location = new System.Drawing.Point(16, 62);
			this._itmAllPanel.Name = "_itmAllPanel";
			this._itmAllPanel.Size = new System.Drawing.Size(565, 68);
			this._itmAllPanel.TabIndex = 1;
			// 
			// _itmDefnCB
			// 
			this._itmDefnCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itmDefnCB.Location = new System.Drawing.Point(375, 24);
			this._itmDefnCB.Name = "_itmDefnCB";
			this._itmDefnCB.Size = new System.Drawing.Size(168, 24);
			this._itmDefnCB.TabIndex = 7;
			this._itmDefnCB.Text = "Item Definitions / Graphic";
			// 
			// _itmUnitCB
			// 
			this._itmUnitCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itmUnitCB.Location = new System.Drawing.Point(375, 0);
			this._itmUnitCB.Name = "_itmUnitCB";
			this._itmUnitCB.Size = new System.Drawing.Size(168, 24);
			this._itmUnitCB.TabIndex = 6;
			this._itmUnitCB.Text = "Unit";
			// 
			// _itmAttrCB
			// 
			this._itmAttrCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itmAttrCB.Location = new System.Drawing.Point(199, 48);
			this._itmAttrCB.Name = "_itmAttrCB";
			this._itmAttrCB.Size = new System.Drawing.Size(168, 24);
			this._itmAttrCB.TabIndex = 5;
			this._itmAttrCB.Text = "Price Attributes";
			// 
			// _itmUnitPriceCB
			// 
			this._itmUnitPriceCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itmUnitPriceCB.Location = new System.Drawing.Point(199, 24);
			this._itmUnitPriceCB.Name = "_itmUnitPriceCB";
			this._itmUnitPriceCB.Size = new System.Drawing.Size(168, 24);
			this._itmUnitPriceCB.TabIndex = 4;
			this._itmUnitPriceCB.Text = "Unit Price";
			// 
			// _itmDescCB
			// 
			this._itmDescCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itmDescCB.Location = new System.Drawing.Point(199, 0);
			this._itmDescCB.Name = "_itmDescCB";
			this._itmDescCB.Size = new System.Drawing.Size(168, 24);
			this._itmDescCB.TabIndex = 3;
			this._itmDescCB.Text = "Description";
			// 
			// _itmActCB
			// 
			this._itmActCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itmActCB.Location = new System.Drawing.Point(0, 48);
			this._itmActCB.Name = "_itmActCB";
			this._itmActCB.Size = new System.Drawing.Size(193, 24);
			this._itmActCB.TabIndex = 2;
			this._itmActCB.Text = "Default Item Activity";
			// 
			// _itmAssembliesCB
			// 
			this._itmAssembliesCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itmAssembliesCB.Location = new System.Drawing.Point(0, 24);
			this._itmAssembliesCB.Name = "_itmAssembliesCB";
			this._itmAssembliesCB.Size = new System.Drawing.Size(193, 24);
			this._itmAssembliesCB.TabIndex = 1;
			this._itmAssembliesCB.Text = "Item Assemblies";
			// 
			// _itmCalcCB
			// 
			this._itmCalcCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itmCalcCB.Location = new System.Drawing.Point(0, 0);
			this._itmCalcCB.Name = "_itmCalcCB";
			this._itmCalcCB.Size = new System.Drawing.Size(193, 24);
			this._itmCalcCB.TabIndex = 0;
			this._itmCalcCB.Text = "Calculation";
			// 
			// _updateItemAllCB
			// 
			this._updateItemAllCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateItemAllCB.Location = new System.Drawing.Point(0, 42);
			this._updateItemAllCB.Name = "_updateItemAllCB";
			this._updateItemAllCB.Size = new System.Drawing.Size(94, 24);
			this._updateItemAllCB.TabIndex = 0;
			this._updateItemAllCB.Text = "All";
			this._updateItemAllCB.CheckedChanged += new System.EventHandler(this.CBCheckedChanged);
			// 
			// _updateItemsAutoRB
			// 
			this._updateItemsAutoRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateItemsAutoRB.Location = new System.Drawing.Point(0, -2);
			this._updateItemsAutoRB.Name = "_updateItemsAutoRB";
			this._updateItemsAutoRB.Size = new System.Drawing.Size(176, 24);
			this._updateItemsAutoRB.TabIndex = 2;
			this._updateItemsAutoRB.Text = "Automatically (without review)";
			// 
			// _updateItemsManualRB
			// 
			this._updateItemsManualRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateItemsManualRB.Location = new System.Drawing.Point(0, 20);
			this._updateItemsManualRB.Name = "_updateItemsManualRB";
			this._updateItemsManualRB.Size = new System.Drawing.Size(176, 24);
			this._updateItemsManualRB.TabIndex = 3;
			this._updateItemsManualRB.Text = "With manual review";
			// 
			// _updateMinCB
			// 
			this._updateMinCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateMinCB.Location = new System.Drawing.Point(16, 428);
			this._updateMinCB.Name = "_updateMinCB";
			this._updateMinCB.Size = new System.Drawing.Size(484, 24);
			this._updateMinCB.TabIndex = 8;
			this._updateMinCB.Text = "Update Labor Minimum Groups";
			this._updateMinCB.CheckedChanged += new System.EventHandler(this.CBCheckedChanged);
			// 
			// _updateItmCB
			// 
			this._updateItmCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateItmCB.Location = new System.Drawing.Point(16, 240);
			this._updateItmCB.Name = "_updateItmCB";
			this._updateItmCB.Size = new System.Drawing.Size(484, 24);
			this._updateItmCB.TabIndex = 6;
			this._updateItmCB.Text = "Update Items (Compare - Display Item Differences In)";
			this._updateItmCB.CheckedChanged += new System.EventHandler(this.CBCheckedChanged);
			// 
			// _minPanel
			// 
			this._minPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._minPanel.Controls.Add(this._updateMinManualRB);
			this._minPanel.Controls.Add(this._updateMinAutoRB);
			this._minPanel.Location = new System.Drawing.Point(28, 449);
			this._minPanel.Name = "_minPanel";
			this._minPanel.Size = new System.Drawing.Size(402, 44);
			this._minPanel.TabIndex = 9;
			// 
			// _updateMinManualRB
			// 
			this._updateMinManualRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateMinManualRB.Location = new System.Drawing.Point(0, 20);
			this._updateMinManualRB.Name = "_updateMinManualRB";
			this._updateMinManualRB.Size = new System.Drawing.Size(176, 24);
			this._updateMinManualRB.TabIndex = 4;
			this._updateMinManualRB.Text = "With manual review";
			// 
			// _updateMinAutoRB
			// 
			this._updateMinAutoRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateMinAutoRB.Location = new System.Drawing.Point(0, -2);
			this._updateMinAutoRB.Name = "_updateMinAutoRB";
			this._updateMinAutoRB.Size = new System.Drawing.Size(176, 24);
			this._updateMinAutoRB.TabIndex = 3;
			this._updateMinAutoRB.Text = "Automatically (without review)";
			// 
			// _sptPanel
			// 
			this._sptPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._sptPanel.Controls.Add(this.panel6);
			this._sptPanel.Controls.Add(this.panel7);
			this._sptPanel.Controls.Add(this.line3);
			this._sptPanel.Location = new System.Drawing.Point(28, 186);
			this._sptPanel.Name = "_sptPanel";
			this._sptPanel.Size = new System.Drawing.Size(652, 48);
			this._sptPanel.TabIndex = 5;
			// 
			// panel6
			// 
			this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel6.Controls.Add(this._updateSptMaintainLaborRatesRB);
			this.panel6.Controls.Add(this._updateSptUpdateUnitPricesRB);
			this.panel6.Location = new System.Drawing.Point(216, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(436, 48);
			this.panel6.TabIndex = 13;
			// 
			// _updateSptMaintainLaborRatesRB
			// 
			this._updateSptMaintainLaborRatesRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._updateSptMaintainLaborRatesRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateSptMaintainLaborRatesRB.Location = new System.Drawing.Point(0, 20);
			this._updateSptMaintainLaborRatesRB.Name = "_updateSptMaintainLaborRatesRB";
			this._updateSptMaintainLaborRatesRB.Size = new System.Drawing.Size(428, 24);
			this._updateSptMaintainLaborRatesRB.TabIndex = 6;
			this._updateSptMaintainLaborRatesRB.Text = "Maintain unit prices.  Absorb changes into Market Conditions";
			// 
			// _updateSptUpdateUnitPricesRB
			// 
			this._updateSptUpdateUnitPricesRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._updateSptUpdateUnitPricesRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateSptUpdateUnitPricesRB.Location = new System.Drawing.Point(0, -2);
			this._updateSptUpdateUnitPricesRB.Name = "_updateSptUpdateUnitPricesRB";
			this._updateSptUpdateUnitPricesRB.Size = new System.Drawing.Size(428, 24);
			this._updateSptUpdateUnitPricesRB.TabIndex = 5;
			this._updateSptUpdateUnitPricesRB.Text = "Update Unit Prices";
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this._updateSptManualRB);
			this.panel7.Controls.Add(this._updateSptAutoRB);
			this.panel7.Location = new System.Drawing.Point(4, 0);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(180, 48);
			this.panel7.TabIndex = 12;
			// 
			// _updateSptManualRB
			// 
			this._updateSptManualRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateSptManualRB.Location = new System.Drawing.Point(0, 20);
			this._updateSptManualRB.Name = "_updateSptManualRB";
			this._updateSptManualRB.Size = new System.Drawing.Size(176, 24);
			this._updateSptManualRB.TabIndex = 4;
			this._updateSptManualRB.Text = "With manual review";
			// 
			// _updateSptAutoRB
			// 
			this._updateSptAutoRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateSptAutoRB.Location = new System.Drawing.Point(0, -2);
			this._updateSptAutoRB.Name = "_updateSptAutoRB";
			this._updateSptAutoRB.Size = new System.Drawing.Size(176, 24);
			this._updateSptAutoRB.TabIndex = 3;
			this._updateSptAutoRB.Text = "Automatically (without review)";
			// 
			// line3
			// 
			this.line3.LineColor = System.Drawing.SystemColors.ControlText;
			this.line3.Location = new System.Drawing.Point(204, 2);
			this.line3.Name = "line3";
			this.line3.Size = new System.Drawing.Size(2, 44);
			this.line3.TabIndex = 11;
			this.line3.TabStop = false;
			// 
			// _updateSptCB
			// 
			this._updateSptCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateSptCB.Location = new System.Drawing.Point(16, 165);
			this._updateSptCB.Name = "_updateSptCB";
			this._updateSptCB.Size = new System.Drawing.Size(484, 24);
			this._updateSptCB.TabIndex = 4;
			this._updateSptCB.Text = "Update Supporting Events";
			this._updateSptCB.CheckedChanged += new System.EventHandler(this.CBCheckedChanged);
			// 
			// _cmpPanel
			// 
			this._cmpPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._cmpPanel.Controls.Add(this.panel3);
			this._cmpPanel.Controls.Add(this.panel4);
			this._cmpPanel.Controls.Add(this.line2);
			this._cmpPanel.Location = new System.Drawing.Point(28, 111);
			this._cmpPanel.Name = "_cmpPanel";
			this._cmpPanel.Size = new System.Drawing.Size(652, 48);
			this._cmpPanel.TabIndex = 3;
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.Controls.Add(this._updateCmpMaintainLaborRatesRB);
			this.panel3.Controls.Add(this._updateCmpUpdateUnitPricesRB);
			this.panel3.Location = new System.Drawing.Point(216, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(436, 48);
			this.panel3.TabIndex = 13;
			// 
			// _updateCmpMaintainLaborRatesRB
			// 
			this._updateCmpMaintainLaborRatesRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._updateCmpMaintainLaborRatesRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateCmpMaintainLaborRatesRB.Location = new System.Drawing.Point(0, 20);
			this._updateCmpMaintainLaborRatesRB.Name = "_updateCmpMaintainLaborRatesRB";
			this._updateCmpMaintainLaborRatesRB.Size = new System.Drawing.Size(432, 24);
			this._updateCmpMaintainLaborRatesRB.TabIndex = 6;
			this._updateCmpMaintainLaborRatesRB.Text = "Maintain unit prices.  Absorb changes into Market Conditions";
			// 
			// _updateCmpUpdateUnitPricesRB
			// 
			this._updateCmpUpdateUnitPricesRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._updateCmpUpdateUnitPricesRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateCmpUpdateUnitPricesRB.Location = new System.Drawing.Point(0, -2);
			this._updateCmpUpdateUnitPricesRB.Name = "_updateCmpUpdateUnitPricesRB";
			this._updateCmpUpdateUnitPricesRB.Size = new System.Drawing.Size(432, 24);
			this._updateCmpUpdateUnitPricesRB.TabIndex = 5;
			this._updateCmpUpdateUnitPricesRB.Text = "Update Unit Prices";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this._updateCmpManualRB);
			this.panel4.Controls.Add(this._updateCmpAutoRB);
			this.panel4.Location = new System.Drawing.Point(4, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(180, 48);
			this.panel4.TabIndex = 12;
			// 
			// _updateCmpManualRB
			// 
			this._updateCmpManualRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateCmpManualRB.Location = new System.Drawing.Point(0, 20);
			this._updateCmpManualRB.Name = "_updateCmpManualRB";
			this._updateCmpManualRB.Size = new System.Drawing.Size(176, 24);
			this._updateCmpManualRB.TabIndex = 4;
			this._updateCmpManualRB.Text = "With manual review";
			// 
			// _updateCmpAutoRB
			// 
			this._updateCmpAutoRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateCmpAutoRB.Location = new System.Drawing.Point(0, -2);
			this._updateCmpAutoRB.Name = "_updateCmpAutoRB";
			this._updateCmpAutoRB.Size = new System.Drawing.Size(176, 24);
			this._updateCmpAutoRB.TabIndex = 3;
			this._updateCmpAutoRB.Text = "Automatically (without review)";
			// 
			// line2
			// 
			this.line2.LineColor = System.Drawing.SystemColors.ControlText;
			this.line2.Location = new System.Drawing.Point(204, 2);
			this.line2.Name = "line2";
			this.line2.Size = new System.Drawing.Size(2, 44);
			this.line2.TabIndex = 11;
			this.line2.TabStop = false;
			// 
			// _brdPanel
			// 
			this._brdPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._brdPanel.Controls.Add(this.panel2);
			this._brdPanel.Controls.Add(this.panel1);
			this._brdPanel.Controls.Add(this.line1);
			this._brdPanel.Location = new System.Drawing.Point(28, 36);
			this._brdPanel.Name = "_brdPanel";
			this._brdPanel.Size = new System.Drawing.Size(652, 48);
			this._brdPanel.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this._updateBrdMaintainLaborRatesRB);
			this.panel2.Controls.Add(this._updateBrdUpdateLaborRatesRB);
			this.panel2.Location = new System.Drawing.Point(216, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(436, 48);
			this.panel2.TabIndex = 9;
			// 
			// _updateBrdMaintainLaborRatesRB
			// 
			this._updateBrdMaintainLaborRatesRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._updateBrdMaintainLaborRatesRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateBrdMaintainLaborRatesRB.Location = new System.Drawing.Point(0, 20);
			this._updateBrdMaintainLaborRatesRB.Name = "_updateBrdMaintainLaborRatesRB";
			this._updateBrdMaintainLaborRatesRB.Size = new System.Drawing.Size(428, 24);
			this._updateBrdMaintainLaborRatesRB.TabIndex = 6;
			this._updateBrdMaintainLaborRatesRB.Text = "Maintain labor rates.  Absorb changes into Overhead";
			// 
			// _updateBrdUpdateLaborRatesRB
			// 
			this._updateBrdUpdateLaborRatesRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._updateBrdUpdateLaborRatesRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateBrdUpdateLaborRatesRB.Location = new System.Drawing.Point(0, -2);
			this._updateBrdUpdateLaborRatesRB.Name = "_updateBrdUpdateLaborRatesRB";
			this._updateBrdUpdateLaborRatesRB.Size = new System.Drawing.Size(428, 24);
			this._updateBrdUpdateLaborRatesRB.TabIndex = 5;
			this._updateBrdUpdateLaborRatesRB.Text = "Update Labor Rates";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._updateBrdManualRB);
			this.panel1.Controls.Add(this._updateBrdAutoRB);
			this.panel1.Location = new System.Drawing.Point(4, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(180, 48);
			this.panel1.TabIndex = 8;
			// 
			// _updateBrdManualRB
			// 
			this._updateBrdManualRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateBrdManualRB.Location = new System.Drawing.Point(0, 20);
			this._updateBrdManualRB.Name = "_updateBrdManualRB";
			this._updateBrdManualRB.Size = new System.Drawing.Size(176, 24);
			this._updateBrdManualRB.TabIndex = 4;
			this._updateBrdManualRB.Text = "With manual review";
			// 
			// _updateBrdAutoRB
			// 
			this._updateBrdAutoRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateBrdAutoRB.Location = new System.Drawing.Point(0, -2);
			this._updateBrdAutoRB.Name = "_updateBrdAutoRB";
			this._updateBrdAutoRB.Size = new System.Drawing.Size(176, 24);
			this._updateBrdAutoRB.TabIndex = 3;
			this._updateBrdAutoRB.Text = "Automatically (without review)";
			// 
			// line1
			// 
			this.line1.LineColor = System.Drawing.SystemColors.ControlText;
			this.line1.Location = new System.Drawing.Point(204, 2);
			this.line1.Name = "line1";
			this.line1.Size = new System.Drawing.Size(2, 44);
			this.line1.TabIndex = 7;
			this.line1.TabStop = false;
			// 
			// _updateCmpCB
			// 
			this._updateCmpCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateCmpCB.Location = new System.Drawing.Point(16, 90);
			this._updateCmpCB.Name = "_updateCmpCB";
			this._updateCmpCB.Size = new System.Drawing.Size(484, 24);
			this._updateCmpCB.TabIndex = 2;
			this._updateCmpCB.Text = "Update Components";
			this._updateCmpCB.CheckedChanged += new System.EventHandler(this.CBCheckedChanged);
			// 
			// _updateBrdCB
			// 
			this._updateBrdCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._updateBrdCB.Location = new System.Drawing.Point(16, 15);
			this._updateBrdCB.Name = "_updateBrdCB";
			this._updateBrdCB.Size = new System.Drawing.Size(484, 24);
			this._updateBrdCB.TabIndex = 0;
			this._updateBrdCB.Text = "Update Burden";
			this._updateBrdCB.CheckedChanged += new System.EventHandler(this.CBCheckedChanged);
			// 
			// PreferencesControl
			// 
			this.AutoScroll = true;
			this.Controls.Add(this._groupBox1);
			this.Name = "PreferencesControl";
			this.Size = new System.Drawing.Size(704, 569);
			this._groupBox1.ResumeLayout(false);
			this._groupBox1.PerformLayout();
			this._itmPanel.ResumeLayout(false);
			this._itmAllPanel.ResumeLayout(false);
			this._minPanel.ResumeLayout(false);
			this._sptPanel.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this._cmpPanel.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this._brdPanel.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Each section panel is enabled only while its check box is ticked. _itmAllPanel sits
		/// inside _itmPanel, so its boxes are usable only when Update Items is ticked and All is
		/// not.
		/// </summary>
		private void SetFieldStates()
		{
			_brdPanel.Enabled = _updateBrdCB.Checked;
			_cmpPanel.Enabled = _updateCmpCB.Checked;
			_sptPanel.Enabled = _updateSptCB.Checked;
			_itmPanel.Enabled = _updateItmCB.Checked;
			// The reverse of the other lines: ticking All disables the individual item-field check
			// boxes.
			_itmAllPanel.Enabled = !_updateItemAllCB.Checked;
			_minPanel.Enabled = _updateMinCB.Checked;
		}



		/// <summary>
		/// Each auto/manual and update/maintain pair is set from one flag and its negation, so
		/// exactly one button of each pair ends up checked.
		/// </summary>
		private void SetFieldsFromInfo()
		{
			// Setting Checked raises CheckedChanged only when the value actually changes, so these
			// assignments may or may not run SetFieldStates along the way.
			_updateBrdCB.Checked			= _mergeInfo.CompareBurden;
			_updateBrdAutoRB.Checked		= _mergeInfo.AutoMergeBurden;
			_updateBrdManualRB.Checked		= !_mergeInfo.AutoMergeBurden;
			_updateBrdUpdateLaborRatesRB.Checked = _mergeInfo.MergeBurdenUpdateLaborRates;
			_updateBrdMaintainLaborRatesRB.Checked = !_mergeInfo.MergeBurdenUpdateLaborRates;

			_updateCmpCB.Checked			= _mergeInfo.CompareComponents;
			_updateCmpAutoRB.Checked		= _mergeInfo.AutoMergeComponents;
			_updateCmpManualRB.Checked		= !_mergeInfo.AutoMergeComponents;
			_updateCmpUpdateUnitPricesRB.Checked = _mergeInfo.MergeComponentUpdateUnitPrices;
			_updateCmpMaintainLaborRatesRB.Checked = !_mergeInfo.MergeComponentUpdateUnitPrices;

			_updateSptCB.Checked			= _mergeInfo.CompareSupportingEvents;
			_updateSptAutoRB.Checked		= _mergeInfo.AutoMergeSupportingEvents;
			_updateSptManualRB.Checked		= !_mergeInfo.AutoMergeSupportingEvents;
			_updateSptUpdateUnitPricesRB.Checked = _mergeInfo.MergeSupportingEventsUpdateUnitPrices;
			_updateSptMaintainLaborRatesRB.Checked = !_mergeInfo.MergeSupportingEventsUpdateUnitPrices;

			_updateItmCB.Checked			= _mergeInfo.CompareItems;
			_updateItemsAutoRB.Checked		= _mergeInfo.AutoMergeItems;
			_updateItemsManualRB.Checked	= !_mergeInfo.AutoMergeItems;
			_updateItemAllCB.Checked		= _mergeInfo.CompareItemAll;
			_itmCalcCB.Checked				= _mergeInfo.CompareItemCalc;
			_itmAssembliesCB.Checked		= _mergeInfo.CompareItemAssemblies;
			_itmActCB.Checked				= _mergeInfo.CompareItemDefaultActivity;
			_itmDescCB.Checked				= _mergeInfo.CompareItemDescription;
			_itmUnitPriceCB.Checked			= _mergeInfo.CompareItemUnitPrice;
			_itmAttrCB.Checked				= _mergeInfo.CompareItemPriceAttributes;
			_itmUnitCB.Checked				= _mergeInfo.CompareItemUnit;
			_itmDefnCB.Checked				= _mergeInfo.CompareItemDefinitions;
			// The spinner is set with ShowZero, so a stored value of 0 is shown rather than left
			// blank.
			_itemDiffPercent.Value			= _mergeInfo.ItemDiffPercent;

			_updateSTaxCB.Checked			= _mergeInfo.CompareSalesTaxes;
			_showTargetNotInSource.Checked	= _mergeInfo.ShowTargetItemsNotInSource;
			_mergeAllCustGraphics.Checked	= _mergeInfo.MergeAllCustomGraphics;
			_updateMinCB.Checked			= _mergeInfo.CompareLaborMinimums;
			_updateMinAutoRB.Checked		= _mergeInfo.AutoMergeLaborMinimums;
			_updateMinManualRB.Checked		= !_mergeInfo.AutoMergeLaborMinimums;

			// Needed even though the handlers already call SetFieldStates: if CompareBurden is
			// false and the box starts unchecked, no event fires and _brdPanel would stay enabled.
			SetFieldStates();
		}


		/// <summary>
		/// The sender is ignored and every panel state is recomputed. This stays correct whichever
		/// of the wired check boxes changed, including sales tax and show-target, which have no
		/// panel of their own.
		/// </summary>
		private void CBCheckedChanged(object sender, System.EventArgs e)
		{
			SetFieldStates();
		}


		/// <summary>
		/// Copies every control into _mergeInfo, including controls in disabled panels, so
		/// sub-options chosen earlier are kept while their section is unticked. This method never
		/// returns false.
		/// </summary>
		public bool Save()
		{
			_mergeInfo.CompareBurden		= _updateBrdCB.Checked;
			// Only the Auto button is read; a checked Manual button is stored as false here, which
			// is the state SetFieldsFromInfo turns back into Manual.
			_mergeInfo.AutoMergeBurden		= _updateBrdAutoRB.Checked;
			_mergeInfo.MergeBurdenUpdateLaborRates = _updateBrdUpdateLaborRatesRB.Checked;

			_mergeInfo.CompareComponents	= _updateCmpCB.Checked;
			_mergeInfo.AutoMergeComponents	= _updateCmpAutoRB.Checked;
			_mergeInfo.MergeComponentUpdateUnitPrices = _updateCmpUpdateUnitPricesRB.Checked;

			_mergeInfo.CompareSupportingEvents	= _updateSptCB.Checked;
			_mergeInfo.AutoMergeSupportingEvents	= _updateSptAutoRB.Checked;
			_mergeInfo.MergeSupportingEventsUpdateUnitPrices = _updateSptUpdateUnitPricesRB.Checked;
			
			_mergeInfo.CompareItems				= _updateItmCB.Checked;
			_mergeInfo.AutoMergeItems			= _updateItemsAutoRB.Checked;
			// Stored even when true. The individual item flags below are still written from their
			// disabled boxes, keeping the values the user last saw.
			_mergeInfo.CompareItemAll			= _updateItemAllCB.Checked;
			_mergeInfo.CompareItemCalc			= _itmCalcCB.Checked;
			_mergeInfo.CompareItemAssemblies	= _itmAssembliesCB.Checked;
			_mergeInfo.CompareItemDefaultActivity = _itmActCB.Checked;
			_mergeInfo.CompareItemDescription	= _itmDescCB.Checked;
			_mergeInfo.CompareItemUnitPrice		= _itmUnitPriceCB.Checked;
			_mergeInfo.CompareItemPriceAttributes = _itmAttrCB.Checked;
			_mergeInfo.CompareItemUnit			= _itmUnitCB.Checked;
			_mergeInfo.CompareItemDefinitions	= _itmDefnCB.Checked;
			_mergeInfo.CompareLaborMinimums		= _updateMinCB.Checked;
			_mergeInfo.AutoMergeLaborMinimums	= _updateMinAutoRB.Checked;
			_mergeInfo.ItemDiffPercent			= _itemDiffPercent.Value;
			_mergeInfo.CompareSalesTaxes		= _updateSTaxCB.Checked;
			_mergeInfo.ShowTargetItemsNotInSource = _showTargetNotInSource.Checked;
			_mergeInfo.MergeAllCustomGraphics	= _mergeAllCustGraphics.Checked;
			
			return( true );
		}
	}
}
