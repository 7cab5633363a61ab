/*
 * A Windows Forms control that shows an estimate's rooms in four room pickers and moves room
 * records between those pickers and the estimate's room collection. The pickers are kitchens,
 * bathrooms, bedrooms and a collapsible set of additional room types. Initialize must run first:
 * it stores the data and writer objects and fills the shared size and quality name lists that
 * LoadData passes into each picker item. LoadData builds or clears the items, counts each stored
 * room into a cell by key and size slot, marks a group "mixed" when its rooms' qualities differ,
 * and then snapshots each group's quality text. SaveData reverses this: it tallies stored rooms,
 * deletes those numbered beyond the picker count, pushes a single chosen group quality onto them,
 * and adds new rooms for any shortfall. While _onLoad is set, the change handlers neither mark the
 * estimate changed nor flag room types as edited, and every height change restacks the pickers and
 * notifies the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

using XV;
using Core.Data.Estimation;

using Core.UI;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Writer;
using Ixrerio.Busi.EstimateData;

namespace XV.UI.Residential
{
	public class RoomsSection : UserControl, IPickListResizable
	{
		#region Member Fields
		
		/// <summary>
		/// Gap in pixels that ShowAdditionalRooms leaves between the additional-rooms picker and
		/// the more/less button; AdjustHeights later replaces it with its own 4-pixel spacing
		/// whenever it runs.
		/// </summary>
		private const int HEIGHT_ADJUSTMENT = 8;
		/// <summary>
		/// Copied from the estimate data at the start of each LoadData. It decides whether the
		/// condo include panel is shown, where the room-type panel starts in AdjustHeights, and
		/// whether SaveData writes the three include flags and removes rooms that do not apply to
		/// condos.
		/// </summary>
		private bool _isCondo;
		/// <summary>
		/// Estimate data set by Initialize. Every load, save, validation and mixed-quality rule
		/// reads or writes rooms through it, so no other method may run before Initialize has
		/// stored it.
		/// </summary>
		private XVDataRes _pXVData;
		/// <summary>
		/// Writer object set by Initialize. It supplies navigation, change marking, the
		/// focus-section and focus-name bookkeeping, the read-only state, the results-page flag and
		/// the Translator used to turn quality descriptions into the names shown in the combos.
		/// </summary>
		private XVWriterRes _pXVWrit;
		/// <summary>
		/// Display names for the four size slots. The field is static, so every instance shares one
		/// array. FillRoomSizeArray writes slots 0 to 3 and the array is handed to each non-bath
		/// picker item as it is built.
		/// </summary>
		private static string[] _roomSizeUINames = new string[4];
		/// <summary>
		/// Display names for the four bath kinds. The slots are indexed the same way that bath
		/// rooms are placed on load and tallied on save, and the array is handed only to the bath
		/// item.
		/// </summary>
		private static string[] _bathroomSizeUINames = new string[4];
		/// <summary>
		/// Names offered in every quality combo. Slot 0 holds the mixed entry, so the array's
		/// length is one more than the number of qualities. It is static and is filled on the first
		/// Initialize only.
		/// </summary>
		private static string[] _roomQualityUINames;
		/// <summary>
		/// Source of the plural database names used as picker item keys and of the plural display
		/// names used in the summary label.
		/// </summary>
		private readonly GroupingRoutines _groupingRoutines = new GroupingRoutines();
		/// <summary>
		/// Display name of the default quality, derived by SetDefaultQuality from the estimate's
		/// structure quality and passed to every picker and to each item built afterwards.
		/// </summary>
		private string _defaultRoomQuality;
		/// <summary>
		/// One four-slot tally per room group, indexed by size slot, or by bath kind for the bath
		/// tally. DeleteRooms counts the surviving stored rooms into these tallies, and AddRooms
		/// reads them back to know where new sequence numbers must start.
		/// </summary>
		private static int[] _kitchenRoomCounts = new int[4];
		private static int[] _bathroomRoomCounts = new int[4];
		private static int[] _bedroomRoomCounts = new int[4];
		private static int[] _livingRoomCounts = new int[4];
		private static int[] _diningRoomCounts = new int[4];
		private static int[] _familyRoomCounts = new int[4];
		private static int[] _laundryRoomCounts = new int[4];
		private static int[] _utilityRoomCounts = new int[4];
		private static int[] _foyerRoomCounts = new int[4];
		private static int[] _hallwayRoomCounts = new int[4];
		private static int[] _nookRoomCounts = new int[4];
		private static int[] _walkinRoomCounts = new int[4];
		private static int[] _sportCourtRoomCounts = new int[4];
		private static int[] _denRoomCounts = new int[4];
		private static int[] _libraryRoomCounts = new int[4];
		private static int[] _pantryRoomCounts = new int[4];
		/// <summary>
		/// Quality combo text per picker item, read once at the end of each load. The bath value
		/// stands for all four bath kinds, and living and family rooms keep separate values even
		/// though they share one grouping type.
		/// </summary>
		private string _kitchenQualityUINameWhenLoaded;
		private string _bedroomQualityUINameWhenLoaded;
		private string _bathroomQualityUINameWhenLoaded;
		private string _familyRoomQualityUINameWhenLoaded;
		private string _livingQualityUINameWhenLoaded;
		private string _utilityQualityUINameWhenLoaded;
		private string _hallQualityUINameWhenLoaded;
		private string _diningQualityUINameWhenLoaded;
		private string _entryQualityUINameWhenLoaded;
		private string _laundryQualityUINameWhenLoaded;
		private string _nookQualityUINameWhenLoaded;
		private string _walkInQualityUINameWhenLoaded;
		private string _sportCourtQualityUINameWhenLoaded;
		private string _denQualityUINameWhenLoaded;
		private string _libraryQualityUINameWhenLoaded;
		private string _pantryQualityUINameWhenLoaded;
		/// <summary>
		/// First-room flags used by CheckForMixedQuality, one per group. A flag is true while no
		/// room of that group has been read in the current load, and it turns false after the first
		/// room. ResetFirstQualityValues sets them all back to true.
		/// </summary>
		private bool _kitchenFirstQuality;
		private bool _bathroomFirstQuality;
		private bool _bedroomFirstQuality;
		private bool _livingFirstQuality;
		private bool _diningFirstQuality;
		private bool _familyFirstQuality;
		private bool _laundryFirstQuality;
		private bool _utilityFirstQuality;
		private bool _foyerFirstQuality;
		private bool _hallwayFirstQuality;
		private bool _nookFirstQuality;
		private bool _walkinFirstQuality;
		private bool _sportCourtFirstQuality;
		private bool _denFirstQuality;
		private bool _libraryFirstQuality;
		private bool _pantryFirstQuality;
		/// <summary>
		/// Set true at the end of the first LoadData. It chooses between building the picker items
		/// and merely clearing their values. It also keeps Initialize from refilling the static
		/// size and quality lists.
		/// </summary>
		private bool _initialized;
		/// <summary>
		/// Raised at the start of LoadData and lowered only after every picker value and combo text
		/// has been set. Each change handler and SetChanged test it before recording anything as a
		/// user edit.
		/// </summary>
		private bool _onLoad;
		/// <summary>
		/// True from Initialize until the first SaveData. While it stays true and the results page
		/// has not been seen, an empty home gets no error icon on the card.
		/// </summary>
		private bool _firstTime;
		
		#endregion

		#region Control Fields

#pragma warning disable 0649
		/// <summary>
		/// The card that hosts every other control. The error provider anchors its icon here, and
		/// SetFocusControl expects it to be this control's only child.
		/// </summary>
		public Core.UI.Card _crdRooms;
		/// <summary>
		/// Toggles between showing the additional-rooms picker and showing only the summary label.
		/// Its MoreDetail value starts true in the designer, and hiding follows from MoreDetail
		/// being true.
		/// </summary>
		private MoreLessDetailButton _mrlsAdditionalRooms;
		private LinkLabel _lblFinishAndFeatures;
		/// <summary>
		/// Comma-separated list of the nonzero additional room counts, shown in place of the
		/// additional-rooms picker while that picker is hidden.
		/// </summary>
		private Label _lblAdditionalRoomsSummary;
		private RoomSelector _rmsKitchens;
		private RoomSelector _rmsBathrooms;
		private RoomSelector _rmsBedrooms;
		/// <summary>
		/// Holds thirteen items, from living rooms through pantries, added by
		/// PopulateAdditionalRooms. The family rooms item shares the living-room grouping type and
		/// is reached by the key "Family Rooms".
		/// </summary>
		private RoomSelector _rmsAdditionalRooms;
		/// <summary>
		/// Shows the no-rooms error on the card. ShowHideErrorIcon sets or clears it, and
		/// ValidatePage can only set it.
		/// </summary>
		public ErrorProvider _epRooms;
		/// <summary>
		/// Shown only for condos. AdjustHeights starts the room-type panel at its bottom when it is
		/// shown, and at its top when it is hidden.
		/// </summary>
		private Panel _pnlCondoIncludes;
		private Panel _pnlRoomTypes;
		private Label _lblCondoIncludesInstructions;
		private CheckBox _chkIncludeAppliances;
		private CheckBox _chkIncludeCabinets;
		private CheckBox _chkIncludePlumbingFixtures;
		/// <summary>
		/// Opens the default room sizes dialog; it is wired in the designer rather than in
		/// WireUpEventHandlers.
		/// </summary>
		private LinkLabel _lnkDefaultRoomSizes;
		private IContainer components;

		#endregion Control Fields

		#region Event Declarations

		/// <summary>
		/// Raised from OnRoomsSectionGotFocus when a picker or the more/less button gains focus.
		/// The focused control is passed on as the sender rather than this section.
		/// </summary>
		public event EventHandler RoomsSectionGotFocus;
		/// <summary>
		/// Raised after each relayout caused by a picker height change or by the more/less toggle,
		/// so the host can react once the final height is known.
		/// </summary>
		public event EventHandler RoomsSizeChangedEvent;
		/// <summary>
		/// Raised at the start of the more/less toggle, with this control as sender.
		/// </summary>
		public event PicklistStartResizeEventHandler PicklistStartResize;
		/// <summary>
		/// Raised at the end of the more/less toggle, with the finish-and-features link passed as
		/// the sender object.
		/// </summary>
		public event PicklistFinishResizeEventHandler PicklistFinishResize;

		#endregion Event Declarations

		#region Construction

		/// <summary>
		/// Builds the designer controls, applies LanguageReplacer to them and sizes the more/less
		/// button to its captions. No estimate data is touched here, so Initialize and LoadData
		/// must follow before the control shows any rooms.
		/// </summary>
		public RoomsSection()
		{
			// Reduce flicker by using double buffering
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();

			// Runs after InitializeComponent, so every control it receives already exists; the
			// button captions are assigned afterwards and are not affected by it.
			LanguageReplacer.Replace(this);

			// These XVRS captions replace the designer's "Less" and "More" text, so the widths
			// measured next are those of the texts actually shown.
			_mrlsAdditionalRooms.TextLess = XVRS.LESS;
			_mrlsAdditionalRooms.TextMore = XVRS.MORE;

			int width = 0;
			int moreWidth = TextRenderer.MeasureText(_mrlsAdditionalRooms.TextLess, _mrlsAdditionalRooms.Font).Width;
			int lessWidth = TextRenderer.MeasureText(_mrlsAdditionalRooms.TextMore, _mrlsAdditionalRooms.Font).Width;
			// The button is widened to fit the longer of its two captions plus room for the image,
			// so toggling the text never clips it.
			width = Math.Max(moreWidth, lessWidth) + 27;
			// Example: captions measuring 40 and 34 pixels give a button 40 + 27 = 67 pixels wide.
			_mrlsAdditionalRooms.Width = width;

			// The summary label starts 4 pixels right of the resized button, so it follows
			// whatever width the captions produced.
			_lblAdditionalRoomsSummary.Left = _mrlsAdditionalRooms.Right + 4;
		}

		/// <summary>
		/// Stores the data and writer objects and prepares the pickers. It must run before
		/// LoadData, which reads both objects. It also sets _firstTime again, so the no-rooms icon
		/// is held back until the next save.
		/// </summary>
		public void Initialize(XVDataRes xvData, XVWriterRes xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_firstTime = true;

			// A height change in any picker leads to a full restack through AdjustHeights,
			// followed by RoomsSizeChangedEvent.
			_rmsKitchens.SizeChanged += new EventHandler(KitchensSizeChanged);
			_rmsBedrooms.SizeChanged += new EventHandler(BedroomsSizeChanged);
			_rmsBathrooms.SizeChanged += new EventHandler(BathroomsSizeChanged);
			_rmsAdditionalRooms.SizeChanged += new EventHandler(AdditionalRoomsSizeChanged);
			// These focus handlers mark the section as focused. WireUpEventHandlers later adds a
			// second handler to the same controls that records the focused control's name, so both
			// handlers run on each focus.
			_mrlsAdditionalRooms.GotFocus += new EventHandler(MoreLessAdditionalRoomsGotFocus);
			_rmsAdditionalRooms.GotFocus += new EventHandler(AdditionalRoomsGotFocus);
			_rmsBathrooms.GotFocus += new EventHandler(BathroomsGotFocus);
			_rmsBedrooms.GotFocus += new EventHandler(BedroomsGotFocus);
			_rmsKitchens.GotFocus += new EventHandler(KitchensGotFocus);

			// The icon is aligned to the card's top-left corner before the negative padding below
			// shifts it.
			_epRooms.SetIconAlignment(_crdRooms, ErrorIconAlignment.TopLeft);
			// A negative padding as wide as the bold title text moves the error icon left, back
			// over the start of the card's title.
			_epRooms.SetIconPadding(_crdRooms, (-1 * TextRenderer.MeasureText(_crdRooms.Text, new Font(_crdRooms.Font.FontFamily, 12f, FontStyle.Bold)).Width));

			// The size and quality lists are static and filled only once; a later Initialize keeps
			// what the first call stored.
			if (_initialized != true)
			{
				// These calls read _pXVData and _pXVWrit, so they must follow the two assignments
				// at the top of this method.
				FillRoomSizeArray();
				FillBathroomSizeArray();
				FillRoomQualityArray();
			}

			// Sets every per-group first-room flag to true, so a first LoadData starts
			// mixed-quality detection fresh without calling ClearRoomSelectorsValues.
			ResetFirstQualityValues();

			// Per-room qualities are offered for residential estimates whose settings allow a
			// user-defined overall quality, and always for condos.
			bool allowRoomQualities = (_pXVData.IsResidential && _pXVData.Settings.ResAllowUserDefinedOverallQuality) || _pXVData.IsCondoBWI;
			
			// The same rule applies to all four pickers, so they either all offer per-room quality
			// or none do.
			_rmsKitchens.AllowQuality = allowRoomQualities;
			_rmsBathrooms.AllowQuality = allowRoomQualities;
			_rmsBedrooms.AllowQuality = allowRoomQualities;
			_rmsAdditionalRooms.AllowQuality = allowRoomQualities;

			// Runs after AllowQuality is set and after the quality list is filled, then pushes one
			// default quality name into all four pickers.
			SetDefaultQuality();
		}

		#endregion Construction

		#region Events

		/// <summary>
		/// The focus handlers for the button and the four pickers all forward to
		/// OnRoomsSectionGotFocus, so the writer treats the whole section as focused whichever part
		/// gained focus.
		/// </summary>
		private void MoreLessAdditionalRoomsGotFocus(object sender, EventArgs e)
		{
			OnRoomsSectionGotFocus(sender, e);
		}

		private void AdditionalRoomsGotFocus(object sender, EventArgs e)
		{
			OnRoomsSectionGotFocus(sender, e);
		}

		private void BathroomsGotFocus(object sender, EventArgs e)
		{
			OnRoomsSectionGotFocus(sender, e);
		}

		private void BedroomsGotFocus(object sender, EventArgs e)
		{
			OnRoomsSectionGotFocus(sender, e);
		}

		private void KitchensGotFocus(object sender, EventArgs e)
		{
			OnRoomsSectionGotFocus(sender, e);
		}

		/// <summary>
		/// LoadData calls this with the inverse of the writer's read-only flag, so the condo
		/// checkboxes and all four pickers follow that flag.
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			_pnlCondoIncludes.Enabled = enabled;

			_rmsAdditionalRooms.SetEnabled(enabled);
			_rmsBathrooms.SetEnabled(enabled);
			_rmsBedrooms.SetEnabled(enabled);
			_rmsKitchens.SetEnabled(enabled);

			// The finish link and more/less button stay enabled even in read-only mode, so the
			// details can still be viewed.
			_lblFinishAndFeatures.Enabled = true;
			_mrlsAdditionalRooms.Enabled = true;
		}

		/// <summary>
		/// Raises RoomsSizeChangedEvent with this control as sender, and does nothing when no
		/// handler is attached.
		/// </summary>
		private void OnRoomsSizeChanged()
		{
			if (RoomsSizeChangedEvent != null)
			{
				RoomsSizeChangedEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises PicklistStartResize with this control as sender, if anyone listens.
		/// </summary>
		private void OnPicklistStartResize()
		{
			if (PicklistStartResize != null)
			{
				PicklistStartResize(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises PicklistFinishResize, using the passed object as the sender instead of this
		/// control.
		/// </summary>
		private void OnPicklistFinishResize(object visibleObject)
		{
			if (PicklistFinishResize != null)
			{
				PicklistFinishResize(visibleObject, new EventArgs());
			}
		}

		/// <summary>
		/// Each picker's size handler performs the same two steps. The restack comes first, so
		/// listeners to RoomsSizeChangedEvent see this control's final height.
		/// </summary>
		private void KitchensSizeChanged(object sender, EventArgs e)
		{
			AdjustHeights();
			OnRoomsSizeChanged();
		}

		private void BedroomsSizeChanged(object sender, EventArgs e)
		{
			AdjustHeights();
			OnRoomsSizeChanged();
		}

		private void BathroomsSizeChanged(object sender, EventArgs e)
		{
			AdjustHeights();
			OnRoomsSizeChanged();
		}

		private void AdditionalRoomsSizeChanged(object sender, EventArgs e)
		{
			AdjustHeights();
			OnRoomsSizeChanged();
		}

		/// <summary>
		/// Sets the additional-rooms picker's visibility and places the button, the summary and the
		/// link around it. LoadData passes MoreDetail, which is true there, so the hidden branch is
		/// the one taken on load. When the picker is hidden, both the control and the card shrink
		/// to the link; when it is shown, only the card height is set.
		/// </summary>
		public void InitializeRoomsSection(bool hideAdditionalRooms)
		{
			if (hideAdditionalRooms == true)
			{
				HideAdditionalRooms();
			}
			else
			{
				ShowAdditionalRooms();
			}

			if (_rmsAdditionalRooms.Visible)
			{
				_mrlsAdditionalRooms.Top = _rmsAdditionalRooms.Bottom + 4;
				_lblFinishAndFeatures.Top = _mrlsAdditionalRooms.Bottom + 4;
			}
			else
			{
				// With the picker hidden, the summary takes the button's row and the link is
				// placed 4 pixels below the summary.
				_lblAdditionalRoomsSummary.Top = _mrlsAdditionalRooms.Top;
				_lblFinishAndFeatures.Top = _lblAdditionalRoomsSummary.Bottom + 4;
			}

			// The card is sized to end 4 pixels below the link, whichever branch placed the link.
			_crdRooms.Height = _lblFinishAndFeatures.Bottom + 4;

			if (_rmsAdditionalRooms.Visible == false)
			{
				this.Height = _lblFinishAndFeatures.Bottom + 4;
				_crdRooms.Height = this.Height;
			}
		}

		/// <summary>
		/// Recomputes every vertical position from the kitchens picker down, so it can be called
		/// after any picker changes height. Example: kitchens ending at 76 put bathrooms at 80; a
		/// bathrooms picker 72 high then ends at 152, so bedrooms start at 156.
		/// </summary>
		public void AdjustHeights()
		{
			if (_isCondo == true)
			{
				// For condos, the room-type panel starts below the include checkboxes; otherwise
				// it takes the hidden panel's place.
				_pnlRoomTypes.Top = _pnlCondoIncludes.Bottom;
			}
			else
			{
				_pnlRoomTypes.Top = _pnlCondoIncludes.Top;
			}

			// The pickers can change height, so each one is stacked 4 pixels below the one before
			// it, top to bottom.
			_rmsBathrooms.Top = _rmsKitchens.Bottom + 4;

			_rmsBedrooms.Top = _rmsBathrooms.Bottom + 4;
	
			// The button and the additional-rooms picker are stacked even while the picker is
			// hidden, so the picker always has a position ready when it is shown again.
			_mrlsAdditionalRooms.Top = _rmsBedrooms.Bottom + 4;
            _rmsAdditionalRooms.Top = _mrlsAdditionalRooms.Bottom + 4;

			int panelHeight = (_rmsAdditionalRooms.Bottom + 4);
			// In MoreDetail mode the panel ends at the summary label rather than at the
			// additional-rooms picker.
			if (_mrlsAdditionalRooms.MoreDetail)
			{
				panelHeight = _lblAdditionalRoomsSummary.Bottom;
			}
			// Example: a picker bottom of 400 gives panelHeight 404 and a panel 408 high. In
			// MoreDetail mode the same 4 pixels are added below the summary label instead.
			_pnlRoomTypes.Height = panelHeight + 4;

			// The link, the card and this control each end 4 pixels below the one before, so the
			// control's height follows the panel.
			_lblFinishAndFeatures.Top = _pnlRoomTypes.Bottom + 4;
			_crdRooms.Height = _lblFinishAndFeatures.Bottom + 4;
			this.Height = _crdRooms.Bottom + 4;
		}

		/// <summary>
		/// The button's MoreDetail value decides the direction: false shows the picker and true
		/// hides it. A relayout and a size-change notice always follow.
		/// </summary>
		private void ShowHideAdditionalRooms()
		{
			if (_mrlsAdditionalRooms.MoreDetail == false)
			{
				ShowAdditionalRooms();
			}
			else
			{
				HideAdditionalRooms();
			}

			AdjustHeights();
			OnRoomsSizeChanged();
		}

		/// <summary>
		/// Hides the picker and shows the summary in its place. The tab order leaves the picker
		/// out, so tabbing goes from bedrooms to the button and then to the link.
		/// </summary>
		private void HideAdditionalRooms()
		{
			_rmsAdditionalRooms.Visible = false;

			_rmsKitchens.TabIndex = 0;
			_rmsBathrooms.TabIndex = 1;
			_rmsBedrooms.TabIndex = 2;
			_mrlsAdditionalRooms.TabIndex = 3;
			_lblFinishAndFeatures.TabIndex = 4;

			_lblAdditionalRoomsSummary.Visible = true;
			// The button is moved up to the summary's row; AdjustHeights may move it again later.
			_mrlsAdditionalRooms.Top = _lblAdditionalRoomsSummary.Top;
		}

		/// <summary>
		/// Shows the picker directly below bedrooms, puts it into the tab order after bedrooms and
		/// before the button, and hides the summary.
		/// </summary>
		private void ShowAdditionalRooms()
		{
			_rmsAdditionalRooms.Visible = true;
			_rmsAdditionalRooms.Top = _rmsBedrooms.Bottom;

			_rmsKitchens.TabIndex = 0;
			_rmsBathrooms.TabIndex = 1;
			_rmsBedrooms.TabIndex = 2;
			_rmsAdditionalRooms.TabIndex = 3;
			_mrlsAdditionalRooms.TabIndex = 4;
			_lblFinishAndFeatures.TabIndex = 5;

			_lblAdditionalRoomsSummary.Visible = false;
			// Places the button HEIGHT_ADJUSTMENT pixels below the now-visible picker.
			_mrlsAdditionalRooms.Top = _rmsAdditionalRooms.Bottom + HEIGHT_ADJUSTMENT;
		}

		/// <summary>
		/// This click handler is wired in the designer, so it is subscribed before
		/// _moreLessAdditionalRooms_Clicked. On each click it restacks the controls first, and the
		/// toggle handler then runs.
		/// </summary>
		private void _mrlsAdditionalRooms_Click(object sender, EventArgs e)
		{
			AdjustHeights();
		}

		#endregion Events

		#region Initialization
		/// <summary>
		/// Disposes the designer container, and with it the error provider created in it, only when
		/// called with disposing true; the base class then releases the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}		

		/// <summary>
		/// Designer layout. The card holds the condo panel, the link and the room-type panel, and
		/// the room-type panel holds the four pickers, the summary label, the more/less button and
		/// the default-sizes link. The positions set here are starting values that AdjustHeights
		/// and InitializeRoomsSection overwrite.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoomsSection));
			this._crdRooms = new Core.UI.Card();
			this._pnlCondoIncludes = new System.Windows.Forms.Panel();
			this._chkIncludePlumbingFixtures = new System.Windows.Forms.CheckBox();
			this._chkIncludeCabinets = new System.Windows.Forms.CheckBox();
			this._chkIncludeAppliances = new System.Windows.Forms.CheckBox();
			this._lblCondoIncludesInstructions = new System.Windows.Forms.Label();
			this._lblFinishAndFeatures = new System.Windows.Forms.LinkLabel();
			this._pnlRoomTypes = new System.Windows.Forms.Panel();
			this._lnkDefaultRoomSizes = new System.Windows.Forms.LinkLabel();
			this._rmsBathrooms = new RoomSelector();
			this._rmsBedrooms = new RoomSelector();
			this._rmsKitchens = new RoomSelector();
			this._lblAdditionalRoomsSummary = new System.Windows.Forms.Label();
			this._rmsAdditionalRooms = new RoomSelector();
			this._mrlsAdditionalRooms = new Core.UI.MoreLessDetailButton();
			this._epRooms = new System.Windows.Forms.ErrorProvider(this.components);
			this._crdRooms.SuspendLayout();
			this._pnlCondoIncludes.SuspendLayout();
			this._pnlRoomTypes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._epRooms)).BeginInit();
			this.SuspendLayout();
			// 
			// _crdRooms
			// 
			this._crdRooms.CardBackColor = System.Drawing.Color.White;
			this._crdRooms.CardForeColor = System.Drawing.Color.Empty;
			this._crdRooms.Collapsible = false;
			this._crdRooms.Controls.Add(this._pnlCondoIncludes);
			this._crdRooms.Controls.Add(this._lblFinishAndFeatures);
			this._crdRooms.Controls.Add(this._pnlRoomTypes);
			this._crdRooms.Dock = System.Windows.Forms.DockStyle.Top;
			this._crdRooms.Location = new System.Drawing.Point(0, 0);
			this._crdRooms.Name = "_crdRooms";
			this._crdRooms.Size = new System.Drawing.Size(799, 496);
			this._crdRooms.TabIndex = 0;
			this._crdRooms.TabStop = false;
			this._crdRooms.Text = "Key Rooms";
			// 
			// _pnlCondoIncludes
			// 
			this._pnlCondoIncludes.Controls.Add(this._chkIncludePlumbingFixtures);
			this._pnlCondoIncludes.Controls.Add(this._chkIncludeCabinets);
			this._pnlCondoIncludes.Controls.Add(this._chkIncludeAppliances);
			this._pnlCondoIncludes.Controls.Add(this._lblCondoIncludesInstructions);
			this._pnlCondoIncludes.Location = new System.Drawing.Point(8, 24);
			this._pnlCondoIncludes.Name = "_pnlCondoIncludes";
			this._pnlCondoIncludes.Size = new System.Drawing.Size(784, 88);
			this._pnlCondoIncludes.TabIndex = 0;
			this._pnlCondoIncludes.Visible = false;
			// 
			// _chkIncludePlumbingFixtures
			// 
			this._chkIncludePlumbingFixtures.Location = new System.Drawing.Point(40, 66);
			this._chkIncludePlumbingFixtures.Name = "_chkIncludePlumbingFixtures";
			this._chkIncludePlumbingFixtures.Size = new System.Drawing.Size(220, 20);
			this._chkIncludePlumbingFixtures.TabIndex = 3;
			this._chkIncludePlumbingFixtures.Text = "Include Plumbing Fixtures";
			// 
			// _chkIncludeCabinets
			// 
			this._chkIncludeCabinets.Location = new System.Drawing.Point(40, 46);
			this._chkIncludeCabinets.Name = "_chkIncludeCabinets";
			this._chkIncludeCabinets.Size = new System.Drawing.Size(220, 20);
			this._chkIncludeCabinets.TabIndex = 2;
			this._chkIncludeCabinets.Text = "Include Cabinets / Countertops";
			// 
			// _chkIncludeAppliances
			// 
			this._chkIncludeAppliances.Location = new System.Drawing.Point(40, 26);
			this._chkIncludeAppliances.Name = "_chkIncludeAppliances";
			this._chkIncludeAppliances.Size = new System.Drawing.Size(220, 20);
			this._chkIncludeAppliances.TabIndex = 1;
			this._chkIncludeAppliances.Text = "Include Appliances";
			// 
			// _lblCondoIncludesInstructions
			// 
			this._lblCondoIncludesInstructions.Location = new System.Drawing.Point(8, 8);
			this._lblCondoIncludesInstructions.Name = "_lblCondoIncludesInstructions";
			this._lblCondoIncludesInstructions.Size = new System.Drawing.Size(420, 16);
			this._lblCondoIncludesInstructions.TabIndex = 0;
			this._lblCondoIncludesInstructions.Text = "Check the following boxes to include in this valuation";
			// 
			// _lblFinishAndFeatures
			// 
			this._lblFinishAndFeatures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this._lblFinishAndFeatures.Enabled = false;
			this._lblFinishAndFeatures.Location = new System.Drawing.Point(8, 473);
			this._lblFinishAndFeatures.Name = "_lblFinishAndFeatures";
			this._lblFinishAndFeatures.Size = new System.Drawing.Size(784, 16);
			this._lblFinishAndFeatures.TabIndex = 6;
			this._lblFinishAndFeatures.TabStop = true;
			this._lblFinishAndFeatures.Text = "Finish and Feature Items";
			this._lblFinishAndFeatures.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _pnlRoomTypes
			// 
			this._pnlRoomTypes.Controls.Add(this._lnkDefaultRoomSizes);
			this._pnlRoomTypes.Controls.Add(this._rmsBathrooms);
			this._pnlRoomTypes.Controls.Add(this._rmsBedrooms);
			this._pnlRoomTypes.Controls.Add(this._rmsKitchens);
			this._pnlRoomTypes.Controls.Add(this._lblAdditionalRoomsSummary);
			this._pnlRoomTypes.Controls.Add(this._rmsAdditionalRooms);
			this._pnlRoomTypes.Controls.Add(this._mrlsAdditionalRooms);
			this._pnlRoomTypes.Location = new System.Drawing.Point(8, 112);
			this._pnlRoomTypes.Name = "_pnlRoomTypes";
			this._pnlRoomTypes.Size = new System.Drawing.Size(784, 360);
			this._pnlRoomTypes.TabIndex = 1;
			// 
			// _lnkDefaultRoomSizes
			// 
			this._lnkDefaultRoomSizes.AutoSize = true;
			this._lnkDefaultRoomSizes.Location = new System.Drawing.Point(530, 4);
			this._lnkDefaultRoomSizes.Name = "_lnkDefaultRoomSizes";
			this._lnkDefaultRoomSizes.Size = new System.Drawing.Size(99, 13);
			this._lnkDefaultRoomSizes.TabIndex = 6;
			this._lnkDefaultRoomSizes.TabStop = true;
			this._lnkDefaultRoomSizes.Text = "Default Room Sizes";
			this._lnkDefaultRoomSizes.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._lnkDefaultRoomSizes.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnkDefaultRoomSizes_LinkClicked);
			// 
			// _rmsBathrooms
			// 
			this._rmsBathrooms.AllowQuality = false;
			this._rmsBathrooms.DefaultQuality = null;
			this._rmsBathrooms.Location = new System.Drawing.Point(4, 76);
			this._rmsBathrooms.Name = "_rmsBathrooms";
			this._rmsBathrooms.Size = new System.Drawing.Size(570, 72);
			this._rmsBathrooms.TabIndex = 1;
			// 
			// _rmsBedrooms
			// 
			this._rmsBedrooms.AllowQuality = false;
			this._rmsBedrooms.DefaultQuality = null;
			this._rmsBedrooms.Location = new System.Drawing.Point(4, 144);
			this._rmsBedrooms.Name = "_rmsBedrooms";
			this._rmsBedrooms.Size = new System.Drawing.Size(570, 72);
			this._rmsBedrooms.TabIndex = 2;
			// 
			// _rmsKitchens
			// 
			this._rmsKitchens.AllowQuality = false;
			this._rmsKitchens.DefaultQuality = null;
			this._rmsKitchens.Location = new System.Drawing.Point(4, 4);
			this._rmsKitchens.Name = "_rmsKitchens";
			this._rmsKitchens.Size = new System.Drawing.Size(570, 72);
			this._rmsKitchens.TabIndex = 0;
			// 
			// _lblAdditionalRoomsSummary
			// 
			this._lblAdditionalRoomsSummary.Location = new System.Drawing.Point(76, 228);
			this._lblAdditionalRoomsSummary.Name = "_lblAdditionalRoomsSummary";
			this._lblAdditionalRoomsSummary.Size = new System.Drawing.Size(440, 48);
			this._lblAdditionalRoomsSummary.TabIndex = 4;
			this._lblAdditionalRoomsSummary.Text = "__________";
			this._lblAdditionalRoomsSummary.Visible = false;
			// 
			// _rmsAdditionalRooms
			// 
			this._rmsAdditionalRooms.AllowQuality = false;
			this._rmsAdditionalRooms.DefaultQuality = null;
			this._rmsAdditionalRooms.Location = new System.Drawing.Point(4, 284);
			this._rmsAdditionalRooms.Name = "_rmsAdditionalRooms";
			this._rmsAdditionalRooms.Size = new System.Drawing.Size(512, 72);
			this._rmsAdditionalRooms.TabIndex = 5;
			// 
			// _mrlsAdditionalRooms
			// 
			this._mrlsAdditionalRooms.BackColor = System.Drawing.SystemColors.Control;
			this._mrlsAdditionalRooms.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._mrlsAdditionalRooms.Image = ((System.Drawing.Image)(resources.GetObject("_mrlsAdditionalRooms.Image")));
			this._mrlsAdditionalRooms.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._mrlsAdditionalRooms.Location = new System.Drawing.Point(4, 228);
			this._mrlsAdditionalRooms.MoreDetail = true;
			this._mrlsAdditionalRooms.Name = "_mrlsAdditionalRooms";
			this._mrlsAdditionalRooms.Size = new System.Drawing.Size(64, 24);
			this._mrlsAdditionalRooms.TabIndex = 3;
			this._mrlsAdditionalRooms.Text = "More";
			this._mrlsAdditionalRooms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._mrlsAdditionalRooms.TextLess = "Less";
			this._mrlsAdditionalRooms.TextMore = "More";
			this._mrlsAdditionalRooms.UseVisualStyleBackColor = false;
			this._mrlsAdditionalRooms.Click += new System.EventHandler(this._mrlsAdditionalRooms_Click);
			// 
			// _epRooms
			// 
			this._epRooms.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epRooms.ContainerControl = this;
			// 
			// RoomsSection
			// 
			this.Controls.Add(this._crdRooms);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "RoomsSection";
			this.Size = new System.Drawing.Size(799, 504);
			this._crdRooms.ResumeLayout(false);
			this._pnlCondoIncludes.ResumeLayout(false);
			this._pnlRoomTypes.ResumeLayout(false);
			this._pnlRoomTypes.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._epRooms)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Reads index 0 to 3 from StandardRoomSizeValues, so that list must supply a name for each
		/// of the four slots the tallies and pickers use.
		/// </summary>
		private void FillRoomSizeArray()
		{
			for (int count = 0; count < 4; count++)
			{
				string roomSizeUIName = _pXVData.StandardRoomSizeValues.GetUIName(count);
				_roomSizeUINames[count] = roomSizeUIName;
			}
		}

		/// <summary>
		/// Slots 0 to 3 hold XVRS._1_2, _3_4, FULL and _1_1_2. These match the slots that BathHalf,
		/// Bath3Q, FullBath and Bath_1_5 rooms use on load and save.
		/// </summary>
		private void FillBathroomSizeArray()
		{
			_bathroomSizeUINames[0] = XVRS._1_2;
			_bathroomSizeUINames[1] = XVRS._3_4;
			_bathroomSizeUINames[2] = XVRS.FULL;
			// The leading newline pushes this label onto a second line in the list item.
			_bathroomSizeUINames[3] = "\n" + XVRS._1_1_2;    // Display this one on 2nd line of list item
		}

		/// <summary>
		/// Builds the combo list from the estimate's qualities, with each description converted by
		/// the writer's Translator.IHEldaVioRealToDisp for the current profile code. Example: three
		/// qualities give a four-element array, with the mixed name at 0 and the converted names at
		/// 1 to 3.
		/// </summary>
		private void FillRoomQualityArray()
		{
			const bool includeMonetaryLabel = false;
			const bool includePercentageLabel = false;
			int qCount = _pXVData.GetQualities(includeMonetaryLabel, includePercentageLabel, false).Count;
			// Slot 0 is kept for the "mixed" entry, so quality index i ends up at position i + 1.
			string[] qualityUINames = new string[qCount + 1];

			qualityUINames[0] = XVData.MIXED_UINAME;

			for (int count = 0; count < qCount; count++)
			{
				// The index-to-tag lookup uses the same label flags as the count above, so index i
				// refers to the same quality in both calls.
				string qualityTag = _pXVData.GetTagForQualityIndex(count, includeMonetaryLabel, includePercentageLabel);
				string structDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetQualityDesc(qualityTag), _pXVWrit.ProfileCode);
				qualityUINames[count + 1] = structDesc;
			}

			// The field is replaced only once the whole array is built, so a partly filled list is
			// never shared.
			_roomQualityUINames = qualityUINames;
		}

		/// <summary>
		/// Turns the estimate's structure quality tag into a display name and hands it to all four
		/// pickers. The same name is also passed to each item built later in PopulateRoomSelectors.
		/// </summary>
		private void SetDefaultQuality()
		{
			string structQuality = _pXVData.StructQuality;
			if (_pXVData.IsUnknownQualityTag(structQuality))
			{
				// An unknown structure quality falls back to tag "A" so the pickers always have a
				// default to show.
				structQuality = "A";
			}
			_defaultRoomQuality = _pXVData.GetQualityDesc(structQuality);
			// The description is converted with the same Translator call and profile code as the
			// combo entries, so the default is text of the same form as those entries.
			_defaultRoomQuality = _pXVWrit.Translator.IHEldaVioRealToDisp(_defaultRoomQuality, _pXVWrit.ProfileCode);

			_rmsKitchens.SetDefaultQuality(_defaultRoomQuality);
			_rmsBathrooms.SetDefaultQuality(_defaultRoomQuality);
			_rmsBedrooms.SetDefaultQuality(_defaultRoomQuality);
			_rmsAdditionalRooms.SetDefaultQuality(_defaultRoomQuality);
		}

		/// <summary>
		/// Item-change, click, focus-name and checkbox handlers are attached here, when the control
		/// is first created, rather than in Initialize.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			WireUpEventHandlers();
		}

		private void WireUpEventHandlers()
		{
			_rmsKitchens.RoomSelectorChanged += new RoomSelectorChangedEventHandler(_rmsKitchens_Changed);
			_rmsBathrooms.RoomSelectorChanged += new RoomSelectorChangedEventHandler(_rmsBathrooms_Changed);
			_rmsBedrooms.RoomSelectorChanged += new RoomSelectorChangedEventHandler(_rmsBedrooms_Changed);
			_rmsAdditionalRooms.RoomSelectorChanged += new RoomSelectorChangedEventHandler(_rmsAdditionalRooms_Changed);

			// A second click subscription on the button. Because _mrlsAdditionalRooms_Click was
			// added in InitializeComponent, it runs before this one on each click.
			_mrlsAdditionalRooms.Click += new EventHandler(_moreLessAdditionalRooms_Clicked);
			_lblFinishAndFeatures.Click += new EventHandler(_finishAndFeature_Clicked);

			_mrlsAdditionalRooms.GotFocus += new EventHandler(_mrlsAdditionalRooms_GotFocus);
			_rmsAdditionalRooms.GotFocus += new EventHandler(_rmsAdditionalRooms_GotFocus);
			_rmsBathrooms.GotFocus += new EventHandler(_rmsBathrooms_GotFocus);
			_rmsBedrooms.GotFocus += new EventHandler(_rmsBedrooms_GotFocus);
			_rmsKitchens.GotFocus += new EventHandler(_rmsKitchens_GotFocus);

			// Checkbox changes reach SetChanged, which ignores them while _onLoad is set. This
			// lets LoadData copy the stored condo flags into the boxes without marking the
			// estimate changed.
			_chkIncludeAppliances.CheckedChanged += new EventHandler(_chkIncludeAppliances_CheckedChanged);
			_chkIncludeCabinets.CheckedChanged += new EventHandler(_chkIncludeCabinets_CheckedChanged);
			_chkIncludePlumbingFixtures.CheckedChanged += new EventHandler(_chkIncludePlumbingFixtures_CheckedChanged);
		}

		/// <summary>
		/// Marks kitchens as edited and the estimate as changed only outside a load. It refreshes
		/// the finish link and the error icon in every case, including the changes LoadData makes.
		/// </summary>
		private void _rmsKitchens_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Kitchen, true);
				SetChanged();
			}
			EnableDisableFinishAndFeaturesLink();
			ShowHideErrorIcon();
		}

		/// <summary>
		/// The single bath item covers four grouping types, so one change flags all four as edited.
		/// </summary>
		private void _rmsBathrooms_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.BathHalf, true);
				_pXVData.PutRoomTypeEdited(GroupingType.Bath3Q, true);
				_pXVData.PutRoomTypeEdited(GroupingType.FullBath, true);
				_pXVData.PutRoomTypeEdited(GroupingType.Bath_1_5, true);
				SetChanged();
			}
			EnableDisableFinishAndFeaturesLink();
			ShowHideErrorIcon();
		}

		private void _rmsBedrooms_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Bed, true);
				SetChanged();
			}
			EnableDisableFinishAndFeaturesLink();
			ShowHideErrorIcon();
		}

		/// <summary>
		/// No room type is flagged here. The per-item handlers added in PopulateAdditionalRooms
		/// flag the specific type, while this handler marks the estimate changed and refreshes the
		/// link and the icon.
		/// </summary>
		private void _rmsAdditionalRooms_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				SetChanged();
			}
			EnableDisableFinishAndFeaturesLink();
			ShowHideErrorIcon();
		}

		/// <summary>
		/// The host receives PicklistStartResize before the toggle and PicklistFinishResize after
		/// the final relayout, with the link as the finish sender.
		/// </summary>
		private void _moreLessAdditionalRooms_Clicked(object sender, EventArgs e)
		{
			this.OnPicklistStartResize();

			ShowHideAdditionalRooms();
			if (_rmsAdditionalRooms.Visible == false)
			{   // Need to update summary if closing picklist
				UpdateSummaryLabel();
			}
			// Runs after the summary text is rebuilt, so the final layout uses the summary label
			// as it now stands.
			AdjustHeights();

			// Focus goes back to the button, which also triggers both of its focus handlers and
			// records its name with the writer.
			_mrlsAdditionalRooms.Select();
			_mrlsAdditionalRooms.Focus();

			this.OnPicklistFinishResize(_lblFinishAndFeatures);
		}

		/// <summary>
		/// Saves the pickers into the stored rooms, prepares the writer's finish grid page and
		/// navigates to it with no group filter.
		/// </summary>
		private void _finishAndFeature_Clicked(object sender, EventArgs e)
		{
			// Rooms are saved first so that the finish page works on the counts currently shown.
			SaveData(true);
			// The finish grid page is requested before navigating, in the same way
			// RoomSelectorItem_DetailClicked does.
			_pXVWrit.GetFinishGridPage();
			FinishGridPage finGridPage = _pXVWrit.FinishGridPage;

			_pXVWrit.FocusSection = this;
			// A null group list sends the finish page in with no group filter, unlike a detail
			// click, which passes the groups.
			_pXVWrit.SumGrps = null;

			// The target is 10 in interview mode and 18 otherwise; the detail handler uses the
			// same pair of values.
			if (_pXVWrit.CurrentModeIsInterview == true)
			{
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_TO, 10);
			}
			else
			{
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_TO, 18);
			}
		}

		/// <summary>
		/// Records this section as the writer's focus section unless the writer has asked for one
		/// update to be skipped, then forwards the event to the host.
		/// </summary>
		private void OnRoomsSectionGotFocus(object sender, EventArgs e)
		{
			// Another part of the writer can ask to skip one focus-section update; the flag is
			// cleared every time, so it affects only the next focus.
			if (_pXVWrit.GetSuspendSettingFocusSection() == false)
			{
				_pXVWrit.FocusSection = this;
			}

			_pXVWrit.PutSuspendSettingFocusSection(false);

			if (RoomsSectionGotFocus != null)
			{
				// The original sender, the picker or button that gained focus, is passed through
				// unchanged.
				RoomsSectionGotFocus(sender, e);
			}
		}

		/// <summary>
		/// Stores the focused control's Name in the writer. SetFocusControl later searches for a
		/// control with that name to restore focus; the other focus-name handlers below work the
		/// same way.
		/// </summary>
		private void _mrlsAdditionalRooms_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _rmsAdditionalRooms_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _rmsBathrooms_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _rmsBedrooms_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _rmsKitchens_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		/// <summary>
		/// Each condo checkbox change goes through SetChanged, which adds the _onLoad check these
		/// handlers do not make themselves.
		/// </summary>
		private void _chkIncludeAppliances_CheckedChanged(object sender, EventArgs e)
		{
			this.SetChanged();
		}

		private void _chkIncludeCabinets_CheckedChanged(object sender, EventArgs e)
		{
			this.SetChanged();
		}

		private void _chkIncludePlumbingFixtures_CheckedChanged(object sender, EventArgs e)
		{
			this.SetChanged();
		}

		/// <summary>
		/// Marks the estimate changed in the writer and asks the data to recalculate quality
		/// points, skipping both while _onLoad is set. The picker handlers already test _onLoad
		/// first, so this test matters for the checkbox handlers.
		/// </summary>
		private void SetChanged()
		{
			if (_onLoad == false)
			{
				_pXVWrit.SetChanged();
				_pXVData.ShouldCalculateQualityPoints = true;
			}
		}

		/// <summary>
		/// Sums the current picker counts for kitchens, baths, bedrooms and all thirteen additional
		/// items, then sets or clears the card's error. The keys passed in must match the keys used
		/// when the items were added.
		/// </summary>
		private void ShowHideErrorIcon()
		{
			int roomCount = 0;
			roomCount += _rmsKitchens.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Kitchen));
			// Baths are summed under the single "Bathrooms" key because all four bath kinds live
			// in one picker item.
			roomCount += _rmsBathrooms.GetTotalRoomCount("Bathrooms");
			roomCount += _rmsBedrooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Bed));

			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.LivingRoom));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Dining));
			// Family rooms share the living-room grouping type, so their item is reached by the
			// fixed key that PopulateAdditionalRooms gave it.
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount("Family Rooms");
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Laundry));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Util));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Entry));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Hall));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Nook));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.WalkInCloset));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.SportCourt));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Den));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Library));
			roomCount += _rmsAdditionalRooms.GetTotalRoomCount(_groupingRoutines.GetDBNamePlural(GroupingType.Pantry));

			// The no-rooms error is held back on a fresh estimate until it has been saved once or
			// the results page has been seen, so a new estimate does not open already flagged.
			if (roomCount == 0 && (_pXVWrit.GetResultsPageSeen() == true || _firstTime != true))
			{
				_epRooms.SetError(_crdRooms, XVRS.FINISHED_ROOMS_NOT_DEFINED);
			}
			else
			{
				// An empty message removes the icon from the card.
				_epRooms.SetError(_crdRooms, "");
			}
		}
		#endregion Initialization

		#region Load RoomsSection

		/// <summary>
		/// Fills the pickers from the stored rooms in a fixed order: condo flags, picker items
		/// built or cleared, mixed-quality permissions, the rooms themselves, then the summary,
		/// enabled state, link and layout. The whole load runs inside a WaitIndicator scope that
		/// the using block disposes even if a step throws.
		/// </summary>
		public void LoadData()
		{
			// While _onLoad is true, the change handlers neither mark the estimate changed nor
			// flag room types as edited, so loading alone never looks like a user edit.
			_onLoad = true;

			using (new WaitIndicator())
			{
				_isCondo = _pXVData.IsCondoBWI;

				// The include panel's visibility follows _isCondo here, and AdjustHeights then
				// uses the same flag to place the room panel.
				_pnlCondoIncludes.Visible = _isCondo;

				if (_isCondo == true)
				{
					_chkIncludeAppliances.Checked = _pXVData.CondoIncludesAppliances;
					_chkIncludeCabinets.Checked = _pXVData.CondoIncludesCabinetsAndCountertops;
					_chkIncludePlumbingFixtures.Checked = _pXVData.CondoIncludesPlumbingFixtures;
				}

				// If 1st time we load the controls
				if (_initialized != true)
				{
					// Building the items needs the static name lists and _defaultRoomQuality that
					// Initialize prepared, since they are passed to every item.
					PopulateRoomSelectors();
				}
				else
				{
					// On a reload the existing picker items are kept and only their values are
					// cleared; adding them again would duplicate the rows and their handlers.
					ClearRoomSelectorsValues();
				}

				// Applies each group's mixed-quality permission to its item before any room is
				// loaded into it.
				SetRoomQualities();

				LoadRooms();

				if (_mrlsAdditionalRooms.MoreDetail)
				{
					UpdateSummaryLabel();
					// With MoreDetail true, the summary is rebuilt from the counts just loaded and
					// the section is laid out with the picker hidden; otherwise the current layout
					// stays as it is.
					InitializeRoomsSection(_mrlsAdditionalRooms.MoreDetail);
				}

				if (_pXVWrit.IsReadOnly == true)
				{
					SetEnabled(false);
				}
				else
				{
					SetEnabled(true);
				}

				// Decides whether the finish link is usable from the loaded counts.
				EnableDisableFinishAndFeaturesLink();

				_pXVData.PutUISectionSeen(17, true);

				// Cleared only after everything is loaded, so the loading steps above raise no
				// change events.
				_initialized = true;
				_onLoad = false;

				// Final stacking pass, once all picker contents and visibility are in place.
				AdjustHeights();
			}
		}

		/// <summary>
		/// Adds the items in a fixed order. The later last-element lookups rely on each add
		/// appending exactly one item to its picker.
		/// </summary>
		private void PopulateRoomSelectors()
		{
			PopulateKitchens();
			PopulateBathrooms();
			PopulateBedrooms();
			PopulateAdditionalRooms();
		}

		/// <summary>
		/// Adds the single kitchen item with the shared size and quality lists and the default
		/// quality. The sixth argument is true only for the first item of each picker.
		/// </summary>
		private void PopulateKitchens()
		{
			_rmsKitchens.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Kitchen), _groupingRoutines.GetDBNamePlural(GroupingType.Kitchen), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, true, GroupingType.Kitchen);

            // AddRoomSelectorItem appends, so the last element is the item just added and is the
            // one that gets the detail handler.
            object[] array = _rmsKitchens._roomSelectorItemArray.ToArray();
            int length = array.Length;
            RoomSelectorItem roomSelectorItem = (RoomSelectorItem)(array[length - 1]);
			roomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
		}

		private void PopulateBathrooms()
		{
			// The bath item uses the fixed key "Bathrooms" and the bath-kind names in place of
			// room sizes. It is registered under GroupingType.FullBath, which is also the type
			// SetRoomQualities uses for it.
			_rmsBathrooms.AddRoomSelectorItem(XVData.BATHROOM_PLURAL_UI_NAME, "Bathrooms", _bathroomSizeUINames, _roomQualityUINames, _defaultRoomQuality, true, GroupingType.FullBath);

            object[] array = _rmsBathrooms._roomSelectorItemArray.ToArray();
            int length = array.Length;
            RoomSelectorItem roomSelectorItem = (RoomSelectorItem)(array[length - 1]);
            roomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
		}

		private void PopulateBedrooms()
		{
			_rmsBedrooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Bed), _groupingRoutines.GetDBNamePlural(GroupingType.Bed), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, true, GroupingType.Bed);

            object[] array = _rmsBedrooms._roomSelectorItemArray.ToArray();
            int length = array.Length;
            RoomSelectorItem roomSelectorItem = (RoomSelectorItem)(array[length - 1]);
            roomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
		}

		/// <summary>
		/// Adds thirteen items in display order. Each gets the detail handler and a per-type change
		/// handler that flags only that type as edited. Only the first item, living rooms, passes
		/// true as the sixth argument.
		/// </summary>
		private void PopulateAdditionalRooms()
		{
			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.LivingRoom), _groupingRoutines.GetDBNamePlural(GroupingType.LivingRoom), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, true, GroupingType.LivingRoom);
			RoomSelectorItem lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(LivingRooms_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Dining), _groupingRoutines.GetDBNamePlural(GroupingType.Dining), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Dining);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(DiningRooms_Changed);

			// Family rooms are added with GroupingType.LivingRoom, like living rooms. Only the key
			// "Family Rooms" tells the two apart, and the family change handler flags
			// GroupingType.FamilyRoom instead.
			_rmsAdditionalRooms.AddRoomSelectorItem(XVData.FAMILY_ROOM_PLURAL_UI_NAME, "Family Rooms", _roomSizeUINames, _roomQualityUINames, _defaultRoomQuality, false, GroupingType.LivingRoom);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(FamilyRooms_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Laundry), _groupingRoutines.GetDBNamePlural(GroupingType.Laundry), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Laundry);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(LaundryRooms_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Util), _groupingRoutines.GetDBNamePlural(GroupingType.Util), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Util);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(UtilityRooms_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Entry), _groupingRoutines.GetDBNamePlural(GroupingType.Entry), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Entry);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(Entries_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Hall), _groupingRoutines.GetDBNamePlural(GroupingType.Hall), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Hall);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(Hallways_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Nook), _groupingRoutines.GetDBNamePlural(GroupingType.Nook), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Nook);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(Nooks_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.WalkInCloset), _groupingRoutines.GetDBNamePlural(GroupingType.WalkInCloset), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.WalkInCloset);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(WalkInClosets_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.SportCourt), _groupingRoutines.GetDBNamePlural(GroupingType.SportCourt), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.SportCourt);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(SportCourts_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Den), _groupingRoutines.GetDBNamePlural(GroupingType.Den), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Den);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(Dens_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Library), _groupingRoutines.GetDBNamePlural(GroupingType.Library), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Library);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(Libraries_Changed);

			_rmsAdditionalRooms.AddRoomSelectorItem(_groupingRoutines.GetUINamePlural(GroupingType.Pantry), _groupingRoutines.GetDBNamePlural(GroupingType.Pantry), RoomsSection._roomSizeUINames, RoomsSection._roomQualityUINames, _defaultRoomQuality, false, GroupingType.Pantry);
			lastRoomSelectorItem = GetLastRoomSelectorItem();
			lastRoomSelectorItem.DetailClicked += new DetailClickedEventHandler(RoomSelectorItem_DetailClicked);
			lastRoomSelectorItem.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler(Pantries_Changed);
		}

		/// <summary>
		/// Applies each group's mixed-quality permission from the estimate data to its item. This
		/// runs on every load, after the items exist and before any room is read into them.
		/// </summary>
		private void SetRoomQualities()
		{
			_rmsKitchens.SetRoomItemAllowMixedQuality(GroupingType.Kitchen, _pXVData.AllowMixedRoomQuality(GroupingType.Kitchen));
			_rmsBedrooms.SetRoomItemAllowMixedQuality(GroupingType.Bed, _pXVData.AllowMixedRoomQuality(GroupingType.Bed));
			_rmsBathrooms.SetRoomItemAllowMixedQuality(GroupingType.FullBath, _pXVData.AllowMixedRoomQuality(GroupingType.FullBath));

			// Living rooms ask AllowMixedLivingRoomQuality with false, and family rooms use the
			// same call with true a few lines further down.
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.LivingRoom, _pXVData.AllowMixedLivingRoomQuality(false));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Dining, _pXVData.AllowMixedRoomQuality(GroupingType.Dining));
			// The trailing true appears to target the second living-room-type item, the family
			// rooms, since both share GroupingType.LivingRoom.
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.LivingRoom, _pXVData.AllowMixedLivingRoomQuality(true), true);
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Laundry, _pXVData.AllowMixedRoomQuality(GroupingType.Laundry));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Util, _pXVData.AllowMixedRoomQuality(GroupingType.Util));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Entry, _pXVData.AllowMixedRoomQuality(GroupingType.Entry));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Hall, _pXVData.AllowMixedRoomQuality(GroupingType.Hall));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Nook, _pXVData.AllowMixedRoomQuality(GroupingType.Nook));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.WalkInCloset, _pXVData.AllowMixedRoomQuality(GroupingType.WalkInCloset));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.SportCourt, _pXVData.AllowMixedRoomQuality(GroupingType.SportCourt));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Den, _pXVData.AllowMixedRoomQuality(GroupingType.Den));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Library, _pXVData.AllowMixedRoomQuality(GroupingType.Library));
			_rmsAdditionalRooms.SetRoomItemAllowMixedQuality(GroupingType.Pantry, _pXVData.AllowMixedRoomQuality(GroupingType.Pantry));
		}

		/// <summary>
		/// Returns the item most recently added to the additional-rooms picker. With no items,
		/// indexing at length - 1 would throw, so it is only called directly after an add.
		/// </summary>
		private RoomSelectorItem GetLastRoomSelectorItem()
		{
            object[] array = _rmsAdditionalRooms._roomSelectorItemArray.ToArray();
            int length = array.Length;
            RoomSelectorItem returnValue = (RoomSelectorItem)(array[length - 1]);
			return returnValue;
		}

		/// <summary>
		/// Sends the finish page the groups of the clicked item and navigates the same way as the
		/// finish-and-features link. Example: a click on the dens item passes one group, that
		/// item's key, while a click on the bath item passes four.
		/// </summary>
		private void RoomSelectorItem_DetailClicked(object sender, EventArgs e)
		{
			_pXVWrit.GetFinishGridPage();
			FinishGridPage finGridPage = _pXVWrit.FinishGridPage;
			string[] groups = new string[1];
			// The sender is cast without a check; the Populate methods attach this handler only to
			// RoomSelectorItem events.
			RoomSelectorItem roomSelecterItem = (RoomSelectorItem)(sender);
			// The bathroom item stands for four groups, so the finish page receives all four bath
			// group names.
			if (roomSelecterItem.Key.CompareTo("Bathrooms") == 0)
			{
				groups = new string[4];
				groups[0] = _groupingRoutines.GetDBNamePlural(GroupingType.BathHalf);
				groups[1] = _groupingRoutines.GetDBNamePlural(GroupingType.Bath3Q);
				groups[2] = _groupingRoutines.GetDBNamePlural(GroupingType.FullBath);
				groups[3] = _groupingRoutines.GetDBNamePlural(GroupingType.Bath_1_5);
			}
			else
			{
				groups[0] = roomSelecterItem.Key;
			}
			_pXVWrit.SumGrps = groups;

			if (_pXVWrit.CurrentModeIsInterview == true)
			{
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_TO, 10);
			}
			else
			{
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_TO, 18);
			}
		}

		/// <summary>
		/// Per-item handlers for the additional rooms. Each flags only its own type as edited, and
		/// only outside a load. Marking the estimate changed is left to
		/// _rmsAdditionalRooms_Changed.
		/// </summary>
		private void LivingRooms_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.LivingRoom, true);
			}
		}

		private void DiningRooms_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Dining, true);
			}
		}

		private void FamilyRooms_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.FamilyRoom, true);
			}
		}

		private void LaundryRooms_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Laundry, true);
			}
		}

		private void UtilityRooms_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Util, true);
			}
		}

		private void Entries_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Entry, true);
			}
		}

		private void Hallways_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Hall, true);
			}
		}

		private void Nooks_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Nook, true);
			}
		}

		private void WalkInClosets_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.WalkInCloset, true);
			}
		}

		private void SportCourts_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.SportCourt, true);
			}
		}

		private void Dens_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Den, true);
			}
		}

		private void Libraries_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Library, true);
			}
		}

		private void Pantries_Changed(object sender, EventArgs e)
		{
			if (_onLoad == false)
			{
				_pXVData.PutRoomTypeEdited(GroupingType.Pantry, true);
			}
		}

		/// <summary>
		/// Used on reloads. It zeroes the four pickers, resets the first-room flags and reapplies
		/// the default quality, keeping the items and their handlers. On a first load, Initialize
		/// has already reset the flags instead.
		/// </summary>
		private void ClearRoomSelectorsValues()
		{
			_rmsKitchens.ClearRoomSelectorValues();
			_rmsBathrooms.ClearRoomSelectorValues();
			_rmsBedrooms.ClearRoomSelectorValues();
			_rmsAdditionalRooms.ClearRoomSelectorValues();

			ResetFirstQualityValues();
			SetDefaultQuality();
		}

		/// <summary>
		/// Sets every group's first-room flag, so the next room read in each group only seeds its
		/// combo.
		/// </summary>
		private void ResetFirstQualityValues()
		{
			_kitchenFirstQuality = true;
			_bathroomFirstQuality = true;
			_bedroomFirstQuality = true;
			_livingFirstQuality = true;
			_diningFirstQuality = true;
			_familyFirstQuality = true;
			_laundryFirstQuality = true;
			_utilityFirstQuality = true;
			_foyerFirstQuality = true;
			_hallwayFirstQuality = true;
			_nookFirstQuality = true;
			_walkinFirstQuality = true;
			_sportCourtFirstQuality = true;
			_denFirstQuality = true;
			_libraryFirstQuality = true;
			_pantryFirstQuality = true;
		}

		/// <summary>
		/// Walks every stored room once. Each non-attached room adds one to its picker cell and
		/// sets its item's quality text. The loaded qualities are read only after the walk, when
		/// every combo holds its final value.
		/// </summary>
		private void LoadRooms()
		{
			XVRoomsDoc xvRoomsDoc = new XVRoomsDoc(_pXVData.XVRooms);
			XVRoomDoc xvRoom = new XVRoomDoc();
			GroupMarks groupMarks = new GroupMarks();
			xvRoomsDoc.MarkAll(groupMarks);

            // The body runs only when GetFirst succeeds and repeats while GetNext does. Both calls
            // fill the same xvRoom object.
            if (xvRoomsDoc.GetFirst(xvRoom))
            {
                do
                {
                    GroupingType grpType = xvRoom.Type;

                    // Attached room types never appear in these pickers, so they are skipped on
                    // load, on save and in the room-count error check.
                    if (GroupingRoutines.IsAttachedType(grpType) == false)
                    {
                        // Get information about this non attached room
                        GetNonAttachedRoomInfo(ref xvRoom, grpType);
                    }
                }
                while (xvRoomsDoc.GetNext(xvRoom, xvRoom));
            }

			PopulateLoadedRoomQualities();
		}

		/// <summary>
		/// Works out the room's picker key, its quality display name and whether its group has
		/// become mixed, then hands these to LoadRoomSizes. Example: a full bath gets the key
		/// "Bathrooms"; a living room whose summary group is "Family Rooms" gets the key "Family
		/// Rooms".
		/// </summary>
		private void GetNonAttachedRoomInfo(ref XVRoomDoc room, GroupingType grpType)
		{
			string key = _groupingRoutines.GetDBNamePlural(grpType);
			if (GroupingRoutines.IsBathType(grpType))
			{
				key = "Bathrooms";
			}

			if (grpType == GroupingType.LivingRoom)
			{
				// Family rooms share GroupingType.LivingRoom, so the summary group is what routes
				// them to the "Family Rooms" picker item.
				if (room.RoomSummaryGroup == "Family Rooms")
				{
					key = "Family Rooms";
				}
			}
			
			string qualityUIName;
			string profile = room.RoomQuality;
			// The stored tag is converted to display text in the same way as the combo entries, so
			// CheckForMixedQuality compares values of the same form.
			qualityUIName = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetQualityDesc(profile), _pXVWrit.ProfileCode);

			// This must run before LoadRoomSizes sets the combo text, because it reads the combo
			// value left by earlier rooms of the same group.
			CheckForMixedQuality(ref room, grpType, key, ref qualityUIName);

			int roomSize = room.RoomSize;
			
			LoadRoomSizes(ref room, grpType, key, roomSize, qualityUIName);
		}

		/// <summary>
		/// Example: three kitchens stored with tags B, B and C. The first only clears the flag. The
		/// second reads the combo, now showing B's name, and matches it. The third finds B's name
		/// against C's, so qualityUIName becomes the mixed name, which LoadRoomSizes writes into
		/// the combo. After that every later room compares against the mixed name and stays mixed.
		/// Types with no case here leave the name unchanged.
		/// </summary>
		private void CheckForMixedQuality(ref XVRoomDoc room, GroupingType grpType, string key, ref string qualityUIName)
		{
			string quality = "";
			bool check = false;
			switch (grpType)
			{
				case GroupingType.Kitchen:
					// The first room of a group only seeds the combo. Each later room is compared
					// with it, and any difference, ignoring case, turns the combo to "mixed".
					if (_kitchenFirstQuality != true)
					{
						quality = _rmsKitchens.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_kitchenFirstQuality = false;
					break;
				case GroupingType.Bed:
					if (_bedroomFirstQuality != true)
					{
						quality = _rmsBedrooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_bedroomFirstQuality = false;
					break;
				case GroupingType.BathHalf:
				case GroupingType.Bath3Q:
				case GroupingType.FullBath:
				case GroupingType.Bath_1_5:
					if (_bathroomFirstQuality != true)
					{
						quality = _rmsBathrooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_bathroomFirstQuality = false;
					break;
				// Family and living rooms keep separate first-room flags and combos, even though
				// both use GroupingType.LivingRoom.
				case GroupingType.LivingRoom:
					if (room.RoomSummaryGroup == "Family Rooms")
					{
						if (_familyFirstQuality != true)
						{
							quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey("Family Rooms");
							check = true;
						}
						_familyFirstQuality = false;
					}
					else
					{
						if (_livingFirstQuality != true)
						{
							quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
							check = true;
						}
						_livingFirstQuality = false;
					}
					break;
				case GroupingType.Dining:
					if (_diningFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_diningFirstQuality = false;
					break;
				case GroupingType.Laundry:
					if (_laundryFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_laundryFirstQuality = false;
					break;
				case GroupingType.Util:
					if (_utilityFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_utilityFirstQuality = false;
					break;
				case GroupingType.Entry:
					if (_foyerFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_foyerFirstQuality = false;
					break;
				case GroupingType.Hall:
					if (_hallwayFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_hallwayFirstQuality = false;
					break;
				case GroupingType.Nook:
					if (_nookFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_nookFirstQuality = false;
					break;
				case GroupingType.WalkInCloset:
					if (_walkinFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_walkinFirstQuality = false;
					break;
				case GroupingType.SportCourt:
					if (_sportCourtFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_sportCourtFirstQuality = false;
					break;
				case GroupingType.Den:
					if (_denFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_denFirstQuality = false;
					break;
				case GroupingType.Library:
					if (_libraryFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_libraryFirstQuality = false;
					break;
				case GroupingType.Pantry:
					if (_pantryFirstQuality != true)
					{
						quality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(key);
						check = true;
					}
					_pantryFirstQuality = false;
					break;
			}
			if (check == true)
			{
				// The comparison ignores case. For the first room of a group, check stays false,
				// so the empty quality string is never compared.
				if (String.Compare(quality, qualityUIName, true) != 0)
				{
					qualityUIName = XVData.MIXED_UINAME;
				}
			}
		}

		/// <summary>
		/// Chooses the picker and the size slot for the room. Every bath kind goes to the bath
		/// picker with a fixed slot, and every other type uses its stored RoomSize. Types not
		/// listed add nothing to any picker.
		/// </summary>
		private void LoadRoomSizes(ref XVRoomDoc room, GroupingType grpType, string key, int roomSize, string quality)
		{
			int sequenceNumber = room.SequenceNum;

			switch (grpType)
			{
				case GroupingType.Kitchen:
					LoadRoomSizes(_rmsKitchens, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Bed:
					LoadRoomSizes(_rmsBedrooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.BathHalf:
					// A bath's size slot comes from its bath kind, not from the stored RoomSize,
					// so bath-kind slots stay in 0..3.
					LoadRoomSizes(_rmsBathrooms, key, 0, quality, sequenceNumber);
					break;
				case GroupingType.Bath3Q:
					LoadRoomSizes(_rmsBathrooms, key, 1, quality, sequenceNumber);
					break;
				case GroupingType.FullBath:
					LoadRoomSizes(_rmsBathrooms, key, 2, quality, sequenceNumber);
					break;
				case GroupingType.Bath_1_5:
					LoadRoomSizes(_rmsBathrooms, key, 3, quality, sequenceNumber);
					break;
				case GroupingType.LivingRoom:
					// The summary group, not the grouping type, routes a living-room-type room to
					// the family item.
					if (room.RoomSummaryGroup == "Family Rooms")
					{
						LoadRoomSizes(_rmsAdditionalRooms, "Family Rooms", roomSize, quality, sequenceNumber);
					}
					else
					{
						LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					}
					break;
				case GroupingType.Util:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Hall:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Dining:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Entry:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Laundry:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Nook:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.WalkInCloset:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.SportCourt:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Den:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Library:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
				case GroupingType.Pantry:
					LoadRoomSizes(_rmsAdditionalRooms, key, roomSize, quality, sequenceNumber);
					break;
			}
		}

		/// <summary>
		/// Adds one room to the cell for key and size and sets the item's combo to the given
		/// quality. The last room read in a group therefore decides the combo text, which is the
		/// mixed name once any two of them differ.
		/// </summary>
		private void LoadRoomSizes(RoomSelector roomSelector, string key, int roomSize, string quality, int sequenceNumber)
		{
			// Each stored room adds one to its picker cell, so the picker count equals the number
			// of stored rooms of that type and size.
			roomSelector.IncrementValueByKeyAndSize(key, roomSize, 1);
			roomSelector.SetComboBoxTextByKey(key, quality);
		}

		/// <summary>
		/// These snapshots are the "as loaded" baseline that SaveData compares against to decide
		/// whether a quality was edited by the user.
		/// </summary>
		private void PopulateLoadedRoomQualities()
		{
            // Read once per load, after LoadRooms; SaveData does not update them. A second save
            // without a reload therefore compares with the same baseline.
            _kitchenQualityUINameWhenLoaded = _rmsKitchens.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Kitchen));
            _bedroomQualityUINameWhenLoaded = _rmsBedrooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Bed));
            _bathroomQualityUINameWhenLoaded = _rmsBathrooms.GetQualityComboBoxItemByKey("Bathrooms");
            _familyRoomQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey("Family Rooms");
            _livingQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.LivingRoom));
            _utilityQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Util));
            _hallQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Hall));
            _diningQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Dining));
            _entryQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Entry));
            _laundryQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Laundry));
            _nookQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Nook));
            _walkInQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.WalkInCloset));
            _sportCourtQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.SportCourt));
            _denQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Den));
            _libraryQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Library));
            _pantryQualityUINameWhenLoaded = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Pantry));
		}

		#endregion Load RoomsSection

		#region Save RoomsSection

		/// <summary>
		/// Writes the pickers back to the estimate: condo flags first, then rooms, then condo
		/// cleanup. The whole save runs inside a WaitIndicator scope.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			using (new WaitIndicator())
			{
				if (_isCondo == true)
				{
					// The three include flags are written only for condos; for other estimates the
					// stored values are left as they are.
					_pXVData.CondoIncludesAppliances = _chkIncludeAppliances.Checked;
					_pXVData.CondoIncludesCabinetsAndCountertops = _chkIncludeCabinets.Checked;
					_pXVData.CondoIncludesPlumbingFixtures = _chkIncludePlumbingFixtures.Checked;
				}

				SaveRooms();

				if (_isCondo == true)
				{
					// Runs after the rooms are saved so that newly added rooms which do not apply
					// to condos are removed too.
					_pXVData.DeleteRoomItemsThatDoNotApplyToCondos();
				}

				// After the first save, an empty home is flagged at once.
				if (_firstTime == true)
				{
					// From here on, ShowHideErrorIcon and ValidatePage show the no-rooms icon even
					// if the results page has not been seen.
					_firstTime = false;
				}
			}
		}

		/// <summary>
		/// Room saving is done entirely by DeleteAndAddRooms.
		/// </summary>
		private void SaveRooms()
		{
			DeleteAndAddRooms();
		}

		private void DeleteAndAddRooms()
		{
			// The counts are static and shared by every instance, so they must be zeroed before
			// DeleteRooms tallies the rooms that stay; AddRooms then creates only the ones beyond
			// those tallies.
			ClearRoomCountArrays();
			// The order matters. DeleteRooms fills the count arrays that AddRooms reads to decide
			// how many new rooms each size slot needs.
			DeleteRooms();
			AddRooms();
		}

		/// <summary>
		/// Zeroes all four slots of each of the sixteen tallies.
		/// </summary>
		private void ClearRoomCountArrays()
		{
			for (int count = 0; count < 4; count++)
			{
				_kitchenRoomCounts[count] = 0;
				_bathroomRoomCounts[count] = 0;
				_bedroomRoomCounts[count] = 0;
				_livingRoomCounts[count] = 0;
				_diningRoomCounts[count] = 0;
				_familyRoomCounts[count] = 0;
				_laundryRoomCounts[count] = 0;
				_utilityRoomCounts[count] = 0;
				_foyerRoomCounts[count] = 0;
				_hallwayRoomCounts[count] = 0;
				_nookRoomCounts[count] = 0;
				_walkinRoomCounts[count] = 0;
				_sportCourtRoomCounts[count] = 0;
				_denRoomCounts[count] = 0;
				_libraryRoomCounts[count] = 0;
				_pantryRoomCounts[count] = 0;
			}
		}

		/// <summary>
		/// Each non-attached room with a non-negative size is tallied in its group's slot and
		/// compared with the picker count for that slot. It is queued for deletion when the picker
		/// now holds fewer, and it takes the group's quality when a single quality is chosen. Rooms
		/// are only queued during the walk.
		/// </summary>
		private void DeleteRooms()
		{
			XVRoomsDoc xvRoomsDoc = new XVRoomsDoc(_pXVData.XVRooms);
			XVRoomDoc xvRoom = new XVRoomDoc();
			GroupMarks groupMarks = new GroupMarks();
			int arraySize = xvRoomsDoc.Count();
			// Sized to the total room count, attached rooms included, so it can never be too small
			// even when every non-attached room is deleted.
			int[] roomsToDelete = new int[arraySize];
			int deleteCount = 0;
			string currentQuality = null;
			string storedQuality = null;
			xvRoomsDoc.MarkAll(groupMarks);
            // The quality tags and their untranslated descriptions are read once, before the walk,
            // and reused for every room.
            if (xvRoomsDoc.GetFirst(xvRoom))
            {
                List<string> qualityTags = new List<string>();
                List<string> qualityDescs = new List<string>();
                int qCount = _pXVData.GetQualities(false, true, false).Count;

                for (int count = 0; count < qCount; count++)
                {
                    string qualityTag = _pXVData.GetTagForQualityIndex(count, false, true);
                    qualityTags.Add(qualityTag);
                    qualityDescs.Add(_pXVData.GetQualityDesc(qualityTag));
                }

                do
                {
                    if (GroupingRoutines.IsAttachedType(xvRoom.Type) == false)
                    {
                        int roomSize = xvRoom.RoomSize;
                        // Rooms with a negative size are left untouched: they are neither tallied,
                        // deleted nor given a new quality.
                        if (roomSize > -1)
                        {
                            GroupingType grpType = xvRoom.Type;
                            int sequenceNumber = xvRoom.SequenceNum;
                            int roomID = xvRoom.ID;
                            int qtyFromPicklist = 0;
                            // The same key rules as on load, so the picker cell read here is the
                            // one the room was counted into.
                            string key = GetKeyName(grpType, ref xvRoom);
                            switch (grpType)
                            {
                                case GroupingType.Kitchen:
                                    // The size slot from the stored room indexes a four-element
                                    // array, so RoomSize must lie in 0..3; the check above
                                    // excludes only negative values.
                                    _kitchenRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsKitchens.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsKitchens.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Kitchen));
                                    storedQuality = _kitchenQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Bed:
                                    _bedroomRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsBedrooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsBedrooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Bed));
                                    storedQuality = _bedroomQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.BathHalf:
                                    // Bath rooms are counted by bath kind rather than by RoomSize:
                                    // half, three-quarter, full and one-and-a-half map to slots 0
                                    // to 3, matching the order in FillBathroomSizeArray.
                                    _bathroomRoomCounts[0]++;
                                    qtyFromPicklist = _rmsBathrooms.GetValueByKeyAndSize(key, 0);
                                    currentQuality = _rmsBathrooms.GetQualityComboBoxItemByKey("Bathrooms");
                                    storedQuality = _bathroomQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Bath3Q:
                                    _bathroomRoomCounts[1]++;
                                    qtyFromPicklist = _rmsBathrooms.GetValueByKeyAndSize(key, 1);
                                    currentQuality = _rmsBathrooms.GetQualityComboBoxItemByKey("Bathrooms");
                                    storedQuality = _bathroomQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.FullBath:
                                    _bathroomRoomCounts[2]++;
                                    qtyFromPicklist = _rmsBathrooms.GetValueByKeyAndSize(key, 2);
                                    currentQuality = _rmsBathrooms.GetQualityComboBoxItemByKey("Bathrooms");
                                    storedQuality = _bathroomQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Bath_1_5:
                                    _bathroomRoomCounts[3]++;
                                    qtyFromPicklist = _rmsBathrooms.GetValueByKeyAndSize(key, 3);
                                    currentQuality = _rmsBathrooms.GetQualityComboBoxItemByKey("Bathrooms");
                                    storedQuality = _bathroomQualityUINameWhenLoaded;
                                    break;
                                // Family rooms are tallied separately from living rooms, so each
                                // item's sequence numbers are compared against its own picker
                                // count.
                                case GroupingType.LivingRoom:
                                    if (xvRoom.RoomSummaryGroup == "Family Rooms")
                                    {
                                        _familyRoomCounts[roomSize]++;
                                        qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                        currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey("Family Rooms");
                                        storedQuality = _familyRoomQualityUINameWhenLoaded;
                                    }
                                    else
                                    {
                                        _livingRoomCounts[roomSize]++;
                                        qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                        currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.LivingRoom));
                                        storedQuality = _livingQualityUINameWhenLoaded;
                                    }
                                    break;
                                case GroupingType.Util:
                                    _utilityRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Util));
                                    storedQuality = _utilityQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Hall:
                                    _hallwayRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Hall));
                                    storedQuality = _hallQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Dining:
                                    _diningRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Dining));
                                    storedQuality = _diningQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Entry:
                                    _foyerRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Entry));
                                    storedQuality = _entryQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Laundry:
                                    _laundryRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Laundry));
                                    storedQuality = _laundryQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Nook:
                                    _nookRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Nook));
                                    storedQuality = _nookQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.WalkInCloset:
                                    _walkinRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.WalkInCloset));
                                    storedQuality = _walkInQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.SportCourt:
                                    _sportCourtRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.SportCourt));
                                    storedQuality = _sportCourtQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Den:
                                    _denRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Den));
                                    storedQuality = _denQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Library:
                                    _libraryRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Library));
                                    storedQuality = _libraryQualityUINameWhenLoaded;
                                    break;
                                case GroupingType.Pantry:
                                    _pantryRoomCounts[roomSize]++;
                                    qtyFromPicklist = _rmsAdditionalRooms.GetValueByKeyAndSize(key, roomSize);
                                    currentQuality = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Pantry));
                                    storedQuality = _pantryQualityUINameWhenLoaded;
                                    break;
                            }

                            // Every stored room of a size slot carries a 1-based sequence number;
                            // any whose number exceeds the count now in the picklist is dropped.
                            // Example: three medium bedrooms stored (sequence 1, 2, 3) and the
                            // picklist now says 2, so the room with sequence 3 is deleted.
                            if (sequenceNumber > qtyFromPicklist)
                            {
                                roomsToDelete[deleteCount] = roomID;
                                deleteCount++;
                            }

                            // With "mixed" shown in the combo, the stored per-room qualities are
                            // left as they are; only a single chosen quality is pushed down to
                            // every room of the group.
                            if (currentQuality != XVData.MIXED_UINAME)
                            {
                                // The count is read again here and must equal the length of the
                                // lists filled before the walk, because both are indexed by the
                                // same loop variable.
                                int qualityCount = _pXVData.GetQualities(false, true, false).Count;
                                for (int count = 0; count < qualityCount; count++)
                                {
                                    string qualityTag = qualityTags[count];
                                    string qualityDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(qualityDescs[count], _pXVWrit.ProfileCode);
                                    // The combo holds translated display text, so each quality
                                    // tag's description is translated the same way before
                                    // comparing, as AddRoom also does with its
                                    // description.
                                    if (currentQuality == qualityDesc && qualityTag != xvRoom.RoomQuality)
                                    {
                                        // The tag and its points change together, so the room's
                                        // points always follow its new tag.
                                        xvRoom.RoomQuality = qualityTag;
                                        xvRoom.RoomQualityPoints = xvRoom.GetRoomQualityPointsFromTag(qualityTag);
                                        // The room's quality is flagged as user-edited only when
                                        // the combo differs from what was shown at load. A mere
                                        // tag difference, with the combo unchanged, still updates
                                        // the tag without marking it edited.
                                        if (currentQuality != storedQuality)
                                        {
                                            xvRoom.PutVarEdited(2, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                while (xvRoomsDoc.GetNext(xvRoom, xvRoom));
            }

			// Deletion is deferred until the walk over the rooms is finished, so the collection is
			// not changed while it is being iterated.
			for (int count = 0; count < deleteCount; count++)
			{
				// Each queued ID is deleted through the estimate data, in the order the rooms were
				// met during the walk.
				_pXVData.DeleteRoom(roomsToDelete[count]);
			}
		}

		/// <summary>
		/// Returns the plural database name for the type, "Bathrooms" for any bath kind, or "Family
		/// Rooms" for living rooms in that summary group. These are the same rules
		/// GetNonAttachedRoomInfo applies on load.
		/// </summary>
		private string GetKeyName(GroupingType grpType, ref XVRoomDoc room)
		{
			string key = _groupingRoutines.GetDBNamePlural(grpType);
			if (GroupingRoutines.IsBathType(grpType))
			{
				key = "Bathrooms";
			}
			if (grpType == GroupingType.LivingRoom)
			{
				if (room.RoomSummaryGroup == "Family Rooms")
				{
					key = "Family Rooms";
				}
			}
			return key;
		}

		/// <summary>
		/// For each group and slot, compares the tally left by DeleteRooms with the picker count
		/// and adds rooms for the difference, numbering them after the survivors. Groups are
		/// handled in a fixed order: kitchens, baths, bedrooms, living, dining, family, laundry,
		/// utility, entry, hall, nook, walk-in, sport court, den, library, pantry.
		/// </summary>
		private void AddRooms()
		{
			int currentRoomCount = 0;
			int totalRoomCount = 0;
			string currentQualityText = "";
			bool checkQualityEdited = true;
			bool resetInputData = true;

			// Example: a kitchen tally of [1,0,0,0] with picker counts [1,2,0,0] adds nothing in
			// slot 0 and two kitchens in slot 1, numbered 1 and 2.
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _kitchenRoomCounts[count];
				totalRoomCount = _rmsKitchens.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Kitchen), count);
				currentQualityText = _rmsKitchens.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Kitchen));
				// The edited flag compares the combo with its text at load; it is the same for all
				// four slots of the group.
				bool qualityEdited = (currentQualityText != _kitchenQualityUINameWhenLoaded);

				// When the picker holds no more than the tally, nothing is added; any extra stored
				// rooms were already queued for deletion by DeleteRooms.
				if (totalRoomCount > currentRoomCount)
				{
					// New rooms continue the sequence after the surviving ones. Example: two
					// stored, picklist 4, so sequence numbers 3 and 4 are added.
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Kitchen);
						AddRoom(GroupingType.Kitchen, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						// After the first room is added anywhere in the save, fillInputData stays
						// false for every later room of every type; only the very first added room
						// passes true.
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			// All four bath kinds share one quality combo and one loaded value, so the edited flag
			// is worked out once for all of them.
			currentQualityText = _rmsBathrooms.GetQualityComboBoxItemByKey("Bathrooms");
			bool bathroomsQualityEdited = (currentQualityText != _bathroomQualityUINameWhenLoaded);

			// The bath kind's slot also becomes the new room's RoomSize, matching the fixed slots
			// used on load and in DeleteRooms.
			currentRoomCount = _bathroomRoomCounts[0];
			totalRoomCount = _rmsBathrooms.GetValueByKeyAndSize("Bathrooms", 0);
			// resetInputData returns to true at the start of each room group, so the first room
			// added in every group resets the cached input data and later ones in that group reuse
			// it.
			resetInputData = true;

			if (totalRoomCount > currentRoomCount)
			{
				for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
				{
					string name = _pXVData.GetGroupNameFromGroupType(GroupingType.BathHalf);
					AddRoom(GroupingType.BathHalf, 0, count2, currentQualityText, name, checkQualityEdited, bathroomsQualityEdited, resetInputData);
					checkQualityEdited = false;
					resetInputData = false;
				}
			}

			currentRoomCount = _bathroomRoomCounts[1];
			totalRoomCount = _rmsBathrooms.GetValueByKeyAndSize("Bathrooms", 1);
			if (totalRoomCount > currentRoomCount)
			{
				for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
				{
					string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Bath3Q);
					AddRoom(GroupingType.Bath3Q, 1, count2, currentQualityText, name, checkQualityEdited, bathroomsQualityEdited, resetInputData);
					checkQualityEdited = false;
					resetInputData = false;
				}
			}

			currentRoomCount = _bathroomRoomCounts[2];
			totalRoomCount = _rmsBathrooms.GetValueByKeyAndSize("Bathrooms", 2);
			if (totalRoomCount > currentRoomCount)
			{
				for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
				{
					string name = _pXVData.GetGroupNameFromGroupType(GroupingType.FullBath);
					AddRoom(GroupingType.FullBath, 2, count2, currentQualityText, name, checkQualityEdited, bathroomsQualityEdited, resetInputData);
					checkQualityEdited = false;
					resetInputData = false;
				}
			}

			currentRoomCount = _bathroomRoomCounts[3];
			totalRoomCount = _rmsBathrooms.GetValueByKeyAndSize("Bathrooms", 3);
			if (totalRoomCount > currentRoomCount)
			{
				for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
				{
					string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Bath_1_5);
					AddRoom(GroupingType.Bath_1_5, 3, count2, currentQualityText, name, checkQualityEdited, bathroomsQualityEdited, resetInputData);
					checkQualityEdited = false;
					resetInputData = false;
				}
			}

			// Bedrooms follow the same per-slot pattern as kitchens, with their own tally and
			// combo.
			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _bedroomRoomCounts[count];
				totalRoomCount = _rmsBedrooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Bed), count);
				currentQualityText = _rmsBedrooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Bed));
				bool qualityEdited = (currentQualityText != _bedroomQualityUINameWhenLoaded);

				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Bed);
						AddRoom(GroupingType.Bed, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			
			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				// Living rooms take the shorter AddRoom, so their summary group is LivingRoom's
				// plural database name.
				currentRoomCount = _livingRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.LivingRoom), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.LivingRoom));
				bool qualityEdited = (currentQualityText != _livingQualityUINameWhenLoaded);

				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.LivingRoom);
						AddRoom(GroupingType.LivingRoom, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _diningRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Dining), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Dining));
				bool qualityEdited = (currentQualityText != _diningQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Dining);
						AddRoom(GroupingType.Dining, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _familyRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize("Family Rooms", count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey("Family Rooms");
				bool qualityEdited = (currentQualityText != _familyRoomQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						// Family rooms are stored as living-room type and told apart only by the
						// summary group "Family Rooms", which this overload writes onto the room.
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.LivingRoom, true);
						// The extra "Family Rooms" argument selects the overload that sets the
						// summary group. That value is how the next load and DeleteRooms route
						// these rooms to the family item and tally.
						AddRoom(GroupingType.LivingRoom, count, count2, "Family Rooms", currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _laundryRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Laundry), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Laundry));
				bool qualityEdited = (currentQualityText != _laundryQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Laundry);
						AddRoom(GroupingType.Laundry, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _utilityRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Util), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Util));
				bool qualityEdited = (currentQualityText != _utilityQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Util);
						AddRoom(GroupingType.Util, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _foyerRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Entry), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Entry));
				bool qualityEdited = (currentQualityText != _entryQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Entry);
						AddRoom(GroupingType.Entry, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _hallwayRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Hall), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Hall));
				bool qualityEdited = (currentQualityText != _hallQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Hall);
						AddRoom(GroupingType.Hall, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _nookRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Nook), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Nook));
				bool qualityEdited = (currentQualityText != _nookQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Nook);
						AddRoom(GroupingType.Nook, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _walkinRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.WalkInCloset), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.WalkInCloset));
				bool qualityEdited = (currentQualityText != _walkInQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.WalkInCloset);
						AddRoom(GroupingType.WalkInCloset, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _sportCourtRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.SportCourt), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.SportCourt));
				bool qualityEdited = (currentQualityText != _sportCourtQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.SportCourt);
						AddRoom(GroupingType.SportCourt, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _denRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Den), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Den));
				bool qualityEdited = (currentQualityText != _denQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Den);
						AddRoom(GroupingType.Den, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _libraryRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Library), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Library));
				bool qualityEdited = (currentQualityText != _libraryQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Library);
						AddRoom(GroupingType.Library, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}

			resetInputData = true;
			for (int count = 0; count < 4; count++)
			{
				currentRoomCount = _pantryRoomCounts[count];
				totalRoomCount = _rmsAdditionalRooms.GetValueByKeyAndSize(_groupingRoutines.GetDBNamePlural(GroupingType.Pantry), count);
				currentQualityText = _rmsAdditionalRooms.GetQualityComboBoxItemByKey(_groupingRoutines.GetDBNamePlural(GroupingType.Pantry));
				bool qualityEdited = (currentQualityText != _pantryQualityUINameWhenLoaded);
				if (totalRoomCount > currentRoomCount)
				{
					for (int count2 = currentRoomCount + 1; count2 <= totalRoomCount; count2++)
					{
						string name = _pXVData.GetGroupNameFromGroupType(GroupingType.Pantry);
						AddRoom(GroupingType.Pantry, count, count2, currentQualityText, name, checkQualityEdited, qualityEdited, resetInputData);
						checkQualityEdited = false;
						resetInputData = false;
					}
				}
			}
		}

		/// <summary>
		/// Uses the type's plural database name as the summary group.
		/// </summary>
		private void AddRoom(GroupingType grpType, int roomSize, int sequenceNumber, string quality, string name, bool fillInputData, bool qualityEdited, bool resetCachedRoomInputData)
		{
			AddRoom(grpType, roomSize, sequenceNumber, _groupingRoutines.GetDBNamePlural(grpType), quality, name, fillInputData, qualityEdited, resetCachedRoomInputData);
		}

		/// <summary>
		/// Creates one room with the next free ID, its type, code and description, initializes it
		/// through the estimate data and applies the picklist quality, then appends it. The room is
		/// built apart from the collection and added only at the end.
		/// </summary>
		private void AddRoom(GroupingType grpType, int roomSize, int sequenceNumber, string summaryGroup, string quality, string name, bool fillInputData, bool qualityEdited, bool resetCachedRoomInputData)
		{
			XVRoomsDoc xvRoomsDoc = new XVRoomsDoc(_pXVData.XVRooms);

			XVRoomDoc xvRoom = new XVRoomDoc();

			// The ID is taken from the collection before the room is added, so each call gets the
			// next free value at that moment.
			int nextRoomID = xvRoomsDoc.NextAvailID;

			xvRoom.XVRooms = _pXVData.XVRooms;

			xvRoom.ID = nextRoomID;

			xvRoom.Type = grpType;

			xvRoom.SetCodeAndDesc(name, _pXVWrit.GetEDPL().ED.Xm8Tables.GroupCode, nextRoomID, _pXVWrit.Translator);
			xvRoom.BelowGrade = false;

			// InitializeRoom runs before the size, sequence number and summary group are set, so
			// these three values replace whatever it put there.
			_pXVData.InitializeRoom(xvRoom, false, fillInputData, resetCachedRoomInputData);
			xvRoom.RoomSize = roomSize;
			xvRoom.SequenceNum = sequenceNumber;
			xvRoom.RoomSummaryGroup = summaryGroup;

			// InitializeRoom may bring in a quality the user already edited; in that case the
			// picklist quality must not override it.
			bool qualityEdit = xvRoom.GetVarEdited(2);
			if (qualityEdit == false)
			{
				// The mixed name matches no quality, so a mixed combo leaves the quality
				// InitializeRoom chose.
				if (quality != XVData.MIXED_UINAME)
				{
					int qCount = _pXVData.GetQualities(false, true, false).Count;
					for (int count = 0; count < qCount; count++)
					{
						string qualityTag = _pXVData.GetTagForQualityIndex(count, false, true);
						string qualityDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(_pXVData.GetQualityDesc(qualityTag), _pXVWrit.ProfileCode);
						// Only a change of tag is applied, and only then can the quality be
						// flagged as edited, when the combo differs from its text at load.
						if (qualityDesc == quality && qualityTag != xvRoom.RoomQuality)
						{
							xvRoom.RoomQuality = qualityTag;
							xvRoom.RoomQualityPoints = xvRoom.GetRoomQualityPointsFromTag(qualityTag);
							if (qualityEdited == true)
							{
								xvRoom.PutVarEdited(2, true);
							}
						}
					}
				}
			}

			xvRoomsDoc.Add(xvRoom);
		}

		/// <summary>
		/// Rebuilds the label from the additional-rooms counts, listing only types with a nonzero
		/// count, in a fixed order. Example: 1 living room and 2 dens give the living-room plural
		/// name with ": 1", then a comma and two spaces, then the den plural name with ": 2".
		/// </summary>
		private void UpdateSummaryLabel()
		{
			int numberLivingRooms = this.GetTotalRoomCountForGroupType(GroupingType.LivingRoom);
			int numberDiningRooms = this.GetTotalRoomCountForGroupType(GroupingType.Dining);
			int numberFamilyRooms = this.GetTotalRoomCountForFamilyRooms();
			int numberLaundryRooms = this.GetTotalRoomCountForGroupType(GroupingType.Laundry);
			int numberUtilityRooms = this.GetTotalRoomCountForGroupType(GroupingType.Util);
			int numberEntryRooms = this.GetTotalRoomCountForGroupType(GroupingType.Entry);
			int numberHallwayRooms = this.GetTotalRoomCountForGroupType(GroupingType.Hall);
			int numberNookRooms = this.GetTotalRoomCountForGroupType(GroupingType.Nook);
			// This counts walk-in closets despite its name.
			int numberBathRooms = this.GetTotalRoomCountForGroupType(GroupingType.WalkInCloset);
			int numberSportCourts = this.GetTotalRoomCountForGroupType(GroupingType.SportCourt);
			int numberDensRooms = this.GetTotalRoomCountForGroupType(GroupingType.Den);
			int numberLibraries = this.GetTotalRoomCountForGroupType(GroupingType.Library);
			int numberPantries = this.GetTotalRoomCountForGroupType(GroupingType.Pantry);

			// The label is emptied and hidden first, so the append helpers start from an empty
			// text.
			_lblAdditionalRoomsSummary.Text = "";
			_lblAdditionalRoomsSummary.Visible = false;

			if (numberLivingRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.LivingRoom, numberLivingRooms);
			}

			if (numberDiningRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Dining, numberDiningRooms);
			}

			if (numberFamilyRooms != 0)
			{
				AddCommaToSummary();
				AddFamilyRoomTypeCountToSummary(numberFamilyRooms);
			}

			if (numberLaundryRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Laundry, numberLaundryRooms);
			}

			if (numberUtilityRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Util, numberUtilityRooms);
			}

			if (numberEntryRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Entry, numberEntryRooms);
			}

			if (numberHallwayRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Hall, numberHallwayRooms);
			}

			if (numberNookRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Nook, numberNookRooms);
			}

			if (numberBathRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.WalkInCloset, numberBathRooms);
			}

			if (numberSportCourts != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.SportCourt, numberSportCourts);
			}

			if (numberDensRooms != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Den, numberDensRooms);
			}

			if (numberLibraries != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Library, numberLibraries);
			}

			if (numberPantries != 0)
			{
				AddCommaToSummary();
				AddRoomTypeCountToSummary(GroupingType.Pantry, numberPantries);
			}

			string text = _lblAdditionalRoomsSummary.Text;
			// A non-empty summary means at least one additional room type has a count; with none
			// the label stays hidden.
			if (text.Length > 0)
			{
				// The label is shown only after its text is complete.
				_lblAdditionalRoomsSummary.Text = text;
				_lblAdditionalRoomsSummary.Visible = true;
			}
			else
			{
				_lblAdditionalRoomsSummary.Visible = false;
			}
		}

		/// <summary>
		/// Sums the small, medium, large and extra-large cells of the item whose key is the type's
		/// plural database name.
		/// </summary>
		private int  GetTotalRoomCountForGroupType(GroupingType grpType)
		{
			int returnValue = 0;
			returnValue = _rmsAdditionalRooms.GetSmallRoomValueByKey(_groupingRoutines.GetDBNamePlural(grpType)) + 
				_rmsAdditionalRooms.GetMediumRoomValueByKey(_groupingRoutines.GetDBNamePlural(grpType)) + 
				_rmsAdditionalRooms.GetLargeRoomValueByKey(_groupingRoutines.GetDBNamePlural(grpType)) + 
				_rmsAdditionalRooms.GetExtraLargeRoomValueByKey(_groupingRoutines.GetDBNamePlural(grpType));
			return returnValue;
		}

		/// <summary>
		/// Same sum for the item keyed "Family Rooms", which no grouping type's name reaches.
		/// </summary>
		private int GetTotalRoomCountForFamilyRooms()
		{
			int returnValue = 0;
			returnValue = _rmsAdditionalRooms.GetSmallRoomValueByKey("Family Rooms") + 
				_rmsAdditionalRooms.GetMediumRoomValueByKey("Family Rooms") + 
				_rmsAdditionalRooms.GetLargeRoomValueByKey("Family Rooms") + 
				_rmsAdditionalRooms.GetExtraLargeRoomValueByKey("Family Rooms");
			return returnValue;
		}

		/// <summary>
		/// Appends "name: count" to the label. AddCommaToSummary must run first to separate it from
		/// any earlier entry.
		/// </summary>
		private void AddRoomTypeCountToSummary(GroupingType grpType, int count)
		{
			string currentString = _lblAdditionalRoomsSummary.Text;
			string roomUIName = _groupingRoutines.GetUINamePlural(grpType);
			string summaryString = currentString + roomUIName + ": " + count.ToString();
			_lblAdditionalRoomsSummary.Text = summaryString;
		}

		/// <summary>
		/// Same as AddRoomTypeCountToSummary, but uses the fixed family-room plural name.
		/// </summary>
		private void AddFamilyRoomTypeCountToSummary(int count)
		{
			string currentString = _lblAdditionalRoomsSummary.Text;
			string roomUIName = XVData.FAMILY_ROOM_PLURAL_UI_NAME;
			string summaryString = currentString + roomUIName + ": " + count.ToString();
			_lblAdditionalRoomsSummary.Text = summaryString;
		}

		private void AddCommaToSummary()
		{
			string currentString = _lblAdditionalRoomsSummary.Text;
			// A separator is written only between entries, never before the first one.
			if (currentString.Length > 0)
			{
				string s1 = _lblAdditionalRoomsSummary.Text;
				string ss = s1 + ",  ";
				_lblAdditionalRoomsSummary.Text = ss;
			}
		}
		#endregion Save RoomsSection

		#region Validation

		/// <summary>
		/// Walks all stored rooms once to learn whether any non-attached room exists and whether
		/// kitchens and baths have valid surface percentages, then builds the error list. It
		/// returns null when nothing fails.
		/// </summary>
		public PageErrorInfo ValidatePage(int pageID)
		{
			PageErrorInfo pageErrorInfo = null;
			XVRoomsDoc xvRoomsDoc = new XVRoomsDoc(_pXVData.XVRooms);
			bool hasRooms = false;
			bool surfaceItemKitchens = true;
			bool surfaceItemBathrooms = true;
			// Surface percentages are checked for residential estimates, and for condos only when
			// cabinets and countertops are included.
			bool surfaceItemCalculations = _pXVData.IsResidential || (_pXVData.IsCondoBWI && _pXVData.CondoIncludesCabinetsAndCountertops);

			XVRoomDoc xvRoom = new XVRoomDoc();
            if (xvRoomsDoc.GetFirst(xvRoom))
			{
				do
				{
                    // Any single non-attached room is enough, so hasRooms stays true once set.
                    if (GroupingRoutines.IsAttachedType(xvRoom.Type) == false && hasRooms == false)
					{
						hasRooms = true;
					}

					if (surfaceItemCalculations == true)
					{
						if (xvRoom.Type == GroupingType.Kitchen)
						{
							if (surfaceItemKitchens == true)
							{
								// Once one kitchen fails, later kitchens are not checked; one
								// failure is enough to report the error.
								surfaceItemKitchens = SurfaceItemPercentageIsValid(xvRoom);
							}
						}

						// Every bath kind is checked together, so one failing bath of any kind
						// gives the single bath error.
						if (xvRoom.IsBathType == true)
						{
							if (surfaceItemBathrooms == true)
							{
								surfaceItemBathrooms = SurfaceItemPercentageIsValid(xvRoom);
							}
						}
					}
				}
				while (xvRoomsDoc.GetNext(xvRoom, xvRoom));
			}

			if (surfaceItemCalculations == true)
			{
				if (surfaceItemKitchens == false)
				{
					// Errors are added in order: kitchen surfaces, bath surfaces, then no rooms.
					// The first error creates the info object and later ones join its list, each
					// pointing at the picker to focus.
					pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _rmsKitchens, XVRS.ERROR_MESSAGE_KITCHEN);
				}
				if (surfaceItemBathrooms == false)
				{
					pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _rmsBathrooms, XVRS.ERROR_MESSAGE_BATHROOM);
				}
			}

			if (hasRooms == false)
			{
				// The page error is always returned for an empty home, but the on-card icon
				// follows the same first-time rule as ShowHideErrorIcon.
				pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _rmsKitchens, XVRS.FINISHED_ROOMS_NOT_DEFINED);
				// This only sets the icon; clearing it is left to ShowHideErrorIcon.
				if (_pXVWrit.GetResultsPageSeen() == true || _firstTime != true)
				{
					_epRooms.SetError(_crdRooms, XVRS.FINISHED_ROOMS_NOT_DEFINED);
				}
			}

			return pageErrorInfo;
		}

		/// <summary>
		/// Adds the room's values for every question in the counter and vanity tops section, read
		/// through a filter built from that section's tag, and tests the sum. Example: values 60
		/// and 40 sum to 100 and pass.
		/// </summary>
		private bool SurfaceItemPercentageIsValid(XVRoomDoc room)
		{
			ABPairSet filter = new ABPairSet();
			const XVDataRes.ResQuestSection section = XVDataRes.ResQuestSection.CounterVanityTops;
			XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[(int)section]);
			Questions questions = new Questions();
			// The freshly created Questions object is replaced by the section's list from the
			// estimate data.
			questions = _pXVData.GetQuestions((int)section);

			int pctTotal = 0;
			foreach (Question question in questions)
			{
				pctTotal += room.GetItemValue(filter, question.Tag);
			}

			// The surface item percentages must add up to exactly 100; both 0 (nothing entered)
			// and 90 fail.
			return pctTotal == 100;
		}

		/// <summary>
		/// Sums every item of all four pickers. A total above zero enables the link and sets the
		/// writer's CanNavigateToFinishAndFeatures flag; zero disables both.
		/// </summary>
		private void EnableDisableFinishAndFeaturesLink()
		{
			int roomCount = 0;
			roomCount += _rmsKitchens.GetTotalRoomCountForAllRoomSelectorItems();
			roomCount += _rmsBathrooms.GetTotalRoomCountForAllRoomSelectorItems();
			roomCount += _rmsBedrooms.GetTotalRoomCountForAllRoomSelectorItems();
			roomCount += _rmsAdditionalRooms.GetTotalRoomCountForAllRoomSelectorItems();

			if (roomCount > 0)
			{
				_lblFinishAndFeatures.Enabled = true;
				_pXVWrit.CanNavigateToFinishAndFeatures = true;
			}
			else
			{
				_lblFinishAndFeatures.Enabled = false;
				_pXVWrit.CanNavigateToFinishAndFeatures = false;
			}
		}

		/// <summary>
		/// Creates the error info on the first error and appends to it afterwards. The caller must
		/// keep the returned object, since on the first call it is a new one.
		/// </summary>
		private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
		{
			if (info == null)
			{
				PageErrorInfo newInfo = new PageErrorInfo(pageID, focusControl, message);
				info = newInfo;
			}
			else
			{
				info.AddToList(pageID, focusControl, message);
			}

			return info;
		}
		#endregion Validation
		
		#region Set Focus

		/// <summary>
		/// Restores focus to the control whose name the focus handlers last stored. It searches the
		/// card's children and then each child's own children, stopping at a child-level match. The
		/// pickers and the button sit inside the room-type panel, so they are found at the second
		/// level; nothing deeper is searched.
		/// </summary>
		public void SetFocusControl()
		{
			string controlName = _pXVWrit.GetFocusControlName();
			Control focusToControl = null;
			bool gotFocus = false;

			Control[] controlArray = new Control[1];
			// Assumes the card is this control's only child; the search then goes two levels below
			// it.
			this.Controls.CopyTo(controlArray, 0);
			Control parentControl = controlArray[0];
	
			int childCount = parentControl.Controls.Count;
			Control[] parentControlChildArray = new Control[childCount];
			parentControl.Controls.CopyTo(parentControlChildArray, 0);
			for (int count = 0; count < childCount; count++)
			{
				focusToControl = parentControlChildArray[count];
				if (focusToControl.Name == controlName)
				{
					focusToControl.Focus();
					gotFocus = true;
					break;
				}
				else
				{
					// After a grandchild matches, the outer loop still continues, but gotFocus
					// then skips the grandchild search for the remaining children.
					if (gotFocus == false)
					{
						foreach (Control grandchildControl in focusToControl.Controls)
						{
							if (grandchildControl.Name == controlName)
							{
								grandchildControl.Focus();
								gotFocus = true;
								break;
							}
						}
					}
				}
			}
		}
		#endregion Set Focus

		#region Default Room Sizes dialog
		/// <summary>
		/// Opens the default room sizes dialog modally over this control, with the estimate's
		/// default size data. The using block disposes it once it closes.
		/// </summary>
		private void _lnkDefaultRoomSizes_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (DefaultRoomSizes dialog = new DefaultRoomSizes())
			{
				dialog.Initialize(_pXVData.GetDefaultRoomSizeData());

				dialog.ShowDialog(this);
			}
		}
		#endregion
	}
}
