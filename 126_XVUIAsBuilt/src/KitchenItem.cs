/*
 * A WinForms user control that edits one kitchen record of an as-built document: a kitchen size
 * picker, seven item-replacement groups, a new-cabinet-features group and a notes box. Initialize
 * must run first: it hands over the shared data and writer objects and routes every child's change
 * event into OnDataChanged. After that, LoadData and SaveData move the record picked by the
 * control's Tag string between the document and the children. ValidateData chains errors from the
 * size picker and each group, tagging each with a ChildControlEnum value so SetFocusTo can route
 * focus back. The _onLoad flag keeps programmatic fills from marking the writer as changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XV;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;
using Core.Sys;
using Core.Busi;
using Core.Data;


namespace XV.UI.AsBuilt
{
	public class KitchenItem : UserControl, IPage, IErrorFocusControl
	{
		/// <summary>
		/// Raised by the Remove link, and also by SaveData when clearPicklists is set and the
		/// control has no data, so the owner treats an empty kitchen the same as one the user
		/// removed.
		/// </summary>
		public event EventHandler RemoveLinkClicked;
		/// <summary>
		/// Extra pixels LayoutControls puts between blocks: after Other, after Cabinetry and after
		/// the new-features group.
		/// </summary>
		private const int SECTION_VERTICAL_SPACING = 4;

		XVDataAB _pXVData;
		XVWriterAB _pXVWrit;
		/// <summary>
		/// True only inside LoadData and ClearData, so change events fired by filling controls from
		/// code do not call SetChanged on the writer.
		/// </summary>
		bool _onLoad;
		bool _userSelectedKitchenQuality;
		/// <summary>
		/// Gates the kitchen-size error icon in both size handlers; set through ShowErrorIcons,
		/// which also pushes the value to every child group.
		/// </summary>
		bool _showErrorIcons;
		/// <summary>
		/// Desc/Tag pairs that SelectedQualityTag uses to map combo text to a tag; LoadData empties
		/// it together with the quality combo.
		/// </summary>
		List<ItemReplPair> _availableQualities = new List<ItemReplPair>();

		private System.Windows.Forms.Label _labelKitchenSize;
		private System.Windows.Forms.ComboBox _comboBoxKitchenSize;
		private System.Windows.Forms.Label _labelOverallQuality;
		private System.Windows.Forms.ComboBox _comboBoxOverallQuality;
		private System.Windows.Forms.Label _labelOriginalItem;
		private System.Windows.Forms.Label _labelReplacedWith;
		private System.Windows.Forms.Label _labelQuality;
		private ItemReplacementGroupControl _irGroupRefrigerator;
		private ItemReplacementGroupControl _irGroupRangeOven;
		private ItemReplacementGroupControl _irGroupRangeHood;
		private ItemReplacementGroupControl _irGroupDishwasher;
		private ItemReplacementGroupControl _irGroupOther;
		private ItemReplacementGroupControl _irGroupCountertops;
		private ItemReplacementGroupControl _irGroupCabinetry;
		private System.Windows.Forms.Panel _panelNotes;
		private System.Windows.Forms.TextBox _textBoxNotes;
		private System.Windows.Forms.Label _labelNotes;
		private System.Windows.Forms.LinkLabel _linkLabelRemove;
		private NewFeatureGroupControl _nfgNewCabinetFeatures;
		private System.Windows.Forms.ErrorProvider _errorProviderQuality;
		private System.Windows.Forms.ErrorProvider _errorProviderKitchenSize;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The integer values 0 to 9 are what ValidateData stores as control IDs in PageErrorInfo
		/// and what SetFocusTo casts back, so reordering members changes which child receives
		/// focus.
		/// </summary>
		private enum ChildControlEnum
		{
			KitchenSize,
			Quality,
			Refrigerator,
			RangeOven,
			RangeHood,
			Dishwasher,
			Other,
			Countertops,
			Cabinetry,
			CabinetFeatures
		}

		public KitchenItem()
		{
			// These three styles together give flicker-free double-buffered painting; they are set
			// before InitializeComponent builds the children.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();
			Core.UI.LanguageReplacer.Replace(this);
		}

		#region initialization
		/// <summary>
		/// LoadData, SaveData and OnDataChanged all dereference the two stored objects, so this
		/// must run before any of them; each call adds another OnDataChanged subscription, so call
		/// it once per instance.
		/// </summary>
		public void Initialize(XVDataAB xvData, XVWriterAB xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_errorProviderKitchenSize.SetIconAlignment(
				_comboBoxKitchenSize,
				ErrorIconAlignment.MiddleLeft);
			_errorProviderQuality.SetIconAlignment(
				_comboBoxOverallQuality,
				ErrorIconAlignment.MiddleLeft);

			// The size combo now has two handlers; the designer's runs first and OnDataChanged
			// runs after it, so OnDataChanged's icon decision is the one that stands.
			_comboBoxKitchenSize.SelectedIndexChanged += OnDataChanged;
			_comboBoxOverallQuality.SelectedIndexChanged += OnDataChanged;
			_textBoxNotes.TextChanged += OnDataChanged;
			_irGroupRefrigerator.DataChanged += OnDataChanged;
			_irGroupRangeOven.DataChanged += OnDataChanged;
			_irGroupRangeHood.DataChanged += OnDataChanged;
			_irGroupDishwasher.DataChanged += OnDataChanged;
			_irGroupOther.DataChanged += OnDataChanged;
			_irGroupCountertops.DataChanged += OnDataChanged;
			_irGroupCabinetry.DataChanged += OnDataChanged;
			_nfgNewCabinetFeatures.DataChanged += OnDataChanged;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Positions here are only starting values; LayoutControls restacks every section below the
		/// refrigerator group whenever a group changes size.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KitchenItem));
			this._labelKitchenSize = new System.Windows.Forms.Label();
			this._comboBoxKitchenSize = new System.Windows.Forms.ComboBox();
			this._labelOverallQuality = new System.Windows.Forms.Label();
			this._comboBoxOverallQuality = new System.Windows.Forms.ComboBox();
			this._labelOriginalItem = new System.Windows.Forms.Label();
			this._labelReplacedWith = new System.Windows.Forms.Label();
			this._labelQuality = new System.Windows.Forms.Label();
			this._panelNotes = new System.Windows.Forms.Panel();
			this._textBoxNotes = new System.Windows.Forms.TextBox();
			this._labelNotes = new System.Windows.Forms.Label();
			this._linkLabelRemove = new System.Windows.Forms.LinkLabel();
			this._errorProviderQuality = new System.Windows.Forms.ErrorProvider(this.components);
			this._errorProviderKitchenSize = new System.Windows.Forms.ErrorProvider(this.components);
			this._nfgNewCabinetFeatures = new NewFeatureGroupControl();
			this._irGroupCabinetry = new ItemReplacementGroupControl();
			this._irGroupCountertops = new ItemReplacementGroupControl();
			this._irGroupOther = new ItemReplacementGroupControl();
			this._irGroupDishwasher = new ItemReplacementGroupControl();
			this._irGroupRangeHood = new ItemReplacementGroupControl();
			this._irGroupRangeOven = new ItemReplacementGroupControl();
			this._irGroupRefrigerator = new ItemReplacementGroupControl();
			this._panelNotes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProviderQuality)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._errorProviderKitchenSize)).BeginInit();
			this.SuspendLayout();
			// 
			// _labelKitchenSize
			// 
			this._labelKitchenSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelKitchenSize.Location = new System.Drawing.Point(4, 4);
			this._labelKitchenSize.Name = "_labelKitchenSize";
			this._labelKitchenSize.Size = new System.Drawing.Size(117, 21);
			this._labelKitchenSize.TabIndex = 0;
			this._labelKitchenSize.Text = "Kitchen Size:";
			this._labelKitchenSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _comboBoxKitchenSize
			// 
			this._comboBoxKitchenSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxKitchenSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._comboBoxKitchenSize.Location = new System.Drawing.Point(126, 4);
			this._comboBoxKitchenSize.Name = "_comboBoxKitchenSize";
			this._comboBoxKitchenSize.Size = new System.Drawing.Size(144, 21);
			this._comboBoxKitchenSize.TabIndex = 1;
			this._comboBoxKitchenSize.SelectedIndexChanged += new System.EventHandler(this._comboBoxKitchenSize_SelectedIndexChanged);
			// 
			// _labelOverallQuality
			// 
			this._labelOverallQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelOverallQuality.Location = new System.Drawing.Point(285, 4);
			this._labelOverallQuality.Name = "_labelOverallQuality";
			this._labelOverallQuality.Size = new System.Drawing.Size(230, 28);
			this._labelOverallQuality.TabIndex = 2;
			this._labelOverallQuality.Text = "The overall quality of the kitchen as built:";
			this._labelOverallQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._labelOverallQuality.Visible = false;
			// 
			// _comboBoxOverallQuality
			// 
			this._comboBoxOverallQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxOverallQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._comboBoxOverallQuality.Location = new System.Drawing.Point(520, 4);
			this._comboBoxOverallQuality.Name = "_comboBoxOverallQuality";
			this._comboBoxOverallQuality.Size = new System.Drawing.Size(120, 21);
			this._comboBoxOverallQuality.TabIndex = 3;
			this._comboBoxOverallQuality.Visible = false;
			// 
			// _labelOriginalItem
			// 
			this._labelOriginalItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelOriginalItem.Location = new System.Drawing.Point(156, 32);
			this._labelOriginalItem.Name = "_labelOriginalItem";
			this._labelOriginalItem.Size = new System.Drawing.Size(80, 16);
			this._labelOriginalItem.TabIndex = 4;
			this._labelOriginalItem.Text = "Original Item";
			this._labelOriginalItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelReplacedWith
			// 
			this._labelReplacedWith.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelReplacedWith.Location = new System.Drawing.Point(410, 32);
			this._labelReplacedWith.Name = "_labelReplacedWith";
			this._labelReplacedWith.Size = new System.Drawing.Size(145, 16);
			this._labelReplacedWith.TabIndex = 5;
			this._labelReplacedWith.Text = "Replaced With";
			this._labelReplacedWith.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelQuality
			// 
			this._labelQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelQuality.Location = new System.Drawing.Point(561, 32);
			this._labelQuality.Name = "_labelQuality";
			this._labelQuality.Size = new System.Drawing.Size(80, 16);
			this._labelQuality.TabIndex = 6;
			this._labelQuality.Text = "Quality";
			this._labelQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._labelQuality.Visible = false;
			// 
			// _panelNotes
			// 
			this._panelNotes.Controls.Add(this._textBoxNotes);
			this._panelNotes.Controls.Add(this._labelNotes);
			this._panelNotes.Location = new System.Drawing.Point(0, 304);
			this._panelNotes.Name = "_panelNotes";
			this._panelNotes.Size = new System.Drawing.Size(724, 84);
			this._panelNotes.TabIndex = 15;
			// 
			// _textBoxNotes
			// 
			this._textBoxNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._textBoxNotes.Location = new System.Drawing.Point(75, 4);
			this._textBoxNotes.MaxLength = 99999999;
			this._textBoxNotes.Multiline = true;
			this._textBoxNotes.Name = "_textBoxNotes";
			this._textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._textBoxNotes.Size = new System.Drawing.Size(634, 76);
			this._textBoxNotes.TabIndex = 2;
			// 
			// _labelNotes
			// 
			this._labelNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelNotes.Location = new System.Drawing.Point(4, 4);
			this._labelNotes.Name = "_labelNotes";
			this._labelNotes.Size = new System.Drawing.Size(65, 20);
			this._labelNotes.TabIndex = 1;
			this._labelNotes.Text = "Notes:";
			// 
			// _linkLabelRemove
			// 
			this._linkLabelRemove.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._linkLabelRemove.Location = new System.Drawing.Point(678, 4);
			this._linkLabelRemove.Name = "_linkLabelRemove";
			this._linkLabelRemove.Size = new System.Drawing.Size(66, 20);
			this._linkLabelRemove.TabIndex = 16;
			this._linkLabelRemove.TabStop = true;
			this._linkLabelRemove.Text = "Remove";
			this._linkLabelRemove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._linkLabelRemove.Visible = false;
			this._linkLabelRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabelRemove_LinkClicked);
			// 
			// _errorProviderQuality
			// 
			this._errorProviderQuality.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._errorProviderQuality.ContainerControl = this;
			// 
			// _errorProviderKitchenSize
			// 
			this._errorProviderKitchenSize.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._errorProviderKitchenSize.ContainerControl = this;
			// 
			// _nfgNewCabinetFeatures
			// 
			this._nfgNewCabinetFeatures.CheckBoxWidth = 200;
			this._nfgNewCabinetFeatures.LabelColumnWidth = 180;
			this._nfgNewCabinetFeatures.LabelText = "New Cabinet Features Added:";
			this._nfgNewCabinetFeatures.Location = new System.Drawing.Point(4, 269);
			this._nfgNewCabinetFeatures.Name = "_nfgNewCabinetFeatures";
			this._nfgNewCabinetFeatures.ShowErrorIcons = false;
			this._nfgNewCabinetFeatures.ShowLabelText = true;
			this._nfgNewCabinetFeatures.ShowQuality = false;
			this._nfgNewCabinetFeatures.ShowQuantity = false;
			this._nfgNewCabinetFeatures.Size = new System.Drawing.Size(735, 32);
			this._nfgNewCabinetFeatures.TabIndex = 14;
			this._nfgNewCabinetFeatures.SizeChanged += new System.EventHandler(this._nfgNewCabinetFeatures_SizeChanged);
			// 
			// _irGroupCabinetry
			// 
			this._irGroupCabinetry.CheckBoxText = "";
			this._irGroupCabinetry.DisplayText = "Cabinetry:";
			this._irGroupCabinetry.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irGroupCabinetry.LabelWidth = 150;
			this._irGroupCabinetry.Location = new System.Drawing.Point(4, 237);
			this._irGroupCabinetry.MaxQuantity = 100;
			this._irGroupCabinetry.Name = "_irGroupCabinetry";
			this._irGroupCabinetry.OriginalItemWidth = 250;
			this._irGroupCabinetry.PercentVisible = false;
			this._irGroupCabinetry.QualityVisible = false;
			this._irGroupCabinetry.QuantityVisible = false;
			this._irGroupCabinetry.ReplacementItemVisible = true;
			this._irGroupCabinetry.ReplacementItemWidth = 250;
			this._irGroupCabinetry.ShowErrorIcons = false;
			this._irGroupCabinetry.Size = new System.Drawing.Size(735, 29);
			this._irGroupCabinetry.TabIndex = 13;
			this._irGroupCabinetry.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irGroupCountertops
			// 
			this._irGroupCountertops.CheckBoxText = "";
			this._irGroupCountertops.DisplayText = "Countertops:";
			this._irGroupCountertops.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irGroupCountertops.LabelWidth = 150;
			this._irGroupCountertops.Location = new System.Drawing.Point(4, 205);
			this._irGroupCountertops.MaxQuantity = 100;
			this._irGroupCountertops.Name = "_irGroupCountertops";
			this._irGroupCountertops.OriginalItemWidth = 250;
			this._irGroupCountertops.PercentVisible = false;
			this._irGroupCountertops.QualityVisible = false;
			this._irGroupCountertops.QuantityVisible = false;
			this._irGroupCountertops.ReplacementItemVisible = true;
			this._irGroupCountertops.ReplacementItemWidth = 250;
			this._irGroupCountertops.ShowErrorIcons = false;
			this._irGroupCountertops.Size = new System.Drawing.Size(735, 29);
			this._irGroupCountertops.TabIndex = 12;
			this._irGroupCountertops.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irGroupOther
			// 
			this._irGroupOther.CheckBoxText = "";
			this._irGroupOther.DisplayText = "Other:";
			this._irGroupOther.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irGroupOther.LabelWidth = 150;
			this._irGroupOther.Location = new System.Drawing.Point(4, 173);
			this._irGroupOther.MaxQuantity = 100;
			this._irGroupOther.Name = "_irGroupOther";
			this._irGroupOther.OriginalItemWidth = 250;
			this._irGroupOther.PercentVisible = false;
			this._irGroupOther.QualityVisible = false;
			this._irGroupOther.QuantityVisible = false;
			this._irGroupOther.ReplacementItemVisible = true;
			this._irGroupOther.ReplacementItemWidth = 250;
			this._irGroupOther.ShowErrorIcons = false;
			this._irGroupOther.Size = new System.Drawing.Size(735, 29);
			this._irGroupOther.TabIndex = 11;
			this._irGroupOther.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irGroupDishwasher
			// 
			this._irGroupDishwasher.CheckBoxText = "";
			this._irGroupDishwasher.DisplayText = "Dishwashers:";
			this._irGroupDishwasher.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irGroupDishwasher.LabelWidth = 150;
			this._irGroupDishwasher.Location = new System.Drawing.Point(4, 142);
			this._irGroupDishwasher.MaxQuantity = 100;
			this._irGroupDishwasher.Name = "_irGroupDishwasher";
			this._irGroupDishwasher.OriginalItemWidth = 250;
			this._irGroupDishwasher.PercentVisible = false;
			this._irGroupDishwasher.QualityVisible = false;
			this._irGroupDishwasher.QuantityVisible = false;
			this._irGroupDishwasher.ReplacementItemVisible = true;
			this._irGroupDishwasher.ReplacementItemWidth = 250;
			this._irGroupDishwasher.ShowErrorIcons = false;
			this._irGroupDishwasher.Size = new System.Drawing.Size(735, 29);
			this._irGroupDishwasher.TabIndex = 10;
			this._irGroupDishwasher.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irGroupRangeHood
			// 
			this._irGroupRangeHood.CheckBoxText = "";
			this._irGroupRangeHood.DisplayText = "Range Hoods:";
			this._irGroupRangeHood.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irGroupRangeHood.LabelWidth = 150;
			this._irGroupRangeHood.Location = new System.Drawing.Point(4, 110);
			this._irGroupRangeHood.MaxQuantity = 100;
			this._irGroupRangeHood.Name = "_irGroupRangeHood";
			this._irGroupRangeHood.OriginalItemWidth = 250;
			this._irGroupRangeHood.PercentVisible = false;
			this._irGroupRangeHood.QualityVisible = false;
			this._irGroupRangeHood.QuantityVisible = false;
			this._irGroupRangeHood.ReplacementItemVisible = true;
			this._irGroupRangeHood.ReplacementItemWidth = 250;
			this._irGroupRangeHood.ShowErrorIcons = false;
			this._irGroupRangeHood.Size = new System.Drawing.Size(735, 29);
			this._irGroupRangeHood.TabIndex = 9;
			this._irGroupRangeHood.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irGroupRangeOven
			// 
			this._irGroupRangeOven.CheckBoxText = "";
			this._irGroupRangeOven.DisplayText = "Ranges / Ovens:";
			this._irGroupRangeOven.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irGroupRangeOven.LabelWidth = 150;
			this._irGroupRangeOven.Location = new System.Drawing.Point(4, 79);
			this._irGroupRangeOven.MaxQuantity = 100;
			this._irGroupRangeOven.Name = "_irGroupRangeOven";
			this._irGroupRangeOven.OriginalItemWidth = 250;
			this._irGroupRangeOven.PercentVisible = false;
			this._irGroupRangeOven.QualityVisible = false;
			this._irGroupRangeOven.QuantityVisible = false;
			this._irGroupRangeOven.ReplacementItemVisible = true;
			this._irGroupRangeOven.ReplacementItemWidth = 250;
			this._irGroupRangeOven.ShowErrorIcons = false;
			this._irGroupRangeOven.Size = new System.Drawing.Size(735, 29);
			this._irGroupRangeOven.TabIndex = 8;
			this._irGroupRangeOven.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irGroupRefrigerator
			// 
			this._irGroupRefrigerator.CheckBoxText = "";
			this._irGroupRefrigerator.DisplayText = "Refrigerators:";
			this._irGroupRefrigerator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irGroupRefrigerator.LabelWidth = 150;
			this._irGroupRefrigerator.Location = new System.Drawing.Point(4, 48);
			this._irGroupRefrigerator.MaxQuantity = 100;
			this._irGroupRefrigerator.Name = "_irGroupRefrigerator";
			this._irGroupRefrigerator.OriginalItemWidth = 250;
			this._irGroupRefrigerator.PercentVisible = false;
			this._irGroupRefrigerator.QualityVisible = false;
			this._irGroupRefrigerator.QuantityVisible = false;
			this._irGroupRefrigerator.ReplacementItemVisible = true;
			this._irGroupRefrigerator.ReplacementItemWidth = 250;
			this._irGroupRefrigerator.ShowErrorIcons = false;
			this._irGroupRefrigerator.Size = new System.Drawing.Size(735, 29);
			this._irGroupRefrigerator.TabIndex = 7;
			this._irGroupRefrigerator.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// KitchenItem
			// 
			this.Controls.Add(this._nfgNewCabinetFeatures);
			this.Controls.Add(this._linkLabelRemove);
			this.Controls.Add(this._irGroupCabinetry);
			this.Controls.Add(this._irGroupCountertops);
			this.Controls.Add(this._irGroupOther);
			this.Controls.Add(this._irGroupDishwasher);
			this.Controls.Add(this._irGroupRangeHood);
			this.Controls.Add(this._irGroupRangeOven);
			this.Controls.Add(this._irGroupRefrigerator);
			this.Controls.Add(this._labelQuality);
			this.Controls.Add(this._labelReplacedWith);
			this.Controls.Add(this._labelOriginalItem);
			this.Controls.Add(this._comboBoxOverallQuality);
			this.Controls.Add(this._labelOverallQuality);
			this.Controls.Add(this._comboBoxKitchenSize);
			this.Controls.Add(this._labelKitchenSize);
			this.Controls.Add(this._panelNotes);
			this.Name = "KitchenItem";
			this.Size = new System.Drawing.Size(748, 397);
			this._panelNotes.ResumeLayout(false);
			this._panelNotes.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProviderQuality)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._errorProviderKitchenSize)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region event handlers
		/// <summary>
		/// SaveData calls this directly with null arguments, which is harmless because neither
		/// argument is read; the event's sender is always this control.
		/// </summary>
		private void _linkLabelRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// bubble an event up to the owner of this control
			if (RemoveLinkClicked != null)
				RemoveLinkClicked(this, new EventArgs());
		}

		/// <summary>
		/// Any replacement group growing or shrinking (for example when rows are added) restacks
		/// everything beneath it and resizes this control.
		/// </summary>
		private void ItemReplacementControl_SizeChanged(object sender, EventArgs e)
		{
			LayoutControls();
		}

		private void _nfgNewCabinetFeatures_SizeChanged(object sender, EventArgs e)
		{
			LayoutControls();
		}

		/// <summary>
		/// Flags a missing size without checking HasDataItems; the OnDataChanged handler that
		/// follows clears the icon again when no items are selected.
		/// </summary>
		private void _comboBoxKitchenSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_showErrorIcons)
			{
				if (_comboBoxKitchenSize.SelectedIndex < 0)
				{
					string strMsg = XVRS.NO_ORIGINAL_KITCHEN_SIZE_SELECTEDDOT;
					this._errorProviderKitchenSize.SetError(_comboBoxKitchenSize, strMsg);
				}
				else
				{
					this._errorProviderKitchenSize.SetError(_comboBoxKitchenSize, null);
				}
			}
		}
		#endregion
		#region properties
		/// <summary>
		/// Hidden by the designer; the owner decides when a kitchen may be removed.
		/// </summary>
		public bool RemoveLinkVisible
		{
			get { return _linkLabelRemove.Visible; }
			set
			{
				_linkLabelRemove.Visible = value;
			}
		}

		/// <summary>
		/// Setter only and appends without clearing, so setting it twice duplicates entries; the
		/// selected index is what gets saved as KitchenSize, so every item must get the same list
		/// in the same order, and it must be set before LoadData, which selects by stored index.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		// used by the parent to first create all the kitchen items, then load the kitchen size
		// values into all
		public List<string> KitchenSizes
		{
			set
			{
				foreach (string strKitchenSize in value)
				{
					_comboBoxKitchenSize.Items.Add(strKitchenSize);
				}
			}
		}

		/// <summary>
		/// The getter returns the Tag of the first pair whose Desc equals the combo text, or null;
		/// the setter selects the first pair whose Tag matches, else clears the selection. With an
		/// empty list the getter is null and the setter always deselects.
		/// </summary>
		[Browsable(false)]
		public string SelectedQualityTag
		{
			get
			{
				foreach (ItemReplPair pr in _availableQualities)
				{
					if (pr.Desc == _comboBoxOverallQuality.Text)
						return pr.Tag;
				}
				return null;
			}
			set
			{
				foreach (ItemReplPair pr in _availableQualities)
				{
					if (pr.Tag == value)
					{
						_comboBoxOverallQuality.SelectedItem = pr.Desc;
						return;
					}
				}
				_comboBoxOverallQuality.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Notes and the quality combo are not part of this test, so a kitchen holding only notes
		/// counts as empty and SaveData neither writes it nor keeps it when clearPicklists is set.
		/// </summary>
		[Browsable(false)]
		public bool HasData
		{
			get
			{
				bool hasData = false;

				hasData = _irGroupRefrigerator.HasData ||
							_irGroupRangeOven.HasData ||
							_irGroupRangeHood.HasData ||
							_irGroupDishwasher.HasData ||
							_irGroupOther.HasData ||
							_irGroupCountertops.HasData ||
							_irGroupCabinetry.HasData ||
							_nfgNewCabinetFeatures.HasData ||
							_comboBoxKitchenSize.SelectedIndex > -1;

				return hasData;
			}
		}

		/// <summary>
		/// Unlike HasData this ignores the size picker; a size is required only once at least one
		/// item or feature is selected, which both ValidateData and OnDataChanged rely on.
		/// </summary>
		[Browsable(false)]
		public bool HasDataItems
		{
			get
			{
				bool hasData = false;

				hasData = _irGroupRefrigerator.UserSelections.Count > 0 ||
							_irGroupRangeOven.UserSelections.Count > 0 ||
							_irGroupRangeHood.UserSelections.Count > 0 ||
							_irGroupDishwasher.UserSelections.Count > 0 ||
							_irGroupOther.UserSelections.Count > 0 ||
							_irGroupCountertops.UserSelections.Count > 0 ||
							_irGroupCabinetry.UserSelections.Count > 0 ||
							_nfgNewCabinetFeatures.UserSelections.Count > 0;

				return hasData;
			}
		}

		/// <summary>
		/// gets and set whether or not this instance is showing yellow error icons
		/// must set to show/hide
		/// </summary>
		public bool ShowErrorIcons
		{
			get { return _showErrorIcons; }
			// Only the children update their icons immediately; this control's size icon is
			// refreshed on the next size or data change event.
			set
			{
				_showErrorIcons = value;
				_irGroupRefrigerator.ShowErrorIcons = value;
				_irGroupRangeOven.ShowErrorIcons = value;
				_irGroupRangeHood.ShowErrorIcons = value;
				_irGroupDishwasher.ShowErrorIcons = value;
				_irGroupOther.ShowErrorIcons = value;
				_irGroupCountertops.ShowErrorIcons = value;
				_irGroupCabinetry.ShowErrorIcons = value;
				_nfgNewCabinetFeatures.ShowErrorIcons = value;
			}
		}
		#endregion
		#region general function

		/// <summary>
		/// positions the various controls
		/// </summary>
		private void LayoutControls()
		{
			// Each section's Top follows the previous Bottom, starting from the refrigerator
			// group, which stays fixed. Example with designer sizes: refrigerator at 48 with
			// height 29 ends at 77, so Ranges/Ovens moves from 79 to 77. The control height then
			// ends at the notes panel so the parent sees the growth.
			_irGroupRangeOven.Top = _irGroupRefrigerator.Bottom;
			_irGroupRangeHood.Top = _irGroupRangeOven.Bottom;
			_irGroupDishwasher.Top = _irGroupRangeHood.Bottom;
			_irGroupOther.Top = _irGroupDishwasher.Bottom;
			_irGroupCountertops.Top = _irGroupOther.Bottom + SECTION_VERTICAL_SPACING;
			_irGroupCabinetry.Top = _irGroupCountertops.Bottom;
			_nfgNewCabinetFeatures.Top = _irGroupCabinetry.Bottom + SECTION_VERTICAL_SPACING;
			_panelNotes.Top = _nfgNewCabinetFeatures.Bottom + SECTION_VERTICAL_SPACING;
			this.Height = _panelNotes.Bottom;
		}

		/// <summary>
		/// Add section passed in to PageErrorInfo.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="section"></param>
		/// <returns></returns>
		private PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section)
		{
			// The first non-null section becomes the head of the chain and later ones are appended
			// with AddToList; a null section leaves info unchanged, so the null checks in
			// ValidateData are redundant but harmless.
			if (section != null)
			{
				if (info == null)
				{
					info = section;
				}
				else
				{
					info.AddToList(section);
				}
			}

			return info;
		}

		/// <summary>
		/// Applies the enable/disable setting to all child controls.
		/// </summary>
		/// <param name="enabled"></param>
		private void SetEnabled(bool enabled)
		{
			// Used by LoadData for read-only documents; the Remove link is not touched here.
			_comboBoxKitchenSize.Enabled = enabled;
			_comboBoxOverallQuality.Enabled = enabled;
			_irGroupCabinetry.SetEnabled(enabled);
			_irGroupCountertops.SetEnabled(enabled);
			_irGroupDishwasher.SetEnabled(enabled);
			_irGroupOther.SetEnabled(enabled);
			_irGroupRangeHood.SetEnabled(enabled);
			_irGroupRangeOven.SetEnabled(enabled);
			_irGroupRefrigerator.SetEnabled(enabled);
			_nfgNewCabinetFeatures.SetEnabled(enabled);
			_textBoxNotes.Enabled = enabled;
		}

		#region interface IPage implementation
		/// <summary>
		/// Returns null with no checks when nothing is selected in any group, even if the size is
		/// missing. Otherwise the size check comes first, then each group in top-to-bottom order,
		/// so the error chain follows screen order.
		/// </summary>
		public PageErrorInfo ValidateData(int pageID, Kitchens kitchensControl)
		{
			string strMessage;
			// Tag must hold a string kitchen key; a non-string Tag makes this cast throw.
			string kitchenID = (string)this.Tag;

			if (!HasDataItems)
				return null; // no other validation necessary

			PageErrorInfo info = null;
			PageErrorInfo section = null;
			if (_comboBoxKitchenSize.SelectedIndex < 0)
			{
				strMessage = XVRS.NO_ORIGINAL_KITCHEN_SIZE_SELECTEDDOT;
				// The size entry uses subcontrol 0 because the combo has no sub-parts; the icon is
				// set even when ShowErrorIcons is false.
				info = AddErrorInfo(info, new PageErrorInfo(pageID,
															kitchensControl, 
															kitchenID,
															(int)ChildControlEnum.KitchenSize,
															0,
															strMessage));
				this._errorProviderKitchenSize.SetError(_comboBoxKitchenSize, strMessage);
			}

			section = _irGroupRefrigerator.ValidateData(pageID,
														kitchensControl,
														kitchenID, 
														(int)ChildControlEnum.Refrigerator);
			if (section != null)
				info = AddErrorInfo(info, section);

			section = _irGroupRangeOven.ValidateData(pageID,
														kitchensControl,
														kitchenID, 
														(int)ChildControlEnum.RangeOven);
			if (section != null)
				info = AddErrorInfo(info, section);

			section = _irGroupRangeHood.ValidateData(pageID,
														kitchensControl,
														kitchenID, 
														(int)ChildControlEnum.RangeHood);
			if (section != null)
				info = AddErrorInfo(info, section);

			section = _irGroupDishwasher.ValidateData(pageID,
														kitchensControl,
														kitchenID, 
														(int)ChildControlEnum.Dishwasher);
			if (section != null)
				info = AddErrorInfo(info, section);

			section = _irGroupOther.ValidateData(pageID,
														kitchensControl,
														kitchenID, 
														(int)ChildControlEnum.Other);
			if (section != null)
				info = AddErrorInfo(info, section);

			section = _irGroupCountertops.ValidateData(pageID,
														kitchensControl,
														kitchenID, 
														(int)ChildControlEnum.Countertops);
			if (section != null)
				info = AddErrorInfo(info, section);

			section = _irGroupCabinetry.ValidateData(pageID,
														kitchensControl,
														kitchenID, 
														(int)ChildControlEnum.Cabinetry);
			if (section != null)
				info = AddErrorInfo(info, section);

			section = _nfgNewCabinetFeatures.ValidateData(pageID,
														kitchensControl,
														kitchenID, 
														(int)ChildControlEnum.CabinetFeatures);
			if (section != null)
				info = AddErrorInfo(info, section);

			return info;
		}
		public void SetFocusTo(string kitchenID, int controlID, int subcontrolID)
		{
			// kitchenID is passed through unused at this level; an unknown controlID matches no
			// case and nothing gets focus.
			switch ((ChildControlEnum)controlID)
			{
				case ChildControlEnum.KitchenSize:
					this._comboBoxKitchenSize.Focus();
					break;
				case ChildControlEnum.Quality:
					// The quality combo is hidden in the designer, so focusing it may have no
					// visible effect.
					_comboBoxOverallQuality.Focus();
					break;
				case ChildControlEnum.Refrigerator:
					_irGroupRefrigerator.SetFocusTo(kitchenID, controlID, subcontrolID);
					break;
				case ChildControlEnum.RangeOven:
					_irGroupRangeOven.SetFocusTo(kitchenID, controlID, subcontrolID);
					break;
				case ChildControlEnum.RangeHood:
					_irGroupRangeHood.SetFocusTo(kitchenID, controlID, subcontrolID);
					break;
				case ChildControlEnum.Dishwasher:
					_irGroupDishwasher.SetFocusTo(kitchenID, controlID, subcontrolID);
					break;
				case ChildControlEnum.Other:
					_irGroupOther.SetFocusTo(kitchenID, controlID, subcontrolID);
					break;
				case ChildControlEnum.Countertops:
					_irGroupCountertops.SetFocusTo(kitchenID, controlID, subcontrolID);
					break;
				case ChildControlEnum.Cabinetry:
					_irGroupCabinetry.SetFocusTo(kitchenID, controlID, subcontrolID);
					break;
				case ChildControlEnum.CabinetFeatures:
					_nfgNewCabinetFeatures.SetFocusTo(kitchenID, controlID, subcontrolID);
					break;
			}
		}




		public void LoadData()
		{
			_onLoad = true;
			string kitchenID = (string)this.Tag;
			// Walks the shared document to the kitchens collection each time rather than caching
			// it, so it always reads the current document object.
			XVDoc pDoc =  _pXVData.NewXVDoc;
			XVAsBuiltDoc pAsBuiltDoc = pDoc.AsBuiltDoc;
			KitchensDoc pKitchensDoc = pAsBuiltDoc.KitchensDoc;
			KitchenItemDoc pKitchenDoc = new KitchenItemDoc();
			// The instance created above is replaced by the out value; when Get returns false the
			// controls keep their earlier contents, but the enabled state below is still applied.
			if (pKitchensDoc.Get(kitchenID, out pKitchenDoc))
			{
				if (pKitchenDoc.KitchenSizeEdited)
					_comboBoxKitchenSize.SelectedIndex = pKitchenDoc.KitchenSize;
				string qualityTag = pKitchenDoc.Quality;
 				_availableQualities.Clear();
				_comboBoxOverallQuality.Items.Clear();

				// if user has already chosen overall kitchen quality, it
				// is preserved in pKitchenDoc->Quality.  If user has never
				// chosen quality, it is calculated and we don't set those results into the combobox.
				_userSelectedKitchenQuality = pKitchenDoc.QualityEdited;

				// Each loader first fills the group's picklists, then its saved entries, so saved
				// entries can refer to choices already present.
				LoadRefridgeratorData(pKitchenDoc);
				LoadRangeOvenData(pKitchenDoc);
				LoadRangeHoodData(pKitchenDoc);
				LoadDishwasherData(pKitchenDoc);
				LoadOtherData(pKitchenDoc);
				LoadCountertopsData(pKitchenDoc);
				LoadCabinetryData(pKitchenDoc);
				LoadNewCabinetFeaturesData(pKitchenDoc);
				_textBoxNotes.Text = pKitchenDoc.Notes;
			}

			// Read-only documents load normally but every input is disabled afterwards.
			if (_pXVWrit.IsReadOnly)
			{
				SetEnabled(false);
			}
			else
			{
				SetEnabled(true);
			}

			_onLoad = false;
		}

		/// <summary>
		/// Each loader differs from its siblings only in the numeric argument, the target group and
		/// the record's sub-document; the null check never fails from LoadData, which calls these
		/// only after Get succeeds.
		/// </summary>
		private void LoadRefridgeratorData(KitchenItemDoc pKitchenDoc)
		{
			// load encyclopedia selections
			WorksheetAB.LoadIRGroupSelections(4,
										this._irGroupRefrigerator,
										_pXVData,
										_pXVWrit);

			if (pKitchenDoc != null)
			{
				XVReplItemsDoc sectionDoc = pKitchenDoc.RefrigeratorItemsDoc; // is a db association
				WorksheetAB.LoadIRGroupFromReplItemsDoc(sectionDoc, this._irGroupRefrigerator, _pXVWrit);
			}
		}
		private void LoadRangeOvenData(KitchenItemDoc pKitchenDoc)
		{
			// load encyclopedia selections
			WorksheetAB.LoadIRGroupSelections(5,
										this._irGroupRangeOven,
										_pXVData,
										_pXVWrit);

			if (pKitchenDoc != null)
			{
				XVReplItemsDoc sectionDoc = pKitchenDoc.RangeOvenItemsDoc; // is a db association
				WorksheetAB.LoadIRGroupFromReplItemsDoc(sectionDoc, this._irGroupRangeOven, _pXVWrit);
			}
		}
		private void LoadRangeHoodData(KitchenItemDoc pKitchenDoc)
		{
			// load encyclopedia selections
			WorksheetAB.LoadIRGroupSelections(6,
										this._irGroupRangeHood,
										_pXVData,
										_pXVWrit);

			if (pKitchenDoc != null)
			{
				XVReplItemsDoc sectionDoc = pKitchenDoc.RangeHoodItemsDoc; // is a db association
				WorksheetAB.LoadIRGroupFromReplItemsDoc(sectionDoc, this._irGroupRangeHood, _pXVWrit);
			}
		}
		private void LoadDishwasherData(KitchenItemDoc pKitchenDoc)
		{
			// load encyclopedia selections
			WorksheetAB.LoadIRGroupSelections(7,
										this._irGroupDishwasher,
										_pXVData,
										_pXVWrit);

			if (pKitchenDoc != null)
			{
				XVReplItemsDoc sectionDoc = pKitchenDoc.DishwasherItemsDoc; // is a db association
				WorksheetAB.LoadIRGroupFromReplItemsDoc(sectionDoc, this._irGroupDishwasher, _pXVWrit);
			}
		}
		private void LoadOtherData(KitchenItemDoc pKitchenDoc)
		{
			// load encyclopedia selections
			WorksheetAB.LoadIRGroupSelections(8,
										this._irGroupOther,
										_pXVData,
										_pXVWrit);

			if (pKitchenDoc != null)
			{
				XVReplItemsDoc sectionDoc = pKitchenDoc.OtherItemsDoc; // is a db association
				WorksheetAB.LoadIRGroupFromReplItemsDoc(sectionDoc, this._irGroupOther, _pXVWrit);
			}
		}
		private void LoadCountertopsData(KitchenItemDoc pKitchenDoc)
		{
			// load encyclopedia selections
			WorksheetAB.LoadIRGroupSelections(9,
											this._irGroupCountertops,
											_pXVData,
											_pXVWrit);

			if (pKitchenDoc != null)
			{
				XVReplItemsDoc sectionDoc = pKitchenDoc.CountertopsItemsDoc; // is a db association
				WorksheetAB.LoadIRGroupFromReplItemsDoc(sectionDoc, this._irGroupCountertops, _pXVWrit);
			}
		}
		private void LoadCabinetryData(KitchenItemDoc pKitchenDoc)
		{
			// load encyclopedia selections
			WorksheetAB.LoadIRGroupSelections(10,
										this._irGroupCabinetry,
										_pXVData,
										_pXVWrit);

			if (pKitchenDoc != null)
			{
				XVReplItemsDoc sectionDoc = pKitchenDoc.CabinetryItemsDoc; // is a db association
				WorksheetAB.LoadIRGroupFromReplItemsDoc(sectionDoc, this._irGroupCabinetry, _pXVWrit);
			}
		}
		/// <summary>
		/// The features group uses the NF loaders, and the saved-features load takes no writer,
		/// unlike the replacement groups.
		/// </summary>
		private void LoadNewCabinetFeaturesData(KitchenItemDoc pKitchenDoc)
		{
			// load encyclopedia selections
			WorksheetAB.LoadNFGroupSelections(11,
										this._nfgNewCabinetFeatures,
										_pXVData,
										_pXVWrit);

			if (pKitchenDoc != null)
			{
				XVNewFeaturesDoc sectionDoc = pKitchenDoc.NewCabinetFeaturesDoc; // is a db association
				WorksheetAB.LoadNewFeaturesFromDoc(sectionDoc, this._nfgNewCabinetFeatures);
			}
		}

		public void SetFocus()
		{
			this.Focus();
		}

		public void ClearData()
		{
			// Suppresses change marking while resetting; the notes text, quality combo and size
			// list items are left as they are.
			_onLoad = true;
			_comboBoxKitchenSize.SelectedIndex = -1;
			_userSelectedKitchenQuality = false;
			_irGroupRefrigerator.Clear();
			_irGroupRangeOven.Clear();
			_irGroupRangeHood.Clear();
			_irGroupDishwasher.Clear();
			_irGroupOther.Clear();
			_irGroupCountertops.Clear();
			_irGroupCabinetry.Clear();
			_nfgNewCabinetFeatures.Clear();
			_onLoad = false;
		}

		public void SaveData(bool clearPicklists)
		{
			// Empty controls write nothing; with clearPicklists they also ask the owner to remove
			// this kitchen.
			if (!HasData)
			{
				if (clearPicklists)
				{
					// we can only have gotten here if we're not read-only
					_linkLabelRemove_LinkClicked(null, null);
				}
				return;
			}

			XVDoc pDoc =  _pXVData.NewXVDoc;
			XVAsBuiltDoc pAsBuiltDoc = pDoc.AsBuiltDoc;
			KitchensDoc pKitchensDoc = pAsBuiltDoc.KitchensDoc;

			// Get() throws an exception if the doc doesn't exist in the current form of _xvData
			// we are assuming however, that if this instance has data, then the doc already exists.
			KitchenItemDoc pKitchenDoc = new KitchenItemDoc();
			// Save is skipped silently when the record for this Tag is not found.
			if (pKitchensDoc.Get((string)this.Tag, out pKitchenDoc))
			{
				if (_comboBoxKitchenSize.SelectedIndex >= 0)
				{
					// we only save the value if a value has been selected.
					// very important.  otherwise, there is no way (other than to go to original
					// window and set there) to properly clear the data!
					pKitchenDoc.KitchenSizeEdited = true;
					pKitchenDoc.KitchenSize = _comboBoxKitchenSize.SelectedIndex;
				}
				// clearPicklists is forwarded to every replacement group; the features save below
				// does not take it.
				SaveRefridgeratorData(pKitchenDoc, clearPicklists);
				SaveRangeOvenData(pKitchenDoc, clearPicklists);
				SaveRangeHoodData(pKitchenDoc, clearPicklists);
				SaveDishwasherData(pKitchenDoc, clearPicklists);
				SaveOtherData(pKitchenDoc, clearPicklists);
				SaveCountertopsData(pKitchenDoc, clearPicklists);
				SaveCabinetryData(pKitchenDoc, clearPicklists);
				SaveNewCabinetFeaturesData(pKitchenDoc);
				pKitchenDoc.Notes = _textBoxNotes.Text;
			}
		}

		/// <summary>
		/// Writes the group's current entries into the record's refrigerator sub-document through
		/// WorksheetAB; the other Save helpers below differ only in group and sub-document.
		/// </summary>
		private void SaveRefridgeratorData(KitchenItemDoc pKitchenDoc, bool clearPicklists)
		{
			XVReplItemsDoc doc = pKitchenDoc.RefrigeratorItemsDoc; // is a db association
			WorksheetAB.SaveIRGroupToReplItemsDoc(doc, _irGroupRefrigerator, clearPicklists, _pXVWrit);
		}
		private void SaveRangeOvenData(KitchenItemDoc pKitchenDoc, bool clearPicklists)
		{
			XVReplItemsDoc doc = pKitchenDoc.RangeOvenItemsDoc; // is a db association
			WorksheetAB.SaveIRGroupToReplItemsDoc(doc, _irGroupRangeOven, clearPicklists, _pXVWrit);
		}
		private void SaveRangeHoodData(KitchenItemDoc pKitchenDoc, bool clearPicklists)
		{
			XVReplItemsDoc doc = pKitchenDoc.RangeHoodItemsDoc; // is a db association
			WorksheetAB.SaveIRGroupToReplItemsDoc(doc, _irGroupRangeHood, clearPicklists, _pXVWrit);
		}
		private void SaveDishwasherData(KitchenItemDoc pKitchenDoc, bool clearPicklists)
		{
			XVReplItemsDoc doc = pKitchenDoc.DishwasherItemsDoc; // is a db association
			WorksheetAB.SaveIRGroupToReplItemsDoc(doc, _irGroupDishwasher, clearPicklists, _pXVWrit);
		}
		private void SaveOtherData(KitchenItemDoc pKitchenDoc, bool clearPicklists)
		{
			XVReplItemsDoc doc = pKitchenDoc.OtherItemsDoc; // is a db association
			WorksheetAB.SaveIRGroupToReplItemsDoc(doc, _irGroupOther, clearPicklists, _pXVWrit);
		}
		private void SaveCountertopsData(KitchenItemDoc pKitchenDoc, bool clearPicklists)
		{
			XVReplItemsDoc doc = pKitchenDoc.CountertopsItemsDoc; // is a db association
			WorksheetAB.SaveIRGroupToReplItemsDoc(doc, _irGroupCountertops, clearPicklists, _pXVWrit);
		}
		private void SaveCabinetryData(KitchenItemDoc pKitchenDoc, bool clearPicklists)
		{
			XVReplItemsDoc doc = pKitchenDoc.CabinetryItemsDoc; // is a db association
			WorksheetAB.SaveIRGroupToReplItemsDoc(doc, _irGroupCabinetry, clearPicklists, _pXVWrit);
		}
		/// <summary>
		/// Unlike the replacement saves, no clearPicklists flag is passed for features.
		/// </summary>
		private void SaveNewCabinetFeaturesData(KitchenItemDoc pKitchenDoc)
		{
			XVNewFeaturesDoc sectionDoc = pKitchenDoc.NewCabinetFeaturesDoc; // is a db association
			WorksheetAB.SaveNewFeaturesToDoc(sectionDoc, _nfgNewCabinetFeatures, _pXVWrit);
		}

		/// <summary>
		/// Part of the IPage interface.
		/// </summary>
		/// <returns></returns>
		public PageErrorInfo ValidatePage()
		{
			// the "this" page has no validations
			return null;
		}
		#endregion
		#endregion

		/// <summary>
		/// Event bubbled up from any direct child control that indicates that user has made
		/// a change to the data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDataChanged(object sender, EventArgs e)
		{
			// Example: selecting a refrigerator replacement with no size chosen marks the writer
			// changed and, if icons are shown, flags the size combo; removing every selection then
			// clears that flag even though the size is still empty.
			if (!_onLoad)
			{
				_pXVWrit.SetChanged();
			}

			if (ShowErrorIcons)
			{
				// if there is no data, then kitchen size is not required and we should clear
				// apply all error icons if all is needed
				if (!this.HasDataItems)
				{
					this._errorProviderKitchenSize.SetError(_comboBoxKitchenSize, null);
				}
				else
				{
					if (_comboBoxKitchenSize.SelectedIndex < 0)
					{
						string strMsg = XVRS.NO_ORIGINAL_KITCHEN_SIZE_SELECTEDDOT;
						this._errorProviderKitchenSize.SetError(_comboBoxKitchenSize, strMsg);
					}
					else
					{
						this._errorProviderKitchenSize.SetError(_comboBoxKitchenSize, null);
					}
				}
			}
		}
	}
}
