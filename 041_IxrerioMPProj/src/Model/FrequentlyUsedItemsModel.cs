/*
 * Builds a grid of the most used items of one price list and lets the user turn that result into a
 * new price list or a printed report. The constructor sets up the columns and the context menu,
 * then fills PlList with the names of the price lists that can be chosen. GenerateFreqUsed loads
 * the chosen price list into PL, asks FreqMaster for usage counts into FreqResults, and turns each
 * result into a FreqListRow. CreatePriceList reuses the PL and FreqResults left by the last
 * GenerateFreqUsed run, so it only has data to work with after that run has loaded a price list.
 * Messages, dialogs, refreshes and reports go to the view through the internal events, and
 * property changes go through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.Proj.Model
{
	/// <summary>
	/// Provides a view that displays the list of frequently used pricelist items.
	/// </summary>
	public class FrequentlyUsedItemsModel : SmartListModel
	{
		//###################################################################################
		// Public constants.
		//###################################################################################
		#region Public constants

		public static String CREATE_PRICE_LIST_MENU = "_createPLMni";
		public const Int32 TARGET_PL_MAX_LEN = 20;
		/// <summary>
		/// These defaults are copied into the month, top and used fields by the constructor, while
		/// MAX_MONTHS is the look-back GenerateFreqUsed uses when ShowLast is off.
		/// </summary>
		public const Int32 MONTH_DEFAULT = 3;
		public const Int32 TOP_DEFAULT = 100;
		public const Int32 USED_DEFAULT = 1;
		public const Int32 MAX_MONTHS = 12;

		#endregion

		//###################################################################################
		// Public events.
		//###################################################################################
		#region Public events

		internal event MessageDelegate WarningMessage;
		internal event MessageDelegate SuccessMessage;
		/// <summary>
		/// The view gets a ready SelectPLViewModel to show, and the user's choice comes back
		/// through SelectPLClosed.
		/// </summary>
		internal event Action<SelectPLViewModel> OpenSelectPL;
		/// <summary>
		/// Raised after every create attempt that got the lock, whether or not the save worked.
		/// </summary>
		internal event EventHandler RefreshPriceList;
		internal event EventHandler DisplayReport;

		/// <summary>
		/// Carries only the property name and is raised through OnChange.
		/// </summary>
		internal event OnChangedDelegate PropertyChanged;
		#endregion

		//###################################################################################
		// Public properties.
		//###################################################################################
		#region Public properties

		public String SelectedPLName
		{
			get { return _selectedPLName; }
			set 
			{
				_selectedPLName = value;
				OnChange("SelectedPLName");
			}
		}

		/// <summary>
		/// The setter raises no change notice but recomputes the enabled actions, since creating a
		/// price list needs non-empty target text.
		/// </summary>
		public String TargetPLText
		{
			get { return _targetPLText; }
			set 
			{ 
				_targetPLText = value;
				EnableActions();
			}
		}

		/// <summary>
		/// EnableDisableCreatePL sets this and copies it onto the menu item itself, but setting the
		/// property directly leaves the menu item as it was.
		/// </summary>
		public Boolean IsEnableCreatePL
		{
			get { return _isEnableCreatePL; }
			set 
			{
				_isEnableCreatePL = value;
				OnChange("IsEnableCreatePL");
			}
		}

		public Boolean IsEnableCreateReport
		{
			get { return _isEnableCreateReport; }
			set
			{
				_isEnableCreateReport = value;
				OnChange("IsEnableCreateReport");
			}
		}
 
		/// <summary>
		/// ShowLast, ShowTop and ShowUsed decide whether MonthsVal, TopVal and UsedVal apply in
		/// GenerateFreqUsed; when a switch is off, 12 months, no row limit or a minimum of one use
		/// is used instead.
		/// </summary>
		public Boolean ShowLast
		{
			get { return _showLast; }
			set
			{
				_showLast = value;
				OnChange("ShowLast");
			}
		}

		public Boolean ShowTop
		{
			get { return _showTop; }
			set
			{
				_showTop = value;
				OnChange("ShowTop");
			}
		}

		public Boolean ShowUsed
		{
			get { return _showUsed; }
			set
			{
				_showUsed = value;
				OnChange("ShowUsed");
			}
		}

		public Int32 TopVal
		{
			get { return _topVal; }
			set
			{
				_topVal = value;
				OnChange("TopVal");
			}
		}

		public Int32 MonthsVal
		{
			get { return _monthsVal; }
			set
			{
				_monthsVal = value;
				OnChange("MonthsVal");
			}
		}

		public Int32 UsedVal
		{
			get { return _usedVal; }
			set
			{
				_usedVal = value;
				OnChange("UsedVal");
			}
		}

		public ContextMenuController CreatePLMni
		{
			get { return _createPLMni; }
			set { _createPLMni = value; }
		}

		public SmartListColumn CountCol
		{
			get { return _countCol; }
			set { _countCol = value; }
		}

		public SmartListColumn CatCol
		{
			get { return _catCol; }
			set { _catCol = value; }
		}

		public SmartListColumn SelCol
		{
			get { return _selCol; }
			set { _selCol = value; }
		}

		public SmartListColumn PLCol
		{
			get { return _plCol; }
			set { _plCol = value; }
		}

		public SmartListColumn DescCol
		{
			get { return _descCol; }
			set { _descCol = value; }
		}

		public IXm8State Xm8State
		{
			get { return _xm8State; }
			set { _xm8State = value; }
		}

		/// <summary>
		/// Filled in the constructor; GenerateFreqUsed and EnableDisableCreatePL use its count to
		/// tell whether any price list can be chosen.
		/// </summary>
		public List<String> PlList
		{
			get { return _plList; }
		}

		/// <summary>
		/// Holds the rows of the latest GenerateFreqUsed run, and its count drives every enable
		/// flag.
		/// </summary>
		public List<FreqListRow> FreqUsedList
		{
			get { return _freqUsedList; }
		}

		public Master FreqMaster
		{
			get { return _freqMaster; }
			set { _freqMaster = value; }
		}

		/// <summary>
		/// Left by the last GenerateFreqUsed run, and CreatePriceList builds the new price list
		/// from it.
		/// </summary>
		public Results FreqResults
		{
			get { return _freqResults; }
			set { _freqResults = value; }
		}

		/// <summary>
		/// Caches the loaded price list, and GenerateFreqUsed reloads it only when the requested
		/// name differs.
		/// </summary>
		public PriceList PL
		{
			get { return _pl; }
			set { _pl = value; }
		}

		/// <summary>
		/// Reads the profiles from Xm8State again on each get.
		/// </summary>
		private List<String> PriceListProfileFilter
		{
			get { return this.Xm8State.GetPriceListProfiles(false); }
		}
	
	#endregion Public properties

		//###################################################################################
		// Private instance variables.
		//###################################################################################
		#region Private instance variables
		private List<String> _plList = new List<String>();
		private List<FreqListRow> _freqUsedList = new List<FreqListRow>();

		private ContextMenuController _createPLMni;

		private SmartListColumn _countCol;
		private SmartListColumn _catCol;
		private SmartListColumn _selCol;
		private SmartListColumn _plCol;
		private SmartListColumn _descCol;

		private Master _freqMaster;
		private Results _freqResults;
		private PriceList _pl;

		private IXm8State _xm8State;

		/// <summary>
		/// By default the top and months limits are on and the minimum-use filter is off, so a
		/// first run is capped at TopVal rows over MonthsVal months.
		/// </summary>
		private Boolean _showLast = true;
		private Boolean _showTop = true;
		private Int32 _topVal;
		private Int32 _monthsVal;
		private Int32 _usedVal;

		private String _targetPLText = String.Empty;
		private String _selectedPLName;

		private Boolean _showUsed;
		private Boolean _isEnableCreatePL;
		private Boolean _isEnableCreateReport;
		#endregion

		//###################################################################################
		//# Public methods.
		//###################################################################################
		#region Public methods

		public FrequentlyUsedItemsModel(IXm8State xm8State, String selectedPlCode)
		{
			// Set first because SetCulture, the Master constructor and InitList all read it.
			this.Xm8State = xm8State;
			_selectedPLName = selectedPlCode;

			// Init the translator culture
			this.Xm8State.Translator.SetCulture(Cultures.Current);
			this.FreqMaster = new Master(this.Xm8State.Xm8Tables, true);

			// Init the default model
			_monthsVal = MONTH_DEFAULT;
			_topVal = TOP_DEFAULT;
			_usedVal = USED_DEFAULT;

			// Columns and CreatePLMni must exist before EnableActions runs, because
			// EnableDisableCreatePL writes to the menu item.
			this.CreateFreqSL();
			// Init the PL list
			this.InitList();
		}

		private void CreateFreqSL()
		{
			this.InitColumn();

			this.ShowGroupPanel = false;
			this.ShowButtonsPanel = false;
			this.ShowSearchPanel = false;
			this.ShowComboBox = false;
			this.Flags = SLFlags.SL_NONE; // CACHE_ROWS: no such flag in 196, nothing reads it

			this.SetContextMenu();

			this.SetListData(null);
		}

		// Get the list of price lists names and add them to PlList.
		private void InitList(Action<FrequentlyUsedItemsModel> onComplete)
		{
			var xm8State = this.Xm8State;

			if (xm8State == null) return;

			// Profiles are fetched first, then the selection items for them; onComplete runs after
			// the names are added, even when no items come back.
			xm8State.GetPriceListProfilesAsync(false, profiles =>
			{
				xm8State.Xm8Tables.PriceList.GetSelectionItemsAsync(profiles.ToList(), null, 0, (items) =>
				{
					if (items != null)
					{
						foreach (var row in items)
						{
							PlList.Add(row.Name);
						}
					}

					if (onComplete != null)
					{
						onComplete(this);
					}
				});
			});
		}

		// Get the list of price lists names and add them to PlList.
		private void InitList()
		{
			IXm8State xm8State = this.Xm8State;
			if (xm8State == null)
				return;

			// A null items result leaves PlList empty, which later keeps the create action
			// disabled.
			var profiles = this.Xm8State.GetPriceListProfiles(false);
			var items = xm8State.Xm8Tables.PriceList.GetSelectionItems(profiles, null, 0);
			if (items != null)
			{ 
				foreach(var row in items)
				{
					PlList.Add(row.Name);
				}
			}
		}

		private void InitColumn()
		{
			// Quantity column
			CountCol = new SmartListColumn("Count", RS.IXRERIO_COUNT, typeof(String), true, false, false, true, true, true);
			CountCol.Width = 50;
			this.ColumnsList.Add(CountCol);

			// Category column
			CatCol = new SmartListColumn("Cat", RS.EWD2_CAT, typeof(String), true, false, false, true, true, true);
			CatCol.Width = 50;
			this.ColumnsList.Add(CatCol);

			// Selection column
			SelCol = new SmartListColumn("Sel", RS.EWD2_SEL, typeof(String), true, false, false, true, true, true);
			SelCol.Width = 90;
			this.ColumnsList.Add(SelCol);

			// Description column
			DescCol = new SmartListColumn("Desc", RS.IXRERIO_DESC, typeof(String), true, false, false, true, true, true);
			// Description takes the width left over after the three fixed-width columns.
			DescCol.AutoWidth = true;
			this.ColumnsList.Add(DescCol);
		}

		// Inserts the create price list menu item.
		private void SetContextMenu()
		{
			// Remove a bunch of Other items.
			this.RemoveOptions(new List<ContextMenuController>() { this.DuplicateMni, this.CopyMni, this.CutMni, this.PasteMni, this.RefreshMni });

			// Insert the create PL item.
			this.CreatePLMni = new ContextMenuController(CREATE_PRICE_LIST_MENU, RS.CREATE_PRICE_LIST, CreatePriceList);
			// The create item is placed by reference to the Send To item's name, so SendToMni must
			// already exist in the inherited menu.
			this.InsertContextMenuItem(this.CreatePLMni, ((Core.Sys.BaseController)SendToMni).Name);
		}

		// Enforce the priv assign_freqused.
		private Boolean HasFreqUsedRights(String profileCode)
		{
			// The right is per profile: the price list's profile code must be among the profiles
			// that grant the frequently used items report, and a refusal is reported through
			// WarningMessage before false is returned.
			Boolean hasRight = Xm8State.GetProfilesWithAvailable(AvailableEnum.FrequentlyUsedPLItemsReport).Contains(profileCode);
			if (!hasRight)
			{
				// Tell them they do not have priv.
				if (WarningMessage != null)
				{
					WarningMessage(RS.PL_UI_EXT_NO_FREQ_PRIV);
				}
				return false;
			}
			else
			{
				return true;
			}
		}	
	
		// Turn the SendTo button on or off
		private void EnableActions()
		{
			// All three actions need at least one row. For example, with 5 rows, 3 price lists and
			// empty target text, the report and send-to actions turn on and create stays off.
			Boolean hasItems = FreqUsedList.Count > 0;
			EnableDisableCreatePL(hasItems);
			IsEnableCreateReport = hasItems;
			EnableSendTo(hasItems);
		}

		// Turn the create PL button on or off
		private void EnableDisableCreatePL(Boolean hasItems)
		{
			IsEnableCreatePL = hasItems && PlList.Count > 0 && TargetPLText.Length > 0;
			this.CreatePLMni.IsEnabled = IsEnableCreatePL;
		}

		// Enforce the priv create.
		private Boolean HasCreateRights(String profileCode)
		{
			Boolean hasRight = Xm8State.GetProfilesWithAvailable(AvailableEnum.CreatePriceLists).Contains(profileCode);
			if (!hasRight)
			{
				// The profile code is turned into a translated display name only for the warning
				// text.
				String name = Xm8State.CoreTables.ProfileMethods.GetProfileName(profileCode);
				name = Language.GetTranslatedProfileName(name);

				// Tell them they do not have priv.
				if (WarningMessage != null)
				{
					WarningMessage(RS.PL_UI_EXT_NO_CREATE_PRIV(name));
				}
				return false;
			}
			else
			{
				return true;
			}
		}	

		// Get the title for the report.
		private String GetReportTitle(String plCode)
		{
			return RS.PROJPLSHARED_UI_FREQ_USED(plCode);
		}
	
		private void OnChange(String propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(propName);
		}

		#endregion

		internal void GenerateFreqUsed(string plName)
		{
			// Clearing first means an early return on a failed load or missing rights leaves the
			// list empty, and EnableActions is not reached on those paths.
			if (this.FreqUsedList.Count > 0)
				{
					FreqUsedList.Clear();
				}
			if (PlList.Count > 0)
			{
				// A PL that already has this name is reused, so repeated runs on the same price
				// list skip SelectDoc.
				if ((PL == null) || (PL.PLDoc.PLInfo.Name != plName))
				{
					PLDoc plDoc;
					String dummy;
					// On failure, dummy holds the text that goes into the could-not-open message.
					if (!this.Xm8State.Xm8Tables.PriceList.SelectDoc(plName, out plDoc, out dummy))
					{
						String errMsg = RS.PROJPLSHARED_UI_COULD_NOT_OPEN_PL(dummy);

						// Tell them.
						if (WarningMessage != null)
						{
							WarningMessage(errMsg);
						}
						return;
					}
					PL = new PriceList(plDoc);
				}
			}
			else
			{
				// No price lists available, nothing to do.
				if (PL == null)
				{
					// With no selectable price lists, any price list loaded earlier is still used.
					return;
				}
			}

			if (!HasFreqUsedRights(PL.PLDoc.PLInfo.ProfileCode))
			{
				return;
			}


			// For example, with ShowTop off and ShowLast on with MonthsVal 3, the call becomes
			// GetTopItemResults(Int32.MaxValue, 3).
			Int32 limit = Int32.MaxValue;
			if (this.ShowTop)
			{
				limit = TopVal;
			}

			Int32 monthsBack = MAX_MONTHS;
			if (ShowLast)
			{
				monthsBack = MonthsVal;
			}

			Int32 minimum = 1;
			if (ShowUsed)
			{
				minimum = UsedVal;
			}

			FreqResults = FreqMaster.GetTopItemResults(limit, monthsBack);
			Int32 count = FreqResults.Count;
			for (int i = 0; i < count; i++)
			{
				String keyStr;
				String cat;
				String sel;
				String desc;
				Int32 num;
				FreqResults.GetNthInfo(i, out keyStr, out num);
				// The loop stops at the first count below the minimum, and later entries are not
				// examined. For example, with a minimum of 3 and counts 10, 5, 2, 4, only the 10
				// and 5 rows are added.
				if (num < minimum)
				{
					break;
				}
				// keyStr holds the category and selection codes together and is split here.
				Item.ExtractCodePieces(keyStr, out cat, out sel);
				var trans = this.Xm8State.Translator;
				ItemDoc itemDoc;
				// Items missing from PL still get a row, with the not-found text as description,
				// so their count is still shown.
				if (PL.GetItem(cat, sel, out itemDoc))
				{
					desc = trans.ItemDescToDisplay(cat, sel, itemDoc.Description);
				}
				else
				{
					desc = RS.PROJPLSHARED_UI_NOT_FOUND_IN_PL;
				}
				String catStr = trans.CatCodeToDisplay(cat);
				String selStr = trans.SelCodeToDisplay(cat, sel);
				FreqUsedList.Add(new FreqListRow(num, catStr, selStr, desc));
			}
			// The grid is refreshed even with no rows, so it never keeps the rows of an earlier run.
			this.RefreshList<SmartListRow>(this.FreqUsedList.OfType<SmartListRow>());
			// Run after the refresh so the enable flags match the new row count.
			this.EnableActions();
		}

		//* MEMBER FUNCTIONS ******************************************************

		// Set the Text box based ont he user choice in the SelectPLView
		internal void PriceListSBClicked(String plName)
		{
			// The dialog is read-only, preselects plName and offers only the price lists of the
			// current profile filter.
			SelectPLViewModel mod = new SelectPLViewModel(
				Xm8State,
				SelectPLFlags.READ_ONLY,
				new List<String> { plName },
				PriceListProfileFilter,
				0);

			mod.DialogClosing += SelectPLClosed;
			if (OpenSelectPL != null)
			{
				OpenSelectPL(mod);
			}
		}

		private void SelectPLClosed(DialogSmartListViewModelBase<Ixrerio.Data.SmartListRows.PriceListRow> viewModel)
		{
			if (viewModel.DialogResult)
			{
				// Accepting with no selected row leaves the name empty, and cancelling leaves it
				// unchanged.
				SelectedPLName = String.Empty;
				IList<ISmartListRow> selItems = viewModel.SelectedRows;
				if ((selItems != null) && (selItems.Count > 0))
				{
					SelectedPLName = (selItems[0] as Ixrerio.Data.SmartListRows.PriceListRow).Name;
				}
			}
		}	

		internal void CreatePriceList()
		{
			// Without a loaded PL, which only a GenerateFreqUsed run that got as far as loading
			// provides, there is nothing to build from.
			if (PL == null)
			{
				return;
			}

			// The create right is checked against the source price list's profile.
			if (!HasCreateRights(PL.PLDoc.PLInfo.ProfileCode))
			{
				return;
			}

			// The handlers are read once, so the same subscribers get every message of this call.
			MessageDelegate warnMsg = WarningMessage;
			MessageDelegate successMsg = SuccessMessage;

            IPriceList ipl = this.Xm8State.Xm8Tables.PriceList;
			String targetPLName = TargetPLText;
            // An existing name stops the call before any lock is taken.
            if (ipl.Exists(null, targetPLName))
			{
				if (warnMsg != null)
				{
					warnMsg(RS.PROJPLSHARED_UI_PL_EXISTS(targetPLName));
				}
				return;
			}

			String[] dummy;

            // If the lock fails, the method returns with nothing locked and nothing to undo.
            if (!ipl.Lock(targetPLName, LockTypeEnum.Modify, null, out dummy))
            {
                if (warnMsg != null)
                {
                    warnMsg(RS.DATATRANSFER_UNABLE_TO_LOCK_PL(targetPLName));
                }
                return;
            }

            PriceList pl;
            bool result;
            // The finally block unlocks even if generating or saving throws; the exception then
            // propagates and the refresh, messages and usage count are skipped.
            try
            {
                pl = FreqMaster.GeneratePriceListFromResults(this.PL, this.FreqResults);
                PLInfoDoc plInfoDoc = pl.PLDoc.PLInfo;
                plInfoDoc.Name = targetPLName;
                // One timestamp is used for modified, sales taxes modified and created, so all
                // three match.
                XWDateTime now = new XWDateTime(true);
                plInfoDoc.Modified = now;
                plInfoDoc.SalesTaxesModified = now;
                plInfoDoc.Created = now;
                plInfoDoc.User = this.Xm8State.UserCode;
                result = ipl.AddOrUpdateDoc(null, targetPLName, pl.PLDoc);
            }
            finally
            {
			    //  Unlock the price list.
                ipl.Unlock(targetPLName);
            }

			if (RefreshPriceList != null)
			{
				RefreshPriceList(this, EventArgs.Empty);
			}

			if (result)
			{
				if (successMsg != null)
				{
					successMsg(RS.PROJPLSHARED_UI_CREATED_PL(targetPLName));
				}
			}
			else
			{
				if (warnMsg != null)
				{
					warnMsg(RS.PROJPLSHARED_UI_CANT_CREATE_PL(targetPLName));
				}
			}

            // Counted for every attempt that got past the lock, successful or not.
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.PLFreqUsedItemsCreatePL);
		}

		// Generate the report
		internal void CreateReport(String plCode)
		{
			// Spare one line for the subtitle
			ShortName = RS.PROJPLSHARED_UI_FREQ_USED_SUB;
			// The subtitle and title are set before DisplayReport is raised so the handler prints
			// them; plCode only feeds the title text.
			SmartListPrintTitle = GetReportTitle(plCode);

			if (DisplayReport != null)
			{
				DisplayReport(this, EventArgs.Empty);
			}

            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.PLFreqUsedItemsCreateReport);
		}
	}

	//###########################################################################

	public class FreqListRow : SmartListRow
	{
		//* CONST *****************************************************************

		internal const String COUNT_COL = "Count";
		/// <summary>
		/// These names match the column names used in InitColumn, and Cat with Sel forms the row
		/// key.
		/// </summary>
		internal const String CAT_COL = "Cat";
		internal const String SEL_COL = "Sel";
		internal const String DESC_COL = "Desc";

		//* CLASS VARIABLES *******************************************************

		private static readonly String[] _keyColumns = new String[] { CAT_COL, SEL_COL };

		//* INSTANCE VARIABLES ****************************************************

		private Int32 _count;
		private String _cat;
		private String _sel;
		private String _desc;

		//* PROPERTIES ************************************************************

		// Parameterless constructor for deserialization.
		public FreqListRow()
		{

		}

		/// <summary>
		/// Sets the fields directly, so building a row raises no change notices.
		/// </summary>
		public FreqListRow(Int32 count, String cat, String sel, String desc)
		{
			_count = count;
			_cat = cat;
			_sel = sel;
			_desc = desc;
		}

		public Int32 Count
		{
			get { return _count; }
			set
			{
				// Each setter notifies only when the value actually changes, using the column name
				// as the changed name.
				if (value != _count)
				{
					_count = value;
					OnChange(COUNT_COL);
				}
			}
		}

		public String Cat
		{
			get { return _cat; }
			set
			{
				if (value != _cat)
				{
					_cat = value;
					OnChange(CAT_COL);
				}
			}
		}

		public String Sel
		{
			get { return _sel; }
			set
			{
				if (value != _sel)
				{
					_sel = value;
					OnChange(SEL_COL);
				}
			}
		}

		public String Desc
		{
			get { return _desc; }
			set
			{
				if (value != _desc)
				{
					_desc = value;
					OnChange(DESC_COL);
				}
			}
		}

		//* MEMBER FUNCTIONS ******************************************************

		public override object GetColVal(String columnName)
		{
			switch (columnName)
			{
				case COUNT_COL:
					return _count;
				case CAT_COL:
					return _cat;
				case SEL_COL:
					return _sel;
				case DESC_COL:
					return _desc;
				default:
					// Any name other than the four columns throws ArgumentException.
					throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}

        public override String[] ColumnKeys
        {
            // Every row returns the same static key array.
            get { return _keyColumns; }
        }
    }
}
