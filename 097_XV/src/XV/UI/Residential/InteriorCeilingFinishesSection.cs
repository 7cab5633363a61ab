/*
 * Shows and edits the interior ceiling finish percentages of a residential estimate in a picklist
 * on a card. The card also holds a condo-only checkbox and a link to the interior features page.
 * Initialize must run first, because it hands over the data and writer objects that every handler
 * uses. LoadData then fills the picklist from the estimate's answers, and SaveData writes the
 * picklist values back to the estimate and to the rooms that were not edited on their own. User
 * edits mark the section and its tags as edited and flag the page as changed, while the _onLoad
 * flag keeps loading from counting as an edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Core.UI;

using XV;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;

using Container=System.ComponentModel.Container;

namespace XV.UI.Residential
{
	/// <summary>
	/// Section for the Interior Ceiling Finishes picklist.
	/// </summary>
	public class InteriorCeilingFinishesSection : UserControl
	{
		/// <summary>
		/// Vertical gap in pixels that AdjustHeights leaves between stacked controls and below the
		/// card.
		/// </summary>
		private const Int32 SPACE_BETWEEN_CONTROLS = 4;

		private XVDataRes	_pXVData;
		private XVWriterRes	_pXVWrit;

		/// <summary>
		/// Becomes true after the first LoadData; later loads then turn on the picklist's error
		/// icons.
		/// </summary>
		private Boolean _initialized = false;
		/// <summary>
		/// True only while LoadData runs, so the change handlers ignore values that loading sets.
		/// </summary>
		private Boolean _onLoad = false;

		/// <summary>
		/// Cached from the data in LoadData; decides whether the condo panel is shown, takes space
		/// in the layout and is saved.
		/// </summary>
		private Boolean _isCondo = false;

		private Card _crdInteriorCeilingFinishes;
		public Picklist _pklstInteriorCeilingFinishes;
		private Label _lblEditedRooms;
		private Label _lblEditedRoomsHeader;
		private Container components;

		private System.Windows.Forms.Panel _pnlCondoFeatures;
		private System.Windows.Forms.CheckBox _chkIncludeInteriorDoorsAndMoldings;
		private System.Windows.Forms.LinkLabel _lnkInteriorFeatures;

		#region Events

        public event EventHandler InteriorCeilingFinishesSectionGotFocus;
		/// <summary>
		/// Records this section as the writer's focus section unless the writer asked to skip that.
		/// The suspend flag is cleared either way, so a suspension covers only one focus event.
		/// </summary>
		private void OnInteriorCeilingFinishesSectionGotFocus(object sender, EventArgs e) 
		{ 
            if (!_pXVWrit.GetSuspendSettingFocusSection())
            {
                _pXVWrit.FocusSection = this;
            }
            _pXVWrit.PutSuspendSettingFocusSection(false);
            if (InteriorCeilingFinishesSectionGotFocus != null)
                InteriorCeilingFinishesSectionGotFocus(sender, e);
		}

        public event EventHandler InteriorCeilingFinishesSizeChangedEvent;
		private void OnInteriorCeilingFinishesSizeChanged()
		{ 
			if (this.InteriorCeilingFinishesSizeChangedEvent != null)
				InteriorCeilingFinishesSizeChangedEvent(this, new EventArgs());
		}

		/// <summary>
		/// Runs on every picklist resize so the labels, panel and link below it move, and the host
		/// is told the section's height changed.
		/// </summary>
		private void InteriorCeilingFinishesSizeChanged(object sender, System.EventArgs e)
		{
			AdjustHeights();
			OnInteriorCeilingFinishesSizeChanged();
		}

		#endregion

		#region Constructor, Initialize and Overridden MEthods

		public InteriorCeilingFinishesSection()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Must be called before the picklist can resize or get focus, since the handlers wired
		/// here and in WireUpEventHandlers use the data and writer objects.
		/// </summary>
		public void Initialize(XVDataRes xvData, XVWriterRes xvWrit) 
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;

			_pklstInteriorCeilingFinishes.SizeChanged += new System.EventHandler(InteriorCeilingFinishesSizeChanged);
			_pklstInteriorCeilingFinishes.GotFocus +=new System.EventHandler(this.PicklistInteriorCeilingFinishesGotFocus);
		}

		/// <summary>
		/// Raises the Control.GotFocus event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		private void PicklistInteriorCeilingFinishesGotFocus(object sender, EventArgs e)
        {
			OnInteriorCeilingFinishesSectionGotFocus(sender, e);
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// Only the checkbox and the picklist are toggled; the link stays usable in read-only mode.
		/// </summary>
		public void SetEnabled(Boolean enabled)
		{
			_chkIncludeInteriorDoorsAndMoldings.Enabled = enabled;
			_pklstInteriorCeilingFinishes.Enabled = enabled;
		}

		#endregion

		#region Adjust Heights

		/// <summary>
		/// Stacks the controls under the picklist from the top down and sizes the card and the
		/// section to fit. With the designer layout the picklist ends at 96. If the edited-rooms
		/// text is empty, both labels are hidden and iTop stays 96. For a non-condo estimate the
		/// link then sits at 96, so the card becomes 96+23+4=123 high. The condo panel's top is
		/// always set, but it only pushes the link down when _isCondo is true, so a hidden panel
		/// takes no space.
		/// </summary>
		public void AdjustHeights() 
		{
			_lblEditedRoomsHeader.Top	= _pklstInteriorCeilingFinishes.Bottom + SPACE_BETWEEN_CONTROLS;
			_lblEditedRooms.Top			= _lblEditedRoomsHeader.Bottom;
			_crdInteriorCeilingFinishes.Height = _lblEditedRooms.Bottom + SPACE_BETWEEN_CONTROLS;

			Int32 iTop = _pklstInteriorCeilingFinishes.Bottom;
			if (_lblEditedRooms.Text.Length == 0)
			{
				_lblEditedRoomsHeader.Visible  = false;
				_lblEditedRooms.Visible         = false;   
			}
			else
			{
				_lblEditedRoomsHeader.Visible = true;
				_lblEditedRooms.Visible = true;
				iTop =   _lblEditedRooms.Bottom + SPACE_BETWEEN_CONTROLS;
			}

			_pnlCondoFeatures.Top =	iTop;
			if (_isCondo) 
				iTop =	_pnlCondoFeatures.Bottom + SPACE_BETWEEN_CONTROLS;

			_lnkInteriorFeatures.Top	= iTop;
			_crdInteriorCeilingFinishes.Height	= _lnkInteriorFeatures.Bottom + SPACE_BETWEEN_CONTROLS;
			// The section's own height follows the card's bottom plus the gap, which is the size
			// the host sees through the size event.
			Height						= _crdInteriorCeilingFinishes.Bottom + SPACE_BETWEEN_CONTROLS;
		}

		#endregion

 

		#region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( Boolean disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._crdInteriorCeilingFinishes = new Core.UI.Card();
			this._lnkInteriorFeatures = new System.Windows.Forms.LinkLabel();
			this._pnlCondoFeatures = new System.Windows.Forms.Panel();
			this._chkIncludeInteriorDoorsAndMoldings = new System.Windows.Forms.CheckBox();
			this._pklstInteriorCeilingFinishes = new Core.UI.Picklist();
			this._lblEditedRooms = new System.Windows.Forms.Label();
			this._lblEditedRoomsHeader = new System.Windows.Forms.Label();
			this._crdInteriorCeilingFinishes.SuspendLayout();
			this._pnlCondoFeatures.SuspendLayout();
			this.SuspendLayout();
			// 
			// _crdInteriorCeilingFinishes
			// 
			this._crdInteriorCeilingFinishes.CardBackColor = System.Drawing.Color.White;
			this._crdInteriorCeilingFinishes.CardForeColor = System.Drawing.Color.Empty;
			this._crdInteriorCeilingFinishes.Collapsible = false;
			this._crdInteriorCeilingFinishes.Controls.Add(this._lnkInteriorFeatures);
			this._crdInteriorCeilingFinishes.Controls.Add(this._pnlCondoFeatures);
			this._crdInteriorCeilingFinishes.Controls.Add(this._pklstInteriorCeilingFinishes);
			this._crdInteriorCeilingFinishes.Controls.Add(this._lblEditedRooms);
			this._crdInteriorCeilingFinishes.Controls.Add(this._lblEditedRoomsHeader);
			this._crdInteriorCeilingFinishes.Dock = System.Windows.Forms.DockStyle.Top;
			this._crdInteriorCeilingFinishes.Location = new System.Drawing.Point(0, 4);
			this._crdInteriorCeilingFinishes.Name = "_crdInteriorCeilingFinishes";
			this._crdInteriorCeilingFinishes.Size = new System.Drawing.Size(572, 308);
			this._crdInteriorCeilingFinishes.TabIndex = 7;
			this._crdInteriorCeilingFinishes.TabStop = false;
			this._crdInteriorCeilingFinishes.Text = "Interior Ceiling Finishes";
			// 
			// _lnkInteriorFeatures
			// 
			this._lnkInteriorFeatures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lnkInteriorFeatures.Location = new System.Drawing.Point(8, 223);
			this._lnkInteriorFeatures.Name = "_lnkInteriorFeatures";
			this._lnkInteriorFeatures.Size = new System.Drawing.Size(560, 23);
			this._lnkInteriorFeatures.TabIndex = 3;
			this._lnkInteriorFeatures.TabStop = true;
			this._lnkInteriorFeatures.Text = "Interior Features";
			this._lnkInteriorFeatures.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _pnlCondoFeatures
			// 
			this._pnlCondoFeatures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pnlCondoFeatures.Controls.Add(this._chkIncludeInteriorDoorsAndMoldings);
			this._pnlCondoFeatures.Location = new System.Drawing.Point(8, 192);
			this._pnlCondoFeatures.Name = "_pnlCondoFeatures";
			this._pnlCondoFeatures.Size = new System.Drawing.Size(560, 28);
			this._pnlCondoFeatures.TabIndex = 2;
			this._pnlCondoFeatures.Visible = false;
			// 
			// _chkIncludeInteriorDoorsAndMoldings
			// 
			this._chkIncludeInteriorDoorsAndMoldings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._chkIncludeInteriorDoorsAndMoldings.Location = new System.Drawing.Point(88, 3);
			this._chkIncludeInteriorDoorsAndMoldings.Name = "_chkIncludeInteriorDoorsAndMoldings";
			this._chkIncludeInteriorDoorsAndMoldings.Size = new System.Drawing.Size(472, 24);
			this._chkIncludeInteriorDoorsAndMoldings.TabIndex = 1;
			this._chkIncludeInteriorDoorsAndMoldings.Text = "Check here to Include all Interior Doors and Moldings";
			// 
			// _pklstInteriorCeilingFinishes
			// 
			this._pklstInteriorCeilingFinishes.AddRemoveButton = true;
			this._pklstInteriorCeilingFinishes.AddRemoveLeft = 374;
			this._pklstInteriorCeilingFinishes.AddRemoveSecondColumnLeft = 290;
			this._pklstInteriorCeilingFinishes.AllowPast100 = false;
			this._pklstInteriorCeilingFinishes.AllowUnder100 = false;
			this._pklstInteriorCeilingFinishes.AllowZero = true;
			this._pklstInteriorCeilingFinishes.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklstInteriorCeilingFinishes.CheckBox = true;
			this._pklstInteriorCeilingFinishes.CheckBoxLeft = 10;
			this._pklstInteriorCeilingFinishes.CheckBoxSecondColumnWidth = 80;
			this._pklstInteriorCeilingFinishes.CheckBoxWidth = 304;
			this._pklstInteriorCeilingFinishes.ComboBox = true;
			this._pklstInteriorCeilingFinishes.ComboBoxLeft = 100;
			this._pklstInteriorCeilingFinishes.ComboBoxSecondColumnLeft = 75;
			this._pklstInteriorCeilingFinishes.ComboBoxSecondColumnWidth = 145;
			this._pklstInteriorCeilingFinishes.ComboBoxWidth = 185;
			this._pklstInteriorCeilingFinishes.DistributePercentsOverGroupsOnly = false;
			this._pklstInteriorCeilingFinishes.Location = new System.Drawing.Point(1, 32);
			this._pklstInteriorCeilingFinishes.Name = "_pklstInteriorCeilingFinishes";
			this._pklstInteriorCeilingFinishes.NumberOfPicklistItems = 0;
			this._pklstInteriorCeilingFinishes.OneColumn = false;
			this._pklstInteriorCeilingFinishes.Percent = true;
			this._pklstInteriorCeilingFinishes.PercentSignSecondColumnLeft = 276;
			this._pklstInteriorCeilingFinishes.PicklistItemHeight = 23;
			this._pklstInteriorCeilingFinishes.SecondColumnLeft = 0;
			this._pklstInteriorCeilingFinishes.ShowErrorIcons = false;
			this._pklstInteriorCeilingFinishes.Size = new System.Drawing.Size(520, 64);
			this._pklstInteriorCeilingFinishes.SquareFootageSecondColumnLeft = 400;
			this._pklstInteriorCeilingFinishes.SuspendColumnProperties = true;
			this._pklstInteriorCeilingFinishes.SuspendTotalLabelsVisibilites = false;
			this._pklstInteriorCeilingFinishes.TabIndex = 0;
			this._pklstInteriorCeilingFinishes.UpDown = true;
			this._pklstInteriorCeilingFinishes.UpDownDecrement = 1;
			this._pklstInteriorCeilingFinishes.UpDownIncrement = 10;
			this._pklstInteriorCeilingFinishes.UpDownLeft = 300;
			this._pklstInteriorCeilingFinishes.UpDownMax = 100;
			this._pklstInteriorCeilingFinishes.UpDownMaxLength = 3;
			this._pklstInteriorCeilingFinishes.UpDownMin = 0;
			this._pklstInteriorCeilingFinishes.UpDownSecondColumnLeft = 230;
			this._pklstInteriorCeilingFinishes.UpDownSecondColumnWidth = 42;
			this._pklstInteriorCeilingFinishes.UpDownUseCommas = false;
			this._pklstInteriorCeilingFinishes.UpDownWidth = 42;
			this._pklstInteriorCeilingFinishes.UseSecondColumnProperties = false;
			this._pklstInteriorCeilingFinishes.UseSystemColors = true;
			// 
			// _lblEditedRooms
			// 
			this._lblEditedRooms.Location = new System.Drawing.Point(8, 120);
			this._lblEditedRooms.Name = "_lblEditedRooms";
			this._lblEditedRooms.Size = new System.Drawing.Size(520, 72);
			this._lblEditedRooms.TabIndex = 1;
			// 
			// _lblEditedRoomsHeader
			// 
			this._lblEditedRoomsHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblEditedRoomsHeader.Location = new System.Drawing.Point(8, 104);
			this._lblEditedRoomsHeader.Name = "_lblEditedRoomsHeader";
			this._lblEditedRoomsHeader.Size = new System.Drawing.Size(520, 16);
			this._lblEditedRoomsHeader.TabIndex = 1;
			this._lblEditedRoomsHeader.Text = "The following rooms have been modified from the above defaults:";
			// 
			// InteriorCeilingFinishesSection
			// 
			this.Controls.Add(this._crdInteriorCeilingFinishes);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "InteriorCeilingFinishesSection";
			this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.Size = new System.Drawing.Size(572, 320);
			this._crdInteriorCeilingFinishes.ResumeLayout(false);
			this._pnlCondoFeatures.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Wireup

		/// <summary>
		/// Raises the Create Control event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnCreateControl()
		{
			// Handlers are wired here, after the base class has created the control, rather than
			// in the constructor.
			base.OnCreateControl();

			WireUpEventHandlers();
		}

		/// <summary>
		/// Wire up any event handlers.
		/// </summary>
		private void WireUpEventHandlers() 
		{
			// The picklist also gets a second GotFocus handler, separate from the one added in
			// Initialize; it stores the focused control's name for SetFocusControl.
			_pklstInteriorCeilingFinishes.PicklistChanged += new PicklistChangedEventHandler(_pklstInteriorCeilingFinishes_Changed);	
			_pklstInteriorCeilingFinishes.GotFocus += new System.EventHandler(this._pklstInteriorCeilingFinishes_GotFocus);
			_lnkInteriorFeatures.LinkClicked += new LinkLabelLinkClickedEventHandler(this._lnkInteriorFeatures_LinkClicked);
			_chkIncludeInteriorDoorsAndMoldings.CheckedChanged += new EventHandler(this._chkIncludeInteriorDoorsAndMoldings_CheckedChanged);
		}

		/// <summary>
		/// Remember the name of the control that got the focus.
		/// </summary>
		private void _pklstInteriorCeilingFinishes_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		/// <summary>
		/// Navigate to the Interior Features page.
		/// </summary>
		private void _lnkInteriorFeatures_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Interview mode and the other mode use different toolbar IDs for the same features
			// page.
			if (_pXVWrit.CurrentModeIsInterview)
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_TO, (Int32)XVData.ToolBarIDInt.Features_End);
			else
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_TO, (Int32)XVData.ToolBarIDInt.FeaturesFS_End);
		}

		#endregion

		#region Picklist Changed event - wire up handler and on event.

		/// <summary>
		/// When the Picklist changes, we want to set the Changed flag.
		/// </summary>
		private void _pklstInteriorCeilingFinishes_Changed (object sender, PicklistChangedEventArgs e)
		{
			// A picklist change during LoadData is not a user edit. Otherwise both the whole
			// ceiling finish section and the changed item's tag are marked edited before the page
			// is flagged as changed.
			if (!_onLoad) 
			{
				_pXVData.PutQuestionSectionEdited((Int32)XVDataRes.ResQuestSection.CeilingFinish, true);
				_pXVData.PutTagEditedForQuestionSection((Int32)XVDataRes.ResQuestSection.CeilingFinish, e.Tag, true);

				SetChanged();
			}
		}

		#endregion

		#region Dirty Indicator event - wire up handler and on event.

		/// <summary>
		/// Will set the Changed flag for this page and mark XVData to calculate quality points.
		/// </summary>
		private void SetChanged() 
		{
			_pXVWrit.SetChanged(true);
			// Quality points depend on these answers, so the data is told to recalculate them.
			_pXVData.ShouldCalculateQualityPoints = true;
		}

		#endregion

		#region Load Data - LoadData, LoadInteriorCeilingFinishes, PopulateInteriorCeilingFinishesPicklist

		public void LoadData()
		{
			// Set before any control is filled, so the change handlers ignore the values written
			// below.
			_onLoad = true;
			using (new WaitIndicator())
			{
				_isCondo = _pXVData.IsCondoBWI;
				_pnlCondoFeatures.Visible = _isCondo;
				if (_isCondo)
				{
					// The checkbox is loaded only for condos; otherwise it keeps its previous
					// state while its panel is hidden.
					_chkIncludeInteriorDoorsAndMoldings.Checked = _pXVData.CondoIncludesInteriorDoorsAndMolding;
				}

				// Error icons stay hidden on the first load unless the results page was already
				// seen, so an untouched section does not open with errors shown.
				if (_pXVWrit.GetResultsPageSeen() || _initialized)
					_pklstInteriorCeilingFinishes.ShowErrorIcons = true;

				LoadInteriorCeilingFinishes();

				if (_pXVWrit.IsReadOnly) 
					SetEnabled(false);
				else
					SetEnabled(true);

				_pXVData.PutUISectionSeen((Int32)XVDataRes.XDR_UI_SECTION.XDR_UI_CEILING_FINISH, true);
				_initialized = true;
				_onLoad = false;

				// Runs after loading because the picklist content and the condo panel's visibility
				// may have changed.
				AdjustHeights();
			}
		}

		public void ClearData() 
		{
			_pklstInteriorCeilingFinishes.ClearPicklist();
		}

		/// <summary>
		/// Populate the Interior Ceiling Finishes picklist with estimate data.
		/// </summary>
		private void LoadInteriorCeilingFinishes()
		{
			// Replaces the designer's step of 10 with 5 each time data is loaded.
			_pklstInteriorCeilingFinishes.UpDownIncrement = 5;
			_pklstInteriorCeilingFinishes.UpDownDecrement = 1;

			Questions icfQuests				= _pXVData.GetQuestions((Int32)XVDataRes.ResQuestSection.CeilingFinish);
			ABSymbolTree3Doc xpertVars		= _pXVData.EstData.Info.XpertVars;
			ABPairSet sectionFilter			= new ABPairSet();
			
			
			Int32 numIcfQuests				= icfQuests.Count;

			// Builds the filter from the ceiling finish section's tag; each answer lookup below
			// goes through it.
			XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.CeilingFinish]);

			for (Int32 i = 0; i < numIcfQuests; i++)
			{
				Boolean showAlways					= true;
				Double newValue						= 0.0;
				String tag							= icfQuests[i].Tag;
				String description					= _pXVWrit.Translator.IHEldaVioRealToDisp(icfQuests[i].Desc, _pXVData.ProfileCode);
				String groupName					= _pXVWrit.Translator.IHEldaVioRealToDisp(icfQuests[i].Group, _pXVData.ProfileCode);
				
				// Each question's answer is read from the estimate-level variables by its tag,
				// taken as an integer and widened to Double for the picklist.
				ABPair xpertVarTagPair				= new ABPair((String)tag, 0);

				xpertVars.GetAnswer(sectionFilter, xpertVarTagPair);
				newValue						    = (Double)xpertVarTagPair.Answer.GetInt();
				
				// Questions without a group are added as plain items; grouped ones are added under
				// their group name.
				if (groupName.Length == 0)
					PopulateInteriorCeilingFinishesPicklist(description, tag, newValue, showAlways);
				else
					PopulateInteriorCeilingFinishesPicklist(groupName, description, tag, newValue, showAlways);
			}

			// Column layout and the total are set after all items are added, so the total covers
			// every question.
			_pklstInteriorCeilingFinishes.SetPropertiesForTwoColumns(true);
			_pklstInteriorCeilingFinishes.SetTotalPercent();
		}

		private void PopulateInteriorCeilingFinishesPicklist(String desc, String tag, Double newValue, Boolean showAlways) 
		{
			_pklstInteriorCeilingFinishes.AddPicklistItem(desc, tag, newValue, showAlways);
		}

		private void PopulateInteriorCeilingFinishesPicklist(String category, String type, String tag, Double newValue, Boolean showAlways) 
		{
			
				_pklstInteriorCeilingFinishes.AddPicklistItem(category, type, tag, newValue, showAlways);
		}
		#endregion

		#region Chkbox changed - wire up handler
		/// <summary>
		/// Save the CheckBox's status into the property
		/// </summary>
		private void _chkIncludeInteriorDoorsAndMoldings_CheckedChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.CondoIncludesInteriorDoorsAndMolding = _chkIncludeInteriorDoorsAndMoldings.Checked;
				// Changed
				SetChanged();
			}
		}
		#endregion



		#region SaveData

		/// <summary>
		/// The picklist is saved first, then the checkbox, but the checkbox only for a condo.
		/// </summary>
		public void SaveData(Boolean clearPicklists)
		{
			using (new WaitIndicator()) 
			{
				SaveInteriorCeilingFinishes(clearPicklists);

				if(_isCondo)
				{
					_pXVData.CondoIncludesInteriorDoorsAndMolding = _chkIncludeInteriorDoorsAndMoldings.Checked;
				}
			}
		}
		
		/// <summary>
		/// Writes each question's picklist value to every room whose ceiling finish section was not
		/// edited on its own, then to the estimate-level variables. Rooms flagged as edited keep
		/// their own answers, so per-room changes survive a save of the defaults.
		/// </summary>
		private void SaveInteriorCeilingFinishes(Boolean clearPicklists)
		{
			Questions icfQuests			= _pXVData.GetQuestions((Int32)XVDataRes.ResQuestSection.CeilingFinish);
			ABSymbolTree3Doc xpertVars	= _pXVData.EstData.Info.XpertVars;
			XVRoomsDoc xvRooms			= new XVRoomsDoc(_pXVData.XVRooms);
			XVRoomDoc curRoom			= new XVRoomDoc();
			GroupMarks marks			= new GroupMarks();
			ABPairSet sectionFilter		= new ABPairSet();

			Int32 numIcfQuests			= icfQuests.Count;

			// Attached rooms and garages are taken out of the room list before the rooms are
			// marked.
			xvRooms.ExcludeAttachedAndGarages();
			xvRooms.MarkAll(marks);

			XVData.CreateSectionFilter(sectionFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.CeilingFinish]);

			for (Int32 i = 0; i < numIcfQuests; i++)
			{
				String tag				= icfQuests[i].Tag;
				Int32 val				= _pklstInteriorCeilingFinishes.GetValueByKey(tag);
				ABPair saveANS			= new ABPair(tag, val);
				
				// curRoom is reused as a cursor: GetFirst loads the first room into it, and
				// GetNext advances it until it returns false.
				if(xvRooms.GetFirst(curRoom))
				{
					do
					{
						// This type check runs in addition to the exclusion above, so attached
						// types are skipped even if they are still in the list.
						if (!GroupingRoutines.IsAttachedType(curRoom.Type))
						{
							if (!curRoom.GetQuestionSectionEdited((Int32)XVDataRes.ResQuestSection.CeilingFinish))
							{
								ABSymbolTree3Doc roomXP					= curRoom.XpertVars;
								roomXP.SaveAnswer(sectionFilter, saveANS);
							}
						}
					} while(xvRooms.GetNext(curRoom, curRoom));
				}

				xpertVars.SaveAnswer(sectionFilter, saveANS);

			}

			// Clearing happens only after every value has been read from the picklist.
			if (clearPicklists) 
				_pklstInteriorCeilingFinishes.ClearPicklist();
		}
		#endregion
 
		#region ValidatePage


		/// <summary>
		/// Returns null when there is no error, and always returns null for the EldaVio build type.
		/// </summary>
		public PageErrorInfo ValidatePage(Int32 pageID) 
		{			
			if (BuildType.IsEldaVio) 
			{
				return null;
			}

			PageErrorInfo info = null;
			Boolean sectionDoesNotTotal100Percent = false;

			ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
			// The check runs on the estimate-level answers rather than on the picklist itself.
			sectionDoesNotTotal100Percent = !_pXVData.ValidateSection(xpertVars, (Int32)XVDataRes.ResQuestSection.CeilingFinish, _pXVData.GetQuestionSectionTag((Int32)XVDataRes.ResQuestSection.CeilingFinish), false, false); 

			if (sectionDoesNotTotal100Percent) 
			{
				// The picklist is passed as the control tied to this error.
				info = AddPageErrorInfo(info, pageID, _pklstInteriorCeilingFinishes, XVRS.INTERIOR_CEILING_FINISH_DOES_NOT_TOTAL_100PERCENTDOT_NEWLINE);
			}

			return info;
		}

		/// <summary>
		/// Creates the error list on the first error and appends later ones, so callers can start
		/// from null and chain calls.
		/// </summary>
		private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message) 
		{	
			if (info == null) 
			{
				PageErrorInfo ret = new PageErrorInfo(pageID, focusControl, message);
				info = ret;
			}
			else 
			{
				info.AddToList(pageID, focusControl, message);
			}

			return info;
		}
		#endregion

		#region SetFocus
		public void SetFocus()
		{
			// The link is the default focus target when no specific control is restored.
			_lnkInteriorFeatures.Focus();
		}

		/// <summary>
		/// Restores focus to the control whose name was stored when it last got focus.
		/// </summary>
		public void SetFocusControl() 
		{
			String focusControlName					= _pXVWrit.GetFocusControlName();
			Control c								= null;
			Boolean focusControlFound				= false;
			Control[] controls						= new Control[1];

			// The one-element array assumes the section's only direct child is the card; CopyTo
			// would throw if there were more.
			this.Controls.CopyTo(controls, 0);

			Control tempC							= controls[0];
			Int32 numChildControls					= tempC.Controls.Count;
			Control[] tempConts						= new Control[numChildControls]; 
			
			tempC.Controls.CopyTo(tempConts, 0);

			// Searches the card's children and one level below them, which also reaches the
			// checkbox inside the condo panel.
			for (Int32 i = 0; i < numChildControls; i++) 
			{
				c = tempConts[i];

				if (c.Name == focusControlName) 
				{
					c.Focus();
					focusControlFound			= true;
				}

				if (!focusControlFound) 
				{
					foreach (Control c2 in c.Controls) 
					{
						if (c2.Name == focusControlName) 
						{
							c2.Focus();
							focusControlFound	= true;
							break;
						}
					}
				}
			}
		}
		#endregion

	}
}
