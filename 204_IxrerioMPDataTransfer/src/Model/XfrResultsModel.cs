/*
 * Turns a list of transfer results into the data a results dialog binds to. The init method,
 * reached from both constructors, sums each XfrData's transfer time and groups results by display
 * name into one DataTable per name, with a row for each item. It also builds one list box entry
 * per name, flagged when any result under that name failed. Each item row carries the profile
 * name, display code, renamed code, status text and a detail string, and associated items follow
 * their parent as rows of their own. Disposing the model disposes the DataSet.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Data;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.DataTransfer.Model
{
    /// <summary>
    /// One entry per distinct display name; Failures is true when any result sharing that name
    /// reported a failure.
    /// </summary>
    public class ListBoxItem
    {
        [NotNull] public readonly string TableName;
        public readonly bool Failures;

        public ListBoxItem([NotNull] string tableName, bool failures)
        {
            TableName = tableName;
            Failures = failures;
        }

        /// <summary>
        /// This is a debug to display the items if we ever want/need to.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Appends a space and the failures resource text only when Failures is set.
            return TableName + (Failures ? " " + Core.Data.Res.RS.FAILURES : string.Empty);
        }
    }

    /// <summary>
    /// This model class is meant to summarize the data that was transferred.
    ///
    /// Handles the summarization and display of the transfer results
    /// in a datagrid like dialog.
    /// </summary>
    public class XfrResultsModel : IModel, IDisposable
    {
        /// <summary>
        /// Used as the table and list name when a result's display name is empty, so such results
        /// still get a named DataTable.
        /// </summary>
        [NotNull] private const String EMPTY_TABLE_NAME = "_Unknown_";

        /// <summary>
        /// The results passed to the constructor; AddXfrItemToDataTable reads the first entry's
        /// database state to format every code.
        /// </summary>
        [NotNull] private List<XfrData> _data;

        private DataSet _dataSet;
        private string _operation;
        private TimeSpan _transferSpan;
        private DateTime _transferDate;
        private List<ListBoxItem> _listBoxItems;
        private string _windowTitle;

        [NotNull]
        internal DataSet DataSet
        {
            get { return _dataSet; }
            private set { _dataSet = value; }
        }

        [NotNull]
        internal string Operation
        {
            get { return _operation; }
            set { _operation = value; }
        }

        [NotNull]
        internal TimeSpan TransferSpan
        {
            get { return _transferSpan; }
            set { _transferSpan = value; }
        }

        [NotNull]
        internal DateTime TransferDate
        {
            get { return _transferDate; }
            set { _transferDate = value; }
        }

        [NotNull]
        internal List<ListBoxItem> ListBoxItems
        {
            get { return _listBoxItems;}
            private set { _listBoxItems = value; }
        }
        [NotNull]
        internal string WindowTitle
        {
            get { return _windowTitle; }
            set { _windowTitle = value; }
        }

        /// <summary>
        /// Structure containing the profile information applied to the transfer.
        /// </summary>
        [NotNull] internal ProfileMethods ProfMethods { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operation">Type of transfer.</param>
        /// <param name="value">Data aggregator summarizing the results.</param>
        public XfrResultsModel([NotNull] ICoreState coreState, [NotNull] String operation, [NotNull] List<XfrData> value)
        {
            init(coreState.CoreTables.ProfileMethods, operation, value);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operation">Type of transfer.</param>
        /// <param name="value">Data aggregator summarizing the results.</param>
        public XfrResultsModel([NotNull] ProfileMethods methods, [NotNull] String operation, [NotNull] List<XfrData> value)
        {
            init(methods, operation, value);
        }

        /// <summary>
        /// All constructors refer to this method.
        /// </summary>
        private void init([NotNull] ProfileMethods methods, [NotNull] String operation, [NotNull] List<XfrData> value)
        {
            ListBoxItems = new List<ListBoxItem>();
            ProfMethods = methods;
            // This title is built with an empty span; it is replaced after the loop once
            // TransferSpan holds the summed time.
            WindowTitle = RS.DATA_TRANS_TRANSFER_RESULTS("");

            TransferDate = DateTime.Now;
            TransferSpan = new TimeSpan();
            Operation = operation;
            _data = value;

            var tableNames = new SysSortedList<String, bool>();
            DataSet = new DataSet();
            for (int i = 0; i < _data.Count; i++)
            {
                XfrData xfrData = _data[i];
                // TransferSpan starts at zero, so after the loop it is the total of all transfer
                // times.
                TransferSpan += xfrData.TransferTime;
                string displayName = xfrData.DisplayName;
                if (displayName.Length == 0) {
                    displayName = EMPTY_TABLE_NAME;
                }
                // Results with the same display name merge: the flag is ORed, so two entries
                // failing false then true end up true. Both also fill one shared DataTable.
                if (tableNames.ContainsKey(displayName))
                {
                    tableNames[displayName] = tableNames[displayName] || xfrData.AnyFailed;
                }
                else
                {
                    tableNames.Add(displayName, xfrData.AnyFailed);
                }
                AddDataTypeToDataSet(xfrData, displayName, DataSet);
            }

            WindowTitle = RS.DATA_TRANS_TRANSFER_RESULTS(
                DataTransfer.Presenter.XfrResultsPresenter.GetSpanDisplayString(TransferSpan));

            ListBoxItems.Clear();
            // One list box item is built per collected name, carrying the merged failure flag.
            foreach (var pair in tableNames)
            {
                if (pair.Key != null)
                {
                    ListBoxItems.Add(new ListBoxItem(pair.Key, pair.Value));
                }
            }
        }

        /// <summary>
        /// Adds a resultsDataTable to the resultsDataSet.
        /// </summary>
        /// <param name="xfrData">an XfrData</param>
        /// <param name="displayName">Table name resource.</param>
        /// <param name="dataSet">DataSet to add the table to.</param>
        public void AddDataTypeToDataSet([NotNull] XfrData xfrData, [NotNull] string displayName, [NotNull] DataSet dataSet)
        {
            // The table is looked up by name first, so a repeated display name adds rows to the
            // existing table instead of adding a second table of the same name, which DataSet
            // would reject.
            DataTable dataTable = dataSet.Tables[displayName];
            if (dataTable == null)
            {
                dataTable = new DataTable(displayName);

                dataTable.Columns.Add(RS.GLOBAL_PROFILE);
                dataTable.Columns.Add(RS.CODE_COLUMN);
                dataTable.Columns.Add(RS.DATA_XFR_SL_RENAMED);
                dataTable.Columns.Add(RS.DATA_XFR_FILE_SL_STATUS);
                dataTable.Columns.Add(RS.DATA_XFR_SL_DETAIL);
                dataSet.Tables.Add(dataTable);
            }

            // Null entries in AllItems are skipped; each other item becomes at least one row.
            foreach (XfrItem xfrItem in xfrData.AllItems)
            {
                if (xfrItem != null)
                {
                    AddXfrItemToDataTable(xfrItem, dataTable);
                }
            }
        }

        /// <summary>
        /// Adds an XfrItem to the resultsDataTable
        /// </summary>
        /// <param name="table">Table the XfrItem will be added to</param>
        private void AddXfrItemToDataTable([NotNull] XfrItem xfrItem, [NotNull] DataTable table)
        {
            string reason = xfrItem.Reason;

            // Each association appends the associated project label and quoted code, with ": "
            // only when text already precedes it. For example, a reason of Skipped with an
            // associated code of P1 yields Skipped: followed by the label and 'P1', while an empty
            // reason yields just the label and 'P1'.
            if (xfrItem.AssociatedValuation != null)
            {
                if(reason.Length > 0) {
                    reason += ": ";
                }
                reason += RS.DATA_XFR_ASSOCIATED_PROJ + " '" + xfrItem.AssociatedValuation.Code + "'"; //Must be xact
            }

            if (xfrItem.AssociatedXactInfo != null)
            {
                if(reason.Length > 0) {
                    reason += ": ";
                }
                reason += RS.DATA_XFR_ASSOCIATED_PROJ + " '" + xfrItem.AssociatedXactInfo.Code + "'"; //This one's a valuation
            }

            // The profile column is empty when the item has no profile code; otherwise ProfMethods
            // turns the code into its profile name.
            var profileCode = String.IsNullOrEmpty(xfrItem.ProfileCode) ? String.Empty : ProfMethods.GetProfileName(xfrItem.ProfileCode);

            var row = table.NewRow();
            row[RS.GLOBAL_PROFILE] = profileCode;
            // Codes are formatted against the first result's source state, or its target state
            // when that is null, so this relies on _data having at least one entry.
            row[RS.CODE_COLUMN] = xfrItem.DisplayCode(_data[0].SourceXm8State ?? _data[0].TargetXm8State);
            // The renamed column is filled only when the new code differs from the original code.
            row[RS.DATA_XFR_SL_RENAMED] = xfrItem.RenamedCode != xfrItem.Code ? xfrItem.RenamedCode : String.Empty;
            row[RS.DATA_XFR_FILE_SL_STATUS] = XfrData.GetStatusDisplayText(xfrItem.Status);
            row[RS.DATA_XFR_SL_DETAIL] = reason;
            table.Rows.Add(row);

            // Associated items get rows of their own after the parent through this same method, so
            // their own associations are added and recursed the same way.
            if (xfrItem.AssociatedValuation != null)
            {
                AddXfrItemToDataTable(xfrItem.AssociatedValuation, table);
            }

            if (xfrItem.AssociatedXactInfo != null)
            {
                AddXfrItemToDataTable(xfrItem.AssociatedXactInfo, table);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // disposing is true only when called from Dispose(), which then releases the
                // DataSet built in init.
                DataSet.Dispose();
            }
        }
    }
}
