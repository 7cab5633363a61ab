/*
 * Asks a set of questions about a home (year built, living area, exterior and interior finishes,
 * ceiling height and counts of features), scores each answer in quality points and shows a
 * suggested overall quality grade. Initialize must run first to supply the data and writer objects
 * and the home style. LoadData then fills the controls from the estimate's profile answers and
 * room list, computes every score and lays out the panels. Only after that does it attach the
 * change handlers, with _onLoad suppressing recalculation during loading. Every scoring method
 * ends by re-summing all score fields into a total capped at 60 and refreshing the grade label.
 * SaveData writes the control values back as profile answers, room edits, fireplace entries and
 * the chosen structure quality tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Busi.XactNet;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Busi.EstimateData;

namespace XV.UI.Residential {
	public class QualityWizardSection : UserControl {
		/// <summary>
		/// Pixels added to a measured item width in AdjustDropdownWidth when the list holds more
		/// items than MaxDropDownItems, so the widest item still fits next to the drop-down's
		/// vertical scrollbar.
		/// </summary>
		private const int SCROLL_BAR_ADJUST = 20;
		/// <summary>
		/// The carpet floor covering tag. On load, IsStandardTag lets it win only when its answer
		/// is exactly 100. On save it is written as 100 when chosen, or as 70 beside another
		/// covering written at 30.
		/// </summary>
		private const string TAG_CARPET_FLOOR_COVERING = "CPT";
		/// <summary>
		/// Set by Initialize or SetHomeStyle. LayoutControls reads it to choose the visible panels,
		/// and CalculateSquareFootagePoints reads it to pick the condo scoring.
		/// </summary>
		private HomeStyle _homeStyle;
		/// <summary>
		/// True while LoadData runs. Change handlers skip their recalculation while it is set, but
		/// the edited flags that several handlers set sit outside that check.
		/// </summary>
		private bool _onLoad;
		/// <summary>
		/// Derived only in Initialize, so SetHomeStyle leaves it as it was. The per-item rates and
		/// the moldings score in CalculateOverallQuality follow this value rather than _homeStyle.
		/// </summary>
		private bool _isCondo;
		/// <summary>
		/// Data and writer objects given to Initialize. Every load, score and save method
		/// dereferences them, so Initialize has to come before LoadData or SaveData.
		/// </summary>
		private XVDataRes _pXVData;
		private XVWriterRes _pXVWrit;
		/// <summary>
		/// Sum of all per-item score fields, capped at 60. It selects the grade label and
		/// SaveQualityPoints stores it.
		/// </summary>
		private float _totalQualityPoints;
		/// <summary>
		/// Per-item scores. Each is overwritten only by its own Calculate method and read only by
		/// CalculateTotalQualityPoints, so a field that was not recalculated keeps its previous
		/// value in the total.
		/// </summary>
		private int _sfQualityPoints;
		private int _foundationShapeQualityPoints;
		private int _roofingQualityPoints;
		private int _exteriorWallFinishQualityPoints;
		private int _additionalMoldingsQualityPoints;
		private int _floorCoveringQualityPoints;
		private int _countertopQualityPoints;
		private int _averageCeilingHeightQualityPoints;
		private int _cofferedCeilingQualityPoints;
		private int _vaultedCeilingQualityPoints;
		private int _twoStoryCeilingQualityPoints;
		private int _jettedTubQualityPoints;
		private int _masonryFireplaceQualityPoints;
		private int _customMasonryFireplaceQualityPoints;
		private int _zeroClearanceFireplaceQualityPoints;
		private int _builtInBookcaseQualityPoints;
		private int _walkInClosetQualityPoints;
		private int _ornateStaircaseQualityPoints;
		/// <summary>
		/// These scores use fractional per-item rates such as 0.25 or 0.1, which is why they and
		/// the total are floats.
		/// </summary>
		private float _crownMoldingQualityPoints;
		private float _exposedBeamQualityPoints;
		private float _eightFootDoorQualityPoints;
		private float _archTopDoorQualityPoints;
		private float _transomWindowQualityPoints;
		private float _resJettedTubQualityPoints;
		private int _centralVacuumSystemQualityPoints;
		/// <summary>
		/// Number of WalkInCloset rooms, counted by AssignValuationWalkInClosetCount. It is counted
		/// again at save time to size the additions or deletions and the delete-order array.
		/// </summary>
		private int _valuationWalkInClosetCount;
		/// <summary>
		/// Countertop tag selected at load. SaveCountertops compares the current selection against
		/// it and leaves the kitchen answers untouched when they match.
		/// </summary>
		private string _initialCountertop;
		/// <summary>
		/// Fireplace counts read at load. SaveFireplaces adds or removes entries by the difference
		/// between each spinner and its loaded count.
		/// </summary>
		private int _loadedMasonryFireplaceCount;
		private int _loadedZeroClearanceFireplaceCount;
		private int _loadedCustomMasonryFirplaceCount;
		/// <summary>
		/// Score tables indexed by the selected index of the moldings combo and the ceiling height
		/// combo. They are static, so all instances share them, and Initialize replaces them from
		/// QualityWizardPointSystem.
		/// </summary>
		private static int[] _additionalMoldingsPoints = new int[4];
		private static int[] _averageWallHeightPoints = new int[3];

		protected Card _crdQualityWizard;
		protected Label _lblQuality;
		protected ComboBox _cmbRoofCovering;
		protected ComboBox _cmbExteriorWallFinish;
		protected ComboBox _cmbFloorCovering;
		protected ComboBox _cmbCountertopMaterial;
		protected ComboBox _cmbAverageWallHeight;
		private EmphasisLabel _lblYear;
		private EmphasisLabel _lblSquareFootage;
		private EmphasisLabel _lblRoofCovering;
		private EmphasisLabel _lblExteriorWallFinish;
		private EmphasisLabel _lblFloorCovering;
		private EmphasisLabel _lblCountertopMaterial;
		private EmphasisLabel _lblAverageWallHeight;
		private EmphasisLabel _lblInteriorFeatures;
		protected AsymSpinner2 _upDownYearBuilt;
		protected AsymSpinner2 _upDownSquareFootage;
		protected AsymSpinner2 _upDownMasonryFireplaces;
		protected AsymSpinner2 _upDownZeroClearanceFireplaces;
		protected AsymSpinner2 _upDownBuiltInBookcases;
		protected AsymSpinner2 _upDownWalkInClosets;
		protected AsymSpinner2 _upDownOrnateStaircases;
		protected AsymSpinner2 _upDownCentralVacuumSystems;
		private Panel _pnlExteriorQuestions;
		private Panel _pnlMoldingQuestion;
		private Panel _pnlInteriorQuestions;
		private Panel _pnlAdditionalFeatures;
		private EmphasisLabel _lblAdditionalMoldings;
		private Panel _pnlCondoFeatures1;
		private Panel _pnlGeneralQuestions;
		private Panel _pnlCentralVac;
		private Panel _pnlCondoFeatures2;
		protected AsymSpinner2 _upDownCondoJettedTubs;
		protected Label _lblJettedTub;
		private Panel _pnlSuggestedQuality;
		protected Label _lblCofferedCeilings;
		protected Label _lbl2StoryCeilings;
		protected AsymSpinner2 _upDownCofferedCeilings;
		protected AsymSpinner2 _upDownVaultedCeilings;
		protected AsymSpinner2 _upDown2StoryCeilings;
		protected Label _lblVaultedCeilings;
		protected Label _lblCentralVac;
		protected Label _lblSumLine;
		protected Label _lblSuggestedQuality;
		protected Label _lblOrnateStaircases;
		protected Label _lblWalkInClosets;
		protected Label _lblBuiltInBookcases;
		protected Label _lblZeroClearanceFireplaces;
		protected Label _lblMasonryFireplaces;
		protected ComboBox _cmbAdditionalMoldings;
		private Panel _pnlAdditionalResidential;
		protected AsymSpinner2 _upDownArchTopDoors;
		protected Label _lblCrownMolding;
		protected AsymSpinner2 _upDownTransomWindows;
		protected Label _lblEightFootDoors;
		protected Label _lblArchTopDoors;
		protected AsymSpinner2 _upDownExposedBeams;
		protected Label _lblTransomWindows;
		protected AsymSpinner2 _upDownEightFootDoors;
		protected Label _lblExposedBeams;
		protected AsymSpinner2 _upDownResJettedTubs;
		protected Label _lblResJettedTubs;
		protected AsymSpinner2 _upDownCrownMoldings;
		private EmphasisLabel _lblFoundation;
		protected ComboBox _cmbFoundationShape;
		protected AsymSpinner2 _upDownCustomMasonryFireplaces;
		protected Label _lblCustomMasonryFireplaces;
		public ToolTip toolTip1;
		private IContainer components;

		/// <summary>
		/// Each list pairs a question's index within its section with the question's tag.
		/// GetSelectedTag matches a combo's SelectedIndex against the Key, so the item positions
		/// and question indexes are expected to line up one to one.
		/// </summary>
		[NotNull]
		private readonly List<KeyValuePair<int, string>> _foundationTags = new List<KeyValuePair<int, string>>();
		[NotNull]
		private readonly List<KeyValuePair<int, string>> _roofTags = new List<KeyValuePair<int, string>>();
		[NotNull]
		private readonly List<KeyValuePair<int, string>> _exteriorWallFinishTags = new List<KeyValuePair<int, string>>();
		[NotNull]
		private readonly List<KeyValuePair<int, string>> _floorCoveringTags = new List<KeyValuePair<int, string>>();
		[NotNull]
		private readonly List<KeyValuePair<int, string>> _countertopMaterialTags = new List<KeyValuePair<int, string>>();

		/// <summary>
		/// Double buffering and user painting are set before the controls are built.
		/// LanguageReplacer then runs over the finished control tree, and the emphasis labels are
		/// prepared last because InitializeComponent creates them.
		/// </summary>
		public QualityWizardSection() {
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();
			LanguageReplacer.Replace(this);
			InitializeEmphasisLabels();
		}

		/// <summary>
		/// Stores the data sources and style, derives _isCondo once, and reloads the static point
		/// tables from QualityWizardPointSystem. It must run before LoadData.
		/// </summary>
		public void Initialize([NotNull] XVDataRes xvData, [NotNull] XVWriterRes xvWrit, HomeStyle homeStyle) {
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_homeStyle = homeStyle;

			_isCondo = _homeStyle == HomeStyle.Condo;
			FillAdditionalMoldingsPointsArray();
			FillAverageWallHeightPointsArray();
		}

		/// <summary>
		/// The EmphasisLabel LabelText values carry &lt;b&gt; markup. Each label's rich text box is
		/// prepared here, after InitializeComponent has created the labels.
		/// </summary>
		private void InitializeEmphasisLabels() {
			_lblAdditionalMoldings.InitializeRichTextBox();
			_lblAverageWallHeight.InitializeRichTextBox();
			_lblCountertopMaterial.InitializeRichTextBox();
			_lblExteriorWallFinish.InitializeRichTextBox();
			_lblFloorCovering.InitializeRichTextBox();
			_lblFoundation.InitializeRichTextBox();
			_lblInteriorFeatures.InitializeRichTextBox();
			_lblRoofCovering.InitializeRichTextBox();
			_lblSquareFootage.InitializeRichTextBox();
			_lblYear.InitializeRichTextBox();
		}

		/// <summary>
		/// Disposes the component container that owns toolTip1 before the base control releases its
		/// children.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the card, panels, combos and spinners at fixed positions. Most count spinners
		/// allow 0 to 999, the year spinner 1600 to a designer maximum that SetMaxYear raises, and
		/// the area spinner up to 99999 with commas. Several panels start hidden, and
		/// LayoutControls later decides their visibility and vertical positions. The custom masonry
		/// fireplace handler is attached here rather than in WireUpEvents, so it is already live
		/// while LoadData fills that spinner.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
			_crdQualityWizard = new Card();
			_pnlMoldingQuestion = new Panel();
			_cmbAdditionalMoldings = new ComboBox();
			_lblAdditionalMoldings = new EmphasisLabel();
			_pnlAdditionalFeatures = new Panel();
			_pnlSuggestedQuality = new Panel();
			_lblQuality = new Label();
			_lblSumLine = new Label();
			_lblSuggestedQuality = new Label();
			_pnlCondoFeatures2 = new Panel();
			_upDownCondoJettedTubs = new AsymSpinner2();
			_lblJettedTub = new Label();
			_pnlCentralVac = new Panel();
			_upDownCentralVacuumSystems = new AsymSpinner2();
			_lblCentralVac = new Label();
			_pnlGeneralQuestions = new Panel();
			_upDownCustomMasonryFireplaces = new AsymSpinner2();
			_lblCustomMasonryFireplaces = new Label();
			_upDownWalkInClosets = new AsymSpinner2();
			_lblMasonryFireplaces = new Label();
			_upDownOrnateStaircases = new AsymSpinner2();
			_lblBuiltInBookcases = new Label();
			_lblWalkInClosets = new Label();
			_upDownMasonryFireplaces = new AsymSpinner2();
			_upDownZeroClearanceFireplaces = new AsymSpinner2();
			_lblOrnateStaircases = new Label();
			_upDownBuiltInBookcases = new AsymSpinner2();
			_lblZeroClearanceFireplaces = new Label();
			_pnlCondoFeatures1 = new Panel();
			_lblCofferedCeilings = new Label();
			_lbl2StoryCeilings = new Label();
			_upDownCofferedCeilings = new AsymSpinner2();
			_upDownVaultedCeilings = new AsymSpinner2();
			_upDown2StoryCeilings = new AsymSpinner2();
			_lblVaultedCeilings = new Label();
			_lblInteriorFeatures = new EmphasisLabel();
			_pnlAdditionalResidential = new Panel();
			_upDownResJettedTubs = new AsymSpinner2();
			_lblResJettedTubs = new Label();
			_upDownArchTopDoors = new AsymSpinner2();
			_lblCrownMolding = new Label();
			_upDownTransomWindows = new AsymSpinner2();
			_lblEightFootDoors = new Label();
			_lblArchTopDoors = new Label();
			_upDownCrownMoldings = new AsymSpinner2();
			_upDownExposedBeams = new AsymSpinner2();
			_lblTransomWindows = new Label();
			_upDownEightFootDoors = new AsymSpinner2();
			_lblExposedBeams = new Label();
			_pnlExteriorQuestions = new Panel();
			_cmbExteriorWallFinish = new ComboBox();
			_cmbRoofCovering = new ComboBox();
			_cmbFoundationShape = new ComboBox();
			_lblRoofCovering = new EmphasisLabel();
			_lblExteriorWallFinish = new EmphasisLabel();
			_lblFoundation = new EmphasisLabel();
			_upDownSquareFootage = new AsymSpinner2();
			_upDownYearBuilt = new AsymSpinner2();
			_lblSquareFootage = new EmphasisLabel();
			_lblYear = new EmphasisLabel();
			_pnlInteriorQuestions = new Panel();
			_cmbCountertopMaterial = new ComboBox();
			_cmbFloorCovering = new ComboBox();
			_cmbAverageWallHeight = new ComboBox();
			_lblAverageWallHeight = new EmphasisLabel();
			_lblFloorCovering = new EmphasisLabel();
			_lblCountertopMaterial = new EmphasisLabel();
			toolTip1 = new ToolTip(components);
			_crdQualityWizard.SuspendLayout();
			_pnlMoldingQuestion.SuspendLayout();
			_pnlAdditionalFeatures.SuspendLayout();
			_pnlSuggestedQuality.SuspendLayout();
			_pnlCondoFeatures2.SuspendLayout();
			_pnlCentralVac.SuspendLayout();
			_pnlGeneralQuestions.SuspendLayout();
			_pnlCondoFeatures1.SuspendLayout();
			_pnlAdditionalResidential.SuspendLayout();
			_pnlExteriorQuestions.SuspendLayout();
			_pnlInteriorQuestions.SuspendLayout();
			SuspendLayout();
			// 
			// _crdQualityWizard
			// 
			_crdQualityWizard.CardBackColor = Color.White;
			_crdQualityWizard.CardForeColor = Color.Empty;
			_crdQualityWizard.Collapsible = false;
			_crdQualityWizard.Controls.Add(_pnlMoldingQuestion);
			_crdQualityWizard.Controls.Add(_pnlAdditionalFeatures);
			_crdQualityWizard.Controls.Add(_pnlExteriorQuestions);
			_crdQualityWizard.Controls.Add(_upDownSquareFootage);
			_crdQualityWizard.Controls.Add(_upDownYearBuilt);
			_crdQualityWizard.Controls.Add(_lblSquareFootage);
			_crdQualityWizard.Controls.Add(_lblYear);
			_crdQualityWizard.Controls.Add(_pnlInteriorQuestions);
			_crdQualityWizard.Location = new Point(0, 0);
			_crdQualityWizard.Name = "_crdQualityWizard";
			_crdQualityWizard.Size = new Size(616, 760);
			_crdQualityWizard.TabIndex = 0;
			_crdQualityWizard.TabStop = false;
			_crdQualityWizard.Text = "Quality Wizard";
			// 
			// _pnlMoldingQuestion
			// 
			_pnlMoldingQuestion.Controls.Add(_cmbAdditionalMoldings);
			_pnlMoldingQuestion.Controls.Add(_lblAdditionalMoldings);
			_pnlMoldingQuestion.Location = new Point(4, 72);
			_pnlMoldingQuestion.Name = "_pnlMoldingQuestion";
			_pnlMoldingQuestion.Size = new Size(608, 24);
			_pnlMoldingQuestion.TabIndex = 5;
			_pnlMoldingQuestion.Visible = false;
			// 
			// _cmbAdditionalMoldings
			// 
			_cmbAdditionalMoldings.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbAdditionalMoldings.Location = new Point(403, 2);
			_cmbAdditionalMoldings.MaxDropDownItems = 14;
			_cmbAdditionalMoldings.Name = "_cmbAdditionalMoldings";
			_cmbAdditionalMoldings.Size = new Size(203, 21);
			_cmbAdditionalMoldings.TabIndex = 1;
			toolTip1.SetToolTip(_cmbAdditionalMoldings, "bla bla 1");
			// 
			// _lblAdditionalMoldings
			// 
			_lblAdditionalMoldings.BackColor = Color.FromArgb(250, 250, 250);
			_lblAdditionalMoldings.BorderStyle = BorderStyle.None;
			_lblAdditionalMoldings.Cursor = Cursors.Arrow;
			_lblAdditionalMoldings.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblAdditionalMoldings.LabelText = "How many rooms have <b>Additional Moldings</b> (Crown, Chair, etc.)?";
			_lblAdditionalMoldings.Location = new Point(3, 6);
			_lblAdditionalMoldings.Name = "_lblAdditionalMoldings";
			_lblAdditionalMoldings.ReadOnly = true;
			_lblAdditionalMoldings.ScrollBars = RichTextBoxScrollBars.None;
			_lblAdditionalMoldings.Size = new Size(430, 16);
			_lblAdditionalMoldings.TabIndex = 0;
			_lblAdditionalMoldings.TabStop = false;
			_lblAdditionalMoldings.Text = "How many rooms have Additional Moldings (Crown, Chair, etc.)?";
			// 
			// _pnlAdditionalFeatures
			// 
			_pnlAdditionalFeatures.Controls.Add(_pnlSuggestedQuality);
			_pnlAdditionalFeatures.Controls.Add(_pnlCondoFeatures2);
			_pnlAdditionalFeatures.Controls.Add(_pnlCentralVac);
			_pnlAdditionalFeatures.Controls.Add(_pnlGeneralQuestions);
			_pnlAdditionalFeatures.Controls.Add(_pnlCondoFeatures1);
			_pnlAdditionalFeatures.Controls.Add(_lblInteriorFeatures);
			_pnlAdditionalFeatures.Controls.Add(_pnlAdditionalResidential);
			_pnlAdditionalFeatures.Location = new Point(4, 220);
			_pnlAdditionalFeatures.Name = "_pnlAdditionalFeatures";
			_pnlAdditionalFeatures.Size = new Size(608, 516);
			_pnlAdditionalFeatures.TabIndex = 7;
			// 
			// _pnlSuggestedQuality
			// 
			_pnlSuggestedQuality.Controls.Add(_lblQuality);
			_pnlSuggestedQuality.Controls.Add(_lblSumLine);
			_pnlSuggestedQuality.Controls.Add(_lblSuggestedQuality);
			_pnlSuggestedQuality.Location = new Point(33, 440);
			_pnlSuggestedQuality.Name = "_pnlSuggestedQuality";
			_pnlSuggestedQuality.Size = new Size(560, 44);
			_pnlSuggestedQuality.TabIndex = 6;
			// 
			// _lblQuality
			// 
			_lblQuality.BackColor = Color.Transparent;
			_lblQuality.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblQuality.Location = new Point(371, 17);
			_lblQuality.Name = "_lblQuality";
			_lblQuality.Size = new Size(157, 20);
			_lblQuality.TabIndex = 2;
			_lblQuality.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _lblSumLine
			// 
			_lblSumLine.BackColor = Color.Transparent;
			_lblSumLine.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblSumLine.Location = new Point(203, -1);
			_lblSumLine.Name = "_lblSumLine";
			_lblSumLine.Size = new Size(296, 16);
			_lblSumLine.TabIndex = 0;
			_lblSumLine.Text = "________________________________________________";
			_lblSumLine.TextAlign = ContentAlignment.TopRight;
			// 
			// _lblSuggestedQuality
			// 
			_lblSuggestedQuality.BackColor = Color.Transparent;
			_lblSuggestedQuality.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblSuggestedQuality.Location = new Point(3, 17);
			_lblSuggestedQuality.Name = "_lblSuggestedQuality";
			_lblSuggestedQuality.Size = new Size(358, 20);
			_lblSuggestedQuality.TabIndex = 1;
			_lblSuggestedQuality.Text = "Suggested Overall Quality:";
			_lblSuggestedQuality.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _pnlCondoFeatures2
			// 
			_pnlCondoFeatures2.Controls.Add(_upDownCondoJettedTubs);
			_pnlCondoFeatures2.Controls.Add(_lblJettedTub);
			_pnlCondoFeatures2.Location = new Point(-41, 416);
			_pnlCondoFeatures2.Name = "_pnlCondoFeatures2";
			_pnlCondoFeatures2.Size = new Size(518, 24);
			_pnlCondoFeatures2.TabIndex = 5;
			_pnlCondoFeatures2.Visible = false;
			// 
			// _upDownCondoJettedTubs
			// 
			_upDownCondoJettedTubs.Increment = 1;
			_upDownCondoJettedTubs.Location = new Point(444, 0);
			_upDownCondoJettedTubs.MaxValue = 999;
			_upDownCondoJettedTubs.Name = "_upDownCondoJettedTubs";
			_upDownCondoJettedTubs.Size = new Size(48, 23);
			_upDownCondoJettedTubs.TabIndex = 1;
			// 
			// _lblJettedTub
			// 
			_lblJettedTub.BackColor = Color.Transparent;
			_lblJettedTub.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblJettedTub.Location = new Point(6, 4);
			_lblJettedTub.Name = "_lblJettedTub";
			_lblJettedTub.Size = new Size(429, 16);
			_lblJettedTub.TabIndex = 0;
			_lblJettedTub.Text = "Bathrooms with Jetted Bathtub and/or Custom Shower stall:";
			_lblJettedTub.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _pnlCentralVac
			// 
			_pnlCentralVac.Controls.Add(_upDownCentralVacuumSystems);
			_pnlCentralVac.Controls.Add(_lblCentralVac);
			_pnlCentralVac.Location = new Point(-41, 392);
			_pnlCentralVac.Name = "_pnlCentralVac";
			_pnlCentralVac.Size = new Size(518, 24);
			_pnlCentralVac.TabIndex = 4;
			// 
			// _upDownCentralVacuumSystems
			// 
			_upDownCentralVacuumSystems.Increment = 1;
			_upDownCentralVacuumSystems.Location = new Point(444, 0);
			_upDownCentralVacuumSystems.MaxValue = 999;
			_upDownCentralVacuumSystems.Name = "_upDownCentralVacuumSystems";
			_upDownCentralVacuumSystems.Size = new Size(48, 23);
			_upDownCentralVacuumSystems.TabIndex = 1;
			// 
			// _lblCentralVac
			// 
			_lblCentralVac.BackColor = Color.Transparent;
			_lblCentralVac.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblCentralVac.Location = new Point(6, 4);
			_lblCentralVac.Name = "_lblCentralVac";
			_lblCentralVac.Size = new Size(429, 16);
			_lblCentralVac.TabIndex = 0;
			_lblCentralVac.Text = "Central Vacuum Systems:";
			_lblCentralVac.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _pnlGeneralQuestions
			// 
			_pnlGeneralQuestions.Controls.Add(_upDownCustomMasonryFireplaces);
			_pnlGeneralQuestions.Controls.Add(_lblCustomMasonryFireplaces);
			_pnlGeneralQuestions.Controls.Add(_upDownWalkInClosets);
			_pnlGeneralQuestions.Controls.Add(_lblMasonryFireplaces);
			_pnlGeneralQuestions.Controls.Add(_upDownOrnateStaircases);
			_pnlGeneralQuestions.Controls.Add(_lblBuiltInBookcases);
			_pnlGeneralQuestions.Controls.Add(_lblWalkInClosets);
			_pnlGeneralQuestions.Controls.Add(_upDownMasonryFireplaces);
			_pnlGeneralQuestions.Controls.Add(_upDownZeroClearanceFireplaces);
			_pnlGeneralQuestions.Controls.Add(_lblOrnateStaircases);
			_pnlGeneralQuestions.Controls.Add(_upDownBuiltInBookcases);
			_pnlGeneralQuestions.Controls.Add(_lblZeroClearanceFireplaces);
			_pnlGeneralQuestions.Location = new Point(-41, 104);
			_pnlGeneralQuestions.Name = "_pnlGeneralQuestions";
			_pnlGeneralQuestions.Size = new Size(518, 144);
			_pnlGeneralQuestions.TabIndex = 2;
			// 
			// _upDownCustomMasonryFireplaces
			// 
			_upDownCustomMasonryFireplaces.Increment = 1;
			_upDownCustomMasonryFireplaces.Location = new Point(444, 24);
			_upDownCustomMasonryFireplaces.MaxValue = 999;
			_upDownCustomMasonryFireplaces.Name = "_upDownCustomMasonryFireplaces";
			_upDownCustomMasonryFireplaces.Size = new Size(48, 23);
			_upDownCustomMasonryFireplaces.TabIndex = 3;
			_upDownCustomMasonryFireplaces.Spinner2ValueChanged += _upDownCustomMasonryFireplaces_Spinner2ValueChanged;
			// 
			// _lblCustomMasonryFireplaces
			// 
			_lblCustomMasonryFireplaces.BackColor = Color.Transparent;
			_lblCustomMasonryFireplaces.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblCustomMasonryFireplaces.Location = new Point(9, 28);
			_lblCustomMasonryFireplaces.Name = "_lblCustomMasonryFireplaces";
			_lblCustomMasonryFireplaces.Size = new Size(426, 16);
			_lblCustomMasonryFireplaces.TabIndex = 2;
			_lblCustomMasonryFireplaces.Text = "Custom Masonry Fireplaces:";
			_lblCustomMasonryFireplaces.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownWalkInClosets
			// 
			_upDownWalkInClosets.Increment = 1;
			_upDownWalkInClosets.Location = new Point(444, 96);
			_upDownWalkInClosets.MaxValue = 999;
			_upDownWalkInClosets.Name = "_upDownWalkInClosets";
			_upDownWalkInClosets.Size = new Size(48, 23);
			_upDownWalkInClosets.TabIndex = 9;
			// 
			// _lblMasonryFireplaces
			// 
			_lblMasonryFireplaces.BackColor = Color.Transparent;
			_lblMasonryFireplaces.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblMasonryFireplaces.Location = new Point(9, 4);
			_lblMasonryFireplaces.Name = "_lblMasonryFireplaces";
			_lblMasonryFireplaces.Size = new Size(426, 16);
			_lblMasonryFireplaces.TabIndex = 0;
			_lblMasonryFireplaces.Text = "Masonry Fireplaces:";
			_lblMasonryFireplaces.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownOrnateStaircases
			// 
			_upDownOrnateStaircases.Increment = 1;
			_upDownOrnateStaircases.Location = new Point(444, 120);
			_upDownOrnateStaircases.MaxValue = 999;
			_upDownOrnateStaircases.Name = "_upDownOrnateStaircases";
			_upDownOrnateStaircases.Size = new Size(48, 23);
			_upDownOrnateStaircases.TabIndex = 11;
			// 
			// _lblBuiltInBookcases
			// 
			_lblBuiltInBookcases.BackColor = Color.Transparent;
			_lblBuiltInBookcases.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblBuiltInBookcases.Location = new Point(9, 76);
			_lblBuiltInBookcases.Name = "_lblBuiltInBookcases";
			_lblBuiltInBookcases.Size = new Size(426, 16);
			_lblBuiltInBookcases.TabIndex = 6;
			_lblBuiltInBookcases.Text = "Built-in Bookcases:";
			_lblBuiltInBookcases.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblWalkInClosets
			// 
			_lblWalkInClosets.BackColor = Color.Transparent;
			_lblWalkInClosets.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblWalkInClosets.Location = new Point(9, 100);
			_lblWalkInClosets.Name = "_lblWalkInClosets";
			_lblWalkInClosets.Size = new Size(426, 16);
			_lblWalkInClosets.TabIndex = 8;
			_lblWalkInClosets.Text = "Walk-in Closets:";
			_lblWalkInClosets.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownMasonryFireplaces
			// 
			_upDownMasonryFireplaces.Increment = 1;
			_upDownMasonryFireplaces.Location = new Point(444, 0);
			_upDownMasonryFireplaces.MaxValue = 999;
			_upDownMasonryFireplaces.Name = "_upDownMasonryFireplaces";
			_upDownMasonryFireplaces.Size = new Size(48, 23);
			_upDownMasonryFireplaces.TabIndex = 1;
			// 
			// _upDownZeroClearanceFireplaces
			// 
			_upDownZeroClearanceFireplaces.Increment = 1;
			_upDownZeroClearanceFireplaces.Location = new Point(444, 48);
			_upDownZeroClearanceFireplaces.MaxValue = 999;
			_upDownZeroClearanceFireplaces.Name = "_upDownZeroClearanceFireplaces";
			_upDownZeroClearanceFireplaces.Size = new Size(48, 23);
			_upDownZeroClearanceFireplaces.TabIndex = 5;
			// 
			// _lblOrnateStaircases
			// 
			_lblOrnateStaircases.BackColor = Color.Transparent;
			_lblOrnateStaircases.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblOrnateStaircases.Location = new Point(9, 124);
			_lblOrnateStaircases.Name = "_lblOrnateStaircases";
			_lblOrnateStaircases.Size = new Size(426, 16);
			_lblOrnateStaircases.TabIndex = 10;
			_lblOrnateStaircases.Text = "Ornate Staircases:";
			_lblOrnateStaircases.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownBuiltInBookcases
			// 
			_upDownBuiltInBookcases.Increment = 1;
			_upDownBuiltInBookcases.Location = new Point(444, 72);
			_upDownBuiltInBookcases.MaxValue = 999;
			_upDownBuiltInBookcases.Name = "_upDownBuiltInBookcases";
			_upDownBuiltInBookcases.Size = new Size(48, 23);
			_upDownBuiltInBookcases.TabIndex = 7;
			// 
			// _lblZeroClearanceFireplaces
			// 
			_lblZeroClearanceFireplaces.BackColor = Color.Transparent;
			_lblZeroClearanceFireplaces.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblZeroClearanceFireplaces.Location = new Point(9, 52);
			_lblZeroClearanceFireplaces.Name = "_lblZeroClearanceFireplaces";
			_lblZeroClearanceFireplaces.Size = new Size(426, 16);
			_lblZeroClearanceFireplaces.TabIndex = 4;
			_lblZeroClearanceFireplaces.Text = "Zero-clearance Fireplaces:";
			_lblZeroClearanceFireplaces.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _pnlCondoFeatures1
			// 
			_pnlCondoFeatures1.Controls.Add(_lblCofferedCeilings);
			_pnlCondoFeatures1.Controls.Add(_lbl2StoryCeilings);
			_pnlCondoFeatures1.Controls.Add(_upDownCofferedCeilings);
			_pnlCondoFeatures1.Controls.Add(_upDownVaultedCeilings);
			_pnlCondoFeatures1.Controls.Add(_upDown2StoryCeilings);
			_pnlCondoFeatures1.Controls.Add(_lblVaultedCeilings);
			_pnlCondoFeatures1.Location = new Point(-41, 28);
			_pnlCondoFeatures1.Name = "_pnlCondoFeatures1";
			_pnlCondoFeatures1.Size = new Size(518, 76);
			_pnlCondoFeatures1.TabIndex = 1;
			_pnlCondoFeatures1.Visible = false;
			// 
			// _lblCofferedCeilings
			// 
			_lblCofferedCeilings.BackColor = Color.Transparent;
			_lblCofferedCeilings.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblCofferedCeilings.Location = new Point(3, 8);
			_lblCofferedCeilings.Name = "_lblCofferedCeilings";
			_lblCofferedCeilings.Size = new Size(432, 16);
			_lblCofferedCeilings.TabIndex = 0;
			_lblCofferedCeilings.Text = "Rooms with Trayed or Coffered Ceilings:";
			_lblCofferedCeilings.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lbl2StoryCeilings
			// 
			_lbl2StoryCeilings.BackColor = Color.Transparent;
			_lbl2StoryCeilings.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lbl2StoryCeilings.Location = new Point(9, 56);
			_lbl2StoryCeilings.Name = "_lbl2StoryCeilings";
			_lbl2StoryCeilings.Size = new Size(426, 16);
			_lbl2StoryCeilings.TabIndex = 4;
			_lbl2StoryCeilings.Text = "Rooms with 2-story Ceilings:";
			_lbl2StoryCeilings.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownCofferedCeilings
			// 
			_upDownCofferedCeilings.Increment = 1;
			_upDownCofferedCeilings.Location = new Point(444, 3);
			_upDownCofferedCeilings.MaxValue = 999;
			_upDownCofferedCeilings.Name = "_upDownCofferedCeilings";
			_upDownCofferedCeilings.Size = new Size(48, 23);
			_upDownCofferedCeilings.TabIndex = 1;
			// 
			// _upDownVaultedCeilings
			// 
			_upDownVaultedCeilings.Increment = 1;
			_upDownVaultedCeilings.Location = new Point(444, 28);
			_upDownVaultedCeilings.MaxValue = 999;
			_upDownVaultedCeilings.Name = "_upDownVaultedCeilings";
			_upDownVaultedCeilings.Size = new Size(48, 23);
			_upDownVaultedCeilings.TabIndex = 3;
			// 
			// _upDown2StoryCeilings
			// 
			_upDown2StoryCeilings.Increment = 1;
			_upDown2StoryCeilings.Location = new Point(444, 52);
			_upDown2StoryCeilings.MaxValue = 999;
			_upDown2StoryCeilings.Name = "_upDown2StoryCeilings";
			_upDown2StoryCeilings.Size = new Size(48, 23);
			_upDown2StoryCeilings.TabIndex = 5;
			// 
			// _lblVaultedCeilings
			// 
			_lblVaultedCeilings.BackColor = Color.Transparent;
			_lblVaultedCeilings.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblVaultedCeilings.Location = new Point(6, 32);
			_lblVaultedCeilings.Name = "_lblVaultedCeilings";
			_lblVaultedCeilings.Size = new Size(429, 16);
			_lblVaultedCeilings.TabIndex = 2;
			_lblVaultedCeilings.Text = "Rooms with Vaulted Ceilings:";
			_lblVaultedCeilings.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblInteriorFeatures
			// 
			_lblInteriorFeatures.BackColor = Color.FromArgb(250, 250, 250);
			_lblInteriorFeatures.BorderStyle = BorderStyle.None;
			_lblInteriorFeatures.Cursor = Cursors.Arrow;
			_lblInteriorFeatures.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblInteriorFeatures.LabelText = "How many of the following <b>Interior Features</b> exist:";
			_lblInteriorFeatures.Location = new Point(3, 8);
			_lblInteriorFeatures.Name = "_lblInteriorFeatures";
			_lblInteriorFeatures.ReadOnly = true;
			_lblInteriorFeatures.ScrollBars = RichTextBoxScrollBars.None;
			_lblInteriorFeatures.Size = new Size(544, 16);
			_lblInteriorFeatures.TabIndex = 0;
			_lblInteriorFeatures.TabStop = false;
			_lblInteriorFeatures.Text = "How many of the following Interior Features exist:";
			// 
			// _pnlAdditionalResidential
			// 
			_pnlAdditionalResidential.Controls.Add(_upDownResJettedTubs);
			_pnlAdditionalResidential.Controls.Add(_lblResJettedTubs);
			_pnlAdditionalResidential.Controls.Add(_upDownArchTopDoors);
			_pnlAdditionalResidential.Controls.Add(_lblCrownMolding);
			_pnlAdditionalResidential.Controls.Add(_upDownTransomWindows);
			_pnlAdditionalResidential.Controls.Add(_lblEightFootDoors);
			_pnlAdditionalResidential.Controls.Add(_lblArchTopDoors);
			_pnlAdditionalResidential.Controls.Add(_upDownCrownMoldings);
			_pnlAdditionalResidential.Controls.Add(_upDownExposedBeams);
			_pnlAdditionalResidential.Controls.Add(_lblTransomWindows);
			_pnlAdditionalResidential.Controls.Add(_upDownEightFootDoors);
			_pnlAdditionalResidential.Controls.Add(_lblExposedBeams);
			_pnlAdditionalResidential.Location = new Point(-41, 248);
			_pnlAdditionalResidential.Name = "_pnlAdditionalResidential";
			_pnlAdditionalResidential.Size = new Size(518, 144);
			_pnlAdditionalResidential.TabIndex = 3;
			// 
			// _upDownResJettedTubs
			// 
			_upDownResJettedTubs.Increment = 1;
			_upDownResJettedTubs.Location = new Point(444, 120);
			_upDownResJettedTubs.MaxValue = 999;
			_upDownResJettedTubs.Name = "_upDownResJettedTubs";
			_upDownResJettedTubs.Size = new Size(48, 23);
			_upDownResJettedTubs.TabIndex = 11;
			// 
			// _lblResJettedTubs
			// 
			_lblResJettedTubs.BackColor = Color.Transparent;
			_lblResJettedTubs.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblResJettedTubs.Location = new Point(9, 124);
			_lblResJettedTubs.Name = "_lblResJettedTubs";
			_lblResJettedTubs.Size = new Size(426, 16);
			_lblResJettedTubs.TabIndex = 10;
			_lblResJettedTubs.Text = "Jetted Tubs:";
			_lblResJettedTubs.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownArchTopDoors
			// 
			_upDownArchTopDoors.Increment = 1;
			_upDownArchTopDoors.Location = new Point(444, 72);
			_upDownArchTopDoors.MaxValue = 999;
			_upDownArchTopDoors.Name = "_upDownArchTopDoors";
			_upDownArchTopDoors.Size = new Size(48, 23);
			_upDownArchTopDoors.TabIndex = 7;
			// 
			// _lblCrownMolding
			// 
			_lblCrownMolding.BackColor = Color.Transparent;
			_lblCrownMolding.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblCrownMolding.Location = new Point(12, 4);
			_lblCrownMolding.Name = "_lblCrownMolding";
			_lblCrownMolding.Size = new Size(423, 16);
			_lblCrownMolding.TabIndex = 0;
			_lblCrownMolding.Text = "Crown molding (enter # of rooms):";
			_lblCrownMolding.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownTransomWindows
			// 
			_upDownTransomWindows.Increment = 1;
			_upDownTransomWindows.Location = new Point(444, 96);
			_upDownTransomWindows.MaxValue = 999;
			_upDownTransomWindows.Name = "_upDownTransomWindows";
			_upDownTransomWindows.Size = new Size(48, 23);
			_upDownTransomWindows.TabIndex = 9;
			// 
			// _lblEightFootDoors
			// 
			_lblEightFootDoors.BackColor = Color.Transparent;
			_lblEightFootDoors.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblEightFootDoors.Location = new Point(9, 52);
			_lblEightFootDoors.Name = "_lblEightFootDoors";
			_lblEightFootDoors.Size = new Size(426, 16);
			_lblEightFootDoors.TabIndex = 4;
			_lblEightFootDoors.Text = "8' High Doors:";
			_lblEightFootDoors.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblArchTopDoors
			// 
			_lblArchTopDoors.BackColor = Color.Transparent;
			_lblArchTopDoors.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblArchTopDoors.Location = new Point(9, 76);
			_lblArchTopDoors.Name = "_lblArchTopDoors";
			_lblArchTopDoors.Size = new Size(426, 16);
			_lblArchTopDoors.TabIndex = 6;
			_lblArchTopDoors.Text = "Arch Top Doors:";
			_lblArchTopDoors.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownCrownMoldings
			// 
			_upDownCrownMoldings.Increment = 1;
			_upDownCrownMoldings.Location = new Point(444, 0);
			_upDownCrownMoldings.MaxValue = 999;
			_upDownCrownMoldings.Name = "_upDownCrownMoldings";
			_upDownCrownMoldings.Size = new Size(48, 23);
			_upDownCrownMoldings.TabIndex = 1;
			// 
			// _upDownExposedBeams
			// 
			_upDownExposedBeams.Increment = 1;
			_upDownExposedBeams.Location = new Point(444, 24);
			_upDownExposedBeams.MaxValue = 999;
			_upDownExposedBeams.Name = "_upDownExposedBeams";
			_upDownExposedBeams.Size = new Size(48, 23);
			_upDownExposedBeams.TabIndex = 3;
			// 
			// _lblTransomWindows
			// 
			_lblTransomWindows.BackColor = Color.Transparent;
			_lblTransomWindows.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblTransomWindows.Location = new Point(9, 100);
			_lblTransomWindows.Name = "_lblTransomWindows";
			_lblTransomWindows.Size = new Size(426, 16);
			_lblTransomWindows.TabIndex = 8;
			_lblTransomWindows.Text = "Transom Windows:";
			_lblTransomWindows.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _upDownEightFootDoors
			// 
			_upDownEightFootDoors.Increment = 1;
			_upDownEightFootDoors.Location = new Point(444, 48);
			_upDownEightFootDoors.MaxValue = 999;
			_upDownEightFootDoors.Name = "_upDownEightFootDoors";
			_upDownEightFootDoors.Size = new Size(48, 23);
			_upDownEightFootDoors.TabIndex = 5;
			// 
			// _lblExposedBeams
			// 
			_lblExposedBeams.BackColor = Color.Transparent;
			_lblExposedBeams.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			_lblExposedBeams.Location = new Point(9, 28);
			_lblExposedBeams.Name = "_lblExposedBeams";
			_lblExposedBeams.Size = new Size(426, 16);
			_lblExposedBeams.TabIndex = 2;
			_lblExposedBeams.Text = "Exposed Beams:";
			_lblExposedBeams.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _pnlExteriorQuestions
			// 
			_pnlExteriorQuestions.Controls.Add(_cmbExteriorWallFinish);
			_pnlExteriorQuestions.Controls.Add(_cmbRoofCovering);
			_pnlExteriorQuestions.Controls.Add(_cmbFoundationShape);
			_pnlExteriorQuestions.Controls.Add(_lblRoofCovering);
			_pnlExteriorQuestions.Controls.Add(_lblExteriorWallFinish);
			_pnlExteriorQuestions.Controls.Add(_lblFoundation);
			_pnlExteriorQuestions.Location = new Point(4, 72);
			_pnlExteriorQuestions.Name = "_pnlExteriorQuestions";
			_pnlExteriorQuestions.Size = new Size(608, 73);
			_pnlExteriorQuestions.TabIndex = 4;
			// 
			// _cmbExteriorWallFinish
			// 
			_cmbExteriorWallFinish.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbExteriorWallFinish.Location = new Point(403, 50);
			_cmbExteriorWallFinish.MaxDropDownItems = 20;
			_cmbExteriorWallFinish.Name = "_cmbExteriorWallFinish";
			_cmbExteriorWallFinish.Size = new Size(203, 21);
			_cmbExteriorWallFinish.TabIndex = 5;
			// 
			// _cmbRoofCovering
			// 
			_cmbRoofCovering.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbRoofCovering.Location = new Point(403, 26);
			_cmbRoofCovering.MaxDropDownItems = 14;
			_cmbRoofCovering.Name = "_cmbRoofCovering";
			_cmbRoofCovering.Size = new Size(203, 21);
			_cmbRoofCovering.TabIndex = 3;
			// 
			// _cmbFoundationShape
			// 
			_cmbFoundationShape.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbFoundationShape.Location = new Point(403, 2);
			_cmbFoundationShape.Name = "_cmbFoundationShape";
			_cmbFoundationShape.Size = new Size(204, 21);
			_cmbFoundationShape.TabIndex = 1;
			// 
			// _lblRoofCovering
			// 
			_lblRoofCovering.BackColor = Color.FromArgb(250, 250, 250);
			_lblRoofCovering.BorderStyle = BorderStyle.None;
			_lblRoofCovering.Cursor = Cursors.Arrow;
			_lblRoofCovering.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblRoofCovering.LabelText = "What type of <b>Roof Covering</b> is most prevalent?";
			_lblRoofCovering.Location = new Point(3, 30);
			_lblRoofCovering.Name = "_lblRoofCovering";
			_lblRoofCovering.ReadOnly = true;
			_lblRoofCovering.ScrollBars = RichTextBoxScrollBars.None;
			_lblRoofCovering.Size = new Size(430, 16);
			_lblRoofCovering.TabIndex = 2;
			_lblRoofCovering.TabStop = false;
			_lblRoofCovering.Text = "What type of Roof Covering is most prevalent?";
			// 
			// _lblExteriorWallFinish
			// 
			_lblExteriorWallFinish.BackColor = Color.FromArgb(250, 250, 250);
			_lblExteriorWallFinish.BorderStyle = BorderStyle.None;
			_lblExteriorWallFinish.Cursor = Cursors.Arrow;
			_lblExteriorWallFinish.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblExteriorWallFinish.LabelText = "What type of <b>Exterior Wall Finish</b> is most prevalent?";
			_lblExteriorWallFinish.Location = new Point(3, 54);
			_lblExteriorWallFinish.Name = "_lblExteriorWallFinish";
			_lblExteriorWallFinish.ReadOnly = true;
			_lblExteriorWallFinish.ScrollBars = RichTextBoxScrollBars.None;
			_lblExteriorWallFinish.Size = new Size(430, 16);
			_lblExteriorWallFinish.TabIndex = 4;
			_lblExteriorWallFinish.TabStop = false;
			_lblExteriorWallFinish.Text = "What type of Exterior Wall Finish is most prevalent?";
			// 
			// _lblFoundation
			// 
			_lblFoundation.BackColor = Color.FromArgb(250, 250, 250);
			_lblFoundation.BorderStyle = BorderStyle.None;
			_lblFoundation.Cursor = Cursors.Arrow;
			_lblFoundation.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblFoundation.LabelText = "What is the <b>shape</b> of the Foundation?";
			_lblFoundation.Location = new Point(3, 6);
			_lblFoundation.Name = "_lblFoundation";
			_lblFoundation.ReadOnly = true;
			_lblFoundation.ScrollBars = RichTextBoxScrollBars.None;
			_lblFoundation.Size = new Size(419, 16);
			_lblFoundation.TabIndex = 0;
			_lblFoundation.TabStop = false;
			_lblFoundation.Text = "What is the shape of the Foundation?";
			// 
			// _upDownSquareFootage
			// 
			_upDownSquareFootage.Increment = 1;
			_upDownSquareFootage.Location = new Point(407, 46);
			_upDownSquareFootage.MaxLength = 6;
			_upDownSquareFootage.MaxValue = 99999;
			_upDownSquareFootage.Name = "_upDownSquareFootage";
			_upDownSquareFootage.Size = new Size(80, 23);
			_upDownSquareFootage.TabIndex = 3;
			_upDownSquareFootage.UseCommas = true;
			// 
			// _upDownYearBuilt
			// 
			_upDownYearBuilt.Increment = 1;
			_upDownYearBuilt.Location = new Point(407, 26);
			_upDownYearBuilt.MaxLength = 4;
			_upDownYearBuilt.MaxValue = 2003;
			_upDownYearBuilt.MinValue = 1600;
			_upDownYearBuilt.Name = "_upDownYearBuilt";
			_upDownYearBuilt.Size = new Size(48, 23);
			_upDownYearBuilt.TabIndex = 1;
			_upDownYearBuilt.Value = 2003;
			// 
			// _lblSquareFootage
			// 
			_lblSquareFootage.BackColor = Color.FromArgb(250, 250, 250);
			_lblSquareFootage.BorderStyle = BorderStyle.None;
			_lblSquareFootage.Cursor = Cursors.Arrow;
			_lblSquareFootage.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblSquareFootage.LabelText = "What is the total <b>square footage</b> of finished (heated) living area?";
			_lblSquareFootage.Location = new Point(7, 53);
			_lblSquareFootage.Name = "_lblSquareFootage";
			_lblSquareFootage.ReadOnly = true;
			_lblSquareFootage.ScrollBars = RichTextBoxScrollBars.None;
			_lblSquareFootage.Size = new Size(430, 16);
			_lblSquareFootage.TabIndex = 2;
			_lblSquareFootage.TabStop = false;
			_lblSquareFootage.Text = "What is the total square footage of finished (heated) living area?";
			// 
			// _lblYear
			// 
			_lblYear.BackColor = Color.FromArgb(250, 250, 250);
			_lblYear.BorderStyle = BorderStyle.None;
			_lblYear.Cursor = Cursors.Arrow;
			_lblYear.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblYear.LabelText = "Enter the <b>year</b> the home was built:";
			_lblYear.Location = new Point(7, 30);
			_lblYear.Name = "_lblYear";
			_lblYear.ReadOnly = true;
			_lblYear.ScrollBars = RichTextBoxScrollBars.None;
			_lblYear.Size = new Size(430, 16);
			_lblYear.TabIndex = 0;
			_lblYear.TabStop = false;
			_lblYear.Text = "Enter the year the home was built:";
			// 
			// _pnlInteriorQuestions
			// 
			_pnlInteriorQuestions.Controls.Add(_cmbCountertopMaterial);
			_pnlInteriorQuestions.Controls.Add(_cmbFloorCovering);
			_pnlInteriorQuestions.Controls.Add(_cmbAverageWallHeight);
			_pnlInteriorQuestions.Controls.Add(_lblAverageWallHeight);
			_pnlInteriorQuestions.Controls.Add(_lblFloorCovering);
			_pnlInteriorQuestions.Controls.Add(_lblCountertopMaterial);
			_pnlInteriorQuestions.Location = new Point(4, 146);
			_pnlInteriorQuestions.Name = "_pnlInteriorQuestions";
			_pnlInteriorQuestions.Size = new Size(608, 75);
			_pnlInteriorQuestions.TabIndex = 6;
			// 
			// _cmbCountertopMaterial
			// 
			_cmbCountertopMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbCountertopMaterial.Location = new Point(403, 25);
			_cmbCountertopMaterial.Name = "_cmbCountertopMaterial";
			_cmbCountertopMaterial.Size = new Size(203, 21);
			_cmbCountertopMaterial.TabIndex = 3;
			// 
			// _cmbFloorCovering
			// 
			_cmbFloorCovering.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbFloorCovering.Location = new Point(403, 1);
			_cmbFloorCovering.MaxDropDownItems = 11;
			_cmbFloorCovering.Name = "_cmbFloorCovering";
			_cmbFloorCovering.Size = new Size(203, 21);
			_cmbFloorCovering.TabIndex = 1;
			// 
			// _cmbAverageWallHeight
			// 
			_cmbAverageWallHeight.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbAverageWallHeight.Location = new Point(524, 50);
			_cmbAverageWallHeight.Name = "_cmbAverageWallHeight";
			_cmbAverageWallHeight.Size = new Size(81, 21);
			_cmbAverageWallHeight.TabIndex = 5;
			// 
			// _lblAverageWallHeight
			// 
			_lblAverageWallHeight.BackColor = Color.FromArgb(250, 250, 250);
			_lblAverageWallHeight.BorderStyle = BorderStyle.None;
			_lblAverageWallHeight.Cursor = Cursors.Arrow;
			_lblAverageWallHeight.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblAverageWallHeight.LabelText = "What is the <b>Average Ceiling Height</b> (not including vaulted or 2 story ceilings)?";
			_lblAverageWallHeight.Location = new Point(3, 53);
			_lblAverageWallHeight.Name = "_lblAverageWallHeight";
			_lblAverageWallHeight.ReadOnly = true;
			_lblAverageWallHeight.ScrollBars = RichTextBoxScrollBars.None;
			_lblAverageWallHeight.Size = new Size(515, 16);
			_lblAverageWallHeight.TabIndex = 4;
			_lblAverageWallHeight.TabStop = false;
			_lblAverageWallHeight.Text = "What is the Average Ceiling Height (not including vaulted or 2 story ceilings)?";
			// 
			// _lblFloorCovering
			// 
			_lblFloorCovering.BackColor = Color.FromArgb(250, 250, 250);
			_lblFloorCovering.BorderStyle = BorderStyle.None;
			_lblFloorCovering.Cursor = Cursors.Arrow;
			_lblFloorCovering.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblFloorCovering.LabelText = "In addition to Carpet, what other type of <b>Floor Covering</b> is most prevalent?";
			_lblFloorCovering.Location = new Point(3, 3);
			_lblFloorCovering.Name = "_lblFloorCovering";
			_lblFloorCovering.ReadOnly = true;
			_lblFloorCovering.ScrollBars = RichTextBoxScrollBars.None;
			_lblFloorCovering.Size = new Size(391, 26);
			_lblFloorCovering.TabIndex = 0;
			_lblFloorCovering.TabStop = false;
			_lblFloorCovering.Text = "In addition to Carpet, what other type of Floor Covering is most prevalent?";
			// 
			// _lblCountertopMaterial
			// 
			_lblCountertopMaterial.BackColor = Color.FromArgb(250, 250, 250);
			_lblCountertopMaterial.BorderStyle = BorderStyle.None;
			_lblCountertopMaterial.Cursor = Cursors.Arrow;
			_lblCountertopMaterial.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_lblCountertopMaterial.LabelText = "What type of <b>Countertop Material</b> is used in the Kitchen?";
			_lblCountertopMaterial.Location = new Point(3, 29);
			_lblCountertopMaterial.Name = "_lblCountertopMaterial";
			_lblCountertopMaterial.ReadOnly = true;
			_lblCountertopMaterial.ScrollBars = RichTextBoxScrollBars.None;
			_lblCountertopMaterial.Size = new Size(394, 16);
			_lblCountertopMaterial.TabIndex = 2;
			_lblCountertopMaterial.TabStop = false;
			_lblCountertopMaterial.Text = "What type of Countertop Material is used in the Kitchen?";
			// 
			// toolTip1
			// 
			toolTip1.Active = false;
			toolTip1.IsBalloon = true;
			toolTip1.ShowAlways = true;
			toolTip1.Popup += toolTip1_Popup;
			// 
			// QualityWizardSection
			// 
			Controls.Add(_crdQualityWizard);
			Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			Name = "QualityWizardSection";
			Size = new Size(624, 768);
			_crdQualityWizard.ResumeLayout(false);
			_pnlMoldingQuestion.ResumeLayout(false);
			_pnlAdditionalFeatures.ResumeLayout(false);
			_pnlSuggestedQuality.ResumeLayout(false);
			_pnlCondoFeatures2.ResumeLayout(false);
			_pnlCentralVac.ResumeLayout(false);
			_pnlGeneralQuestions.ResumeLayout(false);
			_pnlCondoFeatures1.ResumeLayout(false);
			_pnlAdditionalResidential.ResumeLayout(false);
			_pnlExteriorQuestions.ResumeLayout(false);
			_pnlInteriorQuestions.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// LoadData calls this with the inverse of the writer's IsReadOnly flag. Only the controls
		/// listed here change state.
		/// </summary>
		public void SetEnabled(bool enabled) {
			_cmbAverageWallHeight.Enabled = enabled;
			_cmbCountertopMaterial.Enabled = enabled;
			_cmbExteriorWallFinish.Enabled = enabled;
			_cmbFloorCovering.Enabled = enabled;
			_cmbFoundationShape.Enabled = enabled;
			_cmbRoofCovering.Enabled = enabled;
			_upDownBuiltInBookcases.Enabled = enabled;
			_upDownCentralVacuumSystems.Enabled = enabled;
			_upDownMasonryFireplaces.Enabled = enabled;
			_upDownOrnateStaircases.Enabled = enabled;
			_upDownSquareFootage.Enabled = enabled;
			_upDownWalkInClosets.Enabled = enabled;
			_upDownYearBuilt.Enabled = enabled;
			_upDownZeroClearanceFireplaces.Enabled = enabled;
		}

		/// <summary>
		/// Replaces the designer maximum with the current local year. LoadYearBuilt calls it before
		/// assigning the stored year.
		/// </summary>
		public void SetMaxYear() {
			DateTime now = DateTime.Now;
			int year = now.Year;
			_upDownYearBuilt.MaxValue = year;
		}

		/// <summary>
		/// Re-lays the panels for the new style. _isCondo keeps the value it got in Initialize.
		/// </summary>
		public void SetHomeStyle(HomeStyle style) {
			_homeStyle = style;
			LayoutControls();
		}

		public event EventHandler QualityWizardSizeChangedEvent;

		/// <summary>
		/// Copies the delegate to a local before the null check, so an unsubscribe between the
		/// check and the call cannot leave a null delegate to invoke.
		/// </summary>
		protected virtual void OnQualityWizardSizeChanged() {
			EventHandler handler = QualityWizardSizeChangedEvent;

			if(handler != null) {
				handler(this, new EventArgs());
			}
		}

		/// <summary>
		/// Used to auto layout the controls so that they have the correct distance from
		/// each group box
		/// </summary>
		public void AdjustHeight() {
			// The card ends one pixel below the features panel, and the control ends at the card's
			// bottom, so both containers follow the heights LayoutControls set.
			_crdQualityWizard.Height = _pnlAdditionalFeatures.Bottom + 1;
			Height = _crdQualityWizard.Bottom;
		}

		/// <summary>
		/// Stacks panels from the exterior panel's top at 72. A non-condo home places interior
		/// questions at 72+73=145 and features at 145+75=220. A condo places the 24-high molding
		/// row in that slot instead, giving 96 and 171. Inside the features panel, a residential
		/// home stacks general questions 28..172, residential extras 172..316, central vacuum
		/// 316..340 and the suggested quality row 340..384, so the panel becomes 384 high.
		/// </summary>
		private void LayoutControls() {
			bool isCondo = _homeStyle == HomeStyle.Condo;
			_pnlExteriorQuestions.Visible = !isCondo;
			_pnlMoldingQuestion.Visible = isCondo;
			_pnlCondoFeatures1.Visible = isCondo;
			_pnlCondoFeatures2.Visible = isCondo;
			_pnlCentralVac.Visible = !isCondo;

			// Only the Residential style shows the extra residential rows. A non-condo style other
			// than Residential shows neither the condo nor the residential extras.
			_pnlAdditionalResidential.Visible = (_homeStyle == HomeStyle.Residential);

			int top = _pnlExteriorQuestions.Top;
			if(isCondo) {
				top += _pnlMoldingQuestion.Height;
			} else {
				top += _pnlExteriorQuestions.Height;
			}

			_pnlInteriorQuestions.Top = top;
			top += _pnlInteriorQuestions.Height;

			_pnlAdditionalFeatures.Top = top;

			// Child tops are relative to the features panel. For a non-condo home, general
			// questions take the hidden condo panel's own top, so they fill its space.
			top = _pnlCondoFeatures1.Top;
			if(isCondo) {
				top += _pnlCondoFeatures1.Height;
			}

			_pnlGeneralQuestions.Top = top;
			top += _pnlGeneralQuestions.Height;

			if(_homeStyle == HomeStyle.Residential) {
				_pnlAdditionalResidential.Top = top;
				top += _pnlAdditionalResidential.Height;
			}

			// Central vacuum and the second condo row share one slot, because exactly one of the
			// two is visible.
			_pnlCentralVac.Top = top;
			_pnlCondoFeatures2.Top = top;
			top += _pnlCentralVac.Height;

			_pnlSuggestedQuality.Top = top;
			top += _pnlSuggestedQuality.Height;

			// The running bottom becomes the panel height. The card height is then set to the
			// panel's bottom, and AdjustHeight adds one pixel later.
			_pnlAdditionalFeatures.Height = top;
			_crdQualityWizard.Height = _pnlAdditionalFeatures.Bottom;
		}

		/// <summary>
		/// The selected index of the moldings combo indexes this table in
		/// CalculateAdditionalMoldingsPoints.
		/// </summary>
		private static void FillAdditionalMoldingsPointsArray() {
			_additionalMoldingsPoints = QualityWizardPointSystem.AdditionalMoldingsPointsArray.ToArray();
		}

		/// <summary>
		/// Indexed by the ceiling height combo's selected index (0 to 2) in
		/// CalculateAverageCeilingHeightPoints.
		/// </summary>
		private static void FillAverageWallHeightPointsArray() {
			_averageWallHeightPoints = QualityWizardPointSystem.AverageWallHeightPointsArray;
		}

		/// <summary>
		/// Values are loaded and scored first, then panels are laid out and sized, and controls are
		/// enabled according to read-only state. Handlers are attached last, so on a first load
		/// assigning the values does not trigger the wired handlers.
		/// </summary>
		public void LoadData() {
			_onLoad = true;

			using(new WaitIndicator()) {
				LoadQualityWizard();
				SetHomeStyle(_homeStyle);
				AdjustHeight();

				if(_pXVWrit.IsReadOnly) {
					SetEnabled(false);
				} else {
					SetEnabled(true);
				}

				WireUpEvents();

				_upDownYearBuilt.Focus();

				_onLoad = false;
			}
		}

		/// <summary>
		/// Measures each non-empty item in the combo's font, adds SCROLL_BAR_ADJUST when a
		/// scrollbar will show, and raises DropDownWidth only when the result beats the combo
		/// width, the current drop-down width and earlier items. The width is never narrowed. For
		/// example, with a combo 203 wide, 16 items and MaxDropDownItems 14, items measuring 150
		/// and 240 give 240+20=260.
		/// </summary>
		private static void AdjustDropdownWidth([NotNull] ComboBox cb) {
			int maxItemWidth = 0;
			foreach(Object obj in cb.Items) {
				string itemText = obj.ToString();

				if(itemText.Length > 0) {
					int itemWidth = TextRenderer.MeasureText(itemText, cb.Font).Width;

					// this accounts for the extra width required when the scrollbar will be shown
					if(cb.Items.Count > cb.MaxDropDownItems) {
						itemWidth += SCROLL_BAR_ADJUST;
					}

					if(itemWidth > maxItemWidth && itemWidth > cb.Width && itemWidth > cb.DropDownWidth) {
						cb.DropDownWidth = itemWidth;
						maxItemWidth = itemWidth;
					}
				}
			}
		}

		/// <summary>
		/// The controls are filled before CalculateOverallQuality because every score reads the
		/// controls' current values, not the stored data.
		/// </summary>
		private void LoadQualityWizard() {
			LoadYearBuilt();
			LoadSquareFootage();
			LoadFoundationShapes();
			LoadRoofCoverings();
			LoadExteriorWallFinishes();
			LoadAdditionalMoldings();
			LoadFloorCoverings();
			LoadCountertops();
			LoadAverageCeilingHeight();
			LoadRoomsWCofferedCeilings();
			LoadRoomsWVaultedCeilings();
			LoadRoomsW2StoryCeilings();
			LoadMasonryFireplaces();
			LoadZeroClearanceFireplaces();
			LoadCustomMasonryFireplaces();
			LoadBuiltInBookcases();
			LoadWalkInClosets();
			LoadOrnateStaircases();
			LoadCentralVacuumSystems();
			LoadCrownMoldings();
			LoadExposedBeams();
			LoadEightFootDoors();
			LoadArchTopDoors();
			LoadTransomWindows();
			LoadJettedTubs();

			CalculateOverallQuality();
			GetOverallQuality();

			// Keeps the quality tag as it was at load. SaveOverallQuality passes it to
			// PutReapplyFoundationDefaults together with the newly chosen tag.
			_pXVData.GetLoadedQuality = _pXVData.StructQuality;
		}

		private void LoadYearBuilt() {
			// The maximum is raised before the stored year is assigned to the spinner.
			SetMaxYear();

			_upDownYearBuilt.Text = "";

			int yearBuilt = _pXVData.YearBuilt;
			_upDownYearBuilt.Value = yearBuilt;

			// Stored so SaveYearBuilt can pass the loaded and the new year to
			// PutReapplyFoundationDefaults.
			_pXVData.GetLoadedYearBuilt = yearBuilt;
		}

		private void LoadSquareFootage() {
			_upDownSquareFootage.Text = "";

			// A step of 50 in both directions and a floor of 400 are set on every load, before the
			// stored area is assigned.
			_upDownSquareFootage.Increment = 50;
			_upDownSquareFootage.Decrement = 50;
			_upDownSquareFootage.MinValue = 400;

			int userDefinedTotalSF = _pXVData.UserDefinedTotalSF;
			_upDownSquareFootage.Value = userDefinedTotalSF;

			// Stored so SaveSquareFootage can pass the loaded and the new area to
			// PutReapplyStyleDefaults.
			_pXVData.GetLoadedSquareFootage = userDefinedTotalSF;
		}

		/// <summary>
		/// An empty special list accepts every tag. Otherwise &amp;&amp; binds tighter than ||, so
		/// a listed tag passes only with value 100 and any other tag passes. With the carpet tag
		/// alone, carpet at 70 returns false, carpet at 100 returns true, and any other tag returns
		/// true.
		/// </summary>
		private static bool IsStandardTag([NotNull] string tag, int value, [NotNull] ICollection<string> specialTags) {
			if(specialTags.Count == 0) {
				return true;
			}

			foreach(string t in specialTags) {
				if(String.Equals(tag, t) && value == 100 || !String.Equals(tag, t)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// This method takes in the section index, the dropdown list (comboBox) that displays the group of
		/// related questions, and a list (tagList) that captures each question's tag and its index in the dropdown.
		/// It also takes in an array of tags that are considered special. This array is only used by the 
		/// loadFloorCoverings method in order to help find the floor covering that is most prevalent, assuming
		/// that we can't rely on carpet having the most points to tell us what is the most prevalent. Carpet 
		/// will have either 100 or 70 decimal points and floor coverings will have either 0 or 30 points.
		/// </summary>
		private void LoadQuestionSection(int sectionIndex, [NotNull] ComboBox comboBox, 
			[NotNull] ICollection<KeyValuePair<int, string>> tagList, [NotNull] ICollection<string> specialTags) {
			// Both lists are emptied so that repeated loads do not append duplicates.
			comboBox.Items.Clear();
			tagList.Clear();

			// maxOptionValue holds the winning question index (-1 when none),
			// maxOptionDecimalPoint holds the winning answer value, and maxOptionWeight holds that
			// question's Qwp weight.
			int maxOptionValue = -1;
			int maxOptionDecimalPoint = 0;
			int maxOptionWeight = 0;

			Questions questions = _pXVData.GetQuestions(sectionIndex);
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();
			int numQuestions = questions.Count;

			// The filter limits GetAnswer to this section's tags in the profile's answer tree.
			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[sectionIndex]);

			for(int questionIndex = 0; questionIndex < numQuestions; questionIndex++) {
				Question q = questions[questionIndex];
				string tag = q.Tag;
				// Converts the stored description into the text shown for the current profile
				// code.
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(q.Desc, _pXVData.ProfileCode);

				// Every question gets a tag entry keyed by its index, even when its description is
				// empty and no combo item is added for it.
				tagList.Add(new KeyValuePair<int, string>(questionIndex, tag));

				if(!String.IsNullOrEmpty(desc)) {
					comboBox.Items.Add(desc);
				}

				// check which is most prevalent 
				var pair = new ABPair(tag, (object)0);
				// The pair starts at 0, GetAnswer fills its Answer from the filtered profile
				// answers, and that answer is read as an int.
				xpertVars.GetAnswer(filterPairSet, pair);
				int optionValue = pair.Answer.GetInt();

				// Only positive answers compete. The largest value wins, and an equal value wins
				// only with a strictly larger Qwp, so the earlier question wins a full tie. For
				// example, with A=30 (Qwp 4), B=30 (Qwp 6) and carpet=70, carpet is rejected by
				// IsStandardTag and B beats A on weight.
				if(optionValue > 0 && IsStandardTag(tag, optionValue, specialTags)) {
					int optionWeight = q.Qwp;

					if(optionValue == maxOptionDecimalPoint) {
						if(optionWeight > maxOptionWeight) {
							maxOptionWeight = optionWeight;
							maxOptionDecimalPoint = optionValue;
							maxOptionValue = questionIndex;
						}
					} else if(optionValue > maxOptionDecimalPoint) {
						maxOptionWeight = optionWeight;
						maxOptionDecimalPoint = optionValue;
						maxOptionValue = questionIndex;
					}
				}
			}

			// select the most prevalent
			if(comboBox.Items.Count > 0) {
				// A question index is used as the item index. When nothing had a positive answer,
				// -1 leaves the combo with no selection.
				comboBox.SelectedIndex = maxOptionValue;
				AdjustDropdownWidth(comboBox);
			}
		}

		private void LoadFoundationShapes() {
			if(_cmbFoundationShape != null) {
				// The foundation section index comes from the data object rather than the section
				// enum. An empty special list lets every answered tag compete.
				LoadQuestionSection(_pXVData.FoundationShapeQuestionSection, _cmbFoundationShape, _foundationTags, new string[0]);
			}
		}

		private void LoadRoofCoverings() {
			if(_cmbRoofCovering != null) {
				LoadQuestionSection((int) XVDataRes.ResQuestSection.RoofCovering, _cmbRoofCovering, _roofTags, new string[0]);
			}
		}

		private void LoadExteriorWallFinishes() {
			if(_cmbExteriorWallFinish != null) {
				LoadQuestionSection((int) XVDataRes.ResQuestSection.ExteriorWallFinish, _cmbExteriorWallFinish, _exteriorWallFinishTags, new string[0]);
			}
		}

		/// <summary>
		/// Items come from the point system's name list, skipping empty names. The stored
		/// AdditionalMoldings value is used directly as the item index, so it must match a position
		/// in this list.
		/// </summary>
		private void LoadAdditionalMoldings() {
			_cmbAdditionalMoldings.Items.Clear();

			for(int i = 0; i < QualityWizardPointSystem.AdditionalMoldingsResNames.Count; i++) {
				string desc = QualityWizardPointSystem.AdditionalMoldingsResNames[i];

				if(!string.IsNullOrEmpty(desc)) {
					_cmbAdditionalMoldings.Items.Add(desc);
				}
			}

			if(_cmbAdditionalMoldings.Items.Count > 0 && _cmbAdditionalMoldings != null) {
				AdjustDropdownWidth(_cmbAdditionalMoldings);
				_cmbAdditionalMoldings.SelectedIndex = _pXVData.AdditionalMoldings;
			}
		}

		private void LoadFloorCoverings() {
			// With the carpet tag special, carpet wins only when it holds 100. Otherwise the most
			// prevalent other covering is selected.
			var specialTags = new[] { TAG_CARPET_FLOOR_COVERING };

			if(_cmbFloorCovering != null) {
				LoadQuestionSection((int) XVDataRes.ResQuestSection.FloorCovering, _cmbFloorCovering, _floorCoveringTags, specialTags);
			}
		}

		/// <summary>
		/// The countertop choice is taken from kitchen rooms, not from profile answers. Each
		/// kitchen's answer per tag is summed, and the largest sum wins. For example, one kitchen
		/// answering tag A with 100 and another answering tag B with 100 tie at 100, and the tag
		/// with more quality points is kept.
		/// </summary>
		private void LoadCountertops() {
			Questions questions = _pXVData.GetQuestions((int) XVDataRes.ResQuestSection.CounterVanityTops);
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			var filterPairSet = new ABPairSet();
			int numQuestions = questions.Count;

			// The room set is narrowed and marked the same way as in ClearCountertopValues and
			// SaveCountertopValue, which write these answers back.
			rooms.ExcludeAttachedAndGarages();
			rooms.MarkAll(rps);
			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.CounterVanityTops]);

			_cmbCountertopMaterial.Items.Clear();

			// Fills the combo and the index-to-tag list from the countertop questions. Empty
			// descriptions add no item but still add a tag entry.
			for(int questionIndex = 0; questionIndex < numQuestions; questionIndex++) {
				Question q = questions[questionIndex];
				_countertopMaterialTags.Add(new KeyValuePair<int, string>(questionIndex, q.Tag));

				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(q.Desc, _pXVData.ProfileCode);
				if(!string.IsNullOrEmpty(desc)) {
					_cmbCountertopMaterial.Items.Add(desc);
				}
			}

			bool hasKitchen = false;
			var tagValueSums = new Dictionary<string, int>();

			// Rooms are walked with GetFirst and GetNext, passing the same room object as both the
			// current and the next room.
			if(rooms.GetFirst(room)) {
				do {
					if(room.Type == GroupingType.Kitchen) {
						hasKitchen = true;
						ABSymbolTree3Doc roomXpert = room.XpertVars;

						for(int questionIndex = 0; questionIndex < numQuestions; questionIndex++) {
							Question q = questions[questionIndex];
							string roomTag = q.Tag;
							var roomPair = new ABPair(roomTag, (object) 0);
							roomXpert.GetAnswer(filterPairSet, roomPair);

							int optionValue = roomPair.Answer.GetInt();
							UpdateTagValueSums(roomTag, optionValue, tagValueSums);
						}
					}
				} while(rooms.GetNext(room, room));
			}

			// With no kitchen room, the value SaveCountertops stored last time is used. Otherwise
			// the tag with the greatest summed answer is used.
			string selectedCountertop = !hasKitchen ? _pXVData.QualityWizardKitchenCountertopMaterial :
				FindTagWithGreatestValue(tagValueSums, XVDataRes.ResQuestSection.CounterVanityTops);

			// An empty result leaves the combo with no selection.
			if(!String.IsNullOrEmpty(selectedCountertop)) {
				int index = GetIndexFromTag(selectedCountertop, _countertopMaterialTags);

				if(_cmbCountertopMaterial.Items.Count > 0) {
					_cmbCountertopMaterial.SelectedIndex = index;

					if(_cmbCountertopMaterial != null) {
						AdjustDropdownWidth(_cmbCountertopMaterial);
					}
				}
			}

			// Recorded even when empty, so SaveCountertops treats an unchanged empty choice as no
			// change.
			_initialCountertop = selectedCountertop;
		}

		/// <summary>
		/// Returns the Key of the first entry whose tag equals tagToSelect, or -1 for an empty tag
		/// or when no entry matches.
		/// </summary>
		private static int GetIndexFromTag([NotNull] string tagToSelect, [NotNull] IEnumerable<KeyValuePair<int, string>> indexData ) {

			if(String.IsNullOrEmpty(tagToSelect)) {
				return -1;
			}

			int selectedIndex = -1;
			foreach(KeyValuePair<int, string> indexDatum in indexData ) {
				string tag = indexDatum.Value;
				if(String.Compare(tag, tagToSelect) == 0) {
					selectedIndex = indexDatum.Key;
					break;
				}
			}

			return selectedIndex;
		}

		/// <summary>
		/// Adds the value to the tag's running sum, or starts the sum at this value the first time
		/// the tag is seen.
		/// </summary>
		private static void UpdateTagValueSums([NotNull] string tag, int value, [NotNull] IDictionary<string, int> tagValueSums) {
			if(tagValueSums.ContainsKey(tag)) {
				IDictionary<string, int> temp = tagValueSums;
				temp[tag] = temp[tag] + value;
			} else {
				tagValueSums.Add(tag, value);
			}
		}

		/// <summary>
		/// Takes a dictionary with question tags as keys and sum of values as the values, and returns the key
		/// with the highest value. In the case of ties, the key with that has more quality points is chosen.
		/// </summary>
		private string FindTagWithGreatestValue([NotNull] Dictionary<string, int> tagValueSums, XVDataRes.ResQuestSection questionSection) {
			int maxValue = 0;
			string maxTag = "";

			foreach(KeyValuePair<string, int> tagValueSum in tagValueSums) {
				string key = tagValueSum.Key;
				int value = tagValueSum.Value;

				if(value == maxValue) {
					if(maxTag != null && !String.IsNullOrEmpty(key)) {
						maxTag = FindTagWithGreatestQualityPoints(maxTag, key, questionSection);
					}
				} else if(value > maxValue) {
					maxValue = value;
					maxTag = key;
				}
			}
			return maxTag;
		}

		/// <summary>
		/// Takes the tags of two questions and returns the tag of the one that has the greatest quality points.
		/// </summary>
		private string FindTagWithGreatestQualityPoints([NotNull] string firstTag, [NotNull] string secondTag, XVDataRes.ResQuestSection questionSection) {
			// Compares the two tags' quality points from the data object for the given section.
			string returnTag;
			double first = _pXVData.GetQualityWizardPointsFromTag(firstTag, questionSection);
			double second = _pXVData.GetQualityWizardPointsFromTag(secondTag, questionSection);

			int result = SysMath.CompareDoubles(first, second);

			// A result of 0 or 1 keeps the first tag, so the current holder wins equal points. Any
			// other result switches to the second tag.
			if(result == 0 || result == 1) {
				returnTag = firstTag;
			} else {
				returnTag = secondTag;
			}

			return returnTag;
		}

		private void LoadAverageCeilingHeight() {
			_cmbAverageWallHeight.Items.Clear();

			// Only the first three names are offered. Their positions 0, 1 and 2 map to heights 8,
			// 9 and 10 in GetAWHTextFromHeight and SaveAverageCeilingHeight.
			for(int i = 0; i < 3; i++) {
				string text = QualityWizardPointSystem.AverageWallHeightResNames[i];

				if(!string.IsNullOrEmpty(text)) {
					_cmbAverageWallHeight.Items.Add(text);
				}
			}

			int height = _pXVData.GetAverageWallHeight();
			string itemToSelect = GetAWHTextFromHeight(height);

			// The selection is made by assigning the item's text rather than an index.
			if(_cmbAverageWallHeight.Items.Count > 0 && _cmbAverageWallHeight != null) {
				AdjustDropdownWidth(_cmbAverageWallHeight);
				_cmbAverageWallHeight.Text = itemToSelect;
			}
		}

		/// <summary>
		/// Returns the dropdown item text associated with the height. If no text is associated to the height , the
		/// empty string is returned.
		/// </summary>
		private static string GetAWHTextFromHeight(int height) {
			// A height of 8 maps to item 0, 9 to item 1, and 10 or more to item 2. For example, 12
			// selects item 2 and 7 returns the empty string.
			int index = -1;
			if(height == 8) {
				index = 0;
			} else if(height == 9) {
				index = 1;
			} else if(height >= 10) {
				index = 2;
			}

			if(index == -1) {
				return string.Empty;
			}

			return QualityWizardPointSystem.AverageWallHeightResNames[index];
		}

		/// <summary>
		/// The answer is read as a double and truncated to an int for the spinner. The same
		/// truncated count is kept for the adding and removing done by SaveFireplaces.
		/// </summary>
		private void LoadMasonryFireplaces() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Fireplaces]);

			var pair = new ABPair("FIR", (object)0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownMasonryFireplaces.Value = (int)doubleValue;
			_loadedMasonryFireplaceCount = (int) doubleValue;
		}

		private void LoadZeroClearanceFireplaces() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Fireplaces]);

			var pair = new ABPair("ZFIR", (object) 0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownZeroClearanceFireplaces.Value = (int)doubleValue;
			_loadedZeroClearanceFireplaceCount = (int) doubleValue;
		}

		private void LoadCustomMasonryFireplaces() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Fireplaces]);

			var pair = new ABPair("FIRC", (object) 0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownCustomMasonryFireplaces.Value = (int)doubleValue;
			_loadedCustomMasonryFirplaceCount = (int)doubleValue;
		}

		/// <summary>
		/// No loaded count is kept for bookcases, because SaveBuiltInBookcases writes the spinner
		/// value straight back as the answer.
		/// </summary>
		private void LoadBuiltInBookcases() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.InteriorFeatures]);

			var pair = new ABPair("BB", (object) 0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownBuiltInBookcases.Value = (int)doubleValue;
		}

		/// <summary>
		/// The closet count comes from WalkInCloset rooms, not from a profile answer.
		/// </summary>
		private void LoadWalkInClosets() {
			AssignValuationWalkInClosetCount();
			_upDownWalkInClosets.Value = _valuationWalkInClosetCount;
		}

		/// <summary>
		/// The count of rooms having the feature wins. Only a count of 0 falls back to the value
		/// SaveCrownMoldings stored.
		/// </summary>
		private void LoadCrownMoldings() {
			int crownMoldingWizValue = _pXVData.GetRoomFeatureCount("CWN");

			if(crownMoldingWizValue == 0) {
				// fall back to last saved value
				crownMoldingWizValue = _pXVData.NumCrownMolding;
			}

			_upDownCrownMoldings.Value = crownMoldingWizValue;
		}

		private void LoadExposedBeams() {
			int exposedBeamsWizValue = _pXVData.GetRoomFeatureCount("DB");

			if(exposedBeamsWizValue == 0) {
				// fall back to last saved value
				exposedBeamsWizValue = _pXVData.NumExposedBeams;
			}

			_upDownExposedBeams.Value = exposedBeamsWizValue;
		}

		private void LoadEightFootDoors() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.InteriorFeatures]);

			var pair = new ABPair("8", (object) 0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownEightFootDoors.Value = (int)doubleValue;
		}

		private void LoadArchTopDoors() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.InteriorFeatures]);

			var pair = new ABPair("ARC", (object) 0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownArchTopDoors.Value = (int)doubleValue;
		}

		private void LoadTransomWindows() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.InteriorFeatures]);

			var pair = new ABPair("TRN", (object) 0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownTransomWindows.Value = (int)doubleValue;
		}

		/// <summary>
		/// IsCondoBWI decides which spinner receives the value, and the other spinner keeps
		/// whatever value it had.
		/// </summary>
		private void LoadJettedTubs() {
			int resJettedTubsWizValue = _pXVData.GetBathFeatureCount("JTUB");

			if(resJettedTubsWizValue == 0) {
				// fall back to last saved value
				resJettedTubsWizValue = _pXVData.NumJettedTubs;
			}

			if(_pXVData.IsCondoBWI) {
				_upDownCondoJettedTubs.Value = resJettedTubsWizValue;
			} else {
				_upDownResJettedTubs.Value = resJettedTubsWizValue;
			}
		}

		/// <summary>
		/// Ceiling counts load only when IsCondoBWI is true. In every other case the spinner keeps
		/// its current value, which Save writes back regardless.
		/// </summary>
		private void LoadRoomsWCofferedCeilings() {
			if(!_pXVData.IsCondoBWI) {
				return;
			}

			int cofferedCeilingsWizValue = _pXVData.GetRoomFeatureCount("TR");

			if(cofferedCeilingsWizValue == 0) {
				// fall back to last saved value
				cofferedCeilingsWizValue = _pXVData.NumCofferedCeilings;
			}

			_upDownCofferedCeilings.Value = cofferedCeilingsWizValue;
		}

		private void LoadRoomsWVaultedCeilings() {
			if(!_pXVData.IsCondoBWI) {
				return;
			}

			int vaultedCeilingsWizValue = _pXVData.GetRoomFeatureCount("CH");

			if(vaultedCeilingsWizValue == 0) {
				// fall back to last saved value
				vaultedCeilingsWizValue = _pXVData.NumVaultedCeilings;
			}

			_upDownVaultedCeilings.Value = vaultedCeilingsWizValue;
		}

		private void LoadRoomsW2StoryCeilings() {
			if(!_pXVData.IsCondoBWI) {
				return;
			}

			int twoStoryCeilingsWizValue = _pXVData.GetRoomFeatureCount("2S");

			if(twoStoryCeilingsWizValue == 0) {
				// fall back to last saved value
				twoStoryCeilingsWizValue = _pXVData.NumTwoStoryCeilings;
			}

			_upDown2StoryCeilings.Value = twoStoryCeilingsWizValue;
		}

		/// <summary>
		/// Counts every WalkInCloset room after marking all rooms. Attached rooms and garages are
		/// not excluded here, unlike the countertop and floor covering walks.
		/// </summary>
		private void AssignValuationWalkInClosetCount() {
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();

			rooms.MarkAll(rps);
			_valuationWalkInClosetCount = 0;

			if(rooms.GetFirst(room)) {
				do {
					GroupingType roomType = room.Type;

					if(roomType == GroupingType.WalkInCloset) {
						_valuationWalkInClosetCount++;
					}
				} while(rooms.GetNext(room, room));
			}
		}

		private void LoadOrnateStaircases() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.HomeSystems]);

			var pair = new ABPair("OS", (object) 0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownOrnateStaircases.Value = (int)doubleValue;
		}

		private void LoadCentralVacuumSystems() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.HomeSystems]);

			var pair = new ABPair("CV", (object) 0);
			xpertVars.GetAnswer(filterPairSet, pair);
			double doubleValue = pair.Answer.GetDouble();

			_upDownCentralVacuumSystems.Value = (int)doubleValue;
		}

		/// <summary>
		/// CalculateYearBuiltPoints runs first and already recomputes roofing, ceiling height, all
		/// ceiling and tub counts and every feature score, so the later calls recompute several of
		/// them from the same inputs. Moldings are scored only for condos; otherwise that field
		/// keeps its last value.
		/// </summary>
		private void CalculateOverallQuality() {
			CalculateYearBuiltPoints();
			CalculateSquareFootagePoints();
			CalculateFoundationShapePoints();
			CalculateRoofingPoints();
			CalculateExteriorWallFinishPoints();
			
			if(_isCondo) {
				CalculateAdditionalMoldingsPoints();
			}
			
			CalculateFloorCoveringPoints();
			CalculateCountertopPoints();
			CalculateAverageCeilingHeightPoints();

			CalculateMasonryFireplacePoints();
			CalculateCustomMasonryFireplacePoints();
			CalculateZeroClearanceFireplacePoints();
			CalculateBuiltInBookcasePoints();
			CalculateWalkInClosetPoints();
			CalculateOrnateStaircasePoints();
			CalculateCentralVacuumSystemPoints();

			CalculateCrownMoldingPoints();
			CalculateExposedBeamPoints();
			CalculateEightFootDoorPoints();
			CalculateArchTopDoorPoints();
			CalculateTransomWindowPoints();
			CalculateResJettedTubPoints();

			CalculateTotalQualityPoints();
		}

		/// <summary>
		/// The custom masonry fireplace spinner is not attached here because InitializeComponent
		/// already attached its handler.
		/// </summary>
		private void WireUpEvents() {
			_upDownYearBuilt.Spinner2ValueChanged += _upDownYearBuilt_ValueChanged;
			_upDownSquareFootage.Spinner2ValueChanged += _upDownSquareFootage_ValueChanged;

			_cmbFoundationShape.SelectedIndexChanged += _cmbFoundationShape_SelectedIndexChanged;
			_cmbRoofCovering.SelectedIndexChanged += _cmbRoofCovering_SelectedIndexChanged;
			_cmbExteriorWallFinish.SelectedIndexChanged += _cmbExteriorWallFinish_SelectedIndexChanged;
			_cmbAdditionalMoldings.SelectedIndexChanged += _cmbAdditionalMoldings_SelectedIndexChanged;
			_cmbFloorCovering.SelectedIndexChanged += _cmbFloorCovering_SelectedIndexChanged;
			_cmbCountertopMaterial.SelectedIndexChanged += _cmbCountertopMaterial_SelectedIndexChanged;
			_cmbAverageWallHeight.SelectedIndexChanged += _cmbAverageWallHeight_SelectedIndexChanged;
			_upDownCofferedCeilings.Spinner2ValueChanged += _upDownCofferedCeilings_ValueChanged;
			_upDownVaultedCeilings.Spinner2ValueChanged += _upDownVaultedCeilings_ValueChanged;
			_upDown2StoryCeilings.Spinner2ValueChanged += _upDown2StoryCeilings_ValueChanged;
			_upDownCondoJettedTubs.Spinner2ValueChanged += _upDownCondoJettedTubs_ValueChanged;
			_upDownMasonryFireplaces.Spinner2ValueChanged += _upDownMasonryFireplaces_ValueChanged;
			_upDownZeroClearanceFireplaces.Spinner2ValueChanged += _upDownZeroClearanceFireplaces_ValueChanged;
			_upDownBuiltInBookcases.Spinner2ValueChanged += _upDownBuiltInBookcases_ValueChanged;
			_upDownWalkInClosets.Spinner2ValueChanged += _upDownWalkInClosets_ValueChanged;
			_upDownOrnateStaircases.Spinner2ValueChanged += _upDownOrnateStaircases_ValueChanged;
			_upDownCentralVacuumSystems.Spinner2ValueChanged += _upDownCentralVacuumSystems_ValueChanged;

			// residential
			_upDownCrownMoldings.Spinner2ValueChanged += _upDownCrownMolding_ValueChanged;
			_upDownExposedBeams.Spinner2ValueChanged += _upDownExposedBeams_ValueChanged;
			_upDownEightFootDoors.Spinner2ValueChanged += _upDownEightFootDoors_ValueChanged;
			_upDownArchTopDoors.Spinner2ValueChanged += _upDownArchTopDoors_ValueChanged;
			_upDownTransomWindows.Spinner2ValueChanged += _upDownTransomWindows_ValueChanged;
			_upDownResJettedTubs.Spinner2ValueChanged += _upDownResJettedTubs_ValueChanged;
		}

		/// <summary>
		/// A year change recomputes every score whose rate depends on the year.
		/// </summary>
		private void _upDownYearBuilt_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateYearBuiltPoints();
			}
		}

		private void _upDownSquareFootage_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateSquareFootagePoints();
			}
		}

		/// <summary>
		/// The tooltip is updated to the selected item's full text, which can be wider than the
		/// combo.
		/// </summary>
		private void _cmbFoundationShape_SelectedIndexChanged(object sender, EventArgs e) {
			if(_cmbFoundationShape != null) {
				toolTip1.SetToolTip(_cmbFoundationShape, _cmbFoundationShape.Text);
			}
			if(!_onLoad) {
				CalculateFoundationShapePoints();
			}
		}

		private void _cmbRoofCovering_SelectedIndexChanged(object sender, EventArgs e) {
			if(_cmbRoofCovering != null) {
				toolTip1.SetToolTip(_cmbRoofCovering, _cmbRoofCovering.Text);
			}
			
			// The edited flag is set before the _onLoad check, so it is set on any selection
			// change once this handler is attached.
			_pXVData.PutQuestionSectionEdited((int) XVDataRes.ResQuestSection.RoofCovering, true);

			if(!_onLoad) {
				CalculateRoofingPoints();
			}
		}

		private void _cmbExteriorWallFinish_SelectedIndexChanged(object sender, EventArgs e) {
			if(_cmbExteriorWallFinish != null) {
				toolTip1.SetToolTip(_cmbExteriorWallFinish, _cmbExteriorWallFinish.Text);
			}

			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.ExteriorWallFinish, true);

			if(!_onLoad) {
				CalculateExteriorWallFinishPoints();
			}
		}

		private void _cmbAdditionalMoldings_SelectedIndexChanged(object sender, EventArgs e) {
			if(_cmbAdditionalMoldings != null) {
				toolTip1.SetToolTip(_cmbAdditionalMoldings, _cmbAdditionalMoldings.Text);
			}

			if(!_onLoad) {
				CalculateAdditionalMoldingsPoints();
			}
		}

		private void _cmbFloorCovering_SelectedIndexChanged(object sender, EventArgs e) {
			if(_cmbFloorCovering != null) {
				toolTip1.SetToolTip(_cmbFloorCovering, _cmbFloorCovering.Text);
			}
			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.FloorCovering, true);

			if(!_onLoad) {
				CalculateFloorCoveringPoints();
			}
		}

		private void _cmbCountertopMaterial_SelectedIndexChanged(object sender, EventArgs e) {
			if(_cmbCountertopMaterial != null) {
				toolTip1.SetToolTip(_cmbCountertopMaterial, _cmbCountertopMaterial.Text);
			}
			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.CounterVanityTops, true);

			if(!_onLoad) {
				CalculateCountertopPoints();
			}
		}

		private void _cmbAverageWallHeight_SelectedIndexChanged(object sender, EventArgs e) {
			if(_cmbAverageWallHeight != null) {
				toolTip1.SetToolTip(_cmbAverageWallHeight, _cmbAverageWallHeight.Text);
			}
			if(!_onLoad) {
				CalculateAverageCeilingHeightPoints();
			}
		}

		private void _upDownCofferedCeilings_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateCofferedCeilingPoints();
			}
		}

		private void _upDownVaultedCeilings_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateVaultedCeilingPoints();
			}
		}

		private void _upDown2StoryCeilings_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				Calculate2StoryCeilingPoints();
			}
		}

		private void _upDownCondoJettedTubs_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateJettedTubPoints();
			}
		}

		/// <summary>
		/// Marks both the fireplace section and the specific FIR tag as edited before
		/// recalculating.
		/// </summary>
		private void _upDownMasonryFireplaces_ValueChanged(object sender, EventArgs e) {
			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.Fireplaces, true);
			_pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.Fireplaces, "FIR", true);

			if(!_onLoad) {
				CalculateMasonryFireplacePoints();
			}
		}

		private void _upDownCustomMasonryFireplaces_Spinner2ValueChanged(object sender, EventArgs e) {
			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.Fireplaces, true);
			_pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.Fireplaces, "FIRC", true);

			if(!_onLoad) {
				CalculateCustomMasonryFireplacePoints();
			}
		}

		private void _upDownZeroClearanceFireplaces_ValueChanged(object sender, EventArgs e) {
			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.Fireplaces, true);
			_pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.Fireplaces, "ZFIR", true);

			if(!_onLoad) {
				CalculateZeroClearanceFireplacePoints();
			}
		}

		private void _upDownBuiltInBookcases_ValueChanged(object sender, EventArgs e) {
			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.InteriorFeatures, true);
			_pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.InteriorFeatures, "BB", true);

			if(!_onLoad) {
				CalculateBuiltInBookcasePoints();
			}
		}

		private void _upDownWalkInClosets_ValueChanged(object sender, EventArgs e) {
			// Marks the walk-in closet room type as edited. SaveAverageCeilingHeight skips rooms
			// whose type carries this flag.
			_pXVData.PutRoomTypeEdited(GroupingType.WalkInCloset, true);

			if(!_onLoad) {
				CalculateWalkInClosetPoints();
			}
		}

		private void _upDownOrnateStaircases_ValueChanged(object sender, EventArgs e) {
			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.HomeSystems, true);
			_pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.HomeSystems, "OS", true);

			if(!_onLoad) {
				CalculateOrnateStaircasePoints();
			}
		}

		private void _upDownCentralVacuumSystems_ValueChanged(object sender, EventArgs e) {
			_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.HomeSystems, true);
			_pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.HomeSystems, "CV", true);

			if(!_onLoad) {
				CalculateCentralVacuumSystemPoints();
			}
		}

		private void _upDownCrownMolding_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateCrownMoldingPoints();
			}
		}

		private void _upDownExposedBeams_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateExposedBeamPoints();
			}
		}

		private void _upDownEightFootDoors_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateEightFootDoorPoints();
			}
		}

		private void _upDownArchTopDoors_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateArchTopDoorPoints();
			}
		}

		private void _upDownTransomWindows_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateTransomWindowPoints();
			}
		}

		private void _upDownResJettedTubs_ValueChanged(object sender, EventArgs e) {
			if(!_onLoad) {
				CalculateResJettedTubPoints();
			}
		}

		/// <summary>
		/// Calls every method that is influenced (logically) by year built changes.
		/// </summary>
		private void CalculateYearBuiltPoints() {
			CalculateRoofingPoints();
			CalculateAverageCeilingHeightPoints();
			CalculateCofferedCeilingPoints();
			CalculateVaultedCeilingPoints();
			Calculate2StoryCeilingPoints();
			CalculateJettedTubPoints();
			CalculateMasonryFireplacePoints();
			CalculateCustomMasonryFireplacePoints();
			CalculateZeroClearanceFireplacePoints();
			CalculateBuiltInBookcasePoints();
			CalculateWalkInClosetPoints();
			CalculateOrnateStaircasePoints();
			CalculateCentralVacuumSystemPoints();
			CalculateCrownMoldingPoints();
			CalculateExposedBeamPoints();
			CalculateEightFootDoorPoints();
			CalculateArchTopDoorPoints();
			CalculateTransomWindowPoints();
			CalculateResJettedTubPoints();
			CalculateTotalQualityPoints();
		}

		private void CalculateSquareFootagePoints() {
			_sfQualityPoints = 0;
			int bldRes = _upDownSquareFootage.Value;

			// The condo flag comes from _homeStyle, not _isCondo, so this score follows
			// SetHomeStyle.
			_sfQualityPoints = QualityWizardPointSystem.CalculateSquareFootagePoints(bldRes, _homeStyle == HomeStyle.Condo);
			CalculateTotalQualityPoints();
		}

		private void CalculateFoundationShapePoints() {
			if(_cmbFoundationShape != null) {
				// The score is the Qwp weight of the question whose tag is selected in the combo.
				_foundationShapeQualityPoints = GetSectionQualityPoints(_pXVData.FoundationShapeQuestionSection, _cmbFoundationShape, _foundationTags);
			}
			CalculateTotalQualityPoints();
		}

		private void CalculateRoofingPoints() {
			int yearBuilt = _upDownYearBuilt.Value;

			if(_cmbRoofCovering != null) {
				string tag = GetSelectedTag(_cmbRoofCovering, _roofTags);

				// Before 1955, a tag for which UseBeforeYearBuiltCutoffRoofingValue holds gets the
				// cutoff value. For example, 1950 with such a tag uses
				// GetBeforeYearBuiltRoofingValue, while 1955 uses the section's Qwp weight.
				if(yearBuilt < 1955 && XVDataRes.UseBeforeYearBuiltCutoffRoofingValue(tag)) {
					_roofingQualityPoints = XVDataRes.GetBeforeYearBuiltRoofingValue(tag);
				} else {
					_roofingQualityPoints = GetSectionQualityPoints((int) XVDataRes.ResQuestSection.RoofCovering, _cmbRoofCovering,
						_roofTags);
				}
			}
			CalculateTotalQualityPoints();
		}

		private void CalculateExteriorWallFinishPoints() {
			if(_cmbExteriorWallFinish != null) {
				_exteriorWallFinishQualityPoints = GetSectionQualityPoints((int) XVDataRes.ResQuestSection.ExteriorWallFinish,
					_cmbExteriorWallFinish, _exteriorWallFinishTags);
			}

			CalculateTotalQualityPoints();
		}

		private void CalculateAdditionalMoldingsPoints() {
			_additionalMoldingsQualityPoints = 0;

			int selectedIndex = _cmbAdditionalMoldings.SelectedIndex;
			// No selection (-1) scores 0. Otherwise the selected index reads the static moldings
			// table.
			if(selectedIndex >= 0) {
				_additionalMoldingsQualityPoints = _additionalMoldingsPoints[selectedIndex];
			}

			CalculateTotalQualityPoints();
		}

		private void CalculateFloorCoveringPoints() {
			if(_cmbFloorCovering != null) {
				_floorCoveringQualityPoints = GetSectionQualityPoints((int) XVDataRes.ResQuestSection.FloorCovering, _cmbFloorCovering,
					_floorCoveringTags);
			}

			CalculateTotalQualityPoints();
		}

		private void CalculateCountertopPoints() {
			if(_cmbCountertopMaterial != null) {
				_countertopQualityPoints = GetSectionQualityPoints((int) XVDataRes.ResQuestSection.CounterVanityTops,
					_cmbCountertopMaterial, _countertopMaterialTags);
			}

			CalculateTotalQualityPoints();
		}

		private void CalculateAverageCeilingHeightPoints() {
			_averageCeilingHeightQualityPoints = 0;
			int yearBlt = _upDownYearBuilt.Value;

			// Homes built before 1940 score 0 for ceiling height. For example, 1939 with item 2
			// selected still gives 0.
			if(yearBlt >= 1940) {
				int selectedIndex = _cmbAverageWallHeight.SelectedIndex;
				if(selectedIndex >= 0) {
					_averageCeilingHeightQualityPoints = _averageWallHeightPoints[selectedIndex];
				}
			}
			CalculateTotalQualityPoints();
		}

		private void CalculateCofferedCeilingPoints() {
			_cofferedCeilingQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int cofferedCeilings = _upDownCofferedCeilings.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerOccurance = 2;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = 2;
			}
			// Both year branches set 2 points per room, so 3 rooms give 6 points.
			_cofferedCeilingQualityPoints = maxPointsPerOccurance * cofferedCeilings;

			CalculateTotalQualityPoints();
		}

		private void CalculateVaultedCeilingPoints() {
			_vaultedCeilingQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int vaultedCeilings = _upDownVaultedCeilings.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerOccurance = 2;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = 2;
			}
			_vaultedCeilingQualityPoints = maxPointsPerOccurance * vaultedCeilings;

			CalculateTotalQualityPoints();
		}

		private void Calculate2StoryCeilingPoints() {
			_twoStoryCeilingQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int twoStoryCeilings = _upDown2StoryCeilings.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerOccurance = 2;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = 2;
			}
			_twoStoryCeilingQualityPoints = maxPointsPerOccurance * twoStoryCeilings;

			CalculateTotalQualityPoints();
		}

		private void CalculateJettedTubPoints() {
			_jettedTubQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int tubs = _upDownCondoJettedTubs.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerOccurance = 2;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = 2;
			}
			_jettedTubQualityPoints = maxPointsPerOccurance * tubs;

			CalculateTotalQualityPoints();
		}

		private void CalculateMasonryFireplacePoints() {
			_masonryFireplaceQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int masonryFireplaces = _upDownMasonryFireplaces.Value;
			int yearBlt = _upDownYearBuilt.Value;

			// From 1940 on, each fireplace earns 4 points for a condo or 5 otherwise, and 1 point
			// before 1940. For example, 2 fireplaces in a non-condo built in 1985 give 10.
			if(yearBlt >= 1940) {
				maxPointsPerOccurance = _isCondo ? 4 : 5;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = _isCondo ? 1 : 1;
			}
			_masonryFireplaceQualityPoints = maxPointsPerOccurance * masonryFireplaces;

			CalculateTotalQualityPoints();
		}

		private void CalculateCustomMasonryFireplacePoints() {
			_customMasonryFireplaceQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int cusFireplaces = _upDownCustomMasonryFireplaces.Value;
			int yearBlt = _upDownYearBuilt.Value;

			// Custom masonry earns 5 points for a condo or 6 otherwise from 1940 on, and 1 point
			// before.
			if(yearBlt >= 1940) {
				maxPointsPerOccurance = _isCondo ? 5 : 6;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = _isCondo ? 1 : 1;
			}
			_customMasonryFireplaceQualityPoints = maxPointsPerOccurance * cusFireplaces;

			CalculateTotalQualityPoints();
		}

		private void CalculateZeroClearanceFireplacePoints() {
			_zeroClearanceFireplaceQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int zeroFireplaces = _upDownZeroClearanceFireplaces.Value;
			int yearBlt = _upDownYearBuilt.Value;

			// Zero-clearance earns 2 points for a condo or 3 otherwise from 1940 on, and 2 points
			// before.
			if(yearBlt >= 1940) {
				maxPointsPerOccurance = _isCondo ? 2 : 3;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = _isCondo ? 2 : 2;
			}
			_zeroClearanceFireplaceQualityPoints = maxPointsPerOccurance * zeroFireplaces;

			CalculateTotalQualityPoints();
		}

		private void CalculateBuiltInBookcasePoints() {
			_builtInBookcaseQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int numBookcases = _upDownBuiltInBookcases.Value;
			int yearBlt = _upDownYearBuilt.Value;

			// Bookcases earn 2 points each from 1940 on and 1 point before, whatever the style.
			if(yearBlt >= 1940) {
				maxPointsPerOccurance = _isCondo ? 2 : 2;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = _isCondo ? 1 : 1;
			}
			_builtInBookcaseQualityPoints = maxPointsPerOccurance * numBookcases;

			CalculateTotalQualityPoints();
		}

		private void CalculateWalkInClosetPoints() {
			_walkInClosetQualityPoints = 0;
			int maxPointsForOne = 0;
			int maxPointsForSubsequent = 0;
			int numClosets = _upDownWalkInClosets.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				if(_isCondo) {
					maxPointsForOne = 2;
					maxPointsForSubsequent = 2;
				} else {
					maxPointsForOne = 1;
					maxPointsForSubsequent = 2;
				}
			} else if(yearBlt < 1940) {
				if(_isCondo) {
					maxPointsForOne = 2;
					maxPointsForSubsequent = 2;
				} else {
					maxPointsForOne = 1;
					maxPointsForSubsequent = 2;
				}
			}

			// The first closet earns maxPointsForOne and each further closet earns
			// maxPointsForSubsequent. A non-condo with 3 closets gets 1 + 2×2 = 5, and a condo
			// gets 2 + 2×2 = 6. Zero closets give 0.
			if(numClosets >= 1) {
				_walkInClosetQualityPoints = maxPointsForOne;
				numClosets--;
			}

			_walkInClosetQualityPoints += (maxPointsForSubsequent * numClosets);

			CalculateTotalQualityPoints();
		}

		private void CalculateOrnateStaircasePoints() {
			_ornateStaircaseQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int ornateStairs = _upDownOrnateStaircases.Value;
			int yearBlt = _upDownYearBuilt.Value;

			// Staircases earn 3 points for a condo or 4 otherwise from 1940 on; before 1940, 2 for
			// a condo or 4 otherwise.
			if(yearBlt >= 1940) {
				maxPointsPerOccurance = _isCondo ? 3 : 4;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = _isCondo ? 2 : 4;
			}
			_ornateStaircaseQualityPoints = maxPointsPerOccurance * ornateStairs;

			CalculateTotalQualityPoints();
		}

		private void CalculateCentralVacuumSystemPoints() {
			_centralVacuumSystemQualityPoints = 0;
			int maxPointsPerOccurance = 0;
			int vacuums = _upDownCentralVacuumSystems.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerOccurance = 1;
			} else if(yearBlt < 1940) {
				maxPointsPerOccurance = 1;
			}

			// One point per system in either year branch.
			_centralVacuumSystemQualityPoints = maxPointsPerOccurance * vacuums;
			CalculateTotalQualityPoints();
		}

		private void CalculateCrownMoldingPoints() {
			_crownMoldingQualityPoints = 0f;
			float maxPointsPerRoom = 0f;
			int crownMolding = _upDownCrownMoldings.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerRoom = .25f;
			} else if(yearBlt < 1940) {
				maxPointsPerRoom = .25f;
			}
			// 0.25 per room, so 6 rooms give 1.5 points.
			_crownMoldingQualityPoints = maxPointsPerRoom * crownMolding;

			CalculateTotalQualityPoints();
		}

		private void CalculateExposedBeamPoints() {
			_exposedBeamQualityPoints = 0f;
			float maxPointsPerRoom = 0f;
			int exposedbeam = _upDownExposedBeams.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerRoom = .1f;
			} else if(yearBlt < 1940) {
				maxPointsPerRoom = .1f;
			}
			// 0.1 per room, so 10 rooms give 1 point.
			_exposedBeamQualityPoints = maxPointsPerRoom * exposedbeam;

			CalculateTotalQualityPoints();
		}

		private void CalculateEightFootDoorPoints() {
			_eightFootDoorQualityPoints = 0f;
			float maxPointsPerDoor = 0f;
			int eightFootDoors = _upDownEightFootDoors.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerDoor = .25f;
			} else if(yearBlt < 1940) {
				maxPointsPerDoor = .25f;
			}
			// 0.25 per door, so 4 doors give 1 point.
			_eightFootDoorQualityPoints = maxPointsPerDoor * eightFootDoors;

			CalculateTotalQualityPoints();
		}

		private void CalculateArchTopDoorPoints() {
			_archTopDoorQualityPoints = 0f;
			float maxPointsPerDoor = 0f;
			int archTopDoors = _upDownArchTopDoors.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerDoor = .25f;
			} else if(yearBlt < 1940) {
				maxPointsPerDoor = .25f;
			}
			_archTopDoorQualityPoints = maxPointsPerDoor * archTopDoors;

			CalculateTotalQualityPoints();
		}

		private void CalculateTransomWindowPoints() {
			_transomWindowQualityPoints = 0f;
			float maxPointsPerWindow = 0f;
			int transomWindows = _upDownTransomWindows.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerWindow = .1f;
			} else if(yearBlt < 1940) {
				maxPointsPerWindow = .1f;
			}
			// 0.1 per window.
			_transomWindowQualityPoints = maxPointsPerWindow * transomWindows;

			CalculateTotalQualityPoints();
		}

		private void CalculateResJettedTubPoints() {
			_resJettedTubQualityPoints = 0f;
			float maxPointsPerTub = 0f;
			int tubs = _upDownResJettedTubs.Value;
			int yearBlt = _upDownYearBuilt.Value;

			if(yearBlt >= 1940) {
				maxPointsPerTub = 1f;
			} else if(yearBlt < 1940) {
				maxPointsPerTub = 1f;
			}
			// One point per tub. Condo tubs are scored separately at 2 each by
			// CalculateJettedTubPoints, and both fields enter the total.
			_resJettedTubQualityPoints = maxPointsPerTub * tubs;

			CalculateTotalQualityPoints();
		}

		private void CalculateTotalQualityPoints() {
			_totalQualityPoints = 0;

			// The int fields are promoted to float and added to the fractional feature scores.
			_totalQualityPoints = _sfQualityPoints +
				_foundationShapeQualityPoints +
				_roofingQualityPoints + 
				_exteriorWallFinishQualityPoints +
				_additionalMoldingsQualityPoints +
				_floorCoveringQualityPoints +
				_countertopQualityPoints +
				_averageCeilingHeightQualityPoints +
				_cofferedCeilingQualityPoints +
				_vaultedCeilingQualityPoints +
				_twoStoryCeilingQualityPoints +
				_jettedTubQualityPoints +
				_masonryFireplaceQualityPoints +
				_customMasonryFireplaceQualityPoints +
				_zeroClearanceFireplaceQualityPoints +
				_builtInBookcaseQualityPoints +
				_walkInClosetQualityPoints +
				_ornateStaircaseQualityPoints +
				_centralVacuumSystemQualityPoints +
				_crownMoldingQualityPoints +
				_exposedBeamQualityPoints +
				_eightFootDoorQualityPoints +
				_archTopDoorQualityPoints +
				_transomWindowQualityPoints +
				_resJettedTubQualityPoints;

			// The total is capped at 60, so a raw sum of 63.5 is stored as 60 and grades as
			// premium.
			if(_totalQualityPoints > 60) {
				_totalQualityPoints = 60;
			}

			GetOverallQuality();
		}

		private void GetOverallQuality() {
			OVERALL_QUALITY resOQ;

			// Premium is 50.1 and above, custom 38.1, above average 26.1, standard 12.1, and
			// economy anything from 0. A gap between bands falls to the lower grade, so 38.05
			// grades above average. Only a negative total yields the unknown grade.
			if(_totalQualityPoints >= 50.1f) {
				resOQ = OVERALL_QUALITY.OVERALL_QUALITY_PREMIUM;
			} else if(_totalQualityPoints >= 38.1f) {
				resOQ = OVERALL_QUALITY.OVERALL_QUALITY_CUSTOM;
			} else if(_totalQualityPoints >= 26.1f) {
				resOQ = OVERALL_QUALITY.OVERALL_QUALITY_ABOVE_AVERAGE;
			} else if(_totalQualityPoints >= 12.1f) {
				resOQ = OVERALL_QUALITY.OVERALL_QUALITY_STANDARD;
			} else if(_totalQualityPoints >= 0) {
				resOQ = OVERALL_QUALITY.OVERALL_QUALITY_ECONOMY;
			} else {
				resOQ = OVERALL_QUALITY.OVERALL_QUALITY_UNKOWN;
			}

			// The grade's enum value indexes the point system's name list. The unknown grade shows
			// empty text, which SaveOverallQuality then matches against no quality.
			string text = (resOQ == OVERALL_QUALITY.OVERALL_QUALITY_UNKOWN) ? string.Empty : QualityWizardPointSystem.OverallQualityResNames[(int) resOQ];
			if(_lblQuality.Text != text) {
				_lblQuality.Text = text;
			}
		}

		/// <summary>
		/// Returns the Qwp weight of the first question in the section whose tag equals the combo's
		/// selected tag, or 0 when no question tag matches.
		/// </summary>
		private int GetSectionQualityPoints(int sectionIndex, [NotNull] ComboBox comboBox, [NotNull] List<KeyValuePair<int, string>> tagList) {
			string tag = GetSelectedTag(comboBox, tagList);

			Questions questions = _pXVData.GetQuestions(sectionIndex);
			var filterPairSet = new ABPairSet();
			int numQuestions = questions.Count;

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[sectionIndex]);

			for(int questionIndex = 0; questionIndex < numQuestions; questionIndex++) {
				Question q = questions[questionIndex];
				string qTag = q.Tag;

				if(String.Compare(qTag, tag) == 0) {
					return q.Qwp;
				}
			}

			return 0;
		}

		/// <summary>
		/// Finds the entry whose Key equals the combo's SelectedIndex. No selection or no matching
		/// entry returns the empty string.
		/// </summary>
		private static string GetSelectedTag([NotNull] ListControl comboBox, [NotNull] IEnumerable<KeyValuePair<int, string>> tagList) {
			int selectedIndex = comboBox.SelectedIndex;

			foreach(KeyValuePair<int, string> entry in tagList) {
				if(entry.Key == selectedIndex) {
					return entry.Value;
				}
			}

			return "";
		}
		
		/// <summary>
		/// Save the data in memory to the permanent data source.
		/// </summary>
		public void SaveData(bool clearPicklists) {
			// Writes everything under a wait indicator. The clearPicklists argument plays no part
			// in the save.
			using(new WaitIndicator()) {
				SaveQualityWizard();
			}
		}

		/// <summary>
		/// Scores are not recomputed here. SaveOverallQuality reads the grade label and
		/// SaveQualityPoints reads the last computed total.
		/// </summary>
		private void SaveQualityWizard() {
			SaveYearBuilt();
			SaveSquareFootage();

			SaveFoundationShape();
			SaveRoofCoverings();
			SaveExteriorWallFinishes();
			SaveAdditionalMoldings();
			SaveFloorCoverings();
			SaveCountertops();
			SaveAverageCeilingHeight();
			SaveCofferedCeilings();
			SaveVaultedCeilings();
			Save2StoryCeilings();
			SaveMasonryFireplaces();
			SaveZeroClearanceFireplaces();
			SaveCustomMasonryFireplaces();
			SaveBuiltInBookcases();
			SaveWalkInClosets();
			SaveOrnateStaircases();
			SaveCentralVacuumSystems();
			SaveCrownMoldings();
			SaveExposedBeams();
			SaveEightFootDoors();
			SaveArchTopDoors();
			SaveTransomWindows();
			SaveJettedTubs();
			SaveOverallQuality();
			SaveQualityPoints();
		}

		/// <summary>
		/// Writes 100 for the question matching the selected tag and 0 for every other question in
		/// the section. For example, with tags A, B and C and B selected, the result is A=0, B=100,
		/// C=0. With no selection every tag gets 0.
		/// </summary>
		private void SaveQuestionSection(int sectionIndex, [NotNull] ComboBox comboBox, [NotNull] List<KeyValuePair<int, string>> tagList) {
			string tag = GetSelectedTag(comboBox, tagList);

			Questions questions = _pXVData.GetQuestions(sectionIndex);
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();
			int numQuestions = questions.Count;

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[sectionIndex]);

			for(int questionIndex = 0; questionIndex < numQuestions; questionIndex++) {
				Question q = questions[questionIndex];
				string qTag = q.Tag;

				int value = String.Compare(qTag, tag) == 0 ? 100 : 0;
				var pair = new ABPair(qTag, (object) value);
				xpertVars.SaveAnswer(filterPairSet, pair);
			}
		}

		private void SaveYearBuilt() {
			int bldRes = _upDownYearBuilt.Value;

			_pXVData.PutYearBuilt(bldRes);
			// The loaded and new years are passed together so the data object can compare them
			// when reapplying foundation defaults.
			_pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedYearBuilt, bldRes);

			var nowDate = new XWDateTime(true);
			int nowYear = nowDate.Year;
			// Actual age is the current year minus the year built, so a home built 20 years ago
			// gets 20. The effective age follows it only when the user has not edited the
			// effective age.
			int actualAge = nowYear - bldRes;

			_pXVData.ACVActualAge = actualAge;
			if(!_pXVData.ACVEffectiveAgeEdited) {
				_pXVData.ACVEffectiveAge = actualAge;
			}
		}

		private void SaveSquareFootage() {
			int bldRes = _upDownSquareFootage.Value;

			_pXVData.PutUserDefinedTotalSF(bldRes);
			// An area above 0 marks the square footage as known. The loaded and new values go to
			// PutReapplyStyleDefaults.
			_pXVData.SFKnown = (bldRes > 0);
			_pXVData.PutReapplyStyleDefaults(_pXVData.GetLoadedSquareFootage, bldRes);
		}

		private void SaveFoundationShape() {
			if(_cmbFoundationShape != null) {
				SaveQuestionSection(_pXVData.FoundationShapeQuestionSection, _cmbFoundationShape, _foundationTags);
			}
		}

		private void SaveRoofCoverings() {
			if(_cmbRoofCovering != null) {
				SaveQuestionSection((int) XVDataRes.ResQuestSection.RoofCovering, _cmbRoofCovering, _roofTags);
			}
		}

		private void SaveExteriorWallFinishes() {
			if(_cmbExteriorWallFinish != null) {
				SaveQuestionSection((int) XVDataRes.ResQuestSection.ExteriorWallFinish, _cmbExteriorWallFinish, _exteriorWallFinishTags);
			}
		}

		private void SaveAdditionalMoldings() {
			// Stores the selected index, which LoadAdditionalMoldings later uses directly as the
			// item index.
			_pXVData.PutAdditionalMoldings(_cmbAdditionalMoldings.SelectedIndex);
		}

		/// <summary>
		/// Clears every covering, then writes carpet at 100 when carpet itself is chosen. Otherwise
		/// carpet is written at 70 and the chosen covering at 30. With no selection only carpet 70
		/// is written. This matches the rule IsStandardTag applies on load.
		/// </summary>
		private void SaveFloorCoverings() {
			ClearFloorCoveringValues();

			if(_cmbFloorCovering != null) {
				string tag = GetSelectedTag(_cmbFloorCovering, _floorCoveringTags);

				if(string.Equals(tag, TAG_CARPET_FLOOR_COVERING)) {
					SaveFloorCoveringValue(TAG_CARPET_FLOOR_COVERING, 100);
					return;
				}

				SaveFloorCoveringValue(TAG_CARPET_FLOOR_COVERING, 70);

				if(!String.IsNullOrEmpty(tag)) {
					SaveFloorCoveringValue(tag, 30);
				}
			}
		}

		/// <summary>
		/// Sets all the values for all floor coverings to 0.
		/// </summary>
		private void ClearFloorCoveringValues() {
			// Writes 0 for every floor covering tag into each qualifying room and into the profile
			// answers.
			Questions questions = _pXVData.GetQuestions((int) XVDataRes.ResQuestSection.FloorCovering);
			ABSymbolTree3Doc profileXpert = _pXVData.EstData.Info.XpertVars;
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			var filterPairSet = new ABPairSet();
			int numQuestions = questions.Count;

			rooms.ExcludeAttachedAndGarages();
			rooms.MarkAll(rps);
			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.FloorCovering]);

			for(int questionIndex = 0; questionIndex < numQuestions; questionIndex++) {
				Question q = questions[questionIndex];
				string tag = q.Tag;
				var pair = new ABPair(tag, (object) 0);

				if(rooms.GetFirst(room)) {
					do {
						// A room qualifies when it is not an attached type and its floor covering
						// section is not marked edited, so rooms edited on their own keep their
						// answers.
						if(!GroupingRoutines.IsAttachedType(room.Type) && !room.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.FloorCovering)) {
							ABSymbolTree3Doc roomXpert = room.XpertVars;
							roomXpert.SaveAnswer(filterPairSet, pair);
						}
					} while(rooms.GetNext(room, room));
				}
				
				profileXpert.SaveAnswer(filterPairSet, pair);
			}
		}

		/// <summary>
		/// Writes a single tag's value into the same qualifying rooms as ClearFloorCoveringValues,
		/// and then into the profile answers.
		/// </summary>
		private void SaveFloorCoveringValue([NotNull]string tag, int valueToSave) {
			ABSymbolTree3Doc profileXpert = _pXVData.EstData.Info.XpertVars;

			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			var filterPairSet = new ABPairSet();

			rooms.ExcludeAttachedAndGarages();
			rooms.MarkAll(rps);
			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.FloorCovering]);

			var pair = new ABPair(tag, (object) valueToSave);

			if(rooms.GetFirst(room)) {
				do {
					if(!GroupingRoutines.IsAttachedType(room.Type) && !room.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.FloorCovering)) {
						ABSymbolTree3Doc roomXpert = room.XpertVars;
						roomXpert.SaveAnswer(filterPairSet, pair);
					}
				} while(rooms.GetNext(room, room));
			}

			profileXpert.SaveAnswer(filterPairSet, pair);
		}

		private void SaveCountertops() {
			if(_cmbCountertopMaterial != null) {
				string tag = GetSelectedTag(_cmbCountertopMaterial, _countertopMaterialTags);
				// The selection is stored every time, because LoadCountertops falls back to this
				// value when no kitchen room exists.
				_pXVData.QualityWizardKitchenCountertopMaterial = tag;

				// are we actually changing the value?
				if(String.Equals(_initialCountertop, tag)) {
					return;
				}

				ClearCountertopValues();

				if(!string.IsNullOrEmpty(tag)) { 
					SaveCountertopValue(tag, 100);
				}
			}
		}

		/// <summary>
		/// Zeroes every countertop tag in kitchen rooms whose countertop section is not marked
		/// edited. Profile answers are not touched.
		/// </summary>
		private void ClearCountertopValues() {
			Questions questions = _pXVData.GetQuestions((int) XVDataRes.ResQuestSection.CounterVanityTops);
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			var filterPairSet = new ABPairSet();
			int numQuestions = questions.Count;

			rooms.ExcludeAttachedAndGarages();
			rooms.MarkAll(rps);
			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.CounterVanityTops]);

			for(int questionIndex = 0; questionIndex < numQuestions; questionIndex++) {
				Question q = questions[questionIndex];
				string tag = q.Tag;
				var pair = new ABPair(tag, (object) 0);

				if(rooms.GetFirst(room)) {
					do {
						if(room.Type == GroupingType.Kitchen) {
							if(!room.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.CounterVanityTops)) {
								ABSymbolTree3Doc roomXpert = room.XpertVars;
								roomXpert.SaveAnswer(filterPairSet, pair);
							}
						}
					} while(rooms.GetNext(room, room));
				}
			}
		}

		/// <summary>
		/// Writes one tag's value into kitchen rooms whose countertop section is not marked edited.
		/// </summary>
		private void SaveCountertopValue([NotNull] string tag, int valueToSave) {
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			var filterPairSet = new ABPairSet();

			rooms.ExcludeAttachedAndGarages();
			rooms.MarkAll(rps);
			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int) XVDataRes.ResQuestSection.CounterVanityTops]);

			var pair = new ABPair(tag, (object) valueToSave);

			if(rooms.GetFirst(room)) {
				do {
					if(room.Type == GroupingType.Kitchen) {
						if(!room.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.CounterVanityTops)) {
							ABSymbolTree3Doc roomXpert = room.XpertVars;
							roomXpert.SaveAnswer(filterPairSet, pair);
						}
					}
				} while(rooms.GetNext(room, room));
			}
		}

		private void SaveAverageCeilingHeight() {
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			// Item 0 maps to 8, item 1 to 9 and item 2 to 10. With no selection nothing is written
			// at all.
			double newCeilingHeight = 8;

			rooms.MarkAll(rps);

			switch(_cmbAverageWallHeight.SelectedIndex) {
				case 0: 
					newCeilingHeight = 8;
					break;
				case 1:
					newCeilingHeight = 9;
					break;
				case 2:
					newCeilingHeight = 10;
					break;
			}

			if(_cmbAverageWallHeight.SelectedIndex == 0 || _cmbAverageWallHeight.SelectedIndex == 1 ||
			   _cmbAverageWallHeight.SelectedIndex == 2) {
				if(rooms.GetFirst(room)) {
					do {
						// A room whose type is marked edited keeps its own height, which is how
						// walk-in closets the user changed are protected.
						if(rps.IsMarked(room.ID) && !_pXVData.GetRoomTypeEdited(room.Type)) {
							room.PutListRoomHeight(newCeilingHeight);
						}
					} while(rooms.GetNext(room, room));
				}

				// The chosen height is also stored on the data object as a whole number.
				_pXVData.AverageWallHeightNotFromRooms = (int) newCeilingHeight;
			}
		}

		private void SaveMasonryFireplaces() {
			int savedCount = _upDownMasonryFireplaces.Value;
			SaveFireplaces(savedCount, _loadedMasonryFireplaceCount, "FIR");
		}

		private void SaveZeroClearanceFireplaces() {
			int savedCount = _upDownZeroClearanceFireplaces.Value;
			SaveFireplaces(savedCount, _loadedZeroClearanceFireplaceCount, "ZFIR");
		}

		private void SaveCustomMasonryFireplaces() {
			int savedCount = _upDownCustomMasonryFireplaces.Value;
			SaveFireplaces(savedCount, _loadedCustomMasonryFirplaceCount, "FIRC");
		}

		/// <summary>
		/// When the spinner exceeds the loaded count, new fireplace entries are appended. When it
		/// falls short, matching entries are removed and later indexes are renumbered. In either
		/// case the spinner count is finally saved as the tag's profile answer. For example, loaded
		/// 1 and saved 3 appends two entries, while loaded 3 and saved 1 removes two.
		/// </summary>
		private void SaveFireplaces(int savedCount, int loadedCount, [NotNull] string fireplaceTag) {
			if(savedCount > loadedCount) {
				string fireplaceType = "";
				var filterPairSet = new ABPairSet();
				Questions fireplaceList = _pXVData.GetQuestions((int) XVDataRes.ResQuestSection.Fireplaces);
				int numFireplaces = fireplaceList.Count;
				string fireplaceTypeList = "";

				XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Fireplaces]);

				for(int fpIndex = 0; fpIndex < numFireplaces; fpIndex++) {
					string standardizedFireplaceDesc = fireplaceList[fpIndex].Desc;

					// Builds a comma-separated list of all fireplace descriptions, and picks the
					// description of the question whose tag matches fireplaceTag as the new
					// entries' type.
					if(fpIndex != 0) {
						fireplaceTypeList += ",";
					}
						
					fireplaceTypeList += standardizedFireplaceDesc;

					string standardizedFireplaceTag = fireplaceList[fpIndex].Tag;

					if(standardizedFireplaceTag == fireplaceTag) {
						fireplaceType = standardizedFireplaceDesc;
					}
				}

				var filterImpactPairSet = new ABPairSet();
				Questions impactFireplaceList = _pXVData.GetQuestions((int) XVDataRes.ResQuestSection.Fireplaces);
				ABSymbolTree3Doc userProfileXpert = _pXVData.EstData.Info.XpertVars;
				int numImpactFps = impactFireplaceList.Count;

				string optionGroups = "";
				string optionDescs = "";
				string optionTags = "";
				string optionValues = "";

				XVDataRes.CreateSectionFilter(filterImpactPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Fireplaces]);

				// Builds parallel comma-separated lists of each option's group, description, tag
				// and current profile value, truncated to an int. Every new entry carries these
				// same lists.
				for(int optionIndex = 0; optionIndex < numImpactFps; optionIndex++) {
					if(optionIndex != 0) {
						optionGroups += ",";
						optionDescs += ",";
						optionTags += ",";
						optionValues += ",";
					}
					
					string group = impactFireplaceList[optionIndex].Group;
					string desc = impactFireplaceList[optionIndex].Desc;
					string tag = impactFireplaceList[optionIndex].Tag;

					optionGroups += group;
					optionDescs += desc;
					optionTags += tag;

					// get the value for this option
					var optionPair = new ABPair(tag, (object) 0);
					userProfileXpert.GetAnswer(filterImpactPairSet, optionPair);
					double doubleValue = optionPair.Answer.GetDouble();
					var intValue = (int) doubleValue;
					optionValues += intValue.ToString();
				}

				for(int i = 0; i < savedCount - loadedCount; i++) {
					XVDoc newXvDoc = _pXVData.NewXVDoc;
					XVFireplacesDoc fireplaces = newXvDoc.Fireplaces;
					var fireplace = new XVFireplaceDoc {
						FireplaceTypes = fireplaceTypeList,
						OptionGroups = optionGroups,
						OptionDescs = optionDescs,
						OptionTags = optionTags,
						OptionValues = optionValues,
						FireplaceType = fireplaceType,
						MoreDetailShowing = false
					};

					// Each entry's index is the count before it is added, so with contiguous
					// existing indexes the new entries continue the sequence.
					int index = fireplaces.Count;
					fireplace.FireplaceIndex = index;
					fireplaces.Add(fireplace);
				}
			} else if(savedCount < loadedCount) {
				for(int i = 0; i < loadedCount - savedCount; i++) {
					XVDoc newXvDoc = _pXVData.NewXVDoc;
					XVFireplacesDoc fireplaces = newXvDoc.Fireplaces;
					var filterPairSet = new ABPairSet();
					Questions fireplaceList = _pXVData.GetQuestions((int) XVDataRes.ResQuestSection.Fireplaces);
					int numFireplaces = fireplaceList.Count;

					XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Fireplaces]);

					string fireplaceType = "";

					for(int fpIndex = 0; fpIndex < numFireplaces; fpIndex++) {
						string standardizedFireplaceTag = fireplaceList[fpIndex].Tag;

						if(standardizedFireplaceTag == fireplaceTag) {
							string standardizedFireplaceDesc = fireplaceList[fpIndex].Desc;
							fireplaceType = standardizedFireplaceDesc;
							break;
						}
					}

					XVFireplaceDoc xve = null;

					// Each pass removes at most one entry whose type equals the description for
					// fireplaceTag. When none matches, that pass removes nothing.
					if(fireplaces.GetFirst(out xve)) {
						do {
							string xveType = xve.FireplaceType;
							
							if(xveType == fireplaceType) {
								// remove index of given xve
								int savedIndex = xve.FireplaceIndex;
								fireplaces.Remove(xve);

								// decrease index of any subsequent ones
								if(!fireplaces.GetFirst(out xve)) {
									break;
								}

								do {
									int otherIndex = xve.FireplaceIndex;

									if(otherIndex > savedIndex) {
										xve.FireplaceIndex = otherIndex - 1;
									}
								} while(fireplaces.GetNext(xve, out xve));

								break;
							}
						} while(fireplaces.GetNext(xve, out xve));
					}
				}
			}

			// save the count
			var profileFireplaceFilter = new ABPairSet();
			ABSymbolTree3Doc profileFireplaceInfo = _pXVData.EstData.Info.XpertVars;

			XVDataRes.CreateSectionFilter(profileFireplaceFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Fireplaces]);

			// The count is saved in every case, including when it did not change.
			var pair = new ABPair(fireplaceTag, (object) savedCount);
			profileFireplaceInfo.SaveAnswer(profileFireplaceFilter, pair);
		}

		private void SaveBuiltInBookcases() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.InteriorFeatures]);

			int bldRes = _upDownBuiltInBookcases.Value;
			var pair = new ABPair("BB", (object) bldRes);
			xpertVars.SaveAnswer(filterPairSet, pair);
		}

		/// <summary>
		/// The closet rooms are counted again at save time. Only the difference is applied: 2 rooms
		/// with the spinner at 5 adds 3, and with the spinner at 0 deletes 2.
		/// </summary>
		private void SaveWalkInClosets() {
			int bldRes = _upDownWalkInClosets.Value;

			AssignValuationWalkInClosetCount();

			// are we adding walk-in closets?
			if(_valuationWalkInClosetCount < bldRes) {
				int closetsToAdd = bldRes - _valuationWalkInClosetCount;
				AddWalkInClosets(closetsToAdd);
			} else if(_valuationWalkInClosetCount > bldRes) {
				int closetsToDelete = _valuationWalkInClosetCount - bldRes;
				DeleteWalkInClosets(closetsToDelete);
			}
		}

		private void SaveCrownMoldings() {
			// Stores the spinner count, which LoadCrownMoldings falls back to when no room reports
			// the feature.
			_pXVData.NumCrownMolding = _upDownCrownMoldings.Value;
		}

		private void SaveExposedBeams() {
			_pXVData.NumExposedBeams = _upDownExposedBeams.Value;
		}

		private void SaveEightFootDoors() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.InteriorFeatures]);

			int bldRes = _upDownEightFootDoors.Value;
			var pair = new ABPair("8", (object) bldRes);
			xpertVars.SaveAnswer(filterPairSet, pair);
		}

		private void SaveArchTopDoors() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.InteriorFeatures]);

			int bldRes = _upDownArchTopDoors.Value;
			var pair = new ABPair("ARC", (object) bldRes);
			xpertVars.SaveAnswer(filterPairSet, pair);
		}

		private void SaveTransomWindows() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.InteriorFeatures]);

			int bldRes = _upDownTransomWindows.Value;
			var pair = new ABPair("TRN", (object) bldRes);
			xpertVars.SaveAnswer(filterPairSet, pair);
		}

		private void SaveJettedTubs() {
			// The same IsCondoBWI test used at load picks which spinner's value is stored.
			_pXVData.NumJettedTubs = _pXVData.IsCondoBWI ? _upDownCondoJettedTubs.Value : _upDownResJettedTubs.Value;
		}

		private void SaveCofferedCeilings() {
			_pXVData.NumCofferedCeilings = _upDownCofferedCeilings.Value;
		}

		private void SaveVaultedCeilings() {
			_pXVData.NumVaultedCeilings = _upDownVaultedCeilings.Value;
		}

		private void Save2StoryCeilings() {
			_pXVData.NumTwoStoryCeilings = _upDown2StoryCeilings.Value;
		}

		/// <summary>
		/// Each new room takes the next available ID, is typed as a walk-in closet, takes its code
		/// and description from the group name, and is marked not below grade before InitializeRoom
		/// runs. The first-ever and first-for-rooms flags are true only for the first room of this
		/// call. The rooms object is created inside the loop, after the previous iteration's Add.
		/// </summary>
		private void AddWalkInClosets(int numberOfRoomsToAdd) {
			var firstEver = true;
			var firstForRooms = true;

			for(int i = 0; i < numberOfRoomsToAdd; i++) {
				var rooms = new XVRoomsDoc(_pXVData.XVRooms);
				var room = new XVRoomDoc();
				int newID = rooms.NextAvailID;

				room.XVRooms = _pXVData.XVRooms;
				room.ID = newID;
				room.Type = GroupingType.WalkInCloset;
				string groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.WalkInCloset);
				room.SetCodeAndDesc(groupName, _pXVWrit.GetEDPL().ED.Xm8Tables.GroupCode, newID, _pXVWrit.Translator);
				room.BelowGrade = false;

				_pXVData.InitializeRoom(room, false, firstEver, firstForRooms);

				firstEver = false;
				firstForRooms = false;

				// New closets get size 2 and the sequence number after the highest existing size-2
				// closet.
				room.RoomSize = 2;
				room.SequenceNum = GetNextLargeWalkInClosetSequenceNumber();

				var gr = new GroupingRoutines();
				room.RoomSummaryGroup = gr.GetDBNamePlural(GroupingType.WalkInCloset);

				rooms.Add(room);
			}
		}

		/// <summary>
		/// Returns one past the highest sequence number among size-2 closets, or 1 when there are
		/// none. For example, size-2 closets numbered 1 and 3 give 4 in either visiting order.
		/// </summary>
		private int GetNextLargeWalkInClosetSequenceNumber() {
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			rooms.MarkAll(rps);

			// 1 is minimum value so we start here
			int sequenceNumber = 1;

			if(rooms.GetFirst(room)) {
				do {
					if(room.Type == GroupingType.WalkInCloset) {
						int closetSize = room.RoomSize;
						int tempSequence = room.SequenceNum;

						if(closetSize == 2 && tempSequence >= sequenceNumber) {
							// we will make it new the last one + 1
							sequenceNumber = tempSequence + 1;
						}
					}
				} while(rooms.GetNext(room, room));
			}

			return sequenceNumber;
		}

		/// <summary>
		/// IDs are bucketed by size into arrays indexed by sequence minus 1. The deletion order is
		/// small closets from the highest sequence down, then medium, large and extra large, and
		/// the first numberOfRoomsToDelete IDs are deleted. For example, small closets 1 and 2 plus
		/// a large closet 1, deleting two, removes small 2 and then small 1.
		/// </summary>
		private void DeleteWalkInClosets(int numberOfRoomsToDelete) {
			// get existing walk-in closets
			int slotCount = GetMaxWalkInClosetSequenceNumber();
			var smallWalkInClosetIDs = new int[slotCount];
			var mediumWalkInClosetIDs = new int[slotCount];
			var largeWalkInClosetIDs = new int[slotCount];
			var extraLargeWalkInClosetIDs = new int[slotCount];

			PopulateWalkInClosetIDArrays(smallWalkInClosetIDs, mediumWalkInClosetIDs, largeWalkInClosetIDs, extraLargeWalkInClosetIDs);

			// Sized by the closet count that SaveWalkInClosets has just refreshed, which is also
			// the most IDs the buckets can hold.
			var orderOfIDsToDelete = new int[_valuationWalkInClosetCount];

			PopulateOrderOfIDsToDeleteArray(orderOfIDsToDelete, smallWalkInClosetIDs, mediumWalkInClosetIDs, largeWalkInClosetIDs, extraLargeWalkInClosetIDs);

			// delete them, starting with the small ones at the highest sequence 
			// number and working our way down, then moving on to the larger sizes.
			for(int index = 0; index < numberOfRoomsToDelete; index++) {
				_pXVData.DeleteRoom(orderOfIDsToDelete[index]);
			}
		}

		/// <summary>
		/// Returns the highest sequence number among walk-in closets, or 0 when there are none. It
		/// is used as the length of each size bucket.
		/// </summary>
		private int GetMaxWalkInClosetSequenceNumber() {
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			rooms.MarkAll(rps);

			int maxSequence = 0;

			if(rooms.GetFirst(room)) {
				do {
					if(room.Type == GroupingType.WalkInCloset && room.SequenceNum > maxSequence) {
						maxSequence = room.SequenceNum;
					}
				} while(rooms.GetNext(room, room));
			}

			return maxSequence;
		}

		private void PopulateWalkInClosetIDArrays([NotNull] int[] smallIDs, [NotNull] int[] mediumIDs, [NotNull] int[] largeIDs, [NotNull] int[] extraLargeIDs) {
			var rooms = new XVRoomsDoc(_pXVData.XVRooms);
			var room = new XVRoomDoc();
			var rps = new GroupMarks();
			rooms.MarkAll(rps);

			if(rooms.GetFirst(room)) {
				do {
					GroupingType roomType = room.Type;

					if(roomType == GroupingType.WalkInCloset) {
						int size = room.RoomSize;
						int sequenceNumber = room.SequenceNum;
						int id = room.ID;

						// Sizes 0 to 3 go to their own bucket at position sequence minus 1, and
						// other sizes are ignored. A slot left at 0 counts as empty when the
						// delete order is built.
						switch(size) {
							case 0:
								smallIDs[sequenceNumber - 1] = id;
								break;
							case 1:
								mediumIDs[sequenceNumber - 1] = id;
								break;
							case 2:
								largeIDs[sequenceNumber - 1] = id;
								break;
							case 3:
								extraLargeIDs[sequenceNumber - 1] = id;
								break;
						}
					}
				} while(rooms.GetNext(room, room));
			}
		}

		/// <summary>
		/// Copies the non-zero IDs from each bucket, walking from the highest index down, in the
		/// order small, medium, large, extra large, into consecutive positions of the result.
		/// </summary>
		private static void PopulateOrderOfIDsToDeleteArray([NotNull] int[] orderOfIDsToDelete, [NotNull] int[] smallWalkInClosetIDs, [NotNull] int[] mediumWalkInClosetIDs, [NotNull] int[] largeWalkInClosetIDs, [NotNull] int[] extraLargeWalkInClosetIDs) {
			int j = 0;
			for(int i = smallWalkInClosetIDs.Length - 1; i >= 0; i--) {
				if(smallWalkInClosetIDs[i] != 0) {
					orderOfIDsToDelete[j] = smallWalkInClosetIDs[i];
					j++;
				}
			}

			for(int i = mediumWalkInClosetIDs.Length - 1; i >= 0; i--) {
				if(mediumWalkInClosetIDs[i] != 0) {
					orderOfIDsToDelete[j] = mediumWalkInClosetIDs[i];
					j++;
				}
			}

			for(int i = largeWalkInClosetIDs.Length - 1; i >= 0; i--) {
				if(largeWalkInClosetIDs[i] != 0) {
					orderOfIDsToDelete[j] = largeWalkInClosetIDs[i];
					j++;
				}
			}

			for(int i = extraLargeWalkInClosetIDs.Length - 1; i >= 0; i--) {
				if(extraLargeWalkInClosetIDs[i] != 0) {
					orderOfIDsToDelete[j] = extraLargeWalkInClosetIDs[i];
					j++;
				}
			}
		}

		private void SaveOrnateStaircases() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.HomeSystems]);

			int bldRes = _upDownOrnateStaircases.Value;
			var pair = new ABPair("OS", (object) bldRes);
			xpertVars.SaveAnswer(filterPairSet, pair);
		}

		private void SaveCentralVacuumSystems() {
			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.HomeSystems]);

			int bldRes = _upDownCentralVacuumSystems.Value;
			var pair = new ABPair("CV", (object) bldRes);
			xpertVars.SaveAnswer(filterPairSet, pair);
		}

		private void SaveOverallQuality() {
			string dispOverallQuality = _lblQuality.Text;
			// The label holds display text, so it is translated back into the stored description
			// before it is compared with the quality questions.
			string realOverallQuality = _pXVWrit.Translator.IHEldaVioDispToReal(dispOverallQuality, _pXVData.ProfileCode);

			Questions res1Qualities = _pXVData.GetQualities(false, true, false);

			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			var filterPairSet = new ABPairSet();
			int numQualities = res1Qualities.Count;

			XVDataRes.CreateSectionFilter(filterPairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Quality]);

			// The matching quality gets 100, becomes StructQuality and triggers a
			// foundation-defaults comparison against the quality loaded earlier. All others get 0.
			// When no description matches, every quality is set to 0 and StructQuality is left
			// unchanged.
			for(int i = 0; i < numQualities; i++) {
				string desc = res1Qualities[i].Desc;

				if(desc == realOverallQuality) {
					string tag = res1Qualities[i].Tag;

					var pair = new ABPair(tag, (object) 100);
					xpertVars.SaveAnswer(filterPairSet, pair);

					_pXVData.StructQuality = tag;
					_pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedQuality, tag);
				} else {
					string tag = res1Qualities[i].Tag;
					var pair = new ABPair(tag, (object) 0);
					xpertVars.SaveAnswer(filterPairSet, pair);
				}
			}
		}

		private void SaveQualityPoints() {
			// Stores the capped total from the last calculation.
			_pXVData.QualityPoints = _totalQualityPoints;
		}


		public void SetFocus() {
			_upDownYearBuilt.Focus();
		}

		/// <summary>
		/// Looks for the writer's focus control name only among the card's direct children, so
		/// controls nested inside the panels are not found. Controls[0] is the card, the only
		/// control this section adds to itself.
		/// </summary>
		public void SetFocusControl() {
			string setFocusControlName = _pXVWrit.GetFocusControlName();

			// the card holds the controls that can take the focus
			Control card = Controls[0];

			foreach(Control c in card.Controls) {
				string name = c.Name;

				if(name == setFocusControlName) {
					c.Focus();
					return;
				}
			}
		}

		private void toolTip1_Popup(object sender, PopupEventArgs e) {

		}
	}
}
