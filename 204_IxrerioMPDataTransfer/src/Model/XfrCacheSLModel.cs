using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact;

namespace Ixrerio.MP.DataTransfer.Model
{
    /// <summary>
    /// Smart list of cached transfer items for one data type, filled from the system tables when no
    /// folder path is given, otherwise from that folder.
    /// </summary>
    public class XfrCacheSLModel : SmartListModel
    {
        #region Constants

        /// <summary>
        /// Column indexes must match the order in which CreateColumn adds the columns;
        /// InitializeSmartList hides columns by these positions.
        /// </summary>
        internal const int FOLDER_NAME_COLUMN_INDEX = 0;
        internal const int FOLDER_PROFILE_COLUMN_INDEX = 1;
        internal const int FOLDER_DESC_COLUMN_INDEX = 2;
        internal const int FOLDER_TYPE_COLUMN_INDEX = 3;
        internal const int FOLDER_OLD_DATA_COLUMN_INDEX = 4;
        internal const int FOLDER_DISP_DESC_COLUMN_INDEX = 5;
        internal const int FOLDER_FILENAME_COLUMN_INDEX = 6;
        #endregion

        private IXm8State _xm8State;
        private string _path;

        [NotNull]
        public IXm8State Xm8State
        {
            get { return _xm8State; }
            set { _xm8State = value; }
        }

        public XfrDataType XferDataType { get; private set; }

        public XfrAction Action { get; private set; }

        [CanBeNull]
        public string Path
        {
            get { return _path; }
            private set { _path = value; }
        }
        
        public bool IsBackup { get; set; }

        public DataTypesToIncludeEnum IncludeTypes { get; set; }

        public Result DialogResult { get; set; }

        [NotNull]
        internal string SelectedItem
        {
            get
            {
                CacheSLRow row = CurrentItem as CacheSLRow;
                // A current item that is not a CacheSLRow, or a row with a null name, yields an
                // empty string rather than null.
                return (row != null) ? (row.Name ?? String.Empty) : String.Empty;
            }
        }

        public XfrCacheSLModel([NotNull] IXm8State xm8State, SLFlags flags, XfrDataType type, bool isBackup,
                               DataTypesToIncludeEnum includeTypes, XfrAction action, [CanBeNull] string path)
            : base(GetCacheSmartListID(type))
        {
            Xm8State = xm8State;
            // The search panel flag is always added, whatever flags the caller passes.
            Flags = flags | SLFlags.SearchPanel;
            XferDataType = type;
            IsBackup = isBackup;
            IncludeTypes = includeTypes;
            Action = action;
            Path = path;
            InitializeSmartList();
        }

        private void InitializeSmartList()
        {
            ShowGroupPanel = false;
            ShowComboBox = false;

            ShowButtonsPanel = true;
            ShowSearchPanel = true;

            // Columns must exist before the visibility switches below index into ColumnsList.
            CreateColumn();
            SetButtonsAndOptions();

            // Macros and schedulable resources show the converted display description, so the raw
            // description column is hidden; every other type hides the display description column
            // instead.
            bool isSchedulableRes = (XferDataType == XfrDataType.Macro || XferDataType == XfrDataType.ProjMgmtResource);
            if (isSchedulableRes)
            {
                ColumnsList[FOLDER_DESC_COLUMN_INDEX].IsVisible = false; // We don't want to show hide description column
            }
            else
            {
                ColumnsList[FOLDER_DISP_DESC_COLUMN_INDEX].IsVisible = false; // We don't want to show hide description column
            }

            // Unit cost data is treated as non-profile here even when the type counts as profile
            // data, so its profile column is hidden.
            bool isProfileData = XfrData.IsProfileData(XferDataType) && XfrData.GetDataGroup(XferDataType) != XfrDataGroupEnum.UnitCost;
            if (!isProfileData)
            {
                ColumnsList[FOLDER_PROFILE_COLUMN_INDEX].IsVisible = false; // We don't want to show hide profile column
            }

            // With no folder path the rows come from the system tables asynchronously;
            // WaitingForData stays true until the callback has filled the list.
            if (Path == null)
            {
                WaitingForData = true;
                XfrData.GetSystemTableItemsAsync(Action, Xm8State, IsBackup, IncludeTypes, 
                                                 delegate(XfrItems transferItems)
                {
                    FillXfrSmartList(transferItems);
                    WaitingForData = false;
                });
            }
            else
            {
                // A folder path loads the rows synchronously during construction.
                FillSmartListRowsFromFolder();
            }

            string typeString = XfrData.GetTypeDisplayName(XferDataType, Xm8State, false);
            // Text shown for the empty choice, formed from the none prefix and the type's display
            // name.
            NoneItemText = Core.Data.Res.RS.NONE_PREFIX + " " + typeString;
        }

        #region Creating if the columns

        /// <summary>
        /// Adds the seven columns in the order fixed by the index constants; reordering these calls
        /// breaks the hiding done by index.
        /// </summary>
        private void CreateColumn()
        {
            // Name Column
            SmartListColumn nameColumn = new SmartListColumn("Name", RS.DATA_XFR_CACHE_NAME, typeof (string),
                                                             true, false, false, true, true, true)
                                             {MinWidth = 150, AutoWidth = true};
            ColumnsList.Add(nameColumn);

            // Profile Column
            SmartListColumn profileColumn = new SmartListColumn("Profile", RS.DATA_XFR_CACHE_PROFILE, typeof (string),
                                                                true, false, false, true, true, true)
                                                {MinWidth = 180, AutoWidth = true};
            ColumnsList.Add(profileColumn);

            // Description Column
            SmartListColumn descColumn = new SmartListColumn("Desc", RS.DATA_XFR_CACHE_DESC, typeof (string),
                                                             true, false, false, true, true, true)
                                             {MinWidth = 240, AutoWidth = true};
            ColumnsList.Add(descColumn);

            // Type column
            SmartListColumn typeColumn = new SmartListColumn("Type", RS.DATA_XFR_CACHE_TYPE, typeof (int),
                                                             true, false, false, false, false, true) {Width = 1};
            ColumnsList.Add(typeColumn);

            // Old Data column
            SmartListColumn oldDataColumn = new SmartListColumn("OldData", RS.DATA_XFR_CACHE_OLDDATA, typeof (bool),
                                                                true, false, false, false, false, true)
                                                {Width = 1};
            ColumnsList.Add(oldDataColumn);

            // PCResourc, SC and MR, desc for display purpose
            SmartListColumn schedResDescColumn = new SmartListColumn("DispDesc", RS.DATA_XFR_CACHE_DESC, typeof (string),
                                                                     true, false, false, true, true, true)
                                                     {MinWidth = 240, AutoWidth = true};
            ColumnsList.Add(schedResDescColumn);

            // Filename column, we don't want this anymore to show, desc column will show proper description
            SmartListColumn filenameColumn = new SmartListColumn("FileName", "FileName", typeof (string),
                                                                 true, false, false, false, false, true) {Width = 1};
            ColumnsList.Add(filenameColumn);
        }

        #endregion

        /// <summary>
        /// Removes clipboard and duplicate menu entries and the OK, edit, open, view and cancel
        /// buttons from the list.
        /// </summary>
        private void SetButtonsAndOptions()
        {
            List<ContextMenuController> optionsToRemove = new List<ContextMenuController>()
                                                              {
                                                                  CopyMni,
                                                                  CutMni,
                                                                  PasteMni,
                                                                  DuplicateMni
                                                              };
            RemoveOptions(optionsToRemove);

            List<ButtonController> buttonsToRemove = new List<ButtonController>()
                                                         {
                                                             OkButton,
                                                             EditButton,
                                                             OpenButton,
                                                             ViewButton,
                                                             CancelButton
                                                         };
            RemoveButtons(buttonsToRemove);
        }

        #region Filling SmartList

        /// <summary>
        /// Does nothing when there is no folder path, so GetData leaves system-table lists as they
        /// are.
        /// </summary>
        private void FillSmartListRowsFromFolder()
        {
            if (Path == null)
            {
                return;
            }
            XfrItems dataList = XfrItems.GetXfrCacheFromFolder(XferDataType, Action, Xm8State, IsBackup,
                                                               IncludeTypes, Path);
            FillXfrSmartList(dataList);
        }

        private void FillXfrSmartList([CanBeNull] XfrItems dataList)
        {
            // A null or empty item list adds no rows.
            if (dataList == null || dataList.Count == 0)
            {
                return;
            }

            foreach (XfrItem item in dataList)
            {
                AddXfrItemToSmartList(item);
            }
        }

        [NotNull]
        private CacheSLRow GetCacheRowFromItem([NotNull] XfrItem item)
        {
            // The file name stays empty unless the item carries an override.
            string filename = "";
            if (!String.IsNullOrEmpty(item.FilenameOverride))
            {
                filename = item.FilenameOverride;
            }

            string desc = "";
            // Only macros and schedulable resources get a display description; other types keep an
            // empty one.
            switch (item.DataType)
            {
                case XfrDataType.Macro:
                    string macCode = item.Code;
                    string macDesc = item.Desc;
                    desc = Xm8State.Translator.MacroDescToDisplay(macCode, macDesc);
                    break;
                case XfrDataType.ProjMgmtResource:
                    int index;
                    string plannerDisplayDesc;
                    string shortDesc;
                    // When the description cannot be parsed, the raw description is shown as is.
                    if (!XfrData.ParseSchedulableResourceDescription(item.Desc, out index, out plannerDisplayDesc,
                                                                    out shortDesc))
                    {
                        plannerDisplayDesc = item.Desc;
                    }
                    desc = plannerDisplayDesc;
                    break;
            }
            CacheSLRow row = new CacheSLRow(item.DisplayCode(Xm8State),
                                            ProfileUtils.GetProfileName(item.ProfileCode, Xm8State.CoreTables),
                                            item.Desc, item.DataType, false, desc, filename);
            return row;
        }

        private void AddXfrItemToSmartList([NotNull] XfrItem xfrItem)
        {
            CacheSLRow row = GetCacheRowFromItem(xfrItem);
            // Rows already present are skipped, so refilling from the same source adds no
            // duplicates.
            if (!ListData.Contains(row))
            {
                ListData.Add(row);
            }
        }

        #endregion

        #region SmartList Stuff
        
        /// <summary>
        /// Refills from the folder, if any, and hands the whole list to the callback; a null
        /// callback is allowed.
        /// </summary>
        protected sealed override void GetData([CanBeNull] Action<IEnumerable<SmartListRow>> OnComplete)
        {
            FillSmartListRowsFromFolder();
            if (OnComplete != null)
            {
                OnComplete(ListData);
            }
        }

        protected override void OnOk()
        {
            DialogResult = Result.OK;
        }

        protected override void OnCancel()
        {
            DialogResult = Result.Cancel;
        }

        #endregion

        /// <summary>
        /// Types without their own list ID share the generic cache ID.
        /// </summary>
        public static SmartListIDEnum GetCacheSmartListID(XfrDataType xfrType)
        {
            switch (xfrType)
            {
#if false // Unit-cost cache types no version of XfrDataType or SmartListIDEnum holds.
                case XfrDataType.Department:
                    return SmartListIDEnum.XFRCacheDepartmentID;
                case XfrDataType.Equipment:
                    return SmartListIDEnum.XFRCacheEquipmentID;
                case XfrDataType.Gear:
                    return SmartListIDEnum.XFRCacheGearID;
                case XfrDataType.Labor:
                    return SmartListIDEnum.XFRCacheLaborID;
                case XfrDataType.Material:
                    return SmartListIDEnum.XFRCacheMaterialID;
                case XfrDataType.Output:
                    return SmartListIDEnum.XFRCacheOutputID;
                case XfrDataType.Union:
                    return SmartListIDEnum.XFRCacheUnionID;
#endif
                case XfrDataType.Macro:
                    return SmartListIDEnum.XM8XfrCachesMacroID;
                case XfrDataType.ProjMgmtResource:
                    return SmartListIDEnum.XM8XfrCachesResourcesID;
#if false // Unit-cost, supplier, shocking-class and multi-resource cache types no version of XfrDataType or SmartListIDEnum holds.
                case XfrDataType.PLDef:
                    return SmartListIDEnum.XFRCachePLDefinitionID;
                case XfrDataType.Supplier:
                    return SmartListIDEnum.XFRCacheSupplierID;
                case XfrDataType.SupplCat:
                    return SmartListIDEnum.XFRCacheSupplierCategoryID;
                case XfrDataType.SupplPl:
                    return SmartListIDEnum.XFRCacheSupplierPriceListID;
                case XfrDataType.SupplPgrp:
                    return SmartListIDEnum.XFRCacheSupplierPricingGroupID;
                case XfrDataType.SCBorder:
                    return SmartListIDEnum.XFRCacheShockingClassBorderID;
                case XfrDataType.SCType:
                    return SmartListIDEnum.XFRCacheShockingClassTypeID;
                case XfrDataType.Activity:
                    return SmartListIDEnum.XFRCacheActivityID;
                case XfrDataType.MRBorder:
                    return SmartListIDEnum.XFRCacheMultiResourceBorderID;
                case XfrDataType.MRType:
                    return SmartListIDEnum.XFRCacheMultiResourceTypeID;
                case XfrDataType.AMS:
                    return SmartListIDEnum.XFRCacheAMSID;
                case XfrDataType.SCMethod:
                    return SmartListIDEnum.XFRCacheShockingClassMethodID;
                case XfrDataType.SCTransportMethod:
                    return SmartListIDEnum.XFRCacheShockingClassTransportMethodID;
#endif
                default:
                    return SmartListIDEnum.XM8XfrCachesID;
            }
        }

        #region Refresh

        /// <summary>
        /// Selected keys are read before the reload and put back afterwards so the selection
        /// survives the refresh.
        /// </summary>
        public void RefreshCache()
        {
            List<object[]> selectedKeys = GetKeys(GetSelectedRows());
            GetData(RefreshList);
            SelectedKeys = selectedKeys;
            SetSelectKeys();
        }

        #endregion
    }
}
