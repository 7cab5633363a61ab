/*
 * Builds a WinForms section for editing a manufactured home's attached structures: garages and
 * carports, decks/balconies, patios/porches, greenhouse/sunroom/lanai rooms and site-built
 * attachments, each kept in its own child container stacked down the section. Initialize must run
 * first to bind the data object and writer. LoadData then clears each container, adds one blank
 * default item, fills combo lists from question tables, and walks the stored rooms to add one item
 * per room. The _onLoad flag keeps child change events from marking rooms edited while that
 * happens. SaveData walks the rooms again, writes UI values back by group ID, deletes cleared
 * rooms, adds new items and renumbers sequence numbers; ValidatePage checks only the site-built
 * attachments.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.Estimation;
using Core.Sys;
using Core.UI;
using XV.UI.ManufacturedHome;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Low;
using XV.UI.Residential;

#endregion

namespace XV.UI.ManufacturedHome
{
	/// <summary>
	/// Summary description for AttachedStructuresSection.
	/// </summary>
	[ToolboxItem(false)]
	public class AttachedStructuresSection : UserControl
	{
		/// <summary>
		/// Raised whenever any of the five child containers gets focus, passing the child as
		/// sender; OnCreateControl also subscribes this section to its own event so it can set the
		/// writer's focus section.
		/// </summary>
		public event EventHandler AttachedStructuresSectionGotFocus;
		/// <summary>
		/// Raised after a child container's size changes and AdjustHeights has restacked the
		/// section, so a parent can re-layout; the sender is the child that changed, not this
		/// section.
		/// </summary>
		public event EventHandler AttachedStructuresSectionSizeChanged;

		/// <summary>
		/// Each parent index is 0, the slot of the first (default) item that each Populate method
		/// creates in its container; all combo filling and default selection target that slot.
		/// </summary>
		private const int GARAGE_PARENT_INDEX = 0;
		private const int DECK_PARENT_INDEX = 0;
		private const int PORCH_PARENT_INDEX = 0;
		private const int GREENHOUSE_SUNROOM_PARENT_INDEX = 0;

		/// <summary>
		/// Positions in GarageTypeUINames, which Initialize fills in attached, carport, basement
		/// order; GetGarageRoomInfo, SaveGarageInfo and AddGarages index that array with these same
		/// literals 0, 1 and 2.
		/// </summary>
		const int GARAGE_TYPE_ATTACHED = 0;
		const int GARAGE_TYPE_CARPORT = 1;
		const int GARAGE_TYPE_BASEMENT = 2;
		const int GARAGE_TYPE_COUNT = 3;

		#region Initialization

		/// <summary>
		/// The designer only creates and places the controls; nothing here touches data, so
		/// Initialize and then LoadData must follow before the section is used.
		/// </summary>
		public AttachedStructuresSection()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent so the designer's label texts already exist when they
			// are replaced.
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Binds the data object and writer that every load, save and event handler below
		/// dereferences, and wires child size and focus events. Each call adds another set of
		/// subscriptions, so running it twice on one instance makes each handler fire twice.
		/// </summary>
		public void Initialize([NotNull] XVDataMH xvData, [NotNull] XVWriterMH xvWrit)
		{
			_pXVWrit = xvWrit;
			_pXVData = xvData;
			_firstTime = true;
			// The greenhouse/sunroom container is told whether the data is a manufactured home
			// before any items are loaded into it.
			_grnSRSL.IsManHome = xvData.IsManHome;

			// Every child resize funnels into AdjustHeights, so a container growing by an item
			// pushes all sections below it down.
			_garageContainer.SizeChanged += new EventHandler(_garageContainer_SizeChanged);
			_patiosPorches.SizeChanged += new EventHandler(_patiosPorches_SizeChanged);
			_decksBalconies.SizeChanged += new EventHandler(_decksBalconies_SizeChanged);
			_grnSRSL.SizeChanged += new EventHandler(_grnSRSL_SizeChanged);
			_siteBuiltAttachments.SizeChanged += new EventHandler(_siteBuiltAttachments_SizeChanged);

			// All five children share one focus handler that re-raises
			// AttachedStructuresSectionGotFocus.
			_garageContainer.GotFocus += new EventHandler(ChildControls_GotFocus);
			_decksBalconies.GotFocus += new EventHandler(ChildControls_GotFocus);
			_patiosPorches.GotFocus += new EventHandler(ChildControls_GotFocus);
			_grnSRSL.GotFocus += new EventHandler(ChildControls_GotFocus);
			_siteBuiltAttachments.GotFocus += new EventHandler(ChildControls_GotFocus);

			// Order matters: index 0 attached, 1 carport, 2 basement, matching the GARAGE_TYPE_
			// constants used throughout.
			GarageTypeUINames = new[] {XVRS.ATTACHED, XVRS.CARPORT, XVRS.BASEMENT};
			// Seventeen slots: slot 0 holds "0" as the no-garage choice and slots 1 to 16 hold the
			// sixteen garage size tags.
			_garageSizeUINames = new string[17];
			_garageTypeUINames = new string[GARAGE_TYPE_COUNT];
			// Both arrays are static, so this refills them for every instance each time any
			// instance is initialized.
			FillGarageSizeArray();
			FillGarageTypeArray();
			// The attached name is later written into the default garage item's style box by
			// PopulateGarageContainer.
			_defaultGarageStyle = GarageTypeUINames[GARAGE_TYPE_ATTACHED];

			// These flags mark that the next stored room of each kind is the first one added since
			// its container was cleared; the Load methods pass them to the Add calls and then
			// clear them.
			_firstAddedGarage = true;
			_firstAddedDeck = true;
			_firstAddedPorch = true;
			_firstAddedGreenhouseSunroom = true;
			_firstAddedSiteBuiltAttachment = true;
		}

		/// <summary>
		/// Standard designer disposal of the components container; the child controls are disposed
		/// by the base UserControl.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Member Variables

		/// <summary>
		/// Room collection and question source for all load and save work; null until Initialize
		/// runs.
		/// </summary>
		private XVDataMH _pXVData;
		/// <summary>
		/// Supplies the translator, profile code, read-only state, focus tracking and the changed
		/// flag.
		/// </summary>
		private XVWriterMH _pXVWrit;

	

		/// <summary>
		/// Shared by all instances; filled by FillGarageSizeArray and fed to the garage size combo
		/// box.
		/// </summary>
		private static string[] _garageSizeUINames;
		private static string[] _garageTypeUINames;
		/// <summary>
		/// Localized garage type names indexed by the GARAGE_TYPE_ constants; UI type strings are
		/// compared against these to choose the grouping type on save.
		/// </summary>
		string[] GarageTypeUINames;
		/// <summary>
		/// Style text put into the default garage item on every load.
		/// </summary>
		private string _defaultGarageStyle;

		private bool _firstAddedGarage;
		private bool _firstAddedDeck;
		private bool _firstAddedPorch;
		private bool _firstAddedGreenhouseSunroom;
		private bool _firstAddedSiteBuiltAttachment;

		/// <summary>
		/// True only inside LoadData; the change handlers check it so filling the controls does not
		/// look like user edits.
		/// </summary>
		private bool _onLoad = false;
		/// <summary>
		/// True from Initialize until the first SaveData; while true, site-built error icons show
		/// only if the results page has been seen.
		/// </summary>
		private bool _firstTime;

		#endregion

		#region Controls
		private XV.UI.Residential.Garage _garageContainer;
		private Label _labelGarages;
		private Label _labelDecksBalconies;
		private XV.UI.Residential.DeckPatio _decksBalconies;
		private Label _labelPatiosPorches;
		private XV.UI.Residential.DeckPatio _patiosPorches;
		private Label _labelGrnSunSL;
		protected XV.UI.Residential.GreenhouseSunroom _grnSRSL;
		protected SiteBuiltAttachments _siteBuiltAttachments;
		private Label _lblSiteBuiltAttachments;
        private System.ComponentModel.Container components;
		#endregion

		/// <summary>
		/// Designer layout; the Top values set here are only starting points, because AdjustHeights
		/// recomputes every label and container top from the children's actual heights.
		/// </summary>
		private void InitializeComponent()
		{
            this._labelGarages = new System.Windows.Forms.Label();
            this._labelDecksBalconies = new System.Windows.Forms.Label();
            this._labelPatiosPorches = new System.Windows.Forms.Label();
            this._labelGrnSunSL = new System.Windows.Forms.Label();
            this._grnSRSL = new XV.UI.Residential.GreenhouseSunroom();
            this._lblSiteBuiltAttachments = new System.Windows.Forms.Label();
            this._siteBuiltAttachments = new SiteBuiltAttachments();
            this._patiosPorches = new XV.UI.Residential.DeckPatio();
            this._decksBalconies = new XV.UI.Residential.DeckPatio();
            this._garageContainer = new XV.UI.Residential.Garage();
            this.SuspendLayout();
            // 
            // _labelGarages
            // 
            this._labelGarages.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelGarages.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelGarages.Location = new System.Drawing.Point(4, 4);
            this._labelGarages.Name = "_labelGarages";
            this._labelGarages.Size = new System.Drawing.Size(204, 16);
            this._labelGarages.TabIndex = 0;
            this._labelGarages.Text = "Garages";
            // 
            // _labelDecksBalconies
            // 
            this._labelDecksBalconies.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelDecksBalconies.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelDecksBalconies.Location = new System.Drawing.Point(4, 52);
            this._labelDecksBalconies.Name = "_labelDecksBalconies";
            this._labelDecksBalconies.Size = new System.Drawing.Size(204, 16);
            this._labelDecksBalconies.TabIndex = 2;
            this._labelDecksBalconies.Text = "Decks / Balconies";
            // 
            // _labelPatiosPorches
            // 
            this._labelPatiosPorches.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelPatiosPorches.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelPatiosPorches.Location = new System.Drawing.Point(4, 136);
            this._labelPatiosPorches.Name = "_labelPatiosPorches";
            this._labelPatiosPorches.Size = new System.Drawing.Size(204, 16);
            this._labelPatiosPorches.TabIndex = 4;
            this._labelPatiosPorches.Text = "Patios / Porches";
            // 
            // _labelGrnSunSL
            // 
            this._labelGrnSunSL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelGrnSunSL.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelGrnSunSL.Location = new System.Drawing.Point(4, 192);
            this._labelGrnSunSL.Name = "_labelGrnSunSL";
            this._labelGrnSunSL.Size = new System.Drawing.Size(260, 16);
            this._labelGrnSunSL.TabIndex = 6;
            this._labelGrnSunSL.Text = "Greenhouse / Sunroom / Screened Lanai";
            // 
            // _grnSRSL
            // 
            this._grnSRSL.Location = new System.Drawing.Point(24, 208);
            this._grnSRSL.Name = "_grnSRSL";
            this._grnSRSL.NumberOfItems = 0;
            this._grnSRSL.Size = new System.Drawing.Size(514, 40);
            this._grnSRSL.TabIndex = 7;
            // 
            // _lblSiteBuiltAttachments
            // 
            this._lblSiteBuiltAttachments.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSiteBuiltAttachments.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSiteBuiltAttachments.Location = new System.Drawing.Point(4, 252);
            this._lblSiteBuiltAttachments.Name = "_lblSiteBuiltAttachments";
            this._lblSiteBuiltAttachments.Size = new System.Drawing.Size(280, 16);
            this._lblSiteBuiltAttachments.TabIndex = 8;
            this._lblSiteBuiltAttachments.Text = "Site-Built Attachments";
            // 
            // _siteBuiltAttachments
            // 
            this._siteBuiltAttachments.Location = new System.Drawing.Point(4, 272);
            this._siteBuiltAttachments.Name = "_siteBuiltAttachments";
            this._siteBuiltAttachments.Size = new System.Drawing.Size(816, 40);
            this._siteBuiltAttachments.TabIndex = 9;
            // 
            // _patiosPorches
            // 
            this._patiosPorches.HasMoreDetail = false;
            this._patiosPorches.HideCovered = false;
            this._patiosPorches.Location = new System.Drawing.Point(24, 152);
            this._patiosPorches.Name = "_patiosPorches";
            this._patiosPorches.NumberOfItems = 0;
            this._patiosPorches.PercentCoveredDecrement = 0;
            this._patiosPorches.PercentCoveredIncrement = 0;
            this._patiosPorches.PercentEnclosedDecrement = 0;
            this._patiosPorches.PercentEnclosedIncrement = 0;
            this._patiosPorches.Size = new System.Drawing.Size(668, 36);
            this._patiosPorches.TabIndex = 5;
            // 
            // _decksBalconies
            // 
            this._decksBalconies.HasMoreDetail = true;
            this._decksBalconies.HideCovered = false;
            this._decksBalconies.Location = new System.Drawing.Point(24, 68);
            this._decksBalconies.Name = "_decksBalconies";
            this._decksBalconies.NumberOfItems = 0;
            this._decksBalconies.PercentCoveredDecrement = 0;
            this._decksBalconies.PercentCoveredIncrement = 0;
            this._decksBalconies.PercentEnclosedDecrement = 0;
            this._decksBalconies.PercentEnclosedIncrement = 0;
            this._decksBalconies.Size = new System.Drawing.Size(668, 64);
            this._decksBalconies.TabIndex = 3;
            // 
            // _garageContainer
            // 
            this._garageContainer.GarageItemHeight = 28;
            this._garageContainer.HideCarportOption = false;
            this._garageContainer.HideLivingSpaceAbove = true;
            this._garageContainer.Location = new System.Drawing.Point(24, 20);
            this._garageContainer.Name = "_garageContainer";
            this._garageContainer.NumberOfItems = 0;
            this._garageContainer.Size = new System.Drawing.Size(336, 28);
            this._garageContainer.TabIndex = 1;
            // 
            // AttachedStructuresSection
            // 
            this.Controls.Add(this._siteBuiltAttachments);
            this.Controls.Add(this._lblSiteBuiltAttachments);
            this.Controls.Add(this._grnSRSL);
            this.Controls.Add(this._labelGrnSunSL);
            this.Controls.Add(this._patiosPorches);
            this.Controls.Add(this._labelPatiosPorches);
            this.Controls.Add(this._decksBalconies);
            this.Controls.Add(this._labelDecksBalconies);
            this.Controls.Add(this._garageContainer);
            this.Controls.Add(this._labelGarages);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AttachedStructuresSection";
            this.Size = new System.Drawing.Size(828, 332);
            this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// Write-only pass-through to the site-built attachments container.
		/// </summary>
		public QuestionSectionItemsInfo DefaultFoundationTypes { set { _siteBuiltAttachments.DefaultFoundationTypes = value; } }

		#endregion
		#region Methods

        /// <summary>
        /// Lets each child size itself first, then stacks them: each label sits 4 pixels below the
        /// previous container and each container directly under its label. With the designer sizes
        /// the garage container ends at 20 + 28 = 48, so the deck label goes to 52 and, being 16
        /// high, puts the decks container at 68.
        /// </summary>
        public void AdjustHeights()
        {
            // Children must resize before the tops below are computed, since each top reads the
            // Bottom of the control above.
            _garageContainer.AdjustHeight();
            _decksBalconies.AdjustHeight();
            _patiosPorches.AdjustHeight();
            _grnSRSL.AdjustHeight();
            _siteBuiltAttachments.AdjustHeight();

            _labelDecksBalconies.Top = _garageContainer.Bottom + 4;
            _decksBalconies.Top = _labelDecksBalconies.Bottom;
            _labelPatiosPorches.Top = _decksBalconies.Bottom + 4;
            _patiosPorches.Top = _labelPatiosPorches.Bottom;
            _labelGrnSunSL.Top = _patiosPorches.Bottom + 4;
            _grnSRSL.Top = _labelGrnSunSL.Bottom;
            _lblSiteBuiltAttachments.Top = _grnSRSL.Bottom + 4;
            _siteBuiltAttachments.Top = _lblSiteBuiltAttachments.Bottom;
            // The section's own height follows the last container plus the same 4 pixel margin.
            Height = _siteBuiltAttachments.Bottom + 4;
        }

        /// <summary>
        /// Forwards one enabled state to all five containers; LoadData passes the writer's
        /// read-only state inverted.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _garageContainer.SetEnabled(enabled);
            _decksBalconies.SetEnabled(enabled);
            _patiosPorches.SetEnabled(enabled);
            _grnSRSL.SetEnabled(enabled);
            _siteBuiltAttachments.SetEnabled(enabled);
        }

        /// <summary>
        /// Adds the blank default garage item with living space above hidden and its living space
        /// combo holding only "0".
        /// </summary>
        public void InitializeGarages()
        {
            GarageItem garageItem = new GarageItem();
            garageItem.HideLivingSpaceAbove = true;

            _garageContainer.AddGarageItem(garageItem);
            _garageContainer.PopulateLivingSpaceAboveComboBox(GARAGE_PARENT_INDEX,
                new[] {"0"});
        }

        /// <summary>
        /// Adds a blank deck item with 0 percent covered; porches use the same item type in their
        /// own container.
        /// </summary>
        public void InitializeDecks()
        {
            DeckPatioItem deckPatioItem = new DeckPatioItem();
            deckPatioItem.CoveredPercent = 0;
            _decksBalconies.AddDeckPatioItem(deckPatioItem);
        }

        public void InitializePorches()
        {
            DeckPatioItem deckPatioItem = new DeckPatioItem();
            deckPatioItem.CoveredPercent = 0;
            _patiosPorches.AddDeckPatioItem(deckPatioItem);
        }

        /// <summary>
        /// Gives the site-built container the question lists it needs for its own editors, then
        /// adds one blank item built from the same lists.
        /// </summary>
        public void InitializeSiteBuiltAttachments(QuestionSectionItemsInfo roofTypeQuestions, QuestionSectionItemsInfo profileQuestions, QuestionSectionItemsInfo foundationShapeItems, QuestionSectionItemsInfo foundationTypeItems, QuestionSectionItemsInfo foundationMaterialItems, QuestionSectionItemsInfo roofCoveringItems, QuestionSectionItemsInfo exteriorWallFinishItems, 
                                                   QuestionSectionItemsInfo floorCoveringItems, QuestionSectionItemsInfo wallFinishItems, QuestionSectionItemsInfo roomFeaturesItems, QuestionSectionItemsInfo kitchenAppliancesItems, QuestionSectionItemsInfo countertopItems, QuestionSectionItemsInfo cabinetFeaturesItems, 
                                                   QuestionSectionItemsInfo bathroomFixtureItems, bool readOnly, int grpID, QuestionSectionItemsInfo defaultFoundationTypes, int xvMinYear, bool canShowErrorIcons)
        {
            // The container receives the writer but not grpID or the default foundation types;
            // those go only to the item below.
            _siteBuiltAttachments.InitializeQuestions(roofTypeQuestions, profileQuestions, foundationShapeItems, foundationTypeItems, foundationMaterialItems, roofCoveringItems, exteriorWallFinishItems,
                    floorCoveringItems, wallFinishItems, roomFeaturesItems, kitchenAppliancesItems, countertopItems, cabinetFeaturesItems,
                    bathroomFixtureItems, readOnly, xvMinYear, canShowErrorIcons, _pXVWrit);
            // PopulateSiteBuiltAttachments passes grpID -1 here, and -1 is the key
            // AddModifySiteBuiltAttachments treats as a new room.
            SiteBuiltAttachmentItem siteBuiltAttachmentItem = new SiteBuiltAttachmentItem();
            siteBuiltAttachmentItem.Initialize(roofTypeQuestions, profileQuestions, foundationShapeItems, foundationTypeItems, foundationMaterialItems, roofCoveringItems, exteriorWallFinishItems, floorCoveringItems, wallFinishItems, roomFeaturesItems, kitchenAppliancesItems,
                countertopItems, cabinetFeaturesItems, bathroomFixtureItems, readOnly, grpID, defaultFoundationTypes, xvMinYear, canShowErrorIcons, _pXVWrit);
            _siteBuiltAttachments.AddSiteBuiltAttachmentItem(siteBuiltAttachmentItem);
        }

        /// <summary>
        /// Adds one blank greenhouse/sunroom item; PopulateGreenhouseSunroomRoomTypes fills its
        /// room type list afterwards.
        /// </summary>
        public void InitializeGreenhouseAndSunrooms()
        {
            GreenhouseSunroomItem greenhouseSunroomItem = new GreenhouseSunroomItem();
            _grnSRSL.AddGreenhouseSunroomItem(greenhouseSunroomItem);
        }
        #endregion

		#region Event Handlers

		/// <summary>
		/// The null check skips raising when no one subscribed; once OnCreateControl has run, this
		/// section itself is always a subscriber.
		/// </summary>
		private void ChildControls_GotFocus(object sender, EventArgs e)
		{
            if (AttachedStructuresSectionGotFocus != null)
            {
                AttachedStructuresSectionGotFocus(sender, e);
            }
		}
		/// <summary>
		/// All five size handlers below do the same two steps: restack the whole section, then tell
		/// listeners which child changed.
		/// </summary>
		private void _garageContainer_SizeChanged(object sender, EventArgs e)
		{
            AdjustHeights();
            if (AttachedStructuresSectionSizeChanged != null)
            {
                AttachedStructuresSectionSizeChanged(sender, e);
            }
		}
		private void _patiosPorches_SizeChanged(object sender, EventArgs e)
		{
            AdjustHeights();
            if (AttachedStructuresSectionSizeChanged != null)
            {
                AttachedStructuresSectionSizeChanged(sender, e);
            }
		}
		private void _decksBalconies_SizeChanged(object sender, EventArgs e)
		{
            AdjustHeights();
            if (AttachedStructuresSectionSizeChanged != null)
            {
                AttachedStructuresSectionSizeChanged(sender, e);
            }
		}
		private void _grnSRSL_SizeChanged(object sender, EventArgs e)
		{
			AdjustHeights();
            if (AttachedStructuresSectionSizeChanged != null)
            {
                AttachedStructuresSectionSizeChanged(sender, e);
            }
		}
        private void _siteBuiltAttachments_SizeChanged(object sender, EventArgs e)
        {
            AdjustHeights();
            if (AttachedStructuresSectionSizeChanged != null)
            {
                AttachedStructuresSectionSizeChanged(sender, e);
            }
        }

		/// <summary>
		/// Builds the size choices shifted by one: UI slot k+1 holds size tag k, so the tag at
		/// index 4 ends up in slot 5 and slot 0 stays "0".
		/// </summary>
		private void FillGarageSizeArray()
		{
			_garageSizeUINames[0] = "0";
			// Reads exactly sixteen tags; the target array was sized 17 in Initialize to fit them
			// after the "0" entry.
			for (int tagIndex = 0; tagIndex < 16; tagIndex = checked((tagIndex+1)))
			{
				string tag = XVData.xvGarageSizeTags[tagIndex];
                _garageSizeUINames[tagIndex + 1] = tag;
			}
		}

		/// <summary>
		/// Copies the three localized type names into the static array used for the type combo box.
		/// </summary>
		private void FillGarageTypeArray()
		{
            for (int typeIndex = 0; typeIndex < GARAGE_TYPE_COUNT; typeIndex = checked(typeIndex+1))
			{
                string UIName = GarageTypeUINames[typeIndex];
				_garageTypeUINames[typeIndex]=UIName;
			}
		}

        /// <summary>
        /// Change and per-child focus handlers are wired here rather than in Initialize, so they
        /// attach when the control is created and its handle exists.
        /// </summary>
        protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// Each kind of change maps to the grouping types it can affect; see the handlers
			// below.
			_garageContainer.GarageChanged += new GarageChangedEventHandler(_garageContainer_Changed);
			_decksBalconies.DeckPatioChanged += new DeckPatioChangedEventHandler(_decksBalconies_Changed);
			_patiosPorches.DeckPatioChanged += new DeckPatioChangedEventHandler(_patiosPorches_Changed);
			_grnSRSL.GreenhouseSunroomChanged += new GreenhouseSunroomChangedEventHandler(_grnSRSL_Changed);
            _siteBuiltAttachments.SiteBuiltAttachmentChanged += new EventHandler(_siteBuiltAttachments_Changed);

			// Subscribes the section to its own focus event so any child focus updates the
			// writer's focus section.
			AttachedStructuresSectionGotFocus += new EventHandler(AttachedStructuresSectionGotFocusResponse);
			// These record which child container got focus by its control Name; they run alongside
			// ChildControls_GotFocus on the same GotFocus events.
			this._decksBalconies.GotFocus += new EventHandler(_decksBalconies_GotFocus);			
			this._patiosPorches.GotFocus += new EventHandler(_patiosPorches_GotFocus);
			this._garageContainer.GotFocus += new EventHandler(_garageContainer_GotFocus);
			this._grnSRSL.GotFocus += new EventHandler(_grnSRSL_GotFocus);
			this._siteBuiltAttachments.GotFocus += new EventHandler(_siteBuiltAttachments_GotFocus);
		}

		/// <summary>
		/// One garage container edits both garages and carports, so a change marks both types
		/// edited.
		/// </summary>
		private void _garageContainer_Changed(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				// Skipped entirely during LoadData; otherwise the room type is flagged edited and
				// the writer is marked changed.
				_pXVData.PutRoomTypeEdited(GroupingType.Garage, true);
				_pXVData.PutRoomTypeEdited(GroupingType.Carport, true);
				SetChanged();
			}
		}

		/// <summary>
		/// Deck edits mark only the Deck grouping type.
		/// </summary>
		private void _decksBalconies_Changed(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Deck, true);
				SetChanged();
			}
		}

		/// <summary>
		/// Patio/porch edits mark only the Porch grouping type.
		/// </summary>
		private void _patiosPorches_Changed(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Porch, true);
				SetChanged();
			}
		}

		/// <summary>
		/// The greenhouse container can hold any of these three room types, so all three are
		/// flagged.
		/// </summary>
		private void _grnSRSL_Changed(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.SunroomAttached, true);
				_pXVData.PutRoomTypeEdited(GroupingType.MiscGrouping, true);
				_pXVData.PutRoomTypeEdited(GroupingType.SunroomIntegral, true);
				SetChanged();
			}
		}

        /// <summary>
        /// Site-built attachments can be living areas, bathrooms or kitchens, so all three types
        /// are flagged edited.
        /// </summary>
        private void _siteBuiltAttachments_Changed(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutRoomTypeEdited(GroupingType.Living, true);
                _pXVData.PutRoomTypeEdited(GroupingType.Bathroom, true);
                _pXVData.PutRoomTypeEdited(GroupingType.Kitchen, true);
                SetChanged();
            }
        }


		/// <summary>
		/// Sets this section as the writer's focus section unless the writer asked to suspend that;
		/// the flag is cleared afterwards either way, so one suspension covers a single focus
		/// event.
		/// </summary>
		private void AttachedStructuresSectionGotFocusResponse(object sender, EventArgs e)
		{
			if (!_pXVWrit.GetSuspendSettingFocusSection())
			{
				_pXVWrit.FocusSection = this;
			}

			_pXVWrit.PutSuspendSettingFocusSection(false);
		}
		/// <summary>
		/// Saves the focused child's control Name with the writer; the four handlers that follow do
		/// the same for the other containers.
		/// </summary>
		private void _decksBalconies_GotFocus(object sender, EventArgs e)
		{
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _patiosPorches_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _garageContainer_GotFocus(object sender, EventArgs e)
		{
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _grnSRSL_GotFocus(object sender, EventArgs e)
		{
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

        private void _siteBuiltAttachments_GotFocus(object sender, EventArgs e)
        {
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

		/// <summary>
		/// Hooked to each garage item's type-change event and called directly after each item is
		/// added or loaded; it reads the item's style text into a local.
		/// </summary>
		private void GarageStyleSelectedIndexChanged(object sender, EventArgs e)
		{

            GarageItem garageItem = (GarageItem)sender;
			string type = garageItem._cmbGarageStyle.Text;
		}

		/// <summary>
		/// Called when a garage item's add/remove button is clicked; it takes the last entry in the
		/// container's item list as the newly added item and hooks its type-change event.
		/// </summary>
		private void GarageAddRemoveClicked(object sender, EventArgs e)
		{
			int count = _garageContainer._garageItemArray.Count;
            // The container's ArrayList is copied to an array and indexed at count - 1, the most
            // recently added item.
            GarageItem item = (GarageItem)_garageContainer._garageItemArray.ToArray()[count - 1];
			item.GarageTypeSelectedIndexChanged +=new GarageItem.GarageTypeSelectedIndexChangedEventHandler(GarageStyleSelectedIndexChanged);
			this.GarageStyleSelectedIndexChanged(item, new EventArgs());
		}
 
		#endregion

		/// <summary>
		/// Every change handler funnels through here to set the writer's changed flag.
		/// </summary>
		private void SetChanged()
		{
			_pXVWrit.SetChanged();
		}

		#region LoadData

		/// <summary>
		/// Rebuilds every container from the stored rooms. The Populate calls must run before
		/// LoadRooms because each clears its container and resets its first-added flag, which
		/// LoadRooms then uses.
		/// </summary>
		public void LoadData()
		{
			// Set before any control is filled so child change events raised while populating do
			// not mark rooms edited.
			_onLoad=true;            
            using (new WaitIndicator())
            {
                PopulateGarageContainer();
                PopulateDeckMaterials();
                PopulatePorchMaterials();
                PopulateDeckShapes();
                PopulateGreenhouseSunroomRoomTypes();
                PopulateSiteBuiltAttachments();
                // Adds one UI item per stored room on top of the default items the Populate calls
                // created.
                LoadRooms();
                _pXVData.PutUISectionSeen(9, true);
                // Read-only writers disable every container; otherwise they are re-enabled in case
                // an earlier load disabled them.
                if (_pXVWrit.IsReadOnly)
                {
                    SetEnabled(false);
                }
                else
                {
                    SetEnabled(true);
                }
                AdjustHeights();
            }

			// Cleared only after the wait indicator is disposed; later user edits then reach the
			// change handlers normally.
			_onLoad=false;
		}

		/// <summary>
		/// Resets the garage container to a single default item: sizes, types, style index 0, cars
		/// index 0 and the attached style text.
		/// </summary>
		private void PopulateGarageContainer()
		{
            _garageContainer.ClearGarage();
			_firstAddedGarage = true;

			// The item must exist before the size and type combos at GARAGE_PARENT_INDEX can be
			// filled.
			InitializeGarages();
			_garageContainer.PopulateSizeComboBox(GARAGE_PARENT_INDEX, _garageSizeUINames);
            _garageContainer.PopulateTypeComboBox(GARAGE_PARENT_INDEX, _garageTypeUINames);
            _garageContainer.SetStyleComboBoxSelectedIndex(GARAGE_PARENT_INDEX, 0);
            _garageContainer.SetCarsComboBoxSelectedIndex(GARAGE_PARENT_INDEX, 0);

            // The default item is the one at index 0, since the container was just cleared and one
            // item added.
            object[] items = _garageContainer._garageItemArray.ToArray();  // convert ArrayList to Array  // issue #2378
            GarageItem item = (GarageItem)items[GARAGE_PARENT_INDEX];
            item.GarageTypeSelectedIndexChanged +=new GarageItem.GarageTypeSelectedIndexChangedEventHandler(GarageStyleSelectedIndexChanged);
            item.GarageAddRemoveClicked +=new GarageItem.GarageAddRemoveClickedEventHandler(GarageAddRemoveClicked);
            // Sets the style box text to the attached name after index 0 was selected, then runs
            // the type handler once for this item.
            _garageContainer.SetStyleText(GARAGE_PARENT_INDEX, _defaultGarageStyle);
            GarageStyleSelectedIndexChanged(item, new EventArgs());
		}

        /// <summary>
        /// Clears the site-built container and rebuilds its single blank item with all question
        /// lists read from the data's question tables.
        /// </summary>
        private void PopulateSiteBuiltAttachments()
        {
            _siteBuiltAttachments.ClearSiteBuiltAdditions();
            _firstAddedSiteBuiltAttachment = true;

            QuestionSectionItemsInfo roofTypeQuestions = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuildRoofType);
            QuestionSectionItemsInfo profileQuestions = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltProfile);
            QuestionSectionItemsInfo foundationShapeItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltFoundationShape);
            QuestionSectionItemsInfo foundationTypeItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltFoundationType);
            QuestionSectionItemsInfo foundationMaterialItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltFoundationMaterial);
            QuestionSectionItemsInfo roofCoveringItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltRoofCovering);
            QuestionSectionItemsInfo exteriorWallFinishItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltExteriorWallFinish);
            QuestionSectionItemsInfo floorCoveringItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltFloorCovering);
            QuestionSectionItemsInfo wallFinishItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltInteriorWallFinish);
            QuestionSectionItemsInfo roomFeaturesItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltRoomFeatures);
            QuestionSectionItemsInfo kitchenAppliancesItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltKitchenAppliances);
            QuestionSectionItemsInfo countertopItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltCountertops);
            QuestionSectionItemsInfo cabinetFeaturesItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltCabinetFeatures);
            QuestionSectionItemsInfo bathroomFixtureItems = GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection.SiteBuiltBathroomFeatures);
            // New items follow the writer's read-only state.
            bool readOnly = _pXVWrit.IsReadOnly;
            // Error icons are allowed once the results page has been seen or once this section has
            // saved at least once.
            bool canShowErrorIcons = _pXVWrit.GetResultsPageSeen() || !_firstTime;
            // Passes grpID -1 to mark the blank item new, null default foundation types, and 1600
            // as the minimum year, the same bound ValidateSiteBuiltAdditions uses.
            InitializeSiteBuiltAttachments(roofTypeQuestions, profileQuestions, foundationShapeItems, foundationTypeItems, foundationMaterialItems, roofCoveringItems, exteriorWallFinishItems,
                    floorCoveringItems, wallFinishItems, roomFeaturesItems, kitchenAppliancesItems, countertopItems, cabinetFeaturesItems,
                    bathroomFixtureItems, readOnly, -1, null, 1600, canShowErrorIcons);
        }


        /// <summary>
        /// Turns one question table into display items: each question's description is translated
        /// for the data's profile code and paired with its tag, with no answer percent set.
        /// </summary>
        private QuestionSectionItemsInfo GetQuestionSectionItemsInfo(XVDataMH.MhQuestSection qs)
        {
            Questions questions = _pXVData.GetQuestions((int)qs);
            int qCount = questions.Count;
            QuestionSectionItemsInfo answers = new QuestionSectionItemsInfo();
            for (int qIndex = 0; qIndex < qCount; qIndex++)
            {
                Question question = questions[qIndex];
                // This uses the data object's profile code, while the deck and porch methods use
                // the writer's.
                string answerDisp = _pXVWrit.Translator.IHEldaVioRealToDisp(question.Desc, _pXVData.ProfileCode);
                string answerTag = question.Tag;
                QuestionSectionItemInfo answer = new QuestionSectionItemInfo{Desc = answerDisp, Tag = answerTag };
                answers.Add(answer);
            }

            return answers;
        }

		/// <summary>
		/// Clears the deck container, sets spin steps of 5 up and 1 down for covered and enclosed
		/// percents, adds the blank deck item and fills its material list from the deck floor
		/// covering questions.
		/// </summary>
		private void PopulateDeckMaterials()
		{
            _decksBalconies.ClearDeckPatio();
            _decksBalconies.PercentCoveredIncrement = 5;
            _decksBalconies.PercentCoveredDecrement = 1;
            _decksBalconies.PercentEnclosedIncrement = 5;
            _decksBalconies.PercentEnclosedDecrement = 1;
            _firstAddedDeck = true;

            InitializeDecks();
            // Default material is the fourth question, used only when the table has more than
            // three entries; with five questions the fourth one's translated description is
            // selected.
            int DECK_ANSWER_INDEX = 3; //Deck Features questoin list index; defaults to Pressure Treated Wounds

			Questions questions = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.DeckFloorCovering);
            int qCount = questions.Count;
            ABPairSet abps = new ABPairSet();
            _pXVData.CreateSectionFilter(abps, (int)XVDataMH.MhQuestSection.DeckFloorCovering);

            for (int qIndex = 0; qIndex < qCount; qIndex++)
            {
                string answerDisp = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[qIndex].Desc, _pXVWrit.ProfileCode);
                _decksBalconies.AddMaterialComboBoxItem(DECK_PARENT_INDEX, answerDisp);
            }

            int answerCount = questions.Count;
            if (answerCount > DECK_ANSWER_INDEX)
            {
                string xvString = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[DECK_ANSWER_INDEX].Desc, _pXVWrit.ProfileCode);
                // SetMaterial is called only when the container holds an item at all.
                if (_decksBalconies.GetCount() > 0)
                {
                    _decksBalconies.SetMaterial(DECK_PARENT_INDEX, xvString);
                }
            }
		}

		/// <summary>
		/// Same flow as PopulateDeckMaterials for the patio/porch container, with the first
		/// question as default material.
		/// </summary>
		private void PopulatePorchMaterials()
		{
            _patiosPorches.ClearDeckPatio();
            _patiosPorches.PercentCoveredIncrement = 5;
            _patiosPorches.PercentCoveredDecrement = 1;
            _patiosPorches.PercentEnclosedIncrement = 5;
            _patiosPorches.PercentEnclosedDecrement = 1;
            _firstAddedPorch = true;

            InitializePorches();
            int PORCH_ANSWER_INDEX = 0; //Porch Features question list index; defaults to "Concrete Pad"
			Questions questions = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.PorchFloorCovering);
            int qCount = questions.Count;
            ABPairSet abps = new ABPairSet();
            _pXVData.CreateSectionFilter(abps, (int)XVDataMH.MhQuestSection.PorchFloorCovering);

            for (int qIndex = 0; qIndex < qCount; qIndex++)
            {
                string answerDisp = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[qIndex].Desc, _pXVWrit.ProfileCode);
                _patiosPorches.AddMaterialComboBoxItem(PORCH_PARENT_INDEX, answerDisp);
            }

            int answerCount = questions.Count;
            // Any non-empty table selects its first entry; an empty table leaves the material
            // unset.
            if (answerCount > PORCH_ANSWER_INDEX)
            {
                string xvString = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[PORCH_ANSWER_INDEX].Desc, _pXVWrit.ProfileCode);
                if (_patiosPorches.GetCount() > 0)
                {
                    _patiosPorches.SetMaterial(PORCH_PARENT_INDEX, xvString);
                }
            }
		}

		/// <summary>
		/// Fills the deck item's shape list from the first three DeckShapeList entries and selects
		/// entry 0; SaveDeckInfo and AddDecks match shape text against the same three entries.
		/// </summary>
		private void PopulateDeckShapes()
		{
            // Fill Shapes Combobox
            var deckShapes = new DeckShapeList();
            // Exactly three shapes are read; DeckShapeList must hold at least that many.
            for (int iShapeIndex = 0; iShapeIndex < 3; iShapeIndex++)
            {
                _decksBalconies.AddShapeComboBoxItem(DECK_PARENT_INDEX, deckShapes[iShapeIndex].DisplayText);
            }

            // Selects the first shape only when the container has an item at DECK_PARENT_INDEX.
            if (_decksBalconies.GetCount() > DECK_PARENT_INDEX)
            {
                _decksBalconies.SetShape(DECK_PARENT_INDEX, deckShapes[0].DisplayText);
            }
        }

        /// <summary>
        /// Resets the greenhouse container to one blank item offering three room types, with
        /// SunroomAttached selected.
        /// </summary>
        private void PopulateGreenhouseSunroomRoomTypes()
        {
            _grnSRSL.ClearGreenhouseSunroom();
            _firstAddedGreenhouseSunroom = true;
            InitializeGreenhouseAndSunrooms();
            var groupingRoutines = new Core.Data.Estimation.GroupingRoutines();
            // The UI names come from GroupingRoutines, so the text saved back must match these
            // same names.
            _grnSRSL.AddRoomTypeItem(GREENHOUSE_SUNROOM_PARENT_INDEX, groupingRoutines.GetUIName(GroupingType.SunroomAttached));
            _grnSRSL.AddRoomTypeItem(GREENHOUSE_SUNROOM_PARENT_INDEX, groupingRoutines.GetUIName(GroupingType.MiscGrouping));
            _grnSRSL.AddRoomTypeItem(GREENHOUSE_SUNROOM_PARENT_INDEX, groupingRoutines.GetUIName(GroupingType.SunroomIntegral));
            _grnSRSL.SetRoomType(GREENHOUSE_SUNROOM_PARENT_INDEX, groupingRoutines.GetUIName(GroupingType.SunroomAttached));
        }

		#endregion

		#region LoadRooms

		/// <summary>
		/// Walks every stored room once with a single XVRoomDoc used as the cursor, sending each to
		/// the loader for its kind; rooms of any other type are ignored.
		/// </summary>
		private void LoadRooms()
		{
			var rooms					= new XVRoomsDoc(_pXVData.XVRooms);
			var room					= new XVRoomDoc();

            var groupMarks = new GroupMarks();
            // All rooms are marked with a fresh GroupMarks before the walk; SaveRooms does the
            // same.
            rooms.MarkAll(groupMarks);

			// GetFirst fails on an empty collection, leaving only the default items in each
			// container.
			if (rooms.GetFirst(room))
			{
				do
				{
					GroupingType grpType = room.Type;
				
					// Garage types include carports; the garage loader tells them apart by room
					// type.
					if (GroupingRoutines.IsGarageType(grpType))
						LoadGarages(room);
					else if (grpType == GroupingType.Deck)
						LoadDecks(room);
					else if (grpType == GroupingType.Porch)
						LoadPorches(room);
					else if (grpType == GroupingType.SunroomAttached || grpType == GroupingType.MiscGrouping || grpType == GroupingType.SunroomIntegral)
					{
                        // Greenhouse rooms are loaded by the shared static helper, which receives
                        // the first-added flag before it is cleared.
                        GarageDecksPatiosSection.LoadGreenhouseSunroom(room, ref _grnSRSL, _firstAddedGreenhouseSunroom);
                        _firstAddedGreenhouseSunroom = false;
					}
                    else if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grpType))
                    {
                        LoadSiteBuiltAttachments(room);
                    }
				}
				while (rooms.GetNext(room, room));
			}
		}

		/// <summary>
		/// Reads the room's type and group ID and hands them on to build the garage item.
		/// </summary>
		private void LoadGarages(XVRoomDoc room)
		{
			GroupingType grpType = room.Type;
            int grpID = room.ID;

			GetGarageRoomInfo(room, grpType, grpID);
		}

        /// <summary>
        /// Converts a stored garage or carport room into UI size and type strings. The size tag is
        /// looked up by the room's RoomSize index, the reverse of how SaveGarageInfo stores it.
        /// </summary>
        private void GetGarageRoomInfo(XVRoomDoc room, GroupingType grpType, int grpID)
        {		
			string type = "";
			// Defaults to the attached subtype; only Garage rooms replace it with their stored
			// subtype.
			string subType = XVData.xvDataGarageSubTypeTags[(int)XVData.GarageSubType.Attached];
			int sizeInt = room.RoomSize;

			// RoomSize indexes the sixteen size tags directly, so it must lie between 0 and 15
			// here.
			string size = XVData.xvGarageSizeTags[sizeInt];

			if (grpType == GroupingType.Garage) // not carport
			{
                subType = room.GarageSubtype;
			}

			// map to tag:
			if (grpType == GroupingType.Garage)
			{
                // A Garage with a subtype other than attached or basement leaves type empty.
                if (subType == XVData.xvDataGarageSubTypeTags[(int)XVData.GarageSubType.Attached])
				{
                    type = GarageTypeUINames[0];
				}
				else if (subType == XVData.xvDataGarageSubTypeTags[(int)XVData.GarageSubType.Basement])
				{
                    type = GarageTypeUINames[2];
				}
			}				
			else if (grpType == GroupingType.Carport)
			{
				// Carports always map to the carport name regardless of subtype.
				type = GarageTypeUINames[1];
			}

			FillGarages(type, size, grpID);
		}

		/// <summary>
		/// Adds one garage item for a stored room and hooks its type-change event. The first stored
		/// garage passes true to AddGarageItem; later ones pass false.
		/// </summary>
		private void FillGarages(string garageType, string size, int grpID)
		{
			int i;
			for (i=0; i < 16; i++)
			{
				if (size == XVData.xvGarageSizeTags[i])
					break;
			}

            // Living space above is always passed as "0" with 0 and an empty string for the next
            // two arguments.
            if (_firstAddedGarage)
			{
                _garageContainer.AddGarageItem(size, garageType, grpID, "0", 0, "", true);
				_firstAddedGarage = false;
			}
			else
			{
                _garageContainer.AddGarageItem(size, garageType, grpID, "0", 0, "", false);
			}

            // The item just added is the last in the container's list, found at Length - 1.
            object[] items = _garageContainer._garageItemArray.ToArray();  // convert ArrayList to Array // issue #2378
            int parentIndex = checked(items.Length - 1);
            GarageItem item = (GarageItem)items[parentIndex];
            item.GarageTypeSelectedIndexChanged += new GarageItem.GarageTypeSelectedIndexChangedEventHandler(GarageStyleSelectedIndexChanged);
            GarageStyleSelectedIndexChanged(item, new EventArgs());
		}

		/// <summary>
		/// Rebuilds one deck item from a stored room. The material is the translated description of
		/// the first deck floor covering question whose stored answer is nonzero, or empty when
		/// none is answered.
		/// </summary>
		private void LoadDecks(XVRoomDoc room)
		{
			string material = "";
			Questions questions = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.DeckFloorCovering);
		    int count = questions.Count;
            ABPairSet filter = new ABPairSet();
            _pXVData.CreateSectionFilter(filter, (int)XVDataMH.MhQuestSection.DeckFloorCovering);

            // Each answer is read with a fresh filter for the deck floor covering section; the
            // tag's answer starts at 0 before GetAnswer.
            for (int index = 0; index < count; index++)
		    {
		        string tag = questions[index].Tag;
                string t_material = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[index].Desc, _pXVWrit.ProfileCode);
		        ABPairSet af = new ABPairSet();
		        ABPair ab = new ABPair(tag, 0);
                _pXVData.CreateSectionFilter(af, (int)XVDataMH.MhQuestSection.DeckFloorCovering);
                room.XpertVars.GetAnswer(af, ab);
				// Stops at the first nonzero answer, so if several are stored only the earliest
				// question in the table is shown.
				if (ab.Answer.GetInt() != 0)
				{
					material = t_material;
					break;
				}
			}

			int totalSF = room.TotalSF;
			int covered = room.Covered;
			int enclosed = room.Enclosed;
			// The shape tag is cast to an int and used as an index into DeckShapeList to get the
			// display text.
			XVData.DeckShape shapeTag = _pXVData.LookupDeckShapeTag(room.DeckShape, "");
		    var deckShapeList = new DeckShapeList();
            string shape = deckShapeList[(int)shapeTag].DisplayText;
			int avgHeight = room.DeckHeight;
			int levels = room.DeckLevels;

		    ABPairSet af2 = new ABPairSet();
		    // Benches are stored as the integer answer to the "BIB" tag in the deck room features
		    // section; AddBenches writes the same tag.
		    ABPair ab2 = new ABPair("BIB", 0);
            _pXVData.CreateSectionFilter(af2, (int)XVDataMH.MhQuestSection.DeckRoomFeatures);
            room.XpertVars.GetAnswer(af2, ab2);

			int benches = ab2.Answer.GetInt();

			int grpID = room.ID;
			// Only the first stored deck since the container was cleared passes true.
			if (_firstAddedDeck)
			{
				_decksBalconies.AddDeckItem(totalSF, material, covered, enclosed, shape, avgHeight, levels, benches,  grpID, true);
				_firstAddedDeck = false;
			}
			else
			{
				_decksBalconies.AddDeckItem(totalSF, material, covered, enclosed, shape, avgHeight, levels, benches,  grpID, false);
			}
		}
		
		/// <summary>
		/// Rebuilds one porch item: square feet, the first porch material with a nonzero answer,
		/// covered and enclosed percents, and the group ID as key.
		/// </summary>
		private void LoadPorches(XVRoomDoc room)
		{
			int totalSF = room.TotalSF;
			string material = "";
			Questions questions = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.PorchFloorCovering);

            int count = questions.Count;
            ABPairSet af = new ABPairSet();
            _pXVData.CreateSectionFilter(af, (int)XVDataMH.MhQuestSection.PorchFloorCovering);
            for (int index = 0; index < count; index++)
			{
                string tag = questions[index].Tag;
                string t_material = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[index].Desc, _pXVWrit.ProfileCode);
                ABPairSet af2 = new ABPairSet();
                ABPair ab = new ABPair(tag, 0);
                _pXVData.CreateSectionFilter(af2, (int)XVDataMH.MhQuestSection.PorchFloorCovering); 
                room.XpertVars.GetAnswer(af2, ab);

                // The first nonzero answer in table order wins, as for decks.
                if (ab.Answer.GetInt() != 0)
                {
                    material = t_material;
                    break;
                }
			}

			int covered = room.Covered;
			int enclosed = room.Enclosed;
			int grpID = room.ID;

			if (_firstAddedPorch)
			{
				_patiosPorches.AddPatioItem(totalSF, material, covered, enclosed, grpID, true);
				_firstAddedPorch = false;
			}
			else
			{
				_patiosPorches.AddPatioItem(totalSF, material, covered, enclosed, grpID, false);
			}
		}

        /// <summary>
        /// Gathers every stored value of a site-built room, three single-choice tags and eleven
        /// percent lists, and adds one item to the container keyed by the room's group ID.
        /// </summary>
        private void LoadSiteBuiltAttachments(XVRoomDoc room)
        {
            int grpID;
            int totalSF;
            string groupID;
            int builtDate;
            string roofType;
            string profile;
            string foundationShape;
            QuestionSectionItemsInfo foundationType;
            QuestionSectionItemsInfo foundationMatl;
            QuestionSectionItemsInfo roofCoverMatl;
            QuestionSectionItemsInfo exteriorMatl;
            QuestionSectionItemsInfo floorCover;
            QuestionSectionItemsInfo wallFinish;
            QuestionSectionItemsInfo roomFeatures;
            QuestionSectionItemsInfo kitchenAppliances;
            QuestionSectionItemsInfo counterMatl;
            QuestionSectionItemsInfo cabinetry;
            QuestionSectionItemsInfo bathFixtures;
            bool foundTypeEdit = false;

            grpID = room.ID;
            totalSF = room.TotalSF;
            var grpRoutines = new GroupingRoutines();
            // The grouping type's UI name is what the item receives, not a numeric ID.
            groupID = grpRoutines.GetUIName(room.Type);
            builtDate = room.YearBuilt;
            foundTypeEdit = room.FoundationTypeEdited;
            // Roof type, profile and foundation shape are single choices; the rest are percent
            // splits across all questions.
            roofType = GetSiteBuiltAttachmentComboBox(room, XVDataMH.MhQuestSection.SiteBuildRoofType);
            profile = GetSiteBuiltAttachmentComboBox(room, XVDataMH.MhQuestSection.SiteBuiltProfile);
            foundationShape = GetSiteBuiltAttachmentComboBox(room, XVDataMH.MhQuestSection.SiteBuiltFoundationShape);
            foundationType = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltFoundationType);
            foundationMatl = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltFoundationMaterial);
            roofCoverMatl = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltRoofCovering);
            exteriorMatl = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltExteriorWallFinish);
            floorCover = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltFloorCovering);
            wallFinish = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltInteriorWallFinish);
            roomFeatures = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltRoomFeatures);
            kitchenAppliances = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltKitchenAppliances);
            counterMatl = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltCountertops);
            cabinetry = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltCabinetFeatures);
            bathFixtures = GetSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltBathroomFeatures);

            // The first-added flag is passed and then cleared, as for the other kinds.
            _siteBuiltAttachments.AddSiteBuiltAttachmentItemFromData(grpID, totalSF, groupID, builtDate, roofType, profile, foundationShape, foundationType, foundationMatl, roofCoverMatl, exteriorMatl, floorCover, wallFinish, roomFeatures, kitchenAppliances, counterMatl, cabinetry, bathFixtures, foundTypeEdit, 
                _firstAddedSiteBuiltAttachment);
            _firstAddedSiteBuiltAttachment = false;
        }

        /// <summary>
        /// Returns the tag of the first question in the section with a positive stored answer, or
        /// an empty string if none is answered.
        /// </summary>
        private string GetSiteBuiltAttachmentComboBox(XVRoomDoc room, XVDataMH.MhQuestSection qs)
        {
            ABPairSet xpvFilter = new ABPairSet();
            _pXVData.CreateSectionFilter(xpvFilter, (int)qs);
            Questions tabQuestions = _pXVData.GetQuestions((int)qs);
            int count = tabQuestions.Count;
            for (int i = 0; i < count; i++)
            {
                string answerTag = tabQuestions[i].Tag;
                ABPair abp = new ABPair(answerTag, 0);
                room.XpertVars.GetAnswer(xpvFilter, abp);
                int answerValue = abp.Answer.GetInt();

                if (answerValue > 0)
                {
                    return answerTag;
                }
            }
            // An empty result reaches the item as no selection.
            return "";
        }

        /// <summary>
        /// Returns one entry per question in table order, carrying tag, untranslated description
        /// and stored answer as Percent; unanswered questions keep the ABPair's starting value of
        /// 0.
        /// </summary>
        private QuestionSectionItemsInfo GetSiteBuiltAttachmentPicklist(XVRoomDoc room, XVDataMH.MhQuestSection qs)
        {
            QuestionSectionItemsInfo answers = new QuestionSectionItemsInfo();
            ABPairSet xpvFilter = new ABPairSet();
            _pXVData.CreateSectionFilter(xpvFilter, (int)qs);
            Questions tabQuestions = _pXVData.GetQuestions((int)qs);
            int count = tabQuestions.Count;
            for (int i = 0; i < count; i++)
            {
                string answerTag = tabQuestions[i].Tag;
                string answerDesc = tabQuestions[i].Desc;
                ABPair abp = new ABPair(answerTag, 0);
                room.XpertVars.GetAnswer(xpvFilter, abp);
                int answerValue = abp.Answer.GetInt();
                // Percent holds the raw stored integer, so a split of 60 and 40 across two tags
                // comes back as 60 and 40.
                QuestionSectionItemInfo answer = new QuestionSectionItemInfo {Tag = answerTag, Desc = answerDesc, Percent= answerValue};
                answers.Add(answer);
            }
            return answers;
        }

		#endregion

		#region SaveData

		/// <summary>
		/// Writes the UI back into the room collection; the clearPicklists argument is not read.
		/// After the first save, error icons may show on later loads.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{   
            using (new WaitIndicator())
            {
                SaveRooms();
                _firstTime = false;
            }
		}

		/// <summary>
		/// Saves in three passes. The first walk updates each stored room from the UI item with the
		/// same group ID and collects IDs of rooms whose UI size is now empty or zero. Deletes and
		/// adds follow, then a second walk renumbers sequence numbers.
		/// </summary>
		private void SaveRooms()
		{
			var rooms					        = new XVRoomsDoc(_pXVData.XVRooms);
			var room					        = new XVRoomDoc();

            var groupMarks = new GroupMarks();
            rooms.MarkAll(groupMarks);

			// IDs to delete are gathered per kind so deletion waits until the walk over the
			// collection has finished.
			var garageIDsToDelete		        = new List<int>();
			var deckIDsToDelete			        = new List<int>();
			var porchIDsToDelete		        = new List<int>();
            var greenhouseSunroomIDsToDelete    = new List<int>();
            var siteBuiltAttachmentIDsToDelete  = new List<int>();

			// Each update method looks the UI item up by this room's ID, so stored rooms and UI
			// items are paired by group ID, not by position.
			if (rooms.GetFirst(room))
			{
				do
				{
                    GroupingType grpType = room.Type;
					if (GroupingRoutines.IsGarageType(grpType))
					{
						SaveGarageInfo(room, garageIDsToDelete);
					}
					else if (grpType == GroupingType.Deck)
					{
						SaveDeckInfo(room, deckIDsToDelete);
					}
					else if (grpType == GroupingType.Porch)
					{
						SavePorchInfo(room, porchIDsToDelete);
					}
					else if (grpType == GroupingType.SunroomAttached || grpType == GroupingType.MiscGrouping || grpType == GroupingType.SunroomIntegral)
					{
                        // Greenhouse rooms are saved by the shared static helper, which adds IDs
                        // to delete into its own list.
                        if (_grnSRSL != null && _pXVData != null)
                        {
                            GarageDecksPatiosSection.SaveGreenhouseSunroomInfo(ref room, greenhouseSunroomIDsToDelete, _grnSRSL, _pXVData, false);
                        }
                    }
                    else if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grpType))
                    {
                        SaveSiteBuiltAttachmentInfo(room, siteBuiltAttachmentIDsToDelete);
                    }
				}
				while (rooms.GetNext(room, room));
			}

			// Deletions run before additions.
			DeleteGarages	            (garageIDsToDelete);
			DeleteDecks		            (deckIDsToDelete);
 			DeletePorches	            (porchIDsToDelete);
            DeleteGreenhouseSunrooms    (greenhouseSunroomIDsToDelete);
            DeleteSiteBuiltAttachments  (siteBuiltAttachmentIDsToDelete);

			// Each Add method creates rooms only for UI items whose key is still -1, meaning they
			// have no stored room yet; site-built attachments both add and update here.
			AddGarages					();
			AddDecks					();
			AddPorches					();
            if (_pXVData != null && _grnSRSL != null)
            {
                GarageDecksPatiosSection.AddGreenhouseSunrooms(_pXVData, _grnSRSL, false);
            }
            AddModifySiteBuiltAttachments();

            // Deck, porch, greenhouse and site-built rooms are numbered 1, 2, 3 per kind in
            // collection order; garages keep their sequence numbers unchanged.
            int deckSeqNum = 0;
            int porchSeqNum = 0;
            int grnSRSLSeqNum = 0;
            int siteBuiltAttachSeqNum = 0;
            // Walks the collection again after the adds so new rooms are numbered too.
            if (rooms.GetFirst(room))
            {
                do
                {
                    var grpType = room.Type;
                    if (grpType == GroupingType.Deck)
                    {
                        deckSeqNum = checked((deckSeqNum+1));
                        room.SequenceNum = deckSeqNum;
                    }
                    else if (grpType == GroupingType.Porch)
                    {
                        porchSeqNum = checked((porchSeqNum+1));
                        room.SequenceNum = porchSeqNum;
                    }
                    else if (grpType == GroupingType.SunroomAttached || grpType == GroupingType.MiscGrouping || grpType == GroupingType.SunroomIntegral)
                    {
                        grnSRSLSeqNum = checked((grnSRSLSeqNum+1));
                        room.SequenceNum = grnSRSLSeqNum;
                    }
                    else if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grpType))
                    {
                        siteBuiltAttachSeqNum = checked((siteBuiltAttachSeqNum + 1));
                        room.SequenceNum = siteBuiltAttachSeqNum;
                    }
                }
                while (rooms.GetNext(room, room));
            }
		}

        /// <summary>
        /// Sets the room's code and description from the group name, the writer's GroupCode table
        /// and the ID, using the writer's translator.
        /// </summary>
        private static void SetCodeAndDesc(string name, XVWriterMH pXVWrit, XVRoomDoc room, int idValue)
        {
            room.SetCodeAndDesc(name, pXVWrit.GetEDPL().ED.Xm8Tables.GroupCode, idValue,
                                pXVWrit.Translator);
        }


        /// <summary>
        /// Updates one stored garage or carport from the UI item keyed by its ID; a size of "0" or
        /// empty queues the room for deletion instead.
        /// </summary>
        private void SaveGarageInfo(XVRoomDoc room, List<int> garageIDsToDelete)
		{
			int grpID = room.ID;
			string sizeStr = _garageContainer.GetSizeByKey(grpID);

			// "0" is slot 0 of the size list, the no-garage choice.
			if ((sizeStr.Length == 0) || sizeStr == "0")
			{
				garageIDsToDelete.Add(grpID);
				return;
			}

			string type = _garageContainer.GetTypeByKey(grpID);
			string groupName = "";

			// UI type strings are compared against the localized names to choose grouping type and
			// subtype; a type matching none leaves the room's type unchanged and groupName empty.
			string carportStr = GarageTypeUINames[1];
			string attachedStr = GarageTypeUINames[0];
			string basementStr = GarageTypeUINames[2];

			// convert attached & carport to general garage.
			if (type == carportStr)
			{				
				room.Type = GroupingType.Carport;
				groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.Carport);
			}
			else if (type == attachedStr)
			{
				room.Type = GroupingType.Garage;
				room.GarageSubtype = XVData.xvDataGarageSubTypeTags[(int)XVData.GarageSubType.Attached];
				groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.Garage);
			}
			else if (type == basementStr)
			{
				room.Type = GroupingType.Garage;
				room.GarageSubtype = XVData.xvDataGarageSubTypeTags[(int)XVData.GarageSubType.Basement];
				groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.Garage);
			}

			// Code and description are rewritten every save, so a type switch from garage to
			// carport renames the room.
			SetCodeAndDesc(groupName, _pXVWrit, room, grpID);
			
			// RoomSize becomes the index of the matching size tag, 0 to 15; the UI shows that tag
			// in slot index + 1. If no tag matches, RoomSize keeps its old value.
			for (int i = 0; i < 16; i++)
			{
				if (sizeStr == XVData.xvGarageSizeTags[i])
				{
					room.RoomSize = i;
					break;
				}
			}
		}

		/// <summary>
		/// Copies the deck UI item keyed by this room's ID back into the room; a square footage of
		/// -1 or 0 queues the room for deletion instead.
		/// </summary>
		private void SaveDeckInfo(XVRoomDoc room, List<int> deckIDsToDelete)
		{
            int grpID = room.ID;
			int totalSF				= _decksBalconies.GetSFByKey(grpID);
			string material			= _decksBalconies.GetMaterialByKey(grpID);
			int covered				= _decksBalconies.GetCoveredByKey(grpID);
			int enclosed			= _decksBalconies.GetEnclosedByKey(grpID);
			string shape			= _decksBalconies.GetShapeByKey(grpID);
			int avgHeight			= _decksBalconies.GetAverageHeightByKey(grpID);
			int levels				= _decksBalconies.GetLevelsByKey(grpID);
			int benches				= _decksBalconies.GetBenchesByKey(grpID);
			bool moreDetail			= _decksBalconies.GetMoreDetailByKey(grpID);

			// Both -1 and 0 count as no deck.
			if ((totalSF == -1) || (totalSF == 0))
			{
				deckIDsToDelete.Add(grpID);
				return;
			}

			// The size goes both to TotalSF and through SaveRoomSize.
			room.TotalSF = totalSF;
			XVData.SaveRoomSize(ref room, totalSF);
			AddDeckMaterial(room, material);
			room.Covered = covered;
			room.Enclosed = enclosed;
            var shapes = new DeckShapeList();
			// The shape text is matched against the same three DeckShapeList entries the combo was
			// filled from, and the matching position picks the stored shape tag; no match leaves
			// DeckShape as it was.
			for (int index = 0; index < 3; index++)
			{
                if (shape == shapes[index].DisplayText)
				{
                    room.DeckShape = XVData.xvDataDeckShapes[index];
					break;
				}
			}
			room.DeckHeight = avgHeight;
			room.DeckLevels = levels;
			AddBenches(room, benches);

			// When the item reports no more detail, its key is added to the container's
			// more-detail array; otherwise it is removed.
			if (!moreDetail)
				_decksBalconies.AddKeyToDecksShowingMoreDetailArray(grpID);
			else
				_decksBalconies.RemoveKeyToDecksShowingMoreDetailArray(grpID);
		}

		/// <summary>
		/// Copies square feet, material, covered and enclosed back into a stored porch, or queues
		/// it for deletion when square feet is -1 or 0.
		/// </summary>
		private void SavePorchInfo(XVRoomDoc room, List<int> porchIDsToDelete)
		{
            int grpID = room.ID;
			int totalSF				= _patiosPorches.GetSFByKey(grpID);
			string material			= _patiosPorches.GetMaterialByKey(grpID);
			int covered				= _patiosPorches.GetCoveredByKey(grpID);
			int enclosed			= _patiosPorches.GetEnclosedByKey(grpID);

			if ((totalSF == -1) || (totalSF == 0))
			{
				porchIDsToDelete.Add(grpID);
				return;
			}

			room.TotalSF = totalSF;
			XVData.SaveRoomSize(ref room, totalSF);
			AddPorchMaterial(room, material);
			room.Covered = covered;
			room.Enclosed = enclosed;	
		}
        /// <summary>
        /// Only decides deletion for a stored site-built room; its other values are written later
        /// by AddModifySiteBuiltAttachments.
        /// </summary>
        private void SaveSiteBuiltAttachmentInfo(XVRoomDoc room, List<int> siteBuiltAttachmentIDsToDelete)
        {
            int grpID = room.ID;
            int totalSF = _siteBuiltAttachments.GetSFByGrpID(grpID);

            // The size is looked up by group ID, so a stored room with no matching UI item is
            // deleted only if this lookup returns -1 or 0.
            if ((totalSF == -1) || (totalSF == 0))
            {
                siteBuiltAttachmentIDsToDelete.Add(grpID);
            }
        }

		/// <summary>
		/// Deletes each queued room by ID through the data object; the next four methods do the
		/// same for their kinds.
		/// </summary>
		private void DeleteGarages(List<int> garageIDsToDelete)
		{
			for (int index = 0; index < garageIDsToDelete.Count; index++)
            {
                _pXVData.DeleteRoom(garageIDsToDelete[index]);
            }
		}

		private void DeleteDecks(List<int> deckIDsToDelete)
		{					
			for (int index = 0; index < deckIDsToDelete.Count; index++)
			{
				_pXVData.DeleteRoom(deckIDsToDelete[index]);
				// Removing a deck also drops its key from the container's more-detail array.
				_decksBalconies.RemoveKeyToDecksShowingMoreDetailArray(deckIDsToDelete[index]);
			}
		}

		private void DeletePorches(List<int> porchIDsToDelete)
		{
			for (int index = 0; index < porchIDsToDelete.Count; index++)
            {
                _pXVData.DeleteRoom(porchIDsToDelete[index]);
            }
		}
        private void DeleteGreenhouseSunrooms(List<int> greenhouseSunroomIDsToDelete)
        {
            for (int index = 0; index < greenhouseSunroomIDsToDelete.Count; index++)
            {
                _pXVData.DeleteRoom(greenhouseSunroomIDsToDelete[index]);
            }
        }

        private void DeleteSiteBuiltAttachments(List<int> siteBuiltAttachmentIDsToDelete)
        {
            for (int index = 0; index < siteBuiltAttachmentIDsToDelete.Count; index++)
            {
                _pXVData.DeleteRoom(siteBuiltAttachmentIDsToDelete[index]);
            }
        }

		/// <summary>
		/// Creates a stored room for each garage UI item without a key (-1) and with a size other
		/// than empty or "0". Only the first room created in this call passes true for the two
		/// InitializeRoom flags.
		/// </summary>
		private void AddGarages()
		{
			bool first = true;
			bool useDefault = true;
			var rooms				= new XVRoomsDoc(_pXVData.XVRooms);
            int count = _garageContainer.GetGarageCount();

			for (int index = 0; index < count; index++)
			{
				int grpID = _garageContainer.GetKeyByIndex(index);

				// Items with a key already have a stored room, which SaveGarageInfo updated.
				if (grpID != -1)
					continue;

				string sizeStr = _garageContainer.GetSizeByIndex(index);
				
				if ((sizeStr == "0") || sizeStr.Length == 0)
					continue;

				string type = _garageContainer.GetTypeByIndex(index);
				var room = new XVRoomDoc { XVRooms = _pXVData.XVRooms };

				// Initialization happens before the ID and type are set here, while decks, porches
				// and site-built rooms set their code and description first.
				_pXVData.InitializeRoom(room, false, first, useDefault); // not preserving editflags for MH
				first = false; 
				useDefault = false;

				// The next free ID is read from the collection wrapper for each new room.
				grpID = rooms.NextAvailID;
			
                room.ID = grpID;  // issue #2142 What was missing!

				string groupName = "";

				string attachedStr = GarageTypeUINames[0];
				string carportStr = GarageTypeUINames[1];
				string basementStr = GarageTypeUINames[2];

				if (type == carportStr) // convert carport to general garage
				{				
					room.Type = GroupingType.Carport;
					groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.Carport);
				}
                else if (type == attachedStr)
				{
					room.Type = GroupingType.Garage;
					room.GarageSubtype = XVData.xvDataGarageSubTypeTags[(int)XVData.GarageSubType.Attached];
					groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.Garage);
				}
				else if (type == basementStr)
				{
					room.Type = GroupingType.Garage;
					room.GarageSubtype = XVData.xvDataGarageSubTypeTags[(int)XVData.GarageSubType.Basement];
					groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.Garage);
				}

				SetCodeAndDesc(groupName, _pXVWrit, room, grpID);
				
				// Same size-to-index mapping as SaveGarageInfo.
				for (int i = 0; i < 16; i++)
				{
					if (sizeStr == XVData.xvGarageSizeTags[i])
					{
						room.RoomSize = i;
						break;
					}
				}

				// The new room gets an ID but the UI item keeps key -1.
				rooms.Add(room);
			}
		}

		/// <summary>
		/// Creates stored deck rooms for unkeyed UI items with positive square feet, setting type,
		/// code, size, material, percents, shape, height, levels and benches.
		/// </summary>
		private void AddDecks()
		{
			bool first = true;
			bool useDefault = true;
			var rooms				= new XVRoomsDoc(_pXVData.XVRooms);
            int count = _decksBalconies.GetCount();
			var shapeList = new DeckShapeList();

			for (int index = 0; index < count; index++)
			{
				var grpID = _decksBalconies.GetKeyByIndex(index);
				// Keyed items were already handled by SaveDeckInfo during the walk.
				if (grpID != -1)
					continue;

				int totalSF = _decksBalconies.GetSFByIndex(index);

				// Unkeyed items with 0 or less are simply skipped, not deleted, since no room
				// exists for them.
				if (totalSF > 0)
				{
					string material = _decksBalconies.GetMaterialByIndex(index);
					int covered = _decksBalconies.GetCoveredByIndex(index);
					int enclosed = _decksBalconies.GetEnclosedByIndex(index);
					string shape = _decksBalconies.GetShapeByIndex(index);
					int avgHeight = _decksBalconies.GetAverageHeightByIndex(index);
					int levels = _decksBalconies.GetLevelsByIndex(index);
					int benches = _decksBalconies.GetBenchesByIndex(index);
					bool moreDetail = _decksBalconies.GetMoreDetailByIndex(index);
					var room = new XVRoomDoc { XVRooms = _pXVData.XVRooms };
					grpID = rooms.NextAvailID;
					
                    room.ID = grpID; // issue #2142

					room.Type = GroupingType.Deck;
					string groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.Deck);
					SetCodeAndDesc(groupName, _pXVWrit, room, grpID);

					// Initialization runs after the code and description are set and before the
					// room values are filled.
					_pXVData.InitializeRoom(room, false, first, useDefault);
					first	 = false; 
					useDefault = false;

					room.TotalSF		= totalSF;
					XVData.SaveRoomSize (ref room, totalSF); //Save to RoomData
					AddDeckMaterial		(room, material);
					room.Covered		= covered;
					room.Enclosed		= enclosed;
					for (int i = 0; i < 3; i++)
					{
						if (shape == shapeList[i].DisplayText)
						{
							room.DeckShape	  = XVData.xvDataDeckShapes[i];
							break;
						}
					}
					room.DeckHeight = avgHeight;
					room.DeckLevels = levels;
					AddBenches				(room, benches);

					rooms.Add(room);

					// Same more-detail bookkeeping as SaveDeckInfo, using the new ID.
					if (!moreDetail)
						_decksBalconies.AddKeyToDecksShowingMoreDetailArray(grpID);
					else
						_decksBalconies.RemoveKeyToDecksShowingMoreDetailArray(grpID);
				}
			}					
		}

		/// <summary>
		/// Stores the material as a single choice: the question whose translated description equals
		/// the UI text gets answer 100 and every other deck floor covering answer is deleted.
		/// </summary>
		private void AddDeckMaterial(XVRoomDoc room, string material)
		{
			Questions questions = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.DeckFloorCovering);
		    int count = questions.Count;
            ABPairSet filter = new ABPairSet();
            _pXVData.CreateSectionFilter(filter, (int)XVDataMH.MhQuestSection.DeckFloorCovering);

            for (int index = 0; index < count; index++)
			{
                string t_material = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[index].Desc, _pXVWrit.ProfileCode);
                string tag = questions[index].Tag;
                ABPairSet af = new ABPairSet(); // Moved from init to loop- just in case. XQ#10
                var aboolean = new ABPair(tag, 100);
                _pXVData.CreateSectionFilter(af, (int)XVDataMH.MhQuestSection.DeckFloorCovering);

                // Matching is by translated display text, so it depends on the same translator and
                // profile code used when the combo was filled.
                if (t_material == material)
                {
                    room.XpertVars.SaveAnswer(af, aboolean);
                }
                else
                {
                    // Deleting the non-matching tags makes a material change replace the old one
                    // rather than add to it.
                    room.XpertVars.DeleteAnswer(af, new ABQuestion(tag));
                }
			}
		}

		/// <summary>
		/// Deletes the answer keyed by the section's own tag, then saves the bench count under
		/// "BIB"; a count of 0 is saved as well.
		/// </summary>
		private void AddBenches(XVRoomDoc room, int benches)
		{
            ABPairSet af = new ABPairSet();
            _pXVData.CreateSectionFilter(af, (int)XVDataMH.MhQuestSection.DeckRoomFeatures);
            room.XpertVars.DeleteAnswer(af, new ABQuestion(XVDataMH.mhSectionTags[(int)XVDataMH.MhQuestSection.DeckRoomFeatures]));

            ABPairSet af2 = new ABPairSet();
            var aboolean = new ABPair("BIB", benches);
            _pXVData.CreateSectionFilter(af2, (int)XVDataMH.MhQuestSection.DeckRoomFeatures);
            room.XpertVars.SaveAnswer(af2, aboolean);
        }

		/// <summary>
		/// Creates stored porch rooms for unkeyed UI items with positive square feet, mirroring
		/// AddDecks without shape, height, levels or benches.
		/// </summary>
		private void AddPorches()
		{
			bool first = true;
			bool useDefault = true;
			var rooms				= new XVRoomsDoc(_pXVData.XVRooms);
            int count = _patiosPorches.GetCount();
 

			for (int index = 0; index < count; index++)
			{
				int grpID = _patiosPorches.GetKeyByIndex(index);
				if (grpID != -1)
					continue;

				int totalSF = _patiosPorches.GetSFByIndex(index);

				// Unkeyed items at 0 or below are skipped.
				if (totalSF > 0)
				{
					var room = new XVRoomDoc { XVRooms = _pXVData.XVRooms };
					grpID = rooms.NextAvailID;
				
                    room.ID = grpID; // issue #2142

					room.Type = GroupingType.Porch;

					string groupName = _pXVData.GetGroupNameFromGroupType(GroupingType.Porch);
					SetCodeAndDesc(groupName, _pXVWrit, room, grpID);

					string material = _patiosPorches.GetMaterialByIndex(index);
					int covered = _patiosPorches.GetCoveredByIndex(index);
					int enclosed = _patiosPorches.GetEnclosedByIndex(index);

					_pXVData.InitializeRoom(room, false, first, useDefault);
					first	 = false; 
					useDefault = false;

					room.TotalSF		= totalSF;
					XVData.SaveRoomSize (ref room, totalSF); //Save to RoomData
					AddPorchMaterial	(room, material);
					room.Covered		= covered;
					room.Enclosed		= enclosed;

					rooms.Add(room);
				}
			}
		}

		/// <summary>
		/// Porch counterpart of AddDeckMaterial: the matching translated description gets 100 and
		/// all other porch floor covering answers are deleted.
		/// </summary>
		private void AddPorchMaterial(XVRoomDoc room, string material)
		{
			Questions questions = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.PorchFloorCovering);
            int count = questions.Count;
            ABPairSet filter = new ABPairSet();
            _pXVData.CreateSectionFilter(filter, (int)XVDataMH.MhQuestSection.PorchFloorCovering);

            for (int index = 0; index < count; index++)
			{
                string t_material = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[index].Desc, _pXVWrit.ProfileCode);
                string tag = questions[index].Tag;
				ABPairSet af = new ABPairSet(); // Moved from init to loop XQ#10
				var aboolean = new ABPair(tag, 100);
				_pXVData.CreateSectionFilter(af, (int)XVDataMH.MhQuestSection.PorchFloorCovering);

				// If no description matches, every answer in the section ends up deleted.
				if (t_material == material)
				{
                    room.XpertVars.SaveAnswer(af, aboolean);
				}
				else
				{
					room.XpertVars.DeleteAnswer(af, new ABQuestion(tag));
				}
			}
		}

        /// <summary>
        /// Adds new site-built rooms and updates existing ones in one pass over the UI items; items
        /// whose square feet is 0 or less are left alone here, since SaveRooms already queued
        /// stored ones for deletion.
        /// </summary>
        private void AddModifySiteBuiltAttachments()
        {
            bool first = true;
            bool useDefault = true;
            var rooms = new XVRoomsDoc(_pXVData.XVRooms);
            int count = _siteBuiltAttachments.GetCount();


            for (int index = 0; index < count; index++) 
            {
                // -1 marks an item with no stored room yet.
                int grpID = _siteBuiltAttachments.GetGrpIDByIndex(index);

                int totalSF = 0;
                GroupingType grpType = 0;
                int builtDate = 0;
                string material = "";
                string floorCover = "";
                string wallFinish = "";
                QuestionSectionItemsInfo foundationType = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo foundationMtrl = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo roofCov = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo exteriorMtrl = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo floorCov = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo wallFin = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo rmFeatures = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo kitchPlmbg = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo countertops = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo cabinets = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo bathFixts = new QuestionSectionItemsInfo();
                bool foundTypeEdit = false;
                
                // GetInfoByIndex fills the locals by ref; they are initialized first because C#
                // requires ref arguments to be assigned.
                _siteBuiltAttachments.GetInfoByIndex(index, ref totalSF, ref grpType, ref builtDate, ref material, 
                    ref floorCover, ref wallFinish, ref foundationType, ref foundationMtrl, ref roofCov, ref exteriorMtrl, ref floorCov, 
                    ref wallFin, ref rmFeatures, ref kitchPlmbg, ref countertops, ref cabinets, ref bathFixts, ref foundTypeEdit);

                if (totalSF > 0)
                {
                    XVRoomDoc room = new XVRoomDoc();
                    int newGrpID;
                    // A new room gets the next free ID, and that ID is written back into the UI
                    // item so a later save treats it as existing.
                    if (grpID == -1) // new
                    {
                        room.XVRooms = _pXVData.XVRooms;
                        newGrpID = rooms.NextAvailID;

                        room.ID = newGrpID; // issue #2142

                        _siteBuiltAttachments.SetGrpIDByIndex(index, newGrpID);
                    }
                    else // modify existing
                    {
                        // An existing room is found by its ID; if the lookup fails the method
                        // returns at once, so any later items are neither added nor updated on
                        // this call.
                        bool retrieved = rooms.GetFromID(grpID, room);
                        if (!retrieved) // this should never happen; no need to do any clean-up here.
                            return;

                        newGrpID = room.ID;
                    }

                    room.Type = grpType;

                    string groupName = _pXVData.GetGroupNameFromGroupType(grpType);
                    SetCodeAndDesc(groupName, _pXVWrit, room, newGrpID);
                    // Only new rooms are initialized, with the first/useDefault flags true for the
                    // first new room only.
                    if (grpID == -1)
                    {
                        _pXVData.InitializeRoom(room, false, first, useDefault);
                        first = false;
                        useDefault = false;
                    }
                    room.TotalSF = totalSF;
                    room.YearBuilt = builtDate;
                    XVData.SaveRoomSize(ref room, totalSF); //Save to RoomData
                    // The three single-choice sections are fed, in order, from the material,
                    // floorCover and wallFinish values returned by GetInfoByIndex.
                    SaveSiteBuiltAttachmentComboBox(room, XVDataMH.MhQuestSection.SiteBuildRoofType, material);
                    SaveSiteBuiltAttachmentComboBox(room, XVDataMH.MhQuestSection.SiteBuiltProfile, floorCover);
                    SaveSiteBuiltAttachmentComboBox(room, XVDataMH.MhQuestSection.SiteBuiltFoundationShape, wallFinish);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltFoundationType, foundationType);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltFoundationMaterial, foundationMtrl);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltRoofCovering, roofCov);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltExteriorWallFinish, exteriorMtrl);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltFloorCovering, floorCov);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltInteriorWallFinish, wallFin);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltRoomFeatures, rmFeatures);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltCountertops, countertops);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltCabinetFeatures, cabinets);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltBathroomFeatures, bathFixts);
                    SaveSiteBuiltAttachmentPicklist(room, XVDataMH.MhQuestSection.SiteBuiltKitchenAppliances, kitchPlmbg);
                    room.FoundationTypeEdited = foundTypeEdit;
                    // Existing rooms were changed in place through the lookup, so only new ones
                    // are added to the collection.
                    if (grpID == -1)
                        rooms.Add(room);
                }
            }
        }

        /// <summary>
        /// Clears the section on the room, then saves the given tag with answer 100, making it the
        /// only stored choice.
        /// </summary>
        private void SaveSiteBuiltAttachmentComboBox(XVRoomDoc room, XVDataMH.MhQuestSection qs, string tagToSave)
        {
            string section = XVDataMH.mhSectionTags[(int)qs];
            _pXVData.ClearRoomSection(section, (int)qs, room);
            ABPairSet abpsXpert = new ABPairSet();
            // An empty tag is still saved; GetSiteBuiltAttachmentComboBox only reports a tag whose
            // answer is positive.
            var aPair = new ABPair(tagToSave, 100);
            _pXVData.CreateSectionFilter(abpsXpert, (int)qs);
            room.XpertVars.SaveAnswer(abpsXpert, aPair);
        }

        /// <summary>
        /// Clears the section, then saves each question's percent from the answers whose tag
        /// matches. Questions with no match or a percent that truncates to 0 get no stored answer.
        /// </summary>
        private void SaveSiteBuiltAttachmentPicklist(XVRoomDoc room, XVDataMH.MhQuestSection qs, QuestionSectionItemsInfo answers)
        {
            string section = XVDataMH.mhSectionTags[(int)qs];
            // Clearing runs first so answers the user set back to zero do not survive from a
            // previous save.
            _pXVData.ClearRoomSection(section, (int)qs, room);
            if ((answers == null) || answers.Count == 0) // return just after the clearing all old answers
                return;
            ABPairSet abpsXpert = new ABPairSet();
            _pXVData.CreateSectionFilter(abpsXpert, (int)qs);
            Questions questions = _pXVData.GetQuestions((int)qs);
            int qCount = questions.Count;
            int aCount = answers.Count;
            // The table of questions drives the loop, so answers with tags not in the table are
            // ignored.
            for (int qIndex = 0; qIndex < qCount; qIndex++)
            {
                int t_answer = 0;
                string tab_answerTag = questions[qIndex].Tag;
                for (int aIndex = 0; aIndex < aCount; aIndex++)
                {
                    QuestionSectionItemInfo answerInfo = answers[aIndex];
                    string answerTag = answerInfo.Tag;
                    if (tab_answerTag == answerTag)
                    {
                        // Percent is cast to int, so 33.7 is saved as 33 and 0.5 becomes 0 and is
                        // skipped.
                        t_answer = (int)answerInfo.Percent;
                        break;
                    }
                }

                if (t_answer > 0)
                {
                    var abp = new ABPair(tab_answerTag, t_answer);
                    room.XpertVars.SaveAnswer(abpsXpert, abp);
                }
            }
        }

		#endregion

        #region Validation
	    /// <summary>
	    /// Returns null when there are no errors, otherwise the first error with any others added
	    /// to its list.
	    /// </summary>
	    public PageErrorInfo ValidatePage(int pageID)
	    {
            PageErrorInfo info = null;
            info = ValidateSiteBuiltAdditions(info, pageID);

            return info;
        }

        /// <summary>
        /// Checks each site-built item with positive square feet. Each failing field adds an error
        /// carrying the item's group ID and a control number from 0 to 7 for that field.
        /// </summary>
        private PageErrorInfo ValidateSiteBuiltAdditions(PageErrorInfo info, int pageID)
        {
            int siteBuiltAttachmentCount = _siteBuiltAttachments.GetCount();
            for (int siteBuiltAttachmentIndex = 0; siteBuiltAttachmentIndex < siteBuiltAttachmentCount; siteBuiltAttachmentIndex++)
            {

                int totalSF = 0;
                GroupingType grpType = 0;
                int builtDate = 0;
                string material = "";
                string floorCover = "";
                string wallFinish = "";
                QuestionSectionItemsInfo foundationType = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo foundationMtrl = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo roofCov = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo exteriorMtrl = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo floorCov = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo wallFin = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo rmFeatures = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo kitchPlmbg = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo countertops = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo cabinets = new QuestionSectionItemsInfo();
                QuestionSectionItemsInfo bathFixts = new QuestionSectionItemsInfo();
                bool foundTypeEdit = false;

                _siteBuiltAttachments.GetInfoByIndex(siteBuiltAttachmentIndex, ref totalSF, ref grpType, ref builtDate, 
                    ref material, ref floorCover, ref wallFinish, ref foundationType, ref foundationMtrl, ref roofCov, ref exteriorMtrl, ref floorCov, 
                    ref wallFin, ref rmFeatures, ref kitchPlmbg, ref countertops, ref cabinets, ref bathFixts, ref foundTypeEdit);
                int grpID = _siteBuiltAttachments.GetGrpIDByIndex(siteBuiltAttachmentIndex);

                // Items at 0 square feet are not saved, so they are not validated either.
                if (totalSF > 0)
                {
                    string generalSiteBuiltAttachmentErrorMessage = XVRS.SITE_BUILT_ATTACHMENT_;
                    // Messages number items from 1: the item at index 2 gets the prefix followed
                    // by "3: ".
                    generalSiteBuiltAttachmentErrorMessage += checked((siteBuiltAttachmentIndex+1)).ToString() + ": ";

                    var controlID = 0;
                    // Years before 1600 are rejected, the same bound passed as the minimum year
                    // when the blank item is created.
                    if (builtDate < 1600)
                    {
                        string errorMessage = generalSiteBuiltAttachmentErrorMessage + XVRS.THE_YEAR_BUILT_IS_INVALIDDOT;
                        info = AddPageErrorInfo(info, pageID, grpID, controlID, errorMessage);
                    }

                    controlID = 1;
                    // Each percent list must total 100; a list totalling 90 ranks below 100 in
                    // CompareDoubles and adds an error.
                    if (SysMath.CompareDoubles(foundationType.GetTotal(), 100) < 0)
                    {
                        string errorMessage = generalSiteBuiltAttachmentErrorMessage + XVRS.THE_FOUNDATION_TYPE_IS_INVALIDDOT;
                        info = AddPageErrorInfo(info, pageID, grpID, controlID, errorMessage);
                    }

                    controlID = 2;
                    // Foundation material is required only when FoundationMaterialApplies finds a
                    // foundation type that needs it.
                    if (FoundationMaterialApplies(foundationType) && SysMath.CompareDoubles(foundationMtrl.GetTotal(), 100) < 0)
                    {
                        string errorMessage = generalSiteBuiltAttachmentErrorMessage + XVRS.THE_FOUNDATION_MATERIAL_IS_INVALIDDOT;
                        info = AddPageErrorInfo(info, pageID, grpID, controlID, errorMessage);
                    }

                    controlID = 3;
                    if (SysMath.CompareDoubles(roofCov.GetTotal(), 100) < 0)
                    {
                        string errorMessage = generalSiteBuiltAttachmentErrorMessage + XVRS.THE_ROOF_MATERIAL_IS_INVALIDDOT;
                        info = AddPageErrorInfo(info, pageID, grpID, controlID, errorMessage);
                    }

                    controlID = 4;
                    if (SysMath.CompareDoubles(exteriorMtrl.GetTotal(), 100) < 0)
                    {
                        string errorMessage = generalSiteBuiltAttachmentErrorMessage + XVRS.THE_EXTERIOR_WALL_MATERIAL_IS_INVALIDDOT;
                        info = AddPageErrorInfo(info, pageID, grpID, controlID, errorMessage);
                    }

                    controlID = 5;
                    if (SysMath.CompareDoubles(floorCov.GetTotal(), 100) < 0)
                    {
                        string errorMessage = generalSiteBuiltAttachmentErrorMessage + XVRS.THE_FLOOR_COVERING_IS_INVALIDDOT;
                        info = AddPageErrorInfo(info, pageID, grpID, controlID, errorMessage);
                    }

                    controlID = 6;
                    if (SysMath.CompareDoubles(wallFin.GetTotal(), 100) < 0)
                    {
                        string errorMessage = generalSiteBuiltAttachmentErrorMessage + XVRS.THE_INTERIOR_WALL_FINISH_IS_INVALIDDOT;
                        info = AddPageErrorInfo(info, pageID, grpID, controlID, errorMessage);
                    }

                    controlID = 7;
                    // Only bathroom and kitchen attachments check countertops, with a vanity-tops
                    // message for bathrooms and a counters message for kitchens; other types add
                    // nothing under control 7.
                    switch (grpType)
                    {
                        case GroupingType.Bathroom:
                        case GroupingType.Kitchen:
                            if (SysMath.CompareDoubles(countertops.GetTotal(), 100) < 0)
                            {
                                string errorMessage = generalSiteBuiltAttachmentErrorMessage + (grpType == GroupingType.Bathroom
                                        ? XVRS.THE_VANITY_TOPS_ARE_INVALIDDOT
                                        : XVRS.THE_COUNTERS_ARE_INVALIDDOT);
                                info = AddPageErrorInfo(info, pageID, grpID, controlID, errorMessage);
                            }
                            break;
                    }
                }
            }

            return info;
        }

        /// <summary>
        /// True when the foundation type answers include the tag "CS" with a percent above 0; null
        /// entries are skipped and an empty list gives false.
        /// </summary>
        private static bool FoundationMaterialApplies(QuestionSectionItemsInfo foundationTypeAnswers)
        {
            int count = foundationTypeAnswers.Count;
            for (int index = 0; index < count; index++)
            {
                QuestionSectionItemInfo answer = foundationTypeAnswers[index];
                if (answer != null)
                {
                    string tag = answer.Tag;
                    if (tag == "CS")
                    {
                        double percent = answer.Percent;
                        if (percent > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
	    }

        /// <summary>
        /// Builds one error and either makes it the head, when info is null, or appends it to the
        /// existing head's list; callers must keep using the returned value.
        /// </summary>
        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, int siteBuiltAdditionsID, int controlID, string message)
        {
            var newInfo = new PageErrorInfo(pageID, siteBuiltAdditionsID, controlID, message);
	        if (info == null)
	            info = newInfo;
	        else
	            info.AddToList(newInfo);
	        return info;
        }
        #endregion
    }
}
