/*
 * Shows and edits the structural questions for one occupancy: foundation material, window density,
 * exterior wall finish, roof type, roof structure, roof covering, floor system, and interior
 * partition walls for each use type. The occupancy is either the primary one held in XVData or a
 * secondary occupancy document. One of the public Initialize overloads must run first. It stores
 * the data and writer objects, sets the commercial, secondary-occupancy and agricultural "HBC"
 * flags, and attaches focus and change handlers. LoadData then fills the controls from stored
 * answers while _onLoad keeps those fills from being recorded as edits. SaveData writes control
 * values back, and ValidatePage collects PageErrorInfo entries. AdjustHeights restacks the visible
 * rows top to bottom whenever visibility or a picklist's size changes, and it sets the control's
 * own height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CMP = Core.MP;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using XVRS = Ixrerio.Data.XVRes.XVRS;
using Core.UI;
using Core.Sys;

namespace XV.UI
{
	/// <summary>
	/// A single Card holds every question row plus the use-type list. The designer positions of
	/// those children are only starting points, because AdjustHeights moves them at run time.
	/// </summary>
	public class StructuralOptionsSection : UserControl
	{
		/// <summary>
		/// A picklist is placed this many pixels above its label's top, so a label at 316 puts its
		/// picklist at 310.
		/// </summary>
		private const int LABEL_PICKLIST_DIFFERENCE = 6;
		/// <summary>
		/// This is the vertical gap between one stacked row's bottom and the next row's top, and
		/// also the padding below the last row.
		/// </summary>
		private const int SPACER_VALUE = 10;
		/// <summary>
		/// This is added to a measured item width when the combo box holds more items than
		/// MaxDropDownItems, so the dropdown's scroll bar does not cover the text.
		/// </summary>
		private const int SCROLL_BAR_ADJUST = 20;

		public Card _crdStructuralOptions;
		public Label _lblExteriorWallFinish;
		public Picklist _pklstExteriorWallFinish;
		public Label _lblRoofType;
		public Label _lblRoofCovering;
		public ErrorProvider _epRO;
		public Picklist _pklstRoofCovering;
		public ComboBox _cmbRoofType;
		public Label _lblFloorSystem;
		public Picklist _pklstFloorSystem;
		public Picklist _pklistRoofStructure;
		public Label _lblRoofStructure;
		public Label _lblFoundationMaterial;
		public Picklist _pklstFoundationMaterial;
		public Label _lblWindowDensity;
		public ComboBox _cmbWindowDensity;
		public UseType _useType;
		private Panel _panelRoofType;
		private IContainer components;

		/// <summary>
		/// These flags start true and are switched by the matching Applies or Show properties.
		/// Those setters change visibility and re-lay out the card. OccupancyDimensionedBy and
		/// AdjustHeights read the flags to decide which rows to restore and how to stack them.
		/// </summary>
		bool _exteriorWallFinishApplies = true;
		bool _isCommercial = true;
		string _occupancyDimensionedBy = "";
		/// <summary>
		/// Only AdjustHeights reads this, in its commercial branch, to decide whether the roof type
		/// label follows the exterior wall finish picklist.
		/// </summary>
		bool _isAttachedSecondaryOccupancy = true;
		bool _showFloorSystem = true;
		bool _roofStructureApplies = true;
		bool _foundationMaterialApplies = true;
		bool _windowDensityApplies = true;

		bool _firstTime;
		/// <summary>
		/// HideAllQuestions and HideRoofQuestions record their last request here.
		/// RoofStructureApplies checks both so that turning roof structure on cannot reveal it
		/// while roof questions are meant to be hidden.
		/// </summary>
		bool _hidingAllQuestions;
		bool _hidingRoofQuestions;
		bool _isUnfinishedSecondaryOccupancy;
		bool _resultsPageSeen;
		/// <summary>
		/// This is true only while LoadData runs. Every Handle...Changed method checks it, so
		/// control events raised by filling picklists and setting SelectedIndex are not recorded as
		/// user edits.
		/// </summary>
		bool _onLoad;
		XVData _pXVData;
		XVWriter _pXVWrit;
		/// <summary>
		/// This stays null for a primary occupancy. For a secondary occupancy it is the working
		/// document created in Initialize, and all loads, saves and edit flags go to it instead of
		/// _pXVData.
		/// </summary>
		XVSecondaryOccupancyDoc _secondaryOccupancyDoc;
		/// <summary>
		/// This is passed to GetUISectionSeen. Together with the results-page flag, it decides
		/// whether error icons appear yet.
		/// </summary>
		int _uiSectionSeen;
		bool _isSecondaryOccupancy;
		/// <summary>
		/// When true, most loading, saving, validation and event wiring is skipped, and the section
		/// reduces to hiding questions and clearing use types.
		/// </summary>
		bool _isAgriculturalAndDimensionedByHBC;
		/// <summary>
		/// HandleRoofCoveringChanged sets this after a real edit. HandleRoofCoveringLeave clears
		/// it, so the flat-roof check runs once per round of edits.
		/// </summary>
		bool _roofCoveringChanged;
		/// <summary>
		/// AddUseType accumulates this and restarts it at zero when the use-type list is empty.
		/// </summary>
		int _totalSF;

		/// <summary>
		/// This is raised by PicklistSizeChanged after the controls have been restacked, so a
		/// listener sees the new Height.
		/// </summary>
		public event EventHandler StructuralOptionsSizeChangedEvent;

		public StructuralOptionsSection()
		{
			InitializeComponent();

			// LanguageReplacer is called only after InitializeComponent, so the full control tree
			// exists when it is given this control.
			LanguageReplacer.Replace( this );
		}

		/// <summary>
		/// This is the setup shared by both public Initialize overloads. Assigning the IsCommercial
		/// property runs AdjustHeights through SetupForCommercial or SetupForAgricultural. Each
		/// call adds the SizeChanged and GotFocus handlers again, so one call per instance is
		/// expected.
		/// </summary>
		void Initialize( bool isCommercial )
		{
			this.IsCommercial = isCommercial;

			// Any picklist or the use-type list growing or shrinking, for example after an item is
			// added, triggers a restack through PicklistSizeChanged.
			_pklstExteriorWallFinish.SizeChanged += PicklistSizeChanged;
			_pklstFoundationMaterial.SizeChanged += PicklistSizeChanged;
			_pklstRoofCovering.SizeChanged += PicklistSizeChanged;
			_useType.SizeChanged += PicklistSizeChanged;
			_pklistRoofStructure.SizeChanged += PicklistSizeChanged;
			_pklstFloorSystem.SizeChanged += PicklistSizeChanged;

			// These GotFocus handlers all register this section as the writer's focus section. The
			// name-recording handlers are added separately in WireUpEvents.
			_pklstExteriorWallFinish.GotFocus += new EventHandler( ExteriorWallFinishGotFocus );
			_pklstFoundationMaterial.GotFocus += new EventHandler( FoundationMaterialGotFocus );
			_cmbWindowDensity.GotFocus += new EventHandler( WindowDensityGotFocus );
			_pklstFloorSystem.GotFocus += new EventHandler(_pklstFloorSystem_GotFocus);

			_cmbRoofType.GotFocus += new EventHandler( RoofTypeGotFocus );
			_pklstRoofCovering.GotFocus += new EventHandler( RoofMaterialGotFocus );

			// The roof type error is set on the panel that wraps the combo box, so the icon is
			// drawn to the panel's left.
			_epRO.SetIconAlignment( _panelRoofType, ErrorIconAlignment.MiddleLeft );
		}

		/// <summary>
		/// This sets up the primary occupancy. The agricultural "HBC" flag must be computed before
		/// WireUpEvents, which reads it to choose which handlers to attach.
		/// </summary>
		public void Initialize( XVData xvData, XVWriter xvWrit, int uiSectionSeen, bool isCommercial )
		{
			Initialize( isCommercial );

			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_useType.Initialize( xvWrit );

			_isCommercial = isCommercial;
			_uiSectionSeen = uiSectionSeen;
			_secondaryOccupancyDoc = null;
			_isSecondaryOccupancy = false;
			// This is true only for a non-commercial occupancy whose XVData.DimensionedBy is
			// exactly "HBC".
			_isAgriculturalAndDimensionedByHBC = !isCommercial && xvData.DimensionedBy == "HBC";

			this.WireUpEvents();
		}

		/// <summary>
		/// This sets up a secondary occupancy. The same steps run as for the primary case, but
		/// answers come from item-info collections on the secondary document.
		/// </summary>
		public void Initialize( XVSecondaryOccupancyDoc secondaryOccupancyDoc, XVData xvData, XVWriter xvWrit, 
			int uiSectionSeen, bool isCommercial )
		{
			Initialize( isCommercial );

			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_useType.Initialize( xvWrit );

			_isCommercial = isCommercial;
			_uiSectionSeen = uiSectionSeen;
			_secondaryOccupancyDoc = secondaryOccupancyDoc;
			_isSecondaryOccupancy = true;
			// The section works on a new document filled from the argument through
			// CloneReferenceFrom. Edit flags and saved percentages go to this instance, which
			// SecondaryOccDoc returns.
			_secondaryOccupancyDoc = new XVSecondaryOccupancyDoc();
			_secondaryOccupancyDoc.CloneReferenceFrom( secondaryOccupancyDoc );
			// This flag is taken from the argument's DimensionedBy, while the DimensionedBy
			// property later reads the working document.
			_isAgriculturalAndDimensionedByHBC = !isCommercial && secondaryOccupancyDoc.DimensionedBy == "HBC";

			this.WireUpEvents();
		}

		/// <summary>
		/// Disposes the container that owns the ErrorProvider before the base UserControl cleans
		/// up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Builds the card and its children. The four percentage picklists share the same settings
		/// (one column, percent mode, 0 to 100, step 10). LoadDataForPicklist later changes their
		/// up/down steps to 5 and 1.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._crdStructuralOptions = new Core.UI.Card();
			this._cmbWindowDensity = new System.Windows.Forms.ComboBox();
			this._lblWindowDensity = new System.Windows.Forms.Label();
			this._lblFoundationMaterial = new System.Windows.Forms.Label();
			this._pklstFoundationMaterial = new Core.UI.Picklist();
			this._panelRoofType = new System.Windows.Forms.Panel();
			this._cmbRoofType = new System.Windows.Forms.ComboBox();
			this._pklistRoofStructure = new Core.UI.Picklist();
			this._lblRoofStructure = new System.Windows.Forms.Label();
			this._lblFloorSystem = new System.Windows.Forms.Label();
			this._pklstFloorSystem = new Core.UI.Picklist();
			this._pklstRoofCovering = new Core.UI.Picklist();
			this._lblRoofCovering = new System.Windows.Forms.Label();
			this._lblRoofType = new System.Windows.Forms.Label();
			this._pklstExteriorWallFinish = new Core.UI.Picklist();
			this._lblExteriorWallFinish = new System.Windows.Forms.Label();
			this._epRO = new System.Windows.Forms.ErrorProvider( this.components );
			this._useType = new UseType();
			this._crdStructuralOptions.SuspendLayout();
			this._panelRoofType.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this._epRO ) ).BeginInit();
			this.SuspendLayout();
			// 
			// _crdStructuralOptions
			// 
			this._crdStructuralOptions.CardBackColor = System.Drawing.Color.White;
			this._crdStructuralOptions.CardForeColor = System.Drawing.Color.Empty;
			this._crdStructuralOptions.Collapsible = false;
			this._crdStructuralOptions.Controls.Add( this._cmbWindowDensity );
			this._crdStructuralOptions.Controls.Add( this._lblWindowDensity );
			this._crdStructuralOptions.Controls.Add( this._lblFoundationMaterial );
			this._crdStructuralOptions.Controls.Add( this._pklstFoundationMaterial );
			this._crdStructuralOptions.Controls.Add( this._panelRoofType );
			this._crdStructuralOptions.Controls.Add( this._useType );
			this._crdStructuralOptions.Controls.Add( this._pklistRoofStructure );
			this._crdStructuralOptions.Controls.Add( this._lblRoofStructure );
			this._crdStructuralOptions.Controls.Add( this._lblFloorSystem );
			this._crdStructuralOptions.Controls.Add( this._pklstFloorSystem );
			this._crdStructuralOptions.Controls.Add( this._pklstRoofCovering );
			this._crdStructuralOptions.Controls.Add( this._lblRoofCovering );
			this._crdStructuralOptions.Controls.Add( this._lblRoofType );
			this._crdStructuralOptions.Controls.Add( this._pklstExteriorWallFinish );
			this._crdStructuralOptions.Controls.Add( this._lblExteriorWallFinish );
			this._crdStructuralOptions.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this._crdStructuralOptions.Location = new System.Drawing.Point( 0, 0 );
			this._crdStructuralOptions.Name = "_crdStructuralOptions";
			this._crdStructuralOptions.Size = new System.Drawing.Size( 799, 808 );
			this._crdStructuralOptions.TabIndex = 0;
			this._crdStructuralOptions.TabStop = false;
			this._crdStructuralOptions.Text = "Structural Options";
			// 
			// _cmbWindowDensity
			// 
			this._cmbWindowDensity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbWindowDensity.Location = new System.Drawing.Point( 250, 124 );
			this._cmbWindowDensity.Name = "_cmbWindowDensity";
			this._cmbWindowDensity.Size = new System.Drawing.Size( 200, 21 );
			this._cmbWindowDensity.TabIndex = 3;
			// 
			// _lblWindowDensity
			// 
			this._lblWindowDensity.AutoSize = true;
			this._lblWindowDensity.Font = new System.Drawing.Font( "Tahoma", 8.25F );
			this._lblWindowDensity.Location = new System.Drawing.Point( 71, 124 );
			this._lblWindowDensity.Name = "_lblWindowDensity";
			this._lblWindowDensity.Size = new System.Drawing.Size( 88, 13 );
			this._lblWindowDensity.TabIndex = 2;
			this._lblWindowDensity.Text = "Window Density:";
			this._lblWindowDensity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblFoundationMaterial
			// 
			this._lblFoundationMaterial.AutoSize = true;
			this._lblFoundationMaterial.Font = new System.Drawing.Font( "Tahoma", 8.25F );
			this._lblFoundationMaterial.Location = new System.Drawing.Point( 71, 32 );
			this._lblFoundationMaterial.Name = "_lblFoundationMaterial";
			this._lblFoundationMaterial.Size = new System.Drawing.Size( 106, 13 );
			this._lblFoundationMaterial.TabIndex = 0;
			this._lblFoundationMaterial.Text = "Foundation Material:";
			this._lblFoundationMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _pklstFoundationMaterial
			// 
			this._pklstFoundationMaterial.AddRemoveButton = true;
			this._pklstFoundationMaterial.AddRemoveLeft = 448;
			this._pklstFoundationMaterial.AddRemoveSecondColumnLeft = 426;
			this._pklstFoundationMaterial.AllowPast100 = false;
			this._pklstFoundationMaterial.AllowUnder100 = false;
			this._pklstFoundationMaterial.AllowZero = true;
			this._pklstFoundationMaterial.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklstFoundationMaterial.CheckBox = false;
			this._pklstFoundationMaterial.CheckBoxLeft = 10;
			this._pklstFoundationMaterial.CheckBoxSecondColumnWidth = 152;
			this._pklstFoundationMaterial.CheckBoxWidth = 250;
			this._pklstFoundationMaterial.ComboBox = true;
			this._pklstFoundationMaterial.ComboBoxLeft = 10;
			this._pklstFoundationMaterial.ComboBoxSecondColumnLeft = 172;
			this._pklstFoundationMaterial.ComboBoxSecondColumnWidth = 152;
			this._pklstFoundationMaterial.ComboBoxWidth = 200;
			this._pklstFoundationMaterial.DistributePercentsOverGroupsOnly = false;
			this._pklstFoundationMaterial.Location = new System.Drawing.Point( 240, 32 );
			this._pklstFoundationMaterial.Name = "_pklstFoundationMaterial";
			this._pklstFoundationMaterial.NumberOfPicklistItems = 0;
			this._pklstFoundationMaterial.OneColumn = true;
			this._pklstFoundationMaterial.Percent = true;
			this._pklstFoundationMaterial.PercentSignSecondColumnLeft = 400;
			this._pklstFoundationMaterial.PicklistItemHeight = 25;
			this._pklstFoundationMaterial.SecondColumnLeft = 0;
			this._pklstFoundationMaterial.ShowErrorIcons = false;
			this._pklstFoundationMaterial.Size = new System.Drawing.Size( 496, 72 );
			this._pklstFoundationMaterial.SquareFootageSecondColumnLeft = 400;
			this._pklstFoundationMaterial.SuspendColumnProperties = false;
			this._pklstFoundationMaterial.SuspendTotalLabelsVisibilites = false;
			this._pklstFoundationMaterial.TabIndex = 1;
			this._pklstFoundationMaterial.UpDown = true;
			this._pklstFoundationMaterial.UpDownDecrement = 1;
			this._pklstFoundationMaterial.UpDownIncrement = 10;
			this._pklstFoundationMaterial.UpDownLeft = 374;
			this._pklstFoundationMaterial.UpDownMax = 100;
			this._pklstFoundationMaterial.UpDownMaxLength = 3;
			this._pklstFoundationMaterial.UpDownMin = 0;
			this._pklstFoundationMaterial.UpDownSecondColumnLeft = 358;
			this._pklstFoundationMaterial.UpDownSecondColumnWidth = 42;
			this._pklstFoundationMaterial.UpDownUseCommas = false;
			this._pklstFoundationMaterial.UpDownWidth = 42;
			this._pklstFoundationMaterial.UseSecondColumnProperties = false;
			this._pklstFoundationMaterial.UseSystemColors = true;
			// 
			// _panelRoofType
			// 
			this._panelRoofType.Controls.Add( this._cmbRoofType );
			this._panelRoofType.Location = new System.Drawing.Point( 240, 296 );
			this._panelRoofType.Name = "_panelRoofType";
			this._panelRoofType.Size = new System.Drawing.Size( 323, 21 );
			this._panelRoofType.TabIndex = 7;
			// 
			// _cmbRoofType
			// 
			this._cmbRoofType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbRoofType.Location = new System.Drawing.Point( 10, 0 );
			this._cmbRoofType.Name = "_cmbRoofType";
			this._cmbRoofType.Size = new System.Drawing.Size( 200, 21 );
			this._cmbRoofType.TabIndex = 0;
			// 
			// _pklistRoofStructure
			// 
			this._pklistRoofStructure.AddRemoveButton = true;
			this._pklistRoofStructure.AddRemoveLeft = 448;
			this._pklistRoofStructure.AddRemoveSecondColumnLeft = 426;
			this._pklistRoofStructure.AllowPast100 = false;
			this._pklistRoofStructure.AllowUnder100 = false;
			this._pklistRoofStructure.AllowZero = true;
			this._pklistRoofStructure.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklistRoofStructure.CheckBox = false;
			this._pklistRoofStructure.CheckBoxLeft = 10;
			this._pklistRoofStructure.CheckBoxSecondColumnWidth = 152;
			this._pklistRoofStructure.CheckBoxWidth = 250;
			this._pklistRoofStructure.ComboBox = true;
			this._pklistRoofStructure.ComboBoxLeft = 10;
			this._pklistRoofStructure.ComboBoxSecondColumnLeft = 172;
			this._pklistRoofStructure.ComboBoxSecondColumnWidth = 152;
			this._pklistRoofStructure.ComboBoxWidth = 200;
			this._pklistRoofStructure.DistributePercentsOverGroupsOnly = false;
			this._pklistRoofStructure.Location = new System.Drawing.Point( 240, 376 );
			this._pklistRoofStructure.Name = "_pklistRoofStructure";
			this._pklistRoofStructure.NumberOfPicklistItems = 0;
			this._pklistRoofStructure.OneColumn = true;
			this._pklistRoofStructure.Percent = true;
			this._pklistRoofStructure.PercentSignSecondColumnLeft = 400;
			this._pklistRoofStructure.PicklistItemHeight = 25;
			this._pklistRoofStructure.SecondColumnLeft = 0;
			this._pklistRoofStructure.ShowErrorIcons = false;
			this._pklistRoofStructure.Size = new System.Drawing.Size( 496, 72 );
			this._pklistRoofStructure.SquareFootageSecondColumnLeft = 400;
			this._pklistRoofStructure.SuspendColumnProperties = false;
			this._pklistRoofStructure.SuspendTotalLabelsVisibilites = false;
			this._pklistRoofStructure.TabIndex = 9;
			this._pklistRoofStructure.UpDown = true;
			this._pklistRoofStructure.UpDownDecrement = 1;
			this._pklistRoofStructure.UpDownIncrement = 10;
			this._pklistRoofStructure.UpDownLeft = 374;
			this._pklistRoofStructure.UpDownMax = 100;
			this._pklistRoofStructure.UpDownMaxLength = 3;
			this._pklistRoofStructure.UpDownMin = 0;
			this._pklistRoofStructure.UpDownSecondColumnLeft = 358;
			this._pklistRoofStructure.UpDownSecondColumnWidth = 42;
			this._pklistRoofStructure.UpDownUseCommas = false;
			this._pklistRoofStructure.UpDownWidth = 42;
			this._pklistRoofStructure.UseSecondColumnProperties = false;
			this._pklistRoofStructure.UseSystemColors = true;
			// 
			// _lblRoofStructure
			// 
			this._lblRoofStructure.AutoSize = true;
			this._lblRoofStructure.Font = new System.Drawing.Font( "Tahoma", 8.25F );
			this._lblRoofStructure.Location = new System.Drawing.Point( 71, 376 );
			this._lblRoofStructure.Name = "_lblRoofStructure";
			this._lblRoofStructure.Size = new System.Drawing.Size( 82, 13 );
			this._lblRoofStructure.TabIndex = 8;
			this._lblRoofStructure.Text = "Roof Structure:";
			this._lblRoofStructure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblFloorSystem
			// 
			this._lblFloorSystem.AutoSize = true;
			this._lblFloorSystem.Font = new System.Drawing.Font( "Tahoma", 8.25F );
			this._lblFloorSystem.Location = new System.Drawing.Point( 71, 584 );
			this._lblFloorSystem.Name = "_lblFloorSystem";
			this._lblFloorSystem.Size = new System.Drawing.Size( 73, 13 );
			this._lblFloorSystem.TabIndex = 12;
			this._lblFloorSystem.Text = "Floor System:";
			this._lblFloorSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _pklstFloorSystem
			// 
			this._pklstFloorSystem.AddRemoveButton = true;
			this._pklstFloorSystem.AddRemoveLeft = 448;
			this._pklstFloorSystem.AddRemoveSecondColumnLeft = 426;
			this._pklstFloorSystem.AllowPast100 = false;
			this._pklstFloorSystem.AllowUnder100 = false;
			this._pklstFloorSystem.AllowZero = true;
			this._pklstFloorSystem.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklstFloorSystem.CheckBox = false;
			this._pklstFloorSystem.CheckBoxLeft = 10;
			this._pklstFloorSystem.CheckBoxSecondColumnWidth = 152;
			this._pklstFloorSystem.CheckBoxWidth = 250;
			this._pklstFloorSystem.ComboBox = true;
			this._pklstFloorSystem.ComboBoxLeft = 10;
			this._pklstFloorSystem.ComboBoxSecondColumnLeft = 172;
			this._pklstFloorSystem.ComboBoxSecondColumnWidth = 152;
			this._pklstFloorSystem.ComboBoxWidth = 200;
			this._pklstFloorSystem.DistributePercentsOverGroupsOnly = false;
			this._pklstFloorSystem.Location = new System.Drawing.Point( 240, 584 );
			this._pklstFloorSystem.Name = "_pklstFloorSystem";
			this._pklstFloorSystem.NumberOfPicklistItems = 0;
			this._pklstFloorSystem.OneColumn = true;
			this._pklstFloorSystem.Percent = true;
			this._pklstFloorSystem.PercentSignSecondColumnLeft = 400;
			this._pklstFloorSystem.PicklistItemHeight = 25;
			this._pklstFloorSystem.SecondColumnLeft = 0;
			this._pklstFloorSystem.ShowErrorIcons = false;
			this._pklstFloorSystem.Size = new System.Drawing.Size( 496, 72 );
			this._pklstFloorSystem.SquareFootageSecondColumnLeft = 400;
			this._pklstFloorSystem.SuspendColumnProperties = false;
			this._pklstFloorSystem.SuspendTotalLabelsVisibilites = false;
			this._pklstFloorSystem.TabIndex = 13;
			this._pklstFloorSystem.UpDown = true;
			this._pklstFloorSystem.UpDownDecrement = 1;
			this._pklstFloorSystem.UpDownIncrement = 10;
			this._pklstFloorSystem.UpDownLeft = 374;
			this._pklstFloorSystem.UpDownMax = 100;
			this._pklstFloorSystem.UpDownMaxLength = 3;
			this._pklstFloorSystem.UpDownMin = 0;
			this._pklstFloorSystem.UpDownSecondColumnLeft = 358;
			this._pklstFloorSystem.UpDownSecondColumnWidth = 42;
			this._pklstFloorSystem.UpDownUseCommas = false;
			this._pklstFloorSystem.UpDownWidth = 42;
			this._pklstFloorSystem.UseSecondColumnProperties = false;
			this._pklstFloorSystem.UseSystemColors = true;
			// 
			// _pklstRoofCovering
			// 
			this._pklstRoofCovering.AddRemoveButton = true;
			this._pklstRoofCovering.AddRemoveLeft = 448;
			this._pklstRoofCovering.AddRemoveSecondColumnLeft = 426;
			this._pklstRoofCovering.AllowPast100 = false;
			this._pklstRoofCovering.AllowUnder100 = false;
			this._pklstRoofCovering.AllowZero = true;
			this._pklstRoofCovering.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklstRoofCovering.CheckBox = false;
			this._pklstRoofCovering.CheckBoxLeft = 10;
			this._pklstRoofCovering.CheckBoxSecondColumnWidth = 152;
			this._pklstRoofCovering.CheckBoxWidth = 250;
			this._pklstRoofCovering.ComboBox = true;
			this._pklstRoofCovering.ComboBoxLeft = 10;
			this._pklstRoofCovering.ComboBoxSecondColumnLeft = 172;
			this._pklstRoofCovering.ComboBoxSecondColumnWidth = 152;
			this._pklstRoofCovering.ComboBoxWidth = 200;
			this._pklstRoofCovering.DistributePercentsOverGroupsOnly = false;
			this._pklstRoofCovering.Location = new System.Drawing.Point( 240, 472 );
			this._pklstRoofCovering.Name = "_pklstRoofCovering";
			this._pklstRoofCovering.NumberOfPicklistItems = 0;
			this._pklstRoofCovering.OneColumn = true;
			this._pklstRoofCovering.Percent = true;
			this._pklstRoofCovering.PercentSignSecondColumnLeft = 400;
			this._pklstRoofCovering.PicklistItemHeight = 25;
			this._pklstRoofCovering.SecondColumnLeft = 0;
			this._pklstRoofCovering.ShowErrorIcons = false;
			this._pklstRoofCovering.Size = new System.Drawing.Size( 496, 72 );
			this._pklstRoofCovering.SquareFootageSecondColumnLeft = 400;
			this._pklstRoofCovering.SuspendColumnProperties = false;
			this._pklstRoofCovering.SuspendTotalLabelsVisibilites = false;
			this._pklstRoofCovering.TabIndex = 11;
			this._pklstRoofCovering.UpDown = true;
			this._pklstRoofCovering.UpDownDecrement = 1;
			this._pklstRoofCovering.UpDownIncrement = 10;
			this._pklstRoofCovering.UpDownLeft = 374;
			this._pklstRoofCovering.UpDownMax = 100;
			this._pklstRoofCovering.UpDownMaxLength = 3;
			this._pklstRoofCovering.UpDownMin = 0;
			this._pklstRoofCovering.UpDownSecondColumnLeft = 358;
			this._pklstRoofCovering.UpDownSecondColumnWidth = 42;
			this._pklstRoofCovering.UpDownUseCommas = false;
			this._pklstRoofCovering.UpDownWidth = 42;
			this._pklstRoofCovering.UseSecondColumnProperties = false;
			this._pklstRoofCovering.UseSystemColors = true;
			// 
			// _lblRoofCovering
			// 
			this._lblRoofCovering.AutoSize = true;
			this._lblRoofCovering.Font = new System.Drawing.Font( "Tahoma", 8.25F );
			this._lblRoofCovering.Location = new System.Drawing.Point( 71, 472 );
			this._lblRoofCovering.Name = "_lblRoofCovering";
			this._lblRoofCovering.Size = new System.Drawing.Size( 75, 13 );
			this._lblRoofCovering.TabIndex = 10;
			this._lblRoofCovering.Text = "Roof Material:";
			this._lblRoofCovering.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblRoofType
			// 
			this._lblRoofType.AutoSize = true;
			this._lblRoofType.Font = new System.Drawing.Font( "Tahoma", 8.25F );
			this._lblRoofType.Location = new System.Drawing.Point( 71, 296 );
			this._lblRoofType.Name = "_lblRoofType";
			this._lblRoofType.Size = new System.Drawing.Size( 61, 13 );
			this._lblRoofType.TabIndex = 6;
			this._lblRoofType.Text = "Roof Type:";
			this._lblRoofType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _pklstExteriorWallFinish
			// 
			this._pklstExteriorWallFinish.AddRemoveButton = true;
			this._pklstExteriorWallFinish.AddRemoveLeft = 448;
			this._pklstExteriorWallFinish.AddRemoveSecondColumnLeft = 426;
			this._pklstExteriorWallFinish.AllowPast100 = false;
			this._pklstExteriorWallFinish.AllowUnder100 = false;
			this._pklstExteriorWallFinish.AllowZero = true;
			this._pklstExteriorWallFinish.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklstExteriorWallFinish.CheckBox = false;
			this._pklstExteriorWallFinish.CheckBoxLeft = 10;
			this._pklstExteriorWallFinish.CheckBoxSecondColumnWidth = 152;
			this._pklstExteriorWallFinish.CheckBoxWidth = 250;
			this._pklstExteriorWallFinish.ComboBox = true;
			this._pklstExteriorWallFinish.ComboBoxLeft = 10;
			this._pklstExteriorWallFinish.ComboBoxSecondColumnLeft = 172;
			this._pklstExteriorWallFinish.ComboBoxSecondColumnWidth = 152;
			this._pklstExteriorWallFinish.ComboBoxWidth = 200;
			this._pklstExteriorWallFinish.DistributePercentsOverGroupsOnly = false;
			this._pklstExteriorWallFinish.Location = new System.Drawing.Point( 240, 216 );
			this._pklstExteriorWallFinish.Name = "_pklstExteriorWallFinish";
			this._pklstExteriorWallFinish.NumberOfPicklistItems = 0;
			this._pklstExteriorWallFinish.OneColumn = true;
			this._pklstExteriorWallFinish.Percent = true;
			this._pklstExteriorWallFinish.PercentSignSecondColumnLeft = 400;
			this._pklstExteriorWallFinish.PicklistItemHeight = 25;
			this._pklstExteriorWallFinish.SecondColumnLeft = 0;
			this._pklstExteriorWallFinish.ShowErrorIcons = false;
			this._pklstExteriorWallFinish.Size = new System.Drawing.Size( 496, 72 );
			this._pklstExteriorWallFinish.SquareFootageSecondColumnLeft = 400;
			this._pklstExteriorWallFinish.SuspendColumnProperties = false;
			this._pklstExteriorWallFinish.SuspendTotalLabelsVisibilites = false;
			this._pklstExteriorWallFinish.TabIndex = 5;
			this._pklstExteriorWallFinish.UpDown = true;
			this._pklstExteriorWallFinish.UpDownDecrement = 1;
			this._pklstExteriorWallFinish.UpDownIncrement = 10;
			this._pklstExteriorWallFinish.UpDownLeft = 374;
			this._pklstExteriorWallFinish.UpDownMax = 100;
			this._pklstExteriorWallFinish.UpDownMaxLength = 3;
			this._pklstExteriorWallFinish.UpDownMin = 0;
			this._pklstExteriorWallFinish.UpDownSecondColumnLeft = 358;
			this._pklstExteriorWallFinish.UpDownSecondColumnWidth = 42;
			this._pklstExteriorWallFinish.UpDownUseCommas = false;
			this._pklstExteriorWallFinish.UpDownWidth = 42;
			this._pklstExteriorWallFinish.UseSecondColumnProperties = false;
			this._pklstExteriorWallFinish.UseSystemColors = true;
			// 
			// _lblExteriorWallFinish
			// 
			this._lblExteriorWallFinish.AutoSize = true;
			this._lblExteriorWallFinish.Font = new System.Drawing.Font( "Tahoma", 8.25F );
			this._lblExteriorWallFinish.Location = new System.Drawing.Point( 71, 216 );
			this._lblExteriorWallFinish.Name = "_lblExteriorWallFinish";
			this._lblExteriorWallFinish.Size = new System.Drawing.Size( 102, 13 );
			this._lblExteriorWallFinish.TabIndex = 4;
			this._lblExteriorWallFinish.Text = "Exterior Wall Finish:";
			this._lblExteriorWallFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _epRO
			// 
			this._epRO.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epRO.ContainerControl = this;
			// 
			// _useType
			// 
			this._useType.Location = new System.Drawing.Point( 32, 696 );
			this._useType.Name = "_useType";
			this._useType.Size = new System.Drawing.Size( 700, 96 );
			this._useType.TabIndex = 14;
			// 
			// StructuralOptionsSection
			// 
			this.Controls.Add( this._crdStructuralOptions );
			this.Name = "StructuralOptionsSection";
			this.Size = new System.Drawing.Size( 808, 816 );
			this._crdStructuralOptions.ResumeLayout( false );
			this._crdStructuralOptions.PerformLayout();
			this._panelRoofType.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this._epRO ) ).EndInit();
			this.ResumeLayout( false );
		}

		#endregion

		/// <summary>
		/// Passes through to the card caption.
		/// </summary>
		public string CardText
		{
			get { return _crdStructuralOptions.Text; }
			set { _crdStructuralOptions.Text = value; }
		}

		/// <summary>
		/// The setter changes the label and picklist visibility together and re-lays out at once.
		/// LoadFoundationMaterial sets it from whether any questions or items exist.
		/// </summary>
		public bool FoundationMaterialApplies
		{
			get { return _foundationMaterialApplies; }
			set
			{
				_foundationMaterialApplies = value;

				_lblFoundationMaterial.Visible = _foundationMaterialApplies;
				_pklstFoundationMaterial.Visible = _foundationMaterialApplies;

				this.AdjustHeights();
			}
		}

		/// <summary>
		/// The window density label and combo box follow this flag. When it is false, AdjustHeights
		/// gives the exterior wall finish the combo box's slot.
		/// </summary>
		public bool WindowDensityApplies
		{
			get { return _windowDensityApplies; }
			set
			{
				_windowDensityApplies = value;

				_lblWindowDensity.Visible = _windowDensityApplies;
				_cmbWindowDensity.Visible = _windowDensityApplies;

				this.AdjustHeights();
			}
		}

		/// <summary>
		/// Same pattern as FoundationMaterialApplies, for the exterior wall finish row.
		/// </summary>
		public bool ExteriorWallFinishApplies
		{
			get { return _exteriorWallFinishApplies; }
			set
			{
				_exteriorWallFinishApplies = value;

				_lblExteriorWallFinish.Visible = _exteriorWallFinishApplies;
				_pklstExteriorWallFinish.Visible = _exteriorWallFinishApplies;

				this.AdjustHeights();
			}
		}

		/// <summary>
		/// This only records the flag; it changes no visibility by itself.
		/// </summary>
		public bool HidingAllQuestions
		{
			get { return _hidingAllQuestions; }
			set { _hidingAllQuestions = value; }
		}

		public bool HidingRoofQuestions
		{
			get { return _hidingRoofQuestions; }
			set { _hidingRoofQuestions = value; }
		}

		/// <summary>
		/// This is the sum of square footage from AddUseType calls since the use-type list was last
		/// empty.
		/// </summary>
		public int TotalSF
		{
			get { return _totalSF; }
		}

		/// <summary>
		/// This is private so that only Initialize switches mode. Both branches currently just
		/// re-lay out.
		/// </summary>
		bool IsCommercial
		{
			get { return _isCommercial; }
			set
			{
				_isCommercial = value;

				if( value == true )
				{
					this.SetupForCommercial();
				}
				else
				{
					this.SetupForAgricultural();
				}
			}
		}

		/// <summary>
		/// Decides which questions are visible from the dimensioning value. "HBC" hides everything
		/// and returns after re-layout. Any other value first restores the three top rows whose
		/// Applies flag is set. It then hides the roof rows for "DBCH" or "DH" and shows them for
		/// anything else. HidingAllQuestions is not reset on this path.
		/// </summary>
		public string OccupancyDimensionedBy
		{
			get { return _occupancyDimensionedBy; }
			set
			{
				_occupancyDimensionedBy = value;

				// Visibility is not touched when the control is hosted in the Windows Forms
				// designer.
				if( !this.DesignMode )
				{
					bool hideAll = value == "HBC";

					if( hideAll )
					{
						this.HideAllQuestions( hideAll );

						this.AdjustHeights();

						return;
					}

					if( this.ExteriorWallFinishApplies )
					{
						_lblExteriorWallFinish.Visible = true;
						_pklstExteriorWallFinish.Visible = true;
					}
					if( this.FoundationMaterialApplies )
					{
						_lblFoundationMaterial.Visible = true;
						_pklstFoundationMaterial.Visible = true;
					}
					if( this.WindowDensityApplies )
					{
						_lblWindowDensity.Visible = true;
						_cmbWindowDensity.Visible = true;
					}

					bool hideItems = value == "DBCH" || value == "DH";
					this.HideRoofQuestions( hideItems );

					this.AdjustHeights();
				}
			}
		}

		/// <summary>
		/// The value is stored and the control re-lays out outside design mode. LoadData sets it
		/// from the attached document or from XVData.
		/// </summary>
		public bool IsUnfinishedSecondaryOccupancy
		{
			get { return _isUnfinishedSecondaryOccupancy; }
			set 
			{ 
				_isUnfinishedSecondaryOccupancy = value;

				if( !this.DesignMode )
				{
					this.AdjustHeights();
				}
			}
		}

		/// <summary>
		/// Turning roof structure off always hides it. Turning it on shows it only when neither
		/// hide flag is set. For example, with "DH" dimensioning, HidingRoofQuestions is true, so
		/// setting this to true keeps the row hidden.
		/// </summary>
		public bool RoofStructureApplies
		{
			get { return _roofStructureApplies; }
			set
			{
				_roofStructureApplies = value;

				if( value == false )
				{
					_lblRoofStructure.Visible = value;
					_pklistRoofStructure.Visible = value;
				}
				else if( !this.HidingAllQuestions && !this.HidingRoofQuestions )
				{
					_lblRoofStructure.Visible = value;
					_pklistRoofStructure.Visible = value;
				}

				this.AdjustHeights();
			}
		}

		/// <summary>
		/// The value is stored, and outside design mode the floor system row is shown or hidden and
		/// the card re-laid out. LoadFloorSystem sets it from whether the floor system applies.
		/// </summary>
		public bool ShowFloorSystem
		{
			get { return _showFloorSystem; }
			set
			{
				_showFloorSystem = value;

				if( !this.DesignMode )
				{
					this.HideFloorSystem( !_showFloorSystem );

					this.AdjustHeights();
				}
			}
		}

		/// <summary>
		/// The count check runs before the item is added, so only the first item after a Clear
		/// resets the total. For example, adding 1000 and then 500 gives 1500; after SaveData
		/// clears the list, adding 800 gives 800.
		/// </summary>
		public void AddUseType( string labelText, int squareFeet )
		{
			if( _useType.ItemCount == 0 )
			{
				_totalSF = 0;
			}

			_totalSF += squareFeet;

			_useType.AddItem( labelText );
		}

		/// <summary>
		/// Commercial occupancies add SF. Other occupancies prefer CalculatedSF and use SF only
		/// when CalculatedSF is zero. For example, CalculatedSF 0 and SF 1200 adds 1200, while
		/// CalculatedSF 900 adds 900.
		/// </summary>
		public void AddUseType( XVSecondaryOccupancyDoc secondaryOccupancyDoc, bool isCommercial )
		{
			if( _useType.ItemCount == 0 )
			{
				_totalSF = 0;
			}

			if( isCommercial )
			{
				_totalSF += secondaryOccupancyDoc.SF;
			}
			else
			{
				if( secondaryOccupancyDoc.CalculatedSF != 0 )
				{
					_totalSF += secondaryOccupancyDoc.CalculatedSF;
				}
				else
				{
					_totalSF += secondaryOccupancyDoc.SF;
				}
			}

			_useType.AddItem( secondaryOccupancyDoc );
		}

		/// <summary>
		/// Stacks the rows in a fixed order: foundation, window density, exterior wall finish, roof
		/// type, roof structure, roof covering, floor system, then use types. Each row sits
		/// SPACER_VALUE below the previous visible row's bottom, and a hidden row hands its top to
		/// the next one. For example, a foundation picklist at top 32 with height 72 ends at 104,
		/// so the window density combo goes to 114.
		/// </summary>
		public void AdjustHeights()
		{
			// regular heights
			if( this.FoundationMaterialApplies )
			{
				_cmbWindowDensity.Top = _pklstFoundationMaterial.Bottom + SPACER_VALUE;
			}
			else
			{
				// With foundation hidden, window density takes the foundation picklist's top,
				// which never moves.
				_cmbWindowDensity.Top = _pklstFoundationMaterial.Top;
			}

			if( this.WindowDensityApplies )
			{
				_pklstExteriorWallFinish.Top = _cmbWindowDensity.Bottom + SPACER_VALUE;
				_lblWindowDensity.Top = _cmbWindowDensity.Top;
			}
			else
			{
				// With window density hidden, the exterior wall finish moves up into the combo
				// box's slot.
				_pklstExteriorWallFinish.Top = _cmbWindowDensity.Top;
			}

			// The roof type label follows the exterior wall finish only in these two cases. In any
			// other case it keeps its previous top, and the roof rows stack from there.
			if( this.IsCommercial )
			{
				if( _isAttachedSecondaryOccupancy )
				{
					_lblRoofType.Top = _pklstExteriorWallFinish.Bottom + SPACER_VALUE;
                    _lblExteriorWallFinish.Top = _pklstExteriorWallFinish.Top;
				}
			}
			else if( this.ExteriorWallFinishApplies )
			{
				_lblRoofType.Top = _pklstExteriorWallFinish.Bottom + SPACER_VALUE;
                _lblExteriorWallFinish.Top = _pklstExteriorWallFinish.Top;
			}

			// Aligns the panel with the roof type label, allowing for the combo box's offset
			// inside the panel. With the combo at top 0 and the label at 298, the panel goes to
			// 294.
			_panelRoofType.Top = _lblRoofType.Top - _cmbRoofType.Top - 4;
			_lblRoofStructure.Top = _panelRoofType.Bottom + SPACER_VALUE;
			_pklistRoofStructure.Top = _lblRoofStructure.Top - LABEL_PICKLIST_DIFFERENCE;

			if( this.RoofStructureApplies )
			{
				_lblRoofCovering.Top = _pklistRoofStructure.Bottom + SPACER_VALUE;
				_pklstRoofCovering.Top = _lblRoofCovering.Top - LABEL_PICKLIST_DIFFERENCE;
			}
			else
			{
				_lblRoofCovering.Top = _panelRoofType.Bottom + SPACER_VALUE;
				_pklstRoofCovering.Top = _lblRoofStructure.Top - LABEL_PICKLIST_DIFFERENCE;
			}

			if( this.ShowFloorSystem )
			{
				// When roof questions are in play (commercial, "LW", "LWP" or the StructureSection
				// default), the floor system goes below roof covering. Otherwise it goes below the
				// exterior wall finish, since roof rows are then not loaded.
				if( IsCommercial || OccupancyDimensionedBy == "LW" || OccupancyDimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(OccupancyDimensionedBy))
				{
					_lblFloorSystem.Top = _pklstRoofCovering.Bottom + SPACER_VALUE;
				}
				else
				{
					_lblFloorSystem.Top = _pklstExteriorWallFinish.Bottom + SPACER_VALUE;
				}

				_pklstFloorSystem.Top = _lblFloorSystem.Top - LABEL_PICKLIST_DIFFERENCE;
				_crdStructuralOptions.Height = _pklstFloorSystem.Bottom + SPACER_VALUE;
			}
			else if( IsCommercial || OccupancyDimensionedBy == "LW" || OccupancyDimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(OccupancyDimensionedBy) )
			{
				_crdStructuralOptions.Height = _pklstRoofCovering.Bottom + SPACER_VALUE;
			}
			else
			{
				_crdStructuralOptions.Height = _pklstExteriorWallFinish.Bottom + SPACER_VALUE;
			}

			if( this.ShowFloorSystem )
			{
				// The use-type list is placed directly under the last row, with no spacer.
				_useType.Top = _pklstFloorSystem.Bottom;
			}
			else
			{
				_useType.Top = _pklstRoofCovering.Bottom;
			}

			// For agricultural "HBC" every question row is hidden, so the use-type list moves up
			// to the foundation picklist's slot at the top of the card. The foundation error mark
			// is also cleared.
			if( !this.IsCommercial && OccupancyDimensionedBy == "HBC" )
			{
				_useType.Top = _pklstFoundationMaterial.Top;

				_pklstFoundationMaterial.SetError( false );
			}

			// The control height, and after it the card height, end 10 pixels below the use-type
			// list.
			this.Height = _useType.Bottom + SPACER_VALUE;
			_crdStructuralOptions.Height = this.Height;
		}

		/// <summary>
		/// LoadData calls this with false for a read-only writer. The panel and the combo box
		/// inside it are both switched.
		/// </summary>
		public void SetEnabled( bool enabled )
		{
			_pklstExteriorWallFinish.Enabled = enabled;
			_pklstFoundationMaterial.Enabled = enabled;
			_cmbWindowDensity.Enabled = enabled;
			_panelRoofType.Enabled = enabled;
			_cmbRoofType.Enabled = enabled;
			_pklistRoofStructure.Enabled = enabled;
			_pklstRoofCovering.Enabled = enabled;
			_pklstFloorSystem.Enabled = enabled;
			_useType.Enabled = enabled;
		}

		public void SetFirstTime( bool firstTime )
		{
			_firstTime = firstTime;
		}

		public void SetResultsPageSeen( bool seen )
		{
			_resultsPageSeen = seen;
		}

		/// <summary>
		/// Agricultural and commercial setup differ only through the flags AdjustHeights reads.
		/// </summary>
		void SetupForAgricultural()
		{
			this.AdjustHeights();
		}

		void SetupForCommercial()
		{
			this.AdjustHeights();
		}

		/// <summary>
		/// Hides or shows the roof type, roof covering and roof structure rows together, and
		/// records the request in HidingRoofQuestions. On hide, the roof controls get an empty
		/// error text or SetError(false). On show, roof structure returns only if
		/// RoofStructureApplies.
		/// </summary>
		void HideRoofQuestions( bool hide )
		{
			this.HidingRoofQuestions = hide;

			_lblRoofType.Visible = !hide;
			_panelRoofType.Visible = !hide;
			_cmbRoofType.Visible = !hide;
			if( hide )
			{
				_epRO.SetError( _lblRoofType, "" );
			}

			_lblRoofCovering.Visible = !hide;
			_pklstRoofCovering.Visible = !hide;
			if( hide )
			{
				_pklstRoofCovering.SetError( !hide );
			}

			// these have to be grouped with the Hiding Roof Questions check above because 
			// differing properties can cause these to behave a certain way
			//
			if( hide )
			{
				_lblRoofStructure.Visible = !hide;
				_pklistRoofStructure.Visible = !hide;
				_pklistRoofStructure.SetError( !hide );
			}
			else
			{
                if (this.RoofStructureApplies)
                {
                    _lblRoofStructure.Visible = this.RoofStructureApplies;
                    _pklistRoofStructure.Visible = this.RoofStructureApplies;
                }
			}
		}

		/// <summary>
		/// Same pattern as HideRoofQuestions, but it also covers the foundation, window density,
		/// exterior wall finish and floor system rows. When showing, each top row returns only if
		/// its Applies flag is set, while the floor system row returns regardless of
		/// ShowFloorSystem.
		/// </summary>
		void HideAllQuestions( bool hide )
		{
			this.HidingAllQuestions = hide;

            if (hide)
            {
                _lblExteriorWallFinish.Visible = !hide;
                _pklstExteriorWallFinish.Visible = !hide;
                _pklstExteriorWallFinish.SetError(!hide);
                _lblFoundationMaterial.Visible = !hide;
                _pklstFoundationMaterial.Visible = !hide;
                _pklstFoundationMaterial.SetError(!hide);
                _lblWindowDensity.Visible = !hide;
                _cmbWindowDensity.Visible = !hide;
            }
            else
            {
                if (this.ExteriorWallFinishApplies)
                {
                    _lblExteriorWallFinish.Visible = !hide;
                    _pklstExteriorWallFinish.Visible = !hide;
                }
                if (this.FoundationMaterialApplies)
                {
                    _lblFoundationMaterial.Visible = !hide;
                    _pklstFoundationMaterial.Visible = !hide;
                }
                if (this.WindowDensityApplies)
                {
                    _lblWindowDensity.Visible = !hide;
                    _cmbWindowDensity.Visible = !hide;
                }
            }

			_lblRoofType.Visible = !hide;
			_panelRoofType.Visible = !hide;
			_cmbRoofType.Visible = !hide;
			if( hide )
			{
				_epRO.SetError( _lblRoofType, "" );
			}

			_lblRoofCovering.Visible = !hide;
			_pklstRoofCovering.Visible = !hide;
			if( hide )
			{
				_pklstRoofCovering.SetError( !hide );
			}

			if( hide )
			{
				_lblRoofStructure.Visible = !hide;
				_pklistRoofStructure.Visible = !hide;
				_pklistRoofStructure.SetError( !hide );
			}
			else
			{
				_lblRoofStructure.Visible = this.RoofStructureApplies;
				_pklistRoofStructure.Visible = this.RoofStructureApplies;
			}

			_lblFloorSystem.Visible = !hide;
			_pklstFloorSystem.Visible = !hide;
			if( hide )
			{
				_pklstFloorSystem.SetError( !hide );
			}
		}

		/// <summary>
		/// This only changes visibility; callers re-lay out afterward.
		/// </summary>
		void HideFloorSystem( bool hide )
		{
			_lblFloorSystem.Visible = !hide;
			_pklstFloorSystem.Visible = !hide;
		}

		#region "Event Handlers"

		/// <summary>
		/// Stores the focused control's Name in the writer, which SetFocusControl later reads to
		/// restore focus. The cast assumes the sender is a Control.
		/// </summary>
		private void _control_GotFocus(
			object sender,
			EventArgs e )
		{
			_pXVWrit.PutFocusControlName( ((Control)sender).Name );
		}

		private void _cmbRoofType_SelectedIndexChanged(
			object sender,
			EventArgs e )
		{
			// The same dimensioning test gates roof handling throughout this class: wiring,
			// loading, saving and validation of the roof rows all require "LW", "LWP" or the
			// StructureSection default.
			if( this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy) )
			{
				this.HandleRoofTypeSelectedIndexChanged();

				// end edit session for session handling and focus to itself
				// 
				_cmbRoofType.Select();
				_cmbRoofType.Focus();
			}
		}

		#region Picklist events

		/// <summary>
		/// Thin handlers that pass the picklist event on to the matching Handle...Changed method.
		/// Those methods do the edit tracking.
		/// </summary>
		private void _pklstExteriorWallFinish_Changed(
			object sender,
			PicklistChangedEventArgs e )
		{
			this.HandleExteriorWallFinishChanged( e );
		}

		private void _pklstFoundationMaterial_Changed(
			object sender,
			PicklistChangedEventArgs e )
		{
			this.HandleFoundationMaterialChanged( e );
		}

		private void _cmbWindowDensity_SelectedIndexChanged(
			object sender,
			EventArgs e )
		{
			this.HandleWindowDensityChanged();
		}

		/// <summary>
		/// This check still matters after wiring, because SetIsAgriculturalAndDimensionedByHBC can
		/// turn the flag on later.
		/// </summary>
		private void _useType_Changed(
			object sender,
			PicklistChangedEventArgs e )
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				this.HandleUseTypeChanged( sender, e );
			}
		}

		private void _pklistRoofStructure_Changed(
			object sender,
			PicklistChangedEventArgs e )
		{
			// Roof structure and roof covering edits are tracked only under the same dimensioning
			// test used when their handlers were attached.
			if( this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy) )
			{
				this.HandleRoofStructureChanged( e );
			}
		}

		private void _pklstRoofCovering_Changed(
			object sender,
			PicklistChangedEventArgs e )
		{
			if( this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy) )
			{
				this.HandleRoofCoveringChanged( e );
			}
		}

		/// <summary>
		/// Runs the flat-roof check when focus leaves the roof covering picklist, rather than on
		/// every percentage change.
		/// </summary>
		private void _pklstRoofCovering_Leave(
			object sender,
			EventArgs e )
		{
			this.HandleRoofCoveringLeave();
		}

		/// <summary>
		/// Returns true only when DoROSanityCheck showed its dialog. The flag is cleared either
		/// way, so leaving the picklist again without new edits returns false and shows nothing.
		/// </summary>
		bool HandleRoofCoveringLeave()
		{
			bool didWarn = false;

			// only if we changed the roof coverings after initialization
			//
			if( _roofCoveringChanged )
			{
				didWarn = DoROSanityCheck( GetCurrentRoofTypeSelectionTag() );

				_roofCoveringChanged = false;
			}

			return didWarn;
		}

		private void _pklstFloorSystem_Changed(
			object sender,
			PicklistChangedEventArgs e )
		{
			this.HandleFloorSystemChanged( e );
		}

		#endregion

		#endregion

		#region "Helpers"

		/// <summary>
		/// Adds a one-line error entry.
		/// </summary>
		PageErrorInfo AddPageErrorInfo( PageErrorInfo info, int pageID, Control focusControl, string message )
		{
			int lines = 1;
			info = this.AddPageErrorInfo( info, pageID, focusControl, message, lines );

			return info;
		}

		/// <summary>
		/// Merges a ready-made entry. A null section leaves info unchanged. A null info takes the
		/// section as the head of the list; otherwise the section is appended with AddToList.
		/// </summary>
		PageErrorInfo AddPageErrorInfo( PageErrorInfo info, PageErrorInfo section )
		{
			if( section != null )
			{
				if( info == null )
				{
					info = section;
				}
				else
				{
					info.AddToList( section );
				}
			}

			return info;
		}

		/// <summary>
		/// The first error creates the PageErrorInfo that acts as the list head, and later errors
		/// are appended to it. Callers must keep the returned value, because it is a new object
		/// when info was null.
		/// </summary>
		PageErrorInfo AddPageErrorInfo( PageErrorInfo info, int pageID, Control focusControl, string message, int lines )
		{
			if( info == null )
			{
				info = new PageErrorInfo( pageID, focusControl, message, lines );
			}
			else
			{
				info.AddToList( pageID, focusControl, message, lines );
			}

			return info;
		}

		string GetErrorMessageEWF()
		{
			return XVData.ERROR_MESSAGE_EWF;
		}

		string GetErrorMessageFM()
		{
			return XVData.ERROR_MESSAGE_FM;
		}

		/// <summary>
		/// These three return empty text outside the roof dimensioning test. ValidatePage calls the
		/// roof validations only when that test passes, so in those calls they return the XVData
		/// messages.
		/// </summary>
		string GetErrorMessageRC()
		{
            if (this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy))
            {
                return XVData.ERROR_MESSAGE_RC;
            }
            return "";
		}

		string GetErrorMessageRFS()
		{
            if (this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy))
            {
                return XVData.ERROR_MESSAGE_RFS;
            }
            return "";
		}

		string GetErrorMessageRO()
		{
            if (this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy))
            {
                return XVData.ERROR_MESSAGE_RO;
            }
            return "";
		}

		/// <summary>
		/// Commercial sections report an empty value. Secondary sections read the working document
		/// and primary sections read XVData, so Initialize must have run before this is read.
		/// </summary>
		string DimensionedBy
		{
			get
			{
				if( _isCommercial )
				{
					return "";
				}
				else
				{
					if( _isSecondaryOccupancy )
					{
						return _secondaryOccupancyDoc.DimensionedBy;
					}
					else
					{
						return _pXVData.DimensionedBy;
					}
				}
			}
		}

		bool GetOnLoad
		{
			get { return _onLoad; }
		}

		/// <summary>
		/// Returns the working copy made in Initialize, not the document the caller passed, or null
		/// for a primary occupancy.
		/// </summary>
		public XVSecondaryOccupancyDoc SecondaryOccDoc
		{
			get { return _secondaryOccupancyDoc; }
		}

		#endregion

		#region "Handlers for Event Handlers"

		/// <summary>
		/// Returns true when the pending roof covering check showed no warning dialog, and false
		/// when it did.
		/// </summary>
		public bool HandleAnyNeededPromptsBeforeNavigate()
		{
			return !this.HandleRoofCoveringLeave();
		}

		/// <summary>
		/// Records an edit only outside loading. A secondary occupancy sets the document's flag. A
		/// primary one marks both the question section and the changed item's tag as edited in
		/// XVData. Either way the writer is flagged as changed.
		/// </summary>
		private void HandleExteriorWallFinishChanged(
			PicklistChangedEventArgs e )
		{
			if( !this.GetOnLoad )
			{
				if( _isSecondaryOccupancy )
				{
					_secondaryOccupancyDoc.EWFEdited = true;
				}
				else
				{
					int qsect = _pXVData.EWFSection;
					_pXVData.PutQuestionSectionEdited( qsect, true );
					_pXVData.PutTagEditedForQuestionSection( qsect, e.Tag, true );
				}

				_pXVWrit.SetChanged( true );
			}
		}

		private void HandleFoundationMaterialChanged(
			PicklistChangedEventArgs e )
		{
			if( !this.GetOnLoad )
			{
				if( _isSecondaryOccupancy )
				{
					_secondaryOccupancyDoc.FMEdited = true;
				}
				else
				{
					int qsect = _pXVData.FMSection;
					_pXVData.PutQuestionSectionEdited( qsect, true );
					_pXVData.PutTagEditedForQuestionSection( qsect, e.Tag, true );
				}

				_pXVWrit.SetChanged();
			}
		}

		/// <summary>
		/// The combo box event has no tag, so only the question section is marked edited.
		/// </summary>
		private void HandleWindowDensityChanged()
		{
			if( !this.GetOnLoad )
			{
				if( _isSecondaryOccupancy )
				{
					_secondaryOccupancyDoc.WDEdited = true;
				}
				else
				{
					int qsect = _pXVData.WDSection;
					_pXVData.PutQuestionSectionEdited( qsect, true );
				}

				_pXVWrit.SetChanged();
			}
		}

		/// <summary>
		/// The sender is cast to UseTypeItem, so the UseTypeChanged event must pass the item as
		/// sender. The edit flag goes to that item's own secondary document, not to
		/// _secondaryOccupancyDoc.
		/// </summary>
		private void HandleUseTypeChanged(
			object sender,
			PicklistChangedEventArgs e )
		{
			if( !this.GetOnLoad )
			{
				UseTypeItem item = (UseTypeItem)sender;

				if( item.IsSecondaryDoc )
				{
					item.SecondaryOccupancyDoc.IWSEdited = true;
				}
				else
				{
					int qsect = _pXVData.IWSSection;
					_pXVData.PutQuestionSectionEdited( qsect, true );
					_pXVData.PutTagEditedForQuestionSection( qsect, e.Tag, true );
				}

				_pXVWrit.SetChanged( true );
			}
		}

		private void HandleRoofStructureChanged(
			PicklistChangedEventArgs e )
		{
			if( !this.GetOnLoad )
			{
				if( _isSecondaryOccupancy )
				{
					_secondaryOccupancyDoc.RFSEdited = true;
				}
				else
				{
					int qsect = _pXVData.RFSSection;
					_pXVData.PutQuestionSectionEdited( qsect, true );
					_pXVData.PutTagEditedForQuestionSection( qsect, e.Tag, true );
				}

				_pXVWrit.SetChanged( true );
			}
		}

		private void HandleRoofCoveringChanged(
			PicklistChangedEventArgs e )
		{
			if( !this.GetOnLoad )
			{
				if( _isSecondaryOccupancy )
				{
					_secondaryOccupancyDoc.RCEdited = true;
				}
				else
				{
					int qsect = _pXVData.RCSection;
					_pXVData.PutQuestionSectionEdited( qsect, true );
					_pXVData.PutTagEditedForQuestionSection( qsect, e.Tag, true );
				}

				_pXVWrit.SetChanged( true );

				// This is set only for real edits, so the check on leaving the picklist is skipped
				// when values came from loading.
				_roofCoveringChanged = true;
			}
		}

		/// <summary>
		/// Returns true after showing the dialog. This happens when the user has not opted out, the
		/// tag is "F", roof covering totals above zero, and the five listed keys sum to zero. For
		/// example, a total of 100 with "BUP" at 40 gives a count of 40 and no dialog. The dialog's
		/// checkbox result is stored in XVData, so later checks are skipped.
		/// </summary>
		bool DoROSanityCheck( string roofTypeTag )
		{
			// if you haven't seen the warning and you've chosen roof materials other than unknown for a 
			// flat roof show the warning
			//
			if( !_pXVData.DontShowRoofSanityCheck &&
				roofTypeTag.Equals( "F" ) &&
				_pklstRoofCovering.GetTotalPercent() > 0 )
			{
				// get a count of all other roof types
				//
				int roofMaterialCount = _pklstRoofCovering.GetValueByKey( "BUP" );
				roofMaterialCount += _pklstRoofCovering.GetValueByKey( "BUPNG" );
				roofMaterialCount += _pklstRoofCovering.GetValueByKey( "MEME" );
				roofMaterialCount += _pklstRoofCovering.GetValueByKey( "MEMP" );
				roofMaterialCount += _pklstRoofCovering.GetValueByKey( "SPF" );

				// if no roof material matches that warning is valid... pop the dialog
				//
				if( roofMaterialCount == 0 )
				{
					// create the form with a custom warning
					using( Ixrerio.UI.ThirdParty.DontShowAgainForm form = new Ixrerio.UI.ThirdParty.DontShowAgainForm() )
					{
						form.Message = XVRS.FLAT_STYLE_ROOF_MATERIAL_WARNING;
						form.ShowDialog();
						_pXVData.DontShowRoofSanityCheck = form.DontShowAgain;
					}

					return true;
				}
			}

			return false;
		}

		private void HandleRoofTypeSelectedIndexChanged()
		{
			// The tag stays null during loading and is looked up below only if an error decision
			// needs it.
			string roofTypeTag = null;

			if( !this.GetOnLoad )
			{
				if( _isSecondaryOccupancy )
				{
					_secondaryOccupancyDoc.ROEdited = true;
				}
				else
				{
					_pXVData.PutQuestionSectionEdited( _pXVData.ROSection, true );
				}

				roofTypeTag = GetCurrentRoofTypeSelectionTag();

				DoROSanityCheck( roofTypeTag );
			}

			bool errorViz = false;

			// The error icon is decided even during loading, but only once the results page or
			// this section has been seen. A tag of "NS" or an empty tag, such as text that maps to
			// no description, shows the XVData message on the panel.
			if( _pXVWrit.GetResultsPageSeen() || _pXVData.GetUISectionSeen( _uiSectionSeen ) )
			{
				if( roofTypeTag == null )
				{
					roofTypeTag = GetCurrentRoofTypeSelectionTag();
				}

				errorViz = roofTypeTag.Equals( "NS" ) || roofTypeTag.Length == 0;
			}

			if( errorViz )
			{
				string message = XVData.ERROR_MESSAGE_RO;

				_epRO.SetError( _panelRoofType, message );
			}
			else
			{
				_epRO.SetError( _panelRoofType, "" );
			}

			if( !this.GetOnLoad )
			{
				_pXVWrit.SetChanged( true );
			}
		}

		/// <summary>
		/// Converts the combo box's display text back to its stored description and then finds that
		/// description's tag. It searches the secondary document's item list or asks XVData for the
		/// roof type section. An unmatched or empty description yields an empty string.
		/// </summary>
		string GetCurrentRoofTypeSelectionTag()
		{
			string roofTypeDesc = _pXVWrit.Translator.IHEldaVioDispToReal( _cmbRoofType.Text, _pXVData.ProfileCode );
			if( roofTypeDesc.Length == 0 )
			{
				return string.Empty;
			}

			if( _isSecondaryOccupancy )
			{
				XVQuestionSectionItemInfoDoc item = ( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.ROItemsInfo ).CreateItemInfoDoc();

				if( ( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.ROItemsInfo ).GetItemByDesc( roofTypeDesc, item ) )
				{
					return item.Tag;
				}
			}
			else
			{
				string answer = _pXVData.GetTagForQuestionSectionAndDescription( _pXVData.ROSection, roofTypeDesc );

				if( answer.Length > 0 )
				{
					return answer;
				}
			}

			return "";
		}

		private void HandleFloorSystemChanged(
			PicklistChangedEventArgs e )
		{
			if( !this.GetOnLoad )
			{
				if( _isSecondaryOccupancy )
				{
					_secondaryOccupancyDoc.FSEdited = true;
				}
				else
				{
					int qsect = _pXVData.FSSection;
					_pXVData.PutQuestionSectionEdited( qsect, true );
					_pXVData.PutTagEditedForQuestionSection( qsect, e.Tag, true );
				}

				_pXVWrit.SetChanged( true );
			}
		}

		#endregion

		#region "Load Data"

		/// <summary>
		/// For agricultural "HBC" only the dimensioning value is applied, which hides every
		/// question, and then the card is re-laid out. Otherwise _onLoad brackets the whole fill,
		/// because setting SelectedIndex and adding picklist items raise the same events that user
		/// edits do.
		/// </summary>
		public void LoadData()
		{
			// don't allow any changes when loading, 
			//
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				_onLoad = true;

				using( WaitIndicator wait = new WaitIndicator() )
				{
					this.SetResultsPageSeen( _pXVWrit.GetResultsPageSeen() );

					this.SetFirstTime( !_pXVData.GetUISectionSeen( _uiSectionSeen ) );

					if( _isSecondaryOccupancy )
					{
						// An attached secondary uses its own Unfinished value. A detached one uses
						// the primary occupancy's value.
						if( _secondaryOccupancyDoc.Attached )
						{
							this.IsUnfinishedSecondaryOccupancy = _secondaryOccupancyDoc.Unfinished;
						}
						else
						{
							this.IsUnfinishedSecondaryOccupancy = _pXVData.Unfinished;
						}
					}

					if( !this.IsCommercial )
					{
						// The dimensioning value is applied before the loads, so its visibility
						// rules run first. The Applies flags set by the loads then refine which
						// rows stay visible.
						this.OccupancyDimensionedBy = this.DimensionedBy;
					}

					this.LoadQuestionSections();

					// A detached secondary occupancy loads only its use types, and its question
					// rows keep their earlier state.
					if( !_isSecondaryOccupancy || _secondaryOccupancyDoc.Attached )
					{
						this.LoadFoundationMaterial();
						this.LoadWindowDensity();
						this.LoadExteriorWallFinish();

                        if (this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy))
                        {
                            this.LoadRoofType();
                            this.LoadRoofStructure();
                            this.LoadRoofCovering();
                        }

						this.LoadFloorSystem();

					}

					// Unfinished interior partition walls are stored with the interior partition wall square footage per use type
					// so it turns into a use type question (unlike foundation, roof structure, etc. that are stored as questions)
					// and as such can be loaded for both primary and secondary occupancies
					//
					this.LoadUseTypes();

					// A read-only writer leaves every input disabled after loading.
					if( _pXVWrit.IsReadOnly )
					{
						this.SetEnabled( false );
					}
					else
					{
						this.SetEnabled( true );
					}

					// turn on changes
					//
					_onLoad = false;

				} // end using...
			}
			else
			{
				this.OccupancyDimensionedBy = this.DimensionedBy;
			}

			// This runs on both paths so the final visibility is reflected in the layout.
			this.AdjustHeights();
		}

		/// <summary>
		/// Passes the section's tag by reference to XVData together with the writer's EDPL.PL list.
		/// Any change to the tag is discarded when the method returns.
		/// </summary>
		private void FillQuestionsForQuestionSection( int qs )
		{
			string tag = _pXVData.GetQuestionSectionTag( qs );

			_pXVData.FillQuestionsForQuestionSectionFromItemHierarchy( _pXVWrit.GetEDPL().PL, ref tag );
		}

		/// <summary>
		/// Fills the question lists for all seven structural sections. For commercial occupancies
		/// it also fills the interior partition wall section. A secondary occupancy does this only
		/// after temporarily swapping in its own Unfinished value and rewriting the ESO section
		/// answers from its items.
		/// </summary>
		private void LoadQuestionSections()
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				// using the tags for the info sections, set up the questions
				//
				this.FillQuestionsForQuestionSection( _pXVData.FMSection );
				this.FillQuestionsForQuestionSection( _pXVData.WDSection );
				this.FillQuestionsForQuestionSection( _pXVData.EWFSection );
				this.FillQuestionsForQuestionSection( _pXVData.FSSection );
				this.FillQuestionsForQuestionSection( _pXVData.ROSection );
				this.FillQuestionsForQuestionSection( _pXVData.RCSection );
				this.FillQuestionsForQuestionSection( _pXVData.RFSSection );

				// secondary occupancy is already filled with the items and rather than creating another
				// item hierarchy we re-clone and fill the items with the percentages taken out for the 
				// unfinished interior partition walls
				//
				if( this.IsCommercial )
				{
					if( _isSecondaryOccupancy )
					{
						bool isBuiltIn = false;

						_secondaryOccupancyDoc.GetSecondaryOccupancyIsBuiltInToAttachedOccupancy( ref isBuiltIn );

						if( _pXVData.GetUnfinishedInteriorPartitionWallsApplies( _secondaryOccupancyDoc ) )
						{
							// need to swap for the fill process
							//
							bool holdUnfinished = _pXVData.Unfinished;

							// origXpVars is built from XpertVars before the ESO section is cleared
							// and rewritten, and is passed to Assign after the IWS questions are
							// filled.
							ABSymbolTree3Doc origXpVars = new ABSymbolTree3Doc( _pXVData.EstData.Info.XpertVars );

							bool secUnfinished = _secondaryOccupancyDoc.Unfinished;

							_pXVData.PutUnfinished( secUnfinished, false );
							ABSymbolTree3Doc outputData = _pXVData.EstData.Info.XpertVars;
							int qsect = _pXVData.ESOSection;
							string tag = _pXVData.GetQuestionSectionTag( qsect );
							_pXVData.ClearQuestionSection( outputData, qsect, tag );

							_pXVData.SaveSecondaryOccupancyQuestionSectionItemInfo( outputData, (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.ESOItemsInfo, tag );

							this.FillQuestionsForQuestionSection( _pXVData.IWSSection );

							// swap back
							_pXVData.PutUnfinished( holdUnfinished, false );
							_pXVData.PutUnfinished( holdUnfinished, false );

							_pXVData.EstData.Info.XpertVars.Assign( origXpVars );
						}
					}
					else
					{
						// load up the interior partition wall questions for ALL use types
						//
						if( _pXVData.GetUnfinishedInteriorPartitionWallsApplies() )
						{
							this.FillQuestionsForQuestionSection( _pXVData.IWSSection );
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one picklist item per question in the section. Each answer is read from XpertVars
		/// through the section filter, with 0.0 as the default when nothing is stored. Descriptions
		/// and groups are translated for display. The up/down step becomes 5 up and 1 down,
		/// replacing the designer's 10.
		/// </summary>
		private void LoadDataForPicklist( int section, Picklist picklist )
		{
			picklist.UpDownIncrement = 5;
			picklist.UpDownDecrement = 1;

			Questions questions = _pXVData.GetQuestions( section, true );
			ABSymbolTree3Doc outputData = _pXVData.EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();

			int count = questions.Count;
			XVData.CreateSectionFilter( filter, _pXVData.GetQuestionSectionTag( section ) );

			for( int i = 0; i < count; i++ )
			{
				string tag = questions[i].Tag;
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp( questions[i].Desc, _pXVData.ProfileCode );
				string group = _pXVWrit.Translator.IHEldaVioRealToDisp( questions[i].Group, _pXVData.ProfileCode );
				ABPair apair = new ABPair( tag, 0.0 );

				outputData.GetAnswer( filter, apair );

				double answer = apair.Answer.GetDouble();
				picklist.AddPicklistItem( group, desc, tag, answer, true );
			}

			// only show error icons when a page has been seen, or first time is true
			//
			picklist.ShowErrorIcons = _pXVWrit.GetResultsPageSeen() || _pXVData.GetUISectionSeen( _uiSectionSeen );

			// The total is recomputed once after all items are added, rather than per item.
			picklist.SetTotalPercent();
		}

		/// <summary>
		/// This is the secondary-occupancy form. Percentages come straight from each item. GetFirst
		/// and GetNext refill the same item object, so it must not be kept between iterations.
		/// </summary>
		private void LoadDataForPicklist( XVQuestionSectionItemsInfoDoc questions, Picklist picklist )
		{
			picklist.UpDownIncrement = 5;
			picklist.UpDownDecrement = 1;

			XVQuestionSectionItemInfoDoc item = questions.CreateItemInfoDoc();

			if( questions.GetFirst( item ) )
			{
				do
				{
					double answer = 0;

					string tag = item.Tag;
					string desc = _pXVWrit.Translator.IHEldaVioRealToDisp( item.Desc, _pXVData.ProfileCode );
					string group = _pXVWrit.Translator.IHEldaVioRealToDisp( item.Group, _pXVData.ProfileCode );
					answer = item.Percent;

					picklist.AddPicklistItem( group, desc, tag, answer, true );
				}
				while( questions.GetNext( item, item ) );
			}

			// only show error icons when a page has been seen, or first time is true
			//
			picklist.ShowErrorIcons = _pXVWrit.GetResultsPageSeen() || _pXVData.GetUISectionSeen( _uiSectionSeen );

			picklist.SetTotalPercent();
		}

		/// <summary>
		/// The row applies when at least one question or item exists. The setter then shows or
		/// hides the row and re-lays out.
		/// </summary>
		private void LoadExteriorWallFinish()
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				if( _isSecondaryOccupancy )
				{
					this.LoadDataForPicklist( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.EWFItemsInfo, _pklstExteriorWallFinish );

					if( ((XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.EWFItemsInfo).GetCount() > 0 )
					{
						this.ExteriorWallFinishApplies = true;
					}
					else
					{
						this.ExteriorWallFinishApplies = false;
					}
				}
				else
				{
					int qsect = _pXVData.EWFSection;
					this.LoadDataForPicklist( qsect, _pklstExteriorWallFinish );

					if( _pXVData.GetQuestions( qsect, true ).Count > 0 )
					{
						this.ExteriorWallFinishApplies = true;
					}
					else
					{
						this.ExteriorWallFinishApplies = false;
					}
				}
			}
		}

		/// <summary>
		/// Foundation material is loaded only for commercial occupancies. Agricultural occupancies
		/// always hide it.
		/// </summary>
		private void LoadFoundationMaterial()
		{
			if( this.IsCommercial )
			{
				if( _isSecondaryOccupancy )
				{
					this.LoadDataForPicklist( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.FMItemsInfo, _pklstFoundationMaterial );

					if( ((XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.FMItemsInfo).GetCount() > 0 )
					{
						this.FoundationMaterialApplies = true;
					}
					else
					{
						this.FoundationMaterialApplies = false;
					}
				}
				else
				{
					int qsect = _pXVData.FMSection;
					this.LoadDataForPicklist( qsect, _pklstFoundationMaterial );

					if( _pXVData.GetQuestions( qsect, true ).Count > 0 )
					{
						this.FoundationMaterialApplies = true;
					}
					else
					{
						this.FoundationMaterialApplies = false;
					}
				}
			}
			else
			{
				this.FoundationMaterialApplies = false;
			}
		}

		/// <summary>
		/// Fills the combo box with translated descriptions and selects the one whose answer is 1,
		/// or index 0 when none is. For example, answers 0, 1, 0 select index 1. Clearing the items
		/// first keeps the Add index equal to the loop position.
		/// </summary>
		private void LoadWindowDensity()
		{
			if( this.IsCommercial )
			{
				_cmbWindowDensity.Items.Clear();

				int which = 0;

				if( _isSecondaryOccupancy )
				{
					XVQuestionSectionItemsInfoDoc questions = _secondaryOccupancyDoc.WDItemsInfo;
					XVQuestionSectionItemInfoDoc item = questions.CreateItemInfoDoc();

					if( questions.GetFirst( item ) )
					{
						do
						{
							string u = item.Desc;
							u = _pXVWrit.Translator.IHEldaVioRealToDisp( u, _pXVWrit.ProfileCode );

							int index = _cmbWindowDensity.Items.Add( u );

							if( item.Percent == 1 )
							{
								which = index;
							}
						}
						while( questions.GetNext( item, item ) );
					}
				}
				else
				{
					int section = _pXVData.WDSection;
					Questions questions = _pXVData.GetQuestions( section, true );
					ABSymbolTree3Doc outputData = _pXVData.EstData.Info.XpertVars;
					ABPairSet filter = new ABPairSet();

					int count = questions.Count;
					XVData.CreateSectionFilter( filter, _pXVData.GetQuestionSectionTag( section ) );

					for( int i = 0; i < count; i++ )
					{
						string tag = questions[i].Tag;
						string desc = questions[i].Desc;
						desc = _pXVWrit.Translator.IHEldaVioRealToDisp( desc, _pXVWrit.ProfileCode );
						_cmbWindowDensity.Items.Add( desc );
						ABPair apair = new ABPair( tag, 0 );
						outputData.GetAnswer( filter, apair );

						if( apair.Answer.GetInt() == 1 )
						{
							which = i;
						}
					}
				}

				if( _cmbWindowDensity.Items.Count > 0 )
				{
					this.WindowDensityApplies = true;
					// Setting SelectedIndex raises SelectedIndexChanged, which _onLoad keeps from
					// counting as an edit.
					_cmbWindowDensity.SelectedIndex = which;
                    AdjustDropdownWidth(_cmbWindowDensity);
				}
				else
				{
					this.WindowDensityApplies = false;
				}
			}
			else
			{
				this.WindowDensityApplies = false;
			}
		}

        /// <summary>
        /// Widens the dropdown list of the combo box so that long item texts are not cut off.
        /// The dropdown width is only ever increased, never made smaller than it already is.
        /// </summary>
        private void AdjustDropdownWidth(ComboBox cb)
        {
            int maxSize = 0;
            foreach (var item in cb.Items)
            {
                string s = item.ToString();
                if (s.Length > 0)
                {
                    int myWidth = TextRenderer.MeasureText(s, cb.Font).Width;
                    // The scroll bar allowance is added to every item once the list is longer than
                    // MaxDropDownItems.
                    if (cb.Items.Count > cb.MaxDropDownItems) myWidth += SCROLL_BAR_ADJUST;
                    // For example, with a combo box 200 wide, a 230-pixel item in a 12-item list
                    // (MaxDropDownItems 8) becomes 250 and sets DropDownWidth to 250.
                    if (myWidth > maxSize && myWidth > cb.Width && myWidth > cb.DropDownWidth)
                    {
                        cb.DropDownWidth = myWidth;
                        maxSize = myWidth;
                    }
                }
            }
        }

		private void LoadUseTypes()
		{
			for( int i = 0; i < _useType.ItemCount; i++ )
			{
				this.LoadInteriorPartitionWalls( _useType.GetItem( i ) );
			}
		}

		/// <summary>
		/// Commercial use types get interior partition wall picklists only when unfinished
		/// partition walls apply, checked per secondary document or for the primary. Agricultural
		/// use types never get them.
		/// </summary>
		private void LoadInteriorPartitionWalls( UseTypeItem item )
		{
			if( this.IsCommercial )
			{
				if( item.IsSecondaryDoc )
				{
					if( _pXVData.GetUnfinishedInteriorPartitionWallsApplies( item.SecondaryOccupancyDoc ) )
					{
						item.InteriorPartitionsApply = true;

						this.LoadDataForPicklist( (XVQuestionSectionItemsInfoDoc)item.SecondaryOccupancyDoc.IWSItemsInfo, item.GetInteriorPartitionWalls() );
					}
					else
					{
						item.InteriorPartitionsApply = false;
					}
				}
				else
				{
					if( _pXVData.GetUnfinishedInteriorPartitionWallsApplies() )
					{
						item.InteriorPartitionsApply = true;

						this.LoadDataForPicklist( _pXVData.IWSSection, item.GetInteriorPartitionWalls() );
					}
					else
					{
						item.InteriorPartitionsApply = false;
					}
				}
			}
			else
			{
				item.InteriorPartitionsApply = false;
			}
		}

		/// <summary>
		/// Roof type answers are stored as 100 for the chosen option and 0 otherwise, so the item
		/// at 100 is selected. For example, answers 0, 100, 0 select index 1, and with no 100 the
		/// first option is selected.
		/// </summary>
		private void LoadRoofType()
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				_cmbRoofType.Items.Clear();
				int which = 0;

				if( _isSecondaryOccupancy )
				{
					XVQuestionSectionItemsInfoDoc items = _secondaryOccupancyDoc.ROItemsInfo;
					XVQuestionSectionItemInfoDoc item = items.CreateItemInfoDoc();

					if( items.GetFirst( item ) )
					{
						do
						{
							string u = _pXVWrit.Translator.IHEldaVioRealToDisp( item.Desc, _pXVData.ProfileCode );
							int index = _cmbRoofType.Items.Add( u );

							if( item.Percent == 100 )
							{
								which = index;
							}
						}
						while( items.GetNext( item, item ) );
					}
				}
				else
				{
					int section = _pXVData.ROSection;
					Questions questions = _pXVData.GetQuestions( section, true );
					ABSymbolTree3Doc outputData = _pXVData.EstData.Info.XpertVars;
					ABPairSet filter = new ABPairSet();

					int count = questions.Count;
					XVData.CreateSectionFilter( filter, _pXVData.GetQuestionSectionTag( section ) );

					for( int i = 0; i < count; i++ )
					{
						string tag = questions[i].Tag;
						string desc = _pXVWrit.Translator.IHEldaVioRealToDisp( questions[i].Desc, _pXVData.ProfileCode );
						_cmbRoofType.Items.Add( desc );
						ABPair apair = new ABPair( tag, 0 );
						outputData.GetAnswer( filter, apair );

						if( apair.Answer.GetInt() == 100 )
						{
							which = i;
						}
					}
				}

				if( _cmbRoofType.Items.Count > 0 )
				{
					_cmbRoofType.SelectedIndex = which;
					AdjustDropdownWidth(_cmbRoofType);
				}
			}
		}

		/// <summary>
		/// The row applies when the roof structure question list or item list is not empty.
		/// </summary>
		private void LoadRoofStructure()
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				if( _isSecondaryOccupancy )
				{
					this.LoadDataForPicklist( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.RFSItemsInfo, _pklistRoofStructure );

					if( ((XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.RFSItemsInfo).GetCount() > 0 )
					{
						this.RoofStructureApplies = true;
					}
					else
					{
						this.RoofStructureApplies = false;
					}
				}
				else
				{
					int section = _pXVData.RFSSection;
					this.LoadDataForPicklist( section, _pklistRoofStructure );

					if( _pXVData.GetQuestions( section, true ).Count > 0 )
					{
						this.RoofStructureApplies = true;
					}
					else
					{
						this.RoofStructureApplies = false;
					}
				}
			}
		}

		/// <summary>
		/// An attached secondary or the primary shows the floor system only when XVData says it
		/// applies and at least one item or question exists. A detached secondary leaves
		/// ShowFloorSystem unchanged.
		/// </summary>
		private void LoadFloorSystem()
		{
			// this method actually performs two loads - one for hiding, the other for loading the items
			// the hiding is the ShowFloorSystem variable, which is util against the DimensionedBy and the Doc/XVData

			// hiding section
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				if( _isSecondaryOccupancy )
				{
					if( _secondaryOccupancyDoc.Attached )
					{
						// This only holds the first item for the GetFirst test; the picklist load
						// builds its own item.
						XVQuestionSectionItemInfoDoc item = new XVFsItemInfoDoc();
						XVQuestionSectionItemsInfoDoc items = _secondaryOccupancyDoc.FSItemsInfo;

						if( _pXVData.FloorSystemAppliesForSecondaryOccupancy( _secondaryOccupancyDoc ) &&
							items.GetFirst( item ) )
						{
							this.ShowFloorSystem = true;

							this.LoadDataForPicklist( items, _pklstFloorSystem );
						}
						else
						{
							this.ShowFloorSystem = false;
						}
					}
				}
				else
				{
					int section = _pXVData.FSSection;
					Questions questions = _pXVData.GetQuestions( section, true );
					int count = questions.Count;

					if( _pXVData.FloorSystemAppliesForPrimaryOccupancy() && count > 0 )
					{
						this.ShowFloorSystem = true;

						this.LoadDataForPicklist( section, _pklstFloorSystem );
					}
					else
					{
						this.ShowFloorSystem = false;
					}
				}
			}
		}

		/// <summary>
		/// Roof covering has no Applies flag, so its visibility is controlled only by the hide
		/// methods.
		/// </summary>
		private void LoadRoofCovering()
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				if( _isSecondaryOccupancy )
				{
					this.LoadDataForPicklist( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.RCItemsInfo, _pklstRoofCovering );
				}
				else
				{
					this.LoadDataForPicklist( _pXVData.RCSection, _pklstRoofCovering );
				}
			}
		}

		#endregion		

		#region "Save data"

		/// <summary>
		/// Mirrors LoadData's gating. When clearPicklists is true, each picklist is emptied after
		/// its values are copied. For agricultural "HBC" only the use-type list is cleared.
		/// </summary>
		public void SaveData( bool clearPicklists )
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				using( new WaitIndicator() )
				{
					if( !_isSecondaryOccupancy || _secondaryOccupancyDoc.Attached )
					{
						this.SaveFoundationMaterial( clearPicklists );
						this.SaveWindowDensity();
						this.SaveExteriorWallFinish( clearPicklists );

						if (this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy))
						{
							this.SaveRoofType();
							this.SaveRoofStructure( clearPicklists );
							this.SaveRoofCovering( clearPicklists );
						}

						this.SaveFloorSystem( clearPicklists );
					}

					this.SaveUseTypes( clearPicklists );

				} // end using...
			}
			else
			{
				_useType.Clear();
			}
		}

		/// <summary>
		/// Writes each question's picklist value as an integer through the section filter. For
		/// example, keys A at 60 and B at 40 save 60 and 40.
		/// </summary>
		private void SaveDataForPicklist( int section, Picklist picklist, bool clearPicklists )
		{
			Questions questions = _pXVData.GetQuestions( section );
			ABSymbolTree3Doc outputData = _pXVData.EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();

			int count = questions.Count;
			XVData.CreateSectionFilter( filter, _pXVData.GetQuestionSectionTag( section ) );

			for( int i = 0; i < count; i++ )
			{
				string tag = questions[i].Tag;
				int answer = picklist.GetValueByKey( tag );

				ABPair apair = new ABPair( tag, answer );

				outputData.SaveAnswer( filter, apair );
			}

			if( clearPicklists )
			{
				picklist.ClearPicklist();
			}
		}

		/// <summary>
		/// Copies each picklist value into the item's Percent, converted to double.
		/// </summary>
		private void SaveDataForPicklist( XVQuestionSectionItemsInfoDoc questions, Picklist picklist, bool clearPicklists )
		{
			XVQuestionSectionItemInfoDoc item = questions.CreateItemInfoDoc();

			if( questions.GetFirst( item ) )
			{
				do
				{
					string tag = item.Tag;
					int answer = picklist.GetValueByKey( tag );
					item.Percent = ( (double)answer );
				}
				while( questions.GetNext( item, item ) );
			}

			if( clearPicklists )
			{
				picklist.ClearPicklist();
			}
		}

		private void SaveExteriorWallFinish( bool clearPicklists )
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				if( _isSecondaryOccupancy )
				{
					this.SaveDataForPicklist( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.EWFItemsInfo, _pklstExteriorWallFinish, clearPicklists );
				}
				else
				{
					this.SaveDataForPicklist( _pXVData.EWFSection, _pklstExteriorWallFinish, clearPicklists );
				}
			}
		}

		private void SaveFoundationMaterial( bool clearPicklists )
		{
			if( this.IsCommercial )
			{
				if( _isSecondaryOccupancy )
				{
					this.SaveDataForPicklist( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.FMItemsInfo, _pklstFoundationMaterial, clearPicklists );
				}
				else
				{
					this.SaveDataForPicklist( _pXVData.FMSection, _pklstFoundationMaterial, clearPicklists );

					// The primary occupancy also stores whether foundation material applied.
					// ValidateFoundationMaterial reads this before validating the section.
					_pXVData.FoundationMaterialApplies = this._foundationMaterialApplies;
				}
			}
		}

		/// <summary>
		/// Compares the translated-back combo box text with each stored description. The matching
		/// option saves 1 and every other option saves 0. For example, choosing the second of three
		/// gives 0, 1, 0.
		/// </summary>
		private void SaveWindowDensity()
		{
			if( this.IsCommercial )
			{
				string windowDensity = _pXVWrit.Translator.IHEldaVioDispToReal( _cmbWindowDensity.Text, _pXVWrit.ProfileCode );

				if( _isSecondaryOccupancy )
				{
					XVQuestionSectionItemsInfoDoc questions = _secondaryOccupancyDoc.WDItemsInfo;
					XVQuestionSectionItemInfoDoc item = questions.CreateItemInfoDoc();

					if( questions.GetFirst( item ) )
					{
						do
						{
							string question = item.Desc;
							int percent = 0;
							if( question == windowDensity )
							{
								percent = 1;
							}

							item.Percent = percent;
						}
						while( questions.GetNext( item, item ) );
					}
				}
				else
				{
					int section = _pXVData.WDSection;
					Questions questions = _pXVData.GetQuestions( section );
					ABSymbolTree3Doc outputData = _pXVData.EstData.Info.XpertVars;
					ABPairSet filter = new ABPairSet();

					int count = questions.Count;
					XVData.CreateSectionFilter( filter, _pXVData.GetQuestionSectionTag( section ) );

					for( int i = 0; i < count; i++ )
					{
						string question = questions[i].Desc;
						if( question == windowDensity )
						{
							string tag = questions[i].Tag;
							ABPair apair = new ABPair( tag, 1 );
							outputData.SaveAnswer( filter, apair );
						}
						else
						{
							string tag = questions[i].Tag;
							ABPair apair = new ABPair( tag, 0 );
							outputData.SaveAnswer( filter, apair );
						}
					}
				}
			}
		}

		/// <summary>
		/// Every item is saved before the list is cleared, so no picklist is lost before it is
		/// read.
		/// </summary>
		private void SaveUseTypes( bool clearPicklists )
		{
			for( int i = 0; i < _useType.ItemCount; i++ )
			{
				this.SaveInteriorPartitionWalls( _useType.GetItem( i ), clearPicklists );
			}

			if( clearPicklists )
			{
				_useType.Clear();
			}
		}

		/// <summary>
		/// Saves only items that were loaded with partition walls applying and that still apply, so
		/// picklists that were never filled are not written back.
		/// </summary>
		private void SaveInteriorPartitionWalls( UseTypeItem item, bool clearPicklists )
		{
			if( item.InteriorPartitionsApply )
			{
				if( item.IsSecondaryDoc )
				{
					if( _pXVData.GetUnfinishedInteriorPartitionWallsApplies( item.SecondaryOccupancyDoc ) )
					{
						this.SaveDataForPicklist( (XVQuestionSectionItemsInfoDoc)item.SecondaryOccupancyDoc.IWSItemsInfo, item.GetInteriorPartitionWalls(), clearPicklists );
					}
				}
				else
				{
					if( _pXVData.GetUnfinishedInteriorPartitionWallsApplies() )
					{
						this.SaveDataForPicklist( _pXVData.IWSSection, item.GetInteriorPartitionWalls(), clearPicklists );
					}
				}
			}
		}

		/// <summary>
		/// The floor system is saved only while XVData says it applies.
		/// </summary>
		private void SaveFloorSystem( bool clearPicklists )
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				if( _isSecondaryOccupancy )
				{
					if( _pXVData.FloorSystemAppliesForSecondaryOccupancy( _secondaryOccupancyDoc ) )
					{
						this.SaveDataForPicklist( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.FSItemsInfo, _pklstFloorSystem, clearPicklists );
					}
				}
				else
				{
					if( _pXVData.FloorSystemAppliesForPrimaryOccupancy() )
					{
						this.SaveDataForPicklist( _pXVData.FSSection, _pklstFloorSystem, clearPicklists );
					}
				}
			}
		}

		/// <summary>
		/// Same option matching as SaveWindowDensity, but the chosen roof type is saved as 100, as
		/// LoadRoofType expects.
		/// </summary>
		private void SaveRoofType()
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				string roofType = _pXVWrit.Translator.IHEldaVioDispToReal( _cmbRoofType.Text, _pXVData.ProfileCode );

				if( _isSecondaryOccupancy )
				{
					XVQuestionSectionItemsInfoDoc questions = _secondaryOccupancyDoc.ROItemsInfo;
					XVQuestionSectionItemInfoDoc item = questions.CreateItemInfoDoc();

					if( questions.GetFirst( item ) )
					{
						do
						{
							string q = item.Desc;
							int percent = 0;
							if( q == roofType )
							{
								percent = 100;
							}

							item.Percent = percent;
						}
						while( questions.GetNext( item, item ) );
					}
				}
				else
				{
					int section = _pXVData.ROSection;
					Questions questions = _pXVData.GetQuestions( section );
					ABSymbolTree3Doc outputData = _pXVData.EstData.Info.XpertVars;
					ABPairSet filter = new ABPairSet();

					int count = questions.Count;
					XVData.CreateSectionFilter( filter, _pXVData.GetQuestionSectionTag( section ) );

					for( int i = 0; i < count; i++ )
					{
						string question = questions[i].Desc;

						if( question == roofType )
						{
							string tag = questions[i].Tag;
							ABPair apair = new ABPair( tag, 100 );
							outputData.SaveAnswer( filter, apair );
						}
						else
						{
							string tag = questions[i].Tag;
							ABPair apair = new ABPair( tag, 0 );
							outputData.SaveAnswer( filter, apair );
						}
					}
				}
			}
		}

		private void SaveRoofCovering( bool clearPicklists )
        {
            if (!_isAgriculturalAndDimensionedByHBC)
            {
                if (_isSecondaryOccupancy)
                {
                    this.SaveDataForPicklist((XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.RCItemsInfo, _pklstRoofCovering, clearPicklists);
                }
                else
                {
                    this.SaveDataForPicklist(_pXVData.RCSection, _pklstRoofCovering, clearPicklists);
                }
            }
        }

		private void SaveRoofStructure( bool clearPicklists )
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				if( _isSecondaryOccupancy )
				{
					this.SaveDataForPicklist( (XVQuestionSectionItemsInfoDoc)_secondaryOccupancyDoc.RFSItemsInfo, _pklistRoofStructure, clearPicklists );
				}
				else
				{
					this.SaveDataForPicklist( _pXVData.RFSSection, _pklistRoofStructure, clearPicklists );
				}
			}
		}

		#endregion

		#region "Focus"

		public void SetFocus()
		{
			_pklstFoundationMaterial.Focus();
		}

		/// <summary>
		/// Maps a section number to its control and returns false for an unknown section. For
		/// interior partition walls, the first use type whose secondary document number matches
		/// gets focus. A negative occupancyID focuses the first use type, and an empty list returns
		/// false.
		/// </summary>
		public bool SetFocus( int occupancyID, int controlID )
		{
			if( controlID == _pXVData.EWFSection )
			{
				_pklstExteriorWallFinish.Focus();
			}
			else if( controlID == _pXVData.FMSection )
			{
				_pklstFoundationMaterial.Focus();
			}
			else if( controlID == _pXVData.WDSection )
			{
				_cmbWindowDensity.Focus();
			}
			else if( controlID == _pXVData.IWSSection )
			{
				for( int i = 0; i < _useType.ItemCount; i++ )
				{
					if( ( _useType.GetItem( i ).IsSecondaryDoc && 
						_useType.GetItem( i ).SecondaryOccupancyDoc.Number == occupancyID ) )
					{
						_useType.GetItem( i ).Focus();

						return true;
					}
					else if( occupancyID < 0 )
					{
						_useType.GetItem( 0 ).Focus();

						return true;
					}
				}

				return false;
			}
			else if( controlID == _pXVData.ROSection )
			{
				_cmbRoofType.Focus();
			}
			else if( controlID == _pXVData.RFSSection )
			{
				_pklistRoofStructure.Focus();
			}
			else if( controlID == _pXVData.RCSection )
			{
				_pklstRoofCovering.Focus();
			}
			else if( controlID == _pXVData.FSSection )
			{
				_pklstFloorSystem.Focus();
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Looks for the stored name only among the card's direct children, taking the card from
		/// this control's child collection. Controls nested deeper, such as the roof type combo box
		/// inside its panel, are not found.
		/// </summary>
		public void SetFocusControl()
		{
			string focusControlName = _pXVWrit.GetFocusControlName();

			Control control = null;

			Control[] crdLoop = new Control[1];
			this.Controls.CopyTo( crdLoop, 0 );

			Control crd = crdLoop[0];
			int controlCount = crd.Controls.Count;
			Control[] controls = new Control[controlCount];

			crd.Controls.CopyTo( controls, 0 );

			for( int i = 0; i < controlCount; i++ )
			{
				control = controls[i];

				string controlName = control.Name;
				string s = controlName;

				if ( s == focusControlName )
				{
					control.Focus();

					return;
				}
			}
		}

		/// <summary>
		/// Registers this section with the writer whenever one of its picklists or combo boxes gets
		/// focus.
		/// </summary>
		void StructuralOptionsSectionGotFocus(
			object sender,
			EventArgs e )
		{
			_pXVWrit.FocusSection = this;
		}

		#endregion

		#region "Validate"

		/// <summary>
		/// Builds one combined PageErrorInfo list in a fixed order: exterior walls, foundation,
		/// roof type, roof structure, roof covering, floor system, interior partition walls. The
		/// result stays null when everything passes or for agricultural "HBC".
		/// </summary>
		public PageErrorInfo ValidatePage( int pageID )
		{
			PageErrorInfo errorInfo = null;

			if( !_isAgriculturalAndDimensionedByHBC )
			{
				ABSymbolTree3Doc inputData = _pXVData.EstData.Info.XpertVars;

				errorInfo = this.ValidateExteriorWallFinishes( inputData, errorInfo, pageID );
				errorInfo = this.ValidateFoundationMaterial( inputData, errorInfo, pageID );

				if( this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy) )
				{
					errorInfo = this.ValidateRoofType( inputData, errorInfo, pageID );
					errorInfo = this.ValidateRoofStructure( inputData, errorInfo, pageID );
					errorInfo = this.ValidateRoofMaterials( inputData, errorInfo, pageID );
				}
				else
				{
					// When roof questions are not in play, any old roof type error is cleared so
					// no icon remains.
					_epRO.SetError( _panelRoofType, "" );
				}

				errorInfo = this.ValidateFloorSystems( inputData, errorInfo, pageID );

				if( IsCommercial &&_pXVData.GetUnfinishedInteriorPartitionWallsApplies() )
				{
					errorInfo = this.ValidateInteriorWallSystems( inputData, errorInfo, pageID );
				}
			}

			return errorInfo;
		}

		PageErrorInfo ValidateExteriorWallFinishes( ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			// Exterior walls are checked for commercial occupancies and for agricultural ones with
			// at least one wall.
			if( _pXVData.IsCommercial || ( _pXVData.IsAgricultural && _pXVData.NumberOfWalls > 0 ) )
			{
				if( !_isAgriculturalAndDimensionedByHBC )
				{
					string prefix = XVRS.PRIMARY_BUILDINGCOLON;
					// Each message is the primary-building prefix, the purpose description, ": ",
					// and the section's text.
					string message = prefix + _pXVWrit.GetDisplayPurposeDesc( _pXVData.PurposeOrUseDesc ) + ": " + this.GetErrorMessageEWF();

					return this.ValidateQuestionForPrimaryOcc( _pklstExteriorWallFinish, _lblExteriorWallFinish, null, _pXVData.EWFSection, message,
						inputData, info, pageID );
				}
			}

			return info;
		}

		PageErrorInfo ValidateFoundationMaterial( ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			if( _pXVData.IsCommercial && _pXVData.FoundationMaterialApplies )
			{
				string prefix = XVRS.PRIMARY_BUILDINGCOLON;
				string message = prefix + _pXVWrit.GetDisplayPurposeDesc( _pXVData.PurposeOrUseDesc ) + ": " + this.GetErrorMessageFM();

				return this.ValidateQuestionForPrimaryOcc( _pklstFoundationMaterial, _lblFoundationMaterial, null, _pXVData.FMSection, message,
					inputData, info, pageID );
			}

			return info;
		}

		PageErrorInfo ValidateFloorSystems( ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			if( _pXVData.FloorSystemAppliesForPrimaryOccupancy() )
			{
				string prefix = XVRS.PRIMARY_BUILDINGCOLON;
				string message = prefix + _pXVWrit.GetDisplayPurposeDesc( _pXVData.PurposeOrUseDesc ) + ": " + XVData.ERROR_MESSAGE_FS;

				return this.ValidateQuestionForPrimaryOcc( _pklstFloorSystem, _lblFloorSystem, null, _pXVData.FSSection, message,
					inputData, info, pageID );
			}

			return info;
		}

		PageErrorInfo ValidateInteriorWallSystems( ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			if( IsCommercial && _pXVData.GetUnfinishedInteriorPartitionWallsApplies() )
			{
				string prefix = XVRS.PRIMARY_BUILDINGCOLON;
				string message = prefix + _pXVWrit.GetDisplayPurposeDesc( _pXVData.PurposeOrUseDesc ) + ": " + XVData.ERROR_MESSAGE_IPWS;

				return this.ValidateQuestionForIWS( message, inputData, info, pageID );
			}

			return info;
		}

		PageErrorInfo ValidateRoofMaterials( ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				string prefix = XVRS.PRIMARY_BUILDINGCOLON;
				string message = prefix + _pXVWrit.GetDisplayPurposeDesc( _pXVData.PurposeOrUseDesc ) + ": " + this.GetErrorMessageRC();

				return this.ValidateQuestionForPrimaryOcc( _pklstRoofCovering, _lblRoofCovering, null, _pXVData.RCSection, message,
					inputData, info, pageID );
			}

			return info;
		}

		PageErrorInfo ValidateRoofStructure( ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				string prefix = XVRS.PRIMARY_BUILDINGCOLON;
				string message = prefix + _pXVWrit.GetDisplayPurposeDesc( _pXVData.PurposeOrUseDesc ) + ": " + this.GetErrorMessageRFS();

				return this.ValidateQuestionForPrimaryOcc( _pklistRoofStructure, _lblRoofStructure, null, _pXVData.RFSSection, message,
					inputData, info, pageID );
			}

			return info;
		}

		/// <summary>
		/// Checks the roof type stored in XVData, not the combo box text. For example, a stored
		/// "NS" adds an error that focuses the combo box. The panel icon appears only once the
		/// results page or this section has been seen.
		/// </summary>
		PageErrorInfo ValidateRoofType( ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				string roofType = _pXVData.RoofType;

				if( roofType == "NS" || roofType.Length == 0 )
				{
					string prefix = XVRS.PRIMARY_BUILDINGCOLON;
					string message = prefix + _pXVWrit.GetDisplayPurposeDesc( _pXVData.PurposeOrUseDesc ) + ": " + this.GetErrorMessageRO();
					info = this.AddPageErrorInfo( info, pageID, _cmbRoofType, message );

					if( _pXVWrit.GetResultsPageSeen() || _pXVData.GetUISectionSeen( _uiSectionSeen ) )
					{
						_epRO.SetError( _panelRoofType, message );
					}
				}
				else
				{
					_epRO.SetError( _panelRoofType, "" );
				}
			}

			return info;
		}

		/// <summary>
		/// If the section fails, an entry focused on the picklist is added, and once the page has
		/// been seen, the error is marked on the ErrorProvider or on the picklist itself. Every
		/// caller here passes a null ErrorProvider, so marking goes to the picklist.
		/// </summary>
		PageErrorInfo ValidateQuestionForPrimaryOcc( Picklist picklist, Control attachToEP, ErrorProvider errorProvider, int section, string errorMsg,
			ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			if( !_pXVData.ValidateSection( inputData, section, _pXVData.GetQuestionSectionTag( section ), false, false ) )
			{
				info = this.AddPageErrorInfo( info, pageID, picklist, errorMsg );
				if( _pXVWrit.GetResultsPageSeen() || _pXVData.GetUISectionSeen( _uiSectionSeen ) )
				{
					if( errorProvider != null )
					{
						errorProvider.SetError( attachToEP, errorMsg );
					}
					else
					{
						picklist.SetError( true );
					}
				}
			}
			else
			{
				if( errorProvider != null )
				{
					errorProvider.SetError( attachToEP, "" );
				}
			}

			return info;
		}

		/// <summary>
		/// The error entry is tied to the interior partition wall section number rather than a
		/// control, because those picklists live inside the use-type items.
		/// </summary>
		PageErrorInfo ValidateQuestionForIWS( string errorMsg, ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID )
		{
			if( !_pXVData.ValidateSection( inputData, _pXVData.IWSSection, _pXVData.GetQuestionSectionTag( _pXVData.IWSSection ), false, false ) )
			{
				info = this.AddPageErrorInfo( info, new PageErrorInfo( pageID, -1, _pXVData.IWSSection, errorMsg ) );
			}

			return info;
		}

		/// <summary>
		/// Reads the agricultural flag, _isCommercial and DimensionedBy, so it must run after
		/// Initialize has set them. Foundation, window density and use type handlers exist only for
		/// commercial occupancies. Roof handlers exist only under the roof dimensioning test.
		/// </summary>
		void WireUpEvents()
		{
			if( !_isAgriculturalAndDimensionedByHBC )
			{
				_pklstExteriorWallFinish.GotFocus += new EventHandler( _control_GotFocus );
				_pklstFloorSystem.GotFocus += new EventHandler( _control_GotFocus );

				if( _isCommercial )
				{
					_pklstFoundationMaterial.GotFocus += new EventHandler( _control_GotFocus );
					_cmbWindowDensity.GotFocus += new EventHandler( _control_GotFocus );
					_useType.UseTypeGotFocus += new EventHandler( _control_GotFocus );

					_useType.UseTypeChanged += new PicklistChangedEventHandler( _useType_Changed );
					_cmbWindowDensity.SelectedIndexChanged += new EventHandler( _cmbWindowDensity_SelectedIndexChanged );
					_pklstFoundationMaterial.PicklistChanged += new PicklistChangedEventHandler( _pklstFoundationMaterial_Changed );
				}

				if( this.DimensionedBy == "LW" || this.DimensionedBy == "LWP" || StructureSection.IsAgrDimDefault(this.DimensionedBy) )
				{
					_cmbRoofType.GotFocus += new EventHandler( _control_GotFocus );
					_pklstRoofCovering.GotFocus += new EventHandler( _control_GotFocus );
					_pklistRoofStructure.GotFocus += new EventHandler( _control_GotFocus );

					_cmbRoofType.SelectedIndexChanged += new EventHandler( _cmbRoofType_SelectedIndexChanged );
					_pklstRoofCovering.PicklistChanged += new PicklistChangedEventHandler( _pklstRoofCovering_Changed );
					_pklistRoofStructure.PicklistChanged += new PicklistChangedEventHandler( _pklistRoofStructure_Changed );
				}

				_pklstExteriorWallFinish.PicklistChanged += new PicklistChangedEventHandler( _pklstExteriorWallFinish_Changed );
				_pklstFloorSystem.PicklistChanged += new PicklistChangedEventHandler( _pklstFloorSystem_Changed );
				// The roof covering Leave handler is attached even when the roof Changed handlers
				// are not, in which case the leave check finds no pending change.
				_pklstRoofCovering.Leave += new EventHandler( _pklstRoofCovering_Leave );
			}
		}

		#endregion

		/// <summary>
		/// Changing this later does not rewire events. It only affects later loads, saves,
		/// validations and use-type edits.
		/// </summary>
		public void SetIsAgriculturalAndDimensionedByHBC( bool isAgriculturalAndDimensionedByHBC )
		{
			_isAgriculturalAndDimensionedByHBC = isAgriculturalAndDimensionedByHBC;
		}

		/// <summary>
		/// All the GotFocus forwarders below route to StructuralOptionsSectionGotFocus.
		/// </summary>
		void _pklstFloorSystem_GotFocus( object sender, EventArgs e )
		{
			this.StructuralOptionsSectionGotFocus( sender, e );
		}

		private void ExteriorWallFinishGotFocus( object sender, EventArgs e )
		{
			this.StructuralOptionsSectionGotFocus( sender, e );
		}

		private void FoundationMaterialGotFocus( object sender, EventArgs e )
		{
			this.StructuralOptionsSectionGotFocus( sender, e );
		}

		private void WindowDensityGotFocus( object sender, EventArgs e )
		{
			StructuralOptionsSectionGotFocus( sender, e );
		}

		/// <summary>
		/// The null check skips raising the event when there are no subscribers.
		/// </summary>
		void OnStructuralOptionsSizeChanged()
		{
			if( StructuralOptionsSizeChangedEvent != null )
			{
				StructuralOptionsSizeChangedEvent( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// The card is restacked first, so listeners see the updated Height when the event fires.
		/// </summary>
		void PicklistSizeChanged( object sender, EventArgs e )
		{
			this.AdjustHeights();

			this.OnStructuralOptionsSizeChanged();
		}
		private void RoofMaterialGotFocus( object sender, EventArgs e )
		{
			this.StructuralOptionsSectionGotFocus( sender, e );
		}

		private void RoofTypeGotFocus( object sender, EventArgs e )
		{
			this.StructuralOptionsSectionGotFocus( sender, e );
		}


	}
}
