/*
 * Shows a read-only pick list of customer items, each with an id and a name, and reports the id of
 * the row the user confirms with OK. After construction, Initialize must be called: it stores the
 * items document and runs the base setup. It then builds a two-column DataTable from the document
 * and wraps it in a smart list grid keyed on id. Finally it lets the base form finish. The OK
 * handler copies the first selected row's id into the field that SelectedCustomerID returns, and
 * the form's Load event moves focus to the current list's grid.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid.Columns;
using Ixrerio.UI.WinForms;
using Ixrerio.Busi.EstimateData;



#endregion

namespace Ixrerio.UI.ThirdParty
{
    public class JobViewCustomerSL : Xm8SmartListDialog
    {
        #region Constants
        const string COL_ID = "id";
        const string COL_NAME = "name";
        #endregion

        #region Private Members
        private Core.UI.WinForms.SmartList3 _smartList;
        private DataTable _dataCache;
        private Core.Data.ThirdPartyApps.JVItemsDoc _customersDoc;
        /// <summary>
        /// Stays null until the OK handler runs; it becomes an empty string when OK is clicked with
        /// no row selected.
        /// </summary>
        private string _idRet;
        private System.ComponentModel.Container components;
        #endregion

        #region Constructors
        public JobViewCustomerSL():base(Core.Data.DialogIDEnum.JobViewSLDI)
        {
            this.InitializeComponent();
            this.ReplaceLanguage();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The document must be stored before AddSmartList reads it, base.Initialize runs before
        /// the list is built, and base.InitForm runs only after the list has been added to the
        /// dialog.
        /// </summary>
        public void Initialize(Core.Data.ThirdPartyApps.JVItemsDoc customersDoc, Ixrerio.Interface.ITables.IXm8State xm8State) 
        {
            this._customersDoc = customersDoc;
            
            base.Initialize(xm8State);

            AddSmartList();

            base.InitForm();
        }
        #endregion

        #region Protected Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The order is fixed: the columns must exist before rows are added, and the filled table
        /// is what CreateSL hands to the new smart list.
        /// </summary>
        private void AddSmartList()
        {
            DefineCache();
            FillCache();
            CreateSL();
        }
        private void DefineCache()
        {
            _dataCache = new DataTable();

            _dataCache.Columns.Add(COL_ID);
            _dataCache.Columns.Add(COL_NAME);
        }
        /// <summary>
        /// Values are written by position, so column 0 receives ID and column 1 receives Name,
        /// matching the order DefineCache adds them.
        /// </summary>
        private void FillCache() 
        {
            DataRow row;

            foreach (Core.Data.ThirdPartyApps.JVItemDoc custDoc in this._customersDoc)
            {
                row = _dataCache.NewRow();
                row[0] = custDoc.ID;
                row[1] = custDoc.Name;
                _dataCache.Rows.Add(row);
            }
            
            // On the first call from Initialize, _smartList is still null, so this branch only
            // rebinds a grid that already exists.
            if (_smartList != null && _smartList.Grid != null && _smartList.Grid.DataTable != null)
            {
                _smartList.Grid.DataTable = this._dataCache;
            }

        }
        private void CreateSL()
        {
            Core.UI.WinForms.SmartListColumn[] columns1 = new Core.UI.WinForms.SmartListColumn[]
            {
                new Core.UI.WinForms.SmartListColumn(COL_ID, Ixrerio.Data.Res.RS.JOB_VIEW_SL_ID, 50 , Core.UI.WinForms.DataType.String, true),
                new Core.UI.WinForms.SmartListColumn(COL_NAME, Ixrerio.Data.Res.RS.JOB_VIEW_SL_NAME, 250 , Core.UI.WinForms.DataType.String, false )
            };

            Core.UI.Extended.SLColumnView columnView = new Core.UI.Extended.SLColumnView(true);

            foreach (Core.UI.WinForms.SmartListColumn col1 in columns1)
            {
                columnView.AddColumn(col1.FieldName,
                    col1.DisplayName, col1.Width, col1.ColumnStyles, System.Drawing.Color.Empty);
            }


            // Because id is the only key field, selecting rows by key, as SetPosition does,
            // matches on the id column.
            columnView.KeyFields = new string[] { COL_ID };

            _smartList = new Core.UI.WinForms.SmartList3();
            _smartList.UseNewMenuStrips = true;
            _smartList.Initialize(this.CoreState, Core.UI.WinForms.SmartListIDEnum.Xm8JobViewCustomersID, _dataCache);
            // Removing the New button keeps the user from adding entries; the list only offers the
            // rows taken from the document.
            _smartList.RemoveFromButtons(new Core.UI.WinForms.ButtonEnum[] { Core.UI.WinForms.ButtonEnum.NewButton });

            Core.UI.WinForms.OptionEnum[] remove = new Core.UI.WinForms.OptionEnum[]
            {
                Core.UI.WinForms.OptionEnum.RECALC,
                Core.UI.WinForms.OptionEnum.Refresh,
                Core.UI.WinForms.OptionEnum.ResetToSLDefaults,
                Core.UI.WinForms.OptionEnum.SAVE_COL,

            };

            _smartList.RemoveFromOptions(remove);
            // The read-only flag is OR-ed in, so any flags Initialize already set are kept.
            _smartList.Flags |= Core.MP.Model.SmartListModel.SLFlags.SL_READ_ONLY;
            _smartList.ColumnView = columnView;

            _smartList.ControlGroups = new Core.UI.WinForms.ControlGroupEnum[] { Core.UI.WinForms.ControlGroupEnum.READ_ONLY };
            // OK starts disabled, and the selection handler is attached before FillTable loads the
            // rows.
            _smartList.OKButtonEnabled = false;

            _smartList.SLOkButtonClick += new EventHandler(_smartList_SLOkButtonClick);

            _smartList.FillTable();
            _smartList.Grid.BehaviorFlags = DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.ColumnFilter |
                                         DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.RowSelect |
                                         DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.ColumnSorting |
                                         DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.ColumnMoving;

            // The list is added to the dialog here, which is the list the Load handler later
            // reaches through CurrentSmartList.
            base.Add(_smartList, 0, "");

        }
        /// <summary>
        /// Translates the code to its display form, wraps it as a one-element key, and selects the
        /// matching row. An empty string leaves the current selection as it is.
        /// </summary>
        private void SetPosition(string realAct)
        {
            if (realAct.Length > 0)
            {
                string displayAct = ((Core.Interface.ITables.Translator)this.Xm8State.Translator).ActCodeToDisplay(realAct);

                List<object[]> Keys = new List<object[]>(1);
                Keys.Add(new string[] { displayAct });
                _smartList.SelectedKeys = Keys;
                _smartList.Grid.Refresh();
            }
        }
        #endregion

        #region Public Properties

        public string SelectedCustomerID 
        {
            get { return this._idRet; }
        }
        #endregion

        #region Events Handlers

        private void _smartList_SLOkButtonClick(object sender, EventArgs e)
        {
            // The handler detaches itself first, so later OK clicks on the same list no longer
            // change the stored id.
            _smartList.SLOkButtonClick -= new EventHandler(_smartList_SLOkButtonClick);

            DataRow[] rows = _smartList.GetSelectedRows();

            if (rows.Length == 0)
            {
                _idRet = string.Empty;
                return;
            }

            // Only the first selected row counts, and column 0 holds the id written by FillCache.
            DataRow row = rows[0];

            _idRet = ((string)row[0]);

        }
        private void ActivitySL_Load(object sender, EventArgs e)
        {
            base.CurrentSmartList.Grid.Focus();
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {

            this.SuspendLayout();
            // 
            // JobViewCustomerSL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(312, 266);
            this.Name = "JobViewCustomerSL";
            this.Text = "JobView Customer List";
            this.Load += new System.EventHandler(this.ActivitySL_Load);
            this.ResumeLayout(false);

        }
        #endregion
   }
}
