/*
 * Builds a multi-select, searchable smart list of categories from code and description pairs,
 * showing both through the state's Translator. Categories whose raw code is in the marked list
 * start out selected. Add, Edit, Open, View and Delete, along with copy, cut, paste and duplicate,
 * are removed, so the list only selects.
 */
namespace Ixrerio.MP.Global.Model.Low
{
    using System.Collections.Generic;

    using Core.Data;
    using Core.MP.Model;
    using Core.Sys;
    using Core.Sys.ButtonControllers;

    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    public class CatSLModel : SmartListModel
    {
        /// <summary>
        /// The three fields are assigned before FillSmartListRows runs at the end, because it reads
        /// all of them; markedCats must not be null.
        /// </summary>
        public CatSLModel(List<string[]> cats, List<string> markedCats, IXm8State xm8State)
        {
            _cats = cats;
            _markedCats = markedCats;
            _state = xm8State;

            AllowMultipleSelection = true;
            Flags |= SLFlags.SearchAllColumns;

            AddColumns();

            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowComboBox = false;

            SetButtons();

            FillSmartListRows();
        }

        private void AddColumns()
        {
            string codeLabel = RS.CODE;
            string descLabel = RS.IXRERIO_DESC;
            CodeCol = new SmartListColumn("code", codeLabel, typeof(string), true, false, false, true, true, true) { Width = 100 };
            DescCol = new SmartListColumn("desc", descLabel, typeof(string), true, false, false, true, true, true) { Width = 100 };
            ColumnsList.Add(CodeCol);
            ColumnsList.Add(DescCol);
        }

        private void SetButtons()
        {
            RemoveButtons(new List<ButtonController>
                          {
                              AddButton,
                              EditButton,
                              OpenButton,
                              ViewButton,
                              DeleteButton
                          });

            RemoveOptions(new List<ContextMenuController>
                          {
                              CopyMni,
                              CutMni,
                              PasteMni,
                              DuplicateMni
                          });
        }

        private void FillSmartListRows()
        {
            // Old keys are dropped, so only categories marked for this list end up selected.
            SelectedKeys.Clear();

            var translator = _state.Translator;
            var rows = new List<CatSLModelRow>();
            int n = _cats.Count;
            for (int i = 0; i < n; i++)
            {
                // Element 0 is read as the code and element 1 as the description, so every array
                // needs at least two items.
                var cat = _cats[i];
                CatSLModelRow row = new CatSLModelRow(translator.CatCodeToDisplay(cat[0]), translator.CatDescToDisplay(cat[0], cat[1]));
                rows.Add(row);

                // The match uses the raw code, but the key added is the row's translated code, so
                // keys line up with the values in the code column.
                if (_markedCats.Contains(cat[0]))
                {
                    SelectedKeys.Add(new object[] { row.Code });
                }
            }

            RefreshList(rows as IEnumerable<CatSLModelRow>);
        }

        #region Public Properties

        public SmartListColumn CodeCol { get; private set; }

        public SmartListColumn DescCol { get; private set; }

        public bool DialogAccepted { get; internal set; }

        private List<string[]> _cats;
        private readonly List<string> _markedCats;
        private IXm8State _state;
        #endregion
    }
}
