namespace Ixrerio.MP.ClaimManager.Model
{
    using System;
    using System.Collections.Generic;

    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.ButtonControllers;
    using Core.MP.Model;

    using Ixrerio.Interface.ITables;

    using Resource = Ixrerio.Data.Res.RS;

    /// <summary>
    /// Contains the data structures for the underlying RTF Template selection list
    /// </summary>
    public class RtfTemplateSlModel : SmartListModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RtfTemplateSlModel"/> class.
        /// </summary>
        /// <param name="instanceDataType">Type w/in the InstanceData table</param>
        /// <param name="state">State.</param>
        public RtfTemplateSlModel(InstanceDataType instanceDataType, [NotNull] IXm8State state)
            : base()
        {
            // The fields must be set before UpdateList, which reads XState and InstDataType to run
            // the query.
            this.InstDataType = instanceDataType;
            this.XState = state;
            this.DialogResult = false;
            this.InitList();
            this.UpdateList();
        }

        /// <summary>
        /// Initializes the list by adding the columns to display
        /// </summary>
        private void InitList()
        {
            this.InitColumns();
            this.ShowGroupPanel = false;
            this.ShowButtonsPanel = true;
            this.ShowSearchPanel = true;
            this.ShowComboBox = false;
            this.InitButtonsAndOptions();
        }

        /// <summary>
        /// Initializes the the columns for this list.
        /// </summary>
        private void InitColumns()
        {
            // The single column is keyed by CODE_COL, which must match the key GetColVal switches
            // on.
            SmartListColumn codeCol = new SmartListColumn(RtfTemplateSlRow.CODE_COL, Resource.CODE_COLUMN, typeof(string), false, false, false, true, true, true);
            
            this.ColumnsList.Add(codeCol);
        }

        /// <summary>
        /// Initializes the buttons and options, removing the ones that
        /// don't apply. 
        /// </summary>
        private void InitButtonsAndOptions()
        {
            this.ShowButtonsPanel = true;
            // Open, View, Copy, Cut, Paste and Duplicate are removed, leaving the remaining base
            // buttons and menu options.
            List<ButtonController> buttonsToRemove = new List<ButtonController>
            {
                OpenButton,
                ViewButton
            };

            this.RemoveButtons(buttonsToRemove);
            List<ContextMenuController> optionsToRemove = new List<ContextMenuController>
            {
                CopyMni,
                CutMni,
                PasteMni,
                DuplicateMni
            };

            this.RemoveOptions(optionsToRemove);
        }

        /// <summary>
        /// Fires off a query to retrieve rtf templates from the server. When it returns, it
        /// will refresh the list contents.
        /// </summary>
        public void UpdateList()
        {
            // The query is asynchronous, so the list stays as it was until the callback runs
            // RefreshList.
            this.GetAllItems(this.RefreshList);
        }

        /// <summary>
        /// Retrieve all items from the underlying InstanceData table of the given type. If there is a problem retrieving
        /// the needed items, an empty list will be returned.
        /// </summary>
        /// <param name="refreshList">What to do once the results have been obtained.</param>
        private void GetAllItems([NotNull] Action<List<SmartListRow>> refreshList)
        {
            IInstanceData idTable = this.XState.CoreTables.InstanceData;
            idTable.GetSelectionItemsAsync(this.InstDataType, (allItems) =>
            {
                List<SmartListRow> list = new List<SmartListRow>();
                foreach (InstanceDataSelectionItem item in allItems)
                {
                    // A null code becomes an empty string, keeping Code non-null as the row
                    // requires.
                    RtfTemplateSlRow row = new RtfTemplateSlRow(item.Code ?? string.Empty);
                    list.Add(row);
                }

                // Called with an empty list when the query returns no items, which clears the
                // displayed rows.
                refreshList(list);
            });
        }

        /// <summary>Gets or sets the XState.</summary>
        [NotNull]
        public IXm8State XState { get; set; }

        /// <summary>
        /// Gets or sets the InstanceDataType.
        /// </summary>
        public InstanceDataType InstDataType { get; set; }

        /// <summary>Gets or sets the DialogResult.</summary>
        public bool DialogResult { get; set; }
    }
}
