/*
 * Abstract WinForms control that shows and edits the structure questions of one building, either
 * the primary building or a secondary occupancy, in a commercial or an agricultural layout.
 * Initialize(XVData, ...) must run first: it stores the data and writer objects, copies the
 * secondary occupancy, and picks the mode, which sets which panels show, removes the other mode's
 * panels from the card and registers the mode's event handlers. LoadData then fills the controls
 * from XVData or the secondary occupancy document with the _onLoad flag raised, so change handlers
 * do not mark the estimate changed. SaveData writes the controls back only when the document
 * reports a change. ValidatePage reads the stored values, builds a PageErrorInfo chain and sets
 * ErrorProvider icons. Subclasses fill in the abstract load and save hooks and may override the
 * empty virtual ones; AdjustLayout stacks the visible panels from top to bottom whenever
 * visibility or size changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Core.MP;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data;

namespace XV.UI
{
	/// <summary>
	/// Summary description for StructureSection.
	/// </summary>
	public abstract class StructureSection : UserControl
	{
		#region Constants

		/// <summary>
		/// Padding added twice below the last stacked panel when AdjustLayout sizes the card and
		/// the control.
		/// </summary>
		private const int	SPACER = 5;
		/// <summary>
		/// Y position of the first stacked panel in AdjustLayout, which matches the designer
		/// position of the use panel.
		/// </summary>
		private const int	TOP = 25;
		/// <summary>
		/// Lowest story height accepted for a secondary occupancy dimensioned by "LWP";
		/// ValidateSecondaryOcc adds an error below it. It is a public static field, so a change
		/// affects every instance.
		/// </summary>
		public static int MIN_STORY_HEIGHT = 6;

		/// <summary>
		/// Control IDs stored in secondary occupancy errors. SetFocus(int, int) uses the same
		/// numbers, so 0 focuses the stories spinner, 4 the type of construction picklist and 13
		/// the number of units control.
		/// </summary>
		private const int SEC_OCC_STORIES = 0;
		private const int SEC_OCC_AVERAGE_STORY_HEIGHT = 1;
		private const int SEC_OCC_FOUNDATION = 2;
		private const int SEC_OCC_BELOW_GRADE_USE = 3;
		private const int SEC_OCC_SUPPORTING_WALLS = 4;
		private const int SEC_OCC_HEIGHT = 5;
		private const int SEC_OCC_YEAR_BUILT = 8;
		private const int SEC_OCC_FOUNDATION_SHAPE = 10;
		private const int SEC_OCC_STORY_HEIGHT = 12;
		private const int SEC_OCC_NUM_UNITS = 13;
		#endregion
		#region Fields

		/// <summary>
		/// ErrorProvider for problems with quality of construction totals
		/// </summary>
		public ErrorProvider _epQuality;
		/// <summary>
		/// Component for Structure Group Of Information
		/// </summary>
		public Card _crdStructure;

		/// <summary>
		/// Input the number of stories
		/// </summary>
		public AsymSpinner2 _upDownStories;

		/// <summary>
		/// Year Built - Selection Box
		/// </summary>
		public AsymSpinner2 _upDownYearBuilt;

		/// <summary>
		/// Type of Construction Selection Box
		/// </summary>
		public Picklist _pklstTypeOfConstruction;

		/// <summary>
		/// Emphasis labels need InitializeRichTextBox, which the constructor calls through
		/// InitializeEmphasisLabels once the designer code has created them.
		/// </summary>
		protected EmphasisLabel _lblYear;

		protected EmphasisLabel _lblNumberOfStories;

		protected EmphasisLabel _lblTypeOfConstruction;

		/// <summary>
		/// ErrorProvider for stories
		/// </summary>
		public ErrorProvider _epStories;

		/// <summary>
		/// Label for Foundation Type
		/// </summary>
		public Label _lblFoundationType;

		/// <summary>
		/// Choose the Foundation
		/// </summary>
		public Picklist			_pklstFoundation;

		/// <summary>
		/// Label for height
		/// </summary>
		private Label _lblHeight;

		/// <summary>
		/// Text Box to input the Height
		/// </summary>
		public AsymSpinner2	_upDownHeight;

		/// <summary>
		/// ErrorProvider for Height validation
		/// </summary>
		public ErrorProvider			_epHeight;

		/// <summary>
		/// Choose the number of Walls
		/// </summary>
		public ComboBox				_cmbNumberOfWalls;

		/// <summary>
		/// Label for No of Walls
		/// </summary>
		private Label _lblNumberOfWalls;

		/// <summary>
		/// Picklist for Loft
		/// </summary>
		public Picklist			_pklstLoft;

		/// <summary>
		/// ErrorProvider for Year Built
		/// </summary>
		public ErrorProvider			_epYearBuilt;

		/// <summary>
		/// Checkbox for Unfinished
		/// </summary>
		public CheckBox			_chkUnfinished;

		/// <summary>
		/// Choose the Foundation Shape
		/// </summary>
		public Label				_lblFoundationShape;

		/// <summary>
		/// Choose the Foundation Shape
		/// </summary>
		public ComboBox				_cmbFoundationShape;

		/// <summary>
		/// ErrorProvider for Foundation Shape
		/// </summary>
		public ErrorProvider			_epFoundationShape;

		private EmphasisLabel _lblAgrNumberOfStories;

		private EmphasisLabel _lblStoryHeight;

		private EmphasisLabel _lblAvgStoryHeight;

		/// <summary>
		/// ErrorProvider for story height
		/// </summary>
		public ErrorProvider			_epStoryHeight;

		/// <summary>
		/// Below Grade Use selection box
		/// </summary>
		public BelowGradeUse	_belowGradeUse;

		private EmphasisLabel _lblUseTitle;

		private EmphasisLabel _lblUse;

		/// <summary>
		/// Text Box to input the story height
		/// </summary>
		public AsymSpinner2 _upDownStoryHeight;

		/// <summary>
		/// Choose the number of stories
		/// </summary>
		public ComboBox _cmbNumberOfStories;

		/// <summary>
		/// ErrorProvider for basement quality
		/// </summary>
		public ErrorProvider _epBasementQuality;

		/// <summary>
		/// Text Box to input Avg Story Height
		/// </summary>
		public AsymSpinner2 _upDownAvgStoryHeight;

		/// <summary>
		/// ErrorProvider for Average Story Height
		/// </summary>
		public ErrorProvider _epAvgStoryHeight;

		protected LinkLabel _lnkESOSelectTypes;

		/// <summary>
		/// Number of units editor for commercial mode. SetupForAgricultural removes it from the
		/// card, and AdjustLayout stacks it only while ShowNumUnits is true.
		/// </summary>
		protected NumberOfUnits _numberOfUnits;
		private IContainer components = null;

		/// <summary>
		/// Each show flag below mirrors the Visible state of one panel. AdjustLayout reads the
		/// flags, not the panels, to decide what to stack.
		/// </summary>
		private bool _isCommercial;
		/// <summary>
		/// While true, AdjustLayout does nothing; SetSuspended sets it.
		/// </summary>
		private bool _suspended;
		private bool _showNumberOfWalls;
		private bool _showLoft;
		private bool _showNumberOfStories;
		private bool _showStoryHeight;
		private bool _showUnfinished;
		private bool _showBelowGradeUse;
		private bool _showHeightToEaves;
		private bool _showNumExtWalls;
		private bool _showFoundationShape;
		private bool _showFoundationType;
		private bool _showBelowGradeLevels;
		private bool _showDeepPilings;
		private bool _showDiaphragmSlurryWalls;
		private bool _showTypeOfConstruction;
		private bool _showAvgStoryHeight;
		private bool _showNumUnits;
		private bool _showStories;
		private bool _showYearBuilt;
		private bool _showUse;
		/// <summary>
		/// YearBuiltLeave blanks a year below this value. It stays 0 until SetWarningYear is
		/// called, so no non-negative year triggers the warning before then.
		/// </summary>
		public int _warningYear;
		protected bool _heightEdited;
		public CheckBox _chkLoftFinished;
		/// <summary>
		/// Foundation and type of construction snapshots. Initialize allocates them, and the Set...
		/// methods copy into them with Assign, so those setters must not run before Initialize.
		/// </summary>
		private ABSymbolTree3Doc _foundationWhenGotFocus;
		private ABSymbolTree3Doc _foundationWhenLostFocus;
		/// <summary>
		/// These two flags are static, so they are shared by every StructureSection, and each
		/// Initialize call resets them for all instances.
		/// </summary>
		private static bool _inFoundationLostFocus;
		private static bool _inTypeOfConstructionLostFocus;
		/// <summary>
		/// Raised for the whole of LoadData. Change handlers check it so that filling the controls
		/// is not counted as a user edit.
		/// </summary>
		private bool _onLoad;
		private XVData _pXVData;
		private XVWriter _pXVWrit;
		private bool _reloadingQuality;
		private bool _reloadingTypeOfConstruction;
		private ABSymbolTree3Doc _typeOfConstructionWhenGotFocus;
		/// <summary>
		/// Section number that LoadData marks as seen in XVData.
		/// </summary>
		private int _uiSectionSeen;
		/// <summary>
		/// Chooses the data source: when true, loads, saves and validation use
		/// _secondaryOccupancyDoc instead of the XVData fields.
		/// </summary>
		private bool _isSecondaryOccupancy;
		private bool _editingProfile;
		private bool _editingTypeOfConstruction;
		private Panel _pnlExteriorShell;
		private Panel _pnlUse;
		private Panel _pnlHeightToEaves;
		private Panel _pnlYearBuilt;
		private Panel _pnlLoft;
		private Panel _pnlAgrNumberOfStories;
		private Panel _pnlStoryHeight;
		private Panel _pnlStories;
		private Panel _pnlAvgStoryHeight;
		private Panel _pnlTypeOfConstruction;
		private Panel _pnlFoundationShape;
		private Panel _pnlNumExtWalls;
		protected Panel _pnlFoundationType;
		private Panel _pnlBelowGradeUse;
		private Label _lblBelowGradeUse;
		private Panel _pnlBelowGradeLevels;
		protected AsymSpinner2 _upDownBelowGradeLevels;
		protected EmphasisLabel _lblBelowGradeLevels;
		private Panel _pnlDeepPilings;
		protected CheckBox _cbDeepPilings;
		private Panel _pnlDiaphragmSlurryWalls;
		protected CheckBox _cbDiaphragmSlurryWalls;
		protected Panel _pnlSFDetailEdit;
		protected Label _lblSFDetailWindow;
		protected LinkLabel _lnkLblEditSFDetail;
		protected Label _lblAsteriskDesc;
		protected Label _lblBelowGradeLevelsAsterisk;
		protected Label _lblNumberOfStoriesAsterisk;
		protected Label _lblHalfBasementAsterisk;
		protected Label _lblBasementAsterisk;
		/// <summary>
		/// This instance's own copy of the secondary occupancy, made in Initialize. Saves go into
		/// it, not into the document the caller passed in.
		/// </summary>
		private XVSecondaryOccupancyDoc _secondaryOccupancyDoc;
		private bool _heightVisible = true;
		/// <summary>
		/// Stays true until a SaveData call with a changed document clears it. Until then, together
		/// with the results page not yet seen, most validation errors are recorded but no icons are
		/// shown.
		/// </summary>
		private bool _firstTime = true;

		#endregion
		#region Properties

		/// <summary>
		/// QualityTag and QualityQuestionSection are set only by Initialize and are not read
		/// anywhere else in this class.
		/// </summary>
		public string QualityTag { get; private set; }

		public int QualityQuestionSection { get; private set; }

		/// <summary>
		/// Last control that reported focus through a GotFocus handler of this section.
		/// </summary>
		public object CurrentFocusControl { get; private set; }

		/// <summary>
		/// Error texts come from the XVRS resource class, so they follow the active language.
		/// </summary>
		private static string ERROR_MESSAGE_AVG_STORY_HEIGHT
		{
			get { return XVRS.THE_AVERAGE_STORY_HEIGHT_IS_INVALIDDOT; }
		}

		private static string ERROR_MESSAGE_FOUNDATION_SHAPE
		{
			get { return XVRS.THE_FOUNDATION_SHAPE_WAS_NOT_SELECTEDDOT; }
		}

		private static string ERROR_MESSAGE_STORIES
		{
			get { return XVRS.THE_NUMBER_OF_STORIES_IS_INVALIDDOT; }
		}

		private static string ERROR_MESSAGE_FOUNDATION
		{
			get { return XVRS.THE_FOUNDATION_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT; }
		}

		private static string ERROR_MESSAGE_SUPPORTING_WALLS
		{
			get { return XVRS.THE_SUPPORTING_WALLS_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT; }
		}

		private static string ERROR_MESSAGE_YEAR_BUILT
		{
			get { return XVRS.THE_YEAR_BUILT_IS_INVALIDDOT; }
		}

		private static string ERROR_MESSAGE_BGU_100
		{
			get { return XVRS.ERROR_MESSAGE_BGU_100; }
		}

		private static string ERROR_MESSAGE_BGU_QUALITY
		{
			get { return XVRS.ERROR_MESSAGE_BGU_QUALITY; }
		}

		private static string ERROR_MESSAGE_INVALID_SECONDARY_OCCUPANCY_EAVE_HEIGHT
		{
			get { return XVRS.THE_EAVE_HEIGHT_IS_INVALIDDOT; }
		}

		private static string ERROR_MESSAGE_NUM_UNITS
		{
			get { return XVRS.THE_NUMBER_OF_UNITS_IS_INVALID; }
		}

		#endregion
		#region Abstract methods

		/// <summary>
		/// Hooks a subclass must supply. LoadData, SaveData and the change handlers call several of
		/// them in a fixed order, so each must work on the mode-specific controls that are still on
		/// the card.
		/// </summary>
		protected abstract bool OkayToPromptThatDataHasChanged(bool checkPurpose, bool checkAvgStoryHeight, bool checkQuality, bool checkFoundation, bool checkBasementQuality, bool checkTypeOfConstruction, bool checkSecondaryOccupancies);

		protected abstract void ClearQuestionSectionsEdited(bool clearFoundation, bool clearTypeOfConstruction, bool clearPropertySlope);

		protected abstract void HandleFoundationChanged(PicklistChangedEventArgs e);

		protected abstract void SetFoundationItems(bool gotFocus);

		protected abstract void SetTypeOfConstructionItems(bool gotFocus);

		protected abstract void SaveProfile();

		protected abstract void ResetInputData();

		protected abstract void ReloadTypeOfConstruction();

		protected abstract void PopulateInputDataBlocks();

		protected abstract void LoadYearBuilt();

		protected abstract void LoadPurposeOrUse();

		protected abstract void LoadFoundation(bool clearPicklists);

		protected abstract void LoadBasementQuality();

		protected abstract void LoadTypeOfConstruction(bool clearPicklists);

		protected abstract void LoadNumberOfUnits();

		protected abstract void SaveRoofingSquareFootage();

		protected abstract void SaveAvgStoryHeight();

		protected abstract void SaveNumberOfUnits();

		protected abstract void SaveFoundation(bool clearPicklists);

		protected abstract void SaveGlobalQuestions(bool clearNonApplicableAnswers);

		protected abstract void SaveBasementQuality(bool clearPicklists);

		#endregion
		#region Constructor

		/// <summary>
		/// LanguageReplacer runs after InitializeComponent because it needs the controls to exist.
		/// The emphasis labels are set up last so they start from the replaced texts.
		/// </summary>
		protected StructureSection()
		{
			InitializeComponent();
			LanguageReplacer.Replace("XV.UI.StructureSection", this);
			InitializeEmphasisLabels();
		}

		#endregion
		#region Methods

		/// <summary>
		/// Order matters here. Setting IsCommercial shows the mode's panels, removes the others and
		/// lays out. SetSuspended(false) resumes layout and clears _suspended. RegisterEvents and
		/// the icon alignment both branch on IsCommercial, so the mode must be set first. A second
		/// call registers every handler again.
		/// </summary>
		public void Initialize(bool isCommercial)
		{
			IsCommercial = isCommercial;
			SetMaxYear();
			SetSuspended(false);
			RegisterEvents();
			SetErrorIconAlignments();
		}

		/// <summary>
		/// Stores the data and writer objects before Initialize(bool). SetUpNumberOfUnits reads
		/// _pXVWrit, so it has to come after this assignment. The secondary occupancy is always a
		/// new document; a null argument leaves it empty, and otherwise it is cloned by reference
		/// from the argument.
		/// </summary>
		public void Initialize(XVData xvData, XVWriter xvWrit, int uiSectionSeen, bool isCommercial, bool isSecondaryOccupancy, XVSecondaryOccupancyDoc secondaryOccupancyDoc, int qualityQuestionSection, string qualityTag)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;

			Initialize(isCommercial);

			_isCommercial = isCommercial;
			QualityQuestionSection = qualityQuestionSection;
			QualityTag = qualityTag;

			_uiSectionSeen = uiSectionSeen;

			_isSecondaryOccupancy = isSecondaryOccupancy;

			// When secondaryOccupancyDoc is null, the empty copy is still used by the load, save
			// and validation code whenever _isSecondaryOccupancy is true.
			_secondaryOccupancyDoc = new XVSecondaryOccupancyDoc();
			if (secondaryOccupancyDoc != null)
			{
				_secondaryOccupancyDoc.CloneReferenceFrom(secondaryOccupancyDoc);
			}

			_foundationWhenGotFocus					= new ABSymbolTree3Doc();
			_foundationWhenLostFocus				= new ABSymbolTree3Doc();
			_typeOfConstructionWhenGotFocus	= new ABSymbolTree3Doc();

			if (_firstTime)
			{
				SetFirstTime(true);
			}

			// Resets the focus and reload flags so state left over from an earlier editing session
			// does not skip change handling.
			SetInFoundationLostFocus(false);
			SetInTypeOfConstructionLostFocus(false);
			SetReloadingQuality(false);
			SetReloadingTypeOfConstruction(false);
			SetEditingProfile(false);
			SetEditingTypeOfConstruction(false);

			if (IsCommercial)
			{
				SetUpNumberOfUnits();
			}
		}

		/// <summary>
		/// Total square feet of the uses listed with AddUse; a main-structure call resets it.
		/// </summary>
		public int TotalSF { get; set; }

		public string CardText
		{
			get { return _crdStructure.Text; }
			set { _crdStructure.Text = value; }
		}

		/// <summary>
		/// Each set runs the full mode setup again. That setup removes the other mode's panels from
		/// the card and lays out again, but it does not register event handlers.
		/// </summary>
		public bool IsCommercial
		{
			get { return _isCommercial; }
			set
			{
				_isCommercial = value;

				if (value)
				{
					SetupForCommercial();
				}
				else
				{
					SetupForAgricultural();
				}
			}
		}

		/// <summary>
		/// Hides only the label and spinner, not _pnlHeightToEaves. The panel keeps its slot in
		/// AdjustLayout as long as ShowHeightToEaves is true.
		/// </summary>
		public bool HeightVisible
		{
			get { return _heightVisible; }
			set
			{
				_heightVisible = value;
				_lblHeight.Visible = value;
				_upDownHeight.Visible = value;

				AdjustLayout();
			}
		}

		/// <summary>
		/// Places each visible panel directly below the one before it, in a fixed order, starting
		/// at TOP. With the designer heights of 27 for use, exterior shell and year built, the
		/// panels land at 25, 52 and 79, and the next one starts at 106. The order here, not the
		/// designer positions, decides the final layout.
		/// </summary>
		public void AdjustLayout()
		{
			if (!_suspended)
			{
				var offset = TOP;

				if (ShowUse)
				{
					_pnlUse.Top = offset;
					offset = _pnlUse.Bottom;
				}

				if (ShowUnfinished)
				{
					_pnlExteriorShell.Top = offset;
					offset = _pnlExteriorShell.Bottom;
				}

				if (ShowYearBuilt)
				{
					_pnlYearBuilt.Top = offset;
					offset = _pnlYearBuilt.Bottom;
				}

				if (ShowHeightToEaves)
				{
					_pnlHeightToEaves.Top = offset;
					offset = _pnlHeightToEaves.Bottom;
				}

				if (ShowLoft)
				{
					_pnlLoft.Top = offset;
					offset = _pnlLoft.Bottom;
				}

				if (ShowNumberOfStories)
				{
					_pnlAgrNumberOfStories.Top = offset;
					offset = _pnlAgrNumberOfStories.Bottom;
				}
				if (ShowStoryHeight)
				{
					_pnlStoryHeight.Top = offset;
					offset = _pnlStoryHeight.Bottom;
				}

				if (ShowStories)
				{
					_pnlStories.Top = offset;
					offset = _pnlStories.Bottom;
				}

				if (ShowAvgStoryHeight)
				{
					_pnlAvgStoryHeight.Top = offset;
					offset = _pnlAvgStoryHeight.Bottom;
				}

				if (ShowNumUnits)
				{
					_numberOfUnits.Top = offset;
					offset = _numberOfUnits.Bottom;
				}

				if (ShowTypeOfConstruction)
				{
					_pnlTypeOfConstruction.Top = offset;
					offset = _pnlTypeOfConstruction.Bottom;
				}

				if (ShowFoundationShape)
				{
					_pnlFoundationShape.Top = offset;
					offset = _pnlFoundationShape.Bottom;
				}

				if (ShowNumberOfWalls)
				{
					_pnlNumExtWalls.Top = offset;
					offset = _pnlNumExtWalls.Bottom;
				}

				if (ShowFoundationType)
				{
					_pnlFoundationType.Top = offset;
					offset = _pnlFoundationType.Bottom;
				}

				if (ShowBelowGradeLevels)
				{
					_pnlBelowGradeLevels.Top = offset;
					offset = _pnlBelowGradeLevels.Bottom;
				}
				if (ShowDeepPilings)
				{
					_pnlDeepPilings.Top = offset;
					offset = _pnlDeepPilings.Bottom;
				}
				if (ShowDiaphragmSlurryWalls)
				{
					_pnlDiaphragmSlurryWalls.Top = offset;
					offset = _pnlDiaphragmSlurryWalls.Bottom;
				}
				if (ShowBelowGradeUse)
				{
					_pnlBelowGradeUse.Top = offset;
					offset = _pnlBelowGradeUse.Bottom;
				}
				// ShowSFDetailEdit also sets the panel's Visible state, so every layout pass
				// re-checks whether square foot details exist.
				if (ShowSFDetailEdit())
				{
					_pnlSFDetailEdit.Top = offset;
					offset = _pnlSFDetailEdit.Bottom;
				}

				// The card and the control both end two spacers (10 px) below the last stacked
				// panel.
				_crdStructure.Height = offset + SPACER + SPACER;
				Height = offset + SPACER + SPACER;
			}
		}

		/// <summary>
		/// A main-structure call starts over: it resets TotalSF and replaces the label text. Other
		/// calls append ", " and the use. For example, AddUse("A", 1000, true) then AddUse("B",
		/// 500, false) gives "A, B" and TotalSF 1500. A non-main call made first appends to
		/// whatever text the label already holds.
		/// </summary>
		public void AddUse(string use, int squareFeet, bool mainStructure)
		{
			if (mainStructure)
			{
				TotalSF = 0;
				_lblUse.Text = "";
				_lblUse.Text = use;
			}
			else
			{
				_lblUse.Text += ", " + use;
			}

			TotalSF += squareFeet;
		}

		/// <summary>
		/// Commercial only. It lowers or raises the stories maximum and pulls a current value above
		/// the new limit down to it. A limit of 3 with 5 entered leaves 3.
		/// </summary>
		public void ApplyProfileLimit(int limit)
		{
			if (IsCommercial)
			{
				_upDownStories.MaxValue = limit;

				if (_upDownStories.Value > _upDownStories.MaxValue)
				{
					_upDownStories.Value = _upDownStories.MaxValue;
				}
			}
		}

		private void InitializeEmphasisLabels()
		{
			_lblYear.InitializeRichTextBox();
			_lblNumberOfStories.InitializeRichTextBox();
			_lblTypeOfConstruction.InitializeRichTextBox();
			_lblAvgStoryHeight.InitializeRichTextBox();
			_lblUseTitle.InitializeRichTextBox();
			_lblUse.InitializeRichTextBox();
			_lblAgrNumberOfStories.InitializeRichTextBox();
			_lblStoryHeight.InitializeRichTextBox();
		}

		/// <summary>
		/// Registered once per Initialize call, separately from WireUpEvents. Foundation, type of
		/// construction and year built therefore get two GotFocus handlers: this one makes the
		/// section the writer's focus section, and the other records the control name. The
		/// foundation picklist likewise gets two PicklistChanged handlers.
		/// </summary>
		private void RegisterEvents()
		{
			_upDownYearBuilt.Leave += YearBuiltLeave;
			_pklstFoundation.SizeChanged += _pklstFoundation_SizeChanged;
			_pklstTypeOfConstruction.SizeChanged += TypeOfConstructionPicklist_SizeChanged;
			_pklstFoundation.GotFocus += FoundationGotFocus;
			_pklstTypeOfConstruction.GotFocus += TypeOfConstructionGotFocus;
			_upDownYearBuilt.GotFocus += YearBuiltGotFocus;

			_pklstFoundation.PicklistChanged += _pklstFoundation_PicklistChanged;

			if (IsCommercial)
			{
				_upDownStories.GotFocus += StoriesGotFocus;
				_upDownAvgStoryHeight.GotFocus += AvgStoryHeightGotFocus;
				_numberOfUnits.GotFocus += NumUnitsGotFocus;

				_chkUnfinished.GotFocus += _chkUnfinished_GotFocus;
				_chkUnfinished.CheckedChanged += _chkUnfinished_CheckedChanged;

				_cmbFoundationShape.GotFocus += _cmbFoundationShape_GotFocus;
			}
			else
			{
				_upDownHeight.GotFocus += _upDownHeight_GotFocus;
				_cmbNumberOfWalls.GotFocus += _cmbNumberOfWalls_GotFocus;

				_pklstLoft.GotFocus += _pklstLoft_GotFocus;
				_pklstLoft.PicklistChanged += _pklstLoft_PicklistChanged;

				_chkLoftFinished.GotFocus += _chkLoftFinished_GotFocus;
			}
		}

		/// <summary>
		/// Enables or disables only the controls of the current mode. LoadData passes false when
		/// the writer is read-only.
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			_pklstTypeOfConstruction.Enabled = enabled;
			_upDownYearBuilt.Enabled = enabled;
			_pklstFoundation.Enabled = enabled;
			_pnlSFDetailEdit.Enabled = enabled;

			if (IsCommercial)
			{
				_upDownStories.Enabled = enabled;
				_upDownAvgStoryHeight.Enabled = enabled;
				_chkUnfinished.Enabled = enabled;
				_cmbFoundationShape.Enabled = enabled;
                _belowGradeUse.Enabled = enabled;
                _numberOfUnits.Enabled = enabled;
			    _cbDeepPilings.Enabled = enabled;
			    _cbDiaphragmSlurryWalls.Enabled = enabled;
			}
			else
			{
				_upDownHeight.Enabled = enabled;
				_cmbNumberOfWalls.Enabled = enabled;
				_pklstLoft.Enabled = enabled;
			}
		}

		/// <summary>
		/// Puts the error icons to the left of their controls in the current mode.
		/// </summary>
		private void SetErrorIconAlignments()
		{
			_epYearBuilt.SetIconAlignment(_upDownYearBuilt, ErrorIconAlignment.MiddleLeft);

			if (IsCommercial)
			{
				_epStories.SetIconAlignment(_upDownStories, ErrorIconAlignment.MiddleLeft);
				_epAvgStoryHeight.SetIconAlignment(_upDownAvgStoryHeight, ErrorIconAlignment.MiddleLeft);
				_epFoundationShape.SetIconAlignment(_cmbFoundationShape, ErrorIconAlignment.MiddleLeft);
				_epBasementQuality.SetIconAlignment(_belowGradeUse, ErrorIconAlignment.MiddleLeft);
			}
			else
			{
				_epHeight.SetIconAlignment(_upDownHeight, ErrorIconAlignment.MiddleLeft);
			}
		}

		/// <summary>
		/// Sets the year-built maximum to the current year, replacing the fixed designer maximum.
		/// </summary>
		public void SetMaxYear()
		{
		    DateTime Now = DateTime.Now;
		    int year = Now.Year;

			_upDownYearBuilt.MaxValue = year;
		}

		/// <summary>
		/// Suspending also stops AdjustLayout. Resuming does not lay out by itself, so callers that
		/// changed visibility while suspended must call AdjustLayout afterwards.
		/// </summary>
		public void SetSuspended(bool suspended)
		{
			_suspended = suspended;

			if (suspended)
			{
				_pklstLoft.SuspendLayout();
				_pklstTypeOfConstruction.SuspendLayout();
				_cmbFoundationShape.SuspendLayout();
				_cmbNumberOfWalls.SuspendLayout();
				_pklstFoundation.SuspendLayout();
				_belowGradeUse.SuspendLayout();
			}
			else
			{
				_pklstLoft.ResumeLayout();
				_pklstTypeOfConstruction.ResumeLayout();
				_cmbFoundationShape.ResumeLayout();
				_cmbNumberOfWalls.ResumeLayout();
				_pklstFoundation.ResumeLayout();
				_belowGradeUse.ResumeLayout();
			}
		}

		/// <summary>
		/// Errors are shown once the results page has been seen or after the first save has cleared
		/// the first-time flag. The same test guards almost every ErrorProvider call in this class.
		/// </summary>
		private void SetUpNumberOfUnits()
		{
			var showErrors = _pXVWrit.GetResultsPageSeen() || !GetFirstTime();
			var errorMessage = GetErrorMessageNumUnits();

			_numberOfUnits.Initialize(showErrors, errorMessage);
		}

		/// <summary>
		/// Sets the show flags for commercial mode, then removes the agricultural-only panels from
		/// the card. The removed panels are still referenced, so their setters keep working, but
		/// they are no longer displayed. The number of units control is stacked only once
		/// ShowNumUnits is set.
		/// </summary>
		private void SetupForCommercial()
		{
			ShowUse = true;
			ShowYearBuilt = true;
			ShowTypeOfConstruction = true;
			ShowFoundationType = true;
			ShowBelowGradeUse = true;
			ShowStories = true;
			ShowAvgStoryHeight = true;
			ShowUnfinished = true;
			ShowFoundationShape = true;
		    ShowBelowGradeLevels = false;
            ShowDeepPilings = false;
            ShowDiaphragmSlurryWalls = false;

			ShowNumberOfWalls = false;
			ShowHeightToEaves = false;
			ShowNumExtWalls = false;
			ShowLoft = false;
			ShowNumberOfStories = false;
			ShowStoryHeight = false;

			this._crdStructure.Controls.Remove(this._pnlHeightToEaves);
			this._crdStructure.Controls.Remove(this._pnlNumExtWalls);
			this._crdStructure.Controls.Remove(this._pnlLoft);
			this._crdStructure.Controls.Remove(this._pnlAgrNumberOfStories);
			this._crdStructure.Controls.Remove(this._pnlStoryHeight);


			AdjustLayout();
		}

		/// <summary>
		/// The agricultural counterpart: it shows the agricultural panels and removes the
		/// commercial-only ones, then renames the supporting walls label to the type of
		/// construction text. ShowNumExtWalls and ShowNumberOfWalls both drive _pnlNumExtWalls.
		/// </summary>
		private void SetupForAgricultural()
		{
			ShowUse = true;
			ShowYearBuilt = true;
			ShowTypeOfConstruction = true;
			ShowNumExtWalls = true;
			ShowFoundationType = true;
			ShowNumberOfWalls = true;
			ShowLoft = true;
			ShowNumberOfStories = true;
			ShowStoryHeight = true;
			ShowBelowGradeUse = true;
			ShowHeightToEaves = true;

			ShowStories = false;
			ShowAvgStoryHeight = false;
			ShowUnfinished = false;
			ShowFoundationShape = false;
			
			this._crdStructure.Controls.Remove(this._pnlStories);
			this._crdStructure.Controls.Remove(this._pnlAvgStoryHeight);
			this._crdStructure.Controls.Remove(this._pnlExteriorShell);
			this._crdStructure.Controls.Remove(this._pnlFoundationShape);
			this._crdStructure.Controls.Remove(this._lnkESOSelectTypes);
			this._crdStructure.Controls.Remove(this._numberOfUnits);
			this._crdStructure.Controls.Remove(this._pnlBelowGradeLevels);
			this._crdStructure.Controls.Remove(this._pnlDeepPilings);
			this._crdStructure.Controls.Remove(this._pnlDiaphragmSlurryWalls);

			AdjustLayout();
			_lblTypeOfConstruction.LabelText = XVRS.TYPE_OF_CONSTRUCTIONCOLON;
		}

		public void SetWarningYear(int year)
		{
			_warningYear = year;
		}

		/// <summary>
		/// In commercial mode, below-grade use shows only when the foundation picklist has a
		/// positive percent under "B", "HB" or "BB". For example, HB = 40 and the others 0 shows
		/// it. Hiding it through ShowBelowGradeUse clears the values already entered. In
		/// agricultural mode it is always hidden and no layout pass runs.
		/// </summary>
		public void ShowHideBasementQuestions()
		{
			if (IsCommercial)
			{
				if (_pklstFoundation.GetValueByKey("B") > 0 || 
					_pklstFoundation.GetValueByKey("HB") > 0 || 
					_pklstFoundation.GetValueByKey("BB") > 0)
				{
					ShowBelowGradeUse = true;
				}
				else
				{
					ShowBelowGradeUse = false;
				}

				AdjustLayout();
			}
			else
			{
				ShowBelowGradeUse = false;
			}
		}

		/// <summary>
		/// Adds the "H", "MQ" and "MQW" percents of the type of construction picklist. A total of
		/// exactly 100 hides the height inputs and any other total shows them. For example, H 60
		/// with MQ 40 hides them, and H 60 alone shows them. Commercial mode always hides them.
		/// </summary>
		public void AdjustHeightVisibleFromTypeOfConstruction()
		{
			if (!IsCommercial)
			{
				if (ShowHeightToEaves)
				{
					int value = _pklstTypeOfConstruction.GetValueByKey("H") +
						_pklstTypeOfConstruction.GetValueByKey("MQ") + _pklstTypeOfConstruction.GetValueByKey("MQW");

					if (value != 100)
					{
						HeightVisible = true;
					}
					else
					{
						HeightVisible = false;
					}
				}
			}
			else
			{
				HeightVisible = false;
			}
		}

		/// <summary>
		/// Uses the same three-key total. At 100 the list becomes end walls (None, 1, 2); otherwise
		/// it becomes exterior walls None to 3, plus 4 when not attached. The previous index is
		/// restored when it still fits, else the last item is chosen; an old index 4 in a
		/// three-item list becomes 2.
		/// </summary>
		public void AdjustNumberOfWallsQuestions(string purposeOrUseTag, bool setDefault, bool isAttached)
		{
			if (!IsCommercial)
			{
				int intValue;

				intValue = _cmbNumberOfWalls.SelectedIndex;

				int value = _pklstTypeOfConstruction.GetValueByKey("H") +
					_pklstTypeOfConstruction.GetValueByKey("MQ") + _pklstTypeOfConstruction.GetValueByKey("MQW");

				if (value == 100)
				{
					_lblNumberOfWalls.Text = XVRS.NUMBER_OF_END_WALLSCOLON;
					_cmbNumberOfWalls.Items.Clear();
					// "None" is translated for display with the profile code, while the numbers
					// are added as plain text.
					_cmbNumberOfWalls.Items.Add(_pXVWrit.Translator.IHEldaVioRealToDisp("None", _pXVData.ProfileCode));
					_cmbNumberOfWalls.Items.Add("1");
					_cmbNumberOfWalls.Items.Add("2");
				}
				else
				{
					_lblNumberOfWalls.Text = XVRS.NUMBER_OF_EXTERIOR_WALLSCOLON;
					_cmbNumberOfWalls.Items.Clear();
					_cmbNumberOfWalls.Items.Add(_pXVWrit.Translator.IHEldaVioRealToDisp("None", _pXVData.ProfileCode));
					_cmbNumberOfWalls.Items.Add("1");
					_cmbNumberOfWalls.Items.Add("2");
					_cmbNumberOfWalls.Items.Add("3");

					if (!isAttached)
					{
						_cmbNumberOfWalls.Items.Add("4");
					}
				}

				// For "GS" with setDefault, the choice is the last item when attached and the
				// second to last otherwise. On exterior walls both give "3" (index 3 of 4 or of 5
				// items); on end walls they give "2" and "1". The method returns early, so the
				// saved index is not restored.
				var comparison = purposeOrUseTag;
				switch (comparison)
				{
					case "GS":
						if (setDefault)
						{
							if (isAttached)
							{
								_cmbNumberOfWalls.SelectedIndex = _cmbNumberOfWalls.Items.Count - 1;
							}
							else
							{
								_cmbNumberOfWalls.SelectedIndex = _cmbNumberOfWalls.Items.Count - 2;
							}

							return;
						}

						break;
				}

				if (intValue < _cmbNumberOfWalls.Items.Count)
				{
					_cmbNumberOfWalls.SelectedIndex = intValue;
				}
				else
				{
					_cmbNumberOfWalls.SelectedIndex = _cmbNumberOfWalls.Items.Count - 1;
				}
			}
		}

		/// <summary>
		/// Forwards foundation edits to the subclass, which owns the foundation data.
		/// </summary>
		private void _pklstFoundation_Changed(object sender, PicklistChangedEventArgs e)
		{
			HandleFoundationChanged(e);
		}

		/// <summary>
		/// The recorded name is what SetFocusControl later searches for to restore focus.
		/// </summary>
		private void _pklstFoundation_GotFocus(object sender, EventArgs e)
		{
			SetCurrentFocusControl(sender);
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		/// <summary>
		/// Edits made while loading or while reloading type of construction are not treated as user
		/// changes, but the error-icon check still runs. Icons are only switched on here, never
		/// off, once the total is not 100.
		/// </summary>
		private void _pklstTypeOfConstruction_Changed(object sender, PicklistChangedEventArgs e)
		{
			if (!GetOnLoad() && !GetReloadingTypeOfConstruction())
			{
				HandleTypeOfConstructionChanged(e);
			}

			if (_pXVWrit.GetResultsPageSeen()
				|| !GetFirstTime())
			{
				if (_pklstTypeOfConstruction.GetTotalPercent() != 100)
				{
					_pklstTypeOfConstruction.ShowErrorIcons = true;
				}
			}

			_pklstTypeOfConstruction.Select();
		}

		private void _pklstTypeOfConstruction_GotFocus(object sender, EventArgs e)
		{
			SetCurrentFocusControl(sender);
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		/// <summary>
		/// Only a change made outside LoadData marks the estimate changed.
		/// </summary>
		private void _belowGradeUse_Changed(object sender, EventArgs e)
		{
			if (!GetOnLoad())
			{
				SetChanged();
			}
		}

		/// <summary>
		/// Re-evaluates error display each time, so icons appear after the first save even if the
		/// control was set up earlier with errors off.
		/// </summary>
		private void _numberOfUnits_Changed(object sender, EventArgs e)
		{
			if (GetOnLoad())
			{
				return;
			}

			var showErrors = _pXVWrit.GetResultsPageSeen() || !GetFirstTime();
			_numberOfUnits.ShowErrors = showErrors;
			SetChanged();
		}

		private void _upDownYearBuilt_GotFocus(object sender, EventArgs e)
		{
			SetCurrentFocusControl(sender);
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _upDownYearBuilt_Spinner2ValueChanged(object sender, EventArgs e)
		{
			HandleYearBuiltValueChanged();
		}

		/// <summary>
		/// Wraps the five-argument overload with a single message line.
		/// </summary>
		protected PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
		{
			info = AddPageErrorInfo(info, pageID, focusControl, message, 1);
			return info;
		}

		/// <summary>
		/// A null chain starts a new PageErrorInfo; otherwise the entry is appended. Callers must
		/// keep the returned value, since the first error creates the head of the chain.
		/// </summary>
		private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message, int lines)
		{
			if (info == null)
			{
				var newInfo = new PageErrorInfo(pageID, focusControl, message, lines);
			    info = newInfo;
			}
			else
			{
				info.AddToList(pageID, focusControl, message, lines);
			}

			return info;
		}

		/// <summary>
		/// Builds the entry from the occupancy and control IDs instead of a control, which is how
		/// secondary occupancy errors point back to their field.
		/// </summary>
		private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, int occupancyID, int controlID, string message)
		{
			var newInfo = new PageErrorInfo(pageID, occupancyID, controlID, message);

			if (info == null)
			{
				info = newInfo;
			}
			else
			{
				info.AddToList(newInfo);
			}

			return info;
		}

		/// <summary>
		/// Default agricultural perimeter of 0 for subclasses that do not compute one.
		/// </summary>
		protected virtual double CalculateAgrPerimeter()
		{
			return 0;
		}

		/// <summary>
		/// Copies Desc, Group, Percent and Tag of every item into the list. The same itemDoc serves
		/// as the cursor for GetNext, and an empty source adds nothing.
		/// </summary>
		private static void ConvertQuestionSectionItemsInfoDocToQuestionSectionItemsInfo(
			XVQuestionSectionItemsInfoDoc itemsDoc, QuestionSectionItemsInfo items)
		{
			var itemDoc = itemsDoc.CreateItemInfoDoc();

			if (itemsDoc.GetFirst(itemDoc))
			{
				do
				{
					var item = new QuestionSectionItemInfo();

					item.Desc = itemDoc.Desc;
					item.Group = itemDoc.Group;
					item.Percent = itemDoc.Percent;
					item.Tag = itemDoc.Tag;

					items.Add(item);
				} while (itemsDoc.GetNext(itemDoc, itemDoc));
			}
		}

		public bool GetEditingProfile()
		{
			return _editingProfile;
		}

		public bool GetEditingTypeOfConstruction()
		{
			return _editingTypeOfConstruction;
		}

		protected string GetErrorMessageFoundationShape()
		{
			return ERROR_MESSAGE_FOUNDATION_SHAPE;
		}

		protected string GetErrorMessageAvgStoryHeight()
		{
			return ERROR_MESSAGE_AVG_STORY_HEIGHT;
		}

		protected string GetErrorMessageStories()
		{
			return ERROR_MESSAGE_STORIES;
		}

		protected string GetErrorMessageYearBuilt()
		{
			return ERROR_MESSAGE_YEAR_BUILT;
		}

		protected string GetErrorMessageBGUQuality()
		{
			return ERROR_MESSAGE_BGU_QUALITY;
		}

		protected string GetErrorMessageBGU100()
		{
			return ERROR_MESSAGE_BGU_100;
		}

		protected string GetErrorMessageNumUnits()
		{
			return ERROR_MESSAGE_NUM_UNITS;
		}

		public bool GetFirstTime()
		{
			return _firstTime;
		}

		protected ABSymbolTree3Doc GetFoundationWhenGotFocus()
		{
			return _foundationWhenGotFocus;
		}

		protected ABSymbolTree3Doc GetFoundationWhenLostFocus()
		{
			return _foundationWhenLostFocus;
		}

		protected bool GetInFoundationLostFocus()
		{
			return _inFoundationLostFocus;
		}

		protected bool GetInTypeOfConstructionLostFocus()
		{
			return _inTypeOfConstructionLostFocus;
		}

		protected bool GetOnLoad()
		{
			return _onLoad;
		}

		protected bool GetReloadingQuality()
		{
			return _reloadingQuality;
		}

		protected bool GetReloadingTypeOfConstruction()
		{
			return _reloadingTypeOfConstruction;
		}

		/// <summary>
		/// Marks the foundation shape section edited and the estimate changed, except during
		/// LoadData.
		/// </summary>
		protected void HandleFoundationShapeValueChanged()
		{
			if (!GetOnLoad())
			{
				_pXVData.PutQuestionSectionEdited(_pXVData.FoundationShapeQuestionSection, true);
				SetChanged();
			}
		}

		/// <summary>
		/// Primary: clears the defaults-applied flags for structural options and common fixtures.
		/// Unless a profile edit is under way, it also marks the section and tag edited and refills
		/// structure defaults. Secondary: flags resets and refills the occupancy's inputs, then
		/// restores the section's earlier edited state. The editing flag stays raised until the
		/// end.
		/// </summary>
		private void HandleTypeOfConstructionChanged(PicklistChangedEventArgs e)
		{
			SetEditingTypeOfConstruction(true);

			int tCSection = _pXVData.TCSection;

			var secondaryOccupancyEdited = false;

			if (!_isSecondaryOccupancy)
			{
				_pXVData.PutStructuralOptionsDefaultsApplied(false);
				_pXVData.PutCommonFixturesDefaultsApplied(false);

				if (!GetEditingProfile())
				{
					_pXVData.PutQuestionSectionEdited(tCSection, true);
					_pXVData.PutTagEditedForQuestionSection(tCSection, e.Tag, true);

					_pXVData.FillStructureDefaultInputData(false, true);
				}
			}
			else
			{
				_secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
				_secondaryOccupancyDoc.CommonFixturesDataNeedsReset    = true;

				if (!GetEditingProfile())
				{
					// Structure data of the secondary occupancy is reset unless both supporting
					// walls and foundation were already edited.
					_secondaryOccupancyDoc.StructureDataNeedsReset =
						!_secondaryOccupancyDoc.SupportingWallsEdited || !_secondaryOccupancyDoc.FoundationEdited;

					//Added to prevent inaccurate checkbox defaults from showing that the Supporting Walls have been edited by the user.
					secondaryOccupancyEdited = _pXVData.GetQuestionSectionEdited(tCSection);
					_pXVData.PutQuestionSectionEdited(tCSection, true);
					_secondaryOccupancyDoc.SupportingWallsEdited = true;

					_pXVData.FillStructureInputsAndDefaultsForSecondaryOcc(false, !_secondaryOccupancyDoc.FoundationEdited, !_secondaryOccupancyDoc.ESOEdited, false);
				}
			}

			SetChanged();

			//Added to prevent inaccurate checkbox defaults from showing that the Type of Construction section on the primary occupancy has been edited by the user.
			if (_isSecondaryOccupancy && !GetEditingProfile())
			{
				// Puts back the primary section's edited flag as it was before the temporary true
				// set above, so the refill does not show as a user edit of the primary.
				_pXVData.PutQuestionSectionEdited(tCSection, secondaryOccupancyEdited);
			}

			// In agricultural mode the height and wall inputs depend on the new construction mix,
			// so both are recomputed.
			if (!IsCommercial)
			{
				AdjustHeightVisibleFromTypeOfConstruction();
				AdjustNumberOfWallsQuestions(_pXVData.PurposeOrUse, false, _isSecondaryOccupancy);
			}

			SetEditingTypeOfConstruction(false);
		}

		/// <summary>
		/// Values from 1 to 1600 are ignored entirely: no error change, no edit flag and no changed
		/// mark. A value of 0 shows the year-built error once errors are due. Any later year clears
		/// the icon. Outside LoadData, a value that is acted on marks the struct variable edited
		/// and the estimate changed, and focus then returns to the spinner.
		/// </summary>
		private void HandleYearBuiltValueChanged()
		{
			var value = _upDownYearBuilt.Value;

			if (value > 1600 || value == 0)
			{
				if (value == 0 && (_pXVWrit.GetResultsPageSeen() || !GetFirstTime()))
				{
					string errorMessage = GetErrorMessageYearBuilt();
					_epYearBuilt.SetError(_upDownYearBuilt, errorMessage);
				}
				else
				{
					_epYearBuilt.SetError(_upDownYearBuilt, "");
				}

				if (!GetOnLoad())
				{
					_pXVData.PutStructVarEdited(_pXVData.StructVarYearBuilt, true);
					SetChanged();
				}

				_upDownYearBuilt.Focus();
			}
		}

		/// <summary>
		/// Walks secondary occupancies recursively. nth is passed by reference, so every occupancy
		/// visited, nested or not, advances the same counter. For each one found by GetByNth, it
		/// converts the item lists into local objects (support walls always, IWS only in commercial
		/// mode) and round-trips a copy through Save and Load before descending into
		/// AdditionalOccupanciesUses.
		/// </summary>
		protected void LoadBaseSecondaryOccupancies(XVSecondaryOccupanciesDoc secondaryOccupancies, bool isPrimary, ref int nth)
		{
			var count = secondaryOccupancies.GetCount();

			if (count == 0)
			{
				if (isPrimary)
				{
					return;
				}
			}
			else
			{
				var secondaryOccupancy = new XVSecondaryOccupancyDoc();
				for (int i = 0; i < count; i++)
				{
					nth++;
					if (secondaryOccupancies.GetByNth(nth, secondaryOccupancy))
					{
						var foundationItemsInfo   = new QuestionSectionItemsInfo();
						var iwsItemsInfo          = new QuestionSectionItemsInfo();
						var supportingWallsInfo   = new QuestionSectionItemsInfo();
						ConvertQuestionSectionItemsInfoDocToQuestionSectionItemsInfo(secondaryOccupancy.FoundationItemsInfo, foundationItemsInfo);
						if (IsCommercial)
						{
							ConvertQuestionSectionItemsInfoDocToQuestionSectionItemsInfo(secondaryOccupancy.IWSItemsInfo, iwsItemsInfo);
						}
						ConvertQuestionSectionItemsInfoDocToQuestionSectionItemsInfo(secondaryOccupancy.SupportingWallsItemsInfo, supportingWallsInfo);

						var BothWaysSODocCopy = new XVSecondaryOccupancyDoc(secondaryOccupancy);
						byte[] binaryData = null;
						BothWaysSODocCopy.Save(out binaryData, false);
						var reloadedXVSODoc = new XVSecondaryOccupancyDoc();
						reloadedXVSODoc.Load(binaryData, false);

						var innerSecondaryOccupancies = secondaryOccupancy.AdditionalOccupanciesUses;

						LoadBaseSecondaryOccupancies(innerSecondaryOccupancies, false, ref nth);
					}
				}
			}
		}
		
		/// <summary>
		/// The question hierarchy for the "STRUCTURE" page is filled first so that every loader
		/// below sees the questions. Events are wired and input blocks populated while the
		/// first-time flag is set; SaveData clears that flag. Foundation loads before basement
		/// quality and type of construction, and the section is then marked seen.
		/// </summary>
		public void LoadData()
		{
			SetOnLoad(true);

			using (WaitIndicator wait = new WaitIndicator())
			{
				string qsTag = "STRUCTURE";

				_pXVData.FillQuestionsForPageFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref qsTag);

				if (GetFirstTime())
				{
					WireUpEvents();

					PopulateInputDataBlocks();
				}

				LoadPurposeOrUse();
				LoadYearBuilt();

				if (IsCommercial)
				{
					LoadProfile();
					LoadAvgStoryHeight();
					LoadFoundationShape();
					LoadUnfinished();
					LoadNumberOfUnits();
				}
				else
				{
					LoadHeight();
					LoadNumberOfWalls();
					LoadLoft(true);
					LoadLoftFinished();
					LoadNumberOfStories();
					LoadStoryHeight();
				}

				LoadFoundation(true);
				LoadGlobalQuestions();

				if (IsCommercial)
				{
					LoadBasementQuality();
				}

				LoadTypeOfConstruction(true);

				_pXVData.PutUISectionSeen(_uiSectionSeen, true);

				if (_pXVWrit.IsReadOnly)
				{
					SetEnabled(false);
				}
				else
				{
					SetEnabled(true);
				}

				// Square foot detail customizations run after SetEnabled, so a subclass can
				// override the enabled state it just set.
				DoSFDetailCustomizations();

				// Agricultural mode lays out again here. In commercial mode the foundation change
				// handler already ran ShowHideBasementQuestions, which lays out.
				if (!IsCommercial)
				{
					AdjustLayout();
				}
			}
			// Cleared only after the wait indicator is disposed, so every handler raised during
			// the load sees _onLoad as true.
			SetOnLoad(false);
		}

		protected virtual void LoadHeight()
		{
		}

		protected virtual void LoadLoft(bool clearPicklists)
		{
		}

		protected virtual void LoadLoftFinished()
		{
		}

		protected virtual void LoadNumberOfStories()
		{
		}

		protected virtual void LoadStoryHeight()
		{
		}

		protected virtual void LoadNumberOfWalls()
		{
		}

		protected virtual void LoadUnfinished()
		{
		}

		protected virtual void LoadGlobalQuestions()
		{
		}

		/// <summary>
		/// The stored story count is a double; the cast truncates, so 2.5 shows as 2.
		/// </summary>
		protected void LoadProfile()
		{
		    double profileValue;
		    if (!_isSecondaryOccupancy)
		    {
		        profileValue = _pXVData.Profile;
		    }
		    else
		    {
		        profileValue = _secondaryOccupancyDoc.Stories;
		    }
			
			_upDownStories.Value = (int) profileValue;
		}

		/// <summary>
		/// Lists the translated descriptions of the foundation shape questions and selects the one
		/// whose tag matches the stored tag. With no match, or no stored tag, the first item is
		/// selected. An empty question list leaves nothing selected.
		/// </summary>
		private void LoadFoundationShape()
		{
			_cmbFoundationShape.Items.Clear();

			int qs = _pXVData.FoundationShapeQuestionSection;
			int selectedIndex = 0;
			var currentTag = _pXVData.GetFoundationShape();

			if (_isSecondaryOccupancy)
			{
				currentTag = _secondaryOccupancyDoc.FoundationShapeTag;
			}

			var questions = _pXVData.GetQuestions(qs);
			var filter = new ABPairSet();
			int count = questions.Count;

			string sectionTag = _pXVData.GetQuestionSectionTag(qs);
			XVData.CreateSectionFilter(filter, sectionTag);

			for (int i = 0; i < count; i++)
			{
				var tag = questions[i].Tag;
				var desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);

				_cmbFoundationShape.Items.Add(desc);
				if (tag == currentTag)
				{
					selectedIndex = i;
				}
			}

			if (_cmbFoundationShape.Items.Count > 0)
			{
				_cmbFoundationShape.SelectedIndex = selectedIndex;
			}
		}

		/// <summary>
		/// Maps the displayed text back to the real description before comparing it with the
		/// questions. The primary building saves a one-hot answer set: with three shapes and the
		/// second chosen, the tags get 0, 100 and 0. A secondary occupancy stores only the matching
		/// tag and description, and keeps its old values when nothing matches.
		/// </summary>
		private void SaveFoundationShape()
		{
			var dispChoice = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbFoundationShape.Text, _pXVData.ProfileCode);

			int qs = _pXVData.FoundationShapeQuestionSection;
			var questions = _pXVData.GetQuestions(qs);
			var info = ((ProjectDoc)_pXVData.EstData).Info.XpertVars;

			var filter = new ABPairSet();
			int count = questions.Count;

			string sectionTag = _pXVData.GetQuestionSectionTag(qs);
			XVData.CreateSectionFilter(filter, sectionTag);

			for (int i = 0; i < count; i++)
			{
				var desc = questions[i].Desc;
				var tag = questions[i].Tag;

				if (!_isSecondaryOccupancy)
				{
					int percentChoice = 0;
					if (desc == dispChoice)
					{
						percentChoice = 100;
					}

					var pair = new ABPair(tag, percentChoice);
					info.SaveAnswer(filter, pair);
				}
				else
				{
					if (desc == dispChoice)
					{
						_secondaryOccupancyDoc.FoundationShapeTag  = tag;
						_secondaryOccupancyDoc.FoundationShapeDesc = desc;
					}
				}
			}
		}

		/// <summary>
		/// A secondary occupancy's own average story height replaces the primary value.
		/// </summary>
		private void LoadAvgStoryHeight()
		{
			if (IsCommercial)
			{
				int avgStoryHeight = _pXVData.AvgStoryHeight;

				if (_isSecondaryOccupancy)
				{
					avgStoryHeight = _secondaryOccupancyDoc.AverageStoryHeight;
				}

				_upDownAvgStoryHeight.Value = avgStoryHeight;
			}
		}

		/// <summary>
		/// Nothing is saved, and the first-time flag is not cleared, unless the estimate's change
		/// flag is set. Type of construction goes last because it may clear its picklist after
		/// reading it. Commercial global questions are saved with non-applicable answers cleared.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			using (WaitIndicator wait = new WaitIndicator())
			{
				var changed = _pXVWrit.GetEDPL().ED.Changed;

				if (changed)
				{
					//	Save these no matter if sections are seen or not because the defaults might have changed
					//	just before arriving at page 1 or coming back to page 1 from page 2, so the values need to be saved.

					SaveYearBuilt();
					SaveProfile();

					if (!IsCommercial)
					{
						SaveHeight();
						SaveNumberOfWalls();				
						SaveLoft(clearPicklists);
						SaveLoftFinished();
						SaveNumberOfStories();
						SaveStoryHeight();
					}

					SaveAvgStoryHeight();
					SaveFoundation(clearPicklists);
					SaveRoofingSquareFootage();

					if (IsCommercial)
					{
						SaveFoundationShape();
						SaveBasementQuality(clearPicklists);
						SaveUnfinished();
						SaveNumberOfUnits();

						SaveGlobalQuestions(true);
					}

					SaveTypeOfConstruction(clearPicklists);

					if (GetFirstTime())
					{
						SetFirstTime(false);
					}
				}
			}
		}

		protected virtual void SaveHeight()
		{
		}

		protected virtual void SaveLoft(bool clearPicklists)
		{
		}

		protected virtual void SaveLoftFinished()
		{
		}

		protected virtual void SaveNumberOfStories()
		{
		}

		protected virtual void SaveNumberOfWalls()
		{
		}

		protected virtual void SaveStoryHeight()
		{
		}

		protected virtual void SaveUnfinished()
		{
		}

		/// <summary>
		/// Primary: writes the picklist percent of every question tag in the type of construction
		/// section into the project's answers. Secondary: updates the percent of each existing
		/// supporting walls item in place, so tags not already in the document are not added. The
		/// picklist is read before any clearing.
		/// </summary>
		protected void SaveTypeOfConstruction(bool clearPicklists)
		{
			if (!_isSecondaryOccupancy)
			{
				int qs = _pXVData.TCSection;
				var questions = _pXVData.GetQuestions(qs, true);

				var info = ((ProjectDoc)_pXVData.EstData).Info.XpertVars;

				int count = questions.Count;

				var filter = new ABPairSet();
				XVData.CreateSectionFilter(filter, _pXVData.TCSectionTag);

				for (int i = 0; i < count; i++)
				{
					string tag = questions[i].Tag;
					int value = _pklstTypeOfConstruction.GetValueByKey(tag);
					var pair = new ABPair(tag, value);
					info.SaveAnswer(filter, pair);
				}
			}
			else
			{
				var itemDoc = _secondaryOccupancyDoc.SupportingWallsItemsInfo.CreateItemInfoDoc();

				if (_secondaryOccupancyDoc.SupportingWallsItemsInfo.GetFirst(itemDoc))
				{
					do
					{
						var tag = itemDoc.Tag;
						var percent = _pklstTypeOfConstruction.GetValueByKey(tag);
						itemDoc.Percent = percent;
					} while (_secondaryOccupancyDoc.SupportingWallsItemsInfo.GetNext(itemDoc, itemDoc));
				}
			}

			if (clearPicklists)
			{
				_pklstTypeOfConstruction.ClearPicklist();
			}
		}

		/// <summary>
		/// Age is the year of a new XWDateTime(true) minus the year built. The effective age
		/// follows the actual age unless it was edited by hand. An unset year of 0 stores an age
		/// equal to the whole current year number.
		/// </summary>
		private void SaveYearBuilt()
		{
			int yearBuilt = _upDownYearBuilt.Value;

			if (!_isSecondaryOccupancy)
			{
				_pXVData.PutYearBuilt(yearBuilt);

				var dt = new XWDateTime(true);
				int age = dt.Year - yearBuilt;
				_pXVData.ACVActualAge = age;

				if (!_pXVData.ACVEffectiveAgeEdited)
				{
					_pXVData.ACVEffectiveAge = age;
				}
			}
			else
			{
				_secondaryOccupancyDoc.YearBuilt = yearBuilt;

				var dt = new XWDateTime(true);
				int age = dt.Year - yearBuilt;
				_secondaryOccupancyDoc.ACVActualAge = age;

				if (!_secondaryOccupancyDoc.ACVEffectiveAgeEdited)
				{
					_secondaryOccupancyDoc.ACVEffectiveAge = age;
				}
			}
		}

		/// <summary>
		/// All change marking goes through the writer, so the save in SaveData sees it.
		/// </summary>
		protected void SetChanged()
		{
			_pXVWrit.SetChanged(true);
		}

		protected void SetCurrentFocusControl(object focusControl)
		{
			CurrentFocusControl = focusControl;
		}

		protected void SetFirstTime(bool firstTime)
		{
			_firstTime = firstTime;
		}

		public void SetFocus()
		{
			_upDownYearBuilt.Focus();
		}

		/// <summary>
		/// Searches only the direct children of the first child control, which is the card, and
		/// focuses the first one whose name matches the name the writer recorded. With no match,
		/// focus is left as it is.
		/// </summary>
		public void SetFocusControl()
		{
			var controlName = _pXVWrit.GetFocusControlName();
	
			foreach (Control control in Controls[0].Controls)
			{
				string controlControlName = control.Name;
				string controlName2 = controlName;
				var comparison2 = controlControlName;
				if (comparison2 == controlName2)
				{
					control.Focus();
					return;
				}
			}
		}

		/// <summary>
		/// Focuses the control for a secondary occupancy error ID, using the same numbers as the
		/// SEC_OCC constants. The occupancy ID is not read. IDs above 13 or below 0 return false,
		/// and every handled ID returns true even if the control is not on the card.
		/// </summary>
		public bool SetFocus(int secondaryOccID, int controlID)
		{
			if (controlID == 0)
			{
				_upDownStories.Focus();
			}
			else if (controlID == 1)
			{
				_upDownAvgStoryHeight.Focus();
			}
			else if (controlID == 2)
			{
				_pklstFoundation.Focus();
			}
			else if (controlID == 3)
			{
				_belowGradeUse.Focus();
			}
			else if (controlID == 4)
			{
				_pklstTypeOfConstruction.Focus();
			}
			else if (controlID == 5)
			{
				_upDownHeight.Focus();
			}
			else if (controlID == 6)
			{
				_cmbNumberOfWalls.Focus();
			}
			else if (controlID == 7)
			{
				_pklstLoft.Focus();
			}
			else if (controlID == 8)
			{
				_upDownYearBuilt.Focus();
			}
			else if (controlID == 9)
			{
				_chkUnfinished.Focus();
			}
			else if (controlID == 10)
			{
				_cmbFoundationShape.Focus();
			}
			else if (controlID == 11)
			{
				_cmbNumberOfStories.Focus();
			}
			else if (controlID == 12)
			{
				_upDownStoryHeight.Focus();
			}
			else if (controlID == 13)
			{
				_numberOfUnits.Focus();
			}
			else
			{
				return false;
			}

			return true;
		}

		protected void SetFoundationWhenGotFocus(ABSymbolTree3Doc foundationWhenGotFocus)
		{
			_foundationWhenGotFocus.Assign(foundationWhenGotFocus);
		}

		protected void SetFoundationWhenLostFocus(ABSymbolTree3Doc foundationWhenLostFocus)
		{
			_foundationWhenLostFocus.Assign(foundationWhenLostFocus);
		}

		protected void SetInFoundationLostFocus(bool inFoundationLostFocus)
		{
			_inFoundationLostFocus = inFoundationLostFocus;
		}

		protected void SetInTypeOfConstructionLostFocus(bool inTypeOfConstructionLostFocus)
		{
			_inTypeOfConstructionLostFocus = inTypeOfConstructionLostFocus;
		}

		protected void SetOnLoad(bool onLoad)
		{
			_onLoad = onLoad;
		}

		protected void SetTypeOfConstructionWhenGotFocus(ABSymbolTree3Doc typeOfConstructionWhenGotFocus)
		{
			_typeOfConstructionWhenGotFocus.Assign(typeOfConstructionWhenGotFocus);
		}

		protected void SetEditingProfile(bool editing)
		{
			_editingProfile = editing;
		}

		protected void SetEditingTypeOfConstruction(bool editing)
		{
			_editingTypeOfConstruction = editing;
		}

		protected void SetReloadingQuality(bool reloading)
		{
			_reloadingQuality = reloading;
		}

		protected void SetReloadingTypeOfConstruction(bool reloading)
		{
			_reloadingTypeOfConstruction = reloading;
		}

		/// <summary>
		/// Makes this section the writer's focus section and remembers which control got focus.
		/// </summary>
		private void StructureSectionGotFocus(object sender)
		{
			SetCurrentFocusControl(sender);
			_pXVWrit.FocusSection = this;
		}

		/// <summary>
		/// ValidatePage assigns the result of each Validate hook back to its running error chain,
		/// so an override must return the chain it was given, with any new entries added.
		/// </summary>
		protected virtual PageErrorInfo ValidateBushelCapacity(PageErrorInfo info, int pageID)
		{
			return null;
		}

		protected virtual PageErrorInfo ValidateHeight(PageErrorInfo info, int pageID)
		{
			return null;
		}

		protected virtual PageErrorInfo ValidateStoryHeight(PageErrorInfo info, int pageID)
		{
			return null;
		}

		protected virtual PageErrorInfo ValidateLength(PageErrorInfo info, int pageID)
		{
			return null;
		}

		protected virtual PageErrorInfo ValidateNumberOfStories(PageErrorInfo info, int pageID)
		{
			return null;
		}

		protected virtual PageErrorInfo ValidateNumberOfWalls(PageErrorInfo info, int pageID)
		{
			return null;
		}

		protected virtual void DoSFDetailCustomizations()
		{
		}

		protected virtual void DoFoundationCustomizationsFromSFDetail()
		{
		}

		/// <summary>
		/// An empty dimension string counts as the default; a null string throws on Length.
		/// </summary>
		public static bool IsAgrDimDefault(string dim)
		{
			string t_dim = dim;
			return t_dim.Length == 0;
		}
		#endregion
		#region Private methods

		/// <summary>
		/// Validates the stored foundation section of inputData through XVData and adds one error,
		/// prefixed "primary building: use: ", when the section fails.
		/// </summary>
		private PageErrorInfo ValidateFoundation(ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID)
		{
			var purposeDesc = XVRS.PRIMARY_BUILDINGCOLON;

			purposeDesc = purposeDesc + _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc) + ": ";

			var firstQuestionSection = _pXVData.FSection;

			if (!_pXVData.ValidateSection(inputData, firstQuestionSection, _pXVData.GetQuestionSectionTag(firstQuestionSection), false, false))
			{
				info = AddPageErrorInfo(info, pageID, _pklstFoundation, purposeDesc + ERROR_MESSAGE_FOUNDATION);
			}

			return info;
		}

		/// <summary>
		/// Same check for the type of construction section, reported with the supporting walls
		/// message on the type of construction picklist.
		/// </summary>
		private PageErrorInfo ValidateTypeOfConstruction(ABSymbolTree3Doc inputData, PageErrorInfo info, int pageID)
		{
			var purposeDesc = XVRS.PRIMARY_BUILDINGCOLON;

			purposeDesc = purposeDesc + _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc) + ": ";

			var tCSection = _pXVData.TCSection;

			if (!_pXVData.ValidateSection(inputData, tCSection,
				_pXVData.GetQuestionSectionTag(tCSection), false, false))
			{
				info = AddPageErrorInfo(info, pageID, _pklstTypeOfConstruction,
					purposeDesc + ERROR_MESSAGE_SUPPORTING_WALLS);
			}

			return info;
		}

		/// <summary>
		/// Returns true when the checked occupancy, or any built-in occupancy listed after it,
		/// needs a number of units, has 0 units and the error is not hidden. Errors are passed to
		/// the control, keyed by purpose tag and occupancy number, only once errors are due.
		/// Non-commercial data always yields false.
		/// </summary>
		private bool ValidateNumberOfUnits(bool isPrimary, XVSecondaryOccupancyDoc doc)
		{
			var RetVal = false;
			var xVDataCmc = _pXVData as XVDataCmc;

			if (xVDataCmc != null)
			{
				var builtInSecondaries = new List<XVSecondaryOccupancyDoc>();
				var errors = new List<KeyValuePair<string, int>>();

				var showErrors = _pXVWrit.GetResultsPageSeen() || !_firstTime;
				var numberOfUnitsErrorMessage = GetErrorMessageNumUnits();
				var hideNumberOfUnitsError = xVDataCmc.HideNumberOfUnitsError;

				if (isPrimary)
				{
					int numberOfUnits = xVDataCmc.NumberOfUnits;
					bool isNumberOfUnitsUse = xVDataCmc.IsNumberOfUnitsUse(_pXVData.PurposeOrUse);
					bool hasNumberOfUnits = numberOfUnits != 0;

					if (!hideNumberOfUnitsError && isNumberOfUnitsUse && !hasNumberOfUnits)
					{
						RetVal = true;
						if (showErrors)
						{
							// The primary building uses number 0 as its key; secondary occupancies
							// use their own Number.
							errors.Add(new KeyValuePair<string, int>(_pXVData.PurposeOrUse, 0));
						}
					}

					GetBuiltInSecondaries(null, builtInSecondaries);
				}
				else
				{
					var numberOfUnits = doc.NumberOfUnits;
					var isNumberOfUnitsUse = xVDataCmc.IsNumberOfUnitsUse(doc.PurposeTag);
					var hasNumberOfUnits = numberOfUnits != 0;

					if (!hideNumberOfUnitsError && isNumberOfUnitsUse && !hasNumberOfUnits)
					{
						RetVal = true;
						if (showErrors)
						{
							errors.Add(new KeyValuePair<string, int>(doc.PurposeTag, doc.Number));
						}
					}

					GetBuiltInSecondaries(_secondaryOccupancyDoc, builtInSecondaries);
				}

				foreach (var secondary in builtInSecondaries)
				{
					var isNumberOfUnitsUse = xVDataCmc.IsNumberOfUnitsUse(secondary.PurposeTag);
					var numberOfUnits = secondary.NumberOfUnits;
					var hasNumberOfUnits = numberOfUnits != 0;

					if (!hideNumberOfUnitsError && isNumberOfUnitsUse && !hasNumberOfUnits)
					{
						RetVal = true;
						if (showErrors)
						{
							errors.Add(new KeyValuePair<string, int>(secondary.PurposeTag, secondary.Number));
						}
					}
				}

				if (errors.Count > 0)
				{
					_numberOfUnits.SetErrors(errors, numberOfUnitsErrorMessage);
				}
			}

			return RetVal;
		}

		/// <summary>
		/// Checks the values already stored in XVData, not the controls, so it shows the state as
		/// of the last SaveData. Each failed rule adds a chain entry and, once errors are due, an
		/// icon; each passed rule clears its icon. A secondary occupancy is checked as a whole by
		/// ValidateSecondaryOcc.
		/// </summary>
		public PageErrorInfo ValidatePage(int pageID)
		{
			PageErrorInfo info = null;
			var docXpertVars = ((ProjectDoc)_pXVData.EstData).Info.XpertVars;

			var purposeDesc = XVRS.PRIMARY_BUILDINGCOLON;
			purposeDesc = purposeDesc + _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc) + ": ";

			if (!_isSecondaryOccupancy)
			{
				var yearBuilt = _pXVData.YearBuilt;
				var profile = _pXVData.Profile;
				var averageStoryHeight = _pXVData.AvgStoryHeight;
				var dimensionedBy = _pXVData.DimensionedBy;

				// Has to be edited
				if (yearBuilt == 0)
				{
					string errorMessage = GetErrorMessageYearBuilt();

					info = this.AddPageErrorInfo(info, pageID, _upDownYearBuilt, purposeDesc + errorMessage);

					if (_pXVWrit.GetResultsPageSeen()
						|| !GetFirstTime())
					{
						_epYearBuilt.SetError(_upDownYearBuilt, errorMessage);
					}
				}
				else
				{
					_epYearBuilt.SetError(_upDownYearBuilt, "");
				}

				if (IsCommercial)
				{
					if (SysMath.IsZero(profile))
					{
						string errorMessage = GetErrorMessageStories();

						info = this.AddPageErrorInfo(info, pageID, _upDownStories, purposeDesc + errorMessage);

						if (_pXVWrit.GetResultsPageSeen()
							|| !GetFirstTime())
						{
							_epStories.SetError(_upDownStories, errorMessage);
						}
					}
					else
					{
						_epStories.SetError(_upDownStories, "");
					}

					if (averageStoryHeight == 0)
					{
						var errorMessage = GetErrorMessageAvgStoryHeight();

						info = this.AddPageErrorInfo(info, pageID, _upDownAvgStoryHeight, purposeDesc + errorMessage);

						if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
						{
							_epAvgStoryHeight.SetError(_upDownAvgStoryHeight, errorMessage);
						}
					}
					else
					{
						_epAvgStoryHeight.SetError(_upDownAvgStoryHeight, "");
					}

					if (ValidateNumberOfUnits(true, null))
					{
						info = AddPageErrorInfo(info, pageID, _numberOfUnits, purposeDesc + GetErrorMessageNumUnits());
					}
				}
				else
				{
					// Agricultural rules depend on how the building is dimensioned: "LW" or an
					// empty value checks height, "LWP" checks story height and number of stories,
					// and any other value checks neither. Walls are always checked.
					if (dimensionedBy == "LW"
						|| IsAgrDimDefault(dimensionedBy))
					{
						info = ValidateHeight(info, pageID);
					}
					else if (dimensionedBy == "LWP")
					{
						info = ValidateStoryHeight(info, pageID);
						info = ValidateNumberOfStories(info, pageID);
					}

					info = ValidateNumberOfWalls(info, pageID);
				}

				if (IsCommercial)
				{
					var foundationShape = _pXVData.GetFoundationShape();
					// "NS" counts as no foundation shape chosen, just like an empty tag.
					if (foundationShape == "NS" || foundationShape.Length == 0)
					{
						var errorMessage = GetErrorMessageFoundationShape();

						info = this.AddPageErrorInfo(info, pageID, _cmbFoundationShape, purposeDesc + errorMessage);

						if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
						{
							_epFoundationShape.SetError(_cmbFoundationShape, errorMessage);
						}
					}
					else
					{
						_epFoundationShape.SetError(_cmbFoundationShape, "");
					}
				}

				info = ValidateFoundation(docXpertVars, info, pageID);

				if (IsCommercial)
				{
					// Below-grade use is validated only when the stored foundation has a positive
					// "B", "HB" or "BB" percent, the same keys ShowHideBasementQuestions uses on
					// the picklist.
					if (_pXVData.GetValueForQuestionSectionAndExpression(
						_pXVData.GetQuestionSectionTag(_pXVData.FSection), "B") > 0 ||
						_pXVData.GetValueForQuestionSectionAndExpression(_pXVData.GetQuestionSectionTag(_pXVData.FSection),
						"HB") > 0 ||
						_pXVData.GetValueForQuestionSectionAndExpression(_pXVData.GetQuestionSectionTag(_pXVData.FSection),
						"BB") > 0)
					{
						// The below-grade percents of the building and its built-in secondaries
						// must total 100, and each one with a positive share needs a quality. For
						// example, 60 plus 30 gives a total of 90 and the 100 percent error. When
						// both errors apply, both are added and the icon keeps the quality message
						// because it is set last.
						var sum = 0;
						var hasDescriptionError = false;

						var builtInSecondaries = new List<XVSecondaryOccupancyDoc>();

						if (!_isSecondaryOccupancy)
						{
							sum += _pXVData.BelowGradeUse;

							if (_pXVData.BelowGradeUse > 0 && _pXVData.BasementQuality.Length == 0)
							{
								hasDescriptionError = true;
							}

							GetBuiltInSecondaries(null, builtInSecondaries);
						}
						else
						{
							sum += _secondaryOccupancyDoc.BelowGradeUse;

							if (_secondaryOccupancyDoc.BelowGradeUse > 0 && _secondaryOccupancyDoc.BasementQualityDesc.Length == 0)
							{
								hasDescriptionError = true;
							}

							GetBuiltInSecondaries(_secondaryOccupancyDoc, builtInSecondaries);
						}

						foreach (XVSecondaryOccupancyDoc secondaryOccupancyDoc in builtInSecondaries)
						{
							var belowGradeUse = secondaryOccupancyDoc.BelowGradeUse;

							sum += belowGradeUse;

							if (belowGradeUse > 0 && secondaryOccupancyDoc.BasementQualityTag.Length == 0)
							{
								hasDescriptionError = true;
							}
						}

						if (sum != 100 || hasDescriptionError)
						{
							if (sum != 100)
							{
								var errorMessage = GetErrorMessageBGU100();

								info = this.AddPageErrorInfo(info, pageID, _belowGradeUse, purposeDesc + errorMessage);

								if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
								{
									_epBasementQuality.SetError(_belowGradeUse, errorMessage);
								}
							}

							if (hasDescriptionError)
							{
								var errorMessage = GetErrorMessageBGUQuality();
								// The quality message is added with two lines, unlike the
								// single-line entries from the protected overload.
								info = AddPageErrorInfo(info, pageID, _belowGradeUse, purposeDesc + errorMessage, 2);

								if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
								{
									_epBasementQuality.SetError(_belowGradeUse, errorMessage);
								}
							}
						}
						else
						{
							_epBasementQuality.SetError(_belowGradeUse, "");
						}
					}
				}

				info = ValidateTypeOfConstruction(docXpertVars, info, pageID);
			}
			else
			{
				info = ValidateSecondaryOcc(info, pageID, _secondaryOccupancyDoc);
			}

			return info;
		}

		/// <summary>
		/// Builds the prefix "Attached building N: use: " from the occupancy's position among
		/// attached occupancies, then checks the occupancy's stored values. Every entry carries the
		/// occupancy number and a SEC_OCC control ID, so SetFocus can find the field. Only stories,
		/// height and below-grade use also set icons.
		/// </summary>
		private PageErrorInfo ValidateSecondaryOcc(PageErrorInfo info, int pageID, XVSecondaryOccupancyDoc doc)
		{
			var number = AdditionalOccupancyNumber(doc);

			var purposeDesc = XVRS.ATTACHED_BUILDING_;

			purposeDesc = string.Format("{0} {1}: {2}: ", purposeDesc, number, _pXVWrit.GetDisplayPurposeDesc(doc.PurposeDesc));

			var yearBuilt = doc.YearBuilt;

			if (yearBuilt == 0)
			{
				info = AddPageErrorInfo(info, pageID, number, SEC_OCC_YEAR_BUILT, purposeDesc + GetErrorMessageYearBuilt());
			}

			if (IsCommercial)
			{
				var stories = doc.Stories;

				if (SysMath.IsZero(stories))
				{
					info = AddPageErrorInfo(info, pageID, number, SEC_OCC_STORIES, purposeDesc + GetErrorMessageStories());

					if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
					{
						_epStories.SetError(_upDownStories, GetErrorMessageStories());
					}
				}
				else
				{
					_epStories.SetError(_upDownStories, string.Empty);
				}
			}
			else
			{
				if (doc.DimensionedBy == "LW" ||
					IsAgrDimDefault(doc.DimensionedBy))
				{
					var height = doc.Height;
					if (height == 0)
					{
						var errorMessage = purposeDesc + ERROR_MESSAGE_INVALID_SECONDARY_OCCUPANCY_EAVE_HEIGHT;
						info = AddPageErrorInfo(info, pageID, number, SEC_OCC_HEIGHT, errorMessage);

						if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
						{
							_epHeight.SetError(_upDownHeight, errorMessage);
						}
						else
						{
							_epHeight.SetError(_upDownHeight, "");
						}
					}
					else
					{
						_epHeight.SetError(_upDownHeight, "");
					}
				}
				else if (doc.DimensionedBy == "LWP")
				{
					var storyHeight = doc.StoryHeight;

					// With the default minimum of 6, a story height of 5 fails and is reported
					// with the average story height message.
					if (storyHeight < MIN_STORY_HEIGHT)
					{
						info = AddPageErrorInfo(info, pageID, number, SEC_OCC_STORY_HEIGHT, purposeDesc + GetErrorMessageAvgStoryHeight());
					}
				}
			}

			var averageStoryHeight = doc.AverageStoryHeight;

			if (IsCommercial && averageStoryHeight == 0)
			{
				info = AddPageErrorInfo(info, pageID, number, SEC_OCC_AVERAGE_STORY_HEIGHT, purposeDesc + GetErrorMessageAvgStoryHeight());
			}

			if (IsCommercial && ValidateNumberOfUnits(false, doc))
			{
				info = AddPageErrorInfo(info, pageID, number, SEC_OCC_NUM_UNITS, purposeDesc + GetErrorMessageNumUnits());
			}

			var foundationShapeTag = string.Empty;

			if (IsCommercial)
			{
				foundationShapeTag = doc.FoundationShapeTag;

				if (foundationShapeTag.Length == 0 || foundationShapeTag == "NS")
				{
					info = AddPageErrorInfo(info, pageID, number, SEC_OCC_FOUNDATION_SHAPE, purposeDesc + GetErrorMessageFoundationShape());
				}
			}

			// Foundation and supporting wall percents must each total exactly 100 across the
			// occupancy's items.
			var foundationTotal = _pXVData.GetSecondaryOccupancyQuestionSectionTotal(doc.FoundationItemsInfo);

			if (foundationTotal != 100)
			{
				info = AddPageErrorInfo(info, pageID, number, SEC_OCC_FOUNDATION, purposeDesc + ERROR_MESSAGE_FOUNDATION);
			}
			
		    int basementUsePercent;
		    bool hasDescriptionError;
		    List<XVSecondaryOccupancyDoc> builtInSecondaries;
		    XVSecondaryOccupancyDoc currentSecOcc;
		    
			// The below-grade total is taken from this section's own secondary occupancy copy and
			// its built-in secondaries, and only while the below-grade panel is shown.
			if (IsCommercial && ShowBelowGradeUse)
			{
                basementUsePercent = 0;

			    {
			        basementUsePercent += _secondaryOccupancyDoc.BelowGradeUse;
                    hasDescriptionError = false;
                    if ((_secondaryOccupancyDoc.BelowGradeUse > 0) && (_secondaryOccupancyDoc.BasementQualityTag.Length == 0))
                    {
                        hasDescriptionError = true;
                    }

                    builtInSecondaries = new List<XVSecondaryOccupancyDoc>();
                    GetBuiltInSecondaries(_secondaryOccupancyDoc, builtInSecondaries);

                    for (var i = 0; i < builtInSecondaries.Count; ++i )
                    {
                        currentSecOcc = builtInSecondaries[i];
                        var belowGradeUse = currentSecOcc.BelowGradeUse;

                        basementUsePercent += belowGradeUse;

                        if ((belowGradeUse > 0) && (currentSecOcc.BasementQualityTag.Length == 0))
                        {
                            hasDescriptionError = true;
                        }
                    }

                    if (basementUsePercent != 100 || hasDescriptionError)
			        {
			            if (basementUsePercent != 100)
			            {
                            var errorMessage = GetErrorMessageBGU100();
                            info = AddPageErrorInfo(info, pageID, number, SEC_OCC_BELOW_GRADE_USE, purposeDesc + errorMessage);

			                if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
			                {
			                    _epBasementQuality.SetError(_belowGradeUse, errorMessage);
			                }
			            }

			            if (hasDescriptionError)
			            {
			                var errorMessage = GetErrorMessageBGUQuality();
                            info = AddPageErrorInfo(info, pageID, number, SEC_OCC_BELOW_GRADE_USE, purposeDesc + errorMessage);

			                if (_pXVWrit.GetResultsPageSeen() || !GetFirstTime())
			                {
			                    _epBasementQuality.SetError(_belowGradeUse, errorMessage);
			                }
			            }
			        }
                    else
			        {
			            _epBasementQuality.SetError(_belowGradeUse, "");
			        }
			    }
			}
			var supportingWallsTotal = _pXVData.GetSecondaryOccupancyQuestionSectionTotal(doc.SupportingWallsItemsInfo);

			if (supportingWallsTotal != 100)
			{
				info = AddPageErrorInfo(info, pageID, number, SEC_OCC_SUPPORTING_WALLS, purposeDesc + ERROR_MESSAGE_SUPPORTING_WALLS);
			}

			return info;
		}

		/// <summary>
		/// With null, it reads the top-level secondary occupancies of the XV document; otherwise it
		/// reads the given occupancy's nested ones. It copies entries in order and stops at the
		/// first attached one, so [built-in, built-in, attached, built-in] yields the first two.
		/// Copies are needed because GetNext reuses the cursor document.
		/// </summary>
		private void GetBuiltInSecondaries(XVSecondaryOccupancyDoc secondaryOccupancyDoc, List<XVSecondaryOccupancyDoc> builtInSecondaries)
		{
			XVSecondaryOccupanciesDoc secondaryOccupancies;

			if (secondaryOccupancyDoc == null)
			{
				XVDoc docXV = _pXVData.NewXVDoc;
				secondaryOccupancies = docXV.SecondaryOccupancies;
			}
			else
			{
				secondaryOccupancies = secondaryOccupancyDoc.AdditionalOccupanciesUses;
			}

			XVSecondaryOccupancyDoc innerSecondaryOccupancyDoc = new XVSecondaryOccupancyDoc();

			if (secondaryOccupancies.GetFirst(innerSecondaryOccupancyDoc))
			{
				do
				{
					if (innerSecondaryOccupancyDoc.Attached)
					{
						break;
					}

					builtInSecondaries.Add(new XVSecondaryOccupancyDoc(innerSecondaryOccupancyDoc));

				} while (secondaryOccupancies.GetNext(innerSecondaryOccupancyDoc, innerSecondaryOccupancyDoc));
			}
		}

		/// <summary>
		/// Returns the 1-based position of the occupancy among attached top-level occupancies. For
		/// [attached A, built-in, attached B], B gets 2. A null occupancy gives 0, and one that is
		/// not found gives the total count of attached occupancies.
		/// </summary>
		private int AdditionalOccupancyNumber(XVSecondaryOccupancyDoc secondaryOccupancyDoc)
		{
			var number = 0;

			if (secondaryOccupancyDoc == null)
			{
				return number;
			}

			XVSecondaryOccupanciesDoc secondaryOccupancies;
			var docXV = _pXVData.NewXVDoc;
			secondaryOccupancies = docXV.SecondaryOccupancies;

			var innerSecondaryOccupancyDoc = new XVSecondaryOccupancyDoc();

			if (secondaryOccupancies.GetFirst(innerSecondaryOccupancyDoc))
			{
				do
				{
					if (innerSecondaryOccupancyDoc.Attached)
					{
						number++;

						if (secondaryOccupancyDoc.Equals(innerSecondaryOccupancyDoc))
						{
							break;
						}
					}
				} while (secondaryOccupancies.GetNext(innerSecondaryOccupancyDoc, innerSecondaryOccupancyDoc));
			}

			return number;
		}

		/// <summary>
		/// Handlers wired once LoadData finds the first-time flag set. They sit alongside those
		/// from RegisterEvents.
		/// </summary>
		private void WireUpEvents()
		{
			_upDownYearBuilt.Spinner2ValueChanged += _upDownYearBuilt_Spinner2ValueChanged;

			_pklstFoundation.PicklistChanged += _pklstFoundation_Changed;
			_pklstTypeOfConstruction.PicklistChanged += _pklstTypeOfConstruction_Changed;

			_upDownYearBuilt.GotFocus += _upDownYearBuilt_GotFocus;
			_pklstFoundation.GotFocus += _pklstFoundation_GotFocus;
			_pklstTypeOfConstruction.GotFocus += _pklstTypeOfConstruction_GotFocus;

			_belowGradeUse.BelowGradeUseChanged += _belowGradeUse_Changed;
			_numberOfUnits.NumberOfUnitsChanged += _numberOfUnits_Changed;
		}

		/// <summary>
		/// Default edited state for subclasses that do not track these struct variables.
		/// </summary>
		protected virtual bool GetAvgStoryHeightStructVarEdited()
		{
			return true;
		}

		protected virtual bool GetBushelCapacityStructVarEdited()
		{
			return true;
		}

		protected virtual bool GetHeightStructVarEdited()
		{
			return true;
		}

		/// <summary>
		/// The basement questions are re-evaluated even during LoadData so the loaded foundation
		/// decides their visibility. Square foot detail customizations run only for edits made
		/// outside a load.
		/// </summary>
		private void _pklstFoundation_PicklistChanged(object sender, PicklistChangedEventArgs e)
		{
			ShowHideBasementQuestions();

			if (!_onLoad)
			{
				DoFoundationCustomizationsFromSFDetail();
			}
		}

		private void _cmbFoundationShape_GotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		/// <summary>
		/// Picklists grow and shrink as rows are added, so a size change re-stacks every panel
		/// below them.
		/// </summary>
		private void _pklstFoundation_SizeChanged(object sender, EventArgs e)
		{
			AdjustLayout();
		}

		private void _upDownHeight_GotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		private void FoundationGotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		private void AvgStoryHeightGotFocus(object sender, EventArgs e)
		{
			if (IsCommercial)
			{
				StructureSectionGotFocus(sender);
			}
		}

		private void NumUnitsGotFocus(object sender, EventArgs e)
		{
			if (IsCommercial)
			{
				StructureSectionGotFocus(sender);
			}
		}

		private void StoriesGotFocus(object sender, EventArgs e)
		{
			if (IsCommercial)
			{
				StructureSectionGotFocus(sender);
			}
		}

		private void TypeOfConstructionGotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		private void TypeOfConstructionPicklist_SizeChanged(object sender, EventArgs e)
		{
			AdjustLayout();
		}

		private void YearBuiltGotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		/// <summary>
		/// A year below _warningYear is blanked and a warning naming that year is shown when the
		/// spinner loses focus.
		/// </summary>
		public void YearBuiltLeave(object sender, EventArgs e)
		{
			if (_upDownYearBuilt.Value < _warningYear)
			{
				_upDownYearBuilt.Text = "";
				MessageBoxOld.Warning(this, XVRS.WARNING__JALTEREL_NOT_DESIGNED_FOR_VALUATIONS_ON_HOMES_BUILT_BEFORE_0DOT(_warningYear));
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container owns the ErrorProviders created in InitializeComponent, so disposing
			// it releases them.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout. AdjustLayout replaces the Top positions set here, SetMaxYear replaces
		/// the year-built maximum, and the mode setup removes the panels the mode does not use. The
		/// stories maximum of 0 stays until ApplyProfileLimit sets a limit.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			_crdStructure = new Card();
			_lblHalfBasementAsterisk = new Label();
			_lblBasementAsterisk = new Label();
			_pnlSFDetailEdit = new Panel();
			_lblSFDetailWindow = new Label();
			_lnkLblEditSFDetail = new LinkLabel();
			_lblAsteriskDesc = new Label();
			_pnlDiaphragmSlurryWalls = new Panel();
			_cbDiaphragmSlurryWalls = new CheckBox();
			_pnlDeepPilings = new Panel();
			_cbDeepPilings = new CheckBox();
			_pnlBelowGradeLevels = new Panel();
			_lblBelowGradeLevelsAsterisk = new Label();
			_upDownBelowGradeLevels = new AsymSpinner2();
			_lblBelowGradeLevels = new EmphasisLabel();
			_numberOfUnits = new NumberOfUnits();
			_pnlLoft = new Panel();
			_pklstLoft = new Picklist();
			_chkLoftFinished = new CheckBox();
			_pnlStoryHeight = new Panel();
			_lblStoryHeight = new EmphasisLabel();
			_upDownStoryHeight = new AsymSpinner2();
			_pnlFoundationShape = new Panel();
			_cmbFoundationShape = new ComboBox();
			_lblFoundationShape = new Label();
			_pnlAgrNumberOfStories = new Panel();
			_lblAgrNumberOfStories = new EmphasisLabel();
			_cmbNumberOfStories = new ComboBox();
			_pnlBelowGradeUse = new Panel();
			_lblBelowGradeUse = new Label();
			_belowGradeUse = new BelowGradeUse();
			_pnlFoundationType = new Panel();
			_pklstFoundation = new Picklist();
			_lblFoundationType = new Label();
			_pnlNumExtWalls = new Panel();
			_cmbNumberOfWalls = new ComboBox();
			_lblNumberOfWalls = new Label();
			_pnlTypeOfConstruction = new Panel();
			_pklstTypeOfConstruction = new Picklist();
			_lblTypeOfConstruction = new EmphasisLabel();
			_pnlAvgStoryHeight = new Panel();
			_lblAvgStoryHeight = new EmphasisLabel();
			_upDownAvgStoryHeight = new AsymSpinner2();
			_pnlStories = new Panel();
			_lblNumberOfStoriesAsterisk = new Label();
			_lblNumberOfStories = new EmphasisLabel();
			_upDownStories = new AsymSpinner2();
			_pnlHeightToEaves = new Panel();
			_lblHeight = new Label();
			_upDownHeight = new AsymSpinner2();
			_pnlYearBuilt = new Panel();
			_upDownYearBuilt = new AsymSpinner2();
			_lblYear = new EmphasisLabel();
			_pnlExteriorShell = new Panel();
			_chkUnfinished = new CheckBox();
			_lnkESOSelectTypes = new LinkLabel();
			_pnlUse = new Panel();
			_lblUse = new EmphasisLabel();
			_lblUseTitle = new EmphasisLabel();
			_epStories = new ErrorProvider(components);
			_epQuality = new ErrorProvider(components);
			_epHeight = new ErrorProvider(components);
			_epBasementQuality = new ErrorProvider(components);
			_epAvgStoryHeight = new ErrorProvider(components);
			_epYearBuilt = new ErrorProvider(components);
			_epFoundationShape = new ErrorProvider(components);
			_epStoryHeight = new ErrorProvider(components);
			_crdStructure.SuspendLayout();
			_pnlSFDetailEdit.SuspendLayout();
			_pnlDiaphragmSlurryWalls.SuspendLayout();
			_pnlDeepPilings.SuspendLayout();
			_pnlBelowGradeLevels.SuspendLayout();
			_pnlLoft.SuspendLayout();
			_pnlStoryHeight.SuspendLayout();
			_pnlFoundationShape.SuspendLayout();
			_pnlAgrNumberOfStories.SuspendLayout();
			_pnlBelowGradeUse.SuspendLayout();
			_pnlFoundationType.SuspendLayout();
			_pnlNumExtWalls.SuspendLayout();
			_pnlTypeOfConstruction.SuspendLayout();
			_pnlAvgStoryHeight.SuspendLayout();
			_pnlStories.SuspendLayout();
			_pnlHeightToEaves.SuspendLayout();
			_pnlYearBuilt.SuspendLayout();
			_pnlExteriorShell.SuspendLayout();
			_pnlUse.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) _epStories).BeginInit();
			((System.ComponentModel.ISupportInitialize) _epQuality).BeginInit();
			((System.ComponentModel.ISupportInitialize) _epHeight).BeginInit();
			((System.ComponentModel.ISupportInitialize) _epBasementQuality).BeginInit();
			((System.ComponentModel.ISupportInitialize) _epAvgStoryHeight).BeginInit();
			((System.ComponentModel.ISupportInitialize) _epYearBuilt).BeginInit();
			((System.ComponentModel.ISupportInitialize) _epFoundationShape).BeginInit();
			((System.ComponentModel.ISupportInitialize) _epStoryHeight).BeginInit();
			SuspendLayout();
			// 
			// _crdStructure
			// 
			_crdStructure.CardBackColor = Color.White;
			_crdStructure.CardForeColor = Color.Empty;
			_crdStructure.Collapsible = false;
			_crdStructure.Controls.Add(_lblHalfBasementAsterisk);
			_crdStructure.Controls.Add(_lblBasementAsterisk);
			_crdStructure.Controls.Add(_pnlSFDetailEdit);
			_crdStructure.Controls.Add(_pnlDiaphragmSlurryWalls);
			_crdStructure.Controls.Add(_pnlDeepPilings);
			_crdStructure.Controls.Add(_pnlBelowGradeLevels);
			_crdStructure.Controls.Add(_numberOfUnits);
			_crdStructure.Controls.Add(_pnlLoft);
			_crdStructure.Controls.Add(_pnlStoryHeight);
			_crdStructure.Controls.Add(_pnlFoundationShape);
			_crdStructure.Controls.Add(_pnlAgrNumberOfStories);
			_crdStructure.Controls.Add(_pnlBelowGradeUse);
			_crdStructure.Controls.Add(_pnlFoundationType);
			_crdStructure.Controls.Add(_pnlNumExtWalls);
			_crdStructure.Controls.Add(_pnlTypeOfConstruction);
			_crdStructure.Controls.Add(_pnlAvgStoryHeight);
			_crdStructure.Controls.Add(_pnlStories);
			_crdStructure.Controls.Add(_pnlHeightToEaves);
			_crdStructure.Controls.Add(_pnlYearBuilt);
			_crdStructure.Controls.Add(_pnlExteriorShell);
			_crdStructure.Controls.Add(_pnlUse);
			_crdStructure.Location = new Point(0, 0);
			_crdStructure.Name = "_crdStructure";
			_crdStructure.Size = new Size(799, 851);
			_crdStructure.TabIndex = 0;
			_crdStructure.TabStop = false;
			_crdStructure.Text = "Structure";
			// 
			// _lblHalfBasementAsterisk
			// 
			_lblHalfBasementAsterisk.AutoSize = true;
			_lblHalfBasementAsterisk.Location = new Point(515, 496);
			_lblHalfBasementAsterisk.Name = "_lblHalfBasementAsterisk";
			_lblHalfBasementAsterisk.Size = new Size(13, 13);
			_lblHalfBasementAsterisk.TabIndex = 87;
			_lblHalfBasementAsterisk.Text = "*";
			_lblHalfBasementAsterisk.Visible = false;
			// 
			// _lblBasementAsterisk
			// 
			_lblBasementAsterisk.AutoSize = true;
			_lblBasementAsterisk.Location = new Point(515, 473);
			_lblBasementAsterisk.Name = "_lblBasementAsterisk";
			_lblBasementAsterisk.Size = new Size(13, 13);
			_lblBasementAsterisk.TabIndex = 86;
			_lblBasementAsterisk.Text = "*";
			_lblBasementAsterisk.Visible = false;
			// 
			// _pnlSFDetailEdit
			// 
			_pnlSFDetailEdit.Controls.Add(_lblSFDetailWindow);
			_pnlSFDetailEdit.Controls.Add(_lnkLblEditSFDetail);
			_pnlSFDetailEdit.Controls.Add(_lblAsteriskDesc);
			_pnlSFDetailEdit.Location = new Point(508, 818);
			_pnlSFDetailEdit.Name = "_pnlSFDetailEdit";
			_pnlSFDetailEdit.Size = new Size(173, 22);
			_pnlSFDetailEdit.TabIndex = 85;
			_pnlSFDetailEdit.Visible = false;
			// 
			// _lblSFDetailWindow
			// 
			_lblSFDetailWindow.AutoSize = true;
			_lblSFDetailWindow.Location = new Point(51, 3);
			_lblSFDetailWindow.Name = "_lblSFDetailWindow";
			_lblSFDetailWindow.Size = new Size(113, 13);
			_lblSFDetailWindow.TabIndex = 2;
			_lblSFDetailWindow.Text = "in sq.ft. detail window";
			// 
			// _lnkLblEditSFDetail
			// 
			_lnkLblEditSFDetail.AutoSize = true;
			_lnkLblEditSFDetail.Location = new Point(29, 3);
			_lnkLblEditSFDetail.Name = "_lnkLblEditSFDetail";
			_lnkLblEditSFDetail.Size = new Size(25, 13);
			_lnkLblEditSFDetail.TabIndex = 1;
			_lnkLblEditSFDetail.TabStop = true;
			_lnkLblEditSFDetail.Text = "edit";
			// 
			// _lblAsteriskDesc
			// 
			_lblAsteriskDesc.AutoSize = true;
			_lblAsteriskDesc.Location = new Point(3, 3);
			_lblAsteriskDesc.Name = "_lblAsteriskDesc";
			_lblAsteriskDesc.Size = new Size(27, 13);
			_lblAsteriskDesc.TabIndex = 0;
			_lblAsteriskDesc.Text = "* -- ";
			// 
			// _pnlDiaphragmSlurryWalls
			// 
			_pnlDiaphragmSlurryWalls.AutoSize = true;
			_pnlDiaphragmSlurryWalls.Controls.Add(_cbDiaphragmSlurryWalls);
			_pnlDiaphragmSlurryWalls.Location = new Point(14, 612);
			_pnlDiaphragmSlurryWalls.Name = "_pnlDiaphragmSlurryWalls";
			_pnlDiaphragmSlurryWalls.Size = new Size(768, 28);
			_pnlDiaphragmSlurryWalls.TabIndex = 35;
			// 
			// _cbDiaphragmSlurryWalls
			// 
			_cbDiaphragmSlurryWalls.AutoSize = true;
			_cbDiaphragmSlurryWalls.Location = new Point(32, 4);
			_cbDiaphragmSlurryWalls.Name = "_cbDiaphragmSlurryWalls";
			_cbDiaphragmSlurryWalls.Size = new Size(74, 17);
			_cbDiaphragmSlurryWalls.TabIndex = 1;
			_cbDiaphragmSlurryWalls.Text = "________";
			_cbDiaphragmSlurryWalls.UseVisualStyleBackColor = true;
			// 
			// _pnlDeepPilings
			// 
			_pnlDeepPilings.AutoSize = true;
			_pnlDeepPilings.Controls.Add(_cbDeepPilings);
			_pnlDeepPilings.Location = new Point(14, 581);
			_pnlDeepPilings.Name = "_pnlDeepPilings";
			_pnlDeepPilings.Size = new Size(768, 28);
			_pnlDeepPilings.TabIndex = 34;
			// 
			// _cbDeepPilings
			// 
			_cbDeepPilings.AutoSize = true;
			_cbDeepPilings.Location = new Point(32, 4);
			_cbDeepPilings.Name = "_cbDeepPilings";
			_cbDeepPilings.Size = new Size(74, 17);
			_cbDeepPilings.TabIndex = 1;
			_cbDeepPilings.Text = "________";
			_cbDeepPilings.UseVisualStyleBackColor = true;
			// 
			// _pnlBelowGradeLevels
			// 
			_pnlBelowGradeLevels.AutoSize = true;
			_pnlBelowGradeLevels.Controls.Add(_lblBelowGradeLevelsAsterisk);
			_pnlBelowGradeLevels.Controls.Add(_upDownBelowGradeLevels);
			_pnlBelowGradeLevels.Controls.Add(_lblBelowGradeLevels);
			_pnlBelowGradeLevels.Location = new Point(14, 550);
			_pnlBelowGradeLevels.Name = "_pnlBelowGradeLevels";
			_pnlBelowGradeLevels.Size = new Size(768, 28);
			_pnlBelowGradeLevels.TabIndex = 33;
			// 
			// _lblBelowGradeLevelsAsterisk
			// 
			_lblBelowGradeLevelsAsterisk.AutoSize = true;
			_lblBelowGradeLevelsAsterisk.Location = new Point(276, 4);
			_lblBelowGradeLevelsAsterisk.Name = "_lblBelowGradeLevelsAsterisk";
			_lblBelowGradeLevelsAsterisk.Size = new Size(13, 13);
			_lblBelowGradeLevelsAsterisk.TabIndex = 16;
			_lblBelowGradeLevelsAsterisk.Text = "*";
			_lblBelowGradeLevelsAsterisk.Visible = false;
			// 
			// _upDownBelowGradeLevels
			// 
			_upDownBelowGradeLevels.Increment = 1;
			_upDownBelowGradeLevels.Location = new Point(229, 2);
			_upDownBelowGradeLevels.Name = "_upDownBelowGradeLevels";
			_upDownBelowGradeLevels.Size = new Size(42, 23);
			_upDownBelowGradeLevels.TabIndex = 1;
			// 
			// _lblBelowGradeLevels
			// 
			_lblBelowGradeLevels.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblBelowGradeLevels.BorderStyle = BorderStyle.None;
			_lblBelowGradeLevels.Cursor = Cursors.Arrow;
			_lblBelowGradeLevels.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblBelowGradeLevels.LabelText = "________";
			_lblBelowGradeLevels.Location = new Point(32, 4);
			_lblBelowGradeLevels.Name = "_lblBelowGradeLevels";
			_lblBelowGradeLevels.ReadOnly = true;
			_lblBelowGradeLevels.ScrollBars = RichTextBoxScrollBars.None;
			_lblBelowGradeLevels.Size = new Size(238, 16);
			_lblBelowGradeLevels.TabIndex = 0;
			_lblBelowGradeLevels.TabStop = false;
			_lblBelowGradeLevels.Text = "________";
			// 
			// _numberOfUnits
			// 
			_numberOfUnits.Location = new Point(14, 260);
			_numberOfUnits.Name = "_numberOfUnits";
			_numberOfUnits.ShowErrors = false;
			_numberOfUnits.Size = new Size(768, 28);
			_numberOfUnits.TabIndex = 28;
			// 
			// _pnlLoft
			// 
			_pnlLoft.AutoSize = true;
			_pnlLoft.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_pnlLoft.Controls.Add(_pklstLoft);
			_pnlLoft.Controls.Add(_chkLoftFinished);
			_pnlLoft.Location = new Point(14, 736);
			_pnlLoft.Name = "_pnlLoft";
			_pnlLoft.Size = new Size(638, 76);
			_pnlLoft.TabIndex = 25;
			// 
			// _pklstLoft
			// 
			_pklstLoft.AddRemoveButton = true;
			_pklstLoft.AddRemoveLeft = 302;
			_pklstLoft.AddRemoveSecondColumnLeft = 426;
			_pklstLoft.AllowPast100 = false;
			_pklstLoft.AllowUnder100 = true;
			_pklstLoft.AllowZero = true;
			_pklstLoft.AlternatingBackColor = SystemColors.Control;
			_pklstLoft.CheckBox = true;
			_pklstLoft.CheckBoxLeft = 10;
			_pklstLoft.CheckBoxSecondColumnWidth = 152;
			_pklstLoft.CheckBoxWidth = 152;
			_pklstLoft.ComboBox = false;
			_pklstLoft.ComboBoxLeft = 10;
			_pklstLoft.ComboBoxSecondColumnLeft = 172;
			_pklstLoft.ComboBoxSecondColumnWidth = 152;
			_pklstLoft.ComboBoxWidth = 200;
			_pklstLoft.DistributePercentsOverGroupsOnly = false;
			_pklstLoft.Location = new Point(1, 1);
			_pklstLoft.Name = "_pklstLoft";
			_pklstLoft.NumberOfPicklistItems = 0;
			_pklstLoft.OneColumn = true;
			_pklstLoft.Percent = true;
			_pklstLoft.PercentSignSecondColumnLeft = 400;
			_pklstLoft.PicklistItemHeight = 25;
			_pklstLoft.SecondColumnLeft = 0;
			_pklstLoft.ShowErrorIcons = false;
			_pklstLoft.Size = new Size(494, 72);
			_pklstLoft.SquareFootageSecondColumnLeft = 400;
			_pklstLoft.SuspendColumnProperties = false;
			_pklstLoft.SuspendTotalLabelsVisibilites = false;
			_pklstLoft.TabIndex = 0;
			_pklstLoft.UpDown = true;
			_pklstLoft.UpDownDecrement = 1;
			_pklstLoft.UpDownIncrement = 10;
			_pklstLoft.UpDownLeft = 228;
			_pklstLoft.UpDownMax = 100;
			_pklstLoft.UpDownMaxLength = 3;
			_pklstLoft.UpDownMin = 0;
			_pklstLoft.UpDownSecondColumnLeft = 358;
			_pklstLoft.UpDownSecondColumnWidth = 42;
			_pklstLoft.UpDownUseCommas = false;
			_pklstLoft.UpDownWidth = 42;
			_pklstLoft.UseSecondColumnProperties = false;
			_pklstLoft.UseSystemColors = true;
			// 
			// _chkLoftFinished
			// 
			_chkLoftFinished.FlatStyle = FlatStyle.System;
			_chkLoftFinished.Location = new Point(501, 3);
			_chkLoftFinished.Name = "_chkLoftFinished";
			_chkLoftFinished.Size = new Size(134, 21);
			_chkLoftFinished.TabIndex = 1;
			_chkLoftFinished.Text = "Finished";
			// 
			// _pnlStoryHeight
			// 
			_pnlStoryHeight.AutoSize = true;
			_pnlStoryHeight.Controls.Add(_lblStoryHeight);
			_pnlStoryHeight.Controls.Add(_upDownStoryHeight);
			_pnlStoryHeight.Location = new Point(14, 139);
			_pnlStoryHeight.Name = "_pnlStoryHeight";
			_pnlStoryHeight.Size = new Size(768, 29);
			_pnlStoryHeight.TabIndex = 81;
			// 
			// _lblStoryHeight
			// 
			_lblStoryHeight.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblStoryHeight.BorderStyle = BorderStyle.None;
			_lblStoryHeight.Cursor = Cursors.Arrow;
			_lblStoryHeight.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblStoryHeight.LabelText = "Story Height:";
			_lblStoryHeight.Location = new Point(1, 1);
			_lblStoryHeight.Name = "_lblStoryHeight";
			_lblStoryHeight.ReadOnly = true;
			_lblStoryHeight.ScrollBars = RichTextBoxScrollBars.None;
			_lblStoryHeight.Size = new Size(131, 16);
			_lblStoryHeight.TabIndex = 25;
			_lblStoryHeight.TabStop = false;
			_lblStoryHeight.Text = "Story Height:";
			// 
			// _upDownStoryHeight
			// 
			_upDownStoryHeight.Increment = 1;
			_upDownStoryHeight.Location = new Point(229, 1);
			_upDownStoryHeight.MaxValue = 99;
			_upDownStoryHeight.MinValue = 6;
			_upDownStoryHeight.Name = "_upDownStoryHeight";
			_upDownStoryHeight.Size = new Size(100, 23);
			_upDownStoryHeight.TabIndex = 22;
			_upDownStoryHeight.Value = 6;
			// 
			// _pnlFoundationShape
			// 
			_pnlFoundationShape.AutoSize = true;
			_pnlFoundationShape.Controls.Add(_cmbFoundationShape);
			_pnlFoundationShape.Controls.Add(_lblFoundationShape);
			_pnlFoundationShape.Location = new Point(14, 291);
			_pnlFoundationShape.Name = "_pnlFoundationShape";
			_pnlFoundationShape.Size = new Size(768, 27);
			_pnlFoundationShape.TabIndex = 30;
			// 
			// _cmbFoundationShape
			// 
			_cmbFoundationShape.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbFoundationShape.Location = new Point(229, 1);
			_cmbFoundationShape.Name = "_cmbFoundationShape";
			_cmbFoundationShape.Size = new Size(188, 21);
			_cmbFoundationShape.TabIndex = 15;
			// 
			// _lblFoundationShape
			// 
			_lblFoundationShape.Font = new Font("Tahoma", 8.25F);
			_lblFoundationShape.Location = new Point(1, 1);
			_lblFoundationShape.Name = "_lblFoundationShape";
			_lblFoundationShape.Size = new Size(212, 16);
			_lblFoundationShape.TabIndex = 14;
			_lblFoundationShape.Text = "Foundation Shape:";
			_lblFoundationShape.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _pnlAgrNumberOfStories
			// 
			_pnlAgrNumberOfStories.AutoSize = true;
			_pnlAgrNumberOfStories.Controls.Add(_lblAgrNumberOfStories);
			_pnlAgrNumberOfStories.Controls.Add(_cmbNumberOfStories);
			_pnlAgrNumberOfStories.Location = new Point(14, 196);
			_pnlAgrNumberOfStories.Name = "_pnlAgrNumberOfStories";
			_pnlAgrNumberOfStories.Size = new Size(768, 32);
			_pnlAgrNumberOfStories.TabIndex = 80;
			// 
			// _lblAgrNumberOfStories
			// 
			_lblAgrNumberOfStories.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblAgrNumberOfStories.BorderStyle = BorderStyle.None;
			_lblAgrNumberOfStories.Cursor = Cursors.Arrow;
			_lblAgrNumberOfStories.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblAgrNumberOfStories.LabelText = "Number of Stories:";
			_lblAgrNumberOfStories.Location = new Point(1, 1);
			_lblAgrNumberOfStories.Name = "_lblAgrNumberOfStories";
			_lblAgrNumberOfStories.ReadOnly = true;
			_lblAgrNumberOfStories.ScrollBars = RichTextBoxScrollBars.None;
			_lblAgrNumberOfStories.Size = new Size(212, 16);
			_lblAgrNumberOfStories.TabIndex = 24;
			_lblAgrNumberOfStories.TabStop = false;
			_lblAgrNumberOfStories.Text = "Number of Stories:";
			// 
			// _cmbNumberOfStories
			// 
			_cmbNumberOfStories.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbNumberOfStories.Location = new Point(229, 1);
			_cmbNumberOfStories.Name = "_cmbNumberOfStories";
			_cmbNumberOfStories.Size = new Size(100, 21);
			_cmbNumberOfStories.TabIndex = 23;
			// 
			// _pnlBelowGradeUse
			// 
			_pnlBelowGradeUse.AutoSize = true;
			_pnlBelowGradeUse.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_pnlBelowGradeUse.Controls.Add(_lblBelowGradeUse);
			_pnlBelowGradeUse.Controls.Add(_belowGradeUse);
			_pnlBelowGradeUse.Location = new Point(14, 647);
			_pnlBelowGradeUse.Name = "_pnlBelowGradeUse";
			_pnlBelowGradeUse.Size = new Size(519, 82);
			_pnlBelowGradeUse.TabIndex = 36;
			// 
			// _lblBelowGradeUse
			// 
			_lblBelowGradeUse.AutoSize = true;
			_lblBelowGradeUse.Location = new Point(1, 1);
			_lblBelowGradeUse.Name = "_lblBelowGradeUse";
			_lblBelowGradeUse.Size = new Size(92, 13);
			_lblBelowGradeUse.TabIndex = 1;
			_lblBelowGradeUse.Text = "Below Grade Use:";
			// 
			// _belowGradeUse
			// 
			_belowGradeUse.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_belowGradeUse.Loading = false;
			_belowGradeUse.Location = new Point(20, 21);
			_belowGradeUse.Name = "_belowGradeUse";
			_belowGradeUse.Size = new Size(496, 58);
			_belowGradeUse.TabIndex = 33;
			_belowGradeUse.Total = 0;
			// 
			// _pnlFoundationType
			// 
			_pnlFoundationType.AutoSize = true;
			_pnlFoundationType.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_pnlFoundationType.Controls.Add(_pklstFoundation);
			_pnlFoundationType.Controls.Add(_lblFoundationType);
			_pnlFoundationType.Location = new Point(14, 452);
			_pnlFoundationType.Name = "_pnlFoundationType";
			_pnlFoundationType.Size = new Size(495, 96);
			_pnlFoundationType.TabIndex = 32;
			// 
			// _pklstFoundation
			// 
			_pklstFoundation.AddRemoveButton = true;
			_pklstFoundation.AddRemoveLeft = 384;
			_pklstFoundation.AddRemoveSecondColumnLeft = 426;
			_pklstFoundation.AllowPast100 = false;
			_pklstFoundation.AllowUnder100 = false;
			_pklstFoundation.AllowZero = true;
			_pklstFoundation.AlternatingBackColor = SystemColors.Control;
			_pklstFoundation.CheckBox = false;
			_pklstFoundation.CheckBoxLeft = 10;
			_pklstFoundation.CheckBoxSecondColumnWidth = 152;
			_pklstFoundation.CheckBoxWidth = 152;
			_pklstFoundation.ComboBox = true;
			_pklstFoundation.ComboBoxLeft = 10;
			_pklstFoundation.ComboBoxSecondColumnLeft = 172;
			_pklstFoundation.ComboBoxSecondColumnWidth = 152;
			_pklstFoundation.ComboBoxWidth = 200;
			_pklstFoundation.DistributePercentsOverGroupsOnly = false;
			_pklstFoundation.Location = new Point(20, 21);
			_pklstFoundation.Name = "_pklstFoundation";
			_pklstFoundation.NumberOfPicklistItems = 0;
			_pklstFoundation.OneColumn = true;
			_pklstFoundation.Percent = true;
			_pklstFoundation.PercentSignSecondColumnLeft = 400;
			_pklstFoundation.PicklistItemHeight = 25;
			_pklstFoundation.SecondColumnLeft = 0;
			_pklstFoundation.ShowErrorIcons = false;
			_pklstFoundation.Size = new Size(472, 72);
			_pklstFoundation.SquareFootageSecondColumnLeft = 400;
			_pklstFoundation.SuspendColumnProperties = false;
			_pklstFoundation.SuspendTotalLabelsVisibilites = false;
			_pklstFoundation.TabIndex = 0;
			_pklstFoundation.UpDown = true;
			_pklstFoundation.UpDownDecrement = 1;
			_pklstFoundation.UpDownIncrement = 10;
			_pklstFoundation.UpDownLeft = 310;
			_pklstFoundation.UpDownMax = 100;
			_pklstFoundation.UpDownMaxLength = 3;
			_pklstFoundation.UpDownMin = 0;
			_pklstFoundation.UpDownSecondColumnLeft = 358;
			_pklstFoundation.UpDownSecondColumnWidth = 42;
			_pklstFoundation.UpDownUseCommas = false;
			_pklstFoundation.UpDownWidth = 42;
			_pklstFoundation.UseSecondColumnProperties = false;
			_pklstFoundation.UseSystemColors = true;
			// 
			// _lblFoundationType
			// 
			_lblFoundationType.Font = new Font("Tahoma", 8.25F);
			_lblFoundationType.Location = new Point(1, 1);
			_lblFoundationType.Name = "_lblFoundationType";
			_lblFoundationType.Size = new Size(152, 16);
			_lblFoundationType.TabIndex = 0;
			_lblFoundationType.Text = "Foundation Type:";
			_lblFoundationType.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _pnlNumExtWalls
			// 
			_pnlNumExtWalls.AutoSize = true;
			_pnlNumExtWalls.Controls.Add(_cmbNumberOfWalls);
			_pnlNumExtWalls.Controls.Add(_lblNumberOfWalls);
			_pnlNumExtWalls.Location = new Point(14, 422);
			_pnlNumExtWalls.Name = "_pnlNumExtWalls";
			_pnlNumExtWalls.Size = new Size(768, 27);
			_pnlNumExtWalls.TabIndex = 31;
			// 
			// _cmbNumberOfWalls
			// 
			_cmbNumberOfWalls.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbNumberOfWalls.Items.AddRange(new object[] {"None", "1", "2", "3", "4"});
			_cmbNumberOfWalls.Location = new Point(229, 1);
			_cmbNumberOfWalls.Name = "_cmbNumberOfWalls";
			_cmbNumberOfWalls.Size = new Size(80, 21);
			_cmbNumberOfWalls.TabIndex = 17;
			// 
			// _lblNumberOfWalls
			// 
			_lblNumberOfWalls.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblNumberOfWalls.Location = new Point(1, 1);
			_lblNumberOfWalls.Name = "_lblNumberOfWalls";
			_lblNumberOfWalls.Size = new Size(212, 16);
			_lblNumberOfWalls.TabIndex = 16;
			_lblNumberOfWalls.Text = "Number of Exterior Walls:";
			_lblNumberOfWalls.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _pnlTypeOfConstruction
			// 
			_pnlTypeOfConstruction.AutoSize = true;
			_pnlTypeOfConstruction.Controls.Add(_pklstTypeOfConstruction);
			_pnlTypeOfConstruction.Controls.Add(_lblTypeOfConstruction);
			_pnlTypeOfConstruction.Location = new Point(14, 319);
			_pnlTypeOfConstruction.Name = "_pnlTypeOfConstruction";
			_pnlTypeOfConstruction.Size = new Size(772, 123);
			_pnlTypeOfConstruction.TabIndex = 29;
			// 
			// _pklstTypeOfConstruction
			// 
			_pklstTypeOfConstruction.AddRemoveButton = true;
			_pklstTypeOfConstruction.AddRemoveLeft = 589;
			_pklstTypeOfConstruction.AddRemoveSecondColumnLeft = 426;
			_pklstTypeOfConstruction.AllowPast100 = false;
			_pklstTypeOfConstruction.AllowUnder100 = false;
			_pklstTypeOfConstruction.AllowZero = true;
			_pklstTypeOfConstruction.AlternatingBackColor = SystemColors.Control;
			_pklstTypeOfConstruction.CheckBox = true;
			_pklstTypeOfConstruction.CheckBoxLeft = 10;
			_pklstTypeOfConstruction.CheckBoxSecondColumnWidth = 152;
			_pklstTypeOfConstruction.CheckBoxWidth = 177;
			_pklstTypeOfConstruction.ComboBox = true;
			_pklstTypeOfConstruction.ComboBoxLeft = 300;
			_pklstTypeOfConstruction.ComboBoxSecondColumnLeft = 172;
			_pklstTypeOfConstruction.ComboBoxSecondColumnWidth = 152;
			_pklstTypeOfConstruction.ComboBoxWidth = 200;
			_pklstTypeOfConstruction.DistributePercentsOverGroupsOnly = false;
			_pklstTypeOfConstruction.Location = new Point(15, 25);
			_pklstTypeOfConstruction.Name = "_pklstTypeOfConstruction";
			_pklstTypeOfConstruction.NumberOfPicklistItems = 0;
			_pklstTypeOfConstruction.OneColumn = true;
			_pklstTypeOfConstruction.Percent = true;
			_pklstTypeOfConstruction.PercentSignSecondColumnLeft = 400;
			_pklstTypeOfConstruction.PicklistItemHeight = 25;
			_pklstTypeOfConstruction.SecondColumnLeft = 0;
			_pklstTypeOfConstruction.ShowErrorIcons = false;
			_pklstTypeOfConstruction.Size = new Size(757, 72);
			_pklstTypeOfConstruction.SquareFootageSecondColumnLeft = 400;
			_pklstTypeOfConstruction.SuspendColumnProperties = false;
			_pklstTypeOfConstruction.SuspendTotalLabelsVisibilites = false;
			_pklstTypeOfConstruction.TabIndex = 1;
			_pklstTypeOfConstruction.UpDown = true;
			_pklstTypeOfConstruction.UpDownDecrement = 1;
			_pklstTypeOfConstruction.UpDownIncrement = 10;
			_pklstTypeOfConstruction.UpDownLeft = 515;
			_pklstTypeOfConstruction.UpDownMax = 100;
			_pklstTypeOfConstruction.UpDownMaxLength = 3;
			_pklstTypeOfConstruction.UpDownMin = 0;
			_pklstTypeOfConstruction.UpDownSecondColumnLeft = 358;
			_pklstTypeOfConstruction.UpDownSecondColumnWidth = 42;
			_pklstTypeOfConstruction.UpDownUseCommas = false;
			_pklstTypeOfConstruction.UpDownWidth = 42;
			_pklstTypeOfConstruction.UseSecondColumnProperties = false;
			_pklstTypeOfConstruction.UseSystemColors = true;
			// 
			// _lblTypeOfConstruction
			// 
			_lblTypeOfConstruction.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblTypeOfConstruction.BorderStyle = BorderStyle.None;
			_lblTypeOfConstruction.Cursor = Cursors.Arrow;
			_lblTypeOfConstruction.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblTypeOfConstruction.LabelText = "Supporting Walls:";
			_lblTypeOfConstruction.Location = new Point(1, 1);
			_lblTypeOfConstruction.Name = "_lblTypeOfConstruction";
			_lblTypeOfConstruction.ReadOnly = true;
			_lblTypeOfConstruction.ScrollBars = RichTextBoxScrollBars.None;
			_lblTypeOfConstruction.Size = new Size(212, 16);
			_lblTypeOfConstruction.TabIndex = 0;
			_lblTypeOfConstruction.TabStop = false;
			_lblTypeOfConstruction.Text = "Supporting Walls:";
			// 
			// _pnlAvgStoryHeight
			// 
			_pnlAvgStoryHeight.AutoSize = true;
			_pnlAvgStoryHeight.Controls.Add(_lblAvgStoryHeight);
			_pnlAvgStoryHeight.Controls.Add(_upDownAvgStoryHeight);
			_pnlAvgStoryHeight.Location = new Point(14, 230);
			_pnlAvgStoryHeight.Name = "_pnlAvgStoryHeight";
			_pnlAvgStoryHeight.Size = new Size(768, 28);
			_pnlAvgStoryHeight.TabIndex = 27;
			// 
			// _lblAvgStoryHeight
			// 
			_lblAvgStoryHeight.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblAvgStoryHeight.BorderStyle = BorderStyle.None;
			_lblAvgStoryHeight.Cursor = Cursors.Arrow;
			_lblAvgStoryHeight.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblAvgStoryHeight.LabelText = "Avg Story Height:";
			_lblAvgStoryHeight.Location = new Point(1, 1);
			_lblAvgStoryHeight.Name = "_lblAvgStoryHeight";
			_lblAvgStoryHeight.ReadOnly = true;
			_lblAvgStoryHeight.ScrollBars = RichTextBoxScrollBars.None;
			_lblAvgStoryHeight.Size = new Size(212, 16);
			_lblAvgStoryHeight.TabIndex = 0;
			_lblAvgStoryHeight.TabStop = false;
			_lblAvgStoryHeight.Text = "Avg Story Height:";
			// 
			// _upDownAvgStoryHeight
			// 
			_upDownAvgStoryHeight.Increment = 1;
			_upDownAvgStoryHeight.Location = new Point(229, 1);
			_upDownAvgStoryHeight.MaxLength = 2;
			_upDownAvgStoryHeight.MaxValue = 99;
			_upDownAvgStoryHeight.Name = "_upDownAvgStoryHeight";
			_upDownAvgStoryHeight.Size = new Size(100, 23);
			_upDownAvgStoryHeight.TabIndex = 1;
			_upDownAvgStoryHeight.UseCommas = true;
			// 
			// _pnlStories
			// 
			_pnlStories.AutoSize = true;
			_pnlStories.Controls.Add(_lblNumberOfStoriesAsterisk);
			_pnlStories.Controls.Add(_lblNumberOfStories);
			_pnlStories.Controls.Add(_upDownStories);
			_pnlStories.Location = new Point(14, 171);
			_pnlStories.Name = "_pnlStories";
			_pnlStories.Size = new Size(768, 27);
			_pnlStories.TabIndex = 26;
			// 
			// _lblNumberOfStoriesAsterisk
			// 
			_lblNumberOfStoriesAsterisk.AutoSize = true;
			_lblNumberOfStoriesAsterisk.Location = new Point(335, 1);
			_lblNumberOfStoriesAsterisk.Name = "_lblNumberOfStoriesAsterisk";
			_lblNumberOfStoriesAsterisk.Size = new Size(13, 13);
			_lblNumberOfStoriesAsterisk.TabIndex = 16;
			_lblNumberOfStoriesAsterisk.Text = "*";
			_lblNumberOfStoriesAsterisk.Visible = false;
			// 
			// _lblNumberOfStories
			// 
			_lblNumberOfStories.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblNumberOfStories.BorderStyle = BorderStyle.None;
			_lblNumberOfStories.Cursor = Cursors.Arrow;
			_lblNumberOfStories.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblNumberOfStories.LabelText = "Number of Stories:";
			_lblNumberOfStories.Location = new Point(1, 1);
			_lblNumberOfStories.Name = "_lblNumberOfStories";
			_lblNumberOfStories.ReadOnly = true;
			_lblNumberOfStories.ScrollBars = RichTextBoxScrollBars.None;
			_lblNumberOfStories.Size = new Size(212, 16);
			_lblNumberOfStories.TabIndex = 0;
			_lblNumberOfStories.TabStop = false;
			_lblNumberOfStories.Text = "Number of Stories:";
			// 
			// _upDownStories
			// 
			_upDownStories.Increment = 1;
			_upDownStories.Location = new Point(229, 1);
			_upDownStories.MaxValue = 0;
			_upDownStories.Name = "_upDownStories";
			_upDownStories.Size = new Size(100, 23);
			_upDownStories.TabIndex = 1;
			// 
			// _pnlHeightToEaves
			// 
			_pnlHeightToEaves.AutoSize = true;
			_pnlHeightToEaves.Controls.Add(_lblHeight);
			_pnlHeightToEaves.Controls.Add(_upDownHeight);
			_pnlHeightToEaves.Location = new Point(14, 109);
			_pnlHeightToEaves.Name = "_pnlHeightToEaves";
			_pnlHeightToEaves.Size = new Size(768, 27);
			_pnlHeightToEaves.TabIndex = 24;
			// 
			// _lblHeight
			// 
			_lblHeight.Location = new Point(1, 1);
			_lblHeight.Name = "_lblHeight";
			_lblHeight.Size = new Size(212, 16);
			_lblHeight.TabIndex = 0;
			_lblHeight.Text = "Height to Eaves:";
			// 
			// _upDownHeight
			// 
			_upDownHeight.Increment = 1;
			_upDownHeight.Location = new Point(229, 1);
			_upDownHeight.MaxLength = 2;
			_upDownHeight.MaxValue = 99;
			_upDownHeight.MinValue = 6;
			_upDownHeight.Name = "_upDownHeight";
			_upDownHeight.Size = new Size(100, 23);
			_upDownHeight.TabIndex = 1;
			_upDownHeight.UseCommas = true;
			_upDownHeight.Value = 6;
			// 
			// _pnlYearBuilt
			// 
			_pnlYearBuilt.AutoSize = true;
			_pnlYearBuilt.Controls.Add(_upDownYearBuilt);
			_pnlYearBuilt.Controls.Add(_lblYear);
			_pnlYearBuilt.Location = new Point(14, 79);
			_pnlYearBuilt.Name = "_pnlYearBuilt";
			_pnlYearBuilt.Size = new Size(768, 27);
			_pnlYearBuilt.TabIndex = 23;
			// 
			// _upDownYearBuilt
			// 
			_upDownYearBuilt.Location = new Point(229, 1);
			_upDownYearBuilt.MaxLength = 4;
			_upDownYearBuilt.MaxValue = 2003;
			_upDownYearBuilt.Name = "_upDownYearBuilt";
			_upDownYearBuilt.Size = new Size(100, 23);
			_upDownYearBuilt.TabIndex = 1;
			// 
			// _lblYear
			// 
			_lblYear.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblYear.BorderStyle = BorderStyle.None;
			_lblYear.Cursor = Cursors.Arrow;
			_lblYear.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblYear.LabelText = "Year built:";
			_lblYear.Location = new Point(1, 1);
			_lblYear.Name = "_lblYear";
			_lblYear.ReadOnly = true;
			_lblYear.ScrollBars = RichTextBoxScrollBars.None;
			_lblYear.Size = new Size(212, 16);
			_lblYear.TabIndex = 0;
			_lblYear.TabStop = false;
			_lblYear.Text = "Year built:";
			// 
			// _pnlExteriorShell
			// 
			_pnlExteriorShell.AutoSize = true;
			_pnlExteriorShell.Controls.Add(_chkUnfinished);
			_pnlExteriorShell.Controls.Add(_lnkESOSelectTypes);
			_pnlExteriorShell.Location = new Point(14, 52);
			_pnlExteriorShell.Name = "_pnlExteriorShell";
			_pnlExteriorShell.Size = new Size(768, 27);
			_pnlExteriorShell.TabIndex = 22;
			// 
			// _chkUnfinished
			// 
			_chkUnfinished.FlatStyle = FlatStyle.System;
			_chkUnfinished.Location = new Point(1, 1);
			_chkUnfinished.Name = "_chkUnfinished";
			_chkUnfinished.Size = new Size(165, 19);
			_chkUnfinished.TabIndex = 0;
			_chkUnfinished.Text = "Exterior Shell Only";
			// 
			// _lnkESOSelectTypes
			// 
			_lnkESOSelectTypes.AutoSize = true;
			_lnkESOSelectTypes.Enabled = false;
			_lnkESOSelectTypes.Location = new Point(180, 4);
			_lnkESOSelectTypes.Name = "_lnkESOSelectTypes";
			_lnkESOSelectTypes.Size = new Size(313, 13);
			_lnkESOSelectTypes.TabIndex = 1;
			_lnkESOSelectTypes.TabStop = true;
			_lnkESOSelectTypes.Text = "Select the types of items to include in the exterior only estimate";
			// 
			// _pnlUse
			// 
			_pnlUse.AutoSize = true;
			_pnlUse.Controls.Add(_lblUse);
			_pnlUse.Controls.Add(_lblUseTitle);
			_pnlUse.Location = new Point(14, 25);
			_pnlUse.Name = "_pnlUse";
			_pnlUse.Size = new Size(768, 27);
			_pnlUse.TabIndex = 21;
			// 
			// _lblUse
			// 
			_lblUse.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblUse.BorderStyle = BorderStyle.None;
			_lblUse.Cursor = Cursors.Arrow;
			_lblUse.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblUse.LabelText = "________";
			_lblUse.Location = new Point(48, 1);
			_lblUse.Name = "_lblUse";
			_lblUse.ReadOnly = true;
			_lblUse.ScrollBars = RichTextBoxScrollBars.None;
			_lblUse.Size = new Size(717, 16);
			_lblUse.TabIndex = 1;
			_lblUse.TabStop = false;
			_lblUse.Text = "________";
			// 
			// _lblUseTitle
			// 
			_lblUseTitle.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_lblUseTitle.BorderStyle = BorderStyle.None;
			_lblUseTitle.Cursor = Cursors.Arrow;
			_lblUseTitle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblUseTitle.LabelText = "Use:";
			_lblUseTitle.Location = new Point(1, 1);
			_lblUseTitle.Name = "_lblUseTitle";
			_lblUseTitle.ReadOnly = true;
			_lblUseTitle.ScrollBars = RichTextBoxScrollBars.None;
			_lblUseTitle.Size = new Size(41, 16);
			_lblUseTitle.TabIndex = 0;
			_lblUseTitle.TabStop = false;
			_lblUseTitle.Text = "Use:";
			// 
			// _epStories
			// 
			_epStories.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_epStories.ContainerControl = this;
			// 
			// _epQuality
			// 
			_epQuality.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_epQuality.ContainerControl = this;
			// 
			// _epHeight
			// 
			_epHeight.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_epHeight.ContainerControl = this;
			// 
			// _epBasementQuality
			// 
			_epBasementQuality.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_epBasementQuality.ContainerControl = this;
			// 
			// _epAvgStoryHeight
			// 
			_epAvgStoryHeight.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_epAvgStoryHeight.ContainerControl = this;
			// 
			// _epYearBuilt
			// 
			_epYearBuilt.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_epYearBuilt.ContainerControl = this;
			// 
			// _epFoundationShape
			// 
			_epFoundationShape.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_epFoundationShape.ContainerControl = this;
			// 
			// _epStoryHeight
			// 
			_epStoryHeight.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_epStoryHeight.ContainerControl = this;
			// 
			// StructureSection
			// 
            Controls.Add(_crdStructure);
			Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			Name = "StructureSection";
			Size = new Size(799, 866);
			_crdStructure.ResumeLayout(false);
			_crdStructure.PerformLayout();
			_pnlSFDetailEdit.ResumeLayout(false);
			_pnlSFDetailEdit.PerformLayout();
			_pnlDiaphragmSlurryWalls.ResumeLayout(false);
			_pnlDiaphragmSlurryWalls.PerformLayout();
			_pnlDeepPilings.ResumeLayout(false);
			_pnlDeepPilings.PerformLayout();
			_pnlBelowGradeLevels.ResumeLayout(false);
			_pnlBelowGradeLevels.PerformLayout();
			_pnlLoft.ResumeLayout(false);
			_pnlStoryHeight.ResumeLayout(false);
			_pnlFoundationShape.ResumeLayout(false);
			_pnlAgrNumberOfStories.ResumeLayout(false);
			_pnlBelowGradeUse.ResumeLayout(false);
			_pnlBelowGradeUse.PerformLayout();
			_pnlFoundationType.ResumeLayout(false);
			_pnlNumExtWalls.ResumeLayout(false);
			_pnlTypeOfConstruction.ResumeLayout(false);
			_pnlAvgStoryHeight.ResumeLayout(false);
			_pnlStories.ResumeLayout(false);
			_pnlStories.PerformLayout();
			_pnlHeightToEaves.ResumeLayout(false);
			_pnlYearBuilt.ResumeLayout(false);
			_pnlExteriorShell.ResumeLayout(false);
			_pnlExteriorShell.PerformLayout();
			_pnlUse.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) _epStories).EndInit();
			((System.ComponentModel.ISupportInitialize) _epQuality).EndInit();
			((System.ComponentModel.ISupportInitialize) _epHeight).EndInit();
			((System.ComponentModel.ISupportInitialize) _epBasementQuality).EndInit();
			((System.ComponentModel.ISupportInitialize) _epAvgStoryHeight).EndInit();
			((System.ComponentModel.ISupportInitialize) _epYearBuilt).EndInit();
			((System.ComponentModel.ISupportInitialize) _epFoundationShape).EndInit();
			((System.ComponentModel.ISupportInitialize) _epStoryHeight).EndInit();
			ResumeLayout(false);
		}

		#endregion


		private void _cmbNumberOfWalls_GotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		private void _chkUnfinished_GotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		/// <summary>
		/// Every toggle marks the estimate changed. For a secondary occupancy it also flags its
		/// structural options for reset.
		/// </summary>
		private void _chkUnfinished_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSecondaryOccupancy && _secondaryOccupancyDoc != null)
			{
				_secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
			}

			_pXVWrit.SetChanged(true);
		}

		private void _pklstLoft_GotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		/// <summary>
		/// The Finished checkbox is enabled only while the first loft row is checked, and
		/// unchecking that row also clears Finished. An empty loft list changes nothing and does
		/// not mark the estimate changed.
		/// </summary>
		private void _pklstLoft_PicklistChanged(object sender, PicklistChangedEventArgs e)
		{
			if (_pklstLoft._picklistItemList.Count > 0)
			{
				var picklistItem = _pklstLoft._picklistItemList[0];

				if (picklistItem.CheckBoxChecked)
				{
					_chkLoftFinished.Enabled = true;
				}
				else
				{
					_chkLoftFinished.Enabled = false;
					_chkLoftFinished.Checked = false;
				}

				if (!_onLoad)
				{
					SetChanged();
				}
			}
		}

		private void _chkLoftFinished_GotFocus(object sender, EventArgs e)
		{
			StructureSectionGotFocus(sender);
		}

		/// <summary>
		/// Each show setter changes visibility and the flag but does not lay out, except
		/// ShowNumUnits, so callers must call AdjustLayout after a batch of changes.
		/// </summary>
		public bool ShowUse
		{
			get { return _showUse; }
			set
			{
				_pnlUse.Visible = value;
				_showUse = value;
			}
		}

		public bool ShowYearBuilt
		{
			get { return _showYearBuilt; }
			set
			{
				_pnlYearBuilt.Visible = value;
				_showYearBuilt = value;
			}
		}

		public bool ShowStories
		{
			get { return _showStories; }
			set
			{
				_pnlStories.Visible = value;
				_showStories = value;
			}
		}

		public bool ShowAvgStoryHeight
		{
			get { return _showAvgStoryHeight; }
			set
			{
				_pnlAvgStoryHeight.Visible = value;
				_showAvgStoryHeight = value;
			}
		}

		/// <summary>
		/// Lays out immediately, unlike the other show setters.
		/// </summary>
		public bool ShowNumUnits
		{
			get { return _showNumUnits; }
			set
			{
				_numberOfUnits.Visible = value;
				_showNumUnits = value;

				AdjustLayout();
			}
		}

		public bool ShowTypeOfConstruction
		{
			get { return _showTypeOfConstruction; }
			set
			{
				_pnlTypeOfConstruction.Visible = value;
				_showTypeOfConstruction = value;
			}
		}

		public bool ShowFoundationShape
		{
			get { return _showFoundationShape; }
			set
			{
				_pnlFoundationShape.Visible = value;
				_showFoundationShape = value;
			}
		}

		public bool ShowNumExtWalls
		{
			get { return _showNumExtWalls; }
			set
			{
				_pnlNumExtWalls.Visible = value;
				_showNumExtWalls = value;
			}
		}

		public bool ShowFoundationType
		{
			get { return _showFoundationType; }
			set
			{
				_pnlFoundationType.Visible = value;
				_showFoundationType = value;
			}
		}

        public bool ShowBelowGradeLevels
        {
			get { return _showBelowGradeLevels; }
			set
			{
				_showBelowGradeLevels = value;
				_pnlBelowGradeLevels.Visible = value;
			}
		}

        public bool ShowDeepPilings
        {
            get { return _showDeepPilings; }
            set
            {
                _showDeepPilings = value;
                _pnlDeepPilings.Visible = value;
            }
        }

        public bool ShowDiaphragmSlurryWalls
        {
            get { return _showDiaphragmSlurryWalls; }
            set
            {
                _showDiaphragmSlurryWalls = value;
                _pnlDiaphragmSlurryWalls.Visible = value;
            }
        }

		public bool ShowNumberOfWalls
		{
			get { return _showNumberOfWalls; }
			set
			{
				_showNumberOfWalls = value;
				_pnlNumExtWalls.Visible = value;
			}
		}

		public bool ShowLoft
		{
			get { return _showLoft; }
			set
			{
				_showLoft = value;
				_pnlLoft.Visible = value;
			}
		}

		public bool ShowNumberOfStories
		{
			get { return _showNumberOfStories; }
			set
			{
				_showNumberOfStories = value;
				_pnlAgrNumberOfStories.Visible = value;
			}
		}

		public bool ShowStoryHeight
		{
			get { return _showStoryHeight; }
			set
			{
				_showStoryHeight = value;
				_pnlStoryHeight.Visible = value;
			}
		}

		public bool ShowUnfinished
		{
			get { return _showUnfinished; }
			set
			{
				_showUnfinished = value;
				_pnlExteriorShell.Visible = value;
			}
		}

		/// <summary>
		/// Hiding clears the entered below-grade values, so hiding the panel and showing it again
		/// loses them.
		/// </summary>
		public bool ShowBelowGradeUse
		{
			get { return _showBelowGradeUse; }
			set
			{
				_showBelowGradeUse = value;
				if (!_showBelowGradeUse)
				{
					_belowGradeUse.ClearValues();
				}
				_pnlBelowGradeUse.Visible = value;
			}
		}

		public bool ShowHeightToEaves
		{
			get { return _showHeightToEaves; }
			set
			{
				_showHeightToEaves = value;
				_pnlHeightToEaves.Visible = value;
			}
		}

		/// <summary>
		/// Shows the square foot detail edit panel only when the occupancy, or the XV document for
		/// the primary building, has at least one square foot detail. AdjustLayout relies on the
		/// return value to decide whether the panel is stacked.
		/// </summary>
		protected bool ShowSFDetailEdit()
		{
			XVSqFtDetailsDoc sqFeetDetails;

			if (_isSecondaryOccupancy)
			{
				sqFeetDetails = _secondaryOccupancyDoc.SqFtDetails;
			}
			else
			{
				sqFeetDetails = _pXVData.NewXVDoc.XVSqFtDetails;
			}

			var showSFDetailEdit = sqFeetDetails.Count > 0;
			_pnlSFDetailEdit.Visible = showSFDetailEdit;
			return showSFDetailEdit;
		}
        #endregion
    }
}
