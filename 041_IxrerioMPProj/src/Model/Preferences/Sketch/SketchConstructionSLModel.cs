/*
 * Shows the region settings of a container document as a list of SketchConstructionRow entries.
 * The constructor builds five columns, chooses buttons by feature availability, and then calls
 * FillSL. The first time, FillSL asks the GetRegionContainerDoc delegate for the container; later
 * calls reuse the cached one. Either way the rows are built in OnGetSettingsContainerDocComplete,
 * which walks the container's settings and hands the rows to RefreshList. Because the delegate
 * receives a callback, the rows appear whenever that callback runs, which may be after the
 * constructor returns.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Sketch.Interface;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences.Sketch
{
    /// <summary>
    /// Smart list for 'external doc' objects, in this case SketcherRegionsSettings.
    /// </summary>
    public class SketchConstructionSLModel : SmartListModel
    {
        #region Constructors
        private const int COLUMN_WIDTH = 130;

        public SketchConstructionSLModel(IXm8State state, GetRegionContainerDocDelegate getRegionContainerDoc, bool isSystem)
        {
            // SetButtons reads State, and FillSL uses GetRegionContainerDoc and IsSystem, which is
            // why these are assigned at the top of the constructor before any call.
            IsSystem = isSystem;
            State = state;
            GetRegionContainerDoc = getRegionContainerDoc;

            CreatedColumn = new SmartListColumn(SketchConstructionRow.CREATED_COL, RS.CREATED, typeof(string), true, false, false, true, true, true);
            CreatedColumn.Width = COLUMN_WIDTH;

            DescriptionColumn = new SmartListColumn(SketchConstructionRow.DESC_COL, RS.EWD2_DESCRIPTION, typeof(string), true, false, false, true, true, true);
            DescriptionColumn.Width = COLUMN_WIDTH;

            ModifiedColumn = new SmartListColumn(SketchConstructionRow.MODIFIED_COL, RS.MODIFIED, typeof(string), true, false, false, true, true, true);
            ModifiedColumn.Width = COLUMN_WIDTH;

            // The raw name column uses a fixed caption rather than a resource string, while
            // TransName, captioned with the name resource, is added first so it leads the column
            // order.
            NameColumn = new SmartListColumn(SketchConstructionRow.NAME_COL, "Untranslated Name", typeof(string), true, false, false, true, false, true);
            NameColumn.Width = COLUMN_WIDTH;

            TransNameColumn = new SmartListColumn(SketchConstructionRow.TRANSNAME_COL, RS.NAME, typeof(string), false, false, false, false, true, true);
            TransNameColumn.Width = COLUMN_WIDTH;

            ColumnsList.Add(TransNameColumn);
            ColumnsList.Add(NameColumn);
            ColumnsList.Add(DescriptionColumn);
            ColumnsList.Add(CreatedColumn);
            ColumnsList.Add(ModifiedColumn);

            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowRowIndicator = true;

            SetButtons();
            SetListData(null);
            FillSL();
        }
        #endregion Constructors

        #region Properties

        public IXm8State State { get; private set; }
        public bool IsSystem { get; set; }
        public GetRegionContainerDocDelegate GetRegionContainerDoc { get; set; }
        public RegionSettingsContainerDoc RegionSettingsContainerDoc { get; private set; }
        /// <summary>
        /// The callee looks up the container for the given isSystem flag and must call onComplete
        /// with a non-null container, since the completion handler calls GetFirst on it.
        /// </summary>
        public delegate void GetRegionContainerDocDelegate(bool isSystem, Action<RegionSettingsContainerDoc> onComplete);

        #endregion Properties

        #region Private Methods

        private void SetButtons()
        {
            // Add and Delete stay only when the ConstructionOptionsSketcher feature is available;
            // Ok, Cancel, Edit and View are removed in both cases.
            if (State.IsAvailable(AvailableEnum.ConstructionOptionsSketcher))
            {
                RemoveButtons(new List<ButtonController> { OkButton, CancelButton, EditButton, ViewButton });
            }
            else
            {
                RemoveButtons(new List<ButtonController> { OkButton, CancelButton, EditButton, AddButton, DeleteButton, ViewButton });
            }
            
            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni });
        }

        #endregion Private Methods

        #region Methods

        public void FillSL()
        {
            // The completion handler caches the container in RegionSettingsContainerDoc, so only
            // the first call goes through the delegate; later calls rebuild the rows from the
            // cached copy without a new lookup.
            if (RegionSettingsContainerDoc == null)
            {
                GetRegionContainerDoc(IsSystem, OnGetSettingsContainerDocComplete);
                return;
            }
            OnGetSettingsContainerDocComplete(RegionSettingsContainerDoc);
        }

        private void OnGetSettingsContainerDocComplete(RegionSettingsContainerDoc regionSettingsContainerDoc)
        {
            RegionSettingsContainerDoc = regionSettingsContainerDoc;
            Translator translator = State.Translator;

            RegionSettingsDoc regionSettingsDoc;
            List<SmartListRow> rows = new List<SmartListRow>();
            // GetFirst and GetNext form a cursor over the container: GetFirst returns false for an
            // empty container, so RefreshList receives an empty list, and the do-while stops when
            // GetNext returns false.
            if (regionSettingsContainerDoc.GetFirst(out regionSettingsDoc))
            {
                do
                {
                    string strCreated = "";
                    string strModified = "";

                    // Default regions show blank dates; other regions show only the date part,
                    // formatted with the current culture's short date pattern, so the time is
                    // dropped and, in the en-US culture, the month comes first.
                    if (!regionSettingsDoc.IsDefaultRegion)
                    {
                        strCreated = regionSettingsDoc.Created.Date.ToShortDateString();
                        strModified = regionSettingsDoc.Modified.Date.ToShortDateString();
                    }

                    // Name keeps the untranslated value, which is the row key, while TransName and
                    // Description go through MiscStrToDisplay for display.
                    SketchConstructionRow row = new SketchConstructionRow(regionSettingsDoc.Name, translator.MiscStrToDisplay(regionSettingsDoc.Name),
                        translator.MiscStrToDisplay(regionSettingsDoc.Description), strCreated, strModified);
                    rows.Add(row);
                } while (regionSettingsContainerDoc.GetNext(ref regionSettingsDoc));
            }
            RefreshList(rows);
        }
        #endregion Methods

        #region SmartList Columns

        public SmartListColumn CreatedColumn
        {
            get;
            private set;
        }

        public SmartListColumn DescriptionColumn
        {
            get;
            private set;
        }

        public SmartListColumn ModifiedColumn
        {
            get;
            private set;
        }

        public SmartListColumn NameColumn
        {
            get;
            private set;
        }

        public SmartListColumn TransNameColumn
        {
            get;
            private set;
        }

        #endregion SmartList Columns

        #region EnableInputControls property
        private bool _enableInputControls = true;

        /// <summary>
        /// Gets or sets the EnableInputControls flag.
        /// </summary>
        public bool EnableInputControls
        {
            get { return _enableInputControls; }
            set { _enableInputControls = value; }
        }
        #endregion EnableInputControls property
    }
}
