/*
 * Hosts the additional-features page of the as-built worksheet: eight replacement groups for
 * lighting, doors, trim and molding, three new-feature groups and a notes box. Initialize must run
 * first, storing the data and writer objects and wiring each group's change event and the notes
 * box to OnDataChanged. LoadData copies the AdditionalFeaturesDoc into the controls through
 * WorksheetAB helpers while _onLoad keeps the writer from being marked changed, then enables or
 * disables the inputs by the writer's read-only flag. SaveData copies the controls back into the
 * same document. When a group resizes, LayoutControls restacks the rows, and ValidatePage merges
 * each group's error info into one result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using XV;

namespace XV.UI.AsBuilt
{
	public class AdditionalFeaturesAB : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Gap in pixels that LayoutControls puts between sections; rows inside one section sit
		/// flush, each directly under the previous one.
		/// </summary>
		private const int SECTION_VERTICAL_SPACING = 4;
		/// <summary>
		/// Data source and writer handed in by Initialize; they stay null until then, and LoadData,
		/// SaveData and OnDataChanged all dereference them.
		/// </summary>
		private XVDataAB _pXVData;
		private XVWriterAB _pXVWrit;
		/// <summary>
		/// True only while LoadData is filling the controls, so the change events raised by that
		/// filling do not reach the writer's SetChanged.
		/// </summary>
		private bool _onLoad = false;
		/// <summary>
		/// Last value given to ShowErrorIcons, kept only so the getter can return it; each child
		/// control holds its own copy.
		/// </summary>
		private bool _showErrorIcons = false;
		private System.Windows.Forms.Label _labelQuantityReplaced;
		private ItemReplacementGroupControl _irgControlBathVanityLights;
		private ItemReplacementGroupControl _irgControlChandeliers;
		private System.Windows.Forms.Label _labelQuality;
		private System.Windows.Forms.Label _labelReplacedWith;
		private System.Windows.Forms.Label _labelOriginalItem;
		private System.Windows.Forms.Label _labelLighting;
		private ItemReplacementGroupControl _irgControlOtherLights;
		private NewFeatureGroupControl _nfgControlLightsAdded;
		private ItemReplacementGroupControl _irgControlWindowTrim;
		private ItemReplacementGroupControl _irgControlInteriorDoors;
		private System.Windows.Forms.Label _labelPercentReplacedAdded;
		private ItemReplacementGroupControl _irgControlBaseMolding;
		private ItemReplacementGroupControl _irgControlCrownMolding;
		private ItemReplacementGroupControl _irgControlChairRail;
		private NewFeatureGroupControl _nfgControlFeaturesAdded;
		private System.Windows.Forms.TextBox _textBoxNotes;
		private System.Windows.Forms.Label _labelNotes;
		private NewFeatureGroupControl _nfgOtherInteriorFeatures;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AdditionalFeaturesAB()
		{
			// Double buffering with all painting done in WM_PAINT reduces flicker when
			// LayoutControls moves many child controls at once.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent, so the child controls and their designer text
			// already exist when it is called.
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Must be called once before LoadData or SaveData. Without it no change event reaches
		/// OnDataChanged and the writer is never told about edits.
		/// </summary>
		public void Initialize(XVDataAB xvData, XVWriterAB xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;

			// The notes box reports through TextChanged and the groups through their own
			// DataChanged events, but all twelve feed the same handler.
			_textBoxNotes.TextChanged += new EventHandler(OnDataChanged);

			_irgControlBathVanityLights.DataChanged += new EventHandler(OnDataChanged);
			_irgControlChandeliers.DataChanged += new EventHandler(OnDataChanged);
			_irgControlOtherLights.DataChanged += new EventHandler(OnDataChanged);
			_irgControlWindowTrim.DataChanged += new EventHandler(OnDataChanged);
			_irgControlInteriorDoors.DataChanged += new EventHandler(OnDataChanged);
			_irgControlBaseMolding.DataChanged += new EventHandler(OnDataChanged);
			_irgControlCrownMolding.DataChanged += new EventHandler(OnDataChanged);
			_irgControlChairRail.DataChanged += new EventHandler(OnDataChanged);
			_nfgOtherInteriorFeatures.DataChanged += new EventHandler(OnDataChanged);
			_nfgControlLightsAdded.DataChanged += new EventHandler(OnDataChanged);
			_nfgControlFeaturesAdded.DataChanged += new EventHandler(OnDataChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalFeaturesAB));
			this._labelQuantityReplaced = new System.Windows.Forms.Label();
			this._labelQuality = new System.Windows.Forms.Label();
			this._labelReplacedWith = new System.Windows.Forms.Label();
			this._labelOriginalItem = new System.Windows.Forms.Label();
			this._labelLighting = new System.Windows.Forms.Label();
			this._labelPercentReplacedAdded = new System.Windows.Forms.Label();
			this._textBoxNotes = new System.Windows.Forms.TextBox();
			this._labelNotes = new System.Windows.Forms.Label();
			this._nfgOtherInteriorFeatures = new NewFeatureGroupControl();
			this._nfgControlFeaturesAdded = new NewFeatureGroupControl();
			this._irgControlChairRail = new ItemReplacementGroupControl();
			this._irgControlCrownMolding = new ItemReplacementGroupControl();
			this._irgControlBaseMolding = new ItemReplacementGroupControl();
			this._irgControlWindowTrim = new ItemReplacementGroupControl();
			this._irgControlInteriorDoors = new ItemReplacementGroupControl();
			this._nfgControlLightsAdded = new NewFeatureGroupControl();
			this._irgControlOtherLights = new ItemReplacementGroupControl();
			this._irgControlBathVanityLights = new ItemReplacementGroupControl();
			this._irgControlChandeliers = new ItemReplacementGroupControl();
			this.SuspendLayout();
			// 
			// _labelQuantityReplaced
			// 
			this._labelQuantityReplaced.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labelQuantityReplaced.Location = new System.Drawing.Point(388, 4);
			this._labelQuantityReplaced.Name = "_labelQuantityReplaced";
			this._labelQuantityReplaced.Size = new System.Drawing.Size(81, 28);
			this._labelQuantityReplaced.TabIndex = 2;
			this._labelQuantityReplaced.Text = "Quantity Replaced";
			this._labelQuantityReplaced.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _labelQuality
			// 
			this._labelQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labelQuality.Location = new System.Drawing.Point(636, 16);
			this._labelQuality.Name = "_labelQuality";
			this._labelQuality.Size = new System.Drawing.Size(80, 16);
			this._labelQuality.TabIndex = 4;
			this._labelQuality.Text = "Quality";
			this._labelQuality.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._labelQuality.Visible = false;
			// 
			// _labelReplacedWith
			// 
			this._labelReplacedWith.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labelReplacedWith.Location = new System.Drawing.Point(469, 16);
			this._labelReplacedWith.Name = "_labelReplacedWith";
			this._labelReplacedWith.Size = new System.Drawing.Size(92, 16);
			this._labelReplacedWith.TabIndex = 3;
			this._labelReplacedWith.Text = "Replaced With";
			this._labelReplacedWith.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelOriginalItem
			// 
			this._labelOriginalItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labelOriginalItem.Location = new System.Drawing.Point(161, 8);
			this._labelOriginalItem.Name = "_labelOriginalItem";
			this._labelOriginalItem.Size = new System.Drawing.Size(100, 23);
			this._labelOriginalItem.TabIndex = 1;
			this._labelOriginalItem.Text = "Original Item";
			this._labelOriginalItem.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelLighting
			// 
			this._labelLighting.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labelLighting.Location = new System.Drawing.Point(8, 8);
			this._labelLighting.Name = "_labelLighting";
			this._labelLighting.Size = new System.Drawing.Size(100, 23);
			this._labelLighting.TabIndex = 0;
			this._labelLighting.Text = "Lighting";
			this._labelLighting.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelPercentReplacedAdded
			// 
			this._labelPercentReplacedAdded.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labelPercentReplacedAdded.Location = new System.Drawing.Point(351, 206);
			this._labelPercentReplacedAdded.Name = "_labelPercentReplacedAdded";
			this._labelPercentReplacedAdded.Size = new System.Drawing.Size(164, 28);
			this._labelPercentReplacedAdded.TabIndex = 11;
			this._labelPercentReplacedAdded.Text = "Number of Rooms Replaced / Added";
			this._labelPercentReplacedAdded.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _textBoxNotes
			// 
			this._textBoxNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._textBoxNotes.Location = new System.Drawing.Point(79, 402);
			this._textBoxNotes.MaxLength = 99999999;
			this._textBoxNotes.Multiline = true;
			this._textBoxNotes.Name = "_textBoxNotes";
			this._textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._textBoxNotes.Size = new System.Drawing.Size(654, 76);
			this._textBoxNotes.TabIndex = 18;
			// 
			// _labelNotes
			// 
			this._labelNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labelNotes.Location = new System.Drawing.Point(8, 382);
			this._labelNotes.Name = "_labelNotes";
			this._labelNotes.Size = new System.Drawing.Size(65, 20);
			this._labelNotes.TabIndex = 17;
			this._labelNotes.Text = "Notes:";
			// 
			// _nfgOtherInteriorFeatures
			// 
			this._nfgOtherInteriorFeatures.CheckBoxWidth = 164;
			this._nfgOtherInteriorFeatures.LabelColumnWidth = 162;
			this._nfgOtherInteriorFeatures.LabelText = "Other Interior Features Added:";
			this._nfgOtherInteriorFeatures.Location = new System.Drawing.Point(8, 350);
			this._nfgOtherInteriorFeatures.Name = "_nfgOtherInteriorFeatures";
			this._nfgOtherInteriorFeatures.ShowErrorIcons = false;
			this._nfgOtherInteriorFeatures.ShowLabelText = true;
			this._nfgOtherInteriorFeatures.ShowQuality = false;
			this._nfgOtherInteriorFeatures.ShowQuantity = true;
			this._nfgOtherInteriorFeatures.Size = new System.Drawing.Size(761, 32);
			this._nfgOtherInteriorFeatures.TabIndex = 16;
			this._nfgOtherInteriorFeatures.SizeChanged += new System.EventHandler(this.NewFeatureGroupControl_SizeChanged);
			// 
			// _nfgControlFeaturesAdded
			// 
			this._nfgControlFeaturesAdded.CheckBoxWidth = 164;
			this._nfgControlFeaturesAdded.LabelColumnWidth = 162;
			this._nfgControlFeaturesAdded.LabelText = "";
			this._nfgControlFeaturesAdded.Location = new System.Drawing.Point(8, 318);
			this._nfgControlFeaturesAdded.Name = "_nfgControlFeaturesAdded";
			this._nfgControlFeaturesAdded.ShowErrorIcons = false;
			this._nfgControlFeaturesAdded.ShowLabelText = true;
			this._nfgControlFeaturesAdded.ShowQuality = false;
			this._nfgControlFeaturesAdded.ShowQuantity = true;
			this._nfgControlFeaturesAdded.Size = new System.Drawing.Size(684, 32);
			this._nfgControlFeaturesAdded.TabIndex = 15;
			this._nfgControlFeaturesAdded.SizeChanged += new System.EventHandler(this.NewFeatureGroupControl_SizeChanged);
			// 
			// _irgControlChairRail
			// 
			this._irgControlChairRail.CheckBoxText = "";
			this._irgControlChairRail.DisplayText = "Chair Rail:";
			this._irgControlChairRail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._irgControlChairRail.LabelWidth = 150;
			this._irgControlChairRail.Location = new System.Drawing.Point(8, 290);
			this._irgControlChairRail.MaxQuantity = 100;
			this._irgControlChairRail.Name = "_irgControlChairRail";
			this._irgControlChairRail.OriginalItemWidth = 235;
			this._irgControlChairRail.PercentVisible = false;
			this._irgControlChairRail.QualityVisible = false;
			this._irgControlChairRail.QuantityVisible = true;
			this._irgControlChairRail.ReplacementItemVisible = true;
			this._irgControlChairRail.ReplacementItemWidth = 235;
			this._irgControlChairRail.ShowErrorIcons = false;
			this._irgControlChairRail.Size = new System.Drawing.Size(764, 29);
			this._irgControlChairRail.TabIndex = 14;
			this._irgControlChairRail.SizeChanged += new System.EventHandler(this.ItemReplacementGroupControl_SizeChanged);
			// 
			// _irgControlCrownMolding
			// 
			this._irgControlCrownMolding.CheckBoxText = "";
			this._irgControlCrownMolding.DisplayText = "Crown Molding:";
			this._irgControlCrownMolding.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._irgControlCrownMolding.LabelWidth = 150;
			this._irgControlCrownMolding.Location = new System.Drawing.Point(8, 262);
			this._irgControlCrownMolding.MaxQuantity = 100;
			this._irgControlCrownMolding.Name = "_irgControlCrownMolding";
			this._irgControlCrownMolding.OriginalItemWidth = 235;
			this._irgControlCrownMolding.PercentVisible = false;
			this._irgControlCrownMolding.QualityVisible = false;
			this._irgControlCrownMolding.QuantityVisible = true;
			this._irgControlCrownMolding.ReplacementItemVisible = true;
			this._irgControlCrownMolding.ReplacementItemWidth = 235;
			this._irgControlCrownMolding.ShowErrorIcons = false;
			this._irgControlCrownMolding.Size = new System.Drawing.Size(764, 29);
			this._irgControlCrownMolding.TabIndex = 13;
			this._irgControlCrownMolding.SizeChanged += new System.EventHandler(this.ItemReplacementGroupControl_SizeChanged);
			// 
			// _irgControlBaseMolding
			// 
			this._irgControlBaseMolding.CheckBoxText = "";
			this._irgControlBaseMolding.DisplayText = "Base Molding:";
			this._irgControlBaseMolding.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._irgControlBaseMolding.LabelWidth = 150;
			this._irgControlBaseMolding.Location = new System.Drawing.Point(8, 234);
			this._irgControlBaseMolding.MaxQuantity = 100;
			this._irgControlBaseMolding.Name = "_irgControlBaseMolding";
			this._irgControlBaseMolding.OriginalItemWidth = 235;
			this._irgControlBaseMolding.PercentVisible = false;
			this._irgControlBaseMolding.QualityVisible = false;
			this._irgControlBaseMolding.QuantityVisible = true;
			this._irgControlBaseMolding.ReplacementItemVisible = true;
			this._irgControlBaseMolding.ReplacementItemWidth = 235;
			this._irgControlBaseMolding.ShowErrorIcons = false;
			this._irgControlBaseMolding.Size = new System.Drawing.Size(764, 29);
			this._irgControlBaseMolding.TabIndex = 12;
			this._irgControlBaseMolding.SizeChanged += new System.EventHandler(this.ItemReplacementGroupControl_SizeChanged);
			// 
			// _irgControlWindowTrim
			// 
			this._irgControlWindowTrim.CheckBoxText = "";
			this._irgControlWindowTrim.DisplayText = "Window Trim:";
			this._irgControlWindowTrim.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._irgControlWindowTrim.LabelWidth = 150;
			this._irgControlWindowTrim.Location = new System.Drawing.Point(8, 178);
			this._irgControlWindowTrim.MaxQuantity = 100;
			this._irgControlWindowTrim.Name = "_irgControlWindowTrim";
			this._irgControlWindowTrim.OriginalItemWidth = 235;
			this._irgControlWindowTrim.PercentVisible = false;
			this._irgControlWindowTrim.QualityVisible = false;
			this._irgControlWindowTrim.QuantityVisible = true;
			this._irgControlWindowTrim.ReplacementItemVisible = true;
			this._irgControlWindowTrim.ReplacementItemWidth = 235;
			this._irgControlWindowTrim.ShowErrorIcons = false;
			this._irgControlWindowTrim.Size = new System.Drawing.Size(764, 29);
			this._irgControlWindowTrim.TabIndex = 10;
			this._irgControlWindowTrim.SizeChanged += new System.EventHandler(this.ItemReplacementGroupControl_SizeChanged);
			// 
			// _irgControlInteriorDoors
			// 
			this._irgControlInteriorDoors.CheckBoxText = "";
			this._irgControlInteriorDoors.DisplayText = "Interior Doors:";
			this._irgControlInteriorDoors.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._irgControlInteriorDoors.LabelWidth = 150;
			this._irgControlInteriorDoors.Location = new System.Drawing.Point(8, 150);
			this._irgControlInteriorDoors.MaxQuantity = 100;
			this._irgControlInteriorDoors.Name = "_irgControlInteriorDoors";
			this._irgControlInteriorDoors.OriginalItemWidth = 235;
			this._irgControlInteriorDoors.PercentVisible = false;
			this._irgControlInteriorDoors.QualityVisible = false;
			this._irgControlInteriorDoors.QuantityVisible = true;
			this._irgControlInteriorDoors.ReplacementItemVisible = true;
			this._irgControlInteriorDoors.ReplacementItemWidth = 235;
			this._irgControlInteriorDoors.ShowErrorIcons = false;
			this._irgControlInteriorDoors.Size = new System.Drawing.Size(764, 29);
			this._irgControlInteriorDoors.TabIndex = 9;
			this._irgControlInteriorDoors.SizeChanged += new System.EventHandler(this.ItemReplacementGroupControl_SizeChanged);
			// 
			// _nfgControlLightsAdded
			// 
			this._nfgControlLightsAdded.CheckBoxWidth = 164;
			this._nfgControlLightsAdded.LabelColumnWidth = 128;
			this._nfgControlLightsAdded.LabelText = "Lights Added:";
			this._nfgControlLightsAdded.Location = new System.Drawing.Point(8, 118);
			this._nfgControlLightsAdded.Name = "_nfgControlLightsAdded";
			this._nfgControlLightsAdded.ShowErrorIcons = false;
			this._nfgControlLightsAdded.ShowLabelText = true;
			this._nfgControlLightsAdded.ShowQuality = false;
			this._nfgControlLightsAdded.ShowQuantity = true;
			this._nfgControlLightsAdded.Size = new System.Drawing.Size(761, 32);
			this._nfgControlLightsAdded.TabIndex = 8;
			this._nfgControlLightsAdded.SizeChanged += new System.EventHandler(this.NewFeatureGroupControl_SizeChanged);
			// 
			// _irgControlOtherLights
			// 
			this._irgControlOtherLights.CheckBoxText = "";
			this._irgControlOtherLights.DisplayText = "Other Lights:";
			this._irgControlOtherLights.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._irgControlOtherLights.LabelWidth = 150;
			this._irgControlOtherLights.Location = new System.Drawing.Point(8, 90);
			this._irgControlOtherLights.MaxQuantity = 100;
			this._irgControlOtherLights.Name = "_irgControlOtherLights";
			this._irgControlOtherLights.OriginalItemWidth = 235;
			this._irgControlOtherLights.PercentVisible = false;
			this._irgControlOtherLights.QualityVisible = false;
			this._irgControlOtherLights.QuantityVisible = true;
			this._irgControlOtherLights.ReplacementItemVisible = true;
			this._irgControlOtherLights.ReplacementItemWidth = 235;
			this._irgControlOtherLights.ShowErrorIcons = false;
			this._irgControlOtherLights.Size = new System.Drawing.Size(764, 29);
			this._irgControlOtherLights.TabIndex = 7;
			this._irgControlOtherLights.SizeChanged += new System.EventHandler(this.ItemReplacementGroupControl_SizeChanged);
			// 
			// _irgControlBathVanityLights
			// 
			this._irgControlBathVanityLights.CheckBoxText = "";
			this._irgControlBathVanityLights.DisplayText = "Bath Vanity Lights:";
			this._irgControlBathVanityLights.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._irgControlBathVanityLights.LabelWidth = 150;
			this._irgControlBathVanityLights.Location = new System.Drawing.Point(8, 62);
			this._irgControlBathVanityLights.MaxQuantity = 100;
			this._irgControlBathVanityLights.Name = "_irgControlBathVanityLights";
			this._irgControlBathVanityLights.OriginalItemWidth = 235;
			this._irgControlBathVanityLights.PercentVisible = false;
			this._irgControlBathVanityLights.QualityVisible = false;
			this._irgControlBathVanityLights.QuantityVisible = true;
			this._irgControlBathVanityLights.ReplacementItemVisible = true;
			this._irgControlBathVanityLights.ReplacementItemWidth = 235;
			this._irgControlBathVanityLights.ShowErrorIcons = false;
			this._irgControlBathVanityLights.Size = new System.Drawing.Size(764, 29);
			this._irgControlBathVanityLights.TabIndex = 6;
			this._irgControlBathVanityLights.SizeChanged += new System.EventHandler(this.ItemReplacementGroupControl_SizeChanged);
			// 
			// _irgControlChandeliers
			// 
			this._irgControlChandeliers.CheckBoxText = "";
			this._irgControlChandeliers.DisplayText = "Chandeliers:";
			this._irgControlChandeliers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._irgControlChandeliers.LabelWidth = 150;
			this._irgControlChandeliers.Location = new System.Drawing.Point(8, 34);
			this._irgControlChandeliers.MaxQuantity = 100;
			this._irgControlChandeliers.Name = "_irgControlChandeliers";
			this._irgControlChandeliers.OriginalItemWidth = 235;
			this._irgControlChandeliers.PercentVisible = false;
			this._irgControlChandeliers.QualityVisible = false;
			this._irgControlChandeliers.QuantityVisible = true;
			this._irgControlChandeliers.ReplacementItemVisible = true;
			this._irgControlChandeliers.ReplacementItemWidth = 235;
			this._irgControlChandeliers.ShowErrorIcons = false;
			this._irgControlChandeliers.Size = new System.Drawing.Size(764, 29);
			this._irgControlChandeliers.TabIndex = 5;
			this._irgControlChandeliers.SizeChanged += new System.EventHandler(this.ItemReplacementGroupControl_SizeChanged);
			// 
			// AdditionalFeaturesAB
			// 
			this.Controls.Add(this._nfgOtherInteriorFeatures);
			this.Controls.Add(this._textBoxNotes);
			this.Controls.Add(this._labelNotes);
			this.Controls.Add(this._nfgControlFeaturesAdded);
			this.Controls.Add(this._irgControlChairRail);
			this.Controls.Add(this._irgControlCrownMolding);
			this.Controls.Add(this._irgControlBaseMolding);
			this.Controls.Add(this._labelPercentReplacedAdded);
			this.Controls.Add(this._irgControlWindowTrim);
			this.Controls.Add(this._irgControlInteriorDoors);
			this.Controls.Add(this._nfgControlLightsAdded);
			this.Controls.Add(this._irgControlOtherLights);
			this.Controls.Add(this._labelLighting);
			this.Controls.Add(this._labelQuantityReplaced);
			this.Controls.Add(this._irgControlBathVanityLights);
			this.Controls.Add(this._irgControlChandeliers);
			this.Controls.Add(this._labelQuality);
			this.Controls.Add(this._labelReplacedWith);
			this.Controls.Add(this._labelOriginalItem);
			this.Name = "AdditionalFeaturesAB";
			this.Size = new System.Drawing.Size(772, 492);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Layout

		/// <summary>
		/// Stacks the rows top to bottom from the chandelier row, adding SECTION_VERTICAL_SPACING
		/// only between sections. With the designer sizes and chandeliers at 34 (height 29), bath
		/// vanity goes to 63, other lights to 92, lights added to 121 (height 32, bottom 153) and
		/// interior doors to 157.
		/// </summary>
		private void LayoutControls()
		{
			// The chandelier row is never moved here, so its designer position anchors the whole
			// stack.
			_irgControlBathVanityLights.Top = _irgControlChandeliers.Bottom;
			_irgControlOtherLights.Top = _irgControlBathVanityLights.Bottom;
			_nfgControlLightsAdded.Top = _irgControlOtherLights.Bottom;
			_irgControlInteriorDoors.Top = _nfgControlLightsAdded.Bottom + SECTION_VERTICAL_SPACING;
			_irgControlWindowTrim.Top = _irgControlInteriorDoors.Bottom;
			// The column header label opens the molding section, so the base, crown and chair rail
			// rows follow it directly with no extra gap.
			_labelPercentReplacedAdded.Top = _irgControlWindowTrim.Bottom + SECTION_VERTICAL_SPACING;
			_irgControlBaseMolding.Top = _labelPercentReplacedAdded.Bottom;
			_irgControlCrownMolding.Top = _irgControlBaseMolding.Bottom;
			_irgControlChairRail.Top = _irgControlCrownMolding.Bottom;
			_nfgControlFeaturesAdded.Top = _irgControlChairRail.Bottom + SECTION_VERTICAL_SPACING;
			_nfgOtherInteriorFeatures.Top = _nfgControlFeaturesAdded.Bottom + SECTION_VERTICAL_SPACING;
			_labelNotes.Top = _nfgOtherInteriorFeatures.Bottom + SECTION_VERTICAL_SPACING;
			// The notes box takes the label's top rather than its bottom, so the two sit side by
			// side instead of stacked.
			_textBoxNotes.Top = _labelNotes.Top;

			// The page grows or shrinks to end exactly at the notes box, so a parent can size its
			// scroll area from this control's height.
			this.Height = _textBoxNotes.Bottom;
		}

		#endregion

		#region Validate Data

		/// <summary>
		/// Asks each group in display order to validate against pageID and chains every non-null
		/// result. It returns null when no group reports a problem.
		/// </summary>
		private PageErrorInfo ValidateData(int pageID)
		{
			PageErrorInfo pErrorInfo = null;
			PageErrorInfo pSectionInfo;

			pSectionInfo = _irgControlChandeliers.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _irgControlBathVanityLights.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _irgControlOtherLights.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _nfgControlLightsAdded.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _irgControlInteriorDoors.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _irgControlWindowTrim.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _irgControlBaseMolding.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _irgControlCrownMolding.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _irgControlChairRail.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _nfgControlFeaturesAdded.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);
			pSectionInfo = _nfgOtherInteriorFeatures.ValidateData(pageID, null, null, 0);
			if(pSectionInfo != null)
				pErrorInfo = AddErrorInfo(pErrorInfo, pSectionInfo);

			return pErrorInfo;
		}

		/// <summary>
		/// Merges one section's error info into the running result. The first non-null section
		/// becomes the head and later ones are added to its list. For example, with chandeliers
		/// null, bath vanity giving A and other lights giving B, the result is A with B appended.
		/// </summary>
		private PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section)
		{
			if(section != null)
			{
				if(info == null)
					info = section;
				else
					info.AddToList(section);
			}

			return info;
		}

		#endregion

		#region Set Enabled

		/// <summary>
		/// Only the input controls are switched; the header labels stay as they are. The notes box
		/// is a plain TextBox, so it uses Enabled directly.
		/// </summary>
		private void SetEnabled(bool enabled)
		{
			_irgControlChandeliers.SetEnabled(enabled);
			_irgControlBathVanityLights.SetEnabled(enabled);
			_irgControlOtherLights.SetEnabled(enabled);
			_irgControlInteriorDoors.SetEnabled(enabled);
			_irgControlWindowTrim.SetEnabled(enabled);
			_irgControlBaseMolding.SetEnabled(enabled);
			_irgControlCrownMolding.SetEnabled(enabled);
			_irgControlChairRail.SetEnabled(enabled);
			_nfgControlLightsAdded.SetEnabled(enabled);
			_nfgControlFeaturesAdded.SetEnabled(enabled);
			_nfgOtherInteriorFeatures.SetEnabled(enabled);
			_textBoxNotes.Enabled = enabled;
		}

		#endregion

		#region Events

		/// <summary>
		/// Any replacement row changing height shifts every row below it, so the whole page is
		/// re-laid out.
		/// </summary>
		private void ItemReplacementGroupControl_SizeChanged(object sender, System.EventArgs e)
		{
			LayoutControls();
		}

		/// <summary>
		/// Same restacking for the new-feature groups, whose height can change as they grow.
		/// </summary>
		private void NewFeatureGroupControl_SizeChanged(object sender, System.EventArgs e)
		{
			LayoutControls();
		}

		#endregion

		#region Properties

		/// <summary>
		/// True when any of the eleven groups reports data. Text in the notes box is not consulted.
		/// </summary>
		public bool HasData
		{
			get
			{
				return ((_irgControlChandeliers.HasData == true)
					|| (_irgControlOtherLights.HasData == true)
					|| (_irgControlBathVanityLights.HasData == true)
					|| (_nfgControlLightsAdded.HasData == true)
					|| (_irgControlWindowTrim.HasData == true)
					|| (_irgControlInteriorDoors.HasData == true)
					|| (_irgControlBaseMolding.HasData == true)
					|| (_irgControlCrownMolding.HasData == true)
					|| (_irgControlChairRail.HasData == true)
					|| (_nfgControlFeaturesAdded.HasData == true)
					|| (_nfgOtherInteriorFeatures.HasData == true));
			}
		}

		public bool ShowErrorIcons
		{
			get { return _showErrorIcons; }
			// Pushes the flag to all eleven groups so their icons appear or disappear together.
			set
			{
				_showErrorIcons = value;
				_irgControlBathVanityLights.ShowErrorIcons = value;
				_irgControlChandeliers.ShowErrorIcons = value;
				_irgControlOtherLights.ShowErrorIcons = value;
				_irgControlWindowTrim.ShowErrorIcons = value;
				_irgControlInteriorDoors.ShowErrorIcons = value;
				_irgControlBaseMolding.ShowErrorIcons = value;
				_irgControlCrownMolding.ShowErrorIcons = value;
				_irgControlChairRail.ShowErrorIcons = value;
				_nfgOtherInteriorFeatures.ShowErrorIcons = value;
				_nfgControlLightsAdded.ShowErrorIcons = value;
				_nfgControlFeaturesAdded.ShowErrorIcons = value;
			}
		}

		#endregion

		#region Load Data

		/// <summary>
		/// Loads the saved additional-features section into the page. The _onLoad flag brackets the
		/// whole fill, and it is cleared only at the end, after the enabled state has been set.
		/// </summary>
		public void LoadData()
		{
			_onLoad = true;

			XVDoc pXVDoc = ((XVData)_pXVData).NewXVDoc;
			XVAsBuiltDoc pAsBuilt = pXVDoc.AsBuiltDoc;
			// The getter creates the section when it is missing, so this is never null.
			AdditionalFeaturesDoc pAddFeatDoc = pAsBuilt.AdditionalFeaturesDoc;

			// Each loader is independent and works on its own sub-document, so the order only
			// decides which control is filled first.
			LoadChandelierData(pAddFeatDoc);
			LoadBathVanityLightsData(pAddFeatDoc);
			LoadOtherLightsData(pAddFeatDoc);
			LoadInteriorDoorsData(pAddFeatDoc);
			LoadWindowTrimData(pAddFeatDoc);
			LoadBaseMoldingData(pAddFeatDoc);
			LoadCrownMoldingData(pAddFeatDoc);
			LoadChairRailData(pAddFeatDoc);
			LoadOtherInteriorFeaturesData(pAddFeatDoc);
			LoadNewLightsAddedData(pAddFeatDoc);
			LoadNewFeaturesData(pAddFeatDoc);
			// Set while _onLoad is still true, so the TextChanged this raises does not mark the
			// writer as changed.
			_textBoxNotes.Text = pAddFeatDoc.Notes;

			// A read-only writer disables every input, so the loaded values can be seen but not
			// edited.
			if(_pXVWrit.IsReadOnly == true)
				SetEnabled(false);
			else
				SetEnabled(true);

			_onLoad = false;
		}

		/// <summary>
		/// Each replacement loader fills the group's choices for its question section first, then
		/// applies the saved replacement items from the document.
		/// </summary>
		private void LoadChandelierData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.Chandelier,
				_irgControlChandeliers, _pXVData, _pXVWrit);

			// The sub-document is read only when the section exists; otherwise the group keeps
			// just its choice list.
			if(pAddFeatDoc != null)
			{
				XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.ChandelierItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pReplItemsDoc, _irgControlChandeliers, _pXVWrit);
			}
		}

		private void LoadBathVanityLightsData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.BathVanityLights,
				_irgControlBathVanityLights, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.BathVanityLightsItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pReplItemsDoc, _irgControlBathVanityLights, _pXVWrit);
			}
		}

		private void LoadOtherLightsData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.OtherLights,
				_irgControlOtherLights, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.OtherLightsItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pReplItemsDoc, _irgControlOtherLights, _pXVWrit);
			}
		}

		private void LoadInteriorDoorsData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.InteriorDoors,
				_irgControlInteriorDoors, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.InteriorDoorsItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pReplItemsDoc, _irgControlInteriorDoors, _pXVWrit);
			}
		}

		private void LoadWindowTrimData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.WindowTrim,
				_irgControlWindowTrim, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.WindowTrimItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pReplItemsDoc, _irgControlWindowTrim, _pXVWrit);
			}
		}

		private void LoadBaseMoldingData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.BaseMolding,
				_irgControlBaseMolding, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.BaseMoldingItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pReplItemsDoc, _irgControlBaseMolding, _pXVWrit);
			}
		}

		private void LoadCrownMoldingData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.CrownMolding,
				_irgControlCrownMolding, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.CrownMoldingItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pReplItemsDoc, _irgControlCrownMolding, _pXVWrit);
			}
		}

		private void LoadChairRailData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.ChairRail,
				_irgControlChairRail, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.ChairRailItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pReplItemsDoc, _irgControlChairRail, _pXVWrit);
			}
		}

		/// <summary>
		/// New-feature groups use the NF selection loader, and their saved items are applied
		/// without passing the writer.
		/// </summary>
		private void LoadOtherInteriorFeaturesData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadNFGroupSelections((int)XVDataAB.ABQuestionSection.InteriorFeaturesAdded,
				_nfgOtherInteriorFeatures, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVNewFeaturesDoc pNewFeaturesDoc = pAddFeatDoc.OtherInteriorFeaturesAddedItemsDoc;
				WorksheetAB.LoadNewFeaturesFromDoc(pNewFeaturesDoc, _nfgOtherInteriorFeatures);
			}
		}

		private void LoadNewLightsAddedData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			WorksheetAB.LoadNFGroupSelections((int)XVDataAB.ABQuestionSection.LightsAdded,
				_nfgControlLightsAdded, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVNewFeaturesDoc pNewFeaturesDoc = pAddFeatDoc.NewLightsAddedDoc;
				WorksheetAB.LoadNewFeaturesFromDoc(pNewFeaturesDoc, _nfgControlLightsAdded);
			}
		}

		private void LoadNewFeaturesData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			// The choices for the features-added group come from the DecorativeBeams question
			// section.
			WorksheetAB.LoadNFGroupSelections((int)XVDataAB.ABQuestionSection.DecorativeBeams,
				_nfgControlFeaturesAdded, _pXVData, _pXVWrit);

			if(pAddFeatDoc != null)
			{
				XVNewFeaturesDoc pNewFeaturesDoc = pAddFeatDoc.NewFeaturesDoc;
				WorksheetAB.LoadNewFeaturesFromDoc(pNewFeaturesDoc, _nfgControlFeaturesAdded);
			}
		}

		#endregion

		#region Save Data

		/// <summary>
		/// Writes every group and the notes back into the same AdditionalFeaturesDoc that LoadData
		/// read. It does not check _onLoad or the read-only flag.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			XVDoc pXVDoc = ((XVData)_pXVData).NewXVDoc;
			XVAsBuiltDoc pAsBuilt = pXVDoc.AsBuiltDoc;
			AdditionalFeaturesDoc pAddFeatDoc = pAsBuilt.AdditionalFeaturesDoc;

			SaveChandelierData(pAddFeatDoc, clearPicklists);
			SaveBathVanityLightsData(pAddFeatDoc, clearPicklists);
			SaveOtherLightsData(pAddFeatDoc, clearPicklists);
			SaveInteriorDoorsData(pAddFeatDoc, clearPicklists);
			SaveWindowTrimData(pAddFeatDoc, clearPicklists);
			SaveBaseMoldingData(pAddFeatDoc, clearPicklists);
			SaveCrownMoldingData(pAddFeatDoc, clearPicklists);
			SaveChairRailData(pAddFeatDoc, clearPicklists);
			SaveOtherInteriorFeaturesData(pAddFeatDoc, clearPicklists);
			// These two saves are called without clearPicklists. Only the replacement-group saves
			// pass that flag on to WorksheetAB.
			SaveNewLightsAddedData(pAddFeatDoc);
			SaveNewFeaturesData(pAddFeatDoc);
			// The notes are copied as is; an empty box stores an empty string.
			pAddFeatDoc.Notes = _textBoxNotes.Text;
		}

		/// <summary>
		/// Each replacement save fetches its own sub-document and lets WorksheetAB copy the group
		/// into it, forwarding clearPicklists and the writer.
		/// </summary>
		private void SaveChandelierData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.ChandelierItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pReplItemsDoc, _irgControlChandeliers, clearPicklists, _pXVWrit);
		}

		private void SaveBathVanityLightsData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.BathVanityLightsItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pReplItemsDoc, _irgControlBathVanityLights, clearPicklists, _pXVWrit);
		}

		private void SaveOtherLightsData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.OtherLightsItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pReplItemsDoc, _irgControlOtherLights, clearPicklists, _pXVWrit);
		}

		private void SaveInteriorDoorsData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.InteriorDoorsItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pReplItemsDoc, _irgControlInteriorDoors, clearPicklists, _pXVWrit);
		}

		private void SaveWindowTrimData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.WindowTrimItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pReplItemsDoc, _irgControlWindowTrim, clearPicklists, _pXVWrit);
		}

		private void SaveBaseMoldingData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.BaseMoldingItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pReplItemsDoc, _irgControlBaseMolding, clearPicklists, _pXVWrit);
		}

		private void SaveCrownMoldingData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.CrownMoldingItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pReplItemsDoc, _irgControlCrownMolding, clearPicklists, _pXVWrit);
		}

		private void SaveChairRailData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVReplItemsDoc pReplItemsDoc = pAddFeatDoc.ChairRailItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pReplItemsDoc, _irgControlChairRail, clearPicklists, _pXVWrit);
		}

		private void SaveOtherInteriorFeaturesData(AdditionalFeaturesDoc pAddFeatDoc, bool clearPicklists)
		{
			XVNewFeaturesDoc pNewFeaturesDoc = pAddFeatDoc.OtherInteriorFeaturesAddedItemsDoc;
			WorksheetAB.SaveNewFeaturesToDoc(pNewFeaturesDoc, _nfgOtherInteriorFeatures, _pXVWrit);
		}

		private void SaveNewLightsAddedData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			XVNewFeaturesDoc pNewFeaturesDoc = pAddFeatDoc.NewLightsAddedDoc;
			WorksheetAB.SaveNewFeaturesToDoc(pNewFeaturesDoc, _nfgControlLightsAdded, _pXVWrit);
		}

		private void SaveNewFeaturesData(AdditionalFeaturesDoc pAddFeatDoc)
		{
			XVNewFeaturesDoc pNewFeaturesDoc = pAddFeatDoc.NewFeaturesDoc;
			WorksheetAB.SaveNewFeaturesToDoc(pNewFeaturesDoc, _nfgControlFeaturesAdded, _pXVWrit);
		}

		#endregion

		#region Validate Page (without Loading and Saving Data)

		/// <summary>
		/// Validates what is currently in the controls, passing 0 as the page id. The document is
		/// neither loaded nor saved here.
		/// </summary>
		public PageErrorInfo ValidatePage()
		{
			return ValidateData(0);
		}

		#endregion // Validate Page (without Loading and Saving Data)

		#region DataChanged Event

		/// <summary>
		/// Handles change events from every group and from the notes box; outside LoadData it flags
		/// the writer as changed.
		/// </summary>
		private void OnDataChanged(object sender, System.EventArgs e)
		{	// don't set the isChanged if on load - this is set by
			// various calls that occur if the field is not blank
			if(_onLoad != true)
				_pXVWrit.SetChanged();
		}

		#endregion // DataChanged Event
	}
}
