/*
 * Shows the QuickBooks company entries kept in one profile-data record, lets the user add,
 * duplicate, edit and delete them, and reports which one was picked with OK. The caller constructs
 * the form, calls Initialize with list flags and a name to preselect, then shows it. Initialize
 * builds the one-column list, and the form's Load event then runs LoadData. LoadData takes a write
 * lock on the QuickBooks setup record, copies it into an in-memory companies document (or adds an
 * empty record when none exists) and fills the grid. Each confirmed add, edit or delete changes
 * that document, writes the whole record back and refills the grid, and closing the form calls
 * Unlock on the record.
 */
namespace Ixrerio.UI.ThirdParty
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    using Core.UI;
    using Core.UI.WinForms;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;
    using Ixrerio.UI.WinForms;

    public class QBCompaniesSL : Xm8SmartListDialog
    {
        /// <summary>
        /// Created in CreateSL, so it is null until Initialize has run.
        /// </summary>
        private SmartList3 _smartList;
        /// <summary>
        /// Created in LoadData and changed by every handler; until the Load event has fired it is
        /// null.
        /// </summary>
        private QBCompaniesDoc _companiesDoc;

        private System.ComponentModel.IContainer components = null;

        #region Constructors

        public QBCompaniesSL()
            : base(DialogIDEnum.QBCompaniesSL)
        {
            this.InitializeComponent();

            base.ReplaceLanguage();
        }

        #endregion

        #region Member fields

        /// <summary>
        /// Holds the name to preselect, which Initialize sets, until an OK click overwrites it. If
        /// the user cancels, it still holds the name passed in.
        /// </summary>
        private string _selectedCompany;
        
        #endregion
        
        #region Public methods

        /// <summary>
        /// Must be called before the form is shown, because the Load handler fills _smartList. The
        /// stored name only takes effect when LoadData fills the grid.
        /// </summary>
        public void Initialize(SmartListModel.SLFlags flags, string selectedCompany, IXm8State xm8State)
        {
            base.Initialize(xm8State);

            _selectedCompany = selectedCompany;

            this.CreateSL(flags);
        }

        #endregion

        #region Implementation

        #region Display management

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QBCompaniesSL";
            this.Text = "Select a QuickBooks Company";
            this.Closed += new System.EventHandler(this.QBCompaniesSL_Closed);
            this.Load += new System.EventHandler(this.QBCompaniesSL_Load);
        }

        #endregion

        #region Methods

        public string SelectedCompany
        {
            get
            {
                return _selectedCompany;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Write-only and it dereferences _smartList, so set it only after Initialize.
        /// </summary>
        public bool HideOkCancel
        {
            set
            {
                _smartList.ButtonList.IsVisibleOKButton = !value;
                _smartList.ButtonList.IsVisibleCancelButton = !value;
            }
        }

        #endregion

        #region SmartList methods

        private void CreateSL(SmartListModel.SLFlags flags)
        {
            // A single string column, 160 wide, holding the company name.
            Core.UI.WinForms.SmartListColumn[] columns ={
                  new Core.UI.WinForms.SmartListColumn("CompanyName", RS.XM_UI_QB_COMP_SL_COMP_NAME, 160, Core.UI.WinForms.DataType.String, true),
                  };

            // Column 0, the name, is the row key, which is why FillSL preselects with one-element
            // arrays that hold a name.
            int[] keys = { 0 };

            // Here we create the SmartList
            _smartList = new SmartList3();
            _smartList.UseNewMenuStrips = true;
            _smartList.Initialize(this.CoreState, SmartListIDEnum.XM8QBCompaniesID);

            _smartList.Columns = columns;

            _smartList.RemoveFromButtons(ButtonEnum.GotoButton);

            _smartList.RemoveFromOptions(OptionEnum.PrintSmartList, OptionEnum.FilterOption, OptionEnum.ColumnFilterOption);

            // The caller's flags are OR'd onto the list's existing flags together with the
            // subsystem flag.
            _smartList.Flags = _smartList.Flags | flags | SmartListModel.SLFlags.COREUI_IS_SUBSYSTEM;
            _smartList.SLEditButtonClick += new EventHandler(this._smartList_SLEditButtonClick);
            _smartList.SLAddButtonClick += new System.EventHandler(this._smartList_SLAddButtonClick);
            _smartList.SLOkButtonClick += new System.EventHandler(this._smartList_SLOkButtonClick);
            _smartList.SLDeleteButtonClick += new System.EventHandler(this._smartList_SLDeleteButtonClick);
            _smartList.SLDuplicateMenuClick += new System.EventHandler(this._smartList_SLDuplicateMenuClick);
            _smartList.Keys = keys;
            _smartList.InitForm(true);
            // No data is loaded yet at this point; LoadData later clears the table and refills it.
            _smartList.FillTable();

            // Next step, Add the SmartList to the main legend
            this.Add(_smartList, 0, RS.XM_UI_QB_COMP_SL_QB_COMPANIES);
            this.InitForm();
        }

        private void LoadData()
        {
            String[] values;

            // If the write lock fails, setting DialogResult during Load closes the modal form with
            // Cancel and _companiesDoc stays null.
            if (! this.Xm8State.Xm8Tables.ProfileData.Lock(ProfileDataTypes.QuickBooksSetup, LockTypeEnum.Write, null, out values))
            {
                MessageBoxOld.SeriousError(this, RS.XM_UI_QB_COMP_SL_SETUP_DATA_LOCKED);
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            _companiesDoc = new QBCompaniesDoc();

            XactDoc currentSetup;

            // When a record is found, Assign copies it into the new document. Otherwise the empty
            // document is stored, so later Update calls have a record to write.
            if (this.Xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.QuickBooksSetup, out currentSetup)) // Add the row if it wasn't found
            {
                _companiesDoc.Assign(currentSetup);
            }
            else
            {
                this.Xm8State.Xm8Tables.ProfileData.Add(ProfileDataTypes.QuickBooksSetup, _companiesDoc);
            }

            this.FillSL(_companiesDoc, _selectedCompany);
        }

        private void FillSL(QBCompaniesDoc companiesDoc, string selectedCompany)
        {
            // Rebuilds every row from the document in GetFirst/GetNext order, so the grid always
            // mirrors _companiesDoc.
            _smartList.Clear();

            QBCompanyDoc companyDoc;

            bool found = companiesDoc.GetFirst(out companyDoc);
            while (found)
            {
                DataRow row = _smartList.NewRow();
                row["CompanyName"] = companyDoc.Name;

                _smartList.AddRow(row);

                found = companiesDoc.GetNext(ref companyDoc);
            }

            // A null or empty name leaves nothing selected, as happens after a delete.
            if (!String.IsNullOrEmpty(selectedCompany))
            {
                List<object[]> list = new List<object[]>(1);

                list.Add(new object[] { selectedCompany });

                _smartList.SelectedKeys = list;
                _smartList.Grid.Refresh();
            }
        }

        private void SaveCompanies()
        {
            // Writes the whole document. On failure only an error is shown, and the in-memory
            // change stays in the grid.
            if (! this.Xm8State.Xm8Tables.ProfileData.Update(ProfileDataTypes.QuickBooksSetup, _companiesDoc))
            {
                MessageBoxOld.SeriousError(this, RS.XM_UI_QB_COMP_SL_DB_ERROR_ON_SAVE);
            }
        }

        /// <summary>
        /// With duplicate true, the named entry is copied. Otherwise a blank entry is used. Either
        /// one joins the document only if the form returns OK.
        /// </summary>
        private void AddCompany(String name, Boolean duplicate)
        {
            QBCompanyDoc newCompanyDoc;

            if (duplicate)
            {
                // When the named entry is missing, an error naming it is shown and nothing is
                // added.
                if (! _companiesDoc.Get(name, out newCompanyDoc))
                {
                    MessageBoxOld.SeriousError(this, RS.XM_UI_QB_COMP_SL_ERROR_DUP(name));
                    return;
                }

                newCompanyDoc = new QBCompanyDoc(newCompanyDoc);
            }
            else
            {
                newCompanyDoc = new QBCompanyDoc();
            }

            using (QBCompanyForm dialog = new QBCompanyForm())
            {
                // The form receives the names of all current entries.
                dialog.Initialize(newCompanyDoc, _companiesDoc.GetAllNames(), duplicate, false, this.Xm8State);
   
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _companiesDoc.Add(newCompanyDoc);

                    this.SaveCompanies();
                    this.FillSL(_companiesDoc, newCompanyDoc.Name);
                }
            }
        }

        #endregion

        #region Event handlers

        private void _smartList_SLEditButtonClick(object sender, System.EventArgs e)
        {
            QBCompanyDoc oldCompanyDoc;

            // Only the first selected row is edited.
            DataRow row = _smartList.GetSelectedRows()[0];
            _companiesDoc.Get((String)row["CompanyName"], out oldCompanyDoc);

            // The form edits a copy, so Cancel leaves the stored entry untouched.
            QBCompanyDoc tmpCompanyDoc = new QBCompanyDoc(oldCompanyDoc);

            List<String> names = _companiesDoc.GetAllNames();
            String oldName = oldCompanyDoc.Name;
            // The list passed to the form holds only the other entries' names.
            names.Remove(oldName);

            using (QBCompanyForm dialog = new QBCompanyForm())
            {
                dialog.Initialize(tmpCompanyDoc, names, false, false, this.Xm8State);

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Removing by the old name before adding makes a rename replace the entry. For
                    // example, renaming "A" to "B" removes "A" and adds "B", so both never
                    // coexist.
                    _companiesDoc.Remove(oldName);
                    _companiesDoc.Add(tmpCompanyDoc);

                    this.SaveCompanies();
                    this.FillSL(_companiesDoc, tmpCompanyDoc.Name);
                }
            }
        }

        private void _smartList_SLAddButtonClick(object sender, System.EventArgs e)
        {
            this.AddCompany("", false);
        }

        private void _smartList_SLDuplicateMenuClick(object sender, System.EventArgs e)
        {
            this.AddCompany((String)_smartList.GetSelectedRows()[0]["CompanyName"], true);
        }

        /// <summary>
        /// Takes the first selected row's name, or "" when nothing is selected.
        /// </summary>
        private void _smartList_SLOkButtonClick(object sender, System.EventArgs e)
        {
            DataRow[] rows = _smartList.GetSelectedRows();

            if (rows != null && rows.Length > 0)
            {
                _selectedCompany = (String) rows[0]["CompanyName"];
            }
            else
            {
                _selectedCompany = "";
            }
        }

        private void _smartList_SLDeleteButtonClick(object sender, System.EventArgs e)
        {
            // Deletes the first selected row with no confirmation, saves the document, then
            // refills the grid with no selection.
            _companiesDoc.Remove((String)_smartList.GetSelectedRows()[0]["CompanyName"]);

            this.SaveCompanies();
            this.FillSL(_companiesDoc, null);
        }

        private void QBCompaniesSL_Closed(object sender, System.EventArgs e)
        {
            // Releases the write lock taken in LoadData.
            this.Xm8State.Xm8Tables.ProfileData.Unlock(ProfileDataTypes.QuickBooksSetup);
        }

        private void QBCompaniesSL_Load(object sender, System.EventArgs e)
        {
            this.LoadData();
        }

        #endregion

        #endregion
    }
}
