/*
 * Builds a read-only, two-column picker that lists the alias selection items from the core tables.
 * The constructor sets up Name and Description columns and removes the clipboard menu options and
 * the add, edit, delete, view and open buttons. It then starts an asynchronous fetch and marks the
 * list read-only. OnItemsRetrieved later turns the fetched items into XpAliasListRow rows.
 * SelectedItem exposes the name of whichever row is current, and DialogAccepted records whether
 * the picker was confirmed.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;
using Core.Data.Res;

namespace Core.MP.Model.UI.Extended
{
    public class XpertAliasListModel : SmartListModel
    {
        public XpertAliasListModel(ICoreState coreState)
            : base(SmartListIDEnum.XpAliasListID)
        {
            InitColumns();

            // The list is only for picking, so the copy, paste and duplicate options and every
            // editing button are taken away.
            RemoveOptions(new List<ContextMenuController> {CutMni, CopyMni, PasteMni, DuplicateMni});
            RemoveButtons(new List<BaseController> {AddButton, EditButton, DeleteButton, ViewButton, OpenButton});
            // The fetch is asynchronous, so rows are only filled in when OnItemsRetrieved is
            // called back.
            coreState.CoreTables.XpertAlias
                .GetSelectionItemsAsync(OnItemsRetrieved);

            Flags |= SLFlags.SL_READ_ONLY;
        }

        private void InitColumns()
        {
            ColumnsList.Add(new SmartListColumn("Name", RS.NAME, typeof (string), true, false, false, true, true, true)
            {
                AutoWidth = false,
                Width = 150
            });
            ColumnsList.Add(new SmartListColumn("Description", RS.DESCRIPTION, typeof (string), false, false, false, true,
                                                true, true)
            {
                AutoWidth = false,
                Width = 150
            });
        }

        public bool DialogAccepted { get; internal set; }

        [CanBeNull]
        public string SelectedItem
        {
            get
            {
                var currentRow = CurrentItem as XpAliasListRow;
                // Yields null when nothing is current or the current item is not an alias row, so
                // callers must check the result before using it.
                return currentRow == null ? null : currentRow.Name;
            }
        }

        protected internal void OnItemsRetrieved(List<XpertAliasSelectionItem> items)
        {
            // A null result is treated as an empty list, so SetListData still runs and receives no
            // rows.
            if (items == null)
                items = new List<XpertAliasSelectionItem>();

            // The language hook is optional; when it is set, it rewrites the items for the current
            // culture before rows are built from them.
            if (SysLang.ReplaceDataSetLanguage != null)
                SysLang.ReplaceDataSetLanguage(SysLang.CoreUIDataPiece.TokenList, Cultures.Current, items);

            var list = new List<SmartListRow>();
            foreach (var item in items)
            {
                var row = new XpAliasListRow(item.Name, item.Desc);
                list.Add(row);
            }
            SetListData(list);
        }
    }

    /// <summary>
    /// One alias with its name and description; Name is its only key column.
    /// </summary>
    public class XpAliasListRow : SmartListRow
    {
        public const string NAME_COL = "Name";
        public const string DESC_COL = "Description";

        [NotNull]
        private string _name;

        [NotNull]
        private string _description;

        public XpAliasListRow([NotNull] string name, [NotNull] string desc)
        {
            _name = name;
            _description = desc;
        }

        public static XpAliasListRow CreateEmptyInstance()
        {
            return new XpAliasListRow("", "");
        }

        [NotNull]
        public string Name
        {
            get { return _name; }
            set
            {
                // A change notification keyed by the column name is raised only when the value
                // actually differs.
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        [NotNull]
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnChange(DESC_COL);
                }
            }
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case DESC_COL:
                    return Description;
                default:
                    // Any column other than the two constants is a caller error and throws.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        /// <summary>
        /// This array is shared by every row, so it must not be modified through ColumnKeys.
        /// </summary>
        private static readonly string[] _keyColumns = new[] { NAME_COL };
    }
}
