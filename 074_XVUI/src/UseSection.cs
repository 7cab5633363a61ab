/*
 * A Windows Forms control that edits the use part of an estimate: a primary building with its list
 * of uses, any attached buildings with theirs, a running total of square footage and a property
 * slope choice. Initialize must run first, since it stores the XVData and XVWriter that every
 * load, save and validation call reads through. InitializeUseInformation builds the grouped use
 * choices from the purpose questions. LoadData turns the primary occupancy and the document's
 * secondary occupancies into UseDataToSave lists for the child controls, and SaveData rebuilds
 * those occupancies from the children. Edits in the children bubble up through UseSectionChanged,
 * whose own handler marks the writer changed and clears default-applied flags unless _onLoadOrSave
 * is set, and the Validate methods read the stored data, not the controls, threading one
 * PageErrorInfo through every check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace XV.UI
{
	/// <summary>
	/// The protected virtual methods with empty bodies are hooks: in this class they do nothing, so
	/// dimensions, defaults and square-footage detail are loaded or saved only where a subclass
	/// overrides them.
	/// </summary>
	public class UseSection : UserControl
	{
		/// <summary>
		/// InitializeComponent must come first, because LanguageReplacer is handed the finished
		/// control tree under the key of this class's full name, and the emphasis label can only be
		/// set up once the designer has created it.
		/// </summary>
		public UseSection()
		{
			InitializeComponent();
			LanguageReplacer.Replace("XV.UI.UseSection", this);
			InitializeEmphasisLabels();
		}

		/// <summary>
		/// Runs only from the constructor, after InitializeComponent has created _lblPropertySlope.
		/// </summary>
		private void InitializeEmphasisLabels()
		{
			_lblPropertySlope.InitializeRichTextBox();
		}

		/// <summary>
		/// Stores the data and writer objects that every later load, save and validation call
		/// dereferences, so it must run before LoadData, SaveData or ValidatePage. The button texts
		/// set here replace the designer's literal strings with resource strings. Setting
		/// UseDimensions only stores the flag; the child controls receive it later, when
		/// SetupPrimaryBuildingItem and SetupAttachedBuildings copy the value current at that time.
		/// </summary>
		public void Initialize(XVData xvData, XVWriter xvWrit,
			int uiSectionSeen, bool useDimensions)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_uiSectionSeen = uiSectionSeen;

			// Each call adds one more subscription, so calling Initialize twice would run
			// _useSectionChanged twice for every change.
			WireUpEvents();

			_primaryBuildingItem.AddRemoveText = Ixrerio.Data.XVRes.XVRS.ADD;
			_primaryBuildingItem.BuildingText = Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDING;

			UseDimensions = useDimensions;
		}

		/// <summary>
		/// Subscribes this control to its own UseSectionChanged event, so the document bookkeeping
		/// in _useSectionChanged runs whenever OnUseSectionChanged raises it, alongside any outside
		/// subscribers.
		/// </summary>
		protected void WireUpEvents()
		{
			UseSectionChanged += _useSectionChanged;
		}

		public bool AttachedBuildingsExist
		{
			get { return _attachedBuildings.AttachedBuildingsExist; }
		}

		/// <summary>
		/// The setter pushes the value down to both child controls on each assignment, so the
		/// children's error icons follow this property; the Setup methods also copy it when they
		/// run.
		/// </summary>
		public bool ShowErrorIcons
		{
			get { return _showErrorIcons; }
			set
			{
				_showErrorIcons = value;
				_primaryBuildingItem.ShowErrorIcons = _showErrorIcons;
				_attachedBuildings.ShowErrorIcons = _showErrorIcons;
			}
		}

		/// <summary>
		/// Write-only: the value is inserted into the localized label text, and
		/// SquareFootageChanged supplies either an N0-formatted number or the N/A resource string.
		/// </summary>
		public string TotalSquareFootage
		{
			set { _lblTotalSF.Text = Ixrerio.Data.XVRes.XVRS.TOTAL_SQUARE_FOOTAGE_OF_ALL_BUILDINGS_0(value); }
		}

		/// <summary>
		/// Plain flag with no side effects; it selects between the dimensioned and square-footage
		/// paths in loading, saving, change handling and validation.
		/// </summary>
		public bool UseDimensions
		{
			get { return _useDimensions; }
			set { _useDimensions = value; }
		}

		/// <summary>
		/// Private backing delegate for UseSectionChanged; it stays null until the first handler is
		/// added, which OnUseSectionChanged checks before invoking it.
		/// </summary>
		event UseSectionChangedEventHandler UseSectionChangedDelegates;
		public event UseSectionChangedEventHandler UseSectionChanged
		{
			add { UseSectionChangedDelegates += value; }
			remove { UseSectionChangedDelegates -= value; }
		}

		/// <summary>
		/// Hands one list per attached building to the child control, then lets a subclass fill
		/// square-footage detail; the base hook does nothing.
		/// </summary>
		private void AddAttachedUseItems(List<List<UseDataToSave>> useDatas)
		{
			_attachedBuildings.AddUseItems(useDatas);

			SetSFDetailForAttachedBuildings();
		}

		/// <summary>
		/// Primary uses go in before the attached buildings; LoadUses calls this once with the
		/// lists it built from the document.
		/// </summary>
		public void AddAttachedAndPrimaryUseItems(
			List<UseDataToSave> primaryUseDatas, List<List<UseDataToSave>> attachedUseDatas)
		{
			AddPrimaryUseItems(primaryUseDatas);
			AddAttachedUseItems(attachedUseDatas);
		}

		private void AddPrimaryUseItems(List<UseDataToSave> useDatas)
		{
			_primaryBuildingItem.AddUseItems(useDatas);

			SetSFDetailForPrimaryBuilding();
		}

		private void AddPropertySlopeItem(string item)
		{
			_cmbPropertySlope.Items.Add(item);
		}

		/// <summary>
		/// Stacks the total square footage panel under the attached buildings and the slope panel
		/// under that, then resizes the card and the control. For example, with the attached
		/// buildings ending at 688, the 32-high total panel spans 688 to 720, the 40-high slope
		/// panel spans 720 to 760, and the card and the control become 770 high.
		/// </summary>
		protected virtual void AdjustBelowAttachedBuildings()
		{
			_pnlTotalSquareFootage.Top = _attachedBuildings.Bottom;
			_pnlPropertySlope.Top = _pnlTotalSquareFootage.Bottom;

			AdjustBelowPropertySlope();
		}

		/// <summary>
		/// Starts the layout cascade from the top when the primary item resizes: the attached
		/// buildings move to just below it, then everything under them follows.
		/// </summary>
		private void AdjustBelowPrimaryBuildingItem()
		{
			_attachedBuildings.Top = _primaryBuildingItem.Bottom;

			AdjustBelowAttachedBuildings();
		}

		protected void AdjustBelowPropertySlope()
		{
			// Ten pixels of margin below the slope panel; the control's own height is kept equal
			// to the card's so the whole card stays visible inside the control.
			_crdUse.Height = _pnlPropertySlope.Bottom + 10;
			Height = _crdUse.Height;
		}

		/// <summary>
		/// While AttachedBuildingsExist is false the attached control is not asked at all, and the
		/// answer rests on the primary item alone.
		/// </summary>
		private bool AnySquareFootagesApply()
		{
			// this will tell us whether we need to put the square footage at all or N/A
			if (_primaryBuildingItem.AnySquareFootagesApply() ||
				(_attachedBuildings.AttachedBuildingsExist && _attachedBuildings.AnySquareFootagesApply()))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The base version does not use imageName: it always loads the embedded resource
		/// no_graphic.gif, found through the namespace of UseSection, and hands it to SetGraphic.
		/// Being virtual, an override can pick a picture from imageName instead.
		/// </summary>
		protected virtual void ChangeGraphic(string imageName)
		{
			Bitmap bitmap = new Bitmap(typeof(UseSection), "no_graphic.gif");
			SetGraphic(bitmap);
		}

		private void ClearPropertySlope()
		{
			_cmbPropertySlope.Items.Clear();
		}

		/// <summary>
		/// Empties both child controls; SaveUses calls this after writing when the caller asks for
		/// a clear.
		/// </summary>
		private void ClearUses()
		{
			_primaryBuildingItem.ClearUses();
			_attachedBuildings.ClearUses();
		}

		private List<List<UseDataToSave>> GetAttachedUseDataToSave()
		{
			return _attachedBuildings.GetUseDataToSave();
		}

		private List<UseDataToSave> GetPrimaryUseDataToSave()
		{
			return _primaryBuildingItem.GetUseDataToSave();
		}

		private string GetPropertySlopeText()
		{
			return _cmbPropertySlope.Text;
		}

		/// <summary>
		/// Raises UseSectionChanged to every handler, including this control's own
		/// _useSectionChanged added by WireUpEvents, and only then asks a subclass to refresh
		/// square-footage detail visibility, so that refresh sees the state after all handlers ran.
		/// The primary item, the attached buildings and the slope combo all funnel their changes
		/// through here.
		/// </summary>
		private void OnUseSectionChanged(bool purposeChanged, bool qualityChanged,
		                                 XVSecondaryOccupancyDoc secondaryOccupancyDoc)
		{
			if (UseSectionChangedDelegates != null)
			{
				UseSectionChangedDelegates(purposeChanged, qualityChanged, secondaryOccupancyDoc);
			}

			UpdateSFDetailVisible();
		}

		/// <summary>
		/// Disposes the image currently shown before replacing it, so the picture box owns whatever
		/// bitmap it holds: a bitmap passed in here is disposed on the next call and must not be
		/// disposed or displayed elsewhere by the caller.
		/// </summary>
		protected void SetGraphic(Bitmap bitmap)
		{
			if (_pbUse.Image != null)
			{
				_pbUse.Image.Dispose();
			}

			_pbUse.Image = bitmap;
		}

		/// <summary>
		/// Setting SelectedIndex on an empty ComboBox to anything but -1 throws, hence the guard;
		/// with items present the index must still be in range. The assignment raises
		/// SelectedIndexChanged, which reaches OnUseSectionChanged.
		/// </summary>
		private void SetPropertySlopeSelectedIndex(int index)
		{
			if (_cmbPropertySlope.Items.Count > 0)
			{
				_cmbPropertySlope.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Copies the current ShowErrorIcons and UseDimensions into the attached buildings control
		/// before it builds its container, so both must already be set; Initialize is where
		/// UseDimensions is set. The handlers are added on every call, so a second call doubles
		/// each notification. SquareFootageChanged is passed as a method group, and which of its
		/// two overloads is bound depends on the child's event type.
		/// </summary>
		protected void SetupAttachedBuildings(bool attachedBuildingsExist)
		{
			_attachedBuildings.ShowErrorIcons = ShowErrorIcons;
			_attachedBuildings.UseDimensions = UseDimensions;
			_attachedBuildings.AddBuildingContainer();
			_attachedBuildings.AttachedBuildingsExist = attachedBuildingsExist;
			_attachedBuildings.InitializeAfterLoad();
			_attachedBuildings.AttachedBuildingsChanged += _attachedBuildings_AttachedBuildingsChanged;
			_attachedBuildings.SquareFootageChanged += SquareFootageChanged;
			_attachedBuildings.UseComboBoxSelectedIndexChanged += _attachedBuildings_UseComboBoxSelectedIndexChanged;
		}

		/// <summary>
		/// Marks the child as the primary building, hides its add/remove control and copies the
		/// flags before AddUseContainer runs, then places the attached buildings directly below it
		/// and the slope panel directly below those. As with SetupAttachedBuildings, each call adds
		/// the event handlers again.
		/// </summary>
		protected void SetupPrimaryBuildingItem()
		{
			_primaryBuildingItem.ShowErrorIcons = ShowErrorIcons;
			_primaryBuildingItem.IsPrimaryBuildingItem = true;
			_primaryBuildingItem.AddRemoveIsVisible = false;
			_primaryBuildingItem.UseDimensions = UseDimensions;
			_primaryBuildingItem.SquareFootageChanged += SquareFootageChanged;
			_primaryBuildingItem.UseComboBoxSelectedIndexChanged +=_primaryBuildingItem_UseComboBoxSelectedIndexChanged;
			_primaryBuildingItem.BuildingItemChanged += _primaryBuildingItem_BuildingItemChanged;

			_primaryBuildingItem.AddUseContainer();

			_attachedBuildings.Top = _primaryBuildingItem.Bottom;
			_pnlPropertySlope.Top = _attachedBuildings.Bottom;
		}

		public void SetFocus()
		{
			_primaryBuildingItem.SetFocus(0,0);
		}

		/// <summary>
		/// The primary item gets the IPU and IBU lists and the attached buildings get the IAU and
		/// IBU lists, so the IBU list object, and the UseData items in it, are shared by both
		/// children.
		/// </summary>
		private void SetUseDatas(List<UseData> useDatasIPU, List<UseData> useDatasIBU, List<UseData> useDatasIAU)
		{
			_primaryBuildingItem.SetUseDatas(useDatasIPU, useDatasIBU, false);
			_attachedBuildings.SetUseDatas(useDatasIAU, useDatasIBU);
		}

		/// <summary>
		/// Empty hooks: in this class square-footage detail is neither filled in after items are
		/// added nor shown or hidden on change.
		/// </summary>
		protected virtual void SetSFDetailForPrimaryBuilding() { }
		protected virtual void SetSFDetailForAttachedBuildings() { }
		protected virtual void UpdateSFDetailVisible() { }

		#region Event Handlers
		/// <summary>
		/// Every square footage or use change lands here. Outside load and save it marks the writer
		/// changed, then rebuilds the total label from the primary total plus the attached total
		/// when attached buildings exist. For example, 1200 and 800 give 2000, shown through N0 as
		/// 2,000 under an English culture; when no use has applicable square footage the label
		/// shows the N/A string instead.
		/// </summary>
		private void SquareFootageChanged()
		{
			if (!_onLoadOrSave)
			{
				_pXVWrit.SetChanged();
			}

			// this will tell us whether we need to put the square footage at all or N/A
			if (AnySquareFootagesApply())
			{
				int primBuilding = _primaryBuildingItem.TotalSquareFootage;
				int attachedBuildings = 0;
				if (_attachedBuildings.AttachedBuildingsExist)
				{
					attachedBuildings = _attachedBuildings.TotalSquareFootage;
				}
				int sf = primBuilding + attachedBuildings;
				TotalSquareFootage = sf.ToString("N0");
			}
			else
			{
				TotalSquareFootage = Ixrerio.Data.XVRes.XVRS.N_A;
			}
		}

		/// <summary>
		/// True for the whole of LoadData and SaveData, so the change events that the children and
		/// the slope combo raise while being filled or emptied neither mark the writer changed nor
		/// clear default-applied flags.
		/// </summary>
		protected bool _onLoadOrSave = false;

		private void _attachedBuildings_AttachedBuildingsChanged(
			bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
		{
			OnUseSectionChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
		}

		/// <summary>
		/// Any size change of the attached buildings control moves the panels below it and resizes
		/// the card.
		/// </summary>
		private void _attachedBuildings_SizeChanged(object sender, EventArgs e)
		{
			AdjustBelowAttachedBuildings();
		}

		#region _attachedBuildings_UseComboBoxSelectedIndexChanged
		/// <summary>
		/// A use choice in an attached building can change which square footages apply, so the
		/// total is recomputed; this path does not raise UseSectionChanged.
		/// </summary>
		private void _attachedBuildings_UseComboBoxSelectedIndexChanged()
		{
			SquareFootageChanged();
		}
		#endregion

		#region _cmbPropertySlope_SelectedIndexChanged
		/// <summary>
		/// Passes no purpose or quality change and a null document, so _useSectionChanged only
		/// marks the writer changed; a slope change clears no default-applied flag.
		/// </summary>
		private void _cmbPropertySlope_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnUseSectionChanged(false, false, null);
		}
		#endregion

		#region _primaryBuildingItem_BuildingItemChanged
		/// <summary>
		/// Forwards the primary item's change as is; a null document makes _useSectionChanged clear
		/// the XVData flags, a non-null one flags that secondary occupancy instead.
		/// </summary>
		private void _primaryBuildingItem_BuildingItemChanged(bool purposeChanged, bool qualityChanged,
			XVSecondaryOccupancyDoc secondaryOccupancyDoc)
		{
			OnUseSectionChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
		}
		#endregion

		private void _primaryBuildingItem_SizeChanged(object sender, EventArgs e)
		{
			AdjustBelowPrimaryBuildingItem();
		}

		/// <summary>
		/// Only a combo on the primary use row changes the picture; every use change, primary or
		/// not, recomputes the total.
		/// </summary>
		private void _primaryBuildingItem_UseComboBoxSelectedIndexChanged(bool isPrimaryUseUseItem, string imageName)
		{
			if (isPrimaryUseUseItem)
			{
				ChangeGraphic(imageName);
			}
			SquareFootageChanged();
		}

		/// <summary>
		/// EventHandler-shaped overload, so the same recompute can be bound to events that carry a
		/// sender and arguments.
		/// </summary>
		private void SquareFootageChanged(object sender, EventArgs e)
		{
			SquareFootageChanged();
		}

		#region _useSectionChanged
		// This is for making the changes to the rest of the application when something changes.
		private void _useSectionChanged(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
		{
			// Skipped entirely during load and save. A purpose change clears all three
			// default-applied flags, structure, structural options and common fixtures, either on
			// XVData when no secondary document is given or as NeedsReset flags on that document.
			// A quality change clears only the common fixtures flag, and only in dimensioned mode;
			// without dimensions a quality change just marks the writer changed.
			if (!_onLoadOrSave)
			{
				_pXVWrit.SetChanged();

				if (_useDimensions)
				{
					if (purposeChanged)
					{
						if (secondaryOccupancyDoc == null)
						{
							_pXVData.PutStructureDefaultsApplied(false);
							_pXVData.PutStructuralOptionsDefaultsApplied(false);
							_pXVData.PutCommonFixturesDefaultsApplied(false);
						}
						else
						{
							secondaryOccupancyDoc.StructureDataNeedsReset = true;
							secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
							secondaryOccupancyDoc.CommonFixturesDataNeedsReset = true;
						}
					}
					if (qualityChanged)
					{
						if (secondaryOccupancyDoc == null)
						{
							_pXVData.PutCommonFixturesDefaultsApplied(false);
						}
						else
						{
							secondaryOccupancyDoc.CommonFixturesDataNeedsReset = true;
						}
					}
				}
				else
				{
					if (purposeChanged)
					{
						if (secondaryOccupancyDoc == null)
						{
							_pXVData.PutStructureDefaultsApplied(false);
							_pXVData.PutStructuralOptionsDefaultsApplied(false);
							_pXVData.PutCommonFixturesDefaultsApplied(false);
						}
						else
						{
							secondaryOccupancyDoc.StructureDataNeedsReset = true;
							secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
							secondaryOccupancyDoc.CommonFixturesDataNeedsReset = true;
						}
					}
				}
			}
		}
		#endregion
		#endregion

		#region Validation
		/// <summary>
		/// Merges a partial result: a null piece leaves info as it was, a null info adopts the
		/// piece as its head, and otherwise the piece is appended to the existing head.
		/// </summary>
		private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo piece)
		{
			if (piece != null)
			{
				if (info == null)
				{
					info = piece;
				}
				else
				{
					info.AddToList(piece);
				}
			}

			return info;
		}

		/// <summary>
		/// The head is created by the first error and each later error is appended to it, so
		/// callers must keep the returned object: starting from null, the first call returns a new
		/// PageErrorInfo and every later call returns that same object.
		/// </summary>
		public PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, int buildingID, bool buildingDimension, int useID,
			int controlID, string errorMessage)
		{
			if (info == null)
			{
				info = new PageErrorInfo(pageID, buildingID, buildingDimension, useID, controlID, errorMessage);
			}
			else
			{
				info.AddToList(pageID, buildingID, buildingDimension, useID, controlID, errorMessage);
			}

			return info;
		}

		/// <summary>
		/// Flattens the grouped uses in the order the headers were first seen. Each non-empty group
		/// contributes an empty UseData, then a UseData carrying the header string, then its uses,
		/// so headers holding two and one uses yield 4 + 3 = 7 entries. Headers are looked up with
		/// the indexer, so every header in the order list must also be a key; DoPurposeGroupHeader
		/// adds both together.
		/// </summary>
		private static void DoHeaderOrderList(IList<string> headerOrderList,
			IDictionary<string, List<UseData>> hashGroupHeaderToUses, ICollection<UseData> useDatas)
		{
			int count = headerOrderList.Count;
			for (int c = 0; c < count; ++c)
			{
				string header = headerOrderList[c];
				List<UseData> uses = hashGroupHeaderToUses[header];
				if (uses.Count != 0)
				{
					useDatas.Add(new UseData());
					useDatas.Add(new UseData(0, 0, "", 0, 1, new List<QualityData>(), header, UseDimensionedBy.LengthWidth, ""));
					int numUses = uses.Count;
					for (int i = 0; i < numUses; ++i)
					{
						UseData useData = uses[i];
						useDatas.Add(useData);
					}
				}
			}
		}

		/// <summary>
		/// Returns the list for a header, creating it on first sight; a new header is also appended
		/// to headerOrderList, because Dictionary does not promise an enumeration order and the
		/// groups must follow question order.
		/// </summary>
		private static List<UseData> DoPurposeGroupHeader(Dictionary<string, List<UseData>> hashGroupHeaderToUses,
			string purposeGroupHeader, List<string> headerOrderList)
		{
			List<UseData> uses;

			if (hashGroupHeaderToUses.ContainsKey(purposeGroupHeader))
			{
				uses = hashGroupHeaderToUses[purposeGroupHeader];
			}
			else
			{
				uses = new List<UseData>();
				hashGroupHeaderToUses.Add(purposeGroupHeader, uses);
				headerOrderList.Add(purposeGroupHeader);
			}
			return uses;
		}

		/// <summary>
		/// Builds the three choice lists the children offer, IPU, IBU and IAU. For each purpose
		/// question it translates the texts, groups the use under its header, fetches the qualities
		/// for that purpose and records the dimension style. A question may set several flags, and
		/// then one UseData object goes into each matching list. XVData's PurposeOrUse is switched
		/// to each question in turn and restored afterwards to the value it held on entry.
		/// </summary>
		protected void InitializeUseInformation()
		{
			// Get questions for primary occupancy and secondary occupancies
			Questions purposeQuestions = _pXVData.GetQuestions(_pXVData.PUSection, true);
			int numQs = purposeQuestions.Count;

			// Setup filters for each type of use.
			ABPairSet filterIPU = new ABPairSet();
			// Kept so the loop below, which switches PurposeOrUse to each question's tag, can put
			// the original back once all questions are read.
			string purposeOrUseSave = _pXVData.PurposeOrUse;
			XVData.CreateSectionFilter(filterIPU, _pXVData.GetQuestionSectionTag(_pXVData.PUSection));

			Dictionary<string, List<UseData>> hashGroupHeaderToUsesIPU = new Dictionary<string, List<UseData>>();
			List<string> headerOrderListIPU = new List<string>();				

			Dictionary<string, List<UseData>> hashGroupHeaderToUsesIBU = new Dictionary<string, List<UseData>>();
			List<string> headerOrderListIBU = new List<string>();				

			Dictionary<string, List<UseData>> hashGroupHeaderToUsesIAU = new Dictionary<string, List<UseData>>();
			List<string> headerOrderListIAU = new List<string>();				

			for (int i = 0; i < numQs; ++i)
			{
				Question qi = purposeQuestions[i];

				// Fetch relevant information from the db.
				string purposeTag = qi.Tag;
				string purposeDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(qi.Desc, _pXVWrit.ProfileCode);
				string purposeGroup = _pXVWrit.Translator.IHEldaVioRealToDisp(qi.Group, _pXVWrit.ProfileCode);
				string purposeHeader = _pXVWrit.Translator.IHEldaVioRealToDisp(qi.Header, _pXVWrit.ProfileCode);
				string imageName = qi.Image;
				string dimensionedBy = qi.Dim;
				bool isIPU = qi.IPU;
				bool isIBU = qi.IBU;
				bool isIAU = qi.IAU;
				int profile = qi.Profile;
				int eaveHeight = qi.Evh;
				int loftHeight = qi.Loft;
				int avgStoryHeight = qi.AvgStoryHeight;

				// A profile of zero is stored as 1.
				if (profile == 0)
				{
					profile = 1;
				}
	            
				string useDesc;
				// A non-empty group is prefixed to the description: group Farm and description
				// Barn give Farm -- Barn; with an empty group the description stays as it is.
				if (purposeGroup.Length > 0)
				{
					string purpAndGroup = purposeGroup + " -- " + purposeDesc;
					purposeDesc = purpAndGroup;
					useDesc = purposeDesc;
				}
				else
				{
					useDesc = purposeDesc;
				}

				string purposeGroupHeader = purposeHeader;

				// Setup the appropriate hashtable for the kind of use we are currently looking at.
				List<UseData> usesForHashGroupHeaderIPU = new List<UseData>();
				List<UseData> usesForHashGroupHeaderIBU = new List<UseData>();
				List<UseData> usesForHashGroupHeaderIAU = new List<UseData>();

				// The lists made just above are placeholders for flags that are off; they never
				// reach a dictionary, and the adds further down test the same flags, so nothing is
				// written to them.
				if (isIPU)
				{
					usesForHashGroupHeaderIPU = DoPurposeGroupHeader(hashGroupHeaderToUsesIPU, purposeGroupHeader, headerOrderListIPU);
				}
				if (isIBU)
				{
					usesForHashGroupHeaderIBU = DoPurposeGroupHeader(hashGroupHeaderToUsesIBU, purposeGroupHeader, headerOrderListIBU);
				}
				if (isIAU)
				{
					usesForHashGroupHeaderIAU = DoPurposeGroupHeader(hashGroupHeaderToUsesIAU, purposeGroupHeader, headerOrderListIAU);
				}

				// Go through all the pieces to find the right qualities for the use(purpose) question.
				_pXVData.PutPurposeOrUse(purposeTag, false); // We must do this or the next function will die.
				List<QualityData> qualityDatas = new List<QualityData>();
				IHBlockArray blocks = new IHBlockArray();

				// Only the first block that the INPUT/STRUCTURE/Q path yields is parsed; with no
				// blocks the use gets an empty quality list.
				List<string> qualityPath = new List<string> {"INPUT", "STRUCTURE", "Q"};
				_pXVData.GetConditionalDataBlocks(qualityPath, blocks);
				int numB = blocks.Count;
				if (numB > 0)
				{
					string data = blocks[0].Data;
					Questions qualities = new Questions();
					_pXVData.FillQuestionArrayFromIH(qualities,	data);

					int numQ = qualities.Count;
					for (int j = 0; j < numQ; ++j)
					{
						string qualityTag = qualities[j].Tag;
						// Minimal finish qualities are left out of every use's quality choices.
						if (!_pXVData.IsMinimalFinishQualityTag(qualityTag))
						{
							string qualityDescription = qualities[j].Desc;
							QualityData qualityData = new QualityData();
							qualityData.QualityDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(
							                          	qualityDescription, _pXVWrit.ProfileCode);
							qualityData.QualityTag = qualityTag;
							qualityDatas.Add(qualityData);
						}
					}
				}

				// Set up the new use data item.
				UseData useData = new UseData();
				useData.ImageName = imageName;
				useData.Profile = profile;
				useData.EaveHeight = eaveHeight;
				useData.Loft = loftHeight;
				useData.AverageStoryHeight = avgStoryHeight;
				useData.QualityData = qualityDatas;
				// Four leading spaces indent each use under its header row in the list.
				useData.UseDesc = string.Format("    {0}", useDesc);

				// The dimension code maps to the enum; an empty code counts as LW, and any code
				// not listed leaves UseDimensionedBy as the UseData constructor set it.
				if (dimensionedBy == "LW" || dimensionedBy.Length == 0)
				{
					useData.UseDimensionedBy = UseDimensionedBy.LengthWidth;
				}
				else if (dimensionedBy == "LWP")
				{
					useData.UseDimensionedBy = UseDimensionedBy.LengthWidthProfile;
				}
				else if (dimensionedBy == "DH")
				{
					useData.UseDimensionedBy = UseDimensionedBy.DiameterHeight;
				}
				else if (dimensionedBy == "DBCH")
				{
					useData.UseDimensionedBy = UseDimensionedBy.DiameterBushelCapacityHeight;
				}
				else if (dimensionedBy == "HBC")
				{
					useData.UseDimensionedBy = UseDimensionedBy.HeightBushelCapacity;
				}
				useData.UseTag = purposeTag;

				// The same object is shared by every list whose flag is set.
				if (isIPU)
				{
					usesForHashGroupHeaderIPU.Add(useData);
				}
				if (isIBU)
				{
					usesForHashGroupHeaderIBU.Add(useData);
				}
				if (isIAU)
				{
					usesForHashGroupHeaderIAU.Add(useData);
				}
			}  // end for loop going through all the purposes

			// Now for each filter type (IPU, IBU, IAU) create a list of use data to add to the
			// use items... and one with which a newly saved job can be started.
			List<UseData> useDatasIPU = new List<UseData>();
			DoHeaderOrderList(headerOrderListIPU, hashGroupHeaderToUsesIPU, useDatasIPU);

			List<UseData> useDatasIBU = new List<UseData>();
			DoHeaderOrderList(headerOrderListIBU, hashGroupHeaderToUsesIBU, useDatasIBU);

			List<UseData> useDatasIAU = new List<UseData>();
			DoHeaderOrderList(headerOrderListIAU, hashGroupHeaderToUsesIAU, useDatasIAU);

			// Restores the purpose that was current before the loop.
			_pXVData.PutPurposeOrUse(purposeOrUseSave, false);

			SetUseDatas(useDatasIPU, useDatasIBU, useDatasIAU);
		}

		/// <summary>
		/// Fills one attached building and, through recursion, every building after it. The
		/// building's list is added to the output first and then filled in place, first with the
		/// nested uses of secOccDoc; then each later top-level entry that GetNext yields starts a
		/// new building list in a recursive call. secOccDoc is the shared cursor, so when a
		/// recursive call returns, the outer GetNext continues from where the inner one stopped.
		/// Nested uses get no square-footage detail copied; only each building's first use does.
		/// </summary>
		private void LoadAttachedUses(ICollection<List<UseDataToSave>> attachedUseDatas, List<UseDataToSave> buildingUses,
			XVSecondaryOccupanciesDoc secondaryOccupancies, XVSecondaryOccupancyDoc secOccDoc)
		{
			attachedUseDatas.Add(buildingUses);

			// Cursor over the nested uses; GetNext overwrites it in place, so each saved use gets
			// its own copy through the copy constructor.
			XVSecondaryOccupancyDoc aSecOccDoc = new XVSecondaryOccupancyDoc();

			// Wander through the additional occupancy uses.
			if (secOccDoc.AdditionalOccupanciesUses.GetFirst(aSecOccDoc))
			{
				do
				{
					UseDataToSave useDataToSave = new UseDataToSave();

					useDataToSave.UseTag = aSecOccDoc.PurposeTag;
					useDataToSave.QualityTag = aSecOccDoc.QualityTag;
					useDataToSave.SF = aSecOccDoc.SF;
					useDataToSave.SFEdited = aSecOccDoc.SFEdited;
					useDataToSave.ContainerSF = aSecOccDoc.ContainerSF;
					useDataToSave.ContainerSFEdited = aSecOccDoc.ContainerSFEdited;
					useDataToSave.SecondaryOccupancyDoc = new XVSecondaryOccupancyDoc(aSecOccDoc);

					// Dimensions are carried only in dimensioned mode; otherwise they stay at
					// UseDataToSave's defaults.
					if (_useDimensions)
					{
						useDataToSave.Length = aSecOccDoc.Length;
						useDataToSave.Width = aSecOccDoc.Width;
						useDataToSave.Height = aSecOccDoc.Height;
						useDataToSave.Diameter = aSecOccDoc.Diameter;
						useDataToSave.BushelCapacity = aSecOccDoc.BushelCapacity;
						useDataToSave.DisabledControl = (DBCHDisabledControl)aSecOccDoc.DBCHDisabledControl;
					}

					buildingUses.Add(useDataToSave);
				}
				while (secOccDoc.AdditionalOccupanciesUses.GetNext(aSecOccDoc, aSecOccDoc));
			}

			// Wander through the additional uses.
			if (secondaryOccupancies.GetNext(secOccDoc, secOccDoc))
			{
				do
				{
					List<UseDataToSave> buildingUsesAddition = new List<UseDataToSave>();
					UseDataToSave useDataToSaveAddition = new UseDataToSave();

					useDataToSaveAddition.UseTag = secOccDoc.PurposeTag;
					useDataToSaveAddition.QualityTag = secOccDoc.QualityTag;
					useDataToSaveAddition.SF = secOccDoc.SF;
					useDataToSaveAddition.SFEdited = secOccDoc.SFEdited;
					useDataToSaveAddition.ContainerSF = secOccDoc.ContainerSF;
					useDataToSaveAddition.ContainerSFEdited = secOccDoc.ContainerSFEdited;
					useDataToSaveAddition.SecondaryOccupancyDoc = new XVSecondaryOccupancyDoc(secOccDoc);
					XVData.CopySquareFootageDetail(useDataToSaveAddition.SFDetails, secOccDoc.SqFtDetails);

					if (_useDimensions)
					{
						useDataToSaveAddition.Length = secOccDoc.Length;
						useDataToSaveAddition.Width = secOccDoc.Width;
						useDataToSaveAddition.Height = secOccDoc.Height;
						useDataToSaveAddition.Diameter = secOccDoc.Diameter;
						useDataToSaveAddition.BushelCapacity = secOccDoc.BushelCapacity;
						useDataToSaveAddition.DisabledControl = (DBCHDisabledControl)secOccDoc.DBCHDisabledControl;
					}

					buildingUsesAddition.Add(useDataToSaveAddition);

					LoadAttachedUses(attachedUseDatas, buildingUsesAddition, secondaryOccupancies, secOccDoc);
				}
				while (secondaryOccupancies.GetNext(secOccDoc, secOccDoc));
			}
		}

		/// <summary>
		/// Sets _onLoadOrSave for the whole load so the change events raised while the children and
		/// the combo are filled do not mark the writer changed. Error icons show when this section
		/// or the results page was seen before; the section is marked seen only after that read, so
		/// the first visit shows none. A read-only writer disables all three inputs.
		/// </summary>
		public void LoadData()
		{
			_onLoadOrSave = true;

			using (new WaitIndicator())
			{
				LoadUses();
				LoadPropertySlope();

				ShowErrorIcons = _pXVData.GetUISectionSeen(_uiSectionSeen) ||
					_pXVWrit.GetResultsPageSeen();
				_pXVData.PutUISectionSeen(_uiSectionSeen, true);

				SetEnabled(!_pXVWrit.IsReadOnly);
			}

			_onLoadOrSave = false;
		}

		private void SetEnabled(bool enabled)
		{
			_attachedBuildings.Enabled = enabled;
			_cmbPropertySlope.Enabled = enabled;
			_primaryBuildingItem.Enabled = enabled;
		}

		protected virtual void LoadDimensions(UseDataToSave primaryUseDataToSave) { }

		/// <summary>
		/// Refills the slope combo with translated descriptions and selects the entry whose tag
		/// equals the stored slope; if none matches, the first entry is selected. For tags A, B and
		/// C with B stored, index 1 is chosen. Selecting raises the change event, which
		/// _onLoadOrSave keeps from marking the writer changed when LoadData is the caller.
		/// </summary>
		private void LoadPropertySlope()
		{
			ClearPropertySlope();

			int section = _pXVData.SlopeQuestionSection;
			string tag = _pXVData.GetQuestionSectionTag(section);
			int index = 0;
			string slope = _pXVData.GetSlope();

			Questions diagramImages = _pXVData.GetQuestions(section);

			ABPairSet filterQualities = new ABPairSet();
			int numQs = diagramImages.Count;
			XVData.CreateSectionFilter(filterQualities, tag);
			for (int i = 0; i < numQs; ++i)
			{
				string questionTag = diagramImages[i].Tag;
				string questionDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(
					diagramImages[i].Desc, _pXVWrit.ProfileCode);
				AddPropertySlopeItem(questionDesc);
				if (questionTag == slope)
				{
					index = i;
				}
			}
			SetPropertySlopeSelectedIndex(index);
		}

		/// <summary>
		/// The first row of the primary list is always the primary occupancy from XVData, and its
		/// dimensions arrive only through the LoadDimensions hook. Unattached secondary occupancies
		/// are appended to the primary list as extra uses until the first attached one, which
		/// starts the attached buildings. That order matches SaveUses, which writes the primary
		/// building's extra uses before any attached building.
		/// </summary>
		private void LoadUses()
		{
			List<UseDataToSave> buildingUses = new List<UseDataToSave>();
			List<List<UseDataToSave>> attachedUseDatas = new List<List<UseDataToSave>>();

			UseDataToSave useDataToSave = new UseDataToSave();
			useDataToSave.UseTag = _pXVData.PurposeOrUse;
			useDataToSave.QualityTag = _pXVData.Quality;
			useDataToSave.SF = _pXVData.PrimaryOccupancySF;
			useDataToSave.SFEdited = _pXVData.PrimaryOccupancySFEdited;
			useDataToSave.ContainerSF = _pXVData.PrimaryOccupancyContainerSF;
			useDataToSave.ContainerSFEdited = _pXVData.PrimaryOccupancyContainerSFEdited;
			XVData.CopySquareFootageDetail(useDataToSave.SFDetails, _pXVData.NewXVDoc.XVSqFtDetails);
			LoadDimensions(useDataToSave);

			buildingUses.Add(useDataToSave);

			XVDoc xvDoc = _pXVData.NewXVDoc;
			XVSecondaryOccupanciesDoc secondaryOccupancies = xvDoc.SecondaryOccupancies;

			XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();

			if (secondaryOccupancies.GetFirst(secOccDoc))
			{
				// Wander through the other uses.
				do
				{
					if (secOccDoc.Attached)
					{
						List<UseDataToSave> buildingUsesAttached = new List<UseDataToSave>();
						UseDataToSave useDataToSaveAttached = new UseDataToSave();

						useDataToSaveAttached.UseTag = secOccDoc.PurposeTag;
						useDataToSaveAttached.QualityTag = secOccDoc.QualityTag;
						useDataToSaveAttached.SF = secOccDoc.SF;
						useDataToSaveAttached.SFEdited = secOccDoc.SFEdited;
						useDataToSaveAttached.ContainerSF = secOccDoc.ContainerSF;
						useDataToSaveAttached.ContainerSFEdited = secOccDoc.ContainerSFEdited;
						useDataToSaveAttached.SecondaryOccupancyDoc = new XVSecondaryOccupancyDoc(secOccDoc);
						XVData.CopySquareFootageDetail(useDataToSaveAttached.SFDetails, secOccDoc.SqFtDetails);

						if (_useDimensions)
						{
							useDataToSaveAttached.Length = secOccDoc.Length;
							useDataToSaveAttached.Width = secOccDoc.Width;
							useDataToSaveAttached.Height = secOccDoc.Height;
							useDataToSaveAttached.Diameter = secOccDoc.Diameter;
							useDataToSaveAttached.BushelCapacity = secOccDoc.BushelCapacity;
							useDataToSaveAttached.DisabledControl = (DBCHDisabledControl)secOccDoc.DBCHDisabledControl;
						}

						buildingUsesAttached.Add(useDataToSaveAttached);

						LoadAttachedUses(attachedUseDatas, buildingUsesAttached, secondaryOccupancies, secOccDoc);
						// LoadAttachedUses has already walked the remaining entries through the
						// shared cursor, so the outer loop must stop here instead of calling
						// GetNext again.
						break;
					}
					else
					{
						UseDataToSave useDataToSaveSingle = new UseDataToSave();

						useDataToSaveSingle.UseTag = secOccDoc.PurposeTag;
						useDataToSaveSingle.QualityTag = secOccDoc.QualityTag;
						useDataToSaveSingle.SF = secOccDoc.SF;
						useDataToSaveSingle.SFEdited = secOccDoc.SFEdited;
						useDataToSaveSingle.ContainerSF = secOccDoc.ContainerSF;
						useDataToSaveSingle.ContainerSFEdited = secOccDoc.ContainerSFEdited;
						useDataToSaveSingle.SecondaryOccupancyDoc = new XVSecondaryOccupancyDoc(secOccDoc);

						if (_useDimensions)
						{
							useDataToSaveSingle.Length = secOccDoc.Length;
							useDataToSaveSingle.Width = secOccDoc.Width;
							useDataToSaveSingle.Height = secOccDoc.Height;
							useDataToSaveSingle.Diameter = secOccDoc.Diameter;
							useDataToSaveSingle.BushelCapacity = secOccDoc.BushelCapacity;
							useDataToSaveSingle.DisabledControl = (DBCHDisabledControl)secOccDoc.DBCHDisabledControl;
						}

						buildingUses.Add(useDataToSaveSingle);
					}
				}
				while (secondaryOccupancies.GetNext(secOccDoc, secOccDoc));
			}

			AddAttachedAndPrimaryUseItems(buildingUses, attachedUseDatas);
		}

		/// <summary>
		/// Rebuilds the attached buildings into the secondary occupancies that SaveUses has just
		/// emptied and SavePrimaryUses refilled. Numbering continues from the size of the primary
		/// list: for a primary list of three rows the first saved attached use gets Number 3, and
		/// each saved use adds one. Row 0 of each building becomes a top-level entry with Attached
		/// and SFIsInAddition set, and its AdditionalOccupanciesUses collects the later rows. Rows
		/// with an empty tag are skipped and take no number.
		/// </summary>
		private void SaveAttachedUses()
		{
			if (AttachedBuildingsExist)
			{
				XVDoc xvDoc = _pXVData.NewXVDoc;
				XVSecondaryOccupanciesDoc secondaryOccs = xvDoc.SecondaryOccupancies;
				XVSecondaryOccupanciesDoc secondaryOccsAttach = new XVSecondaryOccupanciesDoc();

				int secondaryCount = GetPrimaryUseDataToSave().Count;

				// For each building
				List<List<UseDataToSave>> allUseDataToSave = GetAttachedUseDataToSave();
				int buildingCount = allUseDataToSave.Count;

				for (int j = 0; j < buildingCount; j++)
				{
					// For each use in this building.
					List<UseDataToSave> useDataToSaves = allUseDataToSave[j];
					int count = useDataToSaves.Count;

					for (int useIndex = 0; useIndex < count; useIndex++)
					{
						UseDataToSave secondaryUseData = useDataToSaves[useIndex];

						if (secondaryUseData.UseTag.Length > 0)
						{
							XVSecondaryOccupancyDoc docAttached = secondaryUseData.SecondaryOccupancyDoc;
              // A row with no stored document gets a fresh entry with all reset flags set, so the
              // SaveDefaults hook runs for it when it is a building's first row.
              if (docAttached == null)
              {
                // We did not actually have a place in the document for the values that were just dropped in
                // from the defaults. Those are coming from preconfigured things.

                XVSecondaryOccupancyDoc secOccDocDropIn = CreateSecondaryOccDocToSave(secondaryCount, secondaryUseData);
                if (useIndex == 0)
                {
                  secOccDocDropIn.Attached = true;
                  secOccDocDropIn.SFIsInAddition = true;

                  if (secOccDocDropIn.StructureDataNeedsReset)
                  {
                    SaveDefaults(ref secOccDocDropIn, secondaryUseData);
                  }
                  SaveSFDetailForAttachedSecondaryUse(secondaryUseData.UseTag, secOccDocDropIn, secondaryUseData.SFDetails);

                  secondaryOccs.Add(secOccDocDropIn);
                  secondaryOccsAttach = secOccDocDropIn.AdditionalOccupanciesUses;
                }
                else
                {
                  secondaryOccsAttach.Add(secOccDocDropIn);
                }
              }
              else
              {
                // This is something that already existed, so there may be other fans in the attic
                // which need to remain separate and distinct from what we are working on.

                string purposeTag = docAttached.PurposeTag;
                string qualityTag = docAttached.QualityTag;
                int actualSF = docAttached.SF;

                // Asssinc something into a new memory space for work.
                if ((secondaryUseData.UseTag == purposeTag) && (secondaryUseData.QualityTag == qualityTag) && (actualSF == (int)secondaryUseData.SF))
                {
                  // Tag, quality and square footage all match the stored document, so the stored
                  // entry is copied to keep its data; SF is compared after truncating the row's
                  // value to int, so 1500.7 matches 1500. Nested uses are removed from the copy
                  // because the later rows of this building are added to it again.
                  XVSecondaryOccupancyDoc docWrkAttachedAssigned = new XVSecondaryOccupancyDoc();

                  docWrkAttachedAssigned.Assign(secondaryUseData.SecondaryOccupancyDoc);
                  docWrkAttachedAssigned.AdditionalOccupanciesUses.RemoveAll();
                  docWrkAttachedAssigned.ContainerSF = secondaryUseData.ContainerSF;
                  docWrkAttachedAssigned.ContainerSFEdited = secondaryUseData.ContainerSFEdited;
                    
                  if (_useDimensions)
                  {
                    docWrkAttachedAssigned.CalculatedSF = secondaryUseData.CalculatedSF;
                    SetUseDimensionedBy(docWrkAttachedAssigned, secondaryUseData);
                  }
                  // Cleared first and set again only for row 0, so a reused entry never keeps an
                  // attached flag from its earlier place.
                  docWrkAttachedAssigned.Attached = false;
                  docWrkAttachedAssigned.SFIsInAddition = false;

                  if (useIndex == 0)
                  {
                    docWrkAttachedAssigned.Attached = true;
                    docWrkAttachedAssigned.SFIsInAddition = true;
                    // A copied entry keeps its stored reset flag, so defaults are saved only while
                    // that flag is still set, for example after _useSectionChanged flagged a
                    // purpose change.
                    if (docWrkAttachedAssigned.StructureDataNeedsReset)
                    {
                      SaveDefaults(ref docWrkAttachedAssigned, secondaryUseData);
                    }
                    SaveSFDetailForAttachedSecondaryUse(secondaryUseData.UseTag, docWrkAttachedAssigned, secondaryUseData.SFDetails);

                    secondaryOccs.Add(docWrkAttachedAssigned);
                    secondaryOccsAttach = docWrkAttachedAssigned.AdditionalOccupanciesUses;
                  }
                  else
                  {
                    secondaryOccsAttach.Add(docWrkAttachedAssigned);
                  }
                }
                else
                {
                  // Wasn't the same as what was what was there in the doc,
                  // so we will just create it again.

                  XVSecondaryOccupancyDoc secOccDocAltered = CreateSecondaryOccDocToSave(secondaryCount, secondaryUseData);

                  if (useIndex == 0)
                  {
                    secOccDocAltered.Attached = true;
                    secOccDocAltered.SFIsInAddition = true;
                    if (secOccDocAltered.StructureDataNeedsReset)
                    {
                      SaveDefaults(ref secOccDocAltered, secondaryUseData);
                    }
                    SaveSFDetailForAttachedSecondaryUse(secondaryUseData.UseTag, secOccDocAltered, secondaryUseData.SFDetails);
					
                    secondaryOccs.Add(secOccDocAltered);
                    secondaryOccsAttach = secOccDocAltered.AdditionalOccupanciesUses;
                  }
                  else
                  {
                    secondaryOccsAttach.Add(secOccDocAltered);
                  }
                }
              }
              ++secondaryCount;
						}
					}
				}
			}
		}

    /// <summary>
    /// Builds a new secondary occupancy from a row. The square footage is truncated to int, quality
    /// is marked edited, all three reset flags are set so defaults get applied for it, and the
    /// entry starts unattached; callers set Attached and SFIsInAddition for a building's first row.
    /// </summary>
    private XVSecondaryOccupancyDoc CreateSecondaryOccDocToSave(int number, UseDataToSave useDataToSave)
    {
      XVSecondaryOccupancyDoc secondaryOccupancyDoc = new XVSecondaryOccupancyDoc
      {
          Number = number,
          PurposeDesc = _pXVWrit.GetRealPurposeDesc(useDataToSave.UseDesc),
          PurposeTag = useDataToSave.UseTag,
          QualityDesc = useDataToSave.QualityDesc,
          QualityEdited = true,
          QualityTag = useDataToSave.QualityTag,
          SF = (int)useDataToSave.SF,
          SFEdited = useDataToSave.SFEdited,
          ContainerSF = useDataToSave.ContainerSF,
          ContainerSFEdited = useDataToSave.ContainerSFEdited
      };

      if (_useDimensions)
      {
        secondaryOccupancyDoc.CalculatedSF = useDataToSave.CalculatedSF;
        SetUseDimensionedBy(secondaryOccupancyDoc, useDataToSave);
      }

      secondaryOccupancyDoc.StructureDataNeedsReset = true;
      secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
      secondaryOccupancyDoc.CommonFixturesDataNeedsReset = true;

      secondaryOccupancyDoc.Attached = false;
      secondaryOccupancyDoc.SFIsInAddition = false;

      return secondaryOccupancyDoc;
    }

		/// <summary>
		/// Sets _onLoadOrSave around the save so events raised while writing or clearing are not
		/// taken as user edits. Uses are saved before the slope, and with clear set the children
		/// are emptied only after their data is written.
		/// </summary>
		public void SaveData(bool clear)
		{
			_onLoadOrSave = true;

			SaveUses(clear);
			SavePropertySlope();

			_onLoadOrSave = false;
		}

		/// <summary>
		/// Empty hooks; in this class defaults, dimensions, totals and square-footage detail are
		/// not written.
		/// </summary>
		protected virtual void SaveDefaults(UseDataToSave primaryUseDataToSave) { }
		protected virtual void SaveDefaults(ref XVSecondaryOccupancyDoc secondaryOccupancyDoc, UseDataToSave primaryUseDataToSave) { }
		protected virtual void SaveDimensions(UseDataToSave primaryUseDataToSave) { }
		protected virtual void SaveSFDetailForPrimaryUse(string useTag, XVSqFtDetailsDoc sfDetails) { }
		protected virtual void SaveSFDetailForAttachedSecondaryUse(string useTag, XVSecondaryOccupancyDoc secOcc,
			XVSqFtDetailsDoc sfDetails) { }

		/// <summary>
		/// Writes the chosen quality into the expert variables: within the quality section filter
		/// the matching question is answered 100 and every other one 0. The matching tag is also
		/// stored as the structure quality and the quality; if no question matches, every answer is
		/// 0 and neither is stored, while QualityDesc is set either way.
		/// </summary>
		private void SavePrimaryQuality(UseDataToSave primaryUseDataToSave)
		{
			Questions questions = _pXVData.GetQualities(false, false, _pXVData.QualityQuestionSection, true);
			int numQs = questions.Count;				
			ABPairSet filter = new ABPairSet();		
			ABSymbolTree3Doc xpVarsSave = _pXVData.EstData.Info.XpertVars;
			XVData.CreateSectionFilter(filter, _pXVData.GetQuestionSectionTag(_pXVData.QualityQuestionSection));

			string qualityTag = primaryUseDataToSave.QualityTag;
			string qualityDesc = primaryUseDataToSave.QualityDesc;
			_pXVData.QualityDesc = qualityDesc;

			for (int i = 0; i < numQs; ++i)
			{
				string tag = questions[i].Tag;
				int val = 0;
				if (tag == qualityTag)
				{
					_pXVData.PutStructQuality(tag, _pXVData.QualityQuestionSection,
											  _pXVData.GetQuestionSectionTag(_pXVData.QualityQuestionSection));
					_pXVData.PutQuality(tag);
					val = 100;
				}

				ABPair pair = new ABPair(tag, val);
				xpVarsSave.SaveAnswer(filter, pair);
			}
		}

		/// <summary>
		/// Copies the four primary square footage values; SF is a double here while the container
		/// value is an int.
		/// </summary>
		private void SavePrimarySF(UseDataToSave primaryUseDataToSave)
		{
			double sf = primaryUseDataToSave.SF;
			_pXVData.PutPrimaryOccupancySF(sf);
			bool sfEdited = primaryUseDataToSave.SFEdited;
			_pXVData.PrimaryOccupancySFEdited = sfEdited;

			int containerSF = primaryUseDataToSave.ContainerSF;
			_pXVData.PutPrimaryOccupancyContainerSF(containerSF);
			bool containerSFEdited = primaryUseDataToSave.ContainerSFEdited;
			_pXVData.PrimaryOccupancyContainerSFEdited = containerSFEdited;
		}

		/// <summary>
		/// Answers 1 for the question whose tag equals the chosen use and 0 for the rest, and makes
		/// that tag the current purpose. After each answer the saved variables are assigned into
		/// the XpertVars object fetched again from EstData.
		/// </summary>
		private void SavePrimaryUse(UseDataToSave primaryUseDataToSave)
		{
			string useTag = primaryUseDataToSave.UseTag;
			string useDesc = primaryUseDataToSave.UseDesc;
			_pXVData.PurposeOrUseDesc = _pXVWrit.GetRealPurposeDesc(useDesc);

			Questions purposeQuestions = _pXVData.GetQuestions(_pXVData.PUSection, true);
			int numQs = purposeQuestions.Count;			
			ABPairSet filterIPU = new ABPairSet();		
			ABSymbolTree3Doc xpVarsSaveIPU = _pXVData.EstData.Info.XpertVars;
			XVData.CreateSectionFilter(filterIPU, _pXVData.GetQuestionSectionTag(_pXVData.PUSection));

			for (int i = 0; i < numQs; ++i)
			{
				int val = 0;
				string tag = purposeQuestions[i].Tag;

				if (tag == useTag)
				{
					_pXVData.PutPurposeOrUse(tag);
					val = 1;
				}

				ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(val));
				xpVarsSaveIPU.SaveAnswer(filterIPU, pair);
				ABSymbolTree3Doc xpVarsNew = _pXVData.EstData.Info.XpertVars;
				xpVarsNew.Assign(xpVarsSaveIPU);
			}
		}

		protected virtual void SaveTotalSquareFootage(UseDataToSave primaryUseDataToSave) { }
		protected virtual void SaveTotalPerimeterLength(UseDataToSave primaryUseDataToSave) { }

		/// <summary>
		/// Row 0 of the primary list always goes to the primary occupancy through the primary
		/// setters and hooks; SaveDefaults runs only while StructureDefaultsApplied is false, which
		/// _useSectionChanged clears on a purpose change. Other rows with a tag become unattached
		/// secondary occupancies numbered by their row index. A row whose stored document still
		/// matches by tag, quality and truncated SF is copied to keep its data; any other row is
		/// built anew with reset flags.
		/// </summary>
		private void SavePrimaryUses()
		{
			List<UseDataToSave> useDataToSaves = GetPrimaryUseDataToSave();
			XVDoc xvDoc = _pXVData.NewXVDoc;
			XVSecondaryOccupanciesDoc secondaryOccs = xvDoc.SecondaryOccupancies;

			int count = useDataToSaves.Count;
			for (int i = 0; i < count; i++)
			{
				UseDataToSave useDataToSave = useDataToSaves[i];

				if (i == 0)
				{
					// This will always be the Primary Occupancy use
					SavePrimaryUse(useDataToSave);
					SavePrimaryQuality(useDataToSave);
					SavePrimarySF(useDataToSave);
					SaveDimensions(useDataToSave);
					SaveTotalSquareFootage(useDataToSave);
					SaveTotalPerimeterLength(useDataToSave);
					SaveSFDetailForPrimaryUse(useDataToSave.UseTag, useDataToSave.SFDetails);

					if (!_pXVData.StructureDefaultsApplied)
					{
						SaveDefaults(useDataToSave);
					}
				}
				else if (useDataToSave.UseTag.Length > 0)
				{
					// Save a secondary occupancy to the XVDoc
					XVSecondaryOccupancyDoc docPrimary = useDataToSave.SecondaryOccupancyDoc;

					if (docPrimary == null)
					{
						AddSecondaryOccDoc(secondaryOccs, useDataToSave, i);
					}
					else
					{
						string docdesc = docPrimary.PurposeTag;
						string qualityTag = docPrimary.QualityTag;
						int actualSF = docPrimary.SF;

						if ((useDataToSave.UseTag == docdesc) && (useDataToSave.QualityTag == qualityTag) && (actualSF == (int)useDataToSave.SF))
						{
							XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();

							secOccDoc.Assign(useDataToSave.SecondaryOccupancyDoc);
							secOccDoc.AdditionalOccupanciesUses.RemoveAll();
							secOccDoc.ContainerSF = useDataToSave.ContainerSF;
							secOccDoc.ContainerSFEdited = useDataToSave.ContainerSFEdited;

							if (_useDimensions)
							{
								secOccDoc.CalculatedSF = useDataToSave.CalculatedSF;
								SetUseDimensionedBy(secOccDoc, useDataToSave);
							}

							secondaryOccs.Add(secOccDoc);
						}
						else
						{
							AddSecondaryOccDoc(secondaryOccs, useDataToSave, i);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the entry as CreateSecondaryOccDocToSave does, but Number is the row index, the
		/// entry is always unattached and it is added straight to the list.
		/// </summary>
		private void AddSecondaryOccDoc(XVSecondaryOccupanciesDoc secondaryOccupancies, UseDataToSave useDataToSave, int primaryUseDataToSaveIndex)
		{
			XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc
			{
				Number = primaryUseDataToSaveIndex,
				Attached = false,
				SFIsInAddition = false,
				PurposeDesc = _pXVWrit.GetRealPurposeDesc(useDataToSave.UseDesc),
				PurposeTag = useDataToSave.UseTag,
				QualityDesc = useDataToSave.QualityDesc,
				QualityEdited = true,
				QualityTag = useDataToSave.QualityTag,
				SF = (int)useDataToSave.SF,
				SFEdited = useDataToSave.SFEdited,
				ContainerSF = useDataToSave.ContainerSF,
				ContainerSFEdited = useDataToSave.ContainerSFEdited
			};

			if (_useDimensions)
			{
				secOccDoc.CalculatedSF = useDataToSave.CalculatedSF;
				SetUseDimensionedBy(secOccDoc, useDataToSave);
			}

			secOccDoc.StructureDataNeedsReset = true;
			secOccDoc.StructuralOptionsDataNeedsReset = true;
			secOccDoc.CommonFixturesDataNeedsReset = true;

			secondaryOccupancies.Add(secOccDoc);
		}

		/// <summary>
		/// The combo holds only translated descriptions, so the chosen slope is found by comparing
		/// each question's translated description with the combo text; the match is answered 100
		/// and the others 0. If no description equals the text, every answer is 0.
		/// </summary>
		private void SavePropertySlope()
		{
			string slopeText = GetPropertySlopeText();

			int section = _pXVData.SlopeQuestionSection;
			string tag = _pXVData.GetQuestionSectionTag(section);

			Questions slopes = _pXVData.GetQuestions(section);
			ABPairSet filter = new ABPairSet();
			int numQs = slopes.Count;
			ABSymbolTree3Doc xpVarsSave = _pXVData.EstData.Info.XpertVars;

			XVData.CreateSectionFilter(filter, tag);

			for (int i = 0; i < numQs; ++i)
			{
				string questionDescription = _pXVWrit.Translator.IHEldaVioRealToDisp(
					slopes[i].Desc, _pXVWrit.ProfileCode);
				string qusetionTag = slopes[i].Tag;
				int val = 0;
				if (questionDescription == slopeText)
				{
					val = 100;
				}

				ABPair pair = new ABPair(qusetionTag, val);
				xpVarsSave.SaveAnswer(filter, pair);
				ABSymbolTree3Doc xpVarsNew = _pXVData.EstData.Info.XpertVars;
				xpVarsNew.Assign(xpVarsSave);
			}
		}

		/// <summary>
		/// The secondary occupancy list is emptied and rebuilt on every save: the primary
		/// building's extra uses first, then the attached buildings, the order LoadUses reads back.
		/// </summary>
		private void SaveUses(bool clear)
		{
			XVDoc xvDoc = _pXVData.NewXVDoc;
			XVSecondaryOccupanciesDoc secondaryOccs = xvDoc.SecondaryOccupancies;

			// Clear secondary occupancies vector.
			secondaryOccs.RemoveAll();

			// Save data for primary use
			SavePrimaryUses();

			// Process use data - save data for attached buildings
			SaveAttachedUses();

			if (clear)
			{
				ClearUses();
			}
		}

		/// <summary>
		/// Maps the enum back to the code string used in the document and copies only the
		/// measurements that style uses; NumberOfUnits is always 1. LengthWidth and any unlisted
		/// value fall into the LW branch.
		/// </summary>
		private static void SetUseDimensionedBy(XVSecondaryOccupancyDoc secOccDoc, UseDataToSave useDataToSave)
		{
			switch (useDataToSave.DimensionedBy)
			{
				case UseDimensionedBy.DiameterBushelCapacityHeight:
					secOccDoc.DimensionedBy = "DBCH";
					secOccDoc.Diameter = useDataToSave.Diameter;
					secOccDoc.BushelCapacity = useDataToSave.BushelCapacity;
					secOccDoc.Height = useDataToSave.Height;
					secOccDoc.DBCHDisabledControl = (int)useDataToSave.DisabledControl;
					secOccDoc.NumberOfUnits = 1;
					break;
				case UseDimensionedBy.DiameterHeight:
					secOccDoc.DimensionedBy = "DH";
					secOccDoc.Diameter = useDataToSave.Diameter;
					secOccDoc.Height = useDataToSave.Height;
					secOccDoc.NumberOfUnits = 1;
					break;
				case UseDimensionedBy.HeightBushelCapacity:
					secOccDoc.DimensionedBy = "HBC";
					secOccDoc.Height = useDataToSave.Height;
					secOccDoc.BushelCapacity = useDataToSave.BushelCapacity;
					secOccDoc.NumberOfUnits = 1;
					break;
				case UseDimensionedBy.LengthWidthProfile:
					secOccDoc.DimensionedBy = "LWP";
					secOccDoc.Length = useDataToSave.Length;
					secOccDoc.Width = useDataToSave.Width;
					secOccDoc.NumberOfUnits = 1;
					break;
				default:
					secOccDoc.DimensionedBy = "LW";
					secOccDoc.Length = useDataToSave.Length;
					secOccDoc.Width = useDataToSave.Width;
					secOccDoc.NumberOfUnits = 1;
					break;
			}
		}

		// Validation
		public PageErrorInfo ValidateAdditionalUseQuality(XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info,
			int pageID, int buildingNumber, int useID)
		{
			// Building number 0 picks the primary message; control ID 1 goes with the quality
			// check, as 0 goes with the use check and 2 with the square footage check.
			string quality = secOccDoc.QualityTag;
			if (String.IsNullOrEmpty(quality))
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON_1COLON_QUALITY_IS_INVALIDDOT(
					buildingNumber, _pXVWrit.GetDisplayPurposeDesc(secOccDoc.PurposeDesc));
				if (buildingNumber == 0)
				{
					errorMessage = Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_0COLON_QUALITY_IS_INVALIDDOT(
						_pXVWrit.GetDisplayPurposeDesc(secOccDoc.PurposeDesc));
				}
				info = AddPageErrorInfo(info, pageID, buildingNumber, false, useID, 1, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidateAdditionalUseSF(XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info,
			int pageID, int buildingNumber, int useID)
		{
			// Only when dimensions are off, or the style is LW or empty, is square footage entered
			// directly, and only then is a zero SF reported.
			if (!_useDimensions || (_useDimensions &&
				(secOccDoc.DimensionedBy == "LW" || secOccDoc.DimensionedBy.Length == 0)))
			{
				int sf = secOccDoc.SF;
				if (sf == 0)
				{
					string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON_1COLON_SQUARE_FOOTAGE_IS_INVALIDDOT(
						buildingNumber, _pXVWrit.GetDisplayPurposeDesc(secOccDoc.PurposeDesc));
					if (buildingNumber == 0)
					{
						errorMessage = Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_0COLON_SQUARE_FOOTAGE_IS_INVALIDDOT(
							_pXVWrit.GetDisplayPurposeDesc(secOccDoc.PurposeDesc));
					}

					info = AddPageErrorInfo(info, pageID, buildingNumber, false, useID, 2, errorMessage);
				}
			}
			return info;
		}

		public PageErrorInfo ValidateAdditionalUseUse(XVSecondaryOccupancyDoc secOccDoc,
			PageErrorInfo info, int pageID, int buildingNumber, int useID)
		{
			string use = secOccDoc.PurposeTag;
			if (String.IsNullOrEmpty(use))
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON_1COLON_USE_IS_INVALIDDOT(buildingNumber,
					_pXVWrit.GetDisplayPurposeDesc(secOccDoc.PurposeDesc));
				if (buildingNumber == 0)
				{
					errorMessage = Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_0COLON_USE_IS_INVALIDDOT(
						_pXVWrit.GetDisplayPurposeDesc(secOccDoc.PurposeDesc));
				}

				info = AddPageErrorInfo(info, pageID, buildingNumber, false, useID, 0, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidateBushelCapacity(PageErrorInfo info, int pageID)
		{
			// Primary dimension checks read XVData and report building 0, use 0, with the
			// dimension flag set; the control IDs passed are length 0, width 1, diameter 2, height
			// 3 and bushel capacity 4.
			int bc = _pXVData.BushelCapacity;
			if (bc == 0)
			{
				info = AddPageErrorInfo(info, pageID, 0, true, 0, 4, Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_BUSHEL_CAPACITY_IS_INVALIDDOT);
			}
			return info;
		}

		public PageErrorInfo ValidateBushelCapacity(
			XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info, int pageID, int buildingNumber, int useID)
		{
			int bc = secOccDoc.BushelCapacity;
			if (bc == 0)
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON_BUSHEL_CAPACITY_IS_INVALIDDOT(buildingNumber);
				info = AddPageErrorInfo(info, pageID, buildingNumber, true, useID, 4, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidateDiameter(PageErrorInfo info, int pageID)
		{
			int diameter = _pXVData.Diameter;
			if (diameter == 0)
			{
				info = AddPageErrorInfo(info, pageID, 0, true, 0, 2, Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_DIAMETER_IS_INVALIDDOT);
			}
			return info;
		}

		public PageErrorInfo ValidateDiameter(
			XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info, int pageID, int buildingNumber, int useID)
		{
			int diameter = secOccDoc.Diameter;
			if (diameter == 0)
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON_DIAMETER_IS_INVALIDDOT(buildingNumber);
				info = AddPageErrorInfo(info, pageID, buildingNumber, true, useID, 2, errorMessage);
			}
			return info;
		}

		/// <summary>
		/// Chooses the checks by dimension style; an empty style counts as LW and an unknown style
		/// checks nothing.
		/// </summary>
		public PageErrorInfo ValidateDimensions(PageErrorInfo info, int pageID)
		{
			string dimensionedBy = _pXVData.DimensionedBy;
			if (dimensionedBy == "LW" || dimensionedBy.Length == 0)
			{
				info = ValidateLength(info, pageID);
				info = ValidateWidth(info, pageID);
			}
			else if (dimensionedBy == "DBCH")
			{
				info = ValidateDiameter(info, pageID);
				info = ValidateBushelCapacity(info, pageID);
				info = ValidateHeight(info, pageID);
			}
			else if (dimensionedBy == "HBC")
			{
				info = ValidateHeight(info, pageID);
				info = ValidateBushelCapacity(info, pageID);
			}
			else if (dimensionedBy == "DH")
			{
				info = ValidateDiameter(info, pageID);
				info = ValidateHeight(info, pageID);
			}

			return info;
		}

		public PageErrorInfo ValidateDimensions(
			XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info, int pageID, int buildingNumber, int useID)
		{
			string dimensionedBy = secOccDoc.DimensionedBy;
			if (dimensionedBy == "LW" || dimensionedBy.Length == 0)
			{
				info = ValidateLength(secOccDoc, info, pageID, buildingNumber, useID);
				info = ValidateWidth(secOccDoc, info, pageID, buildingNumber, useID);
			}
			else if (dimensionedBy == "DBCH")
			{
				info = ValidateDiameter(secOccDoc, info, pageID, buildingNumber, useID);
				info = ValidateBushelCapacity(secOccDoc, info, pageID, buildingNumber, useID);
			}
			else if (dimensionedBy == "HBC")
			{
				info = ValidateHeight(secOccDoc, info, pageID, buildingNumber, useID);
				info = ValidateBushelCapacity(secOccDoc, info, pageID, buildingNumber, useID);
			}
			else if (dimensionedBy == "DH")
			{
				info = ValidateDiameter(secOccDoc, info, pageID, buildingNumber, useID);
				info = ValidateHeight(secOccDoc, info, pageID, buildingNumber, useID);
			}

			return info;
		}

		public PageErrorInfo ValidateHeight(PageErrorInfo info, int pageID)
		{
			int height = _pXVData.Height;
			if (height == 0)
			{
				info = AddPageErrorInfo(info, pageID, 0, true, 0, 3, Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_HEIGHT_IS_INVALIDDOT);
			}
			return info;
		}

		public PageErrorInfo ValidateHeight(
			XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info, int pageID, int buildingNumber, int useID)
		{
			int height = secOccDoc.Height;
			if (height == 0)
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON_HEIGHT_IS_INVALIDDOT(buildingNumber);
				info = AddPageErrorInfo(info, pageID, buildingNumber, true, useID, 3, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidateLength(PageErrorInfo info, int pageID)
		{
			int length = _pXVData.Length;
			if (length == 0)
			{
				info = AddPageErrorInfo(info, pageID, 0, true, 0, 0, Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_LENGTH_IS_INVALIDDOT);
			}
			return info;
		}

		public PageErrorInfo ValidateLength(
			XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info, int pageID, int buildingNumber, int useID)
		{
			int length = secOccDoc.Length;
			if (length == 0)
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON_LENGTH_IS_INVALIDDOT(buildingNumber);
				info = AddPageErrorInfo(info, pageID, buildingNumber, true, useID, 0, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidateLengthWidthTotalSF(PageErrorInfo info, int pageID)
		{
			// Compares length times width with the primary container square footage: 40 by 30
			// gives 1200, so a container SF of 1250 reports a mismatch. Styles other than LW are
			// not checked here.
			if (_pXVData.DimensionedBy == "LW" || _pXVData.DimensionedBy.Length == 0)
			{
				double totalSF = _pXVData.PrimaryOccupancyContainerSF;
				int length = _pXVData.Length;
				int width = _pXVData.Width;
				
				double sf = length * width;
				if (sf != totalSF)
				{
					info = AddPageErrorInfo(info, pageID, 0, true, 0, 0, Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_LENGTH_AND_WIDTH_DO_NOT_MATCH_TOTAL_SQUARE_FOOTAGEDOT);
				}
			}

			return info;
		}

		public PageErrorInfo ValidateLengthWidthTotalSF(
			XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info, int pageID, int buildingNumber, int useID)
		{
			// A null document passes without any check.
			if (secOccDoc != null )
			{
				if (secOccDoc.DimensionedBy == "LW" || secOccDoc.DimensionedBy.Length == 0)
				{
					double totalSF = secOccDoc.ContainerSF;
					int length = secOccDoc.Length;
					int width = secOccDoc.Width;

					double sf = length * width;
					if (sf != totalSF)
					{
						string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON__LENGTH_AND_WIDTH_DO_NOT_MATCH_TOTAL_SQUARE_FOOTAGEDOT(buildingNumber);
						info = AddPageErrorInfo(info, pageID, buildingNumber, true, useID, 0, errorMessage);
					}
				}
			}

			return info;
		}

		/// <summary>
		/// Walks one occupancy list and recurses into each attached building's nested uses, sharing
		/// buildingNumber and summedSF by reference. useID counts entries and restarts at 0 on an
		/// attached entry, whose own row is use 0. Without dimensions summedSF collects the SFs of
		/// a building's uses and is checked against that building's container SF; the primary
		/// building's sum is checked when its first attached building appears, or after the loop
		/// when there is none. With dimensions length times width is checked instead.
		/// </summary>
		public PageErrorInfo ValidateOccupancies(
			XVSecondaryOccupanciesDoc secondaryOccupancies, XVSecondaryOccupancyDoc parentDoc,
			ref int buildingNumber, PageErrorInfo info, int pageID, ref double summedSF)
		{
			int useID = 0;
			bool processedTotalSF = true;

			XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();

			if (secondaryOccupancies.GetFirst(secOccDoc))
			{
				do
				{
					useID = useID + 1;

					// Example without dimensions: primary SF 1000 starts the sum and an unattached
					// use of 500 makes 1500; the first attached entry checks the primary container
					// SF against 1500 and restarts the sum at its own SF of 800. The nested call
					// adds its use of 500 and after its loop checks the building's container SF
					// against 1300.
					if (secOccDoc.Attached)
					{
						if (_useDimensions)
						{
							if (buildingNumber == 0)
							{
								info = ValidateLengthWidthTotalSF(info, pageID);
							}
							
							info = ValidateDimensions(secOccDoc, info, pageID, buildingNumber + 1, useID);
						}
						else
						{
							if (buildingNumber == 0)
							{
								info = ValidateTotalSF(info, pageID);
								info = ValidateSFTotalSF(info, pageID, summedSF);
								processedTotalSF = false;
							}
							
							summedSF = (double)secOccDoc.SF;
						}

						buildingNumber = buildingNumber + 1;
						// Nested entries of this building are numbered from 1 again.
						useID = 0;
					}
					else
					{
						if (!_useDimensions)
						{
							summedSF = summedSF + secOccDoc.SF;
						}
					}

					info = ValidateAdditionalUseUse(secOccDoc, info, pageID, buildingNumber, useID);
					info = ValidateAdditionalUseQuality(secOccDoc, info, pageID, buildingNumber, useID);
					info = ValidateAdditionalUseSF(secOccDoc, info, pageID, buildingNumber, useID);

					if (secOccDoc.Attached)
					{
						XVSecondaryOccupanciesDoc attachedBuildingOccupancies = secOccDoc.AdditionalOccupanciesUses;
						info = ValidateOccupancies(attachedBuildingOccupancies, secOccDoc, ref buildingNumber, info, pageID, ref summedSF);
						if (!_useDimensions)
						{
							info = ValidateTotalSF(secOccDoc, info, pageID, buildingNumber);

							if (processedTotalSF)
							{
								info = ValidateSFTotalSF(secOccDoc, info, pageID, buildingNumber, summedSF);
								processedTotalSF = false;
							}
						}
					}
				}
				while (secondaryOccupancies.GetNext(secOccDoc, secOccDoc));
			}
			else
			{
				// An empty list: at the top level the primary totals are checked, inside a
				// building the parent's totals, so a building with no nested uses still gets its
				// own check.
				if (buildingNumber == 0)
				{
					if (!_useDimensions)
					{
						info = ValidateTotalSF(info, pageID);
						info = ValidateSFTotalSF(info, pageID, summedSF);
						processedTotalSF = false;
					}
					else
					{
						info = ValidateLengthWidthTotalSF(info, pageID);
						processedTotalSF = false;
					}
				}
				else
				{
					if (!_useDimensions)
					{
						info = ValidateSFTotalSF(parentDoc, info, pageID, buildingNumber, summedSF);
						processedTotalSF = false;
					}
					else
					{
						info = ValidateLengthWidthTotalSF(parentDoc, info, pageID, buildingNumber, useID);
						processedTotalSF = false;
					}
				}
			}

			// processedTotalSF is still true only when nothing above checked the totals for this
			// list, such as a top-level list with no attached entry; the check then runs once
			// after the loop.
			if (processedTotalSF)
			{
				if (buildingNumber == 0)
				{
					info = (!_useDimensions) ? ValidateSFTotalSF(info, pageID, summedSF) : ValidateLengthWidthTotalSF(info, pageID);
				}
				else
				{
					info = (!_useDimensions) ? ValidateSFTotalSF(parentDoc, info, pageID, buildingNumber, summedSF) :
						ValidateLengthWidthTotalSF(parentDoc, info, pageID, buildingNumber, useID);
				}
			}

			return info;
		}

		public PageErrorInfo ValidatePage(int pageID)
		{
			return ValidateUses(pageID);
		}

		/// <summary>
		/// Reads the stored structure quality, which SavePrimaryQuality writes, so validation sees
		/// what was last saved rather than what the combo shows.
		/// </summary>
		public PageErrorInfo ValidatePrimaryUseQuality(PageErrorInfo info, string primaryUse, int pageID)
		{
			string quality = _pXVData.GetStructQuality(_pXVData.QualityQuestionSection,
				_pXVData.GetQuestionSectionTag(_pXVData.QualityQuestionSection));
			if (string.IsNullOrEmpty(quality))
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_0COLON_QUALITY_IS_INVALIDDOT(primaryUse);
				info = AddPageErrorInfo(info, pageID, 0, false, 0, 1, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidatePrimaryUseSF(PageErrorInfo info, string primaryUse, int pageID)
		{
			if (_pXVData.PrimaryOccupancySF == 0.0)
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_0COLON_SQUARE_FOOTAGE_IS_INVALIDDOT(primaryUse);
				info = AddPageErrorInfo(info, pageID, 0, false, 0, 2, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidatePrimaryUseUse(PageErrorInfo info, string primaryUse, int pageID)
		{
			string use = _pXVData.PurposeOrUse;
			if (string.IsNullOrEmpty(use))
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_0COLON_USE_IS_INVALIDDOT(primaryUse);
				info = AddPageErrorInfo(info, pageID, 0, false, 0, 0, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidateSFTotalSF(PageErrorInfo info, int pageID, double summedSF)
		{
			// Exact comparison of the container SF with the sum; -1 is the use ID passed by every
			// total check.
			if (_pXVData.PrimaryOccupancyContainerSF != summedSF)
			{
				info = AddPageErrorInfo(info, pageID, 0, false, -1, 2, Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_TOTAL_SQUARE_FOOTAGE_DOES_NOT_EQUAL_SUMMED_SQUARE_FOOTAGES_OF_USES_IN_BUILDINGDOT);
			}
			return info;
		}

		public PageErrorInfo ValidateSFTotalSF(XVSecondaryOccupancyDoc secOccDoc,
			PageErrorInfo info, int pageID, int buildingNumber, double summedSF)
		{
			int value = secOccDoc.ContainerSF;
			if (value != summedSF)
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON__TOTAL_SQUARE_FOOTAGE_DOES_NOT_EQUAL_SUMMED_SQUARE_FOOTAGES_OF_USES_IN_BUILDINGDOT(buildingNumber);
				info = AddPageErrorInfo(info, pageID, buildingNumber, false, -1, 2, errorMessage);
			}
			return info;
		}

		public PageErrorInfo ValidateTotalSF(PageErrorInfo info, int pageID)
		{
			if (_pXVData.TotalSF == 0.0)
			{
				info = AddPageErrorInfo(info, pageID, 0, false, -1, 2, Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_TOTAL_SQUARE_FOOTAGE_IS_INVALIDDOT);
			}
			return info;
		}

		public PageErrorInfo ValidateTotalSF(XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info,
		                              int pageID, int buildingNumber)
		{
			int value = secOccDoc.ContainerSF;
			if (value == 0)
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON__TOTAL_SQUARE_FOOTAGE_IS_INVALIDDOT(buildingNumber);
				info = AddPageErrorInfo(info, pageID, buildingNumber, false, -1, 2, errorMessage);
			}
			return info;
		}

		/// <summary>
		/// Checks run in this order: dimensions, use, quality, square footage, then every secondary
		/// occupancy. The sum handed to ValidateOccupancies starts from the primary occupancy's SF,
		/// and the document's CloneReferenceFrom is called with EstData before its secondary
		/// occupancies are read.
		/// </summary>
		private PageErrorInfo ValidateUses(int pageID)
		{
			PageErrorInfo info = null;

			if (_useDimensions)
			{
				info = ValidateDimensions(info, pageID);
			}

			string primaryUse = _pXVWrit.GetDisplayPurposeDesc(_pXVData.PurposeOrUseDesc);
			info = ValidatePrimaryUseUse(info, primaryUse, pageID);
			info = ValidatePrimaryUseQuality(info, primaryUse, pageID);

			if (!_useDimensions || (_useDimensions &&
				(_pXVData.DimensionedBy == "LW" || _pXVData.DimensionedBy.Length == 0)))
			{
				info = ValidatePrimaryUseSF(info, primaryUse, pageID);
			}

			XVDoc xvDoc = _pXVData.NewXVDoc;
			xvDoc.CloneReferenceFrom(_pXVData.EstData);
			XVSecondaryOccupanciesDoc secondaryOccupancies = xvDoc.SecondaryOccupancies;

			int buildingNumber = 0;
			double summedSF = _pXVData.PrimaryOccupancySF;

			info = ValidateOccupancies(secondaryOccupancies, null, ref buildingNumber, info, pageID, ref summedSF);

			return info;
		}

		public PageErrorInfo ValidateWidth(PageErrorInfo info, int pageID)
		{
			int width = _pXVData.Width;
			if (width == 0)
			{
				info = AddPageErrorInfo(info, pageID, 0, true, 0, 1, Ixrerio.Data.XVRes.XVRS.PRIMARY_BUILDINGCOLON_WIDTH_IS_INVALIDDOT);
			}
			return info;
		}

		public PageErrorInfo ValidateWidth(
			XVSecondaryOccupancyDoc secOccDoc, PageErrorInfo info, int pageID, int buildingNumber, int useID)
		{
			int width = secOccDoc.Width;
			if (width == 0)
			{
				string errorMessage = Ixrerio.Data.XVRes.XVRS.ATTACHED_BUILDING_0COLON_WIDTH_IS_INVALIDDOT(buildingNumber);
				info = AddPageErrorInfo(info, pageID, buildingNumber, true, useID, 1, errorMessage);
			}
			return info;
		}
		#endregion

		#region Fields
		/// <summary>
		/// Index into XVData's seen flags; LoadData reads it and then sets it.
		/// </summary>
		protected int _uiSectionSeen;
		private bool _showErrorIcons = false;
		private bool _useDimensions;

		/// <summary>
		/// Both set by Initialize; load, save, validation and the change handlers use them without
		/// null checks.
		/// </summary>
		XVData _pXVData;
		XVWriter _pXVWrit;
		public Core.UI.Card _crdUse;
		public PictureBox _pbUse;
		#endregion

		#region Designer
		/// <summary>
		/// Designer layout. The vertical positions set here hold until the Adjust methods or
		/// SetupPrimaryBuildingItem move the panels, and Initialize replaces the primary item's two
		/// literal texts with resource strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UseSection));
			this._pbUse = new System.Windows.Forms.PictureBox();
			this._crdUse = new Core.UI.Card();
			this._lblEditSFDetail = new System.Windows.Forms.Label();
			this._pnlTotalSquareFootage = new System.Windows.Forms.Panel();
			this._lblTotalSF = new System.Windows.Forms.Label();
			this._pnlPropertySlope = new System.Windows.Forms.Panel();
			this._cmbPropertySlope = new System.Windows.Forms.ComboBox();
			this._lblPropertySlope = new Core.UI.EmphasisLabel();
			this._epPropertySlope = new System.Windows.Forms.ErrorProvider(this.components);
			this._attachedBuildings = new XV.UI.AttachedBuildings();
			this._primaryBuildingItem = new XV.UI.BuildingItem();
			((System.ComponentModel.ISupportInitialize)(this._pbUse)).BeginInit();
			this._crdUse.SuspendLayout();
			this._pnlTotalSquareFootage.SuspendLayout();
			this._pnlPropertySlope.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._epPropertySlope)).BeginInit();
			this.SuspendLayout();
			// 
			// _pbUse
			// 
			this._pbUse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(242)))), ((int)(((byte)(225)))));
			this._pbUse.Image = ((System.Drawing.Image)(resources.GetObject("_pbUse.Image")));
			this._pbUse.Location = new System.Drawing.Point(8, 24);
			this._pbUse.Name = "_pbUse";
			this._pbUse.Size = new System.Drawing.Size(350, 300);
			this._pbUse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._pbUse.TabIndex = 44;
			this._pbUse.TabStop = false;
			// 
			// _crdUse
			// 
			this._crdUse.CardBackColor = System.Drawing.Color.White;
			this._crdUse.CardForeColor = System.Drawing.Color.Empty;
			this._crdUse.Collapsible = false;
			this._crdUse.Controls.Add(this._lblEditSFDetail);
			this._crdUse.Controls.Add(this._pnlTotalSquareFootage);
			this._crdUse.Controls.Add(this._pnlPropertySlope);
			this._crdUse.Controls.Add(this._attachedBuildings);
			this._crdUse.Controls.Add(this._primaryBuildingItem);
			this._crdUse.Controls.Add(this._pbUse);
			this._crdUse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._crdUse.Location = new System.Drawing.Point(0, 0);
			this._crdUse.Name = "_crdUse";
			this._crdUse.Size = new System.Drawing.Size(799, 912);
			this._crdUse.TabIndex = 0;
			this._crdUse.TabStop = false;
			this._crdUse.Text = "Use";
			// 
			// _lblEditSFDetail
			// 
			this._lblEditSFDetail.AutoSize = true;
			this._lblEditSFDetail.Location = new System.Drawing.Point(565, 763);
			this._lblEditSFDetail.Name = "_lblEditSFDetail";
			this._lblEditSFDetail.Size = new System.Drawing.Size(150, 13);
			this._lblEditSFDetail.TabIndex = 45;
			this._lblEditSFDetail.Text = "* -- edit in sq.ft detail window";
			this._lblEditSFDetail.Visible = false;
			// 
			// _pnlTotalSquareFootage
			// 
			this._pnlTotalSquareFootage.Controls.Add(this._lblTotalSF);
			this._pnlTotalSquareFootage.Location = new System.Drawing.Point(8, 696);
			this._pnlTotalSquareFootage.Name = "_pnlTotalSquareFootage";
			this._pnlTotalSquareFootage.Size = new System.Drawing.Size(640, 32);
			this._pnlTotalSquareFootage.TabIndex = 2;
			// 
			// _lblTotalSF
			// 
			this._lblTotalSF.Location = new System.Drawing.Point(287, 8);
			this._lblTotalSF.Name = "_lblTotalSF";
			this._lblTotalSF.Size = new System.Drawing.Size(322, 16);
			this._lblTotalSF.TabIndex = 0;
			this._lblTotalSF.Text = "Total Square Footage of All Buildings:";
			// 
			// _pnlPropertySlope
			// 
			this._pnlPropertySlope.Controls.Add(this._cmbPropertySlope);
			this._pnlPropertySlope.Controls.Add(this._lblPropertySlope);
			this._pnlPropertySlope.Location = new System.Drawing.Point(8, 736);
			this._pnlPropertySlope.Name = "_pnlPropertySlope";
			this._pnlPropertySlope.Size = new System.Drawing.Size(336, 40);
			this._pnlPropertySlope.TabIndex = 3;
			// 
			// _cmbPropertySlope
			// 
			this._cmbPropertySlope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbPropertySlope.Location = new System.Drawing.Point(133, 8);
			this._cmbPropertySlope.Name = "_cmbPropertySlope";
			this._cmbPropertySlope.Size = new System.Drawing.Size(180, 21);
			this._cmbPropertySlope.TabIndex = 1;
			this._cmbPropertySlope.SelectedIndexChanged += new System.EventHandler(this._cmbPropertySlope_SelectedIndexChanged);
			// 
			// _lblPropertySlope
			// 
			this._lblPropertySlope.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this._lblPropertySlope.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblPropertySlope.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblPropertySlope.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblPropertySlope.LabelText = "Property Slope:";
			this._lblPropertySlope.Location = new System.Drawing.Point(8, 10);
			this._lblPropertySlope.Name = "_lblPropertySlope";
			this._lblPropertySlope.ReadOnly = true;
			this._lblPropertySlope.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblPropertySlope.Size = new System.Drawing.Size(124, 16);
			this._lblPropertySlope.TabIndex = 0;
			this._lblPropertySlope.TabStop = false;
			this._lblPropertySlope.Text = "Property Slope:";
			// 
			// _epPropertySlope
			// 
			this._epPropertySlope.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epPropertySlope.ContainerControl = this;
			// 
			// _attachedBuildings
			// 
			this._attachedBuildings.AttachedBuildingsExist = false;
			this._attachedBuildings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._attachedBuildings.Location = new System.Drawing.Point(8, 496);
			this._attachedBuildings.Name = "_attachedBuildings";
			this._attachedBuildings.ShowErrorIcons = false;
			this._attachedBuildings.Size = new System.Drawing.Size(784, 192);
			this._attachedBuildings.TabIndex = 1;
			this._attachedBuildings.UseDimensions = false;
			this._attachedBuildings.SizeChanged += new System.EventHandler(this._attachedBuildings_SizeChanged);
			// 
			// _primaryBuildingItem
			// 
			this._primaryBuildingItem.AddRemoveText = "Add";
			this._primaryBuildingItem.BuildingText = "Primary Building";
			this._primaryBuildingItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._primaryBuildingItem.IsAddItem = false;
			this._primaryBuildingItem.IsPrimaryBuildingItem = false;
			this._primaryBuildingItem.Location = new System.Drawing.Point(8, 336);
			this._primaryBuildingItem.Name = "_primaryBuildingItem";
			this._primaryBuildingItem.ShowErrorIcons = false;
			this._primaryBuildingItem.Size = new System.Drawing.Size(784, 152);
			this._primaryBuildingItem.TabIndex = 0;
			this._primaryBuildingItem.TotalSquareFootage = 0;
			this._primaryBuildingItem.UseDimensionedBy = XV.UI.UseDimensionedBy.LengthWidth;
			this._primaryBuildingItem.UseDimensions = false;
			this._primaryBuildingItem.SizeChanged += new System.EventHandler(this._primaryBuildingItem_SizeChanged);
			// 
			// UseSection
			// 
			this.Controls.Add(this._crdUse);
			this.Name = "UseSection";
			this.Size = new System.Drawing.Size(800, 912);
			((System.ComponentModel.ISupportInitialize)(this._pbUse)).EndInit();
			this._crdUse.ResumeLayout(false);
			this._crdUse.PerformLayout();
			this._pnlTotalSquareFootage.ResumeLayout(false);
			this._pnlPropertySlope.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._epPropertySlope)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Holds the ErrorProvider, so Dispose releases it along with the container.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Releases the designer components; the child controls themselves are disposed by the base
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private EmphasisLabel _lblPropertySlope;
		public ComboBox _cmbPropertySlope;
		protected AttachedBuildings _attachedBuildings;
		protected BuildingItem _primaryBuildingItem;
		protected Panel _pnlPropertySlope;
		private Label _lblTotalSF;
		protected Panel _pnlTotalSquareFootage;
		public ErrorProvider _epPropertySlope;
		protected Label _lblEditSFDetail;
		#endregion

		/// <summary>
		/// Shared by this section's event and the children's change events. A null document means
		/// the change concerns the XVData-level occupancy, as _useSectionChanged reads it.
		/// </summary>
		public delegate void UseSectionChangedEventHandler(
			bool purposeChanged, bool qualityChanged, Ixrerio.Data.ProjDoc.XVSecondaryOccupancyDoc secondaryOccupancyDoc);
	}
}
