using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Controls;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Microsoft.Win32;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.MP.DataTransfer.Model;
using ListBoxItem = Ixrerio.MP.DataTransfer.Model.ListBoxItem;
using RS = Ixrerio.Data.Res.RS;
using CoreRS = Core.Data.Res.RS;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    /// <summary>
    /// Shows the per-table results of a transfer and can save them as a CSV log through a save
    /// dialog the view opens.
    /// </summary>
    public class XfrResultsPresenter : PresenterDialog<XfrResultsModel>, IDisposable
    {
        /// <summary>
        /// Set by the view; when it is null the Save Log button does nothing.
        /// </summary>
        [CanBeNull]
        public Action ShowSaveDialog;

        [NotNull]
        private ButtonListModel _buttonList;

        [CanBeNull]
        private DataTable _dataGridItems;

        [NotNull]
        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            set { _model.WindowTitle = value; OnChange("WindowTitle"); }
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            set { _buttonList = value; OnChange("ButtonList"); }
        }

        [CanBeNull]
        public DataTable DataGridItems
        {
            get { return _dataGridItems; }
            set { _dataGridItems = value; OnChange("DataGridItems"); }
        }

        [NotNull]
        public List<ListBoxItem> ListBoxItems
        {
            get { return _model.ListBoxItems; }
        }


        /// <summary>The data transfer operation that occurred - either Send or Receive.</summary>
        /// <value>The operation.</value>
        [NotNull]
        internal string Operation
        {
            get { return _model.Operation; }
            set { _model.Operation = value; }
        }

        /// <summary>The date the data transfer operation began.</summary>
        /// <value>The transfer date.</value>
        [NotNull]
        internal DateTime TransferDate
        {
            get { return _model.TransferDate; }
            set { _model.TransferDate = value; }
        }

        /// <summary>The length of time the data transfer took before completing.</summary>
        /// <value>The transfer span.</value>
        [NotNull]
        internal TimeSpan TransferSpan
        {
            get { return _model.TransferSpan; }
            set { _model.TransferSpan = value; }
        }

        /// <summary>
        /// Gets the data set of data that was transferred to/from online.
        /// </summary>
        /// <value>The data set.</value>
        [NotNull]
        internal  DataSet DataSet
        {
            get { return _model.DataSet; }
        }


        /// <summary>
        /// The Profile Methods of the user who ran the data transfer.
        /// </summary>
        [NotNull]
        internal ProfileMethods ProfMethods
        {
            get { return _model.ProfMethods; }
        }

        [NotNull]
        private SaveFileDialog _saveFileDialog;

        [NotNull]
        public SaveFileDialog SaveFileDialog
        {
            get { return _saveFileDialog; }
            private set { _saveFileDialog = value; }
        }

        public XfrResultsPresenter([NotNull] XfrResultsModel model) : base(model)
        {
            // The default file name embeds the transfer date in sortable form, for example
            // "DataTransfer_" followed by that date, and the folder falls back to the current
            // directory when the personal folder path is null.
            SaveFileDialog = new SaveFileDialog
                                 {
                                     Title = RS.SAVE_TRANSFER_RESULTS,
                                     FileName = "DataTransfer_" + SysFormat.DateTimeSortable(TransferDate),
                                     InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal) ?? Environment.CurrentDirectory, Paths.ProductDirName),
                                     DefaultExt = ".csv",
                                     Filter = @"Comma Separated Value|*.csv|All Files|*.*",
                                     FilterIndex = 1,
                                     AddExtension = true,
                                     OverwritePrompt = true,
                                 };
            // The file is written inside the FileOk handler, so it runs only after the user
            // confirms a name and any overwrite prompt; CleanUpMemory unhooks it.
            SaveFileDialog.FileOk += OnSaveFileDialogOnFileOk;


            #region Buttons

            _buttonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };

            _buttonList.CreateButton(new ButtonController(true, RS.GENERIC_SAVE_LOG_BUTTON, SaveLogClick, true, null));
            _buttonList.CreateButton(new ButtonController(true, RS.GENERIC_CLOSE_BUTTON, CloseWindow, true, null));
            #endregion

            OnChange("ButtonList");
        }

        public override void Initialized()
        {
            // nothing
        }

        public override void CleanUpMemory()
        {
            SaveFileDialog.FileOk -= OnSaveFileDialogOnFileOk;

            base.CleanUpMemory();
        }


       /// <summary>Converts all lines that need to be converted and returns them in a list of strings</summary>
        /// <returns>List of lines to output to report</returns>
        [NotNull]
        internal List<string> GetAllLines()
        {
            // First we want to build up the header for the report.
            string entireLine = "\"" + Operation + "\"";
            entireLine += ",\"" + TransferDate + "\"";
            entireLine += ",\"" + GetSpanDisplayString(TransferSpan) + "\"";

            var linesOut = new List<string> { entireLine, string.Empty };

            // Now the headers are added.
            if (ListBoxItems.Count > 0)
            {
                entireLine = "\"" + string.Empty + "\"";  // The first column for the header will be empty.

                // Get the headers
                for (int item = 0; item < DataSet.Tables[0].Columns.Count; item++)
                {
                    string headerInfo = DataSet.Tables[0].Columns[item].ColumnName;
                    entireLine += ",\"" + headerInfo + "\"";
                }

                linesOut.Add(entireLine);
            }
               
            // Write the subsequent lines
            foreach (ListBoxItem item in ListBoxItems)
            {
                DataTable tempTable = DataSet.Tables[item.TableName];

                foreach (DataRow dataRow in tempTable.Rows)
                {
                    // Each row starts with the list item's text as the first column, matching the
                    // empty first header cell.
                    entireLine = "\"" + item + "\"";

                    for (int i = 0; i < tempTable.Columns.Count; i++)
                    {
                        // Values are wrapped in quotes but embedded quotes are not doubled.
                        entireLine += ",\"" + dataRow[i] + "\"";
                    }

                    linesOut.Add(entireLine);
                }
            }

            return linesOut;
        }



        /// <summary>Converts the TimeSpan object into a more 'friendly' and readable text format.</summary>
        /// <param name="span">The TimeSpan you want to convert into a readbale format.</param>
        /// <returns>The TimeSpan you want to convert into a readable text format.</returns>
        [NotNull]
        internal static string GetSpanDisplayString([NotNull] TimeSpan span)
        {
            // The largest nonzero unit is chosen and the total is shown in it with two decimals,
            // for example 90 minutes gives "1.50" hours and 45 seconds gives "45.00" seconds.
            if (span.Days > 0)
            {
                return string.Format("{0:F2} {1}", span.TotalDays, CoreRS.XACTNET_DAYS);
            }

            if (span.Hours > 0)
            {
                return string.Format("{0:F2} {1}", span.TotalHours, CoreRS.XACTNET_HOURS);
            }

            if (span.Minutes > 0)
            {
                return string.Format("{0:F2} {1}", span.TotalMinutes, CoreRS.XACTNET_MINUTES);
            }

            return string.Format("{0:F2} {1}", span.TotalSeconds, CoreRS.XACTNET_SECONDS);
        }

        internal void OnSaveFileDialogOnFileOk(object sender, CancelEventArgs e)
        {
            if (SaveFileDialog.FileName != null)
            {
                File.WriteAllLines(SaveFileDialog.FileName, GetAllLines().ToArray());
            }
        }


        /// <summary>
        /// Handler for Save Log button clicked
        /// </summary>
        internal void SaveLogClick()
        {
            if (ShowSaveDialog != null)
            {
                ShowSaveDialog();
            }
        }

        /// <summary>Occurs when the user selects the different list box items.</summary>
        /// <param name="selectedItem">The table used to create the new list box items that was selected.</param>
        public void SelectedIndexChanged([NotNull] object selectedItem)
        {
            // The selected item must be a ListBoxItem whose table exists in DataSet; otherwise the
            // cast or the lookup fails.
            DataGridItems = DataSet.Tables[((ListBoxItem)selectedItem).TableName];
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the table currently shown in the grid is disposed; the DataSet itself stays
            // with the model.
            if (disposing && _dataGridItems != null)
            {
                _dataGridItems.Dispose();
            }
        }

        #endregion
    }
}
