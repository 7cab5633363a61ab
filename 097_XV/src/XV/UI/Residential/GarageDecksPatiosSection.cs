/*
 * Presents and stores a residential estimate's garages, carports, decks, patios/porches, pools and
 * greenhouse/sunroom/lanai entries as one card that grows and shrinks with its contents.
 * Initialize stores the data and writer objects and wires child-control events. LoadData then
 * reads the room document into the child containers. SaveData writes them back by updating
 * existing rooms, deleting emptied or excluded ones, adding new rows and renumbering. In condo
 * mode (IsCondoBWI) two include checkboxes hide whole sections and decide which rooms survive a
 * save. The _onLoad flag keeps load-time control changes from counting as user edits, and
 * AdjustHeights restacks the panels whenever a child resizes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.Estimation;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Global;

namespace XV.UI.Residential
{
	public class GarageDecksPatiosSection : UserControl
	{
		/// <summary>
		/// Lists the garage kinds in the same order as the type combo entries built in
		/// PopulateGarageContainer (attached, carport, basement); GARAGE_TYPE_COUNT equals the
		/// number of kinds, 3.
		/// </summary>
		public enum GARAGE_TYPES
		{
			GARAGE_TYPE_ATTACHED = 0,
			GARAGE_TYPE_CARPORT,
			GARAGE_TYPE_BASEMENT,
			GARAGE_TYPE_COUNT,
		}
	
		/// <summary>
		/// Data and writer objects supplied by Initialize; nearly every method and event handler
		/// dereferences them, so Initialize must run before LoadData, SaveData or any child event
		/// reaches this control.
		/// </summary>
		private XVDataRes _pXVData;
		private XVWriterRes _pXVWrit;

		/// <summary>
		/// Garage size combo entries: slot 0 holds "0", which the save logic treats as no garage,
		/// and slots 1 to 16 hold xvGarageSizeTags[0..15]; the array is static, so all instances
		/// share it and each Initialize refills it with the same values.
		/// </summary>
		private static string[] _garageSizeUINames = new string[17];
		/// <summary>
		/// Living-space-above percentages as text, five slots holding "0", "25", "50", "75" and
		/// "100".
		/// </summary>
		private static string[] _garageLivingSpaceAbovePercentUINames = new string[5];
		/// <summary>
		/// Row indexes into each child container; all are 0, so population and defaults target the
		/// first row, which each Populate method recreates as a blank row.
		/// </summary>
		private const int GARAGE_PARENT_INDEX = 0;
		private const int DECK_PARENT_INDEX = 0;
		private const int PORCH_PARENT_INDEX = 0;
		private const int GREENHOUSE_SUNROOM_PARENT_INDEX = 0;
		/// <summary>
		/// Index of the material question used as the default deck material, the fourth entry,
		/// applied only when the question list has more than 3 entries; porches default to the
		/// first entry.
		/// </summary>
		private const int DECK_MATERIAL_DEFAULT_INDEX = 3;
		private const int PORCH_MATERIAL_DEFAULT_INDEX = 0;
		/// <summary>
		/// Shifts the tags one slot up so combo index k+1 shows tag k, e.g. index 1 shows
		/// xvGarageSizeTags[0] and index 16 shows xvGarageSizeTags[15]; xvGarageSizeTags needs at
		/// least 16 entries.
		/// </summary>
		private static void FillGarageSizeArray()
		{
			_garageSizeUINames[0] = "0";
			for (int i = 0; i < 16; ++i)
			{
				string sizeTag = XVData.xvGarageSizeTags[i];
				_garageSizeUINames[i + 1] = sizeTag;
			}
		}

		/// <summary>
		/// Each slot gets i * 25 as text: i = 0 gives "0", i = 2 gives "50", i = 4 gives "100".
		/// </summary>
		private static void FillGarageLivingSpaceAbovePercentArray()
		{
			for (int i = 0; i < 5; ++i)
			{
				int percent = i * 25;
				string pS = percent.ToString();
				_garageLivingSpaceAbovePercentUINames[i] = pS;
			}
		}

		/// <summary>
		/// Style text applied to the first garage row after each population; Initialize sets it to
		/// XVRS.ATTACHED.
		/// </summary>
		private string _defaultGarageStyle;
		/// <summary>
		/// These flags stay true until the first room of that kind is loaded; the Load and Fill
		/// methods pass the flag to the container's add call and then clear it, and each Populate
		/// method sets it back to true before LoadRooms runs.
		/// </summary>
		private bool _firstAddedGarage;
		private bool _firstAddedDeck;
		private bool _firstAddedPorch;
		private bool _firstAddedGreenhouseSunroom;
		/// <summary>
		/// Copy of IsCondoBWI taken in LoadData; layout and visibility code reads this copy, while
		/// the save code reads _pXVData.IsCondoBWI directly.
		/// </summary>
		private bool _isCondo;
		private System.Windows.Forms.Panel _pnlIncludeGarage;
		private System.Windows.Forms.Panel _pnlGarages;
		private System.Windows.Forms.Panel _pnlOtherStructures;
		private System.Windows.Forms.CheckBox _chkIncludeOther;
		private System.Windows.Forms.CheckBox _chkIncludeGarage;
		private System.Windows.Forms.Panel _pnlIncludeOther;
		private System.Windows.Forms.Panel _pnlGarageSection;
		private Core.UI.Card _crdGarageDecks;
		private System.Windows.Forms.Label _lblDecksBalconies;
		private System.Windows.Forms.Label _lblPatiosPorches;
		private System.Windows.Forms.Label _lblGarage;
		public DeckPatio _dckPatioPatiosAndPorches;
		public DeckPatio _dckPatioDecksAndBalconies;
		public Garage _garageContainer;
		private System.Windows.Forms.Label _lblOther;
		private System.Windows.Forms.Label _lblPools;
		private PoolControl _poolControl;
		public GreenhouseSunroom _greenhouseSunroom;

		/// <summary>
		/// Pool rows read from the room document during LoadRooms and handed to the pool control in
		/// one batch; cleared at the start of each load.
		/// </summary>
		[NotNull] private List<PoolItemData> _poolItemDataList = new List<PoolItemData>();

		/// <summary>
		/// Backing delegates for the two public events; the explicit accessors join and drop
		/// handlers with Delegate.Combine and Delegate.Remove, and the raisers check for null
		/// before invoking.
		/// </summary>
		private EventHandler garageDecksPatiosSectionGotFocus;
		public event EventHandler GarageDecksPatiosSectionGotFocus
		{
			add
			{
				garageDecksPatiosSectionGotFocus
					= (EventHandler)Delegate.Combine(garageDecksPatiosSectionGotFocus, value);
			}

			remove
			{
				garageDecksPatiosSectionGotFocus
					= (EventHandler)Delegate.Remove(garageDecksPatiosSectionGotFocus, value);
			}
		}

		private EventHandler garageDecksPatiosSizeChangedEvent;
		public event EventHandler GarageDecksPatiosSizeChangedEvent
		{
			add
			{
				garageDecksPatiosSizeChangedEvent
					= (EventHandler)Delegate.Combine(garageDecksPatiosSizeChangedEvent, value);
			}

			remove
			{
				garageDecksPatiosSizeChangedEvent
					= (EventHandler)Delegate.Remove(garageDecksPatiosSizeChangedEvent, value);
			}
		}


		/// <summary>
		/// These three styles make WinForms paint through an off-screen buffer, which limits
		/// flicker while AdjustHeights moves panels; LanguageReplacer runs after
		/// InitializeComponent so the controls it receives already exist.
		/// </summary>
		public GarageDecksPatiosSection()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Stores the data objects first, because InitializeGarages reads questions through
		/// _pXVData and _pXVWrit; then adds one blank row to each container and subscribes size,
		/// focus and pool/lanai events. The static combo arrays are filled here, before LoadData
		/// populates the garage combos from them, and all first-added flags start true.
		/// </summary>
		public void Initialize([NotNull] XVDataRes xvData, [NotNull] XVWriterRes xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
            _greenhouseSunroom.IsManHome = _pXVData.IsManHome;

			InitializeGarages();
			InitializeDecks();
			InitializePorches();
			InitializeGreenhouseAndSunrooms();

			// A size change from the garage, deck or patio container triggers AdjustHeights and
			// raises GarageDecksPatiosSizeChangedEvent; a pool add or remove only reruns
			// AdjustHeights.
			_garageContainer.SizeChanged += new EventHandler(GarageChangedSize);
			_dckPatioDecksAndBalconies.SizeChanged += new EventHandler(DecksPorchesSizeChanged);
			_dckPatioPatiosAndPorches.SizeChanged += new EventHandler(DecksPorchesSizeChanged);
			_poolControl.PoolItemControlChanged += new VoidDelegate(PoolItemControlChanged);
			_poolControl.PoolItemCheckPoolsAndLanais += new VoidDelegate(SetPromptForPoolLanaiMismatch);
			_poolControl.PoolItemShowPoolLanaiMismatchDialog += new VoidDelegate(ShowPoolLanaiMismatchDialog);
			_poolControl.PoolItemControlAddRemovedClicked += new VoidDelegate(PoolItemControlAddRemovedClicked);

			_greenhouseSunroom.SizeChanged += new EventHandler(GreenhouseSunroomsSizeChanged);

			// These focus handlers point the writer at this section; OnCreateControl adds a second
			// set on the same controls that records the focused control's name.
			_garageContainer.GotFocus += new EventHandler(GaragesGotFocus);
			_dckPatioDecksAndBalconies.GotFocus += new EventHandler(DecksAndBalconiesGotFocus);
			_dckPatioPatiosAndPorches.GotFocus += new EventHandler(PatiosAndPorchesGotFocus);
			_greenhouseSunroom.GotFocus += new EventHandler(GreenhouseSunroomGotFocus);
			_greenhouseSunroom.GreenhouseSunroomItemCheckPoolsAndLanais += new VoidDelegate(SetPromptForPoolLanaiMismatch);
			_greenhouseSunroom.GreenhouseSunroomItemShowPoolLanaiMismatchDialog += new VoidDelegate(ShowPoolLanaiMismatchDialog);

			FillGarageSizeArray();
			FillGarageLivingSpaceAbovePercentArray();

			_defaultGarageStyle = XVRS.ATTACHED;
			_firstAddedGarage = true;
			_firstAddedDeck = true;
			_firstAddedPorch = true;
			_firstAddedGreenhouseSunroom = true;
		}

		/// <summary>
		/// The four focus handlers below all forward to OnGarageDecksPatiosSectionGotFocus, passing
		/// the child control as sender.
		/// </summary>
		private void DecksAndBalconiesGotFocus(object sender, EventArgs e)
		{
			OnGarageDecksPatiosSectionGotFocus(sender, e);
		}

		private void PatiosAndPorchesGotFocus(object sender, EventArgs e)
		{
			OnGarageDecksPatiosSectionGotFocus(sender, e);
		}

		private void GreenhouseSunroomGotFocus(object sender, EventArgs e)
		{
			OnGarageDecksPatiosSectionGotFocus(sender, e);
		}

		private void GaragesGotFocus(object sender, EventArgs e)
		{
			OnGarageDecksPatiosSectionGotFocus(sender, e);
		}

		/// <summary>
		/// Raises the size-changed event with this control as sender;
		/// OnGreenhouseSunroomSizeChanged below does the same for the greenhouse container.
		/// </summary>
		private void OnGarageDecksPatiosSizeChanged()
		{
			if (garageDecksPatiosSizeChangedEvent != null)
			{
				garageDecksPatiosSizeChangedEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// Adds a blank garage row and hands the container the built-in storage choices read from
		/// the question list; needs _pXVData and _pXVWrit already set.
		/// </summary>
		public void InitializeGarages()
		{
			_garageContainer.AddGarageItem(new GarageItem());
			_garageContainer.SetBuiltInStorageItemsInfo(FillBuiltInStorageArray());
		}

		public void InitializeDecks()
		{
			_dckPatioDecksAndBalconies.AddDeckPatioItem(new DeckPatioItem());
		}

		public void InitializePorches()
		{
			_dckPatioPatiosAndPorches.AddDeckPatioItem(new DeckPatioItem());
		}

		public void InitializeGreenhouseAndSunrooms()
		{
			_greenhouseSunroom.AddGreenhouseSunroomItem(new GreenhouseSunroomItem());
		}

		/// <summary>
		/// Enables or disables both include checkboxes and every child container; LoadData passes
		/// false when the writer is read-only.
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			_chkIncludeGarage.Enabled = enabled;
			_chkIncludeOther.Enabled = enabled;
			_dckPatioDecksAndBalconies.SetEnabled(enabled);
			_dckPatioPatiosAndPorches.SetEnabled(enabled);
			_garageContainer.SetEnabled(enabled);
			_greenhouseSunroom.SetEnabled(enabled);
			_poolControl.SetEnabled(enabled);
		}

		private void GarageChangedSize(object sender, EventArgs e)
		{
			AdjustHeights();
			OnGarageDecksPatiosSizeChanged();
		}

		private void DecksPorchesSizeChanged(object sender, EventArgs e)
		{
			AdjustHeights();
			OnGarageDecksPatiosSizeChanged();
		}

		/// <summary>
		/// Pool edits mark the estimate changed directly; unlike the other containers' change
		/// handlers, this path neither checks _onLoad nor marks a room type as edited.
		/// </summary>
		private void PoolItemControlChanged()
		{
			SetChanged();
		}

		/// <summary>
		/// Arms the one-shot mismatch prompt; a later ShowPoolLanaiMismatchDialog call uses it up.
		/// </summary>
		private void SetPromptForPoolLanaiMismatch()
		{
			_pXVData.PromptForPoolLanaiMismatch = true;
		}

		/// <summary>
		/// Warns only when the prompt is armed and more lanais are marked built over a pool than
		/// pools exist; the flag is cleared whether or not the warning appeared, so one arming
		/// yields at most one message.
		/// </summary>
		private void ShowPoolLanaiMismatchDialog()
		{
			if (_pXVData.PromptForPoolLanaiMismatch)
			{
				if (ArePoolsAndLanaisMismatched())
				{
					string msg = XVRS.POOL_LANAI_MISMATCH_PROMPT;
					MessageBoxOld.Warning(this, msg);
				}

				_pXVData.PromptForPoolLanaiMismatch = false;
			}
		}

		private void PoolItemControlAddRemovedClicked()
		{
			AdjustHeights();
		}

		private void GreenhouseSunroomsSizeChanged(object sender, EventArgs e)
		{
			AdjustHeights();
			OnGreenhouseSunroomSizeChanged();
		}

		private void OnGreenhouseSunroomSizeChanged()
		{
			if (garageDecksPatiosSizeChangedEvent != null)
				garageDecksPatiosSizeChangedEvent(this, new EventArgs());
		}

		/// <summary>
		/// Lets each child size itself first, then stacks blocks top-down through pnlBottom with a
		/// 4-pixel gap after each. Non-condo trace with the designer sizes: the garages panel gets
		/// Top 0, and the container bottom of 52 gives it height 56; the section panel keeps its
		/// Top of 24, gets height 60 and ends at 84; the other-structures panel then starts at 84.
		/// In condo mode each include panel is placed first, and its section is stacked only when
		/// its box is checked.
		/// </summary>
		public void AdjustHeights()
		{
			_garageContainer.AdjustHeight();
			_dckPatioDecksAndBalconies.AdjustHeight();
			_dckPatioPatiosAndPorches.AdjustHeight();
			_greenhouseSunroom.AdjustHeight();

			_pnlGarageSection.Visible = true;
			int pnlBottom = 0;

			if (_isCondo)
			{
				// The include-garage panel sits inside the section panel, so its Top is relative
				// to that panel and starts at 0.
				_pnlIncludeGarage.Top = pnlBottom;
				pnlBottom = _pnlIncludeGarage.Bottom;
			}

			if (!_isCondo || _chkIncludeGarage.Checked)
			{
				_pnlGarages.Top = pnlBottom;
				_pnlGarages.Height = _garageContainer.Bottom + 4;
				pnlBottom = _pnlGarages.Bottom;
			}
			// _pnlGarageSection.Top is never moved here; only its height follows the contents.
			_pnlGarageSection.Height = pnlBottom + 4;
			pnlBottom = _pnlGarageSection.Bottom;

			if (_isCondo)
			{
				_pnlIncludeOther.Top = pnlBottom;
				pnlBottom = _pnlIncludeOther.Bottom;
			}
			if (!_isCondo || _chkIncludeOther.Checked)
			{
				_pnlOtherStructures.Top = pnlBottom;

				// The decks container keeps its designer position, and every later label and
				// container is chained from the previous bottom, so growth in any list pushes all
				// blocks below it down.
				_lblPatiosPorches.Top = _dckPatioDecksAndBalconies.Bottom + 4;
				_dckPatioPatiosAndPorches.Top = _lblPatiosPorches.Bottom;

				_lblPools.Top = _dckPatioPatiosAndPorches.Bottom + 4;
				_poolControl.Top = _lblPools.Bottom;

				_lblOther.Top = _poolControl.Bottom + 4;
				_greenhouseSunroom.Top = _lblOther.Bottom;

				_pnlOtherStructures.Height = _greenhouseSunroom.Bottom + 4;
				pnlBottom = _pnlOtherStructures.Bottom;
			}

			// The card and this control are sized last, so handlers of the size-changed event,
			// which is raised after this method returns, see the final height.
			_crdGarageDecks.Height = pnlBottom + 4;
			this.Height = _crdGarageDecks.Bottom + 4;
		}

		/// <summary>
		/// Designer layout: the card holds the garage section panel, the other-structures panel and
		/// the include-other panel, and both include panels start hidden; the positions and heights
		/// set here are only a starting point, because AdjustHeights recomputes Top and Height at
		/// runtime.
		/// </summary>
		private void InitializeComponent()
		{
            this._crdGarageDecks = new Core.UI.Card();
            this._pnlGarageSection = new System.Windows.Forms.Panel();
            this._pnlIncludeGarage = new System.Windows.Forms.Panel();
            this._chkIncludeGarage = new System.Windows.Forms.CheckBox();
            this._pnlGarages = new System.Windows.Forms.Panel();
            this._garageContainer = new Garage();
            this._lblGarage = new System.Windows.Forms.Label();
            this._pnlOtherStructures = new System.Windows.Forms.Panel();
            this._lblPools = new System.Windows.Forms.Label();
            this._poolControl = new PoolControl();
            this._lblOther = new System.Windows.Forms.Label();
            this._dckPatioDecksAndBalconies = new DeckPatio();
            this._lblDecksBalconies = new System.Windows.Forms.Label();
            this._lblPatiosPorches = new System.Windows.Forms.Label();
            this._dckPatioPatiosAndPorches = new DeckPatio();
            this._greenhouseSunroom = new  GreenhouseSunroom();
            this._pnlIncludeOther = new System.Windows.Forms.Panel();
            this._chkIncludeOther = new System.Windows.Forms.CheckBox();
            this._crdGarageDecks.SuspendLayout();
            this._pnlGarageSection.SuspendLayout();
            this._pnlIncludeGarage.SuspendLayout();
            this._pnlGarages.SuspendLayout();
            this._pnlOtherStructures.SuspendLayout();
            this._pnlIncludeOther.SuspendLayout();
            this.SuspendLayout();
            // 
            // _crdGarageDecks
            // 
            this._crdGarageDecks.CardBackColor = System.Drawing.Color.White;
            this._crdGarageDecks.CardForeColor = System.Drawing.Color.Empty;
            this._crdGarageDecks.Collapsible = false;
            this._crdGarageDecks.Controls.Add(this._pnlGarageSection);
            this._crdGarageDecks.Controls.Add(this._pnlOtherStructures);
            this._crdGarageDecks.Controls.Add(this._pnlIncludeOther);
            this._crdGarageDecks.Dock = System.Windows.Forms.DockStyle.Top;
            this._crdGarageDecks.Location = new System.Drawing.Point(0, 0);
            this._crdGarageDecks.Name = "_crdGarageDecks";
            this._crdGarageDecks.Size = new System.Drawing.Size(930, 412);
            this._crdGarageDecks.TabIndex = 0;
            this._crdGarageDecks.TabStop = false;
            this._crdGarageDecks.Text = "Garages/Decks";
            // 
            // _pnlGarageSection
            // 
            this._pnlGarageSection.Controls.Add(this._pnlIncludeGarage);
            this._pnlGarageSection.Controls.Add(this._pnlGarages);
            this._pnlGarageSection.Location = new System.Drawing.Point(8, 24);
            this._pnlGarageSection.Name = "_pnlGarageSection";
            this._pnlGarageSection.Size = new System.Drawing.Size(922, 88);
            this._pnlGarageSection.TabIndex = 0;
            // 
            // _pnlIncludeGarage
            // 
            this._pnlIncludeGarage.AutoSize = true;
            this._pnlIncludeGarage.Controls.Add(this._chkIncludeGarage);
            this._pnlIncludeGarage.Location = new System.Drawing.Point(0, 0);
            this._pnlIncludeGarage.Name = "_pnlIncludeGarage";
            this._pnlIncludeGarage.Size = new System.Drawing.Size(604, 32);
            this._pnlIncludeGarage.TabIndex = 1;
            this._pnlIncludeGarage.Visible = false;
            // 
            // _chkIncludeGarage
            // 
            this._chkIncludeGarage.AutoSize = true;
            this._chkIncludeGarage.Location = new System.Drawing.Point(8, 8);
            this._chkIncludeGarage.Name = "_chkIncludeGarage";
            this._chkIncludeGarage.Size = new System.Drawing.Size(323, 17);
            this._chkIncludeGarage.TabIndex = 0;
            this._chkIncludeGarage.Text = "Check here to Include Interior Finish for Garage / Car Storage";
            // 
            // _pnlGarages
            // 
            this._pnlGarages.Controls.Add(this._garageContainer);
            this._pnlGarages.Controls.Add(this._lblGarage);
            this._pnlGarages.Location = new System.Drawing.Point(0, 32);
            this._pnlGarages.Name = "_pnlGarages";
            this._pnlGarages.Size = new System.Drawing.Size(920, 56);
            this._pnlGarages.TabIndex = 2;
            // 
            // _garageContainer
            // 
            this._garageContainer.GarageItemHeight = 28;
            this._garageContainer.HideCarportOption = false;
            this._garageContainer.HideLivingSpaceAbove = false;
            this._garageContainer.Location = new System.Drawing.Point(8, 24);
            this._garageContainer.Name = "_garageContainer";
            this._garageContainer.NumberOfItems = 0;
            this._garageContainer.Size = new System.Drawing.Size(912, 28);
            this._garageContainer.TabIndex = 1;
            // 
            // _lblGarage
            // 
            this._lblGarage.BackColor = System.Drawing.Color.Transparent;
            this._lblGarage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this._lblGarage.Location = new System.Drawing.Point(8, 8);
            this._lblGarage.Name = "_lblGarage";
            this._lblGarage.Size = new System.Drawing.Size(80, 16);
            this._lblGarage.TabIndex = 0;
            this._lblGarage.Text = "Garages";
            this._lblGarage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _pnlOtherStructures
            // 
            this._pnlOtherStructures.Controls.Add(this._lblPools);
            this._pnlOtherStructures.Controls.Add(this._poolControl);
            this._pnlOtherStructures.Controls.Add(this._lblOther);
            this._pnlOtherStructures.Controls.Add(this._dckPatioDecksAndBalconies);
            this._pnlOtherStructures.Controls.Add(this._lblDecksBalconies);
            this._pnlOtherStructures.Controls.Add(this._lblPatiosPorches);
            this._pnlOtherStructures.Controls.Add(this._dckPatioPatiosAndPorches);
            this._pnlOtherStructures.Controls.Add(this._greenhouseSunroom);
            this._pnlOtherStructures.Location = new System.Drawing.Point(8, 144);
            this._pnlOtherStructures.Name = "_pnlOtherStructures";
            this._pnlOtherStructures.Size = new System.Drawing.Size(740, 266);
            this._pnlOtherStructures.TabIndex = 4;
            // 
            // _lblPools
            // 
            this._lblPools.AutoSize = true;
            this._lblPools.BackColor = System.Drawing.Color.Transparent;
            this._lblPools.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this._lblPools.Location = new System.Drawing.Point(8, 147);
            this._lblPools.Name = "_lblPools";
            this._lblPools.Size = new System.Drawing.Size(76, 13);
            this._lblPools.TabIndex = 7;
            this._lblPools.Text = "Pools / Spas";
            this._lblPools.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _poolControl
            // 
            this._poolControl.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this._poolControl.Location = new System.Drawing.Point(8, 163);
            this._poolControl.Name = "_poolControl";
            this._poolControl.Size = new System.Drawing.Size(714, 40);
            this._poolControl.TabIndex = 6;
            // 
            // _lblOther
            // 
            this._lblOther.BackColor = System.Drawing.Color.Transparent;
            this._lblOther.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this._lblOther.Location = new System.Drawing.Point(8, 206);
            this._lblOther.Name = "_lblOther";
            this._lblOther.Size = new System.Drawing.Size(50, 16);
            this._lblOther.TabIndex = 4;
            this._lblOther.Text = "Other";
            this._lblOther.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _dckPatioDecksAndBalconies
            // 
            this._dckPatioDecksAndBalconies.HasMoreDetail = true;
            this._dckPatioDecksAndBalconies.HideCovered = false;
            this._dckPatioDecksAndBalconies.Location = new System.Drawing.Point(8, 24);
            this._dckPatioDecksAndBalconies.Name = "_dckPatioDecksAndBalconies";
            this._dckPatioDecksAndBalconies.NumberOfItems = 0;
            this._dckPatioDecksAndBalconies.PercentCoveredDecrement = 0;
            this._dckPatioDecksAndBalconies.PercentCoveredIncrement = 0;
            this._dckPatioDecksAndBalconies.PercentEnclosedDecrement = 0;
            this._dckPatioDecksAndBalconies.PercentEnclosedIncrement = 0;
            this._dckPatioDecksAndBalconies.Size = new System.Drawing.Size(720, 64);
            this._dckPatioDecksAndBalconies.TabIndex = 1;
            // 
            // _lblDecksBalconies
            // 
            this._lblDecksBalconies.BackColor = System.Drawing.Color.Transparent;
            this._lblDecksBalconies.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this._lblDecksBalconies.Location = new System.Drawing.Point(8, 8);
            this._lblDecksBalconies.Name = "_lblDecksBalconies";
            this._lblDecksBalconies.Size = new System.Drawing.Size(170, 16);
            this._lblDecksBalconies.TabIndex = 0;
            this._lblDecksBalconies.Text = "Decks / Balconies";
            this._lblDecksBalconies.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblPatiosPorches
            // 
            this._lblPatiosPorches.BackColor = System.Drawing.Color.Transparent;
            this._lblPatiosPorches.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this._lblPatiosPorches.Location = new System.Drawing.Point(8, 88);
            this._lblPatiosPorches.Name = "_lblPatiosPorches";
            this._lblPatiosPorches.Size = new System.Drawing.Size(170, 16);
            this._lblPatiosPorches.TabIndex = 2;
            this._lblPatiosPorches.Text = "Patios / Porches";
            this._lblPatiosPorches.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _dckPatioPatiosAndPorches
            // 
            this._dckPatioPatiosAndPorches.HasMoreDetail = false;
            this._dckPatioPatiosAndPorches.HideCovered = false;
            this._dckPatioPatiosAndPorches.Location = new System.Drawing.Point(8, 104);
            this._dckPatioPatiosAndPorches.Name = "_dckPatioPatiosAndPorches";
            this._dckPatioPatiosAndPorches.NumberOfItems = 0;
            this._dckPatioPatiosAndPorches.PercentCoveredDecrement = 0;
            this._dckPatioPatiosAndPorches.PercentCoveredIncrement = 0;
            this._dckPatioPatiosAndPorches.PercentEnclosedDecrement = 0;
            this._dckPatioPatiosAndPorches.PercentEnclosedIncrement = 0;
            this._dckPatioPatiosAndPorches.Size = new System.Drawing.Size(720, 40);
            this._dckPatioPatiosAndPorches.TabIndex = 3;
            // 
            // _greenhouseSunroom
            // 
            this._greenhouseSunroom.IsManHome = false;
            this._greenhouseSunroom.Location = new System.Drawing.Point(8, 222);
            this._greenhouseSunroom.Name = "_greenhouseSunroom";
            this._greenhouseSunroom.NumberOfItems = 0;
            this._greenhouseSunroom.Size = new System.Drawing.Size(714, 40);
            this._greenhouseSunroom.TabIndex = 5;
            // 
            // _pnlIncludeOther
            // 
            this._pnlIncludeOther.AutoSize = true;
            this._pnlIncludeOther.Controls.Add(this._chkIncludeOther);
            this._pnlIncludeOther.Location = new System.Drawing.Point(8, 112);
            this._pnlIncludeOther.Name = "_pnlIncludeOther";
            this._pnlIncludeOther.Size = new System.Drawing.Size(768, 32);
            this._pnlIncludeOther.TabIndex = 3;
            this._pnlIncludeOther.Visible = false;
            // 
            // _chkIncludeOther
            // 
            this._chkIncludeOther.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._chkIncludeOther.Location = new System.Drawing.Point(8, 0);
            this._chkIncludeOther.Name = "_chkIncludeOther";
            this._chkIncludeOther.Size = new System.Drawing.Size(700, 17);
            this._chkIncludeOther.TabIndex = 0;
            this._chkIncludeOther.Text = "Check here to Include cost for other attached structures (Decks, Balconies, Patio" +
    "s, Porches, etc.)";
            // 
            // GarageDecksPatiosSection
            // 
            this.Controls.Add(this._crdGarageDecks);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.Name = "GarageDecksPatiosSection";
            this.Size = new System.Drawing.Size(930, 417);
            this._crdGarageDecks.ResumeLayout(false);
            this._crdGarageDecks.PerformLayout();
            this._pnlGarageSection.ResumeLayout(false);
            this._pnlGarageSection.PerformLayout();
            this._pnlIncludeGarage.ResumeLayout(false);
            this._pnlIncludeGarage.PerformLayout();
            this._pnlGarages.ResumeLayout(false);
            this._pnlOtherStructures.ResumeLayout(false);
            this._pnlOtherStructures.PerformLayout();
            this._pnlIncludeOther.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds one tag/description entry per built-in storage question, in question-list order,
		/// translating each description to display text with the writer's profile code.
		/// </summary>
		private Ixrerio.Data.XV.QuestionSectionItemsInfo FillBuiltInStorageArray()
		{
			Ixrerio.Data.XV.QuestionSectionItemsInfo builtInStorageItemsInfo = new Ixrerio.Data.XV.QuestionSectionItemsInfo();

			Questions builtInStorageQuestions = _pXVData.GetQuestions(81);
			foreach (Question builtInStorageQuestion in builtInStorageQuestions)
			{
				string builtInStorageQuestionTag = builtInStorageQuestion.Tag;
				string builtInStorageQuestionDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(builtInStorageQuestion.Desc, _pXVWrit.ProfileCode);
				Ixrerio.Data.XV.QuestionSectionItemInfo builtInStorageItemInfo = new Ixrerio.Data.XV.QuestionSectionItemInfo();
				builtInStorageItemInfo.Tag = builtInStorageQuestionTag;
				builtInStorageItemInfo.Desc = builtInStorageQuestionDesc;
				builtInStorageItemsInfo.Add(builtInStorageItemInfo);
			}

			return builtInStorageItemsInfo;
		}

		/// <summary>
		/// Subscribes the data-change handlers, the name-recording focus handlers and the checkbox
		/// handlers once the control is created; changes raised before then reach none of them.
		/// When LoadData runs after creation, its Checked assignments fire the checkbox handlers,
		/// and _onLoad stops those calls from writing back to the data.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			//Hook up data events
			_garageContainer.GarageChanged += new GarageChangedEventHandler(_garageContainer_Changed);
			_dckPatioDecksAndBalconies.DeckPatioChanged += new DeckPatioChangedEventHandler(_dckPatioDecksAndBalconies_Changed);
			_dckPatioPatiosAndPorches.DeckPatioChanged += new DeckPatioChangedEventHandler(_dckPatioPatiosAndPorches_Changed);
			_greenhouseSunroom.GreenhouseSunroomChanged += new GreenhouseSunroomChangedEventHandler(_greenhouseSunroom_Changed);


			_dckPatioDecksAndBalconies.GotFocus += new EventHandler(_dckPatioDecksAndBalconies_GotFocus);
			_dckPatioPatiosAndPorches.GotFocus += new EventHandler(_dckPatioPatiosAndPorches_GotFocus);
			_garageContainer.GotFocus += new EventHandler(_garageContainer_GotFocus);
			_greenhouseSunroom.GotFocus += new EventHandler(_greenhouseSunroom_GotFocus);

			_chkIncludeGarage.CheckedChanged += new EventHandler(_chkIncludeGarage_CheckedChanged);
			_chkIncludeOther.CheckedChanged += new EventHandler(_chkIncludeOther_CheckedChanged);
		}

		/// <summary>
		/// Outside a load, marks both garage and carport room types as edited, because one garage
		/// row can be saved as either type depending on its style, then flags the estimate changed.
		/// </summary>
		private void _garageContainer_Changed(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Garage, true);
				_pXVData.PutRoomTypeEdited(GroupingType.Carport, true);
				SetChanged();
			}
		}

		private void _dckPatioDecksAndBalconies_Changed(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Deck, true);
				SetChanged();
			}
		}

		private void _dckPatioPatiosAndPorches_Changed(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Porch, true);
				SetChanged();
			}
		}

		/// <summary>
		/// Marks sunroom and greenhouse as edited, and screened lanai only outside condo mode,
		/// matching PopulateGreenhouseSunroomRoomTypes, which offers that type only then.
		/// </summary>
		private void _greenhouseSunroom_Changed(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Sunroom, true);
				_pXVData.PutRoomTypeEdited(GroupingType.Greenhouse, true);
				if (!_pXVData.IsCondoBWI)
				{
					_pXVData.PutRoomTypeEdited(GroupingType.ScreenedLanai, true);
				}
				SetChanged();
			}
		}

		/// <summary>
		/// Writes the condo flag only for user changes, but always recomputes visibility and
		/// layout, so load-time Checked assignments also update the panels; outside condo mode the
		/// garages panel stays visible whatever the box holds.
		/// </summary>
		private void _chkIncludeGarage_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.CondoIncludesGarageFinishes = _chkIncludeGarage.Checked;
				SetChanged();
			}
			_pnlGarages.Visible = !_isCondo || _chkIncludeGarage.Checked;

			AdjustHeights();
		}

		private void _chkIncludeOther_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.CondoIncludesOtherAttachedStructures = _chkIncludeOther.Checked;
				SetChanged();
			}
			_pnlOtherStructures.Visible = !_isCondo || _chkIncludeOther.Checked;

			AdjustHeights();
		}

		/// <summary>
		/// Points the writer's focus section at this control unless setting it is suspended; the
		/// suspend flag is cleared in both cases, so a suspension covers a single focus event.
		/// Handlers of the public event receive the child control as sender.
		/// </summary>
		private void OnGarageDecksPatiosSectionGotFocus(object sender, System.EventArgs e)
		{
			if (!_pXVWrit.GetSuspendSettingFocusSection())
			{
				_pXVWrit.FocusSection = this;
			}
			_pXVWrit.PutSuspendSettingFocusSection(false);

			if (garageDecksPatiosSectionGotFocus != null)
				garageDecksPatiosSectionGotFocus(sender, e);
		}

		/// <summary>
		/// Records the focused child's name in the writer so SetFocusControl can find it later; a
		/// sender that is not a Control is ignored. The three handlers below do the same for the
		/// other containers.
		/// </summary>
		private void _dckPatioDecksAndBalconies_GotFocus(object sender, System.EventArgs e)
		{
			Control c = sender as Control;
			if (c != null)
			{
				_pXVWrit.PutFocusControlName(((Control) sender).Name);
			}
		}

		private void _dckPatioPatiosAndPorches_GotFocus(object sender, System.EventArgs e)
		{
			Control c = sender as Control;
			if (c != null)
			{
				_pXVWrit.PutFocusControlName(((Control) sender).Name);
			}
		}

		private void _garageContainer_GotFocus(object sender, System.EventArgs e)
		{
			Control c = sender as Control;
			if (c != null)
			{
				_pXVWrit.PutFocusControlName(((Control) sender).Name);
			}
		}

		private void _greenhouseSunroom_GotFocus(object sender, System.EventArgs e)
		{
			Control c = sender as Control;
			if (c != null)
			{
				_pXVWrit.PutFocusControlName(((Control) sender).Name);
			}
		}

		/// <summary>
		/// Shows the size input only for an attached garage outside condo mode, and the plans input
		/// only for a carport, using an exact case-sensitive compare. Example: a basement style
		/// hides both inputs, and an attached style in condo mode also hides both.
		/// </summary>
		private void GarageStyleSelectedIndexChanged(object sender, System.EventArgs e)
		{
			GarageItem source = sender as GarageItem;
			if (source == null)
				return;

			string selectedStyle = source._cmbGarageStyle.Text;
			string attachedTag = XVRS.ATTACHED;
			string carportTag = XVRS.CARPORT;

			bool visibleSizeInput = string.Compare(selectedStyle, attachedTag) == 0 && !_isCondo;
			bool visiblePlans = string.Compare(selectedStyle, carportTag) == 0;
			source.SetVisibleControls(visibleSizeInput, visiblePlans);
		}

		/// <summary>
		/// Treats the last row in _garageItemArray as the one just added, hooks its style handler
		/// and applies the visibility rule at once; requires at least one row in the container.
		/// </summary>
		private void GarageAddRemoveClicked(object sender, System.EventArgs e)
		{
			int count;
			object[] garageItems = _garageContainer._garageItemArray.ToArray();
			count = garageItems.Length;
			GarageItem ci = (GarageItem) garageItems[count - 1];

			ci.GarageTypeSelectedIndexChanged += new GarageItem.GarageTypeSelectedIndexChangedEventHandler(GarageStyleSelectedIndexChanged);
			GarageStyleSelectedIndexChanged(ci, new EventArgs());
		}

		/// <summary>
		/// Marks the writer dirty and requests a quality-points recalculation; every recorded user
		/// edit in this control ends here.
		/// </summary>
		private void SetChanged()
		{
			_pXVWrit.SetChanged(true);
			_pXVData.ShouldCalculateQualityPoints = true;
		}

		/// <summary>
		/// Starts true, so changes raised before the first load are not treated as user edits;
		/// LoadData sets it true on entry and false on exit.
		/// </summary>
		private bool _onLoad = true;
		/// <summary>
		/// Reads condo mode first, because visibility, hidden options and checkbox texts all depend
		/// on it. The Populate calls rebuild each container with a blank first row and its choice
		/// lists before LoadRooms adds stored rooms, so defaults are in place first. AdjustHeights
		/// runs last, once all rows exist.
		/// </summary>
		public void LoadData()
		{
			_onLoad = true;
			using (new WaitIndicator())
			{
				_isCondo = _pXVData.IsCondoBWI;
				_pnlIncludeGarage.Visible = _isCondo;
				_pnlIncludeOther.Visible = _isCondo;

				_garageContainer.HideLivingSpaceAbove = _isCondo;
				_garageContainer.CarportOptionText = XVRS.CARPORT;
				_garageContainer.HideCarportOption = _isCondo;

				_dckPatioDecksAndBalconies.HideCovered = _isCondo;
				_dckPatioPatiosAndPorches.HideCovered = _isCondo;

				if (_isCondo)
				{
					// Setting Checked can raise the checkbox handler; _onLoad keeps it from
					// writing back, and visibility is also set explicitly on the next line.
					_chkIncludeGarage.Checked = _pXVData.CondoIncludesGarageFinishes;
					_pnlGarages.Visible = _chkIncludeGarage.Checked;

					_chkIncludeOther.Text = XVRS.CHECK_HERE_TO_INCLUDE_INTERIOR_FINISH_OF_OTHER_ATTACHED;
					_chkIncludeOther.Checked = _pXVData.CondoIncludesOtherAttachedStructures;
					_pnlOtherStructures.Visible = _chkIncludeOther.Checked;
				}
				else
				{
					_chkIncludeOther.Text = XVRS.CHECK_HERE_TO_INCLUDE_COST_OF_ATTACHED;
					_pnlGarages.Visible = true;
					_pnlOtherStructures.Visible = true;
				}

				_crdGarageDecks.Text = XVRS.GARAGE_DECKS;

				PopulateGarageContainer();
				PopulateDeckMaterials();
				PopulatePorchMaterials();
				PopulateDeckShapes();
				PopulateGreenhouseSunroomRoomTypes();
				LoadRooms();

				_pXVData.PutUISectionSeen(6, true);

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
			_onLoad = false;
		} //LoadData

		/// <summary>
		/// Clears the container, resets the first-added flag and adds blank row 0, then fills its
		/// combos and selects index 0 in each. Size index 0 is "0", so a fresh row starts as no
		/// garage, and the save and add logic skips it. The default style text is then set and the
		/// visibility rule applied to that row.
		/// </summary>
		private void PopulateGarageContainer()
		{
			_garageContainer.ClearGarage();
			_firstAddedGarage = true;
			InitializeGarages();

			_garageContainer.PopulateSizeComboBox(GARAGE_PARENT_INDEX, _garageSizeUINames);

			string[] garageTypes;
			garageTypes = new string[] {XVRS.ATTACHED, XVRS.CARPORT, XVRS.BASEMENT};
			_garageContainer.PopulateTypeComboBox(GARAGE_PARENT_INDEX, garageTypes);

			_garageContainer.PopulateLivingSpaceAboveComboBox(GARAGE_PARENT_INDEX, _garageLivingSpaceAbovePercentUINames);

			_garageContainer.PopulateBuiltInStorageComboBox(GARAGE_PARENT_INDEX);

			_garageContainer.SetStyleComboBoxSelectedIndex(GARAGE_PARENT_INDEX, 0);
			_garageContainer.SetCarsComboBoxSelectedIndex(GARAGE_PARENT_INDEX, 0);
			_garageContainer.SetLivingSpaceAboveComboBoxSelectedIndex(GARAGE_PARENT_INDEX, 0);
			_garageContainer.SetNumberOfCarportWallsComboBoxSelectedIndex(GARAGE_PARENT_INDEX, 0);
			_garageContainer.SetBuiltInStorageComboBoxSelectedIndex(GARAGE_PARENT_INDEX, 0);

			object[] garageItems = _garageContainer._garageItemArray.ToArray();
			GarageItem ci = (GarageItem) garageItems[0];
			// Only row 0 gets the add/remove handler here; rows added later get the style handler
			// through GarageAddRemoveClicked or FillGarages.
			ci.GarageTypeSelectedIndexChanged += new GarageItem.GarageTypeSelectedIndexChangedEventHandler(GarageStyleSelectedIndexChanged);
			ci.GarageAddRemoveClicked += new GarageItem.GarageAddRemoveClickedEventHandler(GarageAddRemoveClicked);
			_garageContainer.SetStyleText(GARAGE_PARENT_INDEX, _defaultGarageStyle);
			GarageStyleSelectedIndexChanged(ci, new EventArgs());
		}

		/// <summary>
		/// Resets the decks container and its percent step sizes, adds the blank first row, then
		/// lists each material question's translated description in that row's material combo, in
		/// question order. The default becomes material index 3 only when there are at least four
		/// materials and row 0 exists; otherwise no default is set.
		/// </summary>
		private void PopulateDeckMaterials()
		{
			_dckPatioDecksAndBalconies.ClearDeckPatio();
			_dckPatioDecksAndBalconies.PercentCoveredIncrement = 5;
			_dckPatioDecksAndBalconies.PercentCoveredDecrement = 1;
			_dckPatioDecksAndBalconies.PercentEnclosedIncrement = 5;
			_dckPatioDecksAndBalconies.PercentEnclosedDecrement = 1;

			_firstAddedDeck = true;
			InitializeDecks();

			Questions materialList = _pXVData.GetQuestions(24);
			ABPairSet wantedOfTypes = new ABPairSet();

			int materialCount = materialList.Count;
			XVData.CreateSectionFilter(wantedOfTypes, XVData.xvDataQuestSectTags[24]);

			for (int index = 0; index < materialCount; index++)
			{
				string deckMaterial = _pXVWrit.Translator.IHEldaVioRealToDisp(materialList[index].Desc, _pXVData.ProfileCode);
				_dckPatioDecksAndBalconies.AddMaterialComboBoxItem(DECK_PARENT_INDEX, deckMaterial);
			}

			int count = materialList.Count;
			if (count > DECK_MATERIAL_DEFAULT_INDEX)
			{
				string defaultDeckMaterial = _pXVWrit.Translator
					.IHEldaVioRealToDisp(materialList[DECK_MATERIAL_DEFAULT_INDEX].Desc, _pXVData.ProfileCode);

				if (_dckPatioDecksAndBalconies.GetCount() > DECK_PARENT_INDEX)
				{
					_dckPatioDecksAndBalconies.SetMaterial(DECK_PARENT_INDEX, defaultDeckMaterial);
				}
			}
		} //PopulateDeckMaterials

		/// <summary>
		/// Same steps as PopulateDeckMaterials for the patios container; the default is the first
		/// material, so any non-empty list sets one.
		/// </summary>
		private void PopulatePorchMaterials()
		{
			_dckPatioPatiosAndPorches.ClearDeckPatio();
			
			_dckPatioPatiosAndPorches.PercentCoveredIncrement = 5;
			_dckPatioPatiosAndPorches.PercentCoveredDecrement = 1;
			_dckPatioPatiosAndPorches.PercentEnclosedIncrement = 5;
			_dckPatioPatiosAndPorches.PercentEnclosedDecrement = 1;

			_firstAddedPorch = true;
			InitializePorches();

			Questions materialList = _pXVData.GetQuestions(37);
			ABPairSet wantedOfTypes = new ABPairSet();

			int materialCount = materialList.Count;

			XVData.CreateSectionFilter(wantedOfTypes, XVData.xvDataQuestSectTags[37]);
			for (int index = 0; index < materialCount; index++)
			{
				string porchMaterial = _pXVWrit.Translator.IHEldaVioRealToDisp(materialList[index].Desc, _pXVData.ProfileCode);
				_dckPatioPatiosAndPorches.AddMaterialComboBoxItem(PORCH_PARENT_INDEX, porchMaterial);
			}

			int count = materialList.Count;
			if (count > PORCH_MATERIAL_DEFAULT_INDEX)
			{
				string defaultPorchMaterial = _pXVWrit.Translator
					.IHEldaVioRealToDisp(materialList[PORCH_MATERIAL_DEFAULT_INDEX].Desc, _pXVData.ProfileCode);

				if (_dckPatioPatiosAndPorches.GetCount() > PORCH_PARENT_INDEX)
				{
					_dckPatioPatiosAndPorches.SetMaterial(PORCH_PARENT_INDEX, defaultPorchMaterial);
				}
			}
		} //PopulatePorchMaterials

		/// <summary>
		/// Adds the first three DeckShapeList entries to row 0 and selects the first; it must run
		/// after PopulateDeckMaterials, which recreates that row.
		/// </summary>
		private void PopulateDeckShapes()
		{
			DeckShapeList deckShapes = new DeckShapeList();
			for (int index = 0; index < 3; index++)
			{
				_dckPatioDecksAndBalconies.AddShapeComboBoxItem(DECK_PARENT_INDEX, deckShapes[index].DisplayText);
			}

			if (_dckPatioDecksAndBalconies.GetCount() > DECK_PARENT_INDEX)
				_dckPatioDecksAndBalconies.SetShape(DECK_PARENT_INDEX, deckShapes[0].DisplayText);
		}

		/// <summary>
		/// Rebuilds the greenhouse container with a blank row and offers sunroom and greenhouse,
		/// plus screened lanai outside condo mode; sunroom is preselected.
		/// </summary>
		private void PopulateGreenhouseSunroomRoomTypes()
		{
			_greenhouseSunroom.ClearGreenhouseSunroom();
			_firstAddedGreenhouseSunroom = true;
			InitializeGreenhouseAndSunrooms();

			GroupingRoutines gRoutines = new GroupingRoutines();
			_greenhouseSunroom.AddRoomTypeItem(GREENHOUSE_SUNROOM_PARENT_INDEX, gRoutines.GetUIName(GroupingType.Sunroom));
			_greenhouseSunroom.AddRoomTypeItem(GREENHOUSE_SUNROOM_PARENT_INDEX, gRoutines.GetUIName(GroupingType.Greenhouse));

			if (!_pXVData.IsCondoBWI)
			{
				_greenhouseSunroom.AddRoomTypeItem(GREENHOUSE_SUNROOM_PARENT_INDEX, gRoutines.GetUIName(GroupingType.ScreenedLanai));
			}

			_greenhouseSunroom.SetRoomType(GREENHOUSE_SUNROOM_PARENT_INDEX, gRoutines.GetUIName(GroupingType.Sunroom));
		}

		/// <summary>
		/// Walks every room in the document once and routes each one by type. Garage types, decks
		/// and porches become container rows at once, pools are collected into _poolItemDataList,
		/// and sunroom, greenhouse and lanai rooms go to LoadGreenhouseSunroom. Other room types
		/// are ignored. The pool control is initialized only after the walk, with the full list.
		/// </summary>
		private void LoadRooms()
		{
			_poolItemDataList.Clear();

			XVRoomsDoc allRooms = new XVRoomsDoc(_pXVData.XVRooms);
			XVRoomDoc currRoom = new XVRoomDoc();
			GroupMarks rmGroups = new GroupMarks();
			allRooms.MarkAll(rmGroups);

			// currRoom is passed to GetNext as both arguments; the loop ends when GetNext returns
			// false.
			if (allRooms.GetFirst(currRoom))
			{
				do
				{
					GroupingType currRoomType = currRoom.Type;
					if (GroupingRoutines.IsGarageType(currRoomType))
					{
						LoadGarages(ref currRoom);
					}
					else if (currRoomType == GroupingType.Deck)
					{
						LoadDecks(ref currRoom);
					}
					else if (currRoomType == GroupingType.Porch)
					{
						LoadPorches(ref currRoom);
					}
					else if (currRoomType == GroupingType.PoolSpa)
					{
						LoadPoolItemData(ref currRoom);
					}
					else if (currRoomType == GroupingType.Sunroom
						|| currRoomType == GroupingType.Greenhouse
						|| currRoomType == GroupingType.ScreenedLanai)
					{
						if (_greenhouseSunroom != null)
						{
							LoadGreenhouseSunroom(currRoom, ref _greenhouseSunroom, _firstAddedGreenhouseSunroom);
							_firstAddedGreenhouseSunroom = false;
						}
					}
				}
				while (allRooms.GetNext(currRoom, currRoom));
			}

			LoadPoolControl();
		}

		private void LoadGarages([NotNull] ref XVRoomDoc room)
		{
			GroupingType grpType = room.Type;
			int grpID = room.ID;
			GetGarageRoomInfo(ref room, grpType, grpID);
		}

		/// <summary>
		/// Turns a stored garage or carport room into row values. RoomSize indexes xvGarageSizeTags
		/// directly, so it must lie within that array. A Garage room with subtype tag 0 shows as
		/// attached and one with subtype tag 1 as basement; any other subtype, and any other garage
		/// type besides Carport, gives an empty style. Carport rooms show as carport. Living space
		/// above is passed as its integer text, e.g. 50 becomes "50".
		/// </summary>
		private void GetGarageRoomInfo([NotNull] ref XVRoomDoc room, GroupingType grpType, int grpID)
		{
			string garageType = "";
			int garageSizeIndex = room.RoomSize;
			string size = XVData.xvGarageSizeTags[garageSizeIndex];

			// Non-garage rooms keep subtype tag 0, but only Garage rooms read the subtype.
			string garageSubType = XVData.xvDataGarageSubTypeTags[0];
			if (grpType == GroupingType.Garage)
				garageSubType = room.GarageSubtype;
			if (grpType == GroupingType.Garage)
			{
				if (garageSubType == XVData.xvDataGarageSubTypeTags[0])
				{
					garageType = XVRS.ATTACHED;
				}
				else if (garageSubType == XVData.xvDataGarageSubTypeTags[1])
				{
					garageType = XVRS.BASEMENT;
				}
			}
			else if (grpType == GroupingType.Carport)
			{
				garageType = XVRS.CARPORT;
			}

			string livingSpaceAbove = room.GetVarS32("LIVING_SPACE_ABOVE").ToString();
			int numCarportWalls = room.GetVarS32("NUM_CARPORT_WALLS");
			string builtInStorageTag = GetBuiltInStorageTag(ref room);

			FillGarages(garageType, size, grpID, livingSpaceAbove, numCarportWalls, builtInStorageTag);
		}

		/// <summary>
		/// Passes true only for the first garage loaded since PopulateGarageContainer, then hooks
		/// the style handler on the container's last row and applies the visibility rule to it.
		/// </summary>
		private void FillGarages(string garageType, string size, int grpID, string livingSpaceAbove, int numCarportWalls, string builtInStorageTag)
		{
			if (_firstAddedGarage)
			{
				_garageContainer.AddGarageItem(size, garageType, grpID, livingSpaceAbove, numCarportWalls, builtInStorageTag, true);
				_firstAddedGarage = false;
			}
			else
			{
				_garageContainer.AddGarageItem(size, garageType, grpID, livingSpaceAbove, numCarportWalls, builtInStorageTag, false);
			}

			int count;
			object[] garageItems = _garageContainer._garageItemArray.ToArray();
			count = garageItems.Length;
			GarageItem ci = (GarageItem) garageItems[count - 1];
			
			ci.GarageTypeSelectedIndexChanged += new GarageItem.GarageTypeSelectedIndexChangedEventHandler(GarageStyleSelectedIndexChanged);
			GarageStyleSelectedIndexChanged(ci, new EventArgs());
		} //FillGarages

		/// <summary>
		/// Returns the tag of the first built-in storage question with a non-zero answer in the
		/// room's expert variables, or an empty string when none is non-zero. After a save through
		/// AddCarportStorage, at most one of these questions holds an answer.
		/// </summary>
		private string GetBuiltInStorageTag([NotNull] ref XVRoomDoc room)
		{
			string resultTag = string.Empty;
			Questions builtInStorageQuestions = _pXVData.GetQuestions(81);
			int builtInStoargeQuestionCount = builtInStorageQuestions.Count;
			ABPairSet wantedOfSt = new ABPairSet();
			XVData.CreateSectionFilter(wantedOfSt, XVData.xvDataQuestSectTags[81]);

			for (int index = 0; index < builtInStoargeQuestionCount; index++)
			{
				string builtInStorageTag = builtInStorageQuestions[index].Tag;

				ABPairSet wantedOfA = new ABPairSet();
				// The pair carries the question tag with a starting value of 0; GetAnswer fills it
				// from the room under the section filter.
				ABPair answersFrWfi = new ABPair(builtInStorageTag, 0);
				XVData.CreateSectionFilter(wantedOfA, XVData.xvDataQuestSectTags[81]);

				room.XpertVars.GetAnswer(wantedOfA, answersFrWfi);
				int answer = answersFrWfi.Answer.GetInt();
				if (answer != 0)
				{
					resultTag = builtInStorageTag;
					break;
				}
			}

			return resultTag;
		}

		/// <summary>
		/// Rebuilds a deck row from a stored room. The material is the display text of the first
		/// material question answered non-zero, or empty if none; the shape comes from mapping the
		/// stored shape tag to a DeckShapeList index; the bench count is the "BIB" answer under
		/// section 27's filter. The first deck loaded passes true to AddDeckItem and later ones
		/// pass false.
		/// </summary>
		private void LoadDecks([NotNull] ref XVRoomDoc room)
		{
			string deckMaterial = "";
			Questions materialList = _pXVData.GetQuestions(24);
			ABPairSet wantedOfTypes = new ABPairSet();

			int materialCount = materialList.Count;
			XVData.CreateSectionFilter(wantedOfTypes, XVData.xvDataQuestSectTags[24]);
			for (int index = 0; index < materialCount; index++)
			{
				string deckMaterialTag = materialList[index].Tag;
				string deckMaterialRslt = _pXVWrit.Translator.IHEldaVioRealToDisp(materialList[index].Desc, _pXVData.ProfileCode);

				ABPairSet wantedOfA = new ABPairSet();
				ABPair answersFrWfi = new ABPair(deckMaterialTag, 0);
				XVData.CreateSectionFilter(wantedOfA, XVData.xvDataQuestSectTags[24]);
				room.XpertVars.GetAnswer(wantedOfA, answersFrWfi);
				int answer = answersFrWfi.Answer.GetInt();
				if (answer != 0)
				{
					deckMaterial = deckMaterialRslt;
					break;
				}
			}

			int sqFtg = room.TotalSF;
			int covered = room.Covered;
			int enclosed = room.Enclosed;
			// The cast result is an index into DeckShapeList; on save the shape is mapped back by
			// matching display text to the same index in xvDataDeckShapes.
			string deckShape = new DeckShapeList()[(int)_pXVData.LookupDeckShapeTag(room.DeckShape, "")].DisplayText;
			int deckHeight = room.DeckHeight;
			int deckLevels = room.DeckLevels;
			ABPairSet wantedOfB = new ABPairSet();
			ABPair deckBenches = new ABPair("BIB", 0);
			XVData.CreateSectionFilter(wantedOfB, XVData.xvDataQuestSectTags[27]);
			room.XpertVars.GetAnswer(wantedOfB, deckBenches);
			int benches = deckBenches.Answer.GetInt();
		
			int id = room.ID;
			if (_firstAddedDeck)
			{
				_dckPatioDecksAndBalconies.AddDeckItem(sqFtg, deckMaterial, covered, enclosed, deckShape, deckHeight, deckLevels, benches, id, true);
				_firstAddedDeck = false;
			}
			else
			{
				_dckPatioDecksAndBalconies.AddDeckItem(sqFtg, deckMaterial, covered, enclosed, deckShape, deckHeight, deckLevels, benches, id, false);
			}
		}

		/// <summary>
		/// Same material search as LoadDecks, over the porch questions; porch rows carry only size,
		/// material, and covered and enclosed values.
		/// </summary>
		private void LoadPorches([NotNull] ref XVRoomDoc room)
		{
			int sqFtg;
			string porchMaterial = "";

			sqFtg = room.TotalSF;

			Questions materialList = _pXVData.GetQuestions(37);
			ABPairSet wantedOfTypes = new ABPairSet();

			int materialCount = materialList.Count;
			XVData.CreateSectionFilter(wantedOfTypes, XVData.xvDataQuestSectTags[37]);
			for (int index = 0; index < materialCount; index++)
			{
				string porchMaterialTag = materialList[index].Tag;
				string porchMaterialRslt = _pXVWrit.Translator.IHEldaVioRealToDisp(materialList[index].Desc, _pXVData.ProfileCode);

				ABPairSet wantedOfA = new ABPairSet();
				ABPair answersFrWfi = new ABPair(porchMaterialTag, 0);
				XVData.CreateSectionFilter(wantedOfA, XVData.xvDataQuestSectTags[37]);

				room.XpertVars.GetAnswer(wantedOfA, answersFrWfi);
				int answer = answersFrWfi.Answer.GetInt();
				if (answer != 0)
				{
					porchMaterial = porchMaterialRslt;
					break;
				}
			}

			int covered = room.Covered;
			int enclosed = room.Enclosed;
			
			int id = room.ID;
			if (_firstAddedPorch)
			{
				_dckPatioPatiosAndPorches.AddPatioItem(sqFtg, porchMaterial, covered, enclosed, id, true);
				_firstAddedPorch = false;
			}
			else
			{
				_dckPatioPatiosAndPorches.AddPatioItem(sqFtg, porchMaterial, covered, enclosed, id, false);
			}
		}

		/// <summary>
		/// Pool rooms are only collected here; LoadPoolControl hands the whole list to the pool
		/// control after every room has been read.
		/// </summary>
		private void LoadPoolItemData([NotNull] ref XVRoomDoc room)
		{
			int id = room.ID;
			int sqFtg = room.TotalSF;
			string poolTypeTag = GetPoolTypeTag(room);

			_poolItemDataList.Add(new PoolItemData(id, sqFtg, poolTypeTag));
		}

		/// <summary>
		/// Clears the pool control, then initializes it with the translated pool type list and the
		/// collected rows.
		/// </summary>
		private void LoadPoolControl()
		{
			if (_poolControl != null)
			{
				_poolControl.Clear();

				_poolControl.Initialize(GetPoolTypeInfo(), _poolItemDataList);
			}
		}

		/// <summary>
		/// Lists pool type questions as tag/display-description pairs, skipping any whose
		/// translated description is null or empty, so those types never appear as choices.
		/// </summary>
		[NotNull]
		private QuestionSectionItemsInfo GetPoolTypeInfo()
		{
			Questions poolQuestions = _pXVData.GetQuestions(89);
			QuestionSectionItemsInfo rsPoolTypeInfo = new QuestionSectionItemsInfo();
			Ixrerio.Interface.ITables.Translator pXVWritTranslator = this._pXVWrit.Translator;
			string readProfileCode = _pXVData.ProfileCode;

			foreach (Question pQuestion in poolQuestions)
			{
				string poolQuestionDesc = pXVWritTranslator.IHEldaVioRealToDisp(pQuestion.Desc, readProfileCode);
				if (string.IsNullOrEmpty(poolQuestionDesc))
					continue;

				rsPoolTypeInfo.Add(new QuestionSectionItemInfo()
				{
					Tag = pQuestion.Tag,
					Desc = poolQuestionDesc,
				});
			}

			return rsPoolTypeInfo;
		}

		/// <summary>
		/// Returns the first pool question tag whose stored answer exists and is positive, or an
		/// empty string; questions with no stored answer are skipped before their value is read.
		/// </summary>
		[NotNull]
		private string GetPoolTypeTag([NotNull] XVRoomDoc room)
		{
			Questions poolQuestions = _pXVData.GetQuestions(89);
			ABPairSet wantedOfPool = new ABPairSet();

			int count = poolQuestions.Count;
			XVData.CreateSectionFilter(wantedOfPool, XVData.xvDataQuestSectTags[89]);
			for (int index = 0; index < count; index++)
			{
				string poolQuestionTag = poolQuestions[index].Tag;

				ABPairSet wantedOfA = new ABPairSet();
				ABPair rsAnswer = new ABPair(poolQuestionTag, 0);
				XVData.CreateSectionFilter(wantedOfA, XVData.xvDataQuestSectTags[89]);

				bool answerExists = room.XpertVars.GetAnswer(wantedOfPool, rsAnswer);
				if (!answerExists)
					continue;

				int answer = rsAnswer.Answer.GetInt();
				if (answer > 0)
				{
					return poolQuestionTag;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Loads the Greenhouse and/or Sunroom data from the specified XVRoomDoc.
		/// </summary>
		/// <param name="room">The room.</param>
		public static void LoadGreenhouseSunroom([NotNull] XVRoomDoc room, [NotNull] ref GreenhouseSunroom greenhouseSunroom, bool firstAddedGreenhouseSunroom)
		{
			// Maps the room type to its UI name, showing any type other than greenhouse or
			// screened lanai as sunroom, and passes size, heated flag, ID, lanai height and
			// built-over-pool flag to AddItem. The caller's first-added flag is forwarded as
			// given; being static, the method touches only its arguments.
			string roomType;
			int sqFtg = room.TotalSF;
			GroupingRoutines groupingRoutines = new GroupingRoutines();

			switch (room.Type)
			{
				case GroupingType.Greenhouse:
					roomType = groupingRoutines.GetUIName(GroupingType.Greenhouse);
					break;
				case GroupingType.ScreenedLanai:
					roomType = groupingRoutines.GetUIName(GroupingType.ScreenedLanai);
					break;
				case GroupingType.Sunroom:
				default:
					roomType = groupingRoutines.GetUIName(GroupingType.Sunroom);
					break;
			}

			bool heated = room.Heated;
			int id = room.ID;
			int heightFt = room.LanaiHeight;
			bool builtOverPool = room.BuiltOverPool;

			greenhouseSunroom.AddItem(sqFtg, roomType, heated, id, firstAddedGreenhouseSunroom, heightFt, builtOverPool);	
		}

		/// <summary>
		/// Save the data to XVWriter field.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			// The condo include flags are copied from the checkboxes before SaveRooms, because the
			// per-room save and add methods read them to decide which rooms to delete or add.
			using (new WaitIndicator())
			{
				if (_isCondo)
				{
					_pXVData.CondoIncludesGarageFinishes = _chkIncludeGarage.Checked;
					_pXVData.CondoIncludesOtherAttachedStructures = _chkIncludeOther.Checked;
				}

				SaveRooms();
			}
		} //SaveData

		/// <summary>
		/// Works in four passes: update each existing room from its row while collecting IDs to
		/// remove, delete those rooms, add rows that have no room yet, then renumber. Deletions
		/// wait until the walk ends, so the loop never removes rooms from the document it is
		/// stepping through, and renumbering runs last so added rooms are numbered too.
		/// </summary>
		private void SaveRooms()
		{
			XVRoomsDoc allRooms = new XVRoomsDoc(_pXVData.XVRooms);
			XVRoomDoc currRoom = new XVRoomDoc();
			GroupMarks rmGroups = new GroupMarks();
			allRooms.MarkAll(rmGroups);
			List<int> garageIDsToDelete = new List<int>();
			List<int> deckIDsToDelete = new List<int>();
			List<int> porchIDsToDelete = new List<int>();
			List<int> poolIDsToDelete = new List<int>();
			List<int> greenhouseSunroomIDsToDelete = new List<int>();
			GroupingType currRoomType;

			// Rooms of other types pass through this walk unchanged.
			if (allRooms.GetFirst(currRoom))
			{
				do
				{
					currRoomType = currRoom.Type;
					if (GroupingRoutines.IsGarageType(currRoomType))
					{
						SaveGarageInfo(ref currRoom, garageIDsToDelete);
					}
					else if (currRoomType == GroupingType.Deck)
					{
						SaveDeckInfo(ref currRoom, deckIDsToDelete);
					}
					else if (currRoomType == GroupingType.Porch)
					{
						SavePorchInfo(ref currRoom, porchIDsToDelete);
					}
					else if (currRoomType == GroupingType.PoolSpa)
					{
						SavePoolInfo(ref currRoom, poolIDsToDelete);
					}
					else if (currRoomType == GroupingType.Sunroom
						|| currRoomType == GroupingType.Greenhouse
						|| currRoomType == GroupingType.ScreenedLanai)
					{
						// SaveGreenhouseSunroomInfo is static, so the container, data object and
						// condo flag are passed in explicitly.
						if (_greenhouseSunroom != null)
						{
							if (_pXVData != null)
							{
								SaveGreenhouseSunroomInfo(ref currRoom, greenhouseSunroomIDsToDelete, _greenhouseSunroom, _pXVData, _pXVData.CondoIncludesOtherAttachedStructures);
							}
						}
					}
				} while (allRooms.GetNext(currRoom, currRoom));
			}

			//Now delete any rooms we don't need anymore.
			DeleteGarages(garageIDsToDelete);
			DeleteDecks(deckIDsToDelete);
			DeletePorches(porchIDsToDelete);
			DeletePools(poolIDsToDelete);
			DeleteGreenhouseSunrooms(greenhouseSunroomIDsToDelete);

			//Finally add any new rooms that we need to.
			AddGarages();
			AddDecks();
			AddPorches();
			AddPools();

			if (_pXVData != null)
			{
				if (_greenhouseSunroom != null)
				{
					AddGreenhouseSunrooms(_pXVData, _greenhouseSunroom, _pXVData.CondoIncludesOtherAttachedStructures);
				}
			}

			//Assign sequence number.
			int deckSeq = 0;
			int porchSeq = 0;
			int poolSeq = 0;
			int greenhouseSunroomSeq = 0;

			if (allRooms.GetFirst(currRoom))
			{
				do
				{
					currRoomType = currRoom.Type;
					if (currRoomType == GroupingType.Deck)
					{
						++deckSeq;
						currRoom.SequenceNum = deckSeq;
					}
					else if (currRoomType == GroupingType.Porch)
					{
						++porchSeq;
						currRoom.SequenceNum = porchSeq;
					}
					else if (currRoomType == GroupingType.PoolSpa)
					{
						++poolSeq;
						currRoom.SequenceNum = poolSeq;
					}
					else if (currRoomType == GroupingType.Sunroom
						|| currRoomType == GroupingType.Greenhouse
						|| currRoomType == GroupingType.ScreenedLanai)
					{
						++greenhouseSunroomSeq;
						currRoom.SequenceNum = greenhouseSunroomSeq;
					}

				}
				while (allRooms.GetNext(currRoom, currRoom));
			}
		}

		/// <summary>
		/// Sets the room's code and description from the group name, the estimate tables' group
		/// code, the ID and the estimate translator.
		/// </summary>
		private static void SetCodeAndDesc(string name, [NotNull] EstData estData, [NotNull] ref XVRoomDoc room, int idValue)
		{
			room.SetCodeAndDesc(name, estData.Xm8Tables.GroupCode, idValue, estData.Translator);
		}

		/// <summary>
		/// Updates an existing garage or carport room from the row keyed by its ID. The room is
		/// queued for deletion when the size is empty or "0", or in condo mode when garage finishes
		/// are excluded; &amp;&amp; binds tighter than ||, so the condo test forms one clause.
		/// Otherwise the style sets type and subtype, the size text is matched back to its index
		/// among the first 16 size tags, and quality, living space, carport walls and storage are
		/// written.
		/// </summary>
		private void SaveGarageInfo([NotNull] ref XVRoomDoc room, [NotNull] List<int> garageIDsToDelete)
		{
			int id = room.ID;
			string garageSize = _garageContainer.GetSizeByKey(id);
			if (garageSize.Length == 0 || garageSize == "0" || _pXVData.IsCondoBWI && !_pXVData.CondoIncludesGarageFinishes)
			{
				garageIDsToDelete.Add(id);
				return;
			}

			string garageStyle = _garageContainer.GetTypeByKey(id);
			string livingSpaceAbove = _garageContainer.GetLivingSpaceExistsAboveByKey(id);
			string name = "";

			string garageTypeCarport = XVRS.CARPORT;
			string garageTypeAttached = XVRS.ATTACHED;
			string garageTypeBasement = XVRS.BASEMENT;

			// A style matching none of the three leaves the room type unchanged and the name
			// empty.
			if (garageStyle == garageTypeCarport)
			{
				room.Type = GroupingType.Carport;
				name = _pXVData.GetGroupNameFromGroupType(GroupingType.Carport);
			}
			else if (garageStyle == garageTypeAttached)
			{
				room.Type = GroupingType.Garage;
				room.GarageSubtype = XVData.xvDataGarageSubTypeTags[0];
				name = _pXVData.GetGroupNameFromGroupType(GroupingType.Garage);
			}
			else if (garageStyle == garageTypeBasement)
			{
				room.Type = GroupingType.Garage;
				room.GarageSubtype = XVData.xvDataGarageSubTypeTags[1];
				name = _pXVData.GetGroupNameFromGroupType(GroupingType.Garage);
			}

			SetCodeAndDesc(name, _pXVData.EstData, ref room, id);
			int size;
			// If no tag matches, RoomSize keeps its previous value.
			for (size = 0; size < 16; ++size)
			{
				if (garageSize == XVData.xvGarageSizeTags[size])
				{
					room.RoomSize = size;
					break;
				}
			}

			// Falls back to quality tag "A" when the structure quality is empty or unknown; the
			// points are then derived from whichever tag is used.
			string qPts = _pXVData.StructQuality;
			if (_pXVData.IsUnknownQualityTag(qPts) || qPts.Length == 0)
			{
				qPts = "A";
			}
			room.RoomQuality = qPts;
			room.RoomQualityPoints = room.GetRoomQualityPointsFromTag(qPts);

			// Text that does not parse leaves the stored value alone; e.g. "25" stores 25.
			int livingSpaceAboveInt;
			if (int.TryParse(livingSpaceAbove, out livingSpaceAboveInt))
			{
				room.PutVarS32("LIVING_SPACE_ABOVE", livingSpaceAboveInt);
			}

			// Carport walls are written both as a room property and as an expert variable, and
			// only when the text parses.
			string carportWallsStr = _garageContainer.GetNumberOfCarportWallsByKey(id);
			int carportWalls;
			if (!string.IsNullOrEmpty(carportWallsStr) && int.TryParse(carportWallsStr, out carportWalls))
			{
				room.CarportWalls = carportWalls;
				room.PutVarS32("NUM_CARPORT_WALLS", carportWalls);
			}

			// An empty storage tag leaves the stored storage answers as they were.
			string builtInStorageTag = _garageContainer.GetBuiltInStorageByKey(id);
			if (!string.IsNullOrEmpty(builtInStorageTag))
			{
				AddCarportStorage(ref room, builtInStorageTag);
			}
		}

		/// <summary>
		/// Makes the chosen storage question the only answered one in its section: the matching tag
		/// is saved with value 100 and every other question's answer is deleted, so a tag matching
		/// no question clears them all.
		/// </summary>
		private void AddCarportStorage([NotNull] ref XVRoomDoc room, [NotNull] string builtInStorageTag)
		{
			#region Make sure the appropriate question is answered and all others (in the same quest section) not answered.
			Questions builtInStorageQuestions = _pXVData.GetQuestions(81);
			int builtInStoargeQuestionCount = builtInStorageQuestions.Count;
			ABPairSet wantedOfSt = new ABPairSet();
			XVData.CreateSectionFilter(wantedOfSt, XVData.xvDataQuestSectTags[81]);

			for (int index = 0; index < builtInStoargeQuestionCount; index++)
			{
				string builtInStorageQuestionTag = builtInStorageQuestions[index].Tag;

				ABPairSet wantedOfA = new ABPairSet();
				ABPair answersFrWfi = new ABPair(builtInStorageQuestionTag, 100);
				XVData.CreateSectionFilter(wantedOfA, XVData.xvDataQuestSectTags[81]);

				if (string.Equals(builtInStorageQuestionTag, builtInStorageTag))
				{
					room.XpertVars.SaveAnswer(wantedOfA, answersFrWfi);
				}
				else
				{
					room.XpertVars.DeleteAnswer(wantedOfA, new ABQuestion(builtInStorageQuestionTag));
				}
			}
			#endregion
		}

		/// <summary>
		/// Updates an existing deck from the row with the same key; a room with no matching row is
		/// left untouched, not deleted, while an excluded condo deck is queued for deletion. The
		/// material is converted from display text back to stored text before AddDeckMaterial,
		/// which matches on stored descriptions, and an empty result skips the material write.
		/// </summary>
		private void SaveDeckInfo([NotNull] ref XVRoomDoc room, [NotNull] List<int> deckIDsToDelete)
		{
			int id = room.ID;
			DeckPatioItem tmpItem = _dckPatioDecksAndBalconies._deckPatioArray.Find(item => item.Key == id);
			if (tmpItem == null)
				return;

			int sqFt = 0;
			int covered = 0;
			int enclosed = 0;
			int deckHeight = 0;
			int deckLevels = 0;
			int deckBenches;

			string userInput;
			string deckMaterial;
			string tmpMaterial;
			string deckShape;

			DeckShapeList deckShapes = new DeckShapeList();
			// Each numeric input is read through its text form and parsed as an int.
			userInput = tmpItem._upDownSquareFeet.Value.ToString();
			if (userInput == string.Empty)
			{
				deckIDsToDelete.Add(id);
				return;
			}
			else
			{
				if (_pXVData.IsCondoBWI && !_pXVData.CondoIncludesOtherAttachedStructures)
				{
					deckIDsToDelete.Add(id);
					return;
				}
				sqFt = int.Parse(userInput);
				deckMaterial = tmpItem.Material;
				tmpMaterial = _pXVWrit.Translator.IHEldaVioDispToReal(deckMaterial, _pXVData.ProfileCode);

				userInput = tmpItem._upDownCovered.Value.ToString();
				covered = int.Parse(userInput);
				userInput = tmpItem._upDownEnclosed.Value.ToString();
				enclosed = int.Parse(userInput);
				deckShape = tmpItem._cmbShape.Text;
				userInput = tmpItem._upDownHeight.Value.ToString();
				deckHeight = int.Parse(userInput);
				userInput = tmpItem._upDownLevels.Value.ToString();
				deckLevels = int.Parse(userInput);
				deckBenches = tmpItem.Benches;
				bool moreDetail = tmpItem.MoreDetail;

				room.TotalSF = sqFt;
				XVData.SaveRoomSize(ref room, sqFt);
				if (tmpMaterial.Length != 0)
				{
					AddDeckMaterial(ref room, tmpMaterial);
				}
				room.Covered = covered;
				room.Enclosed = enclosed;

				// The shape is matched against the three display texts and stored as the
				// xvDataDeckShapes entry at the same index; with no match, the previous shape
				// stays.
				for (int index = 0; index < 3; index++)
				{
					if (deckShape == deckShapes[index].DisplayText)
					{
						room.DeckShape = XVData.xvDataDeckShapes[index];
						break;
					}
				}

				room.DeckHeight = deckHeight;
				room.DeckLevels = deckLevels;
				AddBenches(ref room, deckBenches);

				// Keeps the container's list of decks showing more detail in step with each row's
				// setting, keyed by room ID.
				if (moreDetail)
				{
					_dckPatioDecksAndBalconies.AddKeyToDecksShowingMoreDetailArray(id);
				}
				else
				{
					_dckPatioDecksAndBalconies.RemoveKeyToDecksShowingMoreDetailArray(id);
				}
			}
		}

		/// <summary>
		/// Same rules as SaveDeckInfo without shape, height, levels and benches; AddPorchMaterial
		/// runs even when the converted material is empty.
		/// </summary>
		private void SavePorchInfo([NotNull] ref XVRoomDoc room, [NotNull] List<int> porchIDsToDelete)
		{
			int id = room.ID;
			DeckPatioItem tmpItem = _dckPatioPatiosAndPorches._deckPatioArray.Find(item => item.Key == id);
			if (tmpItem == null)
				return;

			int sqFt = 0;
			int covered = 0;
			int enclosed = 0;

			string userInput;
			string tmpMaterial;
			string porchMaterial;

			userInput = tmpItem._upDownSquareFeet.Value.ToString();
			if (userInput == string.Empty)
			{
				porchIDsToDelete.Add(id);
				return;
			}
			else
			{
				if (_pXVData.IsCondoBWI && !_pXVData.CondoIncludesOtherAttachedStructures)
				{
					porchIDsToDelete.Add(id);
					return;
				}
				sqFt = int.Parse(userInput);
				porchMaterial = tmpItem.Material;
				tmpMaterial = _pXVWrit.Translator.IHEldaVioDispToReal(porchMaterial, _pXVData.ProfileCode);
				userInput = tmpItem._upDownCovered.Value.ToString();
				covered = int.Parse(userInput);
				userInput = tmpItem._upDownEnclosed.Value.ToString();
				enclosed = int.Parse(userInput);

				room.TotalSF = sqFt;
				XVData.SaveRoomSize(ref room, sqFt);
				AddPorchMaterial(ref room, tmpMaterial);
				room.Covered = covered;
				room.Enclosed = enclosed;
			}
		}

		/// <summary>
		/// Looks up the pool row by room ID. No row means the pool was removed, so the room is
		/// queued for deletion; a found but null entry leaves the room as it is; a zero size or a
		/// condo exclusion also queues deletion. Otherwise the size and type answer are written.
		/// </summary>
		private void SavePoolInfo([NotNull] ref XVRoomDoc room, [NotNull] List<int> poolIDsToDelete)
		{
			int id = room.ID;

			PoolItemData poolItemData;
			bool success = _poolControl.GetPoolItemDataByID(id, out poolItemData);
			if (success)
			{
				if (poolItemData == null)
					return;

				if (poolItemData.SquareFootage == 0 || _pXVData.IsCondoBWI && !_pXVData.CondoIncludesOtherAttachedStructures)
				{
					poolIDsToDelete.Add(id);
					return;
				}

				room.TotalSF = poolItemData.SquareFootage;

				SavePoolType(ref room, poolItemData.TypeTag);
			}
			else
			{
				poolIDsToDelete.Add(id);
			}
		}

		/// <summary>
		/// Same one-answer rule as AddCarportStorage, for pool type questions: the matching tag is
		/// saved as 100 and every other answer is deleted.
		/// </summary>
		private void SavePoolType([NotNull] ref XVRoomDoc room, [NotNull] string typeTag)
		{
			Questions poolQuestions = _pXVData.GetQuestions(89);
			ABPairSet wantedOfPool = new ABPairSet();

			int count = poolQuestions.Count;
			XVData.CreateSectionFilter(wantedOfPool, XVData.xvDataQuestSectTags[89]);
			for (int index = 0; index < count; index++)
			{
				string poolQuestionTag = poolQuestions[index].Tag;

				ABPairSet wantedOfA = new ABPairSet();
				ABPair answersFrWfi = new ABPair(poolQuestionTag, 100);
				XVData.CreateSectionFilter(wantedOfA, XVData.xvDataQuestSectTags[89]);

				if (poolQuestionTag == typeTag)
				{
					room.XpertVars.SaveAnswer(wantedOfA, answersFrWfi);
				}
				else
				{
					room.XpertVars.DeleteAnswer(wantedOfA, new ABQuestion(poolQuestionTag));
				}
			}
		}

		/// <summary>
		/// Saves the Greenhouse and/or Sunroom data from the specified XVRooms object.
		/// </summary>
		/// <param name="room">The room.</param>
		/// <param name="greenhouseSunroomIDsToDelete"></param>
		public static void SaveGreenhouseSunroomInfo([NotNull] ref XVRoomDoc room, [NotNull] List<int> greenhouseSunroomIDsToDelete, [NotNull] GreenhouseSunroom greenhouseSunroom, [NotNull] XVData xvData, bool condoIncludesOtherAttachedStructures)
		{
			// Rooms without a matching row are left alone, and a zero size or a condo exclusion
			// queues deletion. Otherwise the row's type text sets room type and name, the size is
			// saved, and only lanais get height and built-over-pool, while greenhouses and
			// sunrooms get the heated flag.
			int id = room.ID;
			GreenhouseSunroomItem tmpItem = greenhouseSunroom._greenhouseSunroomArray.Find(item => item.Key == id);
			if (tmpItem == null)
				return;

			// The size is compared as text, so a value of 0 appears as "0".
			string sqFt = tmpItem.SquareFootage.ToString();
			if (sqFt == string.Empty
				|| sqFt == "0"
				|| xvData.IsCondoBWI
					&& !condoIncludesOtherAttachedStructures)
			{
				greenhouseSunroomIDsToDelete.Add(id);
			}
			else
			{
				string name;
				string roomType = tmpItem.RoomType;
				SaveRoomType(roomType, ref room, xvData, out name);

				SetCodeAndDesc(name, xvData.EstData, ref room, id);
				XVData.SaveRoomSize(ref room, int.Parse(sqFt));
				room.TotalSF = int.Parse(sqFt);

				switch (room.Type)
				{
					case GroupingType.ScreenedLanai:
						room.LanaiHeight = tmpItem.RoomHeight;
						room.BuiltOverPool = tmpItem.BuiltOverPool;
						break;
					case GroupingType.Greenhouse:
					case GroupingType.Sunroom:
						room.Heated = tmpItem.Heated;
						break;
				}
			}
		}

		/// <summary>
		/// Matches the row text against the greenhouse and lanai UI names; anything else, including
		/// an empty string, is saved as a sunroom, mirroring the default in LoadGreenhouseSunroom.
		/// </summary>
		private static void SaveRoomType([NotNull] string roomType, [NotNull] ref XVRoomDoc room, [NotNull] XVData xvData, [NotNull] out string name)
		{
			GroupingRoutines groupingRoutines = new GroupingRoutines();

			if (roomType == groupingRoutines.GetUIName(GroupingType.Greenhouse))
			{
				room.Type = GroupingType.Greenhouse;
				name = xvData.GetGroupNameFromGroupType(GroupingType.Greenhouse);
				return;
			}

			if (roomType == groupingRoutines.GetUIName(GroupingType.ScreenedLanai))
			{
				room.Type = GroupingType.ScreenedLanai;
				name = xvData.GetGroupNameFromGroupType(GroupingType.ScreenedLanai);
				return;
			}

			room.Type = GroupingType.Sunroom;
			name = xvData.GetGroupNameFromGroupType(GroupingType.Sunroom);
		}

		/// <summary>
		/// Removes each queued room from the data object; the delete helpers below do the same per
		/// room kind.
		/// </summary>
		private void DeleteGarages([NotNull] List<int> garageIDsToDelete)
		{
			for (int index = 0; index < garageIDsToDelete.Count; index++)
			{
				_pXVData.DeleteRoom(garageIDsToDelete[index]);
			}
		}

		private void DeleteDecks([NotNull] List<int> deckIDsToDelete)
		{
			for (int index = 0; index < deckIDsToDelete.Count; index++)
			{
				_pXVData.DeleteRoom(deckIDsToDelete[index]);
				_dckPatioDecksAndBalconies.RemoveKeyToDecksShowingMoreDetailArray(deckIDsToDelete[index]); // to clean list of decks with more detail
			}
		}

		private void DeletePorches([NotNull] List<int> porchIDsToDelete)
		{
			for (int index = 0; index < porchIDsToDelete.Count; index++)
			{
				_pXVData.DeleteRoom(porchIDsToDelete[index]);
			}
		}

		private void DeletePools([NotNull] List<int> poolIDsToDelete)
		{
			foreach (int id in poolIDsToDelete)
			{
				_pXVData.DeleteRoom(id);
			}
		}

		private void DeleteGreenhouseSunrooms([NotNull] List<int> greenhouseSunroomIDsToDelete)
		{
			for (int index = 0; index < greenhouseSunroomIDsToDelete.Count; index++)
			{
				_pXVData.DeleteRoom(greenhouseSunroomIDsToDelete[index]);
			}
		}

		/// <summary>
		/// Runs for residential estimates, or for condo ones that include garage finishes. Each row
		/// whose key is -1 and whose size is neither empty nor "0" becomes a new room.
		/// InitializeRoom gets onlyOne and first as true only for the first new room. The room then
		/// takes the next free ID and the same type, size, living space, walls, storage and quality
		/// rules as SaveGarageInfo before it is added.
		/// </summary>
		private void AddGarages()
		{
			if (_pXVData.IsResidential || _pXVData.IsCondoBWI && _pXVData.CondoIncludesGarageFinishes)
			{
				bool onlyOne = true;
				bool first = true;

				XVRoomsDoc rooms = new XVRoomsDoc(_pXVData.XVRooms);
				int garageCount = _garageContainer.GetGarageCount();

				for (int index = 0; index < garageCount; index++)
				{
					int key = _garageContainer.GetKeyByIndex(index);
					// Rows with a real key were updated or deleted during the room walk; -1 marks
					// a row with no room yet.
					if (key == -1)
					{
						string garageSize = _garageContainer.GetSizeByIndex(index);
						if (garageSize != "0" && garageSize.Length > 0)
						{
							string garageType = _garageContainer.GetTypeByIndex(index);
							string livingSpaceAbove = _garageContainer.GetLivingSpaceExistsAboveByIndex(index);

							XVRoomDoc room = new XVRoomDoc();
							room.XVRooms = _pXVData.XVRooms;
							_pXVData.InitializeRoom(room, false, onlyOne, first);
							onlyOne = false;
							first = false;

							// NextAvailID is read for each new room, after the previous one has
							// been added to the same document.
							int id = rooms.NextAvailID;
							room.ID = id;
							string name = "";

							string garageTypeCarport = XVRS.CARPORT;
							string garageTypeAttached = XVRS.ATTACHED;
							string garageTypeBasement = XVRS.BASEMENT;

							if (garageType == garageTypeCarport)
							{
								room.Type = GroupingType.Carport;
								name = _pXVData.GetGroupNameFromGroupType(GroupingType.Carport);
							}
							else if (garageType == garageTypeAttached)
							{
								room.Type = GroupingType.Garage;
								room.GarageSubtype = XVData.xvDataGarageSubTypeTags[0];
								name = _pXVData.GetGroupNameFromGroupType(GroupingType.Garage);
							}
							else if (garageType == garageTypeBasement)
							{
								room.Type = GroupingType.Garage;
								room.GarageSubtype = XVData.xvDataGarageSubTypeTags[1];
								name = _pXVData.GetGroupNameFromGroupType(GroupingType.Garage);
							}

							SetCodeAndDesc(name, _pXVData.EstData, ref room, id);
							int size;
							for (size = 0; size < 16; ++size)
							{
								if (garageSize == XVData.xvGarageSizeTags[size])
								{
									room.RoomSize = size;
									break;
								}
							}

							int livingSpaceAboveInt;
							if (int.TryParse(livingSpaceAbove, out livingSpaceAboveInt))
							{
								room.PutVarS32("LIVING_SPACE_ABOVE", livingSpaceAboveInt);
							}

							string carportWallsStr = _garageContainer.GetNumberOfCarportWallsByIndex(index);
							int carportWalls;
							if (!string.IsNullOrEmpty(carportWallsStr) && int.TryParse(carportWallsStr, out carportWalls))
							{
								room.CarportWalls = carportWalls;
								room.PutVarS32("NUM_CARPORT_WALLS", carportWalls);
							}

							string builtInStorageTag = _garageContainer.GetBuiltInStorageByIndex(index);
							if (!string.IsNullOrEmpty(builtInStorageTag))
							{
								AddCarportStorage(ref room, builtInStorageTag);
							}

							string qPts = _pXVData.StructQuality;
							if (_pXVData.IsUnknownQualityTag(qPts) || qPts.Length == 0)
							{
								qPts = "A";
							}
							room.RoomQuality = qPts;
							room.RoomQualityPoints = room.GetRoomQualityPointsFromTag(qPts);

							rooms.Add(room);
						}
					}
				}
			}
		}

		/// <summary>
		/// Deck version of AddGarages: rows with key -1 and a positive size become Deck rooms
		/// carrying material, covered and enclosed values, shape, height, levels and benches. Here
		/// ID, type and code are set before InitializeRoom, and the new ID goes into the
		/// more-detail list when the row shows more detail.
		/// </summary>
		private void AddDecks()
		{
			if (_pXVData.IsResidential 
				|| (_pXVData.IsCondoBWI && _pXVData.CondoIncludesOtherAttachedStructures))
			{
				bool onlyOne = true;
				bool first = true;
				XVRoomsDoc rooms = new XVRoomsDoc(_pXVData.XVRooms);

				int deckCnt = _dckPatioDecksAndBalconies.GetCount();
				DeckShapeList deckShapes = new DeckShapeList();

				for (int index = 0; index < deckCnt; index++)
				{
					int key = _dckPatioDecksAndBalconies.GetKeyByIndex(index);
					if (key == -1)
					{
						int sqFtg = _dckPatioDecksAndBalconies.GetSFByIndex(index);
						if (sqFtg > 0)
						{
							string rsMaterial = _dckPatioDecksAndBalconies.GetMaterialByIndex(index);
							string tmpMaterial = _pXVWrit.Translator.IHEldaVioDispToReal(rsMaterial, _pXVData.ProfileCode);
							int covered = _dckPatioDecksAndBalconies.GetCoveredByIndex(index);
							int enclosed = _dckPatioDecksAndBalconies.GetEnclosedByIndex(index);
							string rsDeckShape = _dckPatioDecksAndBalconies.GetShapeByIndex(index);
							int averageHeight = _dckPatioDecksAndBalconies.GetAverageHeightByIndex(index);
							int deckLevels = _dckPatioDecksAndBalconies.GetLevelsByIndex(index);
							int benches = _dckPatioDecksAndBalconies.GetBenchesByIndex(index);
							bool moreDetail = _dckPatioDecksAndBalconies.GetMoreDetailByIndex(index);

							XVRoomDoc room = new XVRoomDoc();
							room.XVRooms = _pXVData.XVRooms;
							int id = rooms.NextAvailID;
							room.ID = id;
							room.Type = GroupingType.Deck;
							string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Deck);
							SetCodeAndDesc(name, _pXVData.EstData, ref room, id);

							_pXVData.InitializeRoom(room, false, onlyOne, first);
							onlyOne = false;
							first = false;

							room.TotalSF = sqFtg;
							XVData.SaveRoomSize(ref room, sqFtg);
							if (tmpMaterial.Length != 0)
							{
								AddDeckMaterial(ref room, tmpMaterial);
							}
							room.Covered = covered;
							room.Enclosed = enclosed;

							for (int index2 = 0; index2 < 3; index2++)
							{
								if (rsDeckShape == deckShapes[index2].DisplayText)
								{
									room.DeckShape = XVData.xvDataDeckShapes[index2];
									break;
								}
							}

							room.DeckHeight = averageHeight;
							room.DeckLevels = deckLevels;

							AddBenches(ref room, benches);

							rooms.Add(room);

							if (moreDetail)
							{
								_dckPatioDecksAndBalconies.AddKeyToDecksShowingMoreDetailArray(id);
							}
							else
							{
								_dckPatioDecksAndBalconies.RemoveKeyToDecksShowingMoreDetailArray(id);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves the material question whose stored description equals material with value 100 and
		/// deletes the answers of all others, so at most one deck material stays answered when
		/// descriptions are distinct.
		/// </summary>
		private void AddDeckMaterial([NotNull] ref XVRoomDoc room, [NotNull] string material)
		{
			Questions materialList = _pXVData.GetQuestions(24);
			ABPairSet wantedOfTypes = new ABPairSet();

			int materialCount = materialList.Count;
			XVData.CreateSectionFilter(wantedOfTypes, XVData.xvDataQuestSectTags[24]);
			for (int index = 0; index < materialCount; index++)
			{
				string deckMaterial = materialList[index].Desc;
				string deckMaterialTag = materialList[index].Tag;

				ABPairSet wantedOfA = new ABPairSet();
				ABPair answersFrWfi = new ABPair(deckMaterialTag, 100);
				XVData.CreateSectionFilter(wantedOfA, XVData.xvDataQuestSectTags[24]);

				// The material is matched on the stored description, not the display text. That is
				// why callers convert display text with IHEldaVioDispToReal first.
				if (deckMaterial == material)
				{
					room.XpertVars.SaveAnswer(wantedOfA, answersFrWfi);
				}
				else
				{
					room.XpertVars.DeleteAnswer(wantedOfA, new ABQuestion(deckMaterialTag));
				}
			}
		} //AddDeckMaterial

		/// <summary>
		/// Removes the previous bench answer and saves a "BIB" answer holding the bench count under
		/// section 27's filter; nothing is written when that section tag is empty. LoadDecks reads
		/// the count back from the same question and filter.
		/// </summary>
		private static void AddBenches([NotNull] ref XVRoomDoc room, int benches)
		{
			ABPairSet wantedOfB = new ABPairSet();
			string deckBibTag = XVData.xvDataQuestSectTags[27];
			XVData.CreateSectionFilter(wantedOfB, XVData.xvDataQuestSectTags[27]);
			
			if (!string.IsNullOrEmpty(deckBibTag))
			{
				room.XpertVars.DeleteAnswer(wantedOfB, new ABQuestion(deckBibTag));

				ABPairSet wantedSt = new ABPairSet();
				ABPair answer = new ABPair("BIB", benches);
				XVData.CreateSectionFilter(wantedSt, deckBibTag);
				room.XpertVars.SaveAnswer(wantedSt, answer);
			}
		}

		/// <summary>
		/// Porch version of AddDecks: rows with key -1 and a positive size become Porch rooms with
		/// size, material converted back to stored text, and covered and enclosed values.
		/// </summary>
		private void AddPorches()
		{
			if (_pXVData.IsResidential 
				|| (_pXVData.IsCondoBWI && _pXVData.CondoIncludesOtherAttachedStructures))
			{
				bool onlyOne = true;
				bool first = true;

				XVRoomsDoc rooms = new XVRoomsDoc(_pXVData.XVRooms);
				int count = _dckPatioPatiosAndPorches.GetCount();

				for (int index = 0; index < count; index++)
				{
					int key = _dckPatioPatiosAndPorches.GetKeyByIndex(index);
					if (key == -1)
					{
						int sqFtg = _dckPatioPatiosAndPorches.GetSFByIndex(index);
						if (sqFtg > 0)
						{
							string rsMaterial = _dckPatioPatiosAndPorches.GetMaterialByIndex(index);
							int covered = _dckPatioPatiosAndPorches.GetCoveredByIndex(index);
							int enclosed = _dckPatioPatiosAndPorches.GetEnclosedByIndex(index);

							XVRoomDoc room = new XVRoomDoc();
							room.XVRooms = _pXVData.XVRooms;
							int id = rooms.NextAvailID;

							room.ID = id;
							room.Type = GroupingType.Porch;
							string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Porch);
							SetCodeAndDesc(name, _pXVData.EstData, ref room, id);

							_pXVData.InitializeRoom(room, false, onlyOne, first);
							onlyOne = false;
							first = false;

							room.TotalSF = sqFtg;
							XVData.SaveRoomSize(ref room, sqFtg);
							AddPorchMaterial(ref room, _pXVWrit.Translator.IHEldaVioDispToReal(rsMaterial, _pXVData.ProfileCode));
							room.Covered = covered;
							room.Enclosed = enclosed;

							rooms.Add(room);
						}
					}
				}
			}
		}

		/// <summary>
		/// Porch counterpart of AddDeckMaterial: the question whose stored description equals
		/// material is saved as 100 and all others are deleted.
		/// </summary>
		private void AddPorchMaterial([NotNull] ref XVRoomDoc room, string material)
		{
			Questions materialList = _pXVData.GetQuestions(37);
			ABPairSet wantedOfTypes = new ABPairSet();

			int materialCount = materialList.Count;
			XVData.CreateSectionFilter(wantedOfTypes, XVData.xvDataQuestSectTags[37]);
			for (int index = 0; index < materialCount; index++)
			{
				string porchMaterial = materialList[index].Desc;
				string porchMaterialTag = materialList[index].Tag;

				ABPairSet wantedOfA = new ABPairSet();
				ABPair answersFrWfi = new ABPair(porchMaterialTag, 100);
				XVData.CreateSectionFilter(wantedOfA, XVData.xvDataQuestSectTags[37]);

				if (porchMaterial == material)
				{
					room.XpertVars.SaveAnswer(wantedOfA, answersFrWfi);
				}
				else
				{
					room.XpertVars.DeleteAnswer(wantedOfA, new ABQuestion(porchMaterialTag));
				}
			}
		}

		/// <summary>
		/// Adds a PoolSpa room for every entry the pool control reports as new, giving each the
		/// next free ID, its size and its type answer; this method applies no size check of its
		/// own.
		/// </summary>
		private void AddPools()
		{
			if (_pXVData.IsResidential
				|| _pXVData.IsCondoBWI && _pXVData.CondoIncludesOtherAttachedStructures)
			{
				bool onlyOne = true;
				bool first = true;

				XVRoomsDoc rooms = new XVRoomsDoc(_pXVData.XVRooms);

				List<PoolItemData> poolItemDataList = _poolControl.GetPoolItemDataToAdd();
				foreach (PoolItemData pool in poolItemDataList)
				{
					int id = rooms.NextAvailID;
					int sqFtg = pool.SquareFootage;

					XVRoomDoc room = new XVRoomDoc();
					room.XVRooms = _pXVData.XVRooms;
					room.ID = id;
					room.Type = GroupingType.PoolSpa;
					room.TotalSF = sqFtg;
					
					string name = _pXVData.GetGroupNameFromGroupType(GroupingType.PoolSpa);
					SetCodeAndDesc(name, _pXVData.EstData, ref room, id);

					_pXVData.InitializeRoom(room, false, onlyOne, first);
					onlyOne = false;
					first = false;

					XVData.SaveRoomSize(ref room, sqFtg);
					SavePoolType(ref room, pool.TypeTag);

					rooms.Add(room);
				}
			}
		}

		/// <summary>
		/// Save the data into the XVRooms document.
		/// </summary>
		public static void AddGreenhouseSunrooms([NotNull] XVData xvData, [NotNull] GreenhouseSunroom greenhouseSunroom, bool condoIncludesOtherAttachedStructures)
		{
			// Skips everything only in condo mode without other structures, with no residential
			// check. Rows with key -1 and a positive size become rooms whose type comes from
			// SaveRoomType, getting lanai height and built-over-pool, or the heated flag,
			// according to that type.
			if (xvData.IsCondoBWI && !condoIncludesOtherAttachedStructures)
				return;

			bool onlyOne = true;
			bool first = true;

			XVRoomsDoc rooms = new XVRoomsDoc(xvData.XVRooms);
			int count = greenhouseSunroom.GetCount();
			for (int index = 0; index < count; index++)
			{
				int key = greenhouseSunroom.GetKeyByIndex(index);
				if (key == -1)
				{
					int sqFtg = greenhouseSunroom.GetSFByIndex(index);
					if (sqFtg > 0)
					{
						string rsRoomType = greenhouseSunroom.GetRoomTypeByIndex(index);

						XVRoomDoc room = new XVRoomDoc();
						room.XVRooms = xvData.XVRooms;
						int id = rooms.NextAvailID;
						room.ID = id;

						string name;
						SaveRoomType(rsRoomType, ref room, xvData, out name);
						SetCodeAndDesc(name, xvData.EstData, ref room, id);

						xvData.InitializeRoom(room, false, onlyOne, first);
						onlyOne = false;
						first = false;

						room.TotalSF = sqFtg;
						switch (room.Type)
						{
							case GroupingType.ScreenedLanai:
								room.LanaiHeight = greenhouseSunroom.GetRoomHeightByIndex(index);
								room.BuiltOverPool = greenhouseSunroom.GetBuiltOverPoolByIndex(index);
								break;
							case GroupingType.Greenhouse:
							case GroupingType.Sunroom:
								room.Heated = greenhouseSunroom.GetHeatedByIndex(index);
								break;
						}

						XVData.SaveRoomSize(ref room, sqFtg);
						rooms.Add(room);
					}
				}
			}
		}

		/// <summary>
		/// True when more lanais are marked built over a pool than pool rows exist; e.g. 1 pool and
		/// 2 such lanais gives true, and 2 pools with 1 lanai gives false.
		/// </summary>
		private bool ArePoolsAndLanaisMismatched()
		{
			int poolCount = _poolControl.GetPoolItemCount();
			int lanaiCount = _greenhouseSunroom.GetBuiltOverPoolCount();
			return poolCount < lanaiCount;
		}

		public PageErrorInfo ValidatePage(int pageID)
		{
			PageErrorInfo errInfo = null;

			return errInfo;
		}

		/// <summary>
		/// Set the focus control by it's name.
		/// </summary>
		public void SetFocusControl()
		{
			// Looks up the name saved by the focus handlers among the direct children of this
			// control's first child, the card, and focuses the first match; deeper controls are
			// not searched, and no match leaves focus unchanged. Requires this control to have at
			// least one child.
			string controlName = _pXVWrit.GetFocusControlName();
			Control[] tmpControls = new Control[1];
			this.Controls.CopyTo(tmpControls, 0);
			Control tmpControl = tmpControls[0];
			int count = tmpControl.Controls.Count;
			Control[] childTemp = new Control[count];
			tmpControl.Controls.CopyTo(childTemp, 0);

			for (int index = 0; index < count; index++)
			{
				Control current = childTemp[index];
				string ControlName = current.Name;
                if (ControlName == controlName)
                {
                    current.Focus();
                    return;
                }
            }
		}

		#region Disposes
		/// <summary>
		/// Clean up any resources used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// When disposing, detaches the handlers added in Initialize from each child, disposes
			// it and nulls the field, skipping fields that are already null. Removing with a new
			// delegate works because delegates compare equal by target and method.
			if (disposing)
			{
				if (_garageContainer != null)
				{
					_garageContainer.SizeChanged -= new EventHandler(GarageChangedSize);
					_garageContainer.GotFocus -= new EventHandler(GaragesGotFocus);

					_garageContainer.Dispose();
					_garageContainer = null;
				}

				if (_dckPatioDecksAndBalconies != null)
				{
					_dckPatioDecksAndBalconies.SizeChanged -= new EventHandler(DecksPorchesSizeChanged);
					_dckPatioDecksAndBalconies.GotFocus -= new EventHandler(DecksAndBalconiesGotFocus);

					_dckPatioDecksAndBalconies.Dispose();
					_dckPatioDecksAndBalconies = null;
				}

				if (_dckPatioPatiosAndPorches != null)
				{
					_dckPatioPatiosAndPorches.SizeChanged -= new EventHandler(DecksPorchesSizeChanged);
					_dckPatioPatiosAndPorches.GotFocus -= new EventHandler(PatiosAndPorchesGotFocus);

					_dckPatioPatiosAndPorches.Dispose();
					_dckPatioPatiosAndPorches = null;
				}

				if (_poolControl != null)
				{
					_poolControl.PoolItemControlChanged -= new VoidDelegate(PoolItemControlChanged);
					_poolControl.PoolItemCheckPoolsAndLanais -= new VoidDelegate(SetPromptForPoolLanaiMismatch);
					_poolControl.PoolItemShowPoolLanaiMismatchDialog -= new VoidDelegate(ShowPoolLanaiMismatchDialog);
					_poolControl.PoolItemControlAddRemovedClicked -= new VoidDelegate(PoolItemControlAddRemovedClicked);

					_poolControl.Dispose();
					_poolControl = null;
				}

				if (_greenhouseSunroom != null)
				{
					_greenhouseSunroom.SizeChanged -= new EventHandler(GreenhouseSunroomsSizeChanged);
					_greenhouseSunroom.GotFocus -= new EventHandler(GreenhouseSunroomGotFocus);
					_greenhouseSunroom.GreenhouseSunroomItemCheckPoolsAndLanais -= new VoidDelegate(SetPromptForPoolLanaiMismatch);
					_greenhouseSunroom.GreenhouseSunroomItemShowPoolLanaiMismatchDialog -= new VoidDelegate(ShowPoolLanaiMismatchDialog);

					_greenhouseSunroom.Dispose();
					_greenhouseSunroom = null;
				}
			}

			base.Dispose(disposing);
		}
		#endregion
	}
}
