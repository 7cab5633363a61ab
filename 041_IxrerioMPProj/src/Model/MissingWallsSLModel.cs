/*
 * Shows the missing walls of one subroom as a smart list and lets the user delete them. The
 * constructor builds the columns, the title and the list options, and then GetData walks the
 * subroom's MissingWalls collection. For each wall it formats the length, height, neighbouring
 * space and opening type into a MissingWallsSLRow whose ID is that wall's position in the
 * collection. OnDelete later uses those IDs as indices back into the same collection, so after any
 * removal the rows are rebuilt through Refresh to renumber them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model
{
    public class MissingWallsSLModel : SmartListModel
    {
        internal EstData _estData;
        internal int _grpID;
        /// <summary>
        /// Starts false and is set to true by OnDelete when a wall is actually removed from the
        /// subroom.
        /// </summary>
        private bool _missingWallsChanged;
        internal DimDoc _dim;
        internal DimSubroomDoc _subroom;
        internal event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Shared formatter for every length and height shown in the list; imperial values are
        /// rounded to a sixteenth of an inch, and metric values use whole rounding.
        /// </summary>
        private readonly UnitConvert _converter;
        private string _title;
        private SmartListColumn _idCol;
        internal bool _dontSetDefaultLength;
        private SmartListColumn _qty;
        private SmartListColumn _length;
        private SmartListColumn _height;
        private SmartListColumn _opensInto;
        private SmartListColumn _typeOpen;
        public MissingWallsSLModel([NotNull]EstData estData, int grpID, [NotNull]DimDoc dim,
            [NotNull]DimSubroomDoc subroom, bool dontSetDefaultLength)
            : base(SmartListModel.SmartListIDEnum.XM8MissingWalls)
        {

            _estData = estData;
            _grpID = grpID;
            _dim = dim;
            _subroom = subroom;
            _missingWallsChanged = false;
            _dontSetDefaultLength = dontSetDefaultLength;

            _converter = new UnitConvert
            {
                ConvertUnits = SketchDimensionUnit.kFeetAndInches,
                Rounding = UnitConvert.InchRoundingEnum.Sixteenth,
                MetricRounding = UnitConvert.MetricRoundingEnum.Whole
            };

            // InitializeSmartList adds the columns and then calls Refresh, so the columns are
            // already in ColumnsList before any rows are produced; the GetData call below then
            // loads the rows a second time through SetListData.
            InitializeSmartList();
            SetTitle();
            RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });
            GetData(missingWallsSL =>
            {
                SetListData(missingWallsSL);
                Flags |= SLFlags.SL_NONE; // ListDataLoaded: no SLFlags member of that meaning, and nothing reads it
            });
        }
        /// <summary>
        /// Setting this raises the internal PropertyChanged event with the name
        /// "MissingWallsChanged", even when the value is unchanged.
        /// </summary>
        public bool MissingWallsChanged
        {
            get { return _missingWallsChanged; }
            set
            {
                _missingWallsChanged = value;
                OnChange("MissingWallsChanged");
            }
        }

        [NotNull]
        public string Title
        {
            get
            {
                return _title;
            }
            private set
            {
                _title = value;
            }
        }

        [NotNull]
        public SmartListColumn IDCol
        {
            get { return _idCol; }
            set { _idCol = value; }
        }

        [NotNull]
        public SmartListColumn QuantityCol
        {
            get { return _qty; }
            set { _qty = value; }
        }

        [NotNull]
        public SmartListColumn LengthCol
        {
            get { return _length; }
            set { _length = value; }
        }

        [NotNull]
        public SmartListColumn HeightCol
        {
            get { return _height; }
            set { _height = value; }
        }

        [NotNull]
        public SmartListColumn OpensIntoCol
        {
            get { return _opensInto; }
            set { _opensInto = value; }
        }

        [NotNull]
        public SmartListColumn TypeOfOpenCol
        {
            get { return _typeOpen; }
            set { _typeOpen = value; }
        }

        /// <summary>
        /// Returns a row only when exactly one row is selected; with no selection or several
        /// selected rows, the result is null.
        /// </summary>
        [CanBeNull]
        public MissingWallsSLRow GetSelectedRow()
        {
            var selectedRows = GetSelectedRows();
            if (selectedRows != null && selectedRows.Count == 1)
                return selectedRows[0] as MissingWallsSLRow;
            else
                return null;
        }

        /// <summary>
        /// Rebuilds all rows from the current contents of _subroom and hands them to RefreshList.
        /// </summary>
        public void Refresh()
        {
            GetData(RefreshList);
        }

        /// <summary>
        /// Converts each DimMissingWallDoc into display strings, using only the shared document
        /// references, and reports the finished list through OnComplete.
        /// </summary>
        protected sealed override void GetData(System.Action<IEnumerable<SmartListRow>> OnComplete)
        {
            var missingWalls = _subroom.MissingWalls;

            DimMissingWallDoc wallDoc;

            var rows = new List<SmartListRow>();
            // The do/while runs only if GetFirst finds a wall; for an empty collection, OnComplete
            // still receives an empty list.
            if (missingWalls.GetFirst(out wallDoc))
            {
                var isMetric = _estData.Info.IsMetric;
                // Counts from 0 in iteration order, and each value becomes a row's ID; OnDelete
                // relies on this to index back into MissingWalls.
                var index = 0;
                do
                {
                    // The unit format follows the estimate's metric setting: metres when it is
                    // metric, feet and inches otherwise.
                    var convert = isMetric ? UnitConvert.ConvertFormat.Meters : UnitConvert.ConvertFormat.FtInch;

                    var length = _converter.MakeString(wallDoc.Length, convert);
                    var height = _converter.MakeString(wallDoc.Height, convert);
                    string opensInto = "";
                    // Exterior takes priority over the subroom number; subroom 0 is described by
                    // the group's subroom-0 description rather than a lookup in _dim.
                    if (wallDoc.OpensIntoExterior)
                        opensInto = RS.EXTERIOR;

                    else if (wallDoc.OpensInto == 0)
                    {
                        string sub0 = _estData.GetSubroom0Desc(_grpID);
                        opensInto = "0 " + sub0;
                    }
                    else
                    {
                        // A wall opening into subroom 2 whose DimSubroomDoc is named Closet shows
                        // "2 Closet"; when _dim has no entry for that number, the text stays
                        // empty.
                        var num = wallDoc.OpensInto;
                        DimSubroomDoc subroomDoc;
                        if ((subroomDoc = _dim[num]) != null)
                        {                            
                            opensInto += num;
                            opensInto += " ";
                            opensInto += subroomDoc.Name;
                        }
                    }

                    string opensTo;

                    // Both flags set gives the "both" text, either one alone gives floor or
                    // ceiling, and neither gives the "none" text.
                    if (wallDoc.OpensToCeil && wallDoc.OpensToFloor)
                        opensTo = RS.PROJ_UI_OPENS_TO_BOTH;
                    else if (wallDoc.OpensToFloor)
                        opensTo = RS.PROJ_UI_OPENS_TO_FLOOR;
                    else if (wallDoc.OpensToCeil)
                        opensTo = RS.PROJ_UI_OPENS_TO_CEILING;
                    else
                        opensTo = RS.PROJ_UI_OPENS_TO_NONE;


                    // The ?? fallbacks keep every row string non-null, which matches the [NotNull]
                    // parameters of the row constructor.
                    var newRow = new MissingWallsSLRow(opensInto?? "", wallDoc.Qty.ToString(), length?? "", index, height?? "", opensTo?? "");
                    rows.Add(newRow);
                    index++;
                } while (missingWalls.GetNext(ref wallDoc));
            }

            OnComplete(rows);
        }

        /// <summary>
        /// Copies the delegate to a local first, so a handler unsubscribing between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        private void OnChange([NotNull]string name)
        {
            var pc = PropertyChanged;
            if (pc != null)
            {
                pc(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Routes the delete button to OnDelete with whatever rows are currently selected.
        /// </summary>
        public void DeleteButtonClicked([NotNull] object sender, [NotNull]EventArgs e)
        {
            OnDelete(GetSelectedRows());
        }

        /// <summary>
        /// Subroom 0 has its own description from the estimate; other subrooms have their stored
        /// name translated for display.
        /// </summary>
        private void SetTitle()
        {
            if (_subroom.SubroomNum == 0)
            {
                Title = RS.PROJ_UI_MISSING_WALLS_FOR(_estData.GetSubroom0Desc(_grpID));
                return;
            }

            var desc = _subroom.Name;
            var display = _estData.Xm8State.Translator.SubroomDescToDisplay(desc);
            // If the translation is empty, the generic title without a subroom name is used.
            if (display.Length > 0)
            {
                Title = RS.PROJ_UI_MISSING_WALLS_FOR(display);
                return;
            }

            Title = RS.PROJ_UI_MISSING_WALLS;
        }

        void InitializeSmartList()
        {
            InitColumn();
            Flags |= SLFlags.SL_NONE; // ColumnLayoutEditable: no SLFlags member of that meaning, and nothing reads it
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = false;

            RemoveButtons(new ButtonController[] { OkButton, OpenButton, ViewButton });
            CancelButton.ButtonName = RS.CLOSE;

            RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni, RefreshMni });
            Refresh();
        }

        void InitColumn()
        {
            // The hidden integer ID column carries the position index assigned in GetData. The
            // column names come from the MissingWallsSLRow constants, which must match the cases
            // in GetColVal.
            IDCol = new SmartListColumn(MissingWallsSLRow.COL_ID, string.Empty, typeof(int), false, false, false, true, false, true)
                     {
                         AlwaysHidden = true,
                         AutoWidth = true
                     };
            ColumnsList.Add(IDCol);
            QuantityCol = new SmartListColumn(MissingWallsSLRow.COL_QTY, RS.PROJ_UI_QTY, typeof(string), true, false, false, true, true, true)
            { AutoWidth = true};

            ColumnsList.Add(QuantityCol);

            LengthCol = new SmartListColumn(MissingWallsSLRow.COL_LENGTH,
                RS.PROJ_UI_LL, typeof(string), true, false, false, true, true, true)
            { AutoWidth = true};
            ColumnsList.Add(LengthCol);

            HeightCol = new SmartListColumn(MissingWallsSLRow.COL_HEIGHT,
                RS.PROJ_UI_HH, typeof(string), true, false, false, true, true, true)
            { AutoWidth = true};
            ColumnsList.Add(HeightCol);

            OpensIntoCol = new SmartListColumn(MissingWallsSLRow.COL_OPENS_INTO,
                                               RS.PROJ_UI_OPENS_INTO, typeof (string), true, false, false, true, true, true)
            { AutoWidth = true};

            ColumnsList.Add(OpensIntoCol);

            TypeOfOpenCol = new SmartListColumn(MissingWallsSLRow.COL_TYPE,
                RS.PROJ_UI_TYPE, typeof(string), true, false, false, true, true, true)
            { AutoWidth = true};
            ColumnsList.Add(TypeOfOpenCol);
        }

        /// <summary>
        /// Collects the IDs of the selected rows, then removes the matching walls from
        /// _subroom.MissingWalls. A null selection removes nothing but still refreshes.
        /// </summary>
        protected override void OnDelete([CanBeNull] List<SmartListRow> selectedRows)
        {
            if (selectedRows != null)
            {
                var length = selectedRows.Count;
                var indices = new int[length];

                var nextIndex = 0;
                var convertedRows = new List<MissingWallsSLRow>(selectedRows.OfType<MissingWallsSLRow>());
                foreach (var row in convertedRows)
                {
                    indices[nextIndex++] = row.ID;
                }
                
                // Removal runs from the highest index down, so earlier removals never shift later
                // targets. For example, with IDs [3, 1], wall 3 is removed first, then wall 1;
                // removing 1 first would move the old wall 3 to index 2.
                Array.Sort(indices);
                for (var i = length - 1; i >= 0; i--)
                {
                    var datIndex = indices[i];

                    DimMissingWallDoc doc;
                    if ((doc = _subroom.MissingWalls[datIndex]) != null)
                    {
                        _subroom.MissingWalls.Remove(doc);
                        _missingWallsChanged = true;
                    }
                }
            }
            // Refreshing renumbers the remaining rows from 0, so the IDs match the collection
            // again before the next delete.
            Refresh();
        }

    }

}
