using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Interface.ITables;
using Core.Data;
using Core.MP.ViewModel;
using System.IO;
using System.Linq;
using System.ComponentModel;
using Core.Data.Res;
using System.Xml.Serialization;


namespace Core.MP.Model
{
    public class SmartListModel : IModel
    {
        #region ================== ENUMS =======================

        /// <summary>
        /// Bit flags stored in a ulong. Values combine with |, and each property tests its own bit
        /// through SysMath.
        /// </summary>
        [Flags]
        public enum SLFlags : ulong
        {
            /// <summary>
            /// Nada
            /// </summary>
            SL_NONE = 0x0,

            /// <summary>
            /// Sets the OK button enabled when no rows are selected.
            /// </summary>
            SL_OK_NONE_SELECTED = 0x1,

            /// <summary>
            /// Sets the OK button enabled when more than one row is selected.
            /// </summary>
            SL_OK_MULTIPLE = 0x2,

            /// <summary>
            /// Sets the Edit Button enabled when more than one row is selected.
            /// </summary>
            SL_EDIT_MULTIPLE = 0x4,

            /// <summary>
            /// Hides buttons associated with changing rows in the smart list
            /// </summary>
            SL_READ_ONLY = 0x8,

            /// <summary>
            /// Forces the smart list to honor the Save State in the Smart List.
            /// You can set SL_SAVE_STATE to determine the order and visiblity of the columns.
            /// Overrides SL_USE_INITIAL.
            /// </summary>
            SL_EDIT_IS_DEFAULT = 0x10,

            /// <summary>
            /// Automatically adds a "Set as View Defaults" button which when pressed
            /// automatically saves the Smart Lists state (and whatever else is on
            /// the screen determined by the developer). 
            /// </summary>
            /// <replaces>
            /// bNoAutoAdd
            /// </replaces>
            SL_NO_AUTO_ADD = 0x20,

            /// <summary>
            /// For temporary or one time use SmartList
            /// </summary>
            SL_NO_SAVE_STATE = 0x40,

            /// <summary>
            /// Forces the smart list to honor the default state in the Smart List
            /// regardless of the state in the database.
            /// Overrides L_EDIT_IS_DEFAULT.
            /// </summary>
            SL_USE_INITIAL_VIEW = 0x80,

            // return DialogResult to application always
            /// <summary>
            /// irregardless of what ever is done here
            /// make sure return eResult is set
            /// </summary>
            /// <replaces>
            /// bReturnResultAlways
            /// </replaces>
            SL_DONT_SET_DIALOG_RESULT = 0x100,


            // use item headers
            /// <summary>
            /// show the hedings and such
            /// </summary>
            /// <replaces>
            /// bItemHeaders
            /// </replaces>
            SL_ITEM_HEADERS = 0x200,


            // SL_NO_SELECT
            /// <summary>
            /// dont use the select column logic
            /// </summary>
            /// <replaces>
            /// bSLNoSelect
            /// </replaces>
            SL_NO_SELECT = 0x400,

            // first time dont set focus
            /// <summary>
            /// dont set cursor on row[0]
            /// </summary>
            /// <replaces>
            /// bNoFirstItemFocus
            /// </replaces>
            SL_NO_FIRST_ITEM_FOCUS = 0x800,


            // edit is not permitted under any circumstances
            /// <summary>
            /// Edit button not allowed on this smart list
            /// under any and all circumstance
            /// </summary>
            /// <replaces>
            /// bNoEdit
            /// </replaces>
            SL_NO_EDIT = 0x1000,


            // not empty, but none items not selected
            /// <summary>
            /// Shows a link at the top for not selecting
            /// any item.
            /// </summary>
            /// <replaces>
            /// bUseNoneItem
            /// </replaces>
            SL_USE_NONE_ITEM = 0x2000,

            // center the column but headers only
            /// <summary>
            /// Centers the header, but the headers only
            /// </summary>
            /// <replaces>
            /// bCenterHeaderText
            /// </replaces>
            SL_CENTER_HEADER_TEXT = 0x4000,


            // alternate back column
            /// <summary>
            /// Makes the smart list have alternating colors
            /// </summary>
            /// <replaces>
            ///  bAlternateRowBackColor
            /// </replaces>
            SL_ALTERNATE_ROW_BACKCOLOR = 0x8000,


            // only turn off when way down in the [deep] design of the DSS smartlist or SmartList.
            /// <summary>
            /// dont show the header menu when right clicking on a column
            /// </summary>
            /// <replaces>
            /// bDontShowHeaderMenu
            /// </replaces>
            SL_DONT_SHOW_HEADER_MENU = 0x10000,


            // sort on 1st column after save state for use  enum column is used.
            /// <summary> 
            /// does a sort on 1st column after save state
            /// use with enum column 
            /// </summary>
            /// <replaces>
            /// bSortOnSortColumn
            /// </replaces>
            SL_SORT_ON_1ST_VISIBLE_COL = 0x20000,


            // Add button not permitted under any circumstances
            /// <summary>
            /// Add button not allowed on this smart list
            /// </summary>
            /// <replaces> bNoAdd </replaces>
            SL_NO_ADD = 0x40000,


            // Delete button not permitted under any circumstances
            /// <summary>
            /// Delete button not allowed under any circumstances
            /// </summary>
            /// <replaces> bNoDelete </replaces>
            SL_NO_DELETE = 0x80000,


            // turn on refresh menu option
            /// <summary>
            /// Adds a refresh button to the Smart List when the context menu is displayed.
            /// </summary>
            /// <replaces> bShowRefreshMenu</replaces>
            SL_REFRESH_MENU_VISIBLE = 0x100000,


            // Overrides the automatic scrolling to current item in Export grid on right-arrow click in variables popup
            /// <replaces>bNoAutoBIllHWList</replaces>
            SL_OVERRIDE_EXPORT_GRID = 0x200000,


            // show the smart list on an Add even if the user is not an administrator
            /// <summary>
            /// Opens the smart list when an Add is requested, even if the user
            /// does not have administrator privelidges
            /// </summary>
            SL_AUTO_ADD_ANYWAY = 0x400000,

            // defaults to the item that was activated instead of the item that was selected
            /// <summary>
            /// If the smart list returns a DialogResult as OK, then the Current item will be the
            /// most recently selected item, and the selected item will be the most
            /// recently activated item.
            /// </summary>
            SL_ITEM_ACTIVATED_IS_DEFAULT = 0x800000,

            SL_DRAG_Leave = 0x1000000,

            SL_DRAG_ENTER = 0x2000000,

            /// <summary>
            /// When deleting a smart list row, don't see if there is a component that is
            /// using the value in the row.
            /// </summary>
            SL_NO_IN_USE_CHECK = 0x4000000,

            /// <summary>
            /// Show Up and Down arrow buttons on the SmartList grid
            /// </summary>
            SL_USE_UP_DOWN_BUTTONS = 0x8000000,

            // Named by 057 (Ixrerio.MP.ProjPLShared), which no version of the enum held; added at the end, no value moved.
            IsEndUserContent = 0x10000000,
            ChangeColor = 0x20000000,

            // Named by 114 (Ixrerio.MP.CovLoss), which no version of the enum held; added at the end, no value moved.
            AllowSameItems = 0x40000000,
            ShowRecordsTotal = 0x80000000,
            DisableListContextMenu = 0x100000000,

            // Named by 178 (IPAddressSLModel), which no version of the enum held; added at the end, no value moved.
            UseColChooser = 0x200000000,
            UseFindMenu = 0x400000000,
            UseAutoFit = 0x800000000,
            // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
            AutoTrim = 0x1000000000,
            HasRegularSpeedDial = 0x2000000000,
            InstantRecall = 0x4000000000,
            LISTVIEW_BROWSING = 0x8000000000,
            UseScrollingStateOnWindowOpen = 0x10000000000,
            // Named by 020 (Sketch.MP), which no version of the enum held; added at the end, no value moved.
            Qualifier = 0x20000000000,
            // Named by 182 (Core.UI.WinForms' SmartList3, SmartListControl2 and StateSmartListUI), which no version of the enum held; added at the end, no number moved.
            SL_OK_AS_OPEN = 0x40000000000,
            SL_DRAG_MOVE = 0x80000000000,
            SL_EDIT_AS_INFO = 0x100000000000,
            NoAutoCombo = 0x200000000000,
            NoSpine = 0x400000000000,
            // Named by 204 (Ixrerio.MP.DataTransfer), which no version of the enum held; added at the end, no number moved.
            SearchPanel = 0x800000000000,
            SuppressKey = 0x1000000000000,
            SuppressBlank = 0x2000000000000,
            RemoveOptions = 0x4000000000000,
            CanSelect = 0x8000000000000,
            // Named by 005 (Ixrerio.MP.ProjMan), which no version of the enum held; added at the end, no number moved.
            ColumnsCanBeResized = 0x10000000000000,
            DisplayEditButton = 0x20000000000000,
            ShowMenuOptions = 0x40000000000000,
            // Named by 130 (Ixrerio.MP.Global's project list), which no version of the enum held; added at the end, no number moved.
            ShowSelectRow = 0x80000000000000,
            DoNotDefaultSelect = 0x100000000000000,
            // Named by 130 (Ixrerio.MP.Global's models), which no version of the enum held; added at the end, no number moved.
            SearchAllColumns = 0x200000000000000,
            HasFilterRows = 0x400000000000000,
            ShowCheckBoxes = 0x800000000000000,
            HIDE_INACTIVES = 0x1000000000000000,
            // Named by 100 (Ixrerio.UI.Proj's view-only price-note list), which no version of the enum held; added at the end, no number moved.
            HideSelectedTop = 0x2000000000000000,
            // Also named by 130's models; the ulong has too few free bits for every name 130 gives, and nothing reads
            // these three, so they set no bit of their own.
            BUTTON_BIT_ONE = SL_NONE,
            AllowOpenAbsent = SL_NONE,
            Ixrerio = SL_NONE,
            // Named by 130 (Ixrerio.MP.Global's presenters: the activity import, tag editor, tag material editor and user
            // info pickers), which no version of the enum held; like the three above, nothing reads them and the ulong has
            // too few free bits, so they set no bit of their own.
            HideColumnChooserButton = SL_NONE,
            ShowExportButton = SL_NONE,
            Placeholder = SL_NONE,
            NoFilter = SL_NONE,
            AllowCancel = SL_NONE,
            // Named by 199 (Ixrerio.MP.Print's tag filter and report macro lists), which no version of the enum held; like
            // the ones above, nothing reads them and the ulong has too few free bits, so they set no bit of their own
            // (the tag filter list removes its cut, copy and paste menu items itself).
            DisableCopy = SL_NONE,
            DisableCut = SL_NONE,
            DisablePaste = SL_NONE,
            PreserveRowSelectionOnSort = SL_NONE,
            // Named by 160 (Ixrerio.MP.GlobalChanges' post-wizard category list), which no version of the enum held; like the
            // ones above, nothing reads it and the ulong has too few free bits, so it sets no bit of its own.
            CategoriesDialog = SL_NONE,
            // Named by 062 (Ixrerio.MP.ClaimManager's narrative section and reinspection lists), which no version of the enum held;
            // like the ones above, nothing reads them and the ulong has too few free bits, so they set no bit of their own.
            HasPasteNew = SL_NONE,
            RUN_LOOKUP_STRING = SL_NONE,
            // Named by 102 (Ixrerio.UI.PLCompareMerge's merge lists), which no version of the enum held; like the ones
            // above, nothing reads them and the ulong has too few free bits, so they set no bit of their own.
            DisableAssignment = SL_NONE,
            Use2DecForDim = SL_NONE,
            MenuBarOnly = SL_NONE,
            UseSelectionText = SL_NONE,
            NoExit = SL_NONE,
            // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; like the ones above, nothing reads them and the ulong has too few free bits, so they set no bit of their own.
            AddPromptfolderAllCat = SL_NONE,
            AllowBlank = SL_NONE,
            BlueBackground = SL_NONE,
            Default = SL_NONE,
            DisableAutoFilter = SL_NONE,
            DistinctList = SL_NONE,
            EnableMultiSelectMode = SL_NONE,
            FirstTimeOnly = SL_NONE,
            IgnoreModifyAllowed = SL_NONE,
            ItemPick = SL_NONE,
            MayReturnToTransferForm = SL_NONE,
            NoPersist = SL_NONE,
            No_Preview = SL_NONE,
            PopupDoubleClick = SL_NONE,
            PromptForFolders = SL_NONE,
            RestoreFromRecord = SL_NONE,
            SelectMany = SL_NONE,
            ShowFilterEditor = SL_NONE,
            ShowRowPane = SL_NONE,
            Undefined = SL_NONE,
            UseAllCAT = SL_NONE,
            UseSmartSearch = SL_NONE,
            // Named by 132 (Ixrerio.UI.ThirdParty's QuickBooks lists), which no version of the enum held; like the ones above,
            // nothing reads them and the ulong has too few free bits, so they set no bit of their own.
            COREUI_IS_SUBSYSTEM = SL_NONE,
            NoTotalLine = SL_NONE,
            // Named by 029 (Ixrerio.UI.Reporting's template list), which no version of the enum held; like the ones above,
            // nothing reads them and the ulong has too few free bits, so they set no bit of their own.
            SingleSelect = SL_NONE,
            HideToolbar = SL_NONE,
            // Named by 074 (XV.UI: the valuation writer's smart lists); as the entries above, nothing reads them and the ulong has
            // too few free bits, so they set no bit of their own.
            ManualOrder = SL_NONE,
            DisablePrint = SL_NONE,
            DlgReadOnly = SL_NONE,
            DlgFindOrReplace = SL_NONE,
            SHOW_ZIP_BUTTON = SL_NONE,
            // Named by 227 (Ixrerio.UI: the estimate manager's tax-jurisdiction list); as the entries above, nothing reads it and
            // the ulong has too few free bits, so it sets no bit of its own.
            DisableFilter = SL_NONE
        }


        /// <summary>
        /// These numbers identify stored layouts. StateNotSavedID (0) and
        /// EmbeddedInOtherFormDontSaveStateID (1) are never saved or restored. Members without a
        /// value continue from the previous one, so XM8ModifyItemIDContentsQty through
        /// XM8MissingWalls are 200 to 203.
        /// </summary>
        public enum SmartListIDEnum
        {
            StateNotSavedID = 0,
            EmbeddedInOtherFormDontSaveStateID = 1,
            PriceListUISelectionSmartListID = 3,
            PriceListUIExtendedSmartListID = 7,
            XM8CategoryID = 31,
            XM8CategoryAllID = 32,
            XM8MacroID = 36,
            XM8PriceNoteID = 37,
            // The number the other version of the enum (182's Core.UI.WinForms.SmartListIDEnum) gives it.
            XM8UnitOfMeasureID = 38,
            XM8PriceListFilterID = 40,
            XM8JurisdictionID = 42,
            XM8TypeOfLossID = 48,
            XM8CmpDlgID = 55,
            XM8AssemblyID = 57,
            XCSmartObjectInbox = 78,
            XCMessage = 81,
            XCSmartObjectPending = 88,
            XCSmartObjectOutbox = 108,
            XCSmartObjectSentItems = 113,
            XpAliasListID = 120,
            XfrTmpListID = 122,
            Xm8ProjectAll = 132,
            XNetUpdate = 136,
            SptMaterial = 137,
            SptEquipment = 138,
            SptLabor = 139,
            MILDepartment = 141,

            ControlCenterProject = 147,
            DashboardProject = 148,
            VendorInvoiceID = 149,
            NoteTemplate = 175,
            XM8XfrNoteTemplateID = 176,
            XM8CategoryAllCmpID = 177,
            XM8PhoneSmartListID = 178,
            XM8AddressSmartListID = 179,
            XM8ProjectFilterSmartListID = 180,
            XM8RecycleBinSmartListID = 181,
            XM8GroupSmartListID = 182,
            XM8StatusSmartListID = 183,
            XM8SourceSmartListID = 184,
            XM8SameAsAddressSmartListID = 185,
            XM8RelationshipTypeSmartListID = 186,
            XM8SameAsPhoneSmartListID = 187,
            XM8ImportantDatesSmartListID = 188,
            XM8PhotosSmartListID = 189,
            XM8CompanySmartListID = 190,
            XM8ContactSmartListID = 191,
            XM8ClaimRepSmartListID = 192,
            XM8EstimatorSmartListID = 193,
            XM8InsurerSmartListID = 194,
            XM8AgencySmartListID = 195,
            XM8ContractorSmartListID = 196,
            XM8ReferenceSmartListID = 197,
            XM8ModifyItemID = 198,
            XM8ModifyItemIDContentsSublimit = 199,
            XM8ModifyItemIDContentsQty,
            AltaBex,
            Xm8DimAllVars,
            XM8MissingWalls,
            XM8XfrCachesID = 214,
            XM8XfrCachesProjectID = 215,
            XM8XfrCachesArchivedProjectID = 216,
            XM8XfrCachesPriceListID = 217,
            XM8XfrCachesarchivedPriceListID = 218,
            XM8XfrCachesSketchTemplateID = 219,
            XM8XfrCachesPLFilterID = 220,
            XM8XfrCachesProcessActivityID = 221,
            XM8XfrCachesMacroID = 222,
            XM8XfrCachesResourcesID = 223,
            XM8XfrCachesScheduleID = 224,
            XM8XfrCachesCompHeaderID = 225,
            XM8XfrCachesReportTemplateID = 226,
            XM8XfrCachesModelOpenID = 227,
            XM8XfrCachesEstimatorID = 228,
            XM8XfrCachesReferenceID = 229,
            XM8XfrCachesAgencyID = 230,
            XM8XfrCachesContractorID = 231,
            XM8XfrCachesContactID = 232,
            XM8XfrCachesCompanyID = 233,
            XM8XfrCachesSysTblID = 234,
            XM8XfrCachesNoteTemplateID = 235,
            XM8XfrCachesProjMgmtTemplateID = 236,
            ScheduleTemplates = 237,
            UserResourceSL = 238,
            Xm8LaborMinItemInclusion = 240,
            XCNotification = 241,
            // Named by 014 (Core.UI.WPF's PagedSmartList), which no version of the enum held (SL_NONE as the list whose state is not saved); added at the end, no number moved.
            SL_NONE = StateNotSavedID,
            SL_ARB = 242,
            // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
            ADDRESS_SELECT = 243,
            Administrative_List = 244,
            Brokers = 245,
            CLIENT_ADDRESS = 246,
            CONTACT_ADDRESS_TYPES = 247,
            CONTACT_PHONE_TYPES = 248,
            CONTRACTOR_ADDRESS = 249,
            ContactOrganization = 250,
            EstimatingAgencies = 251,
            MANU_ADDRESS = 252,
            NAMECONT = 253,
            REAL = 254,
            VENDOR_ADDRESS = 255,
            _MISC_CONTACT = 256,
            // Named by 130 (Ixrerio.MP.Global's tag list), which no version of the enum held; added at the end, no number moved.
            TagsSelection = 257,
            // Named by 002 (Ixrerio.UI.Global's tag filter editor), which no version of the enum held; added at the end, no number moved.
            Adhoc_Contact_Filters = 258,
            // Named by 041, which no version of the enum held; added at the end, no number moved.
            ADJUSTERDAILYPROJECTSUMMARY = 259,
            // Named by 062 (Ixrerio.MP.ClaimManager: the reinspection-plus administrative edit list), which no version of the enum held; added at the end, no number moved.
            AdministrativeEditControl = 260,
            // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
            Administrative = 261,
            ClaimRepContact = 262,
            EstimatorContact = 263,
            InsuranceRepContact = 264,
            InsuranceRepUser = 265,
            MACRO = 266,
            ModifyLargedQty = 267,
            ModifyMinisDupes = 268,
            ModifySublimits = 269,
            None = 270,
            PartIInspectionSelectItemsForMaximumAmounts = 271,
            SalesRepContact = 272,
            TradeContactorContact = 273,
            // Named by 074 (XV.UI: the valuation writer's owner, property, parameter and writer pages), which no version of the enum held; added at the end, no number moved.
            CLIENTS = 274,
        }

        private static void OnErase()
        {
        }

        public enum ButtonListDockSide
        {
            Top,
            Left,
            Bottom,
            Right
        }

        public enum GridLinesVisibilityEnum
        {
            Both,
            Vertical,
            Horizontal,
            None
        }

        #endregion

        #region =============== Delegates ===========================

        public delegate void OnChangedDelegate(string propertyName);


        /// <summary>
        /// Displays information in a popup message box that will allow the user to suppress this popup in the future.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="showAgainText">Check box text.</param>
        /// <param name="messageBoxDialogClosed">The delegate when dialog closed.</param>
        public delegate void InfoMessageDelegate(String message, String detail, String showAgainText,
                                                 MessageBoxModel.MessageBoxDialogClosed messageBoxDialogClosed);

        public delegate void MessageDelegate(string message);

        public delegate void DropDraggedFilesDelegate(Array fileArray);
        public delegate void DropDraggedFilesFlaggedDelegate(Array fileArray, bool flag);
        #endregion

        public delegate void SetButtonDockSideDelegate(ButtonListDockSide buttonListDockSide);
        public delegate void SelectKeysDelegate(List<object[]> selectedKeys);

        public delegate void AddItemToSmartCBDelegate(string data);
        public delegate void RefreshSmartCBDelegate(List<string> data);
        public delegate void RemoveItemFromSmartCBDelegate(string data);

        // Call back once some action has been performed on the SmartList
        public delegate void SelectionChangedHandler(List<SmartListRow> selectedRows);

        // Call back once user gets her right click menu displayed
        public delegate void ContextMenuOpendDelegate(int rowCount, List<SmartListRow> selectedRows);

        public delegate void SelectedRowEventHandler(object sender, SelectedRowEventArg selectedRowEventArg);

        public delegate void YesNoQuestionDelegate(string message);

        public delegate SmartListDoc SmartListRestoreHandler(int smartListId);
        public delegate void SmartListSaveHandler(SmartListDoc doc);

        public delegate void ShowHelpAction(int helpId);

        internal event SetButtonDockSideDelegate ButtonListDockSideChanged;

        internal event SelectKeysDelegate SelectKeys;
        /// <summary>
        /// Occurs when the none link is clicked.
        /// </summary>
        internal event EventHandler NoneLinkClick;
        /// <summary>
        /// Occurs when OK button clicked.
        /// </summary>
        internal event EventHandler OkButtonClick;
        /// <summary>
        /// Occurs when add button clicked.
        /// </summary>
        internal event EventHandler AddButtonClick;
        /// <summary>
        /// Occurs when delete button clicked.
        /// </summary>
        internal event SelectedRowEventHandler DeleteButtonClick;
        /// <summary>
        /// Occurs when cancel button clicked.
        /// </summary>
        internal event EventHandler CancelButtonClick;
        /// <summary>
        /// Occurs when the edit button is clicked.
        /// </summary>
        internal event SelectedRowEventHandler EditButtonClick;
        /// <summary>
        /// Occurs when the open button is clicked.
        /// </summary>
        internal event SelectedRowEventHandler OpenButtonClick;
        /// <summary>
        /// Occurs when the view button is clicked.
        /// </summary>
        internal event SelectedRowEventHandler ViewButtonClick;
        /// <summary>
        /// Occurs when the Up button is clicked.
        /// </summary>
        internal event SelectedRowEventHandler UpButtonClick;
        /// <summary>
        /// Occurs when the Down button is clicked.
        /// </summary>
        internal event SelectedRowEventHandler DownButtonClick;

        /// <summary>
        /// Occurs when a name of a contex menu is clicked.
        /// </summary>
        internal event EventHandler CutMenuClick;
        internal event EventHandler CopyMenuClick;
        internal event EventHandler PasteMenuClick;
        internal event EventHandler CountMenuClick;
        internal event EventHandler DuplicateMenuClick;
        internal event EventHandler SelectAllMenuClick;
        internal event EventHandler PrintMenuClick;
        internal event EventHandler PrintPreviewMenuClick;
        internal event EventHandler ExcelMenuClick;

        /// <summary>
        /// Occurs when a selection changes in the grid.
        /// </summary>
        internal event EventHandler SelectionChanged;

        /// <summary>
        /// Occurs when double click a row in the grid.
        /// </summary>
        internal event EventHandler GridRowDoubleClick;
        internal event EventHandler Grid_LeftButtonDown;
        internal event SelectedRowEventHandler Row_LeftButtonDown;
        internal event EventHandler InsertKeyEvent;

        /// <summary>
        /// Static, so one handler serves every list. Clearing it in CleanUp clears it for all
        /// instances.
        /// </summary>
        public static event SmartListSaveHandler SaveSLSettings;

        public static event SmartListRestoreHandler RestoreSLSettings;

        internal event OnChangedDelegate PropertyChanged;
        internal event InfoMessageDelegate InfoMessage;
        internal event MessageDelegate DisplayWarning;
        internal event MessageDelegate DisplaySeriousError;

        public Func<string, Result> AskYesNoCancelQuestion;
        public Action<String, Action<Boolean>> ConfirmDelete;
        [CanBeNull]
        public Func<List<SmartListRow>> GetSelectedRows;
        public Action<SmartListRow> SelectRow;


        #region === Events and Delegates ===
        internal event EventHandler SaveSmartListSettings;
        internal event EventHandler RestoreGridViewSettings;
        public event DropDraggedFilesDelegate DropDraggedFile;
        internal event VoidDelegate ResetSearchEvent;

        #endregion

        #region Context Menu Controllers

        [CanBeNull]
        protected ContextMenuController DuplicateMni { get; set; }
        [CanBeNull]
        protected ContextMenuController CutMni { get; set; }
        [CanBeNull]
        protected ContextMenuController CopyMni { get; set; }
        [CanBeNull]
        protected ContextMenuController PasteMni { get; set; }
        [CanBeNull]
        protected ContextMenuController SendToMni { get; set; }
        [CanBeNull]
        protected ContextMenuController PrintSmartListMni { get; set; }
        [CanBeNull]
        protected ContextMenuController PrintPreviewMni { get; set; }
        [CanBeNull]
        protected ContextMenuController ExcelMni { get; set; }
        [CanBeNull]
        protected ContextMenuController CountMni { get; set; }
        [CanBeNull]
        protected ContextMenuController SelectAllMni { get; set; }
        [CanBeNull]
        protected ContextMenuController RefreshMni { get; set; }
        [CanBeNull]
        protected ContextMenuController ResetToDefaultsMni { get; set; }
        [CanBeNull]
        protected ContextMenuController OtherOptionsMni { get; set; }

        #endregion

        public const string SHOW_STR = "Show";

        public static string DUPLICATE_MENU = "_duplicateMni";

        public static string CUT_MENU = "_cutMni";

        public static string COPY_MENU = "_copyMni";

        public static string PASTE_MENU = "_pasteMni";

        public static string COUNT_MENU = "_countMni";

        public static string SELECT_ALL_MENU = "_selectAllMni";

        public static string REFRESH_MENU = "_refreshMni";

        public static string RESET_MENU = "_resetToSLDefaultsMni";

        public static string PRINT_SL_MENU = "_printSmartListMni";

        public static string PRINT_PREVIEW_MENU = "_printPreviewMni";

        public static string SEND_TO_MENU = "_sendToMni";

        public static string EXCEL_MENU = "_excelMni";

        public static string OTHER_OPTIONS_MENU = "_otherOptionsMni";

        // Use this in any windows that have the smart list in it so that it does not need change everywhere
        public static string FIND_SHORTCUT = "Ctrl+F";
        public static string CUT_SHORTCUT = "Ctrl+X";
        public static string COPY_SHORTCUT = "Ctrl+C";
        public static string PASTE_SHORTCUT = "Ctrl+V";
        public static string SELECT_ALL_SHORTCUT = "Ctrl+A";

        #region Private Fields

        private SLFlags _flags;
        [CanBeNull]
        private BatchObservableCollection<SmartListRow> _listData;
        private bool _showComboBox;
        [NotNull]
        private ContextMenuController _hideThis;
        [CanBeNull]
        private SmartItem _smartComboBoxSelectedValue;
        [CanBeNull]
        private ObservableCollection<SmartItem> _smartComboBoxData;
        [CanBeNull]
        private string _remoteSearchText;
        [CanBeNull]
        private string _searchTBText;
        private bool _isEnabledApplyBtn;
        private bool _waitingForData;
        private bool _isGridEnabled;
        private bool _dragAllowed;
        private bool _dropAllowed;
        private bool _buttonsDeleted;
        private bool _contextMenuControllersDeleted;
        [CanBeNull]
        private SmartListRow _currentItem;
        private bool _setFocusOnRemoteSearch;
        private readonly Dispatcher _currentDispathcer;
        private bool _showSearchPanel;
        private bool _isHeaderMenu;
        private List<ViewFilter> _filteredViews;
        private ViewFilter _currentViewFilter;
        private GridLinesVisibilityEnum _gridLinesVisibility = GridLinesVisibilityEnum.Vertical;
        private ButtonListDockSide _buttonListDockSide = ButtonListDockSide.Right;
        [NotNull]
        private List<SmartListColumn> _columnsList = new List<SmartListColumn>();
        /// <summary>
        /// Read once per instance from resources, and used as the text of the trailing combo box
        /// entry.
        /// </summary>
        private readonly string SMART_LIST_TEXT = RS.GLOBAL_SMART_LIST;
        private bool _showSmartListTextInSmartComboBox = true;
        private bool _autoSort = true;
        [CanBeNull]
        internal string RemovedItem = string.Empty;

        #endregion


        #region === Button Properties ===
        [CanBeNull]
        public object DataFiles { get; set; }

        [CanBeNull]
        public string DragActionContent { get; set; }

        public bool IsDragStartedByMyself { get; set; }

        protected bool IsDroppingPossible { get; set; }

        protected bool IsRefreshingSmartComboBox { get; private set; }

        #endregion
        #region Properties

        [NotNull]
        public ButtonController AddButton { get; set; }


        [NotNull]
        public ButtonController DownButton { get; set; }


        [NotNull]
        public ButtonController EditButton { get; set; }

        [NotNull]
        public ButtonController CancelButton { get; set; }


        [NotNull]
        public ButtonController DeleteButton { get; set; }


        [NotNull]
        public ButtonController ViewButton { get; set; }


        [NotNull]
        public ButtonController OpenButton { get; set; }

        [NotNull]
        public ButtonController OkButton { get; set; }

        [NotNull]
        public ButtonDropDownController OptionsButton { get; set; }

        [NotNull]
        public ButtonController UpButton { get; set; }

        #endregion Properties

        #region Private Methods
        protected virtual void OnAdd()
        {
            SafeDelegateCall(AddButtonClick, EventArgs.Empty);
        }


        protected virtual void OnEdit()
        {
            var e = new SelectedRowEventArg(SysFunc.RunFunc(GetSelectedRows, null));
            SafeDelegateCall(EditButtonClick, e);
        }

        protected virtual void OnCancel()
        {
            SafeDelegateCall(CancelButtonClick, EventArgs.Empty);
        }

        /// <summary>
        /// Deletes the flagged rows that are being viewed in the smart list.
        /// </summary>
        protected void OnDelete()
        {
            var selectedRows = SysFunc.RunFunc(GetSelectedRows, null);
            if (selectedRows == null || selectedRows.Count == 0)
                return;

            // Handlers that set SkipStandardDeleteValidation receive the rows with no confirmation
            // question.
            if (SkipStandardDeleteValidation)
            {
                OnDelete(selectedRows);
                return;
            }

            // The confirmation comes back through a callback, so the delete may run after this
            // method has returned. Nothing is deleted on a false answer.
            CanDelete(selectedRows.Count,
                canDeleteAnswer =>
                {
                    if (canDeleteAnswer)
                        OnDelete(selectedRows);
                }
                );
        }

        protected virtual void OnDelete(List<SmartListRow> rows)
        {
            var e = new SelectedRowEventArg(rows);
            SafeDelegateCall(DeleteButtonClick, e);
        }

        protected virtual void OnOk()
        {
            SafeDelegateCall(OkButtonClick, EventArgs.Empty);
        }

        /// <summary>
        /// Opening the Options button applies the same row-count rule to Send To as the row context
        /// menu.
        /// </summary>
        protected void OnOptions()
        {
            EnableSendTo(ListData.Count > 0);
        }

        protected virtual void OnView()
        {
            var e = new SelectedRowEventArg(SysFunc.RunFunc(GetSelectedRows, null));
            SafeDelegateCall(ViewButtonClick, e);
        }

        protected virtual void OnOpen()
        {
            var e = new SelectedRowEventArg(new List<SmartListRow> { CurrentItem });
            SafeDelegateCall(OpenButtonClick, e);
        }

        protected virtual void OnUp()
        {
            var e = new SelectedRowEventArg(SysFunc.RunFunc(GetSelectedRows, null));
            SafeDelegateCall(UpButtonClick, e);
        }

        protected virtual void OnDown()
        {
            var e = new SelectedRowEventArg(SysFunc.RunFunc(GetSelectedRows, null));
            SafeDelegateCall(DownButtonClick, e);
        }

        protected virtual void OnDuplicate()
        {
            SafeDelegateCall(DuplicateMenuClick, EventArgs.Empty);
        }

        protected virtual void OnCut()
        {
            SafeDelegateCall(CutMenuClick, EventArgs.Empty);
        }

        protected virtual void OnCopy()
        {
            SafeDelegateCall(CopyMenuClick, EventArgs.Empty);
        }

        protected virtual void OnPaste()
        {
            SafeDelegateCall(PasteMenuClick, EventArgs.Empty);
        }

        protected virtual void OnSendToMenu()
        {

        }

        private void OnPrintSLMenu()
        {
            SafeDelegateCall(PrintMenuClick, EventArgs.Empty);
        }

        private void OnPrintPreview()
        {
            SafeDelegateCall(PrintPreviewMenuClick, EventArgs.Empty);
        }

        private void OnExcel()
        {
            SafeDelegateCall(ExcelMenuClick, EventArgs.Empty);
        }

        public void SelectAll()
        {
            OnSelectAll();
        }

        private void OnSelectAll()
        {
            SafeDelegateCall(SelectAllMenuClick, EventArgs.Empty);
        }

        private void OnCount()
        {
            SafeDelegateCall(CountMenuClick, EventArgs.Empty);
        }

        private void OnRefresh()
        {
            GetData(RefreshList<SmartListRow>);
        }

        /// <summary>
        /// The base version completes at once with no rows, which clears nothing, because
        /// RefreshList replaces the list with an empty one. Overrides must call OnGetDataComplete
        /// themselves.
        /// </summary>
        protected virtual void GetData([NotNull] Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            WaitingForData = true;
            OnGetDataComplete(new SmartListRow[]{});
            WaitingForData = false;
        }

        /// <summary>
        /// Restoring defaults copies OriginalState into SavedState, tells the view to reapply it,
        /// and then rebuilds the header menu so that its "Show" entries match the restored
        /// visibility.
        /// </summary>
        protected virtual void OnRestoreDefaults()
        {
            SavedState = OriginalState;
            SafeDelegateCall(RestoreGridViewSettings, EventArgs.Empty);
            SetDefaultHeaderMenu();
        }

        /// <summary>
        /// Hides the column found by UniqueColumnName. The restoring menu entry is labelled and
        /// keyed with SelectedColumnName, which is captured in a local so that later changes to the
        /// property do not affect it. Does nothing when SelectedColumnName is empty.
        /// </summary>
        protected virtual void OnHide()
        {
            if (!string.IsNullOrEmpty(SelectedColumnName))
            {
                var tmpColumnName = SelectedColumnName;

                var column = FindColumn(UniqueColumnName);
                column.IsVisible = false;

                var showController = new ContextMenuController(
                    SHOW_STR + tmpColumnName,
                    RS.CUI_SHOW_COL(tmpColumnName),
                    delegate
                    {
                        column.IsVisible = true;
                        var contextMenuController = HeaderMenu.First(c => c.Name == SHOW_STR + tmpColumnName);
                        HeaderMenu.Remove(contextMenuController);
                        ResetSearch();
                    });

                HeaderMenu.Add(showController);
                ResetSearch();
            }
        }

        protected virtual void OnShowAll()
        {
            // The matching entries are copied first, because removing from HeaderMenu while
            // enumerating it would throw. All is used only to call Remove on each one, and its
            // result is discarded.
            var headerMenuCopy = new ObservableCollection<ContextMenuController>(from c in HeaderMenu where c.Name.StartsWith(SHOW_STR) select c);
            var ignore = headerMenuCopy.All(c => HeaderMenu.Remove(c));

            // Makes every column visible, including those marked AlwaysHidden, which the header
            // menu never lists.
            ColumnsList.ForEach(c => c.IsVisible = true);
            ResetSearch();
        }


        private void SetDefaultButtonList()
        {
            ButtonList = new ButtonListModel();

            OkButton = new ButtonController(true, RS.OK, OnOk);
            OpenButton = new ButtonController(true, RS.OPEN, OnOpen);
            CancelButton = new ButtonController(true, RS.CANCEL, OnCancel);
            AddButton = new ButtonController(true, RS.ADD_BUTTON, OnAdd);
            EditButton = new ButtonController(true, RS.EDIT_BUTTON, OnEdit);
            ViewButton = new ButtonController(true, RS.VIEW_BUTTON, OnView);
            DeleteButton = new ButtonController(true, RS.DELETE_BUTTON, OnDelete);
            UpButton = new ButtonController(true, RS.UP_BUTTON, OnUp);
            DownButton = new ButtonController(true, RS.DOWN_BUTTON, OnDown);
            OptionsButton = new ButtonDropDownController(true, RS.OPTIONS, OnOptions, OptionsMenu);

            ButtonList.CreateButton(OkButton);
            ButtonList.CreateButton(OpenButton);
            ButtonList.CreateButton(CancelButton);
            ButtonList.CreateButton(AddButton);
            ButtonList.CreateButton(EditButton);
            ButtonList.CreateButton(ViewButton);
            ButtonList.CreateButton(DeleteButton);
            ButtonList.CreateButton(UpButton);
            ButtonList.CreateButton(DownButton);
            ButtonList.CreateButton(OptionsButton);
        }

        protected void SetDefaultOptionsMenu()
        {
            OptionsMenu = new ObservableCollection<ContextMenuController>();

            DuplicateMni = new ContextMenuController(DUPLICATE_MENU, RS.DUPLICATE_MENU, OnDuplicate);
            OptionsMenu.Add(DuplicateMni);
            OptionsMenu.Add(ContextMenuController.GetSeperator());

            CutMni = new ContextMenuController(CUT_MENU, RS.CUT_MENU, OnCut);
            CutMni.ShortCutKey = CUT_SHORTCUT;
            OptionsMenu.Add(CutMni);

            CopyMni = new ContextMenuController(COPY_MENU, RS.COPY_MENU, OnCopy);
            CopyMni.ShortCutKey = COPY_SHORTCUT;
            OptionsMenu.Add(CopyMni);

            PasteMni = new ContextMenuController(PASTE_MENU, RS.PASTE_MENU, OnPaste);
            PasteMni.ShortCutKey = PASTE_SHORTCUT;
            OptionsMenu.Add(PasteMni);

            OptionsMenu.Add(ContextMenuController.GetSeperator());

            SendToMni = new ContextMenuController(SEND_TO_MENU, RS.SEND_TO_MENU, OnSendToMenu);
            OptionsMenu.Add(SendToMni);

            PrintSmartListMni = new ContextMenuController(PRINT_SL_MENU, RS.PRINT_SL_MENU, OnPrintSLMenu);
            SendToMni.AddMenuItem(PrintSmartListMni);

            PrintPreviewMni = new ContextMenuController(PRINT_PREVIEW_MENU, RS.PRINT_PREVIEW_MENU, OnPrintPreview);
            SendToMni.AddMenuItem(PrintPreviewMni);

            ExcelMni = new ContextMenuController(EXCEL_MENU, RS.EXCEL_MENU, OnExcel);
            SendToMni.AddMenuItem(ExcelMni);

            OtherOptionsMni = new ContextMenuController(OTHER_OPTIONS_MENU, RS.OTHER_OPTIONS_MENU, true, true, false);
            OptionsMenu.Add(OtherOptionsMni);

            SelectAllMni = new ContextMenuController(SELECT_ALL_MENU, RS.SELECT_ALL_MENU, OnSelectAll);
            SelectAllMni.ShortCutKey = SELECT_ALL_SHORTCUT;
            OtherOptionsMni.AddMenuItem(SelectAllMni);

            CountMni = new ContextMenuController(COUNT_MENU, RS.COUNT_MENU, OnCount);
            OtherOptionsMni.AddMenuItem(CountMni);

            RefreshMni = new ContextMenuController(REFRESH_MENU, RS.REFRESH_MENU, OnRefresh);
            RefreshMni.IsVisible = false;
            OtherOptionsMni.AddMenuItem(RefreshMni);

            ResetToDefaultsMni = new ContextMenuController(RESET_MENU, RS.RESET_MENU, OnRestoreDefaults);
            OtherOptionsMni.AddMenuItem(ResetToDefaultsMni);
        }

        protected void CleanUp()
        {
            CleanUp(true);
        }

        /// <summary>
        /// Drops the menus, controllers, events and buttons. The _contextMenuControllersDeleted and
        /// _buttonsDeleted flags make later selection updates do nothing instead of touching
        /// released controllers.
        /// </summary>
        private void CleanUp(bool dispose)
        {
            if (OptionsButton != null)
                ((ButtonController)OptionsButton).CleanUp();

            DestroyOptionsMenu(dispose);
            DeleteContextMenuControllers();
            DeleteEventsAndDelegates();
            DeleteButtonList(dispose);

            OriginalState = null;
            SavedState = null;
        }

        private void DestroyOptionsMenu(bool dispose)
        {
            if (OptionsMenu != null)
            {
                // Passing false only releases the reference, without clearing the collection,
                // which may still be bound elsewhere.
                if (dispose)
                    OptionsMenu.Clear();

                OptionsMenu = null;
            }
        }

        private void DeleteContextMenuControllers()
        {
            _contextMenuControllersDeleted = true;

            DuplicateMni = null;
            CutMni = null;
            CopyMni = null;
            PasteMni = null;
            SendToMni = null;
            PrintSmartListMni = null;
            PrintPreviewMni = null;
            ExcelMni = null;
            CountMni = null;
            SelectAllMni = null;
            RefreshMni = null;
            ResetToDefaultsMni = null;
            OtherOptionsMni = null;
        }

        private void DeleteEventsAndDelegates()
        {
            NoneLinkClick = null;
            OkButtonClick = null;
            AddButtonClick = null;
            DeleteButtonClick = null;
            CancelButtonClick = null;
            EditButtonClick = null;
            OpenButtonClick = null;
            ViewButtonClick = null;
            CutMenuClick = null;
            CopyMenuClick = null;
            PasteMenuClick = null;
            CountMenuClick = null;
            DuplicateMenuClick = null;
            SelectAllMenuClick = null;
            PrintMenuClick = null;
            PrintPreviewMenuClick = null;
            ExcelMenuClick = null;
            SelectionChanged = null;
            GridRowDoubleClick = null;
            Grid_LeftButtonDown = null;
            Row_LeftButtonDown = null;
            InsertKeyEvent = null;
            RestoreGridViewSettings = null;
            // These two events are static, so this also detaches them from every other list.
            SaveSLSettings = null;
            RestoreSLSettings = null;
            PropertyChanged = null;
            InfoMessage = null;
            DisplayWarning = null;
            DisplaySeriousError = null;

            AskYesNoCancelQuestion = null;
            ConfirmDelete = null;
            GetSelectedRows = null;

            if (_columnsList != null)
            {
                _columnsList.Clear();
                _columnsList = null;
            }

            SelectKeys = null;
            SaveSmartListSettings = null;
        }

        private void DeleteButtonList(bool dispose)
        {
            if (ButtonList != null)
            {
                if (ButtonList.ButtonList != null && dispose)
                    ButtonList.CleanUp();

                ButtonList = null;
            }

            _buttonsDeleted = true;

            EditButton = null;
            DeleteButton = null;
            OptionsButton = null;
            AddButton = null;
            OpenButton = null;
            OkButton = null;
            CancelButton = null;
            ViewButton = null;
            UpButton = null;
            DownButton = null;
        }

        /// <summary>
        /// Rebuilds the header menu from the three fixed entries plus one "Show" entry for each
        /// hidden column the user may restore. Columns marked AlwaysHidden never get one.
        /// </summary>
        private void SetDefaultHeaderMenu()
        {
            if (HeaderMenu != null)
            {
                HeaderMenu.Clear();
                HeaderMenu = null;
            }

            HeaderMenu = new ObservableCollection<ContextMenuController>();

            var restoreDefaults = new ContextMenuController("restoreDefaults", RS.CUI_RESTORE_COL_DEF, OnRestoreDefaults);
            _hideThis = new ContextMenuController("hideColumn", RS.CUI_HIDE_COL, OnHide);
            var showAll = new ContextMenuController("allShow", RS.CUI_SHOW_ALL_COL, OnShowAll);

            // "Show all" is enabled only when the menu has more than the three fixed entries,
            // meaning at least one column is hidden. The handler is attached before the Adds, so
            // it is also up to date while the menu is being filled.
            HeaderMenu.CollectionChanged += (o, e) => { showAll.IsEnabled = HeaderMenu.Count != 3; };

            HeaderMenu.Add(restoreDefaults);
            HeaderMenu.Add(_hideThis);
            HeaderMenu.Add(showAll);

            for (int i = 0; i < ColumnsList.Count; i++)
            {
                var col = ColumnsList[i];
                if (!col.IsVisible && !col.AlwaysHidden)
                {
                    // The entry is named SHOW_STR plus the display name, and the click handler
                    // finds it again by that name. Two hidden columns with the same display name
                    // would therefore share one lookup.
                    var showController = new ContextMenuController(
                        SHOW_STR + col.DisplayName,
                        RS.CUI_SHOW_COL(col.DisplayName),
                        delegate
                        {
                            col.IsVisible = true;
                            // First throws when no entry matches, so the entry must still be in
                            // the menu when it is clicked.
                            var contextMenuController = HeaderMenu.First(c => c.Name == SHOW_STR + col.DisplayName);
                            HeaderMenu.Remove(contextMenuController);
                            ResetSearch();
                        });

                    HeaderMenu.Add(showController);
                }
            }

            ResetSearch();
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartListModel"/> class.
        /// </summary>
        public SmartListModel() : this(SmartListIDEnum.StateNotSavedID)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartListModel"/> class.
        /// </summary>
        public SmartListModel(SmartListIDEnum smartListID)
        {
            AllowMultipleSelection = true;
            SetAlternateRowColor = true;
            SmartListTheme = SmartListModel.Themes.Windows7;

            DeleteKeyEnabled = true;
            InsertKeyEnabled = true;
            AutoExpandGroups = true;
            SelectedKeys = new List<object[]>();
            IsGridEnabled = true;
            ShortName = "SmartList";

            SetDefaultOptionsMenu();
            SetDefaultButtonList();
            SmartListID = smartListID;
            // GetSelectedRows has not been assigned yet at this point, so this applies the
            // no-selection state: Edit, View and Delete are off, and OK and Open follow
            // SL_OK_NONE_SELECTED, which is still unset.
            EnableDisableButtons();
            EnableDisableRowContextMenu();

            // The thread that constructs the model becomes the one that RefreshList, AddRow and
            // ClearSmartList marshal to, so the model must be created on the UI thread.
            _currentDispathcer = Dispatcher.CurrentDispatcher;
        }

        #region Fields

        protected internal bool SetFocusOnRemoteSearch
        {
            get { return _setFocusOnRemoteSearch; }
            set
            {
                _setFocusOnRemoteSearch = value;
                OnChange("SetFocusOnRemoteSearch");
            }
        }

        public object Payload
        {
            get { return DragAndDrop.GetInstance().Payload; }
            set { DragAndDrop.GetInstance().Payload = value; }
        }

        public bool IsDragInitialized
        {
            get { return DragAndDrop.GetInstance().IsDragInitialized; }
            set { DragAndDrop.GetInstance().IsDragInitialized = value; }
        }

        public string SelectedColumnName { get; set;}

        public string UniqueColumnName { get; set; }

        /// <summary>
        /// search box text.
        /// </summary>
        public string SearchTBText
        {
            // Never returns null, so bindings and comparisons can treat the text as a string.
            get { return _searchTBText ?? ""; }
            set
            {
                _searchTBText = value;
                OnChange("SearchTBText");
            }
        }

        /// <summary>
        /// is Grid Enabled
        /// </summary>
        public bool IsGridEnabled
        {
            get { return _isGridEnabled; }
            set
            {
                _isGridEnabled = value;
                OnChange("IsGridEnabled");
            }
        }

        /// <summary>
        /// Property specifying if dragging an item out of this smart list is allowed 
        /// </summary>
        public bool DragAllowed
        {
            get { return _dragAllowed; }
            set
            {
                _dragAllowed = value;
                OnChange("DragAllowed");
            }
        }

        /// <summary>
        /// Property specifying if dropping of an item from outside this smart list into it is allowed
        /// </summary>
        public bool DropAllowed
        {
            get { return _dropAllowed; }
            set
            {
                _dropAllowed = value;
                OnChange("DropAllowed");
            }
        }

        /// <summary>
        /// Property specifying if dragging an item within this smart list is allowed
        /// </summary>
        public bool DragDropAllowedWithinList { get; set; }

        /// <summary>
        /// If no rows are selected, leave the OK button enabled.
        /// </summary>
        internal bool AllowOKWhenNoneSelected { get { return SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.SL_OK_NONE_SELECTED); } }

        // action code: C0002
        /// <summary>
        /// If multiple rows are selected, leave the OK button enabled.
        /// </summary>
        public bool AllowOKWhenMultipleItemSelected { get { return SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.SL_OK_MULTIPLE); } }

        // action code: C0003
        /// <summary>
        /// If multiple rows are selected, allow the user to edit 
        /// the first row.  The the developer must handle all the
        /// edits to the entire Lists.
        /// </summary>
        internal bool AllowEditWhenMultipleItemSelected { get { return SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.SL_EDIT_MULTIPLE); } }

        /// <summary>
        /// Overrides the automatic scrolling to current item in Export grid on right-arrow click in variables popup
        /// </summary>
        internal bool OverrideExportGrid { get { return SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.SL_OVERRIDE_EXPORT_GRID); } }

        // action code: C0026
        /// <summary>
        /// The first item is not focused when the list is first shown.
        /// </summary>
        internal bool NoFirstItemSelect { get { return SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.SL_NO_FIRST_ITEM_FOCUS); } }

        /// <summary>
        /// Allows none of the rows to be selected.
        /// </summary>
        internal bool SetNoSelect { get { return SysMath.IsFlagOn((ulong)Flags, (ulong)(SLFlags.SL_NO_SELECT)); } }

        /// <summary>
        /// The "none" link requires SL_USE_NONE_ITEM, and SL_NO_SELECT suppresses it.
        /// </summary>
        public bool UseNoneItemLink { get { return (SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.SL_USE_NONE_ITEM) && (SysMath.IsFlagOff((ulong)Flags, (ulong)SLFlags.SL_NO_SELECT))); } }

        /// <summary>
        /// The grid is in Read Only mode when the SLFlags.SL_READ_ONLY flag is set
        /// </summary>
        public bool ReadOnly { get { return SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.SL_READ_ONLY); } }
        public bool UseUpDownButtons { get { return SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.SL_USE_UP_DOWN_BUTTONS); } }

        public GridLinesVisibilityEnum GridLinesVisibility
        {
            get { return _gridLinesVisibility; }
            set
            {
                _gridLinesVisibility = value;
                OnChange("GridLinesVisibility");
            }
        }

        /// <summary>
        /// bool if the rows have alternate color
        /// </summary>
        public bool SetAlternateRowColor { get; set; }

        public virtual SmartListRow CurrentItem
        {
            get { return _currentItem; } 
            set 
            { 
                _currentItem = value;
                OnChange("CurrentItem");
            }
        }

        public Themes SmartListTheme { get; set; }

        public double ForcedGridHeight { get; set; }

        public enum Themes
        {
            OfficeBlue,
            OfficeBlack,
            OfficeSilver,
            Summer,
            Vista,
            Windows7,
            Transparent
        }

        public SmartListIDEnum SmartListID { get; set; }

        public bool StateSaved { get; set; }


        public ViewDoc OriginalState { get; set; }
        public ViewDoc SavedState { get; set; }

        public List<String> AlwaysExportColumns { get; set; }

        public List<String> NeverExportColumns { get; set; }


        [DefaultValue(false)]
        public bool PrintLandscape { get; set; }

        public String ShortName { get; set; }

        public string SmartListPrintTitle { get; set; }



        public List<object[]> SelectedKeys { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether "Delete" key is enabled in Smart List.
        /// </summary>
        /// <value><c>true</c> if delete key is enabled; otherwise, <c>false</c>.</value>
        public bool DeleteKeyEnabled { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether "Insert" key is enabled in Smart List.
        /// </summary>
        /// <value><c>true</c> if insert key is enabled; otherwise, <c>false</c>.</value>
        public bool InsertKeyEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether standard delete validation should be skipped.
        /// </summary>
        /// <value><c>true</c> if standard delete validation should be skipped; otherwise, <c>false</c>.</value>
        public bool SkipStandardDeleteValidation { get; set; }

        [NotNull]
        public ObservableCollection<ContextMenuController> OptionsMenu { get; set; }
        [NotNull]
        public ObservableCollection<ContextMenuController> HeaderMenu { get; set; }

        [CanBeNull]
        protected Action ContextMenuOpening { get; set; }

        /// <summary>
        /// Reading the row menu also refreshes it: Select All and Send To are enabled only while
        /// the list has rows. The header menu is returned as it stands.
        /// </summary>
        internal ObservableCollection<ContextMenuController> ContextMenu
        {
            get
            {
                if (_isHeaderMenu)
                    return HeaderMenu;

                var hasRows = ListData.Count > 0;
                EnableSelectAll(hasRows);
                EnableSendTo(hasRows);
                return OptionsMenu;
            }
        }


        public bool AllowMultipleSelection { get; set; }

        public String NoneItemText { get; set; }


        /// <summary>
        /// Each flag can only take controls away. Clearing a flag later does not restore buttons
        /// that were removed or rename Close back to Cancel. The setter expects the buttons and
        /// menu items from the constructor to exist, so it must not run after CleanUp.
        /// </summary>
        public SLFlags Flags { get { return _flags; } set
            {
                _flags = value;

                // make decisions about controls that can be turned off by flags
                var buttons = new List<BaseController>();

                // SL_NO_EDIT also turns off the Insert key, so the keyboard offers no path to
                // editing either.
                if (SysMath.IsFlagOn((ulong)value, (ulong)SLFlags.SL_NO_EDIT))
                {
                    InsertKeyEnabled = false;
                    buttons.Add(EditButton);
                }

                if (SysMath.IsFlagOn((ulong)_flags, (ulong)SLFlags.SL_NO_ADD))
                    buttons.Add(AddButton);

                // SL_NO_DELETE also turns off the Delete key, which DeleteKeyPressed checks.
                if (SysMath.IsFlagOn((ulong)_flags, (ulong)SLFlags.SL_NO_DELETE))
                {
                    DeleteKeyEnabled = false;
                    buttons.Add(DeleteButton);
                }


                // Without selection there is nothing to confirm, so OK is removed and Cancel is
                // relabelled Close.
                if (SysMath.IsFlagOn((ulong)_flags, (ulong)SLFlags.SL_NO_SELECT))
                {
                    buttons.Add(OkButton);
                    CancelButton.ButtonName = RS.CLOSE;
                }


                // All removals are made in a single RemoveButtons call.
                if (buttons.Count > 0)
                    RemoveButtons(buttons);

                // Read-only mode removes Add, Edit and Delete and turns off both keys, so
                // SL_READ_ONLY implies what SL_NO_ADD, SL_NO_EDIT and SL_NO_DELETE do.
                if (SysMath.IsFlagOn((ulong)_flags, (ulong)SLFlags.SL_READ_ONLY))
                    SetReadOnly();

                // The refresh item is created hidden in SetDefaultOptionsMenu and is only shown
                // when this flag is set.
                if (SysMath.IsFlagOn((ulong)_flags, (ulong)SLFlags.SL_REFRESH_MENU_VISIBLE))
                    RefreshMni.IsVisible = true;

                if (SysMath.IsFlagOn((ulong)_flags, (ulong)SLFlags.SL_REFRESH_MENU_VISIBLE))
                    RefreshMni.IsVisible = true;
            }
        }

        public bool ShowRowIndicator { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowSmartComboBox { get; set; }
        public bool ShowRemotePanel { get; set; }

        public bool ShowSearchPanel
        {
            get { return _showSearchPanel; }
            set
            {
                _showSearchPanel = value;
                OnChange("ShowSearchPanel");
            }
        }

        public bool AutoExpandGroups { get; set; }

        public bool ShowButtonsPanel
        {
            // Reports false after CleanUp instead of throwing, but setting the value at that point
            // would dereference a null ButtonList.
            get { return (ButtonList != null && ButtonList.IsVisible); }
            set { ButtonList.IsVisible = value; }
        }

        // This code is to sync with the Design Studio code which is using ShowSearchPanel and ShowComboBox
        // ShowSearch Panel flag and ShowComboBox flag have to be same. Therefore, using this property
        public bool ShowComboBox
        {
            // The combo box is reported as shown only while the search panel is also shown.
            get { return ShowSearchPanel && _showComboBox; }
            set
            {
                _showComboBox = value;
                OnChange("ShowComboBox");
            }
        }

        #region Collections

        /// <summary>
        /// The getter never returns null. It creates an empty collection on first read and
        /// announces it, so bindings made before any data arrives still attach to a live
        /// collection.
        /// </summary>
        [NotNull]
        public BatchObservableCollection<SmartListRow> ListData
        {
            get
            {
                if (_listData == null)
                {
                    _listData = new BatchObservableCollection<SmartListRow>();
                    OnChange("ListData");
                }
                return _listData;
            }
            set
            {
                _listData = value;
                OnChange("ListData");
            }
        }

        [NotNull]
        public List<SmartListColumn> ColumnsList
        { 
            get { return _columnsList; }
            set { _columnsList = value; }
        }

        #endregion

        /// <summary>
        /// Docking on the left or right stacks buttons vertically, and docking at the top or bottom
        /// lays them out horizontally. ButtonList must exist when this is set.
        /// </summary>
        public ButtonListDockSide ButtonListDockingSide
        {
            get { return _buttonListDockSide; }

            set
            {
                _buttonListDockSide = value;
                if (_buttonListDockSide == ButtonListDockSide.Right || _buttonListDockSide == ButtonListDockSide.Left)
                {
                    ButtonList.ListOrientation = Orientation.Vertical;
                }
                else
                {
                    ButtonList.ListOrientation = Orientation.Horizontal;
                }

                if (ButtonListDockSideChanged != null)
                    ButtonListDockSideChanged(ButtonListDockingSide);
            }
        }

        public List<ViewFilter> FilteredViews
        {
            get { return _filteredViews; }
            set
            {
                _filteredViews = value;
                OnChange("FilteredViews");
            }
        }

        public ViewFilter CurrentViewFilter
        {
            get { return _currentViewFilter; }
            set
            {
                _currentViewFilter = value;
                OnChange("CurrentViewFilter");
            }
        }


        [NotNull]
        internal ObservableCollection<SmartItem> SmartComboBoxData
        {
            get
            {
                if (_smartComboBoxData == null)
                {
                    _smartComboBoxData = new ObservableCollection<SmartItem>();
                    OnChange("SmartComboBoxData");
                }
                return _smartComboBoxData;
            }
            set
            {
                _smartComboBoxData = value;
                OnChange("SmartComboBoxData");
            }
        }

        /// <summary>
        /// The previous selection's text is kept in RemovedItem before the new value is stored, so
        /// handlers can tell which entry was left.
        /// </summary>
        public SmartItem SmartComboBoxSelectedValue
        {
            get { return _smartComboBoxSelectedValue; }
            set
            {
                if (_smartComboBoxSelectedValue != null)
                {
                    RemovedItem = _smartComboBoxSelectedValue.Content;
                }
                _smartComboBoxSelectedValue = value;
                OnChange("SmartComboBoxSelectedValue");
            }
        }

        public bool ShowSmartListTextInSmartComboBox
        {
            get { return _showSmartListTextInSmartComboBox; }
            set
            {
                _showSmartListTextInSmartComboBox = value;
            }
        }

        /// <summary>
        /// Apply is enabled exactly when the text is non-empty, so OnApplyClicked never forwards
        /// null or empty search text.
        /// </summary>
        public string RemoteSearchText
        {
            get { return _remoteSearchText; }
            set
            {
                _remoteSearchText = value;
                OnChange("RemoteSearchText");

                IsEnabledApplyBtn = !string.IsNullOrEmpty(value);
            }
        }

        internal bool IsEnabledApplyBtn
        {
            get { return _isEnabledApplyBtn; }
            set
            {
                _isEnabledApplyBtn = value;
                OnChange("IsEnabledApplyBtn");
            }
        }
        public bool AutoSort
        {
            get { return _autoSort; }
            set
            {
                _autoSort = value;
            }
        }


        #endregion

        public ButtonListModel ButtonList { get; private set; }

        /// <summary>
        /// Change notifications are raised only when the value actually changes, so the paired true
        /// and false in GetData cost at most two notifications.
        /// </summary>
        public bool WaitingForData
        {
            get { return _waitingForData; }
            set
            {
                if (_waitingForData == value) return;
                _waitingForData = value;
                OnChange("WaitingForData");
            }
        }

        public void SetListData([CanBeNull] IEnumerable<SmartListRow> listData)
        {
            this.RefreshList(listData);
        }

        /// <summary>
        /// Runs the ContextMenuOpening hook, builds the header menu on first use, and then raises
        /// ContextMenu so that the view reads the getter again.
        /// </summary>
        internal void SwitchContextMenu(bool toHeader, bool isVisibleHideThis)
        {
            SysAction.RunAction(ContextMenuOpening);

            if (HeaderMenu == null)
                SetDefaultHeaderMenu();

            _isHeaderMenu = toHeader;

            // The "hide column" entry is only relevant for a header click, so its visibility is
            // set only when switching to the header menu.
            if (toHeader)
                _hideThis.IsVisible = isVisibleHideThis;

            OnChange("ContextMenu");
        }

        internal void InsertKeyPressed()
        {
            if (InsertKeyEnabled)
                if (InsertKeyEvent != null)
                    InsertKeyEvent(this, EventArgs.Empty);
        }

        public void SetSelectKeys()
        {
            if (SelectKeys != null)
                SelectKeys(SelectedKeys);
        }

        /// <summary>
        /// Replaces the whole list with the given rows. A null argument returns without clearing,
        /// so the current rows stay. Notifications are suppressed during Clear and Add, so the grid
        /// receives one refresh instead of one per row.
        /// </summary>
        public void RefreshList<T>([CanBeNull] IEnumerable<T> data) where T : SmartListRow
        {
            // The lock lets RefreshList, GetDataCopy and the resume step below run one at a time
            // from any thread.
            lock (ListData)
            {
                if (data == null) return;

                ListData.SuppressNotifications();
                ListData.Clear();
                foreach (var row in data)
                {
                    ListData.Add(row);
                }

                // Notifications must resume on the thread that created this model, because WPF
                // bindings only accept collection changes from the dispatcher thread.
                if (_currentDispathcer.CheckAccess())
                {
                    // SelectKeys is raised before notifications resume, so handlers can set up
                    // selection before the grid redraws.
                    SetSelectKeys();
                    ListData.StopSuppressingNotifications();
                }
                else // scramble over to the currentDispatcher's thread
                {
                    // BeginInvoke does not wait, so a caller on a worker thread returns before the
                    // grid shows the rows or SelectKeys is raised. The lock is taken again because
                    // the outer lock has been released by the time this runs.
                    _currentDispathcer.BeginInvoke((Action)(() =>
                    {
                        lock (ListData)
                        {
                            SetSelectKeys();
                            ListData.StopSuppressingNotifications();
                        }
                    }));
                }
            }
        }

        public void SuppressNotifications()
        {
            ListData.SuppressingNotifications();
        }

        public void ResumeNotifications()
        {
            ListData.StopSuppressingNotifications();
        }

        /// <summary>
        /// Returns an array built under the lock, so the caller can iterate it while the live list
        /// changes. Rows that are not of type T are left out, and an empty list gives an empty
        /// array.
        /// </summary>
        [NotNull]
        public IEnumerable<T> GetDataCopy<T>() where T : SmartListRow
        {
            IEnumerable<T> data;
            lock (ListData)
            {
                data = ListData.Select(row => new { row, castedRow = row as T }).Where(b => b.castedRow != null).Select(b => b.castedRow).ToArray();
            }

            return data;
        }

        /// <summary>
        /// Invoke at Send priority runs on the dispatcher thread and waits there, so the list is
        /// empty when this returns on any thread.
        /// </summary>
        public void ClearSmartList()
        {
            if (_currentDispathcer.CheckAccess())
                ListData.Clear();
            else
                _currentDispathcer.Invoke(DispatcherPriority.Send, (Action)(() => ListData.Clear()));
        }

        /// <summary>
        /// Finds the first column with the specified name.  Returns null
        /// if no such column is found.
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        internal SmartListColumn FindColumn(String uniqueName)
        {
            return ColumnsList.FirstOrDefault(column => column.UniqueName == uniqueName);
        }

        /// <summary>
        ///  Finds the first context menu item with the specified name.  Returns null
        ///  if no such item is found.
        /// </summary>
        /// <param name="contextMenus"></param>
        /// <param name="contextMenuName"></param>
        /// <param name="parentContextMenu"></param>
        /// <returns></returns>
        private static ContextMenuController FindContextMenu([NotNull] ObservableCollection<ContextMenuController> contextMenus,
                                                             String contextMenuName, out ObservableCollection<ContextMenuController> parentContextMenu)
        {
            parentContextMenu = contextMenus;

            foreach (var menuItem in contextMenus)
            {
                if (menuItem.Name == contextMenuName)
                    return menuItem;

                if (menuItem.HasSubMenu)
                {
                    var jumpMenu = FindContextMenu(menuItem.MenuItems, contextMenuName, out parentContextMenu);
                    if (jumpMenu != null)
                        return jumpMenu;

                    parentContextMenu = contextMenus;
                }
            }

            return null;
        }

        internal ContextMenuController FindContextMenu(String contextMenuName)
        {
            ObservableCollection<ContextMenuController> jumpController;
            return FindContextMenu(OptionsMenu, contextMenuName, out jumpController);
        }

        /// <summary>
        /// Removes the separator just before the named item, if there is one, and clears the item's
        /// own separator flag.
        /// </summary>
        protected void RemoveSeparator(String contextMenuName)
        {
            ObservableCollection<ContextMenuController> parentContextMenu;
            var jumpMenu = FindContextMenu(OptionsMenu, contextMenuName, out parentContextMenu);
            if (jumpMenu != null)
            {
                var idx = parentContextMenu.IndexOf(jumpMenu);
                if (idx > 0 && idx < parentContextMenu.Count)
                {
                    if (parentContextMenu[idx - 1].IsSeparator)
                        parentContextMenu.RemoveAt(idx - 1);
                }
                jumpMenu.IsSeparator = false;
            }
        }

        /// <summary>
        /// The separator is inserted first, then the item. For [A, sep, B], adding X before B with
        /// a separator gives [A, sep2, X, sep, B].
        /// </summary>
        protected void InsertContextMenuItem(ContextMenuController contextMenuController, String insertBeforeName, Boolean hasSeparator)
        {
            if (hasSeparator)
                InsertContextMenuItem(ContextMenuController.GetSeperator(), insertBeforeName);

            InsertContextMenuItem(contextMenuController, insertBeforeName);
        }

        /// <summary>
        /// When a separator comes right before the target, the new item goes before that separator,
        /// so it joins the preceding group. For [A, sep, B], inserting X before B gives [A, X, sep,
        /// B]. An unknown target name appends to the top level.
        /// </summary>
        protected void InsertContextMenuItem(ContextMenuController contextMenuController, String insertBeforeName)
        {
            ObservableCollection<ContextMenuController> parentContextMenu;
            var jumpMenu = FindContextMenu(OptionsMenu, insertBeforeName, out parentContextMenu);
            if (jumpMenu != null)
            {
                int idx = parentContextMenu.IndexOf(jumpMenu);
                if (idx > 0)
                {
                    var precedingContextMenu = parentContextMenu[idx - 1];
                    if (precedingContextMenu != null && precedingContextMenu.IsSeparator)
                        idx--;
                }
                parentContextMenu.Insert(idx, contextMenuController);
            }
            else
                OptionsMenu.Add(contextMenuController);
        }

        private void ResetSearch()
        {
            if (ResetSearchEvent != null)
                ResetSearchEvent();
        }

        public void CreateButton(ButtonController buttonController)
        {
            ButtonList.CreateButton(buttonController);
        }

        public void InsertButton(ButtonController toAdd, ButtonController addBy, bool before)
        {
            ButtonList.InsertButton(toAdd, addBy, before);
        }

        #region Events

        /// <summary>
        /// Fire events and delegates.
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="e"></param>
        private void SafeDelegateCall(EventHandler handler, EventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Fire events and delegates.
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="e"></param>
        private void SafeDelegateCall(SelectedRowEventHandler handler, SelectedRowEventArg e)
        {
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Fire Delegates
        /// </summary>
        private void OnChange(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(propName);
        }

        #endregion

        #region Private Methods
        protected virtual void SetReadOnly()
        {
            // set the SmartList to ReadOnly
            var buttons = new List<BaseController> {AddButton, EditButton, DeleteButton};

            InsertKeyEnabled = false;
            DeleteKeyEnabled = false;

            ButtonList.RemoveButtons(buttons);
        }

        /// <summary>
        /// Checks if the item can be deleted.
        /// </summary>
        /// <param name="rowCount">The row count.</param>
        /// <returns></returns>
        protected void CanDelete(int rowCount, Action<bool> canDeleteAnswer)
        {
            if (rowCount > 0)
            {
                string message = RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS;
                if (rowCount == 1)
                {
                    message = RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM;
                }
                SysAction.RunAction(ConfirmDelete, message, canDeleteAnswer);
            }
        }

        #endregion

        #region Add and Remove

        /// <summary>
        /// Same pattern as ClearSmartList: the add runs on the dispatcher thread, and the caller
        /// waits until it is done.
        /// </summary>
        public void AddRow(SmartListRow row)
        {
            if (_currentDispathcer.CheckAccess())
                ListData.Add(row);
            else
                _currentDispathcer.Invoke(DispatcherPriority.Send, (Action)(() => ListData.Add(row)));
        }

        /// <summary>
        /// The rows are enumerated on the dispatcher thread, so a lazy sequence is evaluated there
        /// and not on the caller's thread.
        /// </summary>
        public void AddRows(IEnumerable<SmartListRow> rows)
        {
            if (_currentDispathcer.CheckAccess())
                ListData.AddRange(rows);
            else
                _currentDispathcer.Invoke(DispatcherPriority.Send, (Action)(() => ListData.AddRange(rows)));
        }

        #endregion

        #region Options Menu Controller
        public void RemoveCutCopyPasteDuplicate()
        {
            RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });
        }

        internal void EnableSelectAll(Boolean enable)
        {
            SelectAllMni.IsEnabled = enable;
        }

        protected void EnableSendTo(Boolean enable)
        {
            SendToMni.IsEnabled = enable;
            PrintPreviewMni.IsEnabled = enable;
            PrintSmartListMni.IsEnabled = enable;
            ExcelMni.IsEnabled = enable;
        }
        #endregion
        #region Creation Methods

        public void RemoveButtons<T>([NotNull] IEnumerable<T> buttonsToRemove) where T : BaseController
        {
            ButtonList.RemoveButtons(buttonsToRemove);
        }

        /// <summary>
        /// Removing an item also removes the separator directly before it. The cleanup pass then
        /// removes separators left at the start, at the end, or next to each other, including
        /// inside submenus. Items that are not found are skipped.
        /// </summary>
        public void RemoveOptions([NotNull] List<ContextMenuController> optionsToRemove)
        {
            foreach (var toDelete in optionsToRemove)
            {
                ObservableCollection<ContextMenuController> parent;
                ContextMenuController menuItem = FindContextMenu(OptionsMenu, toDelete.Name, out parent);
                if (menuItem != null)
                {
                    int idx = parent.IndexOf(menuItem);
                    if (idx > 0 && idx < parent.Count && parent[idx - 1].IsSeparator)
                        parent.RemoveAt(idx - 1);
                    parent.Remove(menuItem);
                }

                RemoveUnneededSeparators(OptionsMenu);
            }
        }


        /// <summary>
        /// Collects the separators to remove and removes them after the loop, because the
        /// collection cannot change while it is enumerated. [sep, A, sep, sep, B, sep] becomes [A,
        /// sep, B]. Each submenu is cleaned recursively.
        /// </summary>
        private void RemoveUnneededSeparators(ObservableCollection<ContextMenuController> menus)
        {
            List<ContextMenuController> removes = new List<ContextMenuController>();

            foreach (var menuItem in menus)
            {
                if (menuItem.IsSeparator)
                {
                    int idx = menus.IndexOf(menuItem);
                    int i;

                    if (idx == 0)
                    {
                        removes.Add(menuItem);

                        for (i = idx + 1; i < menus.Count && menus[i].IsSeparator; i++)
                            removes.Add(menus[i]);
                    }
                    else if(idx == menus.Count - 1)
                    {
                        removes.Add(menuItem);

                        for (i = idx - 1; i >= 0 && menus[i].IsSeparator; i--)
                            removes.Add(menus[i]);
                    }
                    else if(menus[idx+1].IsSeparator) 
                    {
                        removes.Add(menuItem);
                    }
                }
                else if(menuItem.HasSubMenu)
                {
                    RemoveUnneededSeparators(menuItem.MenuItems);
                }
            }

            foreach (var remove in removes)
            {
                menus.Remove(remove);
            }
        }
        #endregion


        public List<object[]> GetKeys([NotNull] IEnumerable<SmartListRow> rows)
        {
            return rows.Select(row => (object[])row.GetKeys()).ToList();
        }

        public void SendToExcel()
        {
            OnExcel();
        }

        protected void DisplayWarningMessage(string msg)
        {
            if (DisplayWarning != null)
                DisplayWarning(msg);
        }

        protected void DisplaySeriousErrorMessage(string errorMessage)
        {
            if (DisplaySeriousError != null)
                DisplaySeriousError(errorMessage);
        }

        protected void DisplayInfoMessage(String message, String detail, String showAgainText,
                                          MessageBoxModel.MessageBoxDialogClosed messageBoxDialogClosed)
        {
            if (InfoMessage != null)
                InfoMessage(message, detail, showAgainText, messageBoxDialogClosed);
        }

        /// <summary>
        /// Fires NoneLinkClick event.
        /// </summary>
        internal void NoneLinkClicked()
        {
            // Choosing "none" clears the stored selection keys before listeners are told.
            if (SelectedKeys != null)
                SelectedKeys.Clear();
            SafeDelegateCall(NoneLinkClick, EventArgs.Empty);
        }

        /// <summary>
        /// Pressing Delete deletes only when the key is enabled and the Delete button, if it
        /// exists, is enabled. The key therefore follows the same selection and read-only rules as
        /// the button.
        /// </summary>
        internal void DeleteKeyPressed()
        {
            if (DeleteKeyEnabled && (DeleteButton == null || DeleteButton.IsEnabled)) //if some delete restrictons are applied then delete function will be disabled
            {
                OnDelete();
            }
        }

        #region VMS callbacks

        public virtual void EmptyAreaDoubleClicked()
        {
        }


        public virtual void Grid_RowLoaded(Object sender, EventArgs e, SmartListRow row)
        {
        }

        public virtual void Grid_CellLoaded(Object sender, EventArgs e, String cellName, Object value, SmartListRow parentRow)
        {
        }

        /// <summary>
        /// Called when a user tries to change the value of the cell.
        /// </summary>
        /// <param name="oldValue"></param>
        public virtual void CellEdited(object cell, SmartListRow parentRow, Object newValue, Object oldValue, String cellName)
        {
        }

        public virtual String ModifyCellEditContents(SmartListRow parentRow, String cellName, String currentText)
        {
            return currentText;
        }

        /// <summary>
        /// Informs the dialog that the row was changed.
        /// </summary>
        public virtual void RowSelectionChanged()
        {
            EnableDisableButtons();
            EnableDisableRowContextMenu();
        }

        /// <summary>
        /// Duplicate needs exactly one selected row, and Cut and Copy need at least one. All three
        /// also need the list to hold rows, so a stale selection on an empty list enables nothing.
        /// Does nothing after CleanUp.
        /// </summary>
        private void EnableDisableRowContextMenu()
        {
            if (_contextMenuControllersDeleted) return;

            Boolean hasRows = ListData.Count > 0;

            var count = 0;
            var rows = SysFunc.RunFunc(GetSelectedRows, null);
            if (rows != null)
                count = rows.Count;

            if (DuplicateMni != null)
                DuplicateMni.IsEnabled = hasRows && count == 1;

            if (CutMni != null)
                CutMni.IsEnabled = hasRows && count > 0;

            if (CopyMni != null)
                CopyMni.IsEnabled = hasRows && count > 0;
        }

        /// <summary>
        /// Sets each button from the selected row count. With more than one row, OK and Open need
        /// SL_OK_MULTIPLE, View and Edit need SL_EDIT_MULTIPLE, and Delete is always available
        /// unless read-only. With exactly one row, everything except read-only actions is on. With
        /// none, only OK and Open may be on, through SL_OK_NONE_SELECTED. Does nothing after
        /// CleanUp has dropped the buttons.
        /// </summary>
        private void EnableDisableButtons()
        {
            if (_buttonsDeleted) return;

            bool readOnly = ReadOnly;

            var count = 0;
            if (GetSelectedRows != null)
                count = GetSelectedRows().Count;

            // Up and Down are shown only for a single selected row. For three selected rows they
            // are hidden, even though the branch below enables them.
            UpButton.IsVisible = UseUpDownButtons && count == 1;
            DownButton.IsVisible = UseUpDownButtons && count == 1;

            if (count > 1)
            {
                OpenButton.IsEnabled = AllowOKWhenMultipleItemSelected;

                OkButton.IsEnabled = AllowOKWhenMultipleItemSelected;

                ViewButton.IsEnabled = AllowEditWhenMultipleItemSelected;

                EditButton.IsEnabled = !readOnly && AllowEditWhenMultipleItemSelected;

                DeleteButton.IsEnabled = !readOnly;

                UpButton.IsEnabled = UseUpDownButtons;

                DownButton.IsEnabled = UseUpDownButtons;
            }
            else if (count == 1)
            {
                OpenButton.IsEnabled = true;

                OkButton.IsEnabled = true;

                ViewButton.IsEnabled = true;

                DeleteButton.IsEnabled = !readOnly;

                EditButton.IsEnabled = !readOnly;
 
                UpButton.IsEnabled = !SetNoSelect && UseUpDownButtons;

                DownButton.IsEnabled = !SetNoSelect && UseUpDownButtons;

                UpButton.IsVisible = UseUpDownButtons;

                DownButton.IsVisible = UseUpDownButtons;
            }
            else
            {
                OpenButton.IsEnabled = AllowOKWhenNoneSelected;

                OkButton.IsEnabled = AllowOKWhenNoneSelected;

                EditButton.IsEnabled = false;

                ViewButton.IsEnabled = false;

                DeleteButton.IsEnabled = false;

                UpButton.IsEnabled = false;

                DownButton.IsEnabled = false;
            }
        }

        #endregion
        /// <summary>
        /// Handles a selection change in the grid.
        /// </summary>
        internal void Grid_SelectionChanged()
        {
            RowSelectionChanged();
            SafeDelegateCall(SelectionChanged, EventArgs.Empty);
        }

        /// <summary>
        /// Handles a left button press on a grid row.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        internal void OnRow_LeftButtonDown(Object sender, EventArgs e)
        {
            var e2 = new SelectedRowEventArg(SysFunc.RunFunc(GetSelectedRows, null));
            SafeDelegateCall(Row_LeftButtonDown, e2);
        }

        internal void OnRowDoubleClicked(Object sender, EventArgs e)
        {
            OnGridRowDoubleClick(sender, e);
        }

        internal void OnGrid_LeftButtonDown(Object sender, EventArgs e)
        {
            OnGridLeftButtonDown(sender, e);
        }

        #region virtual methods for property_changed overrides

        public virtual void OnGridLeftButtonDown(Object sender, EventArgs e)
        {
            SafeDelegateCall(Grid_LeftButtonDown, e);
        }

        /// <summary>
        /// Handles a double click on a grid row.
        /// </summary>
        /// <param name="e">The event data.</param>
        public virtual void OnGridRowDoubleClick(Object sender, EventArgs e)
        {
            //if the buttons panel exist handle it here
            if (ShowButtonsPanel)
            {
                //double click on grid item should do the same as clicking on the "OK" button if exists
                if (ButtonList.Contains(OkButton))
                {
                    if (OkButton.IsEnabled)
                    {
                        OnOk();
                    }
                }
                    //double click on grid item should do the same as clicking on the "OPEN" button if exists
                else if (ButtonList.Contains(OpenButton))
                {
                    if (OpenButton.IsEnabled)
                    {
                        OnOpen();
                    }
                }
                    //double click on grid item should do the same as clicking on the "EDIT" button if exists
                else if (ButtonList.Contains(EditButton))
                {
                    if (EditButton.IsEnabled)
                    {
                        OnEdit();
                    }
                }
                    //double click on grid item should do the same as clicking on the "VIEW" button if exists
                else if (ButtonList.Contains(ViewButton))
                {
                    if (ViewButton.IsEnabled)
                    {
                        OnView();
                    }
                }
                else //no other buttons exists ,delegate
                {
                    SafeDelegateCall(GridRowDoubleClick, e);
                }
            }
            else //no buttons panel exists, delegate
            {
                SafeDelegateCall(GridRowDoubleClick, e);
            }
        }
        #endregion virtual methods for property_changed overrides


        public virtual void SaveSettings()
        {
            if (SaveSmartListSettings != null)
                SaveSmartListSettings(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only lists with an ID other than StateNotSavedID and EmbeddedInOtherFormDontSaveStateID
        /// load a stored layout. An existing SavedState is kept unless overwriteCurState is true.
        /// </summary>
        public void RetireveSavedState(bool overwriteCurState)
        {
            if (SmartListID != SmartListIDEnum.EmbeddedInOtherFormDontSaveStateID &&
                SmartListID != SmartListIDEnum.StateNotSavedID)
            {
                if(RestoreSLSettings != null)
                {
                    if (overwriteCurState || SavedState == null)
                    {
                        // The enum value is the key under which the layout is stored, so changing
                        // an existing ID value detaches the layout saved under it.
                        var doc = RestoreSLSettings((int) SmartListID);
                        var viewDoc = doc == null ? null : doc.View;
                        var exitSavedState = false;

                        if (viewDoc != null && viewDoc.Columns != null)
                        {
                            foreach (ColumnDoc columnDoc in viewDoc.Columns)
                            {
                                // A stored column with VisibleIndex -1 marks the whole stored
                                // layout as unusable, and the original layout is used in its
                                // place.
                                if (columnDoc.VisibleIndex == -1)
                                {
                                    exitSavedState = true;
                                    break;
                                }
                            }
                        }

                        // A missing, empty or rejected stored layout falls back to OriginalState,
                        // so SavedState is never left with an empty column set.
                        if (viewDoc == null || viewDoc.Columns == null || viewDoc.Columns.Count == 0 || exitSavedState)
                        {
                            SavedState = OriginalState;
                            return;
                        }

                        SavedState = viewDoc;
                    }
                }
            }
        }

        /// <summary>
        /// Saves at most once per instance, because StateSaved blocks further calls. An exception
        /// from the handler is swallowed and leaves StateSaved false, so a later call tries again.
        /// A null currentView writes nothing but still counts as saved.
        /// </summary>
        public void SaveSettings(ViewDoc currentView)
        {
            if (SmartListID != SmartListIDEnum.EmbeddedInOtherFormDontSaveStateID &&
                SmartListID != SmartListIDEnum.StateNotSavedID)
            {
                if (SaveSLSettings != null && !StateSaved)
                {
                    SmartListDoc doc = new SmartListDoc();

                    doc.ID = (int)SmartListID;

                    if(currentView != null)
                    {
                        doc.View = currentView;

                        try
                        {
                            SaveSLSettings(doc);
                        }
                        catch
                        {
                            return;
                        }
                    }

                    StateSaved = true;
                }
            }
        }

        /// <summary>
        /// Same rules as SaveSettings, using SavedState as the layout. It does nothing until a
        /// layout has been restored or set.
        /// </summary>
        public void SaveSmartListSavedStateSettings()
        {
            if (SmartListID != SmartListIDEnum.EmbeddedInOtherFormDontSaveStateID &&
                SmartListID != SmartListIDEnum.StateNotSavedID)
            {
                if (SaveSLSettings != null && !StateSaved && SavedState != null)
                {
                    SmartListDoc doc = new SmartListDoc();

                    doc.ID = (int)SmartListID;

                    doc.View = SavedState;

                    try
                    {
                        SaveSLSettings(doc);
                    }
                    catch
                    {
                        return;
                    }

                    StateSaved = true;
                }
            }
        }

        #region === Delete and Rollback ===

        /// <summary>
        /// Removes the copied items from the datasource.
        /// </summary>
        /// <param name="toDelete"></param>
        public virtual void AgDeleteRows<T>([NotNull] IEnumerable<T> toDelete) where T : SmartListRow
        {
            ListData.SuppressNotifications();
            foreach (T smartListRow in toDelete)
            {
                ListData.Remove(smartListRow);
            }
            ListData.StopSuppressingNotifications();
        }

        #endregion

        #region === Keyboard ===

        /// <summary>
        /// Ese key is pressed in remote search panel
        /// </summary>
        /// <param name="isRemoteSearchFocused"></param>
        protected internal virtual void EscKeyPressed(bool isRemoteSearchFocused)
        {
            // When the remote search box has focus, Esc cancels without checking any button.
            if (ShowRemotePanel)
            {
                if (isRemoteSearchFocused)
                {
                    OnCancel();
                    return;
                }
            }

            if (ButtonList.Contains(CancelButton) && CancelButton.IsEnabled)
            {
                OnCancel();
            }
            else if (ButtonList.Contains(OkButton) && OkButton.IsEnabled)
            {
                OnOk();
            }
        }

        /// <summary>
        /// Enter key is pressed in remote search panel
        /// </summary>
        /// <param name="isRemoteSearchFocused"></param>
        protected internal virtual void EnterKeyPressed(bool isRemoteSearchFocused)
        {
            // When the remote search box has focus, Enter applies the search instead of triggering
            // a button.
            if (ShowRemotePanel)
            {
                if (isRemoteSearchFocused)
                {
                    OnApplyClicked();
                    return;
                }
            }

            if (ButtonList.Contains(OkButton) && OkButton.IsEnabled)
            {
                OnOk();
            }
            else if (ButtonList.Contains(OpenButton) && OpenButton.IsEnabled)
            {
                OnOpen();
            }
            else if (ButtonList.Contains(EditButton) && EditButton.IsEnabled)
            {
                OnEdit();
            }
            else if (ButtonList.Contains(ViewButton) && ViewButton.IsEnabled)
            {
                OnView();
            }
            else if (ButtonList.Contains(UpButton) && ViewButton.IsEnabled)
            {
                OnUp();
            }
            else if (ButtonList.Contains(DownButton) && ViewButton.IsEnabled)
            {
                OnDown();
            }
        }
        #endregion

        internal void OnApplyClicked()
        {
            if (_isEnabledApplyBtn)
            {
                OnApplyClicked(_remoteSearchText);
            }
        }

        protected virtual void OnApplyClicked(string searchStr)
        {

        }

        /// <summary>
        /// Fires event when the combo box selection changed
        /// </summary>
        public virtual void FilterComboBoxSelectionChanged(string addedStr, string removedStr)
        {
        }

        /// <summary>
        /// Fires event when the SmartComboBox selection changed
        /// </summary>
        public virtual void SmartComboBoxSelectionChanged(string addedStr, string removedStr)
        {
        }

        protected void RemoveItemFromSmartComboBox([NotNull] SmartItem item)
        {
            if (SmartComboBoxData.Contains(item))
            {
                SmartComboBoxData.Remove(item);
            }
        }

        protected void AddItemToSmartComboBox(SmartItem item)
        {
            SmartComboBoxData.Add(item);
        }

        /// <summary>
        /// The smart-list entry, when enabled, is always added last, after the supplied items.
        /// IsRefreshingSmartComboBox is true throughout, so selection handlers can ignore the
        /// changes caused by Clear and Add. A null sequence leaves only that entry, or nothing.
        /// </summary>
        protected void RefreshSmartComboBox(IEnumerable<SmartItem> data)
        {
            IsRefreshingSmartComboBox = true;
            SmartComboBoxData.Clear();

            if (data != null)
                foreach (var item in data)
                    SmartComboBoxData.Add(item);

            if (_showSmartListTextInSmartComboBox)
            {
                SmartItem item = new SmartItem(SMART_LIST_TEXT, FontWeights.Bold, FontStyles.Italic);

                SmartComboBoxData.Add(item);
            }
            IsRefreshingSmartComboBox = false;
        }

        protected void FillSmartComboBox(IEnumerable<SmartItem> data)
        {
            RefreshSmartComboBox(data);
        }

        protected bool IsItemExistInSmartComboBox(string item)
        {
            return SmartComboBoxData.Any(smartItem => string.Compare(smartItem.Content, item) == 0);
        }

        protected SmartItem GetSmartItem(string itemText)
        {
            return
                SmartComboBoxData.FirstOrDefault(smartItem => string.Compare(smartItem.Content, itemText) == 0);
        }

        /// <summary>
        /// Returns the first entry, or null when the box is empty. It is never the trailing
        /// smart-list entry unless that is the only one.
        /// </summary>
        protected SmartItem GetDefaultSmartItem()
        {
            return
                SmartComboBoxData.FirstOrDefault();
        }

        /// <summary>
        /// Gets called from the SmartComboBox
        /// </summary>
        /// <param name="removedItem"></param>
        public virtual void OpenSmartList(string removedItem)
        {
        }

        /// <summary>
        /// Returns false without calling the override when nothing is selected, so overrides always
        /// receive at least one row.
        /// </summary>
        public bool SetPayload()
        {
            var rows = (SysFunc.RunFunc(GetSelectedRows, null));
            if (rows == null || rows.Count == 0)
                return false;

            return SetPayload(rows);
        }

        public virtual bool SetPayload(List<SmartListRow> selectedRows)
        {
            return false;
        }

        /// <summary>
        /// Drops onto the list that started the drag are refused unless DragDropAllowedWithinList
        /// is set, and the payload must also pass IsDropAllowed.
        /// </summary>
        internal bool IsDropPossible()
        {
            return (!IsDragStartedByMyself || DragDropAllowedWithinList) && (IsDropAllowed(Payload));
        }

        /// <summary>
        /// Accepts only an enumerable payload whose items are all SmartListRow. An empty sequence
        /// passes, because All is true for no items, and any other payload is refused.
        /// </summary>
        protected virtual bool IsDropAllowed(object payload)
        {
            // baseline AND with all items in payload if it implements IEnumerable
            var items = payload as IEnumerable;
            if (items != null)
            {
                // All items have to be SmartListRows
                return items.Cast<object>().All(item => item is SmartListRow);
            }
            return false;
        }

        protected virtual void DoDropFiles(Array files)
        {
            var fdEvent = DropDraggedFile;
            if (fdEvent != null)
                fdEvent(files);
        }

        /// <summary>
        /// Finishes a drop after the drop handler has stored the data object in DataFiles. Plain
        /// file drops are passed on as they are. Mail attachments are first written to the temp
        /// folder, passed on as paths, and then deleted, so DropDraggedFile handlers must read
        /// those files before they return.
        /// </summary>
        public void DropComplete()
        {
            // process dragged files that were computed in 'Grid_ContextMenu_Global_Drop that is running in different thread'
            if (DataFiles != null)
            {
                // this is used from the drop window
                var data = DataFiles as DataObject;
                if (data != null)
                {
                    // Obtain Files From Dataobject stored in override DragEnter
                    var files = data.GetData(DataFormats.FileDrop) as Array;
                    // A null FileDrop means the data came from a mail client as named streams
                    // instead of files on disk.
                    if (files != null)
                        DoDropFiles(files);
                    else
                    {
                        // Dropped from Outlook
                        var outlaookFileList = new List<String>();
                        String[] outlookKeys = GetOutlookFiles(data);
                        var length = outlookKeys.Count();
                        if (length > 0)
                        {
                            // The stream at index i belongs to the name at index i from
                            // GetOutlookFiles, so both must come from the same data object and
                            // keep the same order.
                            var dropObject = new OutlookDataObject(data);
                            for (int i = 0; i < length; i++)
                            {
                                var stream = dropObject.GetData("FileContents", i); //HGlobal - actual content
                                Byte[] bytes = stream.ToArray();

                                var tmpFolder = Paths.TempPath;
                                // Creates the temp folder when it is missing, because
                                // WriteAllBytes does not create directories.
                                if (!Directory.Exists(tmpFolder))
                                    Directory.CreateDirectory(tmpFolder);

                                var f = GetPathInFolder(tmpFolder, outlookKeys[i]);
                                // Skips any name that would resolve outside the temp folder, so
                                // its bytes are never written.
                                if (f == null)
                                    continue;

                                // A leftover file from an earlier drop with the same name is
                                // removed before the new content is written.
                                if (File.Exists(f))
                                {
                                    File.Delete(f);
                                }

                                File.WriteAllBytes(f, bytes);
                                outlaookFileList.Add(f);
                            }

                            // Only the files actually written are passed on, so skipped names do
                            // not appear in the array.
                            DoDropFiles(outlaookFileList.ToArray());
                            // Cleanup runs after DoDropFiles has returned. It uses the same path
                            // check as the write, so it can only delete inside the temp folder.
                            foreach (var outlookItem in outlookKeys)
                            {
                                // Delete temp files created in path
                                if (outlookItem.Length == 0)
                                    continue;

                                var tmpFile = GetPathInFolder(Paths.TempPath, outlookItem);
                                if (tmpFile != null && File.Exists(tmpFile))
                                    File.Delete(tmpFile);
                            }
                        }
                    }
                }
            }
            // DoDrop runs for every drop, including when DataFiles is null or when no files were
            // found.
            DoDrop();
            // The drag payload and the stored data are cleared only once no drag is in progress
            // any more. A drop that arrives while a new drag has already started keeps them.
            if (!IsDragInitialized)
            {
                DataFiles = null;
                Payload = null;
            }
        }

        protected virtual void DoDrop()
        {
        }

        /// <summary>
        /// Keeps a dropped file name inside the given folder and returns null otherwise. The folder
        /// is normalised and given exactly one trailing separator first, so a sibling folder whose
        /// name starts the same way does not pass the prefix test. With folder "C:\T", "a.msg"
        /// resolves to "C:\T\a.msg" and is kept, "..\b.msg" resolves to "C:\b.msg" and is rejected,
        /// and "C:\Tx\c.msg" fails against "C:\T\".
        /// </summary>
        private static String GetPathInFolder(String folder, String fileName)
        {
            var baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                           + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(Path.Combine(folder, fileName));
            // File system paths here are compared without regard to case, so the prefix test is
            // ordinal and ignores case.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? full : null;
        }

        /// <summary>
        /// Reads the attachment names from the "FileGroupDescriptor" format that a dropped mail
        /// item carries. It returns an empty array when the format is absent or the leading count
        /// is zero, so callers can test the length without checking for null.
        /// </summary>
        private String[] GetOutlookFiles(DataObject obj)
        {
            var names = new string[0];
            var stream = obj.GetData("FileGroupDescriptor") as Stream; // actual names
            if (stream != null)
            {
                var length = stream.Length;
                var vals = new Byte[length];
                stream.Read(vals, 0, (int)length);
                var s = Encoding.UTF8.GetString(vals);
                var sb = new StringBuilder("");
                // The first character of the decoded text holds the number of names, and only a
                // nonzero count is parsed.
                var count = Convert.ToInt16(s[0]); //no of names in string
                if (count > 0)
                {
                    for (int f = 0; f < count; f++)
                    {
                        // Each descriptor is 332 bytes after the 4-byte count, and its name field
                        // starts 72 bytes in and holds up to 260 bytes ending with a zero. A '|' is
                        // appended after each name, so "a.msg" and "b.txt" become "a.msg|b.txt|".
                        int start = 4 + f * 332 + 72;
                        int end = start;
                        while (end < start + 260 && end < length && vals[end] != 0) end++;
                        sb.Append(Encoding.UTF8.GetString(vals, start, end - start)).Append('|');
                    }
                    // Each name ends with a '|', so the last character is always the delimiter.
                    // Dropping it keeps Split from returning an empty last name: "a.msg|b.txt|"
                    // becomes "a.msg|b.txt", which splits into two names.
                    sb.Remove(sb.Length - 1, 1);
                    names = sb.ToString().Split('|');
                }
                stream.Close();
            }
            return names;
        }

        public virtual void DraggingOverRow(SmartListRow row)
        {
        }
        public virtual void DraggingOverBlankArea()
        {
        }
        internal void DraggingOverNoDropRegion()
        {
            IsDroppingPossible = false;
            DragActionContent = string.Empty;
        }
    }
}
