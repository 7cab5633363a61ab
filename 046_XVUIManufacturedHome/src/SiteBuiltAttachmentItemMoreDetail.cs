/*
 * A modal dialog for one room. It loads numbered question sets into two combo boxes and a series
 * of picklists, prefills them from answer collections, and on Submit rewrites those same answer
 * collections from the controls. Callers must call Initialize before ShowDialog(ref, ref, int).
 * Initialize stores the question and answer collections, fills the controls while _initializing is
 * set, and only then runs the layout in AdjustHeights. Which extra kitchen or full-bath sections
 * appear and are saved depends on the room's GroupingType. _redXClicked, _closing and _changed
 * together decide whether closing the window asks the user to confirm losing edits.
 */
using System;
using System.Windows.Forms;

using Core.UI;
using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data.XV;

namespace XV.UI.ManufacturedHome
{
	///<summary>
	///Prompts the user to select the profile of the home.
	///</summary>
	public class SiteBuiltAttachmentItemMoreDetail : FormBase
	{
		/// <summary>
		/// Upper limit, in pixels, for the scrolling inner panel's height. Taller content scrolls
		/// inside _pnlInner because it has AutoScroll on, so the form does not grow past this.
		/// </summary>
		private int MAX_HEIGHT = 600;

		//Construction
		private XV.UI.ManufacturedHome.RoomTypeInfo _info = null;

		// Input
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_profileQuestions = null;
		/// <summary>
		/// The answer fields hold the caller's own collection objects. The Get*Answers methods call
		/// Clear and Add on them, so a Submit changes the caller's collections in place even though
		/// Initialize never assigns back to its ref parameters.
		/// </summary>
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_profileAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_foundationShapeQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_foundationShapeAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_foundationTypeQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_foundationTypeAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_foundationMaterialQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_foundationMaterialAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_roofCoveringQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_roofCoveringAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_exteriorWallFinishQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_exteriorWallFinishAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_floorCoveringQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_floorCoveringAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_wallFinishQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_wallFinishAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_roomFeaturesQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_roomFeaturesAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_kitchenAppliancesQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_kitchenAppliancesAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_countertopQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_countertopAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_cabinetFeaturesQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_cabinetFeaturesAnswers = null;

		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_bathroomFixtureQuestions = null;
		private Ixrerio.Data.XV.QuestionSectionItemsInfo		_bathroomFixtureAnswers = null;

		/// <summary>
		/// Set only by a foundation-type picklist change that happens after initialization.
		/// ShowDialog hands it back to the caller only when the result is OK.
		/// </summary>
		private bool _foundationTypeEdited = false;

		// Output
		private bool _changed = false;

		//Other
		private DialogResult _result = DialogResult.Cancel;
		/// <summary>
		/// True while Initialize fills the controls. The change handlers fire during that filling,
		/// and this flag stops them from marking the dialog as changed. It also makes AdjustHeights
		/// skip work until the controls are complete.
		/// </summary>
		private bool _initializing = false;
		/// <summary>
		/// Read by AdjustHeights to decide whether the roof material row stacks under the
		/// foundation material picklist or directly under the foundation type picklist.
		/// </summary>
		private bool _showFoundationMaterial = true;
		/// <summary>
		/// Starts true, so any close not begun by the Submit, OK or Cancel handlers is treated as
		/// the window's close box and goes through the confirm step in the Closing handler.
		/// </summary>
		private bool _redXClicked = true;
		private bool _canShowErrorIcons = false;
		/// <summary>
		/// True only while the Closing handler runs HandleCancelClose. It stops that method from
		/// calling Close again from inside the close already in progress.
		/// </summary>
		private bool _closing = false;

		private System.Windows.Forms.Label _lblStories;
		private System.Windows.Forms.Label _lblFoundationShape;
		private System.Windows.Forms.Label _lblFoundationType;
		private System.Windows.Forms.Label _lblFoundationMaterial;
		private System.Windows.Forms.Label _lblRoofMaterial;
		private System.Windows.Forms.Label _lblExteriorWallMaterial;
		private System.Windows.Forms.Label _lblFloorCovering;
		private System.Windows.Forms.Label _lblWallFinish;
		private System.Windows.Forms.Label _lblRoomFeatures;
		private System.Windows.Forms.ComboBox _cmbStories;
		private System.Windows.Forms.ComboBox _cmbFoundationShape;
		protected Core.UI.Picklist _pklstFoundationType;
		protected Core.UI.Picklist _pklstFoundationMaterial;
		protected Core.UI.Picklist _pklstRoofMaterial;
		protected Core.UI.Picklist _pklstExteriorWallMaterial;
		protected Core.UI.Picklist _pklstFloorCovering;
		protected Core.UI.Picklist _pklstWallFinish;
		private System.Windows.Forms.Label _lblFixtures;
		protected Core.UI.Picklist _pklstFixtures;
		private System.Windows.Forms.Label _lblVanityTopsCounters;
		private System.Windows.Forms.Label _lblCabinetFeatures;
		private System.Windows.Forms.Label _lblAppliances;
		protected Core.UI.Picklist _pklstVanityTopsCounters;
		protected Core.UI.Picklist _pklstCabinetFeatures;
		protected Core.UI.Picklist _pklstAppliances;
		protected Core.UI.Picklist _pklstRoomFeatures;
		private System.Windows.Forms.Panel _pnlLiving;
		private System.Windows.Forms.Panel _pnlBathFull;
		private System.Windows.Forms.Panel _pnlKitchen;
		private System.Windows.Forms.Panel _pnlBathFullAndKitchen;
		private System.Windows.Forms.Panel _pnlButtons;
		private System.Windows.Forms.Button _btnSubmit;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Panel _pnlInner;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
			
		/// <summary>
		/// Builds the controls only. The dialog has no questions, answers or final layout until
		/// Initialize is called.
		/// </summary>
		public SiteBuiltAttachmentItemMoreDetail()
		{
			// Required designer support
			InitializeComponent();

			// Replace language
			ReplaceLanguage();
		}

		/// <summary>
		/// Must run before ShowDialog. The order matters: questions are loaded before the combo
		/// selections because SetComboBox can only select text that is already among the items.
		/// Everything runs with _initializing set, so the change events raised by filling are
		/// ignored, and a single layout pass follows at the end.
		/// </summary>
		public void Initialize(RoomTypeInfo info, QuestionSectionItemsInfo profileQuestions, QuestionSectionItemsInfo foundationShapeQuestions, QuestionSectionItemsInfo foundationTypeQuestions, QuestionSectionItemsInfo foundationMaterialQuestions, QuestionSectionItemsInfo roofCoveringQuestions, QuestionSectionItemsInfo exteriorWallFinishQuestions, QuestionSectionItemsInfo floorCoveringQuestions, QuestionSectionItemsInfo wallFinishQuestions, QuestionSectionItemsInfo roomFeaturesQuestions, QuestionSectionItemsInfo kitchenAppliancesQuestions, QuestionSectionItemsInfo countertopQuestions, QuestionSectionItemsInfo cabinetFeaturesQuestions, QuestionSectionItemsInfo bathroomFixtureQuestions, bool readOnly, ref QuestionSectionItemsInfo profileAnswers, ref QuestionSectionItemsInfo foundationShapeAnswers, ref QuestionSectionItemsInfo foundationTypeAnswers, ref QuestionSectionItemsInfo foundationMaterialAnswers, ref QuestionSectionItemsInfo roofCoveringAnswers, ref QuestionSectionItemsInfo exteriorWallFinishAnswers, ref QuestionSectionItemsInfo floorCoveringAnswers, ref QuestionSectionItemsInfo wallFinishAnswers, ref QuestionSectionItemsInfo roomFeaturesAnswers, ref QuestionSectionItemsInfo kitchenAppliancesAnswers, ref QuestionSectionItemsInfo countertopAnswers, ref QuestionSectionItemsInfo cabinetFeaturesAnswers, ref QuestionSectionItemsInfo bathroomFixtureAnswers, bool canShowErrorIcons)
		{
			// Loading
			_initializing = true;

			// Set Height
			this.Height = 280;

			// Set plan
			_info = info;
			// Kept for the picklist ShowErrorIcons settings made further down in this method.
			_canShowErrorIcons = canShowErrorIcons;

			_profileQuestions = profileQuestions;
			_foundationShapeQuestions = foundationShapeQuestions;
			_foundationTypeQuestions = foundationTypeQuestions;
			_foundationMaterialQuestions = foundationMaterialQuestions;
			_roofCoveringQuestions = roofCoveringQuestions;
			_exteriorWallFinishQuestions = exteriorWallFinishQuestions;
			_floorCoveringQuestions = floorCoveringQuestions;
			_wallFinishQuestions = wallFinishQuestions;
			_roomFeaturesQuestions = roomFeaturesQuestions;
			_kitchenAppliancesQuestions = kitchenAppliancesQuestions;
			_countertopQuestions = countertopQuestions;
			_cabinetFeaturesQuestions = cabinetFeaturesQuestions;
			_bathroomFixtureQuestions = bathroomFixtureQuestions;

			_profileAnswers = profileAnswers;
			_foundationShapeAnswers = foundationShapeAnswers;
			_foundationTypeAnswers = foundationTypeAnswers;
			_foundationMaterialAnswers = foundationMaterialAnswers;
			_roofCoveringAnswers = roofCoveringAnswers;
			_exteriorWallFinishAnswers = exteriorWallFinishAnswers;
			_floorCoveringAnswers = floorCoveringAnswers;
			_wallFinishAnswers = wallFinishAnswers;
			_roomFeaturesAnswers = roomFeaturesAnswers;
			_kitchenAppliancesAnswers = kitchenAppliancesAnswers;
			_countertopAnswers = countertopAnswers;
			_cabinetFeaturesAnswers = cabinetFeaturesAnswers;
			_bathroomFixtureAnswers = bathroomFixtureAnswers;

			// Set Text
			SetText();

			//Set questions
			SetQuestions();

			//Set read only
			SetReadOnly(readOnly);

			// Runs after SetQuestions has selected the first item in each combo. The answer marked
			// 100 then replaces that default when one exists.
			SetComboBox(_cmbStories, _profileAnswers);
			SetComboBox(_cmbFoundationShape, _foundationShapeAnswers);

			// Focus goes to the first combo when the dialog is editable, or to the OK button when
			// it is read-only. ShowDialog may move focus again through its focusControlID
			// argument.
			SetSelect(readOnly);

			// Set pcklist properties
			_pklstFoundationType.ShowErrorIcons  = _canShowErrorIcons;
			// Error icons are switched on only for the seven picklists that SetQuestions loads as
			// percentages; the count-style picklists keep their designer setting.
			_pklstFoundationMaterial.ShowErrorIcons  = _canShowErrorIcons;
			_pklstRoofMaterial.ShowErrorIcons  = _canShowErrorIcons;
			_pklstExteriorWallMaterial.ShowErrorIcons  = _canShowErrorIcons;
			_pklstFloorCovering.ShowErrorIcons  = _canShowErrorIcons;
			_pklstWallFinish.ShowErrorIcons  = _canShowErrorIcons;
			_pklstVanityTopsCounters.ShowErrorIcons  = _canShowErrorIcons;

			// Finished loading
			_initializing = false;
			// The first real layout pass. Every AdjustHeights call triggered by picklist resizing
			// or by showing or hiding foundation material during loading returned early while
			// _initializing was true.
			AdjustHeights();
		}

		/// <summary>
		/// Returns Cancel unless Submit was clicked. The two ref flags are written only on OK, so
		/// after any other result they keep whatever values the caller passed in. A focusControlID
		/// of -1 leaves the focus chosen by Initialize.
		/// </summary>
		public DialogResult ShowDialog(ref bool foundationTypeEdited, ref bool changed, int focusControlID)
		{
			// Set reult now in case user clicks red x
			_result = DialogResult.Cancel;

			// Focus control
			if(focusControlID != -1)
			{
				// The int is cast to the focus-control enum. A value that matches none of these
				// cases selects nothing.
				switch((SiteBuiltAttachmentItemMoreDetailFocusControls)focusControlID)
				{
					case SiteBuiltAttachmentItemMoreDetailFocusControls.FoundationType:
						_pklstFoundationType.Select();
						break;
					case SiteBuiltAttachmentItemMoreDetailFocusControls.FoundationMaterial:
						_pklstFoundationMaterial.Select();
						break;
					case SiteBuiltAttachmentItemMoreDetailFocusControls.RoofMaterial:
						_pklstRoofMaterial.Select();
						break;
					case SiteBuiltAttachmentItemMoreDetailFocusControls.ExteriorWallMaterial:
						_pklstExteriorWallMaterial.Select();
						break;
					case SiteBuiltAttachmentItemMoreDetailFocusControls.FloorCovering:
						_pklstFloorCovering.Select();
						break;
					case SiteBuiltAttachmentItemMoreDetailFocusControls.WallFinish:
						_pklstWallFinish.Select();
						break;
					case SiteBuiltAttachmentItemMoreDetailFocusControls.VanityTopsCounters:
						_pklstVanityTopsCounters.Select();
						break;
				}
			}

			// Show Dialog
			this.ShowDialog();

			// If user clicked ok
			if(_result == DialogResult.OK)
			{
				// Get changed flag
				foundationTypeEdited = _foundationTypeEdited;
				// The answer collections themselves have already been rewritten in place by
				// SaveAndClose. These flags only report whether anything was edited.
				changed = _changed;
			}

			// Still Cancel after the close box, Cancel, or the read-only OK button, because
			// _result was reset above and only _btnSubmit_Click sets OK.
			return _result;
		}

		#region Utility methods

		/// <summary>
		/// Shows a saved single-choice answer by setting the combo text to the Desc of the first
		/// answer whose Percent is exactly 100. If no answer qualifies, or the collection is empty,
		/// the combo keeps the selection it already had.
		/// </summary>
		private void SetComboBox(System.Windows.Forms.ComboBox comboBox, Ixrerio.Data.XV.QuestionSectionItemsInfo answers)
		{
			for(int i = 0, count = answers.Count; i < count; i++)
			{
				// Set current item
				QuestionSectionItemInfo answerQuestion = answers[i];

				// Exit if this item is found
				if(answerQuestion.Percent == 100)
				{
					// Setting Text on a DropDownList combo selects the item with that text. The
					// method then stops, so a later answer that is also at 100 is ignored.
					comboBox.Text = answerQuestion.Desc;
					return;
				}
			}
		}

		/// <summary>
		/// Chooses the control that receives focus when the dialog opens, based on read-only mode.
		/// </summary>
		private void SetSelect(bool readOnly)
		{
			if(!readOnly)
			{
				_cmbStories.Select();
			}
			else
			{
				_btnOK.Select();
			}
		}
		#endregion
		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard disposal of designer components. Only managed components are released, and
			// only when disposing is true.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		 
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteBuiltAttachmentItemMoreDetail));
			this._lblStories = new System.Windows.Forms.Label();
			this._lblFoundationShape = new System.Windows.Forms.Label();
			this._lblFoundationType = new System.Windows.Forms.Label();
			this._lblFoundationMaterial = new System.Windows.Forms.Label();
			this._lblRoofMaterial = new System.Windows.Forms.Label();
			this._lblExteriorWallMaterial = new System.Windows.Forms.Label();
			this._lblFloorCovering = new System.Windows.Forms.Label();
			this._lblWallFinish = new System.Windows.Forms.Label();
			this._lblRoomFeatures = new System.Windows.Forms.Label();
			this._cmbStories = new System.Windows.Forms.ComboBox();
			this._cmbFoundationShape = new System.Windows.Forms.ComboBox();
			this._pklstFoundationType = new Core.UI.Picklist();
			this._pklstFoundationMaterial = new Core.UI.Picklist();
			this._pklstRoofMaterial = new Core.UI.Picklist();
			this._pklstExteriorWallMaterial = new Core.UI.Picklist();
			this._pklstFloorCovering = new Core.UI.Picklist();
			this._pklstWallFinish = new Core.UI.Picklist();
			this._lblFixtures = new System.Windows.Forms.Label();
			this._pklstFixtures = new Core.UI.Picklist();
			this._lblVanityTopsCounters = new System.Windows.Forms.Label();
			this._lblCabinetFeatures = new System.Windows.Forms.Label();
			this._lblAppliances = new System.Windows.Forms.Label();
			this._pklstVanityTopsCounters = new Core.UI.Picklist();
			this._pklstCabinetFeatures = new Core.UI.Picklist();
			this._pklstAppliances = new Core.UI.Picklist();
			this._pklstRoomFeatures = new Core.UI.Picklist();
			this._pnlLiving = new System.Windows.Forms.Panel();
			this._pnlBathFull = new System.Windows.Forms.Panel();
			this._pnlKitchen = new System.Windows.Forms.Panel();
			this._pnlBathFullAndKitchen = new System.Windows.Forms.Panel();
			this._pnlButtons = new System.Windows.Forms.Panel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnSubmit = new System.Windows.Forms.Button();
			this._pnlInner = new System.Windows.Forms.Panel();
			this._pnlLiving.SuspendLayout();
			this._pnlBathFull.SuspendLayout();
			this._pnlKitchen.SuspendLayout();
			this._pnlBathFullAndKitchen.SuspendLayout();
			this._pnlButtons.SuspendLayout();
			this._pnlInner.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lblStories
			// 
			this._lblStories.AutoSize = true;
			this._lblStories.Location = new System.Drawing.Point(8, 8);
			this._lblStories.Name = "_lblStories";
			this._lblStories.Size = new System.Drawing.Size(42, 13);
			this._lblStories.TabIndex = 0;
			this._lblStories.Text = "Stories:";
			this._lblStories.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblFoundationShape
			// 
			this._lblFoundationShape.AutoSize = true;
			this._lblFoundationShape.Location = new System.Drawing.Point(8, 32);
			this._lblFoundationShape.Name = "_lblFoundationShape";
			this._lblFoundationShape.Size = new System.Drawing.Size(97, 13);
			this._lblFoundationShape.TabIndex = 2;
			this._lblFoundationShape.Text = "Foundation Shape:";
			this._lblFoundationShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblFoundationType
			// 
			this._lblFoundationType.AutoSize = true;
			this._lblFoundationType.Location = new System.Drawing.Point(8, 56);
			this._lblFoundationType.Name = "_lblFoundationType";
			this._lblFoundationType.Size = new System.Drawing.Size(90, 13);
			this._lblFoundationType.TabIndex = 4;
			this._lblFoundationType.Text = "Foundation Type:";
			this._lblFoundationType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblFoundationMaterial
			// 
			this._lblFoundationMaterial.AutoSize = true;
			this._lblFoundationMaterial.Location = new System.Drawing.Point(8, 144);
			this._lblFoundationMaterial.Name = "_lblFoundationMaterial";
			this._lblFoundationMaterial.Size = new System.Drawing.Size(103, 13);
			this._lblFoundationMaterial.TabIndex = 6;
			this._lblFoundationMaterial.Text = "Foundation Material:";
			this._lblFoundationMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblRoofMaterial
			// 
			this._lblRoofMaterial.AutoSize = true;
			this._lblRoofMaterial.Location = new System.Drawing.Point(8, 216);
			this._lblRoofMaterial.Name = "_lblRoofMaterial";
			this._lblRoofMaterial.Size = new System.Drawing.Size(73, 13);
			this._lblRoofMaterial.TabIndex = 8;
			this._lblRoofMaterial.Text = "Roof Material:";
			this._lblRoofMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblExteriorWallMaterial
			// 
			this._lblExteriorWallMaterial.AutoSize = true;
			this._lblExteriorWallMaterial.Location = new System.Drawing.Point(8, 296);
			this._lblExteriorWallMaterial.Name = "_lblExteriorWallMaterial";
			this._lblExteriorWallMaterial.Size = new System.Drawing.Size(109, 13);
			this._lblExteriorWallMaterial.TabIndex = 10;
			this._lblExteriorWallMaterial.Text = "Exterior Wall Material:";
			this._lblExteriorWallMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblFloorCovering
			// 
			this._lblFloorCovering.AutoSize = true;
			this._lblFloorCovering.Location = new System.Drawing.Point(8, 376);
			this._lblFloorCovering.Name = "_lblFloorCovering";
			this._lblFloorCovering.Size = new System.Drawing.Size(78, 13);
			this._lblFloorCovering.TabIndex = 12;
			this._lblFloorCovering.Text = "Floor Covering:";
			this._lblFloorCovering.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblWallFinish
			// 
			this._lblWallFinish.AutoSize = true;
			this._lblWallFinish.Location = new System.Drawing.Point(8, 448);
			this._lblWallFinish.Name = "_lblWallFinish";
			this._lblWallFinish.Size = new System.Drawing.Size(61, 13);
			this._lblWallFinish.TabIndex = 14;
			this._lblWallFinish.Text = "Wall Finish:";
			this._lblWallFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblRoomFeatures
			// 
			this._lblRoomFeatures.AutoSize = true;
			this._lblRoomFeatures.Location = new System.Drawing.Point(8, 528);
			this._lblRoomFeatures.Name = "_lblRoomFeatures";
			this._lblRoomFeatures.Size = new System.Drawing.Size(82, 13);
			this._lblRoomFeatures.TabIndex = 16;
			this._lblRoomFeatures.Text = "Room Features:";
			this._lblRoomFeatures.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cmbStories
			// 
			this._cmbStories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbStories.Location = new System.Drawing.Point(165, 8);
			this._cmbStories.Name = "_cmbStories";
			this._cmbStories.Size = new System.Drawing.Size(121, 21);
			this._cmbStories.TabIndex = 1;
			this._cmbStories.SelectedIndexChanged += new System.EventHandler(_cmbStories_SelectedIndexChanged);
			// 
			// _cmbFoundationShape
			// 
			this._cmbFoundationShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbFoundationShape.Location = new System.Drawing.Point(165, 32);
			this._cmbFoundationShape.Name = "_cmbFoundationShape";
			this._cmbFoundationShape.Size = new System.Drawing.Size(121, 21);
			this._cmbFoundationShape.TabIndex = 3;
			this._cmbFoundationShape.SelectedIndexChanged += new System.EventHandler(_cmbFoundationShape_SelectedIndexChanged);
			// 
			// _pklstFoundationType
			// 
			this._pklstFoundationType.AddRemoveButton = true;
			this._pklstFoundationType.AddRemoveLeft = 349;
			this._pklstFoundationType.AddRemoveSecondColumnLeft = 426;
			this._pklstFoundationType.AllowPast100 = false;
			this._pklstFoundationType.AllowUnder100 = false;
			this._pklstFoundationType.AllowZero = true;
			this._pklstFoundationType.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstFoundationType.CheckBox = false;
			this._pklstFoundationType.CheckBoxLeft = 10;
			this._pklstFoundationType.CheckBoxSecondColumnWidth = 152;
			this._pklstFoundationType.CheckBoxWidth = 152;
			this._pklstFoundationType.ComboBox = true;
			this._pklstFoundationType.ComboBoxLeft = 10;
			this._pklstFoundationType.ComboBoxSecondColumnLeft = 172;
			this._pklstFoundationType.ComboBoxSecondColumnWidth = 152;
			this._pklstFoundationType.ComboBoxWidth = 200;
			this._pklstFoundationType.DistributePercentsOverGroupsOnly = false;
			this._pklstFoundationType.Location = new System.Drawing.Point(155, 56);
			this._pklstFoundationType.Name = "_pklstFoundationType";
			this._pklstFoundationType.NumberOfPicklistItems = 0;
			this._pklstFoundationType.OneColumn = true;
			this._pklstFoundationType.Percent = true;
			this._pklstFoundationType.PercentSignSecondColumnLeft = 400;
			this._pklstFoundationType.PicklistItemHeight = 25;
			this._pklstFoundationType.SecondColumnLeft = 300;
			this._pklstFoundationType.ShowErrorIcons = false;
			this._pklstFoundationType.Size = new System.Drawing.Size(411, 72);
			this._pklstFoundationType.SquareFootageSecondColumnLeft = 400;
			this._pklstFoundationType.SuspendColumnProperties = false;
			this._pklstFoundationType.SuspendTotalLabelsVisibilites = false;
			this._pklstFoundationType.TabIndex = 5;
			this._pklstFoundationType.UpDown = true;
			this._pklstFoundationType.UpDownDecrement = 1;
			this._pklstFoundationType.UpDownIncrement = 10;
			this._pklstFoundationType.UpDownLeft = 275;
			this._pklstFoundationType.UpDownMax = 100;
			this._pklstFoundationType.UpDownMaxLength = 3;
			this._pklstFoundationType.UpDownMin = 0;
			this._pklstFoundationType.UpDownSecondColumnLeft = 358;
			this._pklstFoundationType.UpDownSecondColumnWidth = 42;
			this._pklstFoundationType.UpDownUseCommas = false;
			this._pklstFoundationType.UpDownWidth = 42;
			this._pklstFoundationType.UseSecondColumnProperties = false;
			this._pklstFoundationType.UseSystemColors = true;
			this._pklstFoundationType.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstFoundationType_PicklistChanged);
			this._pklstFoundationType.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pklstFoundationMaterial
			// 
			this._pklstFoundationMaterial.AddRemoveButton = true;
			this._pklstFoundationMaterial.AddRemoveLeft = 349;
			this._pklstFoundationMaterial.AddRemoveSecondColumnLeft = 426;
			this._pklstFoundationMaterial.AllowPast100 = false;
			this._pklstFoundationMaterial.AllowUnder100 = false;
			this._pklstFoundationMaterial.AllowZero = true;
			this._pklstFoundationMaterial.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstFoundationMaterial.CheckBox = false;
			this._pklstFoundationMaterial.CheckBoxLeft = 10;
			this._pklstFoundationMaterial.CheckBoxSecondColumnWidth = 152;
			this._pklstFoundationMaterial.CheckBoxWidth = 152;
			this._pklstFoundationMaterial.ComboBox = true;
			this._pklstFoundationMaterial.ComboBoxLeft = 10;
			this._pklstFoundationMaterial.ComboBoxSecondColumnLeft = 172;
			this._pklstFoundationMaterial.ComboBoxSecondColumnWidth = 152;
			this._pklstFoundationMaterial.ComboBoxWidth = 200;
			this._pklstFoundationMaterial.DistributePercentsOverGroupsOnly = false;
			this._pklstFoundationMaterial.Location = new System.Drawing.Point(155, 136);
			this._pklstFoundationMaterial.Name = "_pklstFoundationMaterial";
			this._pklstFoundationMaterial.NumberOfPicklistItems = 0;
			this._pklstFoundationMaterial.OneColumn = true;
			this._pklstFoundationMaterial.Percent = true;
			this._pklstFoundationMaterial.PercentSignSecondColumnLeft = 400;
			this._pklstFoundationMaterial.PicklistItemHeight = 25;
			this._pklstFoundationMaterial.SecondColumnLeft = 300;
			this._pklstFoundationMaterial.ShowErrorIcons = false;
			this._pklstFoundationMaterial.Size = new System.Drawing.Size(411, 72);
			this._pklstFoundationMaterial.SquareFootageSecondColumnLeft = 400;
			this._pklstFoundationMaterial.SuspendColumnProperties = false;
			this._pklstFoundationMaterial.SuspendTotalLabelsVisibilites = false;
			this._pklstFoundationMaterial.TabIndex = 7;
			this._pklstFoundationMaterial.UpDown = true;
			this._pklstFoundationMaterial.UpDownDecrement = 1;
			this._pklstFoundationMaterial.UpDownIncrement = 10;
			this._pklstFoundationMaterial.UpDownLeft = 275;
			this._pklstFoundationMaterial.UpDownMax = 100;
			this._pklstFoundationMaterial.UpDownMaxLength = 3;
			this._pklstFoundationMaterial.UpDownMin = 0;
			this._pklstFoundationMaterial.UpDownSecondColumnLeft = 358;
			this._pklstFoundationMaterial.UpDownSecondColumnWidth = 42;
			this._pklstFoundationMaterial.UpDownUseCommas = false;
			this._pklstFoundationMaterial.UpDownWidth = 42;
			this._pklstFoundationMaterial.UseSecondColumnProperties = false;
			this._pklstFoundationMaterial.UseSystemColors = true;
			this._pklstFoundationMaterial.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstFoundationMaterial_PicklistChanged);
			this._pklstFoundationMaterial.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pklstRoofMaterial
			// 
			this._pklstRoofMaterial.AddRemoveButton = true;
			this._pklstRoofMaterial.AddRemoveLeft = 349;
			this._pklstRoofMaterial.AddRemoveSecondColumnLeft = 426;
			this._pklstRoofMaterial.AllowPast100 = false;
			this._pklstRoofMaterial.AllowUnder100 = false;
			this._pklstRoofMaterial.AllowZero = true;
			this._pklstRoofMaterial.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstRoofMaterial.CheckBox = false;
			this._pklstRoofMaterial.CheckBoxLeft = 10;
			this._pklstRoofMaterial.CheckBoxSecondColumnWidth = 152;
			this._pklstRoofMaterial.CheckBoxWidth = 152;
			this._pklstRoofMaterial.ComboBox = true;
			this._pklstRoofMaterial.ComboBoxLeft = 10;
			this._pklstRoofMaterial.ComboBoxSecondColumnLeft = 172;
			this._pklstRoofMaterial.ComboBoxSecondColumnWidth = 152;
			this._pklstRoofMaterial.ComboBoxWidth = 200;
			this._pklstRoofMaterial.DistributePercentsOverGroupsOnly = false;
			this._pklstRoofMaterial.Location = new System.Drawing.Point(155, 216);
			this._pklstRoofMaterial.Name = "_pklstRoofMaterial";
			this._pklstRoofMaterial.NumberOfPicklistItems = 0;
			this._pklstRoofMaterial.OneColumn = true;
			this._pklstRoofMaterial.Percent = true;
			this._pklstRoofMaterial.PercentSignSecondColumnLeft = 400;
			this._pklstRoofMaterial.PicklistItemHeight = 25;
			this._pklstRoofMaterial.SecondColumnLeft = 300;
			this._pklstRoofMaterial.ShowErrorIcons = false;
			this._pklstRoofMaterial.Size = new System.Drawing.Size(411, 72);
			this._pklstRoofMaterial.SquareFootageSecondColumnLeft = 400;
			this._pklstRoofMaterial.SuspendColumnProperties = false;
			this._pklstRoofMaterial.SuspendTotalLabelsVisibilites = false;
			this._pklstRoofMaterial.TabIndex = 9;
			this._pklstRoofMaterial.UpDown = true;
			this._pklstRoofMaterial.UpDownDecrement = 1;
			this._pklstRoofMaterial.UpDownIncrement = 10;
			this._pklstRoofMaterial.UpDownLeft = 275;
			this._pklstRoofMaterial.UpDownMax = 100;
			this._pklstRoofMaterial.UpDownMaxLength = 3;
			this._pklstRoofMaterial.UpDownMin = 0;
			this._pklstRoofMaterial.UpDownSecondColumnLeft = 358;
			this._pklstRoofMaterial.UpDownSecondColumnWidth = 42;
			this._pklstRoofMaterial.UpDownUseCommas = false;
			this._pklstRoofMaterial.UpDownWidth = 42;
			this._pklstRoofMaterial.UseSecondColumnProperties = false;
			this._pklstRoofMaterial.UseSystemColors = true;
			this._pklstRoofMaterial.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstRoofMaterial_PicklistChanged);
			this._pklstRoofMaterial.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pklstExteriorWallMaterial
			// 
			this._pklstExteriorWallMaterial.AddRemoveButton = true;
			this._pklstExteriorWallMaterial.AddRemoveLeft = 349;
			this._pklstExteriorWallMaterial.AddRemoveSecondColumnLeft = 426;
			this._pklstExteriorWallMaterial.AllowPast100 = false;
			this._pklstExteriorWallMaterial.AllowUnder100 = false;
			this._pklstExteriorWallMaterial.AllowZero = true;
			this._pklstExteriorWallMaterial.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstExteriorWallMaterial.CheckBox = false;
			this._pklstExteriorWallMaterial.CheckBoxLeft = 10;
			this._pklstExteriorWallMaterial.CheckBoxSecondColumnWidth = 152;
			this._pklstExteriorWallMaterial.CheckBoxWidth = 152;
			this._pklstExteriorWallMaterial.ComboBox = true;
			this._pklstExteriorWallMaterial.ComboBoxLeft = 10;
			this._pklstExteriorWallMaterial.ComboBoxSecondColumnLeft = 172;
			this._pklstExteriorWallMaterial.ComboBoxSecondColumnWidth = 152;
			this._pklstExteriorWallMaterial.ComboBoxWidth = 200;
			this._pklstExteriorWallMaterial.DistributePercentsOverGroupsOnly = false;
			this._pklstExteriorWallMaterial.Location = new System.Drawing.Point(155, 296);
			this._pklstExteriorWallMaterial.Name = "_pklstExteriorWallMaterial";
			this._pklstExteriorWallMaterial.NumberOfPicklistItems = 0;
			this._pklstExteriorWallMaterial.OneColumn = true;
			this._pklstExteriorWallMaterial.Percent = true;
			this._pklstExteriorWallMaterial.PercentSignSecondColumnLeft = 400;
			this._pklstExteriorWallMaterial.PicklistItemHeight = 25;
			this._pklstExteriorWallMaterial.SecondColumnLeft = 300;
			this._pklstExteriorWallMaterial.ShowErrorIcons = false;
			this._pklstExteriorWallMaterial.Size = new System.Drawing.Size(411, 72);
			this._pklstExteriorWallMaterial.SquareFootageSecondColumnLeft = 400;
			this._pklstExteriorWallMaterial.SuspendColumnProperties = false;
			this._pklstExteriorWallMaterial.SuspendTotalLabelsVisibilites = false;
			this._pklstExteriorWallMaterial.TabIndex = 11;
			this._pklstExteriorWallMaterial.UpDown = true;
			this._pklstExteriorWallMaterial.UpDownDecrement = 1;
			this._pklstExteriorWallMaterial.UpDownIncrement = 10;
			this._pklstExteriorWallMaterial.UpDownLeft = 275;
			this._pklstExteriorWallMaterial.UpDownMax = 100;
			this._pklstExteriorWallMaterial.UpDownMaxLength = 3;
			this._pklstExteriorWallMaterial.UpDownMin = 0;
			this._pklstExteriorWallMaterial.UpDownSecondColumnLeft = 358;
			this._pklstExteriorWallMaterial.UpDownSecondColumnWidth = 42;
			this._pklstExteriorWallMaterial.UpDownUseCommas = false;
			this._pklstExteriorWallMaterial.UpDownWidth = 42;
			this._pklstExteriorWallMaterial.UseSecondColumnProperties = false;
			this._pklstExteriorWallMaterial.UseSystemColors = true;
			this._pklstExteriorWallMaterial.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstExteriorWallMaterial_PicklistChanged);
			this._pklstExteriorWallMaterial.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pklstFloorCovering
			// 
			this._pklstFloorCovering.AddRemoveButton = true;
			this._pklstFloorCovering.AddRemoveLeft = 349;
			this._pklstFloorCovering.AddRemoveSecondColumnLeft = 426;
			this._pklstFloorCovering.AllowPast100 = false;
			this._pklstFloorCovering.AllowUnder100 = false;
			this._pklstFloorCovering.AllowZero = true;
			this._pklstFloorCovering.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstFloorCovering.CheckBox = false;
			this._pklstFloorCovering.CheckBoxLeft = 10;
			this._pklstFloorCovering.CheckBoxSecondColumnWidth = 152;
			this._pklstFloorCovering.CheckBoxWidth = 152;
			this._pklstFloorCovering.ComboBox = true;
			this._pklstFloorCovering.ComboBoxLeft = 10;
			this._pklstFloorCovering.ComboBoxSecondColumnLeft = 172;
			this._pklstFloorCovering.ComboBoxSecondColumnWidth = 152;
			this._pklstFloorCovering.ComboBoxWidth = 200;
			this._pklstFloorCovering.DistributePercentsOverGroupsOnly = false;
			this._pklstFloorCovering.Location = new System.Drawing.Point(155, 368);
			this._pklstFloorCovering.Name = "_pklstFloorCovering";
			this._pklstFloorCovering.NumberOfPicklistItems = 0;
			this._pklstFloorCovering.OneColumn = true;
			this._pklstFloorCovering.Percent = true;
			this._pklstFloorCovering.PercentSignSecondColumnLeft = 400;
			this._pklstFloorCovering.PicklistItemHeight = 25;
			this._pklstFloorCovering.SecondColumnLeft = 300;
			this._pklstFloorCovering.ShowErrorIcons = false;
			this._pklstFloorCovering.Size = new System.Drawing.Size(411, 72);
			this._pklstFloorCovering.SquareFootageSecondColumnLeft = 400;
			this._pklstFloorCovering.SuspendColumnProperties = false;
			this._pklstFloorCovering.SuspendTotalLabelsVisibilites = false;
			this._pklstFloorCovering.TabIndex = 13;
			this._pklstFloorCovering.UpDown = true;
			this._pklstFloorCovering.UpDownDecrement = 1;
			this._pklstFloorCovering.UpDownIncrement = 10;
			this._pklstFloorCovering.UpDownLeft = 275;
			this._pklstFloorCovering.UpDownMax = 100;
			this._pklstFloorCovering.UpDownMaxLength = 3;
			this._pklstFloorCovering.UpDownMin = 0;
			this._pklstFloorCovering.UpDownSecondColumnLeft = 358;
			this._pklstFloorCovering.UpDownSecondColumnWidth = 42;
			this._pklstFloorCovering.UpDownUseCommas = false;
			this._pklstFloorCovering.UpDownWidth = 42;
			this._pklstFloorCovering.UseSecondColumnProperties = false;
			this._pklstFloorCovering.UseSystemColors = true;
			this._pklstFloorCovering.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstFloorCovering_PicklistChanged);
			this._pklstFloorCovering.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pklstWallFinish
			// 
			this._pklstWallFinish.AddRemoveButton = true;
			this._pklstWallFinish.AddRemoveLeft = 349;
			this._pklstWallFinish.AddRemoveSecondColumnLeft = 426;
			this._pklstWallFinish.AllowPast100 = false;
			this._pklstWallFinish.AllowUnder100 = false;
			this._pklstWallFinish.AllowZero = true;
			this._pklstWallFinish.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstWallFinish.CheckBox = false;
			this._pklstWallFinish.CheckBoxLeft = 10;
			this._pklstWallFinish.CheckBoxSecondColumnWidth = 152;
			this._pklstWallFinish.CheckBoxWidth = 152;
			this._pklstWallFinish.ComboBox = true;
			this._pklstWallFinish.ComboBoxLeft = 10;
			this._pklstWallFinish.ComboBoxSecondColumnLeft = 172;
			this._pklstWallFinish.ComboBoxSecondColumnWidth = 152;
			this._pklstWallFinish.ComboBoxWidth = 200;
			this._pklstWallFinish.DistributePercentsOverGroupsOnly = false;
			this._pklstWallFinish.Location = new System.Drawing.Point(155, 448);
			this._pklstWallFinish.Name = "_pklstWallFinish";
			this._pklstWallFinish.NumberOfPicklistItems = 0;
			this._pklstWallFinish.OneColumn = true;
			this._pklstWallFinish.Percent = true;
			this._pklstWallFinish.PercentSignSecondColumnLeft = 400;
			this._pklstWallFinish.PicklistItemHeight = 25;
			this._pklstWallFinish.SecondColumnLeft = 300;
			this._pklstWallFinish.ShowErrorIcons = false;
			this._pklstWallFinish.Size = new System.Drawing.Size(411, 72);
			this._pklstWallFinish.SquareFootageSecondColumnLeft = 400;
			this._pklstWallFinish.SuspendColumnProperties = false;
			this._pklstWallFinish.SuspendTotalLabelsVisibilites = false;
			this._pklstWallFinish.TabIndex = 15;
			this._pklstWallFinish.UpDown = true;
			this._pklstWallFinish.UpDownDecrement = 1;
			this._pklstWallFinish.UpDownIncrement = 10;
			this._pklstWallFinish.UpDownLeft = 275;
			this._pklstWallFinish.UpDownMax = 100;
			this._pklstWallFinish.UpDownMaxLength = 3;
			this._pklstWallFinish.UpDownMin = 0;
			this._pklstWallFinish.UpDownSecondColumnLeft = 358;
			this._pklstWallFinish.UpDownSecondColumnWidth = 42;
			this._pklstWallFinish.UpDownUseCommas = false;
			this._pklstWallFinish.UpDownWidth = 42;
			this._pklstWallFinish.UseSecondColumnProperties = false;
			this._pklstWallFinish.UseSystemColors = true;
			this._pklstWallFinish.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstWallFinish_PicklistChanged);
			this._pklstWallFinish.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _lblFixtures
			// 
			this._lblFixtures.Location = new System.Drawing.Point(8, 6);
			this._lblFixtures.Name = "_lblFixtures";
			this._lblFixtures.Size = new System.Drawing.Size(120, 16);
			this._lblFixtures.TabIndex = 0;
			this._lblFixtures.Text = "Fixtures:";
			// 
			// _pklstFixtures
			// 
			this._pklstFixtures.AddRemoveButton = true;
			this._pklstFixtures.AddRemoveLeft = 349;
			this._pklstFixtures.AddRemoveSecondColumnLeft = 426;
			this._pklstFixtures.AllowPast100 = false;
			this._pklstFixtures.AllowUnder100 = false;
			this._pklstFixtures.AllowZero = true;
			this._pklstFixtures.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstFixtures.CheckBox = false;
			this._pklstFixtures.CheckBoxLeft = 10;
			this._pklstFixtures.CheckBoxSecondColumnWidth = 152;
			this._pklstFixtures.CheckBoxWidth = 152;
			this._pklstFixtures.ComboBox = true;
			this._pklstFixtures.ComboBoxLeft = 10;
			this._pklstFixtures.ComboBoxSecondColumnLeft = 172;
			this._pklstFixtures.ComboBoxSecondColumnWidth = 152;
			this._pklstFixtures.ComboBoxWidth = 200;
			this._pklstFixtures.DistributePercentsOverGroupsOnly = false;
			this._pklstFixtures.Location = new System.Drawing.Point(155, 0);
			this._pklstFixtures.Name = "_pklstFixtures";
			this._pklstFixtures.NumberOfPicklistItems = 0;
			this._pklstFixtures.OneColumn = true;
			this._pklstFixtures.Percent = false;
			this._pklstFixtures.PercentSignSecondColumnLeft = 400;
			this._pklstFixtures.PicklistItemHeight = 25;
			this._pklstFixtures.SecondColumnLeft = 300;
			this._pklstFixtures.ShowErrorIcons = false;
			this._pklstFixtures.Size = new System.Drawing.Size(384, 72);
			this._pklstFixtures.SquareFootageSecondColumnLeft = 400;
			this._pklstFixtures.SuspendColumnProperties = false;
			this._pklstFixtures.SuspendTotalLabelsVisibilites = false;
			this._pklstFixtures.TabIndex = 1;
			this._pklstFixtures.UpDown = true;
			this._pklstFixtures.UpDownDecrement = 1;
			this._pklstFixtures.UpDownIncrement = 10;
			this._pklstFixtures.UpDownLeft = 275;
			this._pklstFixtures.UpDownMax = 100;
			this._pklstFixtures.UpDownMaxLength = 3;
			this._pklstFixtures.UpDownMin = 0;
			this._pklstFixtures.UpDownSecondColumnLeft = 358;
			this._pklstFixtures.UpDownSecondColumnWidth = 42;
			this._pklstFixtures.UpDownUseCommas = false;
			this._pklstFixtures.UpDownWidth = 42;
			this._pklstFixtures.UseSecondColumnProperties = false;
			this._pklstFixtures.UseSystemColors = true;
			this._pklstFixtures.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstFixtures_PicklistChanged);
			this._pklstFixtures.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _lblVanityTopsCounters
			// 
			this._lblVanityTopsCounters.AutoSize = true;
			this._lblVanityTopsCounters.Location = new System.Drawing.Point(8, 6);
			this._lblVanityTopsCounters.Name = "_lblVanityTopsCounters";
			this._lblVanityTopsCounters.Size = new System.Drawing.Size(66, 13);
			this._lblVanityTopsCounters.TabIndex = 0;
			this._lblVanityTopsCounters.Text = "Vanity Tops:";
			// 
			// _lblCabinetFeatures
			// 
			this._lblCabinetFeatures.AutoSize = true;
			this._lblCabinetFeatures.Location = new System.Drawing.Point(8, 96);
			this._lblCabinetFeatures.Name = "_lblCabinetFeatures";
			this._lblCabinetFeatures.Size = new System.Drawing.Size(90, 13);
			this._lblCabinetFeatures.TabIndex = 2;
			this._lblCabinetFeatures.Text = "Cabinet Features:";
			// 
			// _lblAppliances
			// 
			this._lblAppliances.AutoSize = true;
			this._lblAppliances.Location = new System.Drawing.Point(8, 6);
			this._lblAppliances.Name = "_lblAppliances";
			this._lblAppliances.Size = new System.Drawing.Size(62, 13);
			this._lblAppliances.TabIndex = 0;
			this._lblAppliances.Text = "Appliances:";
			// 
			// _pklstVanityTopsCounters
			// 
			this._pklstVanityTopsCounters.AddRemoveButton = true;
			this._pklstVanityTopsCounters.AddRemoveLeft = 349;
			this._pklstVanityTopsCounters.AddRemoveSecondColumnLeft = 426;
			this._pklstVanityTopsCounters.AllowPast100 = false;
			this._pklstVanityTopsCounters.AllowUnder100 = false;
			this._pklstVanityTopsCounters.AllowZero = true;
			this._pklstVanityTopsCounters.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstVanityTopsCounters.CheckBox = false;
			this._pklstVanityTopsCounters.CheckBoxLeft = 10;
			this._pklstVanityTopsCounters.CheckBoxSecondColumnWidth = 152;
			this._pklstVanityTopsCounters.CheckBoxWidth = 152;
			this._pklstVanityTopsCounters.ComboBox = true;
			this._pklstVanityTopsCounters.ComboBoxLeft = 10;
			this._pklstVanityTopsCounters.ComboBoxSecondColumnLeft = 172;
			this._pklstVanityTopsCounters.ComboBoxSecondColumnWidth = 152;
			this._pklstVanityTopsCounters.ComboBoxWidth = 200;
			this._pklstVanityTopsCounters.DistributePercentsOverGroupsOnly = false;
			this._pklstVanityTopsCounters.Location = new System.Drawing.Point(155, 0);
			this._pklstVanityTopsCounters.Name = "_pklstVanityTopsCounters";
			this._pklstVanityTopsCounters.NumberOfPicklistItems = 0;
			this._pklstVanityTopsCounters.OneColumn = true;
			this._pklstVanityTopsCounters.Percent = true;
			this._pklstVanityTopsCounters.PercentSignSecondColumnLeft = 400;
			this._pklstVanityTopsCounters.PicklistItemHeight = 25;
			this._pklstVanityTopsCounters.SecondColumnLeft = 300;
			this._pklstVanityTopsCounters.ShowErrorIcons = false;
			this._pklstVanityTopsCounters.Size = new System.Drawing.Size(411, 72);
			this._pklstVanityTopsCounters.SquareFootageSecondColumnLeft = 400;
			this._pklstVanityTopsCounters.SuspendColumnProperties = false;
			this._pklstVanityTopsCounters.SuspendTotalLabelsVisibilites = false;
			this._pklstVanityTopsCounters.TabIndex = 1;
			this._pklstVanityTopsCounters.UpDown = true;
			this._pklstVanityTopsCounters.UpDownDecrement = 1;
			this._pklstVanityTopsCounters.UpDownIncrement = 10;
			this._pklstVanityTopsCounters.UpDownLeft = 275;
			this._pklstVanityTopsCounters.UpDownMax = 100;
			this._pklstVanityTopsCounters.UpDownMaxLength = 3;
			this._pklstVanityTopsCounters.UpDownMin = 0;
			this._pklstVanityTopsCounters.UpDownSecondColumnLeft = 358;
			this._pklstVanityTopsCounters.UpDownSecondColumnWidth = 42;
			this._pklstVanityTopsCounters.UpDownUseCommas = false;
			this._pklstVanityTopsCounters.UpDownWidth = 42;
			this._pklstVanityTopsCounters.UseSecondColumnProperties = false;
			this._pklstVanityTopsCounters.UseSystemColors = true;
			this._pklstVanityTopsCounters.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstVanityTopsCounters_PicklistChanged);
			this._pklstVanityTopsCounters.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pklstCabinetFeatures
			// 
			this._pklstCabinetFeatures.AddRemoveButton = true;
			this._pklstCabinetFeatures.AddRemoveLeft = 349;
			this._pklstCabinetFeatures.AddRemoveSecondColumnLeft = 426;
			this._pklstCabinetFeatures.AllowPast100 = false;
			this._pklstCabinetFeatures.AllowUnder100 = false;
			this._pklstCabinetFeatures.AllowZero = true;
			this._pklstCabinetFeatures.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstCabinetFeatures.CheckBox = false;
			this._pklstCabinetFeatures.CheckBoxLeft = 10;
			this._pklstCabinetFeatures.CheckBoxSecondColumnWidth = 152;
			this._pklstCabinetFeatures.CheckBoxWidth = 152;
			this._pklstCabinetFeatures.ComboBox = true;
			this._pklstCabinetFeatures.ComboBoxLeft = 10;
			this._pklstCabinetFeatures.ComboBoxSecondColumnLeft = 172;
			this._pklstCabinetFeatures.ComboBoxSecondColumnWidth = 152;
			this._pklstCabinetFeatures.ComboBoxWidth = 200;
			this._pklstCabinetFeatures.DistributePercentsOverGroupsOnly = false;
			this._pklstCabinetFeatures.Location = new System.Drawing.Point(155, 96);
			this._pklstCabinetFeatures.Name = "_pklstCabinetFeatures";
			this._pklstCabinetFeatures.NumberOfPicklistItems = 0;
			this._pklstCabinetFeatures.OneColumn = true;
			this._pklstCabinetFeatures.Percent = false;
			this._pklstCabinetFeatures.PercentSignSecondColumnLeft = 400;
			this._pklstCabinetFeatures.PicklistItemHeight = 25;
			this._pklstCabinetFeatures.SecondColumnLeft = 300;
			this._pklstCabinetFeatures.ShowErrorIcons = false;
			this._pklstCabinetFeatures.Size = new System.Drawing.Size(411, 72);
			this._pklstCabinetFeatures.SquareFootageSecondColumnLeft = 400;
			this._pklstCabinetFeatures.SuspendColumnProperties = false;
			this._pklstCabinetFeatures.SuspendTotalLabelsVisibilites = false;
			this._pklstCabinetFeatures.TabIndex = 3;
			this._pklstCabinetFeatures.UpDown = true;
			this._pklstCabinetFeatures.UpDownDecrement = 1;
			this._pklstCabinetFeatures.UpDownIncrement = 10;
			this._pklstCabinetFeatures.UpDownLeft = 275;
			this._pklstCabinetFeatures.UpDownMax = 100;
			this._pklstCabinetFeatures.UpDownMaxLength = 3;
			this._pklstCabinetFeatures.UpDownMin = 0;
			this._pklstCabinetFeatures.UpDownSecondColumnLeft = 358;
			this._pklstCabinetFeatures.UpDownSecondColumnWidth = 42;
			this._pklstCabinetFeatures.UpDownUseCommas = false;
			this._pklstCabinetFeatures.UpDownWidth = 42;
			this._pklstCabinetFeatures.UseSecondColumnProperties = false;
			this._pklstCabinetFeatures.UseSystemColors = true;
			this._pklstCabinetFeatures.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstCabinetFeatures_PicklistChanged);
			this._pklstCabinetFeatures.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pklstAppliances
			// 
			this._pklstAppliances.AddRemoveButton = true;
			this._pklstAppliances.AddRemoveLeft = 349;
			this._pklstAppliances.AddRemoveSecondColumnLeft = 426;
			this._pklstAppliances.AllowPast100 = false;
			this._pklstAppliances.AllowUnder100 = false;
			this._pklstAppliances.AllowZero = true;
			this._pklstAppliances.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstAppliances.CheckBox = false;
			this._pklstAppliances.CheckBoxLeft = 10;
			this._pklstAppliances.CheckBoxSecondColumnWidth = 152;
			this._pklstAppliances.CheckBoxWidth = 152;
			this._pklstAppliances.ComboBox = true;
			this._pklstAppliances.ComboBoxLeft = 10;
			this._pklstAppliances.ComboBoxSecondColumnLeft = 172;
			this._pklstAppliances.ComboBoxSecondColumnWidth = 152;
			this._pklstAppliances.ComboBoxWidth = 200;
			this._pklstAppliances.DistributePercentsOverGroupsOnly = false;
			this._pklstAppliances.Location = new System.Drawing.Point(155, 0);
			this._pklstAppliances.Name = "_pklstAppliances";
			this._pklstAppliances.NumberOfPicklistItems = 0;
			this._pklstAppliances.OneColumn = true;
			this._pklstAppliances.Percent = false;
			this._pklstAppliances.PercentSignSecondColumnLeft = 400;
			this._pklstAppliances.PicklistItemHeight = 25;
			this._pklstAppliances.SecondColumnLeft = 300;
			this._pklstAppliances.ShowErrorIcons = false;
			this._pklstAppliances.Size = new System.Drawing.Size(411, 72);
			this._pklstAppliances.SquareFootageSecondColumnLeft = 400;
			this._pklstAppliances.SuspendColumnProperties = false;
			this._pklstAppliances.SuspendTotalLabelsVisibilites = false;
			this._pklstAppliances.TabIndex = 1;
			this._pklstAppliances.UpDown = true;
			this._pklstAppliances.UpDownDecrement = 1;
			this._pklstAppliances.UpDownIncrement = 10;
			this._pklstAppliances.UpDownLeft = 275;
			this._pklstAppliances.UpDownMax = 100;
			this._pklstAppliances.UpDownMaxLength = 3;
			this._pklstAppliances.UpDownMin = 0;
			this._pklstAppliances.UpDownSecondColumnLeft = 358;
			this._pklstAppliances.UpDownSecondColumnWidth = 42;
			this._pklstAppliances.UpDownUseCommas = false;
			this._pklstAppliances.UpDownWidth = 42;
			this._pklstAppliances.UseSecondColumnProperties = false;
			this._pklstAppliances.UseSystemColors = true;
			this._pklstAppliances.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstAppliances_PicklistChanged);
			this._pklstAppliances.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pklstRoomFeatures
			// 
			this._pklstRoomFeatures.AddRemoveButton = true;
			this._pklstRoomFeatures.AddRemoveLeft = 349;
			this._pklstRoomFeatures.AddRemoveSecondColumnLeft = 426;
			this._pklstRoomFeatures.AllowPast100 = false;
			this._pklstRoomFeatures.AllowUnder100 = false;
			this._pklstRoomFeatures.AllowZero = true;
			this._pklstRoomFeatures.AlternatingBackColor = System.Drawing.Color.Empty;
			this._pklstRoomFeatures.CheckBox = false;
			this._pklstRoomFeatures.CheckBoxLeft = 10;
			this._pklstRoomFeatures.CheckBoxSecondColumnWidth = 152;
			this._pklstRoomFeatures.CheckBoxWidth = 152;
			this._pklstRoomFeatures.ComboBox = true;
			this._pklstRoomFeatures.ComboBoxLeft = 10;
			this._pklstRoomFeatures.ComboBoxSecondColumnLeft = 172;
			this._pklstRoomFeatures.ComboBoxSecondColumnWidth = 152;
			this._pklstRoomFeatures.ComboBoxWidth = 200;
			this._pklstRoomFeatures.DistributePercentsOverGroupsOnly = false;
			this._pklstRoomFeatures.Location = new System.Drawing.Point(155, 528);
			this._pklstRoomFeatures.Name = "_pklstRoomFeatures";
			this._pklstRoomFeatures.NumberOfPicklistItems = 0;
			this._pklstRoomFeatures.OneColumn = true;
			this._pklstRoomFeatures.Percent = false;
			this._pklstRoomFeatures.PercentSignSecondColumnLeft = 400;
			this._pklstRoomFeatures.PicklistItemHeight = 25;
			this._pklstRoomFeatures.SecondColumnLeft = 300;
			this._pklstRoomFeatures.ShowErrorIcons = false;
			this._pklstRoomFeatures.Size = new System.Drawing.Size(411, 72);
			this._pklstRoomFeatures.SquareFootageSecondColumnLeft = 400;
			this._pklstRoomFeatures.SuspendColumnProperties = false;
			this._pklstRoomFeatures.SuspendTotalLabelsVisibilites = false;
			this._pklstRoomFeatures.TabIndex = 17;
			this._pklstRoomFeatures.UpDown = true;
			this._pklstRoomFeatures.UpDownDecrement = 1;
			this._pklstRoomFeatures.UpDownIncrement = 10;
			this._pklstRoomFeatures.UpDownLeft = 275;
			this._pklstRoomFeatures.UpDownMax = 100;
			this._pklstRoomFeatures.UpDownMaxLength = 3;
			this._pklstRoomFeatures.UpDownMin = 0;
			this._pklstRoomFeatures.UpDownSecondColumnLeft = 358;
			this._pklstRoomFeatures.UpDownSecondColumnWidth = 42;
			this._pklstRoomFeatures.UpDownUseCommas = false;
			this._pklstRoomFeatures.UpDownWidth = 42;
			this._pklstRoomFeatures.UseSecondColumnProperties = false;
			this._pklstRoomFeatures.UseSystemColors = true;
			this._pklstRoomFeatures.PicklistChanged += new Core.UI.PicklistChangedEventHandler(this._pklstRoomFeatures_PicklistChanged);
			this._pklstRoomFeatures.SizeChanged += new System.EventHandler(this._pklst_SizeChanged);
			// 
			// _pnlLiving
			// 
			this._pnlLiving.Controls.Add(this._cmbFoundationShape);
			this._pnlLiving.Controls.Add(this._pklstFoundationType);
			this._pnlLiving.Controls.Add(this._pklstRoofMaterial);
			this._pnlLiving.Controls.Add(this._pklstWallFinish);
			this._pnlLiving.Controls.Add(this._pklstFloorCovering);
			this._pnlLiving.Controls.Add(this._cmbStories);
			this._pnlLiving.Controls.Add(this._pklstExteriorWallMaterial);
			this._pnlLiving.Controls.Add(this._pklstFoundationMaterial);
			this._pnlLiving.Controls.Add(this._pklstRoomFeatures);
			this._pnlLiving.Controls.Add(this._lblWallFinish);
			this._pnlLiving.Controls.Add(this._lblFloorCovering);
			this._pnlLiving.Controls.Add(this._lblExteriorWallMaterial);
			this._pnlLiving.Controls.Add(this._lblRoomFeatures);
			this._pnlLiving.Controls.Add(this._lblStories);
			this._pnlLiving.Controls.Add(this._lblFoundationType);
			this._pnlLiving.Controls.Add(this._lblFoundationShape);
			this._pnlLiving.Controls.Add(this._lblFoundationMaterial);
			this._pnlLiving.Controls.Add(this._lblRoofMaterial);
			this._pnlLiving.Location = new System.Drawing.Point(0, 0);
			this._pnlLiving.Name = "_pnlLiving";
			this._pnlLiving.Size = new System.Drawing.Size(570, 616);
			this._pnlLiving.TabIndex = 0;
			// 
			// _pnlBathFull
			// 
			this._pnlBathFull.Controls.Add(this._pklstFixtures);
			this._pnlBathFull.Controls.Add(this._lblFixtures);
			this._pnlBathFull.Location = new System.Drawing.Point(0, 632);
			this._pnlBathFull.Name = "_pnlBathFull";
			this._pnlBathFull.Size = new System.Drawing.Size(570, 100);
			this._pnlBathFull.TabIndex = 1;
			// 
			// _pnlKitchen
			// 
			this._pnlKitchen.Controls.Add(this._pklstAppliances);
			this._pnlKitchen.Controls.Add(this._lblAppliances);
			this._pnlKitchen.Location = new System.Drawing.Point(0, 632);
			this._pnlKitchen.Name = "_pnlKitchen";
			this._pnlKitchen.Size = new System.Drawing.Size(570, 100);
			this._pnlKitchen.TabIndex = 2;
			// 
			// _pnlBathFullAndKitchen
			// 
			this._pnlBathFullAndKitchen.Controls.Add(this._pklstCabinetFeatures);
			this._pnlBathFullAndKitchen.Controls.Add(this._pklstVanityTopsCounters);
			this._pnlBathFullAndKitchen.Controls.Add(this._lblVanityTopsCounters);
			this._pnlBathFullAndKitchen.Controls.Add(this._lblCabinetFeatures);
			this._pnlBathFullAndKitchen.Location = new System.Drawing.Point(0, 744);
			this._pnlBathFullAndKitchen.Name = "_pnlBathFullAndKitchen";
			this._pnlBathFullAndKitchen.Size = new System.Drawing.Size(570, 184);
			this._pnlBathFullAndKitchen.TabIndex = 3;
			// 
			// _pnlButtons
			// 
			this._pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._pnlButtons.Controls.Add(this._btnCancel);
			this._pnlButtons.Controls.Add(this._btnOK);
			this._pnlButtons.Controls.Add(this._btnSubmit);
			this._pnlButtons.Location = new System.Drawing.Point(0, 944);
			this._pnlButtons.Name = "_pnlButtons";
			this._pnlButtons.Size = new System.Drawing.Size(604, 40);
			this._pnlButtons.TabIndex = 4;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(524, 8);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(524, 8);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			this._btnOK.Visible = false;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnSubmit
			// 
			this._btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnSubmit.Location = new System.Drawing.Point(444, 8);
			this._btnSubmit.Name = "_btnSubmit";
			this._btnSubmit.Size = new System.Drawing.Size(75, 23);
			this._btnSubmit.TabIndex = 0;
			this._btnSubmit.Text = "Submit";
			this._btnSubmit.Click += new System.EventHandler(this._btnSubmit_Click);
			// 
			// _pnlInner
			// 
			this._pnlInner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._pnlInner.AutoScroll = true;
			this._pnlInner.Controls.Add(this._pnlLiving);
			this._pnlInner.Controls.Add(this._pnlKitchen);
			this._pnlInner.Controls.Add(this._pnlBathFull);
			this._pnlInner.Controls.Add(this._pnlBathFullAndKitchen);
			this._pnlInner.Location = new System.Drawing.Point(0, 0);
			this._pnlInner.Name = "_pnlInner";
			this._pnlInner.Size = new System.Drawing.Size(604, 936);
			this._pnlInner.TabIndex = 5;
			// 
			// SiteBuiltAttachmentItemMoreDetail
			// 
			this.AcceptButton = this._btnSubmit;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(604, 998);
			this.Controls.Add(this._pnlInner);
			this.Controls.Add(this._pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(610, 280);
			this.Name = "SiteBuiltAttachmentItemMoreDetail";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SiteBuiltAttachmentItemMoreDetail_Closing);
			this._pnlLiving.ResumeLayout(false);
			this._pnlLiving.PerformLayout();
			this._pnlBathFull.ResumeLayout(false);
			this._pnlKitchen.ResumeLayout(false);
			this._pnlKitchen.PerformLayout();
			this._pnlBathFullAndKitchen.ResumeLayout(false);
			this._pnlBathFullAndKitchen.PerformLayout();
			this._pnlButtons.ResumeLayout(false);
			this._pnlInner.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Adjust heights for questions and answers
		/// </summary>
		private void AdjustHeights()
		{
			// Stacks the variable-height rows from top to bottom. Each label sits 1 pixel below
			// the bottom of the picklist above it, and each picklist starts 2 pixels above its own
			// label, so a picklist that grows pushes everything below it down. Foundation type is
			// the exception: its label is placed 11 pixels below the foundation shape label.
			if(!_initializing)
			{
				// Adjust positions
				_lblFoundationType.Top = _lblFoundationShape.Bottom + 11;
				_pklstFoundationType.Top = _lblFoundationType.Top - 2;
				// When foundation material is hidden, the roof row moves up directly under
				// foundation type, so the hidden picklist leaves no gap.
				if(_showFoundationMaterial)
				{
					_lblFoundationMaterial.Top = _pklstFoundationType.Bottom + 1;
					_pklstFoundationMaterial.Top = _lblFoundationMaterial.Top - 2;
					_lblRoofMaterial.Top = _pklstFoundationMaterial.Bottom + 1;
				}
				else
				{
					// Example: if the foundation type picklist has its Bottom at 130, the roof
					// label goes to 131 and the roof picklist to 129.
					_lblRoofMaterial.Top = _pklstFoundationType.Bottom + 1;
				}
				_pklstRoofMaterial.Top = _lblRoofMaterial.Top - 2;
				_lblExteriorWallMaterial.Top = _pklstRoofMaterial.Bottom + 1;
				_pklstExteriorWallMaterial.Top = _lblExteriorWallMaterial.Top - 2;
				_lblFloorCovering.Top = _pklstExteriorWallMaterial.Bottom + 1;
				_pklstFloorCovering.Top = _lblFloorCovering.Top - 2;
				_lblWallFinish.Top = _pklstFloorCovering.Bottom + 1;
				_pklstWallFinish.Top = _lblWallFinish.Top - 2;
				_lblRoomFeatures.Top = _pklstWallFinish.Bottom + 1;
				_pklstRoomFeatures.Top = _lblRoomFeatures.Top - 2;

				// Size panel
				_pnlLiving.Height = _pklstRoomFeatures.Bottom;

				//If plan line is selected
				if(_info != null)
				{
					// Adjust fixture panel sizes based on plan line selected for changes
					switch(_info.GroupingType)
					{
						// For a room with no kitchen or bath sections, the inner panel fits the
						// living panel. Example: a living panel whose bottom is 720 is capped at
						// 600 and scrolls, while one ending at 450 gives an inner height of 450.
						case GroupingType.All:
							// Set size of inner panel
							_pnlInner.Height = _pnlLiving.Bottom > MAX_HEIGHT ? MAX_HEIGHT : _pnlLiving.Bottom;
							break;
						// The kitchen panel overlaps the living panel by 1 pixel, and the combined
						// counters and cabinets panel goes under it. AdjustBathFullAndKitchen then
						// sets the final inner height.
						case GroupingType.Kitchen:
							_pnlKitchen.Top = _pnlLiving.Bottom - 1;
							_pnlKitchen.Height = _pklstAppliances.Bottom;
							_pnlBathFullAndKitchen.Top = _pnlKitchen.Bottom - 1;
							AdjustBathFullAndKitchen();
							break;
						// Same stacking as the kitchen case, but with the bath fixtures panel in
						// the middle.
						case GroupingType.BathFull:
							_pnlBathFull.Top = _pnlLiving.Bottom - 1;
							_pnlBathFull.Height = _pklstFixtures.Bottom;
							_pnlBathFullAndKitchen.Top = _pnlBathFull.Bottom - 1;
							AdjustBathFullAndKitchen();
							break;
						// Any other grouping type, or a null _info, leaves the inner panel at
						// whatever height it already had.
						default:
							break;
					}
				}

				// Set position of buttons
				_pnlButtons.Top = _pnlInner.Bottom;

				// Set height
				int height = _pnlButtons.Bottom + _pnlButtons.Height;
				// Example: with the inner panel at 600 and the 40-pixel button panel, the buttons
				// sit at 600 with bottom 640, and the form height becomes 640 + 40 = 680.
				this.Height = height;
			}
		}

		/// <summary>
		/// Resize the bath full and kitchen panel and set the inner panel height
		/// </summary>
		private void AdjustBathFullAndKitchen()
		{
			// Kitchen panel
			_lblCabinetFeatures.Top = _pklstVanityTopsCounters.Bottom + 5;
			// The cabinet label goes 5 pixels below the vanity or counters picklist, and the
			// cabinet picklist starts 6 pixels above that label.
			_pklstCabinetFeatures.Top = _lblCabinetFeatures.Top - 6;
			_pnlBathFullAndKitchen.Height = _pklstCabinetFeatures.Bottom;
			// Caps the inner panel at MAX_HEIGHT. Example: a combined panel whose bottom is 850
			// gives an inner height of 600 and a scroll bar.
			_pnlInner.Height = _pnlBathFullAndKitchen.Bottom > MAX_HEIGHT ? MAX_HEIGHT : _pnlBathFullAndKitchen.Bottom;
		}

		/// <summary>
		/// Gets the answer to the passed in questions
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="questions"></param>
		/// <param name="answers"></param>
		private void GetComboBoxAnswer(System.Windows.Forms.ComboBox comboBox, Ixrerio.Data.XV.QuestionSectionItemsInfo questions, ref Ixrerio.Data.XV.QuestionSectionItemsInfo answers)
		{
			// Clear answers
			answers.Clear();

			// Rebuilds a single-choice answer. The question whose Desc equals the combo's current
			// text becomes the only answer, with Percent 100 and the question's Tag. If no Desc
			// matches, for example when the question list is empty, the answer collection is left
			// empty.
			for(int i = 0, count = questions.Count; i < count; i++)
			{
				// Set current item
				QuestionSectionItemInfo questionInfo = questions[i];

				// Get description
				string desc = questionInfo.Desc;

				// If this item was selected
				if(comboBox.Text == desc)
				{
					// Create new itrem
					QuestionSectionItemInfo answerInfo = new QuestionSectionItemInfo();
					answerInfo.Desc = desc;
					answerInfo.Tag = questionInfo.Tag;
					// 100 is the marker that SetComboBox looks for when the dialog is opened
					// again, so saving and reloading round-trip the choice.
					answerInfo.Percent = 100;
					answers.Add(answerInfo);

					// Exit since only one item exists
					return;
				}
			}
		}

		/// <summary>
		/// Get the profile answers
		/// </summary>
		private void GetProfileAnswer()
		{
			// Each of these wrappers pairs one control with its question list and the answer field
			// to rewrite. The pairing must match the one used by the matching Set*Questions
			// method.
			GetComboBoxAnswer(_cmbStories, _profileQuestions, ref _profileAnswers);
		}

		/// <summary>
		/// Get the foundation shape answer
		/// </summary>
		private void GetFoundationShapeAnswer()
		{
			GetComboBoxAnswer(_cmbFoundationShape, _foundationShapeQuestions, ref _foundationShapeAnswers);
		}

		/// <summary>
		/// Get the property answers
		/// </summary>
		private void GetFoundationTypeAnswers()
		{
			GetPicklistAnswers(_pklstFoundationType, _foundationTypeQuestions, ref _foundationTypeAnswers);
		}

		/// <summary>
		/// Get the property answers
		/// </summary>
		private void GetFoundationMaterialAnswers()
		{
			GetPicklistAnswers(_pklstFoundationMaterial, _foundationMaterialQuestions, ref _foundationMaterialAnswers);
		}

		/// <summary>
		/// Get the property answers
		/// </summary>
		private void GetRoofCoveringAnswers()
		{
			GetPicklistAnswers(_pklstRoofMaterial, _roofCoveringQuestions, ref _roofCoveringAnswers);
		}

		/// <summary>
		/// Get the property answers
		/// </summary>
		private void GetExteriorWallFinishAnswers()
		{
			GetPicklistAnswers(_pklstExteriorWallMaterial, _exteriorWallFinishQuestions, ref _exteriorWallFinishAnswers);
		}

		/// <summary>
		/// Get the property answers
		/// </summary>
		private void GetFloorCoveringAnswers()
		{
			GetPicklistAnswers(_pklstFloorCovering, _floorCoveringQuestions, ref _floorCoveringAnswers);
		}

		/// <summary>
		/// Get the property answers
		/// </summary>
		private void GetWallFinishAnswers()
		{
			GetPicklistAnswers(_pklstWallFinish, _wallFinishQuestions, ref _wallFinishAnswers);
		}

		/// <summary>
		/// Gets the room features answers
		/// </summary>
		private void GetRoomFeaturesAnswers()
		{
			GetPicklistAnswers(_pklstRoomFeatures, _roomFeaturesQuestions, ref _roomFeaturesAnswers);
		}

		/// <summary>
		/// Get the countertop answers
		/// </summary>
		private void GetCountertopAnswers()
		{
			GetPicklistAnswers(_pklstVanityTopsCounters, _countertopQuestions, ref _countertopAnswers);
		}

		/// <summary>
		/// Gets the CabinetFeature answers
		/// </summary>
		private void GetCabinetFeaturesAnswers()
		{
			GetPicklistAnswers(_pklstCabinetFeatures, _cabinetFeaturesQuestions, ref _cabinetFeaturesAnswers);
		}

		/// <summary>
		/// Gets the bathroom fixture answers
		/// </summary>
		private void GetBathroomFixturesAnswers()
		{
			GetPicklistAnswers(_pklstFixtures, _bathroomFixtureQuestions, ref _bathroomFixtureAnswers);
		}

		/// <summary>
		/// Gets the kitchen appliances answers
		/// </summary>
		private void GetKitchenAppliancesAnswers()
		{
			GetPicklistAnswers(_pklstAppliances, _kitchenAppliancesQuestions, ref _kitchenAppliancesAnswers);
		}

		/// <summary>
		/// Get picklist answers
		/// </summary>
		/// <param name="picklist"></param>
		/// <param name="questions"></param>
		/// <param name="answers"></param>
		private void GetPicklistAnswers(Core.UI.Picklist picklist, Ixrerio.Data.XV.QuestionSectionItemsInfo questions, ref Ixrerio.Data.XV.QuestionSectionItemsInfo answers)
		{
			// Clear answers
			answers.Clear();

			// Set item info
			for(int i = 0, count = questions.Count; i < count; i++)
			{
				// Set current item
				QuestionSectionItemInfo questionInfo = questions[i];

				// Get Tag
				string tag = questionInfo.Tag;

				// Get value
				int value = picklist.GetValueByKey(tag);

				// If value is selected
				if(value > 0)
				{
					// Create new itrem
					QuestionSectionItemInfo answerInfo = new QuestionSectionItemInfo();
					// Only items with a value above 0 are kept, using the value as Percent.
					// Example: tags A, B and C with picklist values 60, 0 and 40 give two answers,
					// A at 60 and C at 40, in question order.
					answerInfo.Desc = questionInfo.Desc;
					answerInfo.Tag = tag;
					answerInfo.Percent = value;
					answers.Add(answerInfo);
				}
			}
		}

		/// <summary>
		/// Set questions
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="itemsInfo"></param>
		private void SetComboBoxQuestions(System.Windows.Forms.ComboBox comboBox, Ixrerio.Data.XV.QuestionSectionItemsInfo itemsInfo)
		{
			// Load items
			comboBox.Items.Clear();
			// Items are added in question order. GetComboBoxAnswer later matches the selection
			// back to a question by this exact Desc text.
			for(int i = 0, count = itemsInfo.Count; i < count; i++)
			{
				// Get current item
				Ixrerio.Data.XV.QuestionSectionItemInfo itemInfo = itemsInfo[i];

				// Add item to list
				string desc = itemInfo.Desc;
				comboBox.Items.Add(desc);
			}

			// If there are items in the combo box
			if(comboBox.Items.Count > 0)
			{
				// Select first item in the combo box
				comboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Set profile questions
		/// </summary>
		private void SetProfileQuestions()
		{
			SetComboBoxQuestions(_cmbStories, _profileQuestions);
		}

		/// <summary>
		/// Set answers for the foundation shape combobox
		/// </summary>
		private void SetFoundationShapeQuestions()
		{
			SetComboBoxQuestions(_cmbFoundationShape, _foundationShapeQuestions);
		}

		private void SetFoundationTypeQuestions()
		{
			// The last argument chooses the spin step. True gives steps of 5 for percentage lists;
			// false, as used for room features, cabinets, fixtures and appliances, gives steps of
			// 1.
			SetPicklistQuestions(_pklstFoundationType, _foundationTypeQuestions, _foundationTypeAnswers, true);
		}

		private void SetFoundationMaterialQuestions()
		{
			SetPicklistQuestions(_pklstFoundationMaterial, _foundationMaterialQuestions, _foundationMaterialAnswers, true);
		}

		private void SetRoofMaterialQuestions()
		{
			SetPicklistQuestions(_pklstRoofMaterial, _roofCoveringQuestions, _roofCoveringAnswers, true);
		}

		private void SetExteriorWallMaterialQuestions()
		{
			SetPicklistQuestions(_pklstExteriorWallMaterial, _exteriorWallFinishQuestions, _exteriorWallFinishAnswers, true);
		}

		private void SetFloorCoveringQuestions()
		{
			SetPicklistQuestions(_pklstFloorCovering, _floorCoveringQuestions, _floorCoveringAnswers, true);
		}

		private void SetWallFinishQuestions()
		{
			SetPicklistQuestions(_pklstWallFinish, _wallFinishQuestions, _wallFinishAnswers, true);
		}

		private void SetRoomFeaturesQuestions()
		{
			SetPicklistQuestions(_pklstRoomFeatures, _roomFeaturesQuestions, _roomFeaturesAnswers, false);
		}

		private void SetVanityTopsCountersQuestions()
		{
			SetPicklistQuestions(_pklstVanityTopsCounters, _countertopQuestions, _countertopAnswers, true);
		}

		private void SetCabinetFeaturesQuestions()
		{
			SetPicklistQuestions(_pklstCabinetFeatures, _cabinetFeaturesQuestions, _cabinetFeaturesAnswers, false);
		}

		private void SetBathroomFixturesQuestions()
		{
			SetPicklistQuestions(_pklstFixtures, _bathroomFixtureQuestions, _bathroomFixtureAnswers, false);
		}

		private void SetAppliancesQuestions()
		{
			SetPicklistQuestions(_pklstAppliances, _kitchenAppliancesQuestions, _kitchenAppliancesAnswers, false);
		}

		/// <summary>
		/// Set picklist questions
		/// </summary>
		/// <param name="picklist"></param>
		/// <param name="questions"></param>
		/// <param name="answers"></param>
		private void SetPicklistQuestions(Core.UI.Picklist picklist, Ixrerio.Data.XV.QuestionSectionItemsInfo questions, Ixrerio.Data.XV.QuestionSectionItemsInfo answers, bool isPercent)
		{
			// Set UpDown increment/decrement
			picklist.UpDownIncrement = 1;
			// This overrides the designer step of 10. The increment becomes 5 for percentage lists
			// and 1 otherwise, and the decrement is always 1.
			if(isPercent)
			{
					picklist.UpDownIncrement = 5;
			}
			picklist.UpDownDecrement = 1;

			// Load items
			for(int i = 0, count = questions.Count; i < count; i++)
			{
				// Set AddRemovablet/DontAddRemovablet
				bool addRemovable = true;

				// Get current item
				Ixrerio.Data.XV.QuestionSectionItemInfo itemInfo = questions[i];

				// Get Tag
				string tag = itemInfo.Tag;

				// Get value from answers
				double value = GetValueFromAnswers(tag, answers);

				// Add item to list
				string desc = itemInfo.Desc;
				// Doubling each ampersand is the WinForms escape for showing a literal & in
				// control text, so descriptions containing & display as written.
				desc = desc.Replace("&", "&&");
				string grouping = itemInfo.Group;
				// Each question is added with its Group, its Tag as the key and its previous
				// answer value (0 if none). Every item is added as removable.
				picklist.AddPicklistItem(grouping, desc, tag, value, addRemovable);
			}

			// Set Total
			picklist.SetTotalPercent();
		}

		/// <summary>
		/// Gets the percent value that matches the Tag
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="answers"></param>
		/// <returns></returns>
		private double GetValueFromAnswers(string tag, Ixrerio.Data.XV.QuestionSectionItemsInfo answers)
		{
			// Default value
			double value = 0;

			// Find item in answers and get its percentage
			for(int i = 0, count = answers.Count; i < count; i++)
			{
				// Get current item
				Ixrerio.Data.XV.QuestionSectionItemInfo itemInfo = answers[i];
				// Tags are compared with ordinal string equality. The first matching answer wins,
				// and a tag with no answer gives 0.
				string answerTag = itemInfo.Tag;

				// If tags match
				if(answerTag == tag)
				{
					// Get value
					value = itemInfo.Percent;
					break;
				}
			}

			return value;
		}

		/// <summary>
		/// Sets all the questions
		/// </summary>
		private void SetQuestions()
		{
			// The living-area sets are always loaded. The kitchen and bath sets below are loaded
			// only for those grouping types.
			SetProfileQuestions();
			SetFoundationShapeQuestions();
			SetFoundationTypeQuestions();
			SetFoundationMaterialQuestions();
			SetRoofMaterialQuestions();
			SetExteriorWallMaterialQuestions();
			SetFloorCoveringQuestions();
			SetWallFinishQuestions();
			SetRoomFeaturesQuestions();

			// With a null _info, the extra panels keep their designer visibility and get no
			// questions. AdjustHeights also leaves them where they are in that case.
			if(_info != null)
			{
				// Set panel visibility
				_pnlBathFullAndKitchen.Visible = _info.GroupingType == GroupingType.BathFull || _info.GroupingType == GroupingType.Kitchen;
				_pnlBathFull.Visible = _info.GroupingType == GroupingType.BathFull;
				_pnlKitchen.Visible = _info.GroupingType == GroupingType.Kitchen;

				// Set questions for fixtures panel
				switch(_info.GroupingType)
				{
					// Full bath and kitchen share the counters and cabinets picklists and their
					// question fields. Only the label text and the third picklist differ: fixtures
					// here, appliances for kitchen.
					case GroupingType.BathFull:
						SetVanityTopsCountersQuestions();
						SetCabinetFeaturesQuestions();
						_lblVanityTopsCounters.Text = "Vanity Tops:";
						SetBathroomFixturesQuestions();
						break;
					case GroupingType.Kitchen:
						SetVanityTopsCountersQuestions();
						SetCabinetFeaturesQuestions();
						_lblVanityTopsCounters.Text = "Counters:";
						SetAppliancesQuestions();
						break;
				}
			}
		}

		/// <summary>
		/// Sets controls to read only
		/// </summary>
		/// <param name="readOnly"></param>
		private void SetReadOnly(bool readOnly)
		{
			// Read-only mode disables every input and leaves a single OK button as the way out. In
			// that mode ShowDialog returns Cancel and hands back no flags.
			_cmbStories.Enabled = !readOnly;
			_cmbFoundationShape.Enabled = !readOnly;
			_pklstFoundationType.Enabled = !readOnly;
			_pklstFoundationMaterial.Enabled = !readOnly;
			_pklstRoofMaterial.Enabled = !readOnly;
			_pklstExteriorWallMaterial.Enabled = !readOnly;
			_pklstFloorCovering.Enabled = !readOnly;
			_pklstWallFinish.Enabled = !readOnly;
			_pklstRoomFeatures.Enabled = !readOnly;
			_pklstFixtures.Enabled = !readOnly;
			_pklstAppliances.Enabled = !readOnly;
			_pklstVanityTopsCounters.Enabled = !readOnly;
			_pklstCabinetFeatures.Enabled = !readOnly;
			_btnSubmit.Visible = !readOnly;
			_btnCancel.Visible = !readOnly;
			_btnOK.Visible = readOnly;

			// Set buttons
			if(readOnly)
			{
					// Only the accept button changes here. The cancel button keeps its designer
					// value.
					this.AcceptButton = _btnOK;
			}
			else
			{
				this.AcceptButton = _btnSubmit;
				this.CancelButton = _btnCancel;
			}
		}

		/// <summary>
		/// Sets the text on this form
		/// </summary>
		private void SetText()
		{
			// Set _info
			if(_info != null)
			{
				// Set text
				this.Text = _info.RoomDesc;
			}
		}
		#region Events

		/// <summary>
		/// Every picklist's SizeChanged event is wired here, so adding items or showing and hiding
		/// one re-runs the whole stacking layout.
		/// </summary>
		private void _pklst_SizeChanged(object sender, System.EventArgs e)
		{
			AdjustHeights();
		}

		/// <summary>
		/// Clearing _redXClicked first makes the Closing handler skip its own prompt when Close
		/// runs below, so the user is asked only once.
		/// </summary>
		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			// User physically hit cancel
			_redXClicked = false;

			// Handle Closing
			HandleCancelClose();
		}

		/// <summary>
		/// Handle closing
		/// </summary>
		private void HandleCancelClose()
		{
			// Verify
			bool verified = true;
			// The user is asked to confirm only when something was edited after initialization;
			// with no edits, cancelling closes straight away. The default button is No.
			if(_changed)
			{
				// Prompt user
				DialogResult result = MessageBoxOld.YesNoQuestion(this, "If you cancel, all changes will be lost.  Do you want to Cancel?", MessageBoxDefaultButton.Button2);
				// Answering No keeps the dialog open on the Cancel-button path. It clears the
				// form's DialogResult, which the Cancel button had set because it has
				// DialogResult.Cancel.
				if(result == DialogResult.No)
				{
					verified = false;
				}
			}

			// Close
			if(verified)
			{
				// User verified
				_result = DialogResult.Cancel;

				// Close out if red x was not hit
				if(!_closing)
				{
					// Skipped when called from the Closing handler, because a close is already in
					// progress there.
					this.Close();
				}
			}
			else
			{
				// Don't allow close
				this.DialogResult = DialogResult.None;

				// Don't verify user spec if the user verifies again
				_redXClicked = true;
			}
		}

		/// <summary>
		/// Close the dialog when the user clicks ok
		/// </summary>
		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// User physically hit OK
			_redXClicked = false;

			// Set DialogResult
			_result = DialogResult.Cancel;

			// Close()
			this.Close();
		}

		/// <summary>
		/// Handle reading info and exiting when the user clicks submit
		/// </summary>
		private void _btnSubmit_Click(object sender, System.EventArgs e)
		{
			// User physically hit Submit
			_redXClicked = false;

			//Set DialogResult
			_result = DialogResult.OK;

			// Save
			SaveAndClose();
		}

		/// <summary>
		/// Save User input and close the dialog
		/// </summary>
		private void SaveAndClose()
		{
			// Get profile answer
			GetProfileAnswer();

			// Get foundation shape answer
			GetFoundationShapeAnswer();

			// Get foundation type answers
			GetFoundationTypeAnswers();

			// Get foundation answers
			GetFoundationMaterialAnswers();

			// Get property answers
			GetRoofCoveringAnswers();

			// Get property answers
			GetExteriorWallFinishAnswers();

			// Get property answers
			GetFloorCoveringAnswers();

			// Get property answers
			GetWallFinishAnswers();

			// Get room features answers
			GetRoomFeaturesAnswers();

			// If info is not null
			if(_info != null)
			{
				// Get countertop answers
				switch(_info.GroupingType)
				{
					// Counters and cabinet features are saved for both kitchen and full bath. For
					// any other grouping type, those answer collections are left exactly as they
					// were passed in.
					case GroupingType.Kitchen:
					case GroupingType.BathFull:
						GetCountertopAnswers();
						break;
				}

				// Get cabinet features answers
				switch(_info.GroupingType)
				{
					case GroupingType.Kitchen:
					case GroupingType.BathFull:
						GetCabinetFeaturesAnswers();
						break;
				}

				// Get answers for fixture panel
				switch(_info.GroupingType)
				{
					// Fixtures are saved only for a full bath and appliances only for a kitchen,
					// so the other of the two collections stays unchanged.
					case GroupingType.BathFull:
						GetBathroomFixturesAnswers();
						break;
					case GroupingType.Kitchen:
						GetKitchenAppliancesAnswers();
						break;
				}
			}

			// Close
			this.Close();
		}

		/// <summary>
		/// Show or hide foundation material based on foundation type.
		/// </summary>
		private void ShowHideFoundationMaterial()
		{
			// Loop questions
			for(int i = 0, count = _foundationTypeQuestions.Count; i < count; i++)
			{
				// Get item
				Ixrerio.Data.XV.QuestionSectionItemInfo itemInfo = _foundationTypeQuestions[i];
				// Decides whether foundation material is shown. It is shown only if some
				// foundation type other than the "CS" tag has a value above 0. Example: CS at 100
				// hides it, while CS at 50 plus another type at 50 shows it. Null question entries
				// are skipped.
				if(itemInfo != null)
				{
					// Get tag
					string tag = itemInfo.Tag;

					// If this is not a Crawl Space
					if(tag != "CS")
					{
						// Get value
						int value = _pklstFoundationType.GetValueByKey(tag);

						// If a value is set
						if(value > 0)
						{
							// Show Foundation Material question/answer
							ShowHideFoundationMaterial(true);
							// One qualifying type is enough, so the scan stops at the first one.
							return;
						}
					}
				}
			}
			
			// Hide Foundation Material question/answer
			ShowHideFoundationMaterial(false);
		}

		#region Picklist Changed

		/// <summary>
		/// Each of these handlers does nothing except mark the dialog as changed. Because of the
		/// check in SetChanged, the fills done by Initialize are not counted.
		/// </summary>
		private void _pklstExteriorWallMaterial_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstFloorCovering_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstWallFinish_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstRoomFeatures_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstAppliances_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstVanityTopsCounters_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstCabinetFeatures_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstFixtures_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstRoofMaterial_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _pklstFoundationMaterial_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		/// <summary>
		/// Combo selection changes count as edits too, including the selection of the first item
		/// when questions load, but only after initialization.
		/// </summary>
		private void _cmbStories_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		private void _cmbFoundationShape_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Set Changed
			SetChanged();
		}

		/// <summary>
		/// Unlike the flag below, the show or hide step also runs during initialization. That way
		/// the saved foundation types decide the initial visibility of foundation material.
		/// </summary>
		private void _pklstFoundationType_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			// Foundation edited
			if(!_initializing)
			{
				_foundationTypeEdited = true;
			}

			// Show or hide foundation material based on foundation type.
			ShowHideFoundationMaterial();

			// Set Changed
			SetChanged();
		}

		#endregion
		/// <summary>
		/// Show or hide foundation material
		/// </summary>
		/// <param name="showFoundationMaterial"></param>
		private void ShowHideFoundationMaterial(bool showFoundationMaterial)
		{
			// Set visibility
			_lblFoundationMaterial.Visible = showFoundationMaterial;
			// The flag has to be set before AdjustHeights runs, because that method reads it to
			// decide where the roof row goes.
			_pklstFoundationMaterial.Visible = showFoundationMaterial;
			_showFoundationMaterial = showFoundationMaterial;
			AdjustHeights();
		}

		/// <summary>
		/// Sets the changed flag
		/// </summary>
		private void SetChanged()
		{
			// Set Changed if not initializing
			if(!_initializing)
			{
				// Once set, this stays true for the life of the dialog, even if the user puts
				// every value back.
				_changed = true;
			}
		}

		#endregion

		/// <summary>
		/// Runs on every close. It prompts only when no button handler cleared _redXClicked, which
		/// in practice means the window's close box. _closing is held true around the prompt so
		/// that HandleCancelClose does not call Close again.
		/// </summary>
		private void SiteBuiltAttachmentItemMoreDetail_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// If the red x was clicked
			if(_redXClicked)
			{
				// Set closing
				_closing = true;

				// Handle closing
				HandleCancelClose();

				// Finished closing
				_closing = false;
			}
		}

	}
}
