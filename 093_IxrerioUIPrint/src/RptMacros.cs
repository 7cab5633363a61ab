/*
 * Runs a dialog that builds or edits a report macro: a named, described, ordered list of reports,
 * custom document templates and external files, stored in the estimate's profile data. A caller
 * constructs the form and then calls one of the Initialize overloads. That sets up the category
 * combo, fills the available list from filtered template items or the custom document table, and,
 * when editing, fills the selected list from the stored macro. Add, Remove, Clear, Up, Down and
 * Add File change the two backing lists _availableReports and _selectedReports, then repaint the
 * list boxes from them. OK turns the selected list into a '?'-separated string of '|' fields and
 * adds or updates the profile record; ReadMacroList parses that format back.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Ixrerio.Data.Res;
using Core.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Core.Rpt.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.UI.Print
    {
    public class RptMacros : Xm8Form
        {
        #region Member Variables

        /// <summary>
        /// True while a list box is being refilled, so the handlers that check it ignore the
        /// selection and value events raised by clearing and re-adding items.
        /// </summary>
        bool _settingDataSource = false;
        /// <summary>
        /// Holds the serialized macro list that SaveMacro passes to the profile data Add or Update
        /// call.
        /// </summary>
        TextDoc _txtDoc = null;
        /// <summary>
        /// Set by the edit overload of Initialize; it makes SaveMacro update the existing record
        /// and skip the duplicate-name check when the name is unchanged.
        /// </summary>
        bool _editMode = false;
        /// <summary>
        /// Code of the macro being edited; SaveMacro passes it to Update as the key of the record
        /// to replace, so the name box can hold a new name.
        /// </summary>
        string _origCode = null;
        /// <summary>
        /// Private copy of the caller's template selection items; FillTemplateReports filters it
        /// for each category.
        /// </summary>
        List<ReportTemplateSelectionItem> _items = null;
        DataTable _custDocTable = null;
        EstData _estData = null;
        DataView _dataView = null;
        /// <summary>
        /// Template category currently listed; FillReports leaves it unchanged when the custom
        /// document category is chosen.
        /// </summary>
        TemplateTypeEnum _selectedItem = TemplateTypeEnum.Estimate;
        /// <summary>
        /// Backing lists for the two list boxes; every change is made here first, then
        /// FillAvailableReports and FillSelectedReports rebuild the boxes from them.
        /// </summary>
        List<ListBoxEntry> _availableReports = null;
        List<ListBoxEntry> _selectedReports = null;
        /// <summary>
        /// Resource strings used both as column names of _custDocTable and, for the four report
        /// strings, as combo entries that FillReports compares by text to pick a category.
        /// </summary>
        readonly string FILE_NAME = RS.PRINT_UI_RM_NAME;
        readonly string FILE_PATH = RS.PRINT_UI_RM_PATH;
        readonly string PROFILE = RS.PROFILE_CODE;
        readonly string EST_RPTS = RS.PRINT_UI_RM_EST_RPTS;
        readonly string CLM_RPTS = RS.PRINT_UI_RM_CLM_RPTS;
        readonly string ADM_RPTS = RS.PRINT_UI_RM_ADM_RPTS;
        readonly string CST_RPTS = RS.PRINT_UI_FORM_CUSTOM_DOCS;
        /// <summary>
        /// Macro name when editing began; SaveMacro runs the existence check only when the name box
        /// differs from it.
        /// </summary>
        private string _orgRptMacroName = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RptMacros()
            {
            // The designer sets the English texts first; ReplaceLanguage then swaps in localized
            // ones.
            InitializeComponent();

            // Grab a handle on button size now.  If it changes when language is replaced, 
			//  Adjust the size.  In some locales the word 'file' is much longer!
			string t = _btnAddExt.Text;
			// _btnAddExt.Text is captured before the swap so a changed translation can be
			// detected; any difference grows the button from 23 to 33 pixels high so longer text
			// fits.
			ReplaceLanguage();
			if (!_btnAddExt.Text.Equals(t))
				{
				// Not the same; make pushbutton a little taller
				_btnAddExt.Height += 10;
				}

			}

        #endregion

        #region Public Methods

        /// <summary>
        /// Prepares the dialog for a new macro: InitForm creates empty lists, then the title, list
        /// boxes and button states are set; the selected list starts empty, so OK and Clear start
        /// disabled.
        /// </summary>
        public void Initialize(List<ReportTemplateSelectionItem> items, EstData estData)
            {
            InitForm(items, estData);
            _editMode = false;
            this.Text = RS.PRINT_UI_RM_ADD_MACRO;
            FillReports();
            UpdateFinishButton();
            UpdateClearButton();
            }

        /// <summary>
        /// Prepares the dialog to edit the stored macro with the given code; the record's
        /// description and document are read from profile data and the document text is parsed into
        /// the selected list.
        /// </summary>
        public void Initialize(List<ReportTemplateSelectionItem> items, EstData estData, string code)
            {
            InitForm(items, estData);
            _editMode = true;
            XactDoc xd = null;
            TextDoc xmlDoc = new TextDoc();
            this.Text = RS.PRINT_UI_RM_EDIT_MACRO;

            // Load _selectedItems and description
            string descript;
            _estData.Xm8Tables.ProfileData.Get(ProfileDataTypes.ReportMacro, code, out descript, out xd);
            if (xd != null)
                {
                // The stored document is copied into a new TextDoc only when one came back; its
                // Text is what ReadMacroList parses.
                xmlDoc.CloneReferenceFrom(xd);
                }
            // Replaces the empty list made by InitForm; FillReports later removes these entries
            // from the available list.
            _selectedReports = ReadMacroList(xmlDoc.Text);
            _tbDescription.Text = descript;
            // Setting the name raises TextChanged, which recomputes the OK button; the same value
            // is kept as the original name for the rename check in SaveMacro.
            _orgRptMacroName = _tbMacroName.Text = code;
            this._origCode = code;
            // Runs after _selectedReports is loaded so RemoveDuplicatesFromAvail can hide reports
            // already in the macro.
            FillReports();
            UpdateFinishButton();
            UpdateClearButton();
            }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes all of the form's controls.
        /// </summary>
        /// <param name="items">The saved list of print selection items.</param>
        /// <param name="estData">The estimate object initialized with the current estimate in context.</param>
        void InitForm(List<ReportTemplateSelectionItem> items, EstData estData)
            {
            Initialize(estData.Xm8State);

            if (items != null)
                {
                // Copies the references into a new list; the entries themselves are shared with
                // the caller.
                ReportTemplateSelectionItem[] array = new ReportTemplateSelectionItem[items.Count];
                items.CopyTo(array);
                _items = new List<ReportTemplateSelectionItem>(array);
                }
            else
                {
                _items = new List<ReportTemplateSelectionItem>();
                }
            _estData = estData;
            // Both lists must exist before the combo selection and name text are set below,
            // because the handlers those raise read them.
            _availableReports = new List<ListBoxEntry>();
            _selectedReports = new List<ListBoxEntry>();
            _btnAdd.Enabled = false;
            _btnRemove.Enabled = false;
            // The estimate category is always offered. Claims is added when TAG or
            // ReportsForClaims is available, admin only when neither is but XT8 is, so at most one
            // of the two appears. Custom documents are added when CST is available.
            _comboReport.Items.Add(EST_RPTS);

            if (Xm8State.IsAvailable(AvailableEnum.TAG) ||
                Xm8State.IsAvailable(AvailableEnum.ReportsForClaims))
                {
                _comboReport.Items.Add(CLM_RPTS);
                }
            else if (Xm8State.IsAvailable(AvailableEnum.XT8))
                {
                _comboReport.Items.Add(ADM_RPTS);
                }

            if (Xm8State.IsAvailable(AvailableEnum.CST))
                {
                _comboReport.Items.Add(CST_RPTS);
                }

            // Selecting the estimate entry raises SelectedIndexChanged, whose handler calls
            // FillReports; the Initialize overloads call FillReports again once their data is set.
            _comboReport.SelectedItem = EST_RPTS;

            _txtDoc = new TextDoc();
            _tbDescription.Text = "";
            // Clearing the name raises TextChanged, and UpdateFinishButton reads
            // _selectedReports.Count, which is why that list is created earlier.
            _tbMacroName.Text = "";
            // Creates the custom document table and starts loading it.
            InitCustDocTbl();

            // ListBoxEntry exposes DisplayMember and ValueMember properties; the boxes show the
            // first and carry the second.
            _listbSelectedReports.DisplayMember = "DisplayMember";
            _listbSelectedReports.ValueMember = "ValueMember";
            _listbAvailableReports.DisplayMember = "DisplayMember";
            _listbAvailableReports.ValueMember = "ValueMember";

            // Prevent custom reports from being added if doc template not available
            if (!Xm8State.IsAvailable(AvailableEnum.CST))
                _btnAddExt.Visible = false;
            }

        /// <summary>
        /// Fills the available and selected report list boxes based on what is (was) selected in the combo box.
        /// </summary>
        private void FillTemplateReports()
            {
            // Clear available list box
            _availableReports.Clear();

            // Set up a filter to filter the list box with
            EstimateReportFilter filter = new EstimateReportFilter();

            // Set the filter based on the selected report type
            switch (_selectedItem)
                {
                // The claims category lists claims, admin and claim report templates.
                case TemplateTypeEnum.ClaimReports:
                    filter.AllowType(_selectedItem);
                    filter.AllowType(TemplateTypeEnum.Admin);
                    filter.AllowType(TemplateTypeEnum.ClaimReport);
                    break;
                // The admin category lists admin and claim report templates.
                case TemplateTypeEnum.Admin:
                    filter.AllowType(_selectedItem);
                    filter.AllowType(TemplateTypeEnum.ClaimReport);
                    break;
                // For estimates the whole filter is replaced by one built from the estimate data,
                // discarding the empty filter made above.
                case TemplateTypeEnum.Estimate:
                    // Setup a filter for the estimate reports
                    filter = PrintLib.GetEstimateReportFilter(_estData, true);
                    break;
                default:
                    // Setup a default type filtering
                    filter.AllowType(_selectedItem);
                    break;
                }

            // Get the template data
            ReportTemplateDataTable dataTable = new ReportTemplateDataTable();
            // Fill the report template data table from the list of template items
            dataTable.Load(PrintLib.GetFilteredItems(_items, filter));

            // Create a dataview with the reportTemplateDataTable
            _dataView = new DataView(dataTable, string.Empty, "Description", DataViewRowState.CurrentRows);
            // Get the currenct culture to use.
            string culture = Report.GetReportCultureName();

            // Fill the available reportListBox with code and description items
            for (int i = 0; i < _dataView.Count; i++)
                {
                // Display code
                string displayCode = _dataView[i].Row["Name"].ToString();

                // Disallow day card reports
                if (displayCode == "DAY_CARD_EVVEZO")
                    continue;

                // Grad the real description used for report id
                string code = _dataView[i].Row["Description"].ToString();
                // Get resources description to dislay on screen
                string description = Report.GetReportDescription(culture, code);
                // Each entry keeps the template name as its value, the description looked up for
                // the current culture as its text, and the raw description code, which
                // CreateMacroList stores and ReadMacroList uses again to look up the text.
                ListBoxEntry entry = new ListBoxEntry(displayCode, description, code);
                _availableReports.Add(entry);
                }
            // Add the TAG report when claim reports are not available
            if ((_selectedItem == TemplateTypeEnum.ClaimReports ||
                    _selectedItem == TemplateTypeEnum.Admin) &&
                    !Xm8State.IsAvailable(AvailableEnum.ReportsForClaims))
                {
                // Without ReportsForClaims, the claims and admin categories get one fixed entry
                // whose value is "TAG" and whose text is looked up from a resource code.
                string code = Report.RESOURCE_CONSTANT + "RES_TOK_9664";
                string description = Report.GetReportDescription(culture, code);
                ListBoxEntry entry = new ListBoxEntry("TAG", description, code);
                _availableReports.Add(entry);
                }

            // Will prevent printing duplicates
            RemoveDuplicatesFromAvail();
            // Update the GUI
            FillAvailableReports();
            FillSelectedReports();
            }

        /// <summary>
        /// Creates the table that holds the custom (word document) items.
        /// </summary>
        private void InitCustDocTbl()
            {
            // Three string columns, each defaulting to "", hold the loaded templates;
            // FillCustomReports reads them by these names and casts each value to string.
            _custDocTable = new DataTable("custDocTable");
            DataColumn FileName = new DataColumn(FILE_NAME);
            FileName.DataType = typeof(string);
            FileName.DefaultValue = "";
            DataColumn FilePath = new DataColumn(FILE_PATH);
            FilePath.DataType = typeof(string);
            FilePath.DefaultValue = "";
            DataColumn Profile = new DataColumn(PROFILE);
            Profile.DataType = typeof(string);
            Profile.DefaultValue = "";

            _custDocTable.Columns.Add(FileName);
            _custDocTable.Columns.Add(FilePath);
            _custDocTable.Columns.Add(Profile);

            // Loading starts right away, so rows may still be missing when the custom category is
            // first shown.
            FillTemplateDocuments();
            }

        /// <summary>
        /// Loads the custom document templates asynchronously.
        /// </summary>
        private void FillTemplateDocuments()
            {
            _custDocTable.Clear();

            var estRN = string.Empty;
            var model = new OfficeTemplate();
            model.Initialize(_estData.Xm8State);
            // The callback fills rows by column position: the code goes to the FILE_NAME column,
            // the description to FILE_PATH and the profile to PROFILE. It does not repaint either
            // list box; the rows are read the next time FillCustomReports runs.
            model.GetTemplateListAsync(estRN, templates =>
                {
                foreach (var template in templates)
                    {
                    var row = _custDocTable.NewRow();
                    var colA = _custDocTable.Columns[0];
                    var colB = _custDocTable.Columns[1];
                    var colC = _custDocTable.Columns[2];
                    row[colA] = template.Code;
                    row[colB] = template.Description;
                    row[colC] = template.Profile;
                    _custDocTable.Rows.Add(row);
                    }
                });
            }

        /// <summary>
        /// Fills the available and selected list boxes with custom (word document) items.
        /// </summary>
        private void FillCustomReports()
            {
            // Clear available list box
            _availableReports.Clear();

            // Each row becomes an entry whose value is the FILE_PATH column, whose text and stored
            // description are the FILE_NAME column, and which carries the profile code, so
            // CreateMacroList writes a third field for it.
            for (int i = 0; i < _custDocTable.Rows.Count; i++)
                {
                string name = (string)_custDocTable.Rows[i][FILE_NAME];
                ListBoxEntry entry = new ListBoxEntry((string)_custDocTable.Rows[i][FILE_PATH],
                 name, name, (string)_custDocTable.Rows[i][PROFILE]);
                _availableReports.Add(entry);
                }

            // Will prevent printing duplicates
            RemoveDuplicatesFromAvail();
            // Update the GUI
            FillAvailableReports();
            FillSelectedReports();
            }

        /// <summary>
        /// Fills the available and selected list boxes based on the what is (was) selected in the combo box.
        /// </summary>
        public void FillReports()
            {
            // The category is chosen by comparing the combo text with the resource strings; text
            // that matches none leaves both lists as they are.
            string comboResult = (string)_comboReport.SelectedItem;
            if (comboResult == EST_RPTS)
                {
                _selectedItem = TemplateTypeEnum.Estimate;
                FillTemplateReports();
                }
            else if (comboResult == CLM_RPTS)
                {
                _selectedItem = TemplateTypeEnum.ClaimReports;
                FillTemplateReports();
                }
            else if (comboResult == ADM_RPTS)
                {
                _selectedItem = TemplateTypeEnum.Admin;
                FillTemplateReports();
                }
            else if (comboResult == CST_RPTS)
                {
                FillCustomReports();
                }
            }

        /// <summary>
        /// Saves the report macro in the ProfileSpec, returns true if it was saved.
        /// </summary>
        /// <returns></returns>
        private bool SaveMacro()
            {
            // When editing, keeping the original name skips the lookup, because the macro's own
            // record would otherwise count as a duplicate; a new name that already exists aborts
            // the save.
            if (_editMode)
                {
                // Compare with the original macro name so two macros can't be combined into one
                if (this._orgRptMacroName != this._tbMacroName.Text && this.DoesNameExist())
                    {
                    return false;
                    }
                }

            // if !_editMode then make sure that it is always a new name
            if (!_editMode)
                {
                // A new macro must always have a name not yet in profile data; DoesNameExist has
                // already warned the user when this returns false.
                if (this.DoesNameExist())
                {
                    return false;
                }
            }

            IProfileData profileData = _estData.Xm8Tables.ProfileData;

            // The serialized list goes into the TextDoc that profile data stores with the record.
            string macroList = CreateMacroList();
            _txtDoc.Text = macroList;
            if (!_editMode)
                {
                profileData.Add(ProfileDataTypes.ReportMacro, _tbMacroName.Text, _tbDescription.Text, _txtDoc);
                }
            else
                {
                // Update is keyed by the original code, so a renamed macro replaces its old record
                // instead of adding a second one.
                profileData.Update(ProfileDataTypes.ReportMacro, this._origCode, _tbMacroName.Text, _tbDescription.Text, _txtDoc);
                }

            return true;
            }

        /// <summary>
        /// Creates a string of question marks separating each report name that has been chosen.
        /// </summary>
        /// <returns></returns>
        private string CreateMacroList()
            {
            // Example: an estimate entry with value EST1 and description RES1, followed by a
            // custom entry with value X, description Doc and profile P, gives
            // "EST1|RES1?X|Doc|P?". Every entry, including the last, ends with '?'.
            StringBuilder strBuilder = new StringBuilder();

            foreach (ListBoxEntry item in _selectedReports)
                {
                // Store the value, the full description and, if set, the profile code
                strBuilder.Append(item.ValueMember + '|' + item.FullDescription);
                if (!String.IsNullOrEmpty(item.ProfileCode))
                    {
                    strBuilder.Append('|' + item.ProfileCode);
                    }
                strBuilder.Append('?');
                }
            return strBuilder.ToString();
            }

        /// <summary>
        /// Parses the macroList of report names.
        /// </summary>
        /// <param name="macroList"></param>
        /// <returns></returns>
        public static List<ListBoxEntry> ReadMacroList(string macroList)
            {
            List<ListBoxEntry> entries = new List<ListBoxEntry>();

            // The trailing '?' written by CreateMacroList leaves an empty last piece; it splits
            // into one field and is skipped by the length check below.
            string[] reportList = macroList.Split('?');

            // Get the currenct culture to use.
            string culture = Report.GetReportCultureName();
            // For "EST1|RES1?X|Doc|P?" this yields two entries, the second with profile code P;
            // the display text is looked up again for the current culture rather than stored.
            foreach (string report in reportList)
                {
                string[] parsedStr = report.Split('|');
                if (parsedStr.Length > 1)
                    {
                    // Need display name also
                    string code = parsedStr[1];
                    string description = Report.GetReportDescription(culture, code);
                    // The first field becomes the entry's value and the second its description
                    // code, matching the ValueMember and FullDescription that CreateMacroList
                    // wrote.
                    ListBoxEntry entry = new ListBoxEntry(parsedStr[0], description, code);
                    if (parsedStr.Length > 2)
                        entry.ProfileCode = parsedStr[2];
                    entries.Add(entry);
                    }
                }
            return entries;
            }

        /// <summary>
        /// Adds a row to the report macro table.
        /// </summary>
        private void AddReport()
            {
            // Moves the highlighted available entry into the macro; callers check first that an
            // item is highlighted.
            _selectedReports.Add((ListBoxEntry)_listbAvailableReports.SelectedItem);
            _availableReports.Remove((ListBoxEntry)_listbAvailableReports.SelectedItem);

            // Update the GUI
            FillAvailableReports();
            FillSelectedReports();

            }

        /// <summary>
        /// Removes reports from the _availableReports list that are already added to the _selectedReports list.
        /// </summary>
        private void RemoveDuplicatesFromAvail()
            {
            // Compares every selected entry with every available one by ValueMember and drops
            // matching available entries.
            for (int i = 0; i < _selectedReports.Count; i++)
                {
                for (int j = 0; j < _availableReports.Count; j++)
                    {
                    ListBoxEntry selectedEntry = _selectedReports[i];
                    ListBoxEntry availableEntry = _availableReports[j];
                    if (selectedEntry.ValueMember.Equals(availableEntry.ValueMember))
                        {
                        _availableReports.Remove(_availableReports[j]);
                        }
                    }
                }
            }

        /// <summary>
        /// Returns true if the name exists, false if it does not.
        /// </summary>
        /// <returns></returns>
        bool DoesNameExist()
            {
            // The lookup uses the current name box text; on a match the user is warned, focus
            // returns to the name box and the caller abandons the save.
            if (_estData.Xm8Tables.ProfileData.Exists(ProfileDataTypes.ReportMacro, _tbMacroName.Text))
                {
                MessageBoxOld.WarningNoParent(RS.PRINT_UI_MACRO_ALREADY_EXISTS(_tbMacroName.Text));
                _tbMacroName.Focus();
                return true;
                }
            return false;
            }

        /// <summary>
        /// Removes a highlighted report from the selected report list and puts it back into the available reports.
        /// </summary>
        private void RemoveReport()
            {
            // Update the selected reports list
            if (_listbSelectedReports.SelectedItem != null)
                {
                // FillReports rebuilds the available list from its source, so a removed report of
                // the current category reappears there. An added external file has no source, so
                // it is simply gone.
                _selectedReports.Remove((ListBoxEntry)_listbSelectedReports.SelectedItem);

                // Refill the reports list
                FillReports();
                }
            }

        /// <summary>
        /// Fills the _availableReports list box with reports that can be printed.
        /// </summary>
        private void FillAvailableReports()
            {
            // Clearing and refilling the box raises selection events, and the flag makes the
            // available list's SelectedValueChanged handler ignore them; BeginUpdate and EndUpdate
            // hold off repainting until all items are in.
            _settingDataSource = true;

            // Clear the items from the list box
            _listbAvailableReports.BeginUpdate();
            _listbAvailableReports.Items.Clear();
            foreach (ListBoxEntry item in _availableReports)
                {
                // Add the new reports
                _listbAvailableReports.Items.Add(item);
                }
            _listbAvailableReports.EndUpdate();

            _settingDataSource = false;
            }

        /// <summary>
        /// Fills the _selectedReports list box with reports that can be printed.
        /// </summary>
        private void FillSelectedReports()
            {
            // Same pattern for the selected list; here the flag is read only by the Enter handler.
            _settingDataSource = true;

            // Clear the items from the list box
            _listbSelectedReports.BeginUpdate();
            _listbSelectedReports.Items.Clear();
            foreach (ListBoxEntry item in _selectedReports)
                {
                // Add the new reports
                _listbSelectedReports.Items.Add(item);
                }
            _listbSelectedReports.EndUpdate();

            _settingDataSource = false;
            }

        /// <summary>
        /// Updates the enabled state for the finish button.
        /// </summary>
        private void UpdateFinishButton()
            {
            // OK needs at least one selected report and a non-empty name; for example, one report
            // and an empty name leaves it disabled.
            _btnFinish.Enabled = _selectedReports.Count > 0 && _tbMacroName.Text.Length > 0;
            }

        private void UpdateClearButton()
            {
            _btnClear.Enabled = _selectedReports.Count > 0;
            }

        private void UpdateAddButton()
            {
            // Called only after Clear, where the selected list is empty, so it disables Add.
            _btnAdd.Enabled = _selectedReports.Count > 0;
            }

        private void UpdateOrderButtons()
            {
            // Up and Down work only with exactly one highlighted entry; Up is off at index 0 and
            // Down at the last index. With three entries and index 2 highlighted, only Up is
            // enabled.
            var selectedItemsCount = _listbSelectedReports.SelectedItems.Count;
            var selectedItem = _listbSelectedReports.SelectedIndex;
            var enableThem = selectedItemsCount == 1;
            _btnUp.Enabled =  enableThem &&  (selectedItem > 0);
            _btnDown.Enabled = enableThem && (selectedItem < _listbSelectedReports.Items.Count - 1);
            }

        #endregion

        #region Event Handlers

        private void _btnAdd_Click(object sender, EventArgs e)
            {
            if (_listbAvailableReports.SelectedItem != null)
                {
                // The index is taken before the move so the entry above the moved one can be
                // highlighted afterward: adding index 3 highlights the new index 2, while adding
                // index 0 gives -1 and highlights nothing.
                var idxAvailable = _listbAvailableReports.SelectedIndex - 1; // - 1 to select above if possible
                AddReport();

                // All move buttons are turned off; highlighting an item below raises
                // SelectedValueChanged, which turns Add back on.
                _btnAdd.Enabled = false;
                _btnRemove.Enabled = false;
                _btnUp.Enabled = false;
                _btnDown.Enabled = false;

                _listbAvailableReports.Focus();
                var count = _listbAvailableReports.Items.Count;
                if (count > 0 && count > idxAvailable && idxAvailable >= 0)
                    _listbAvailableReports.SelectedItem = _listbAvailableReports.Items[idxAvailable];

                UpdateFinishButton();
                UpdateClearButton();
                }
            }

        private void _btnRemove_Click(object sender, EventArgs e)
            {
            if (_listbSelectedReports.Items.Count > 0 && _listbSelectedReports.SelectedItem != null)
                {
                // RemoveReport refills the selected box, so the index is saved first. Removing
                // index 0 gives -1, which is raised to 0 so the new first entry is highlighted.
                var idxSelected = _listbSelectedReports.SelectedIndex - 1; // - 1 to select above if possible
                RemoveReport();

                _btnRemove.Enabled = false;
                _btnAdd.Enabled = false;

                _listbSelectedReports.Focus();

                var count = _listbSelectedReports.Items.Count;
                // Nothing is highlighted when the list became empty or the saved index is past its
                // end.
                if (count > 0 && count > idxSelected)
                    {
                    if (idxSelected < 0)
                        idxSelected = 0;
                    _listbSelectedReports.SelectedIndex = idxSelected;
                    }

                UpdateFinishButton();
                UpdateClearButton();
                }
            }

        /// <summary>
        /// When focus arrives, the first entry is highlighted if nothing is, so Add can be used at
        /// once from the keyboard.
        /// </summary>
        private void _listbAvailableReports_Enter(object sender, EventArgs e)
            {
            if (_listbAvailableReports.Items.Count > 0)
                {
                // Don't select an item from the list box if something is already selected
                if (_listbAvailableReports.SelectedIndices.Count == 0)
                    _listbAvailableReports.SelectedIndex = 0;

                _btnAdd.Enabled = true;
                }
            else
                _btnAdd.Enabled = false;
            }

        private void _listbAvailableReports_SelectedValueChanged(object sender, EventArgs e)
            {
            // Events raised during a refill are ignored; otherwise Add follows whether an item is
            // highlighted.
            if (!_settingDataSource)
                {
                if (_listbAvailableReports.Items.Count > 0 && _listbAvailableReports.SelectedItem != null)
                    _btnAdd.Enabled = true;
                else
                    _btnAdd.Enabled = false;
                }
            }

        private void _listbSelectedReports_Enter(object sender, EventArgs e)
            {
            // Remove is enabled on focus whenever the selected list has entries, even before one
            // is highlighted.
            if (!_settingDataSource)
                {
                if (_listbSelectedReports.Items.Count > 0)
                    _btnRemove.Enabled = true;
                else
                    _btnRemove.Enabled = false;
                }
            }

        private void _listbSelectedReports_SelectedValueChanged(object sender, EventArgs e)
            {
            // Remove follows the highlight, and the order buttons are recomputed for the new
            // index.
            _btnRemove.Enabled = _listbSelectedReports.Items.Count > 0 && _listbSelectedReports.SelectedItem != null;
            UpdateOrderButtons();
            }

        private void _btnClear_Click(object sender, EventArgs e)
            {
            // Emptying the macro and running FillReports returns every report of the current
            // category to the available list; added external files are dropped.
            _selectedReports.Clear();
            FillReports();
            UpdateFinishButton();
            UpdateClearButton();
            UpdateAddButton();
            UpdateOrderButtons();
            }

        private void _btnFinish_Click(object sender, EventArgs e)
            {
            // The dialog stays open when the name check fails, so the user can change the name.
            if (SaveMacro())
                Close();
            }

        private void _tbMacroName_TextChanged(object sender, EventArgs e)
            {
            UpdateFinishButton();
            }

        private void _comboReport_SelectedIndexChanged(object sender, EventArgs e)
            {
            FillReports();
            }

        private void _btnUp_Click(object sender, EventArgs e)
            {
            // Swaps the highlighted entry with the one above it in the backing list, repaints, and
            // highlights the moved entry: index 2 swaps with 1 and index 1 ends up highlighted. It
            // relies on UpdateOrderButtons keeping Up disabled at index 0.
            var itemIxd = _listbSelectedReports.SelectedIndex;
            var select = _selectedReports[itemIxd];
            var prior = _selectedReports[itemIxd - 1];
            _selectedReports[itemIxd] = prior;
            _selectedReports[itemIxd - 1] = select;
            FillSelectedReports();
            _listbSelectedReports.SelectedIndex = itemIxd - 1;
            }

        private void _btnDown_Click(object sender, EventArgs e)
            {
            // Mirror of Up; Down is disabled on the last entry, so index + 1 stays in range.
            var itemIxd = _listbSelectedReports.SelectedIndex;
            var select = _selectedReports[itemIxd];
            var next = _selectedReports[itemIxd + 1];
            _selectedReports[itemIxd] = next;
            _selectedReports[itemIxd + 1] = select;
            FillSelectedReports();
            _listbSelectedReports.SelectedIndex = itemIxd + 1;
            }
        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label _lblMacroName;
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Label _lblReportType;
        private System.Windows.Forms.Label _lblAvailReports;
        private System.Windows.Forms.Label _lblSelectedReports;
        private System.Windows.Forms.Button _btnAdd;
        private System.Windows.Forms.Button _btnRemove;
        private System.Windows.Forms.Button _btnClear;
        private System.Windows.Forms.ListBox _listbAvailableReports;
        private System.Windows.Forms.ListBox _listbSelectedReports;
        private Core.UI.ValidatorTextBox _tbMacroName;
        private Core.UI.ValidatorTextBox _tbDescription;
        private System.Windows.Forms.Button _btnFinish;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.ComboBox _comboReport;
        private System.Windows.Forms.Button _btnUp;
        private System.Windows.Forms.Button _btnDown;
        private System.Windows.Forms.Button _btnAddExt;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            this._lblMacroName = new System.Windows.Forms.Label();
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblReportType = new System.Windows.Forms.Label();
            this._lblAvailReports = new System.Windows.Forms.Label();
            this._lblSelectedReports = new System.Windows.Forms.Label();
            this._btnAdd = new System.Windows.Forms.Button();
            this._btnRemove = new System.Windows.Forms.Button();
            this._btnClear = new System.Windows.Forms.Button();
            this._listbAvailableReports = new System.Windows.Forms.ListBox();
            this._listbSelectedReports = new System.Windows.Forms.ListBox();
            this._comboReport = new System.Windows.Forms.ComboBox();
            this._tbMacroName = new Core.UI.ValidatorTextBox();
            this._tbDescription = new Core.UI.ValidatorTextBox();
            this._btnFinish = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnUp = new System.Windows.Forms.Button();
            this._btnDown = new System.Windows.Forms.Button();
            this._btnAddExt = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblMacroName
            // 
            this._lblMacroName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblMacroName.Location = new System.Drawing.Point(18, 14);
            this._lblMacroName.Name = "_lblMacroName";
            this._lblMacroName.Size = new System.Drawing.Size(100, 23);
            this._lblMacroName.TabIndex = 0;
            this._lblMacroName.Text = "Macro Name";
            // 
            // _lblDescription
            // 
            this._lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblDescription.Location = new System.Drawing.Point(18, 44);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(100, 23);
            this._lblDescription.TabIndex = 2;
            this._lblDescription.Text = "Description";
            // 
            // _lblReportType
            // 
            this._lblReportType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblReportType.Location = new System.Drawing.Point(18, 74);
            this._lblReportType.Name = "_lblReportType";
            this._lblReportType.Size = new System.Drawing.Size(100, 23);
            this._lblReportType.TabIndex = 4;
            this._lblReportType.Text = "Report Type";
            // 
            // _lblAvailReports
            // 
            this._lblAvailReports.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblAvailReports.Location = new System.Drawing.Point(18, 104);
            this._lblAvailReports.Name = "_lblAvailReports";
            this._lblAvailReports.Size = new System.Drawing.Size(202, 17);
            this._lblAvailReports.TabIndex = 6;
            this._lblAvailReports.Text = "Available Reports";
            // 
            // _lblSelectedReports
            // 
            this._lblSelectedReports.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSelectedReports.Location = new System.Drawing.Point(437, 104);
            this._lblSelectedReports.Name = "_lblSelectedReports";
            this._lblSelectedReports.Size = new System.Drawing.Size(204, 17);
            this._lblSelectedReports.TabIndex = 11;
            this._lblSelectedReports.Text = "Selected Reports";
            // 
            // _btnAdd
            // 
            this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAdd.Location = new System.Drawing.Point(351, 124);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(83, 23);
            this._btnAdd.TabIndex = 8;
            this._btnAdd.Text = "Add ->";
            this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
            // 
            // _btnRemove
            // 
            this._btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnRemove.Location = new System.Drawing.Point(351, 203);
            this._btnRemove.Name = "_btnRemove";
            this._btnRemove.Size = new System.Drawing.Size(83, 23);
            this._btnRemove.TabIndex = 9;
            this._btnRemove.Text = "<- Remove";
            this._btnRemove.Click += new System.EventHandler(this._btnRemove_Click);
            // 
            // _btnClear
            // 
            this._btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnClear.Location = new System.Drawing.Point(351, 231);
            this._btnClear.Name = "_btnClear";
            this._btnClear.Size = new System.Drawing.Size(83, 23);
            this._btnClear.TabIndex = 10;
            this._btnClear.Text = "<<- Clear";
            this._btnClear.Click += new System.EventHandler(this._btnClear_Click);
            // 
            // _listbAvailableReports
            // 
            this._listbAvailableReports.HorizontalScrollbar = true;
            this._listbAvailableReports.Location = new System.Drawing.Point(18, 124);
            this._listbAvailableReports.Name = "_listbAvailableReports";
            this._listbAvailableReports.Size = new System.Drawing.Size(327, 199);
            this._listbAvailableReports.Sorted = true;
            this._listbAvailableReports.TabIndex = 7;
            this._listbAvailableReports.SelectedValueChanged += new System.EventHandler(this._listbAvailableReports_SelectedValueChanged);
            this._listbAvailableReports.Enter += new System.EventHandler(this._listbAvailableReports_Enter);
            // 
            // _listbSelectedReports
            // 
            this._listbSelectedReports.HorizontalScrollbar = true;
            this._listbSelectedReports.Location = new System.Drawing.Point(440, 124);
            this._listbSelectedReports.Name = "_listbSelectedReports";
            this._listbSelectedReports.Size = new System.Drawing.Size(327, 199);
            this._listbSelectedReports.TabIndex = 12;
            this._listbSelectedReports.SelectedValueChanged += new System.EventHandler(this._listbSelectedReports_SelectedValueChanged);
            this._listbSelectedReports.Enter += new System.EventHandler(this._listbSelectedReports_Enter);
            // 
            // _comboReport
            // 
            this._comboReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboReport.Location = new System.Drawing.Point(126, 74);
            this._comboReport.Name = "_comboReport";
            this._comboReport.Size = new System.Drawing.Size(265, 21);
            this._comboReport.TabIndex = 5;
            this._comboReport.SelectedIndexChanged += new System.EventHandler(this._comboReport_SelectedIndexChanged);
            // 
            // _tbMacroName
            // 
            this._tbMacroName.AllowAllSpecialChars = false;
            this._tbMacroName.AllowedSpecialChars = new char[] {
        '_',
        '\0',
        '\''};
            this._tbMacroName.Location = new System.Drawing.Point(126, 14);
            this._tbMacroName.MaxLength = 60;
            this._tbMacroName.Name = "_tbMacroName";
            this._tbMacroName.Size = new System.Drawing.Size(640, 20);
            this._tbMacroName.TabIndex = 1;
            this._tbMacroName.Text = "validatorTextBox3";
            this._tbMacroName.TextChanged += new System.EventHandler(this._tbMacroName_TextChanged);
            // 
            // _tbDescription
            // 
            this._tbDescription.AllowedSpecialChars = new char[0];
            this._tbDescription.Location = new System.Drawing.Point(126, 44);
            this._tbDescription.MaxLength = 100;
            this._tbDescription.Name = "_tbDescription";
            this._tbDescription.Size = new System.Drawing.Size(640, 20);
            this._tbDescription.TabIndex = 3;
            this._tbDescription.Text = "validatorTextBox4";
            // 
            // _btnFinish
            // 
            this._btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnFinish.Location = new System.Drawing.Point(532, 329);
            this._btnFinish.Name = "_btnFinish";
            this._btnFinish.Size = new System.Drawing.Size(75, 23);
            this._btnFinish.TabIndex = 15;
            this._btnFinish.Text = "OK";
            this._btnFinish.Click += new System.EventHandler(this._btnFinish_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(612, 329);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 16;
            this._btnCancel.Text = "Cancel";
            // 
            // _btnUp
            // 
            this._btnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnUp.Location = new System.Drawing.Point(351, 269);
            this._btnUp.Name = "_btnUp";
            this._btnUp.Size = new System.Drawing.Size(83, 23);
            this._btnUp.TabIndex = 13;
            this._btnUp.Text = "Up";
            this._btnUp.Click += new System.EventHandler(this._btnUp_Click);
            // 
            // _btnDown
            // 
            this._btnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDown.Location = new System.Drawing.Point(351, 297);
            this._btnDown.Name = "_btnDown";
            this._btnDown.Size = new System.Drawing.Size(83, 23);
            this._btnDown.TabIndex = 14;
            this._btnDown.Text = "Down";
            this._btnDown.Click += new System.EventHandler(this._btnDown_Click);
            // 
            // _btnAddExt
            // 
            this._btnAddExt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddExt.Location = new System.Drawing.Point(351, 153);
            this._btnAddExt.Name = "_btnAddExt";
            this._btnAddExt.Size = new System.Drawing.Size(83, 23);
            this._btnAddExt.TabIndex = 18;
            this._btnAddExt.Text = "Add File...";
            this._btnAddExt.Click += new System.EventHandler(this._btnAddExt_Click);
            // 
            // RptMacros
            // 
            this.AcceptButton = this._btnFinish;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(778, 360);
            this.Controls.Add(this._btnAddExt);
            this.Controls.Add(this._btnDown);
            this.Controls.Add(this._btnUp);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnFinish);
            this.Controls.Add(this._tbDescription);
            this.Controls.Add(this._tbMacroName);
            this.Controls.Add(this._comboReport);
            this.Controls.Add(this._listbSelectedReports);
            this.Controls.Add(this._listbAvailableReports);
            this.Controls.Add(this._btnClear);
            this.Controls.Add(this._btnRemove);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._lblSelectedReports);
            this.Controls.Add(this._lblAvailReports);
            this.Controls.Add(this._lblReportType);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._lblMacroName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RptMacros";
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        private void _btnAddExt_Click(object sender, EventArgs e)
            {
            // Lets the user pick one or more external files to put straight into the macro.
            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = true;
            fd.Filter = RS.FILE_FILTER_PDF + "|*.pdf";

            string allSupportedExtensions = "*.pdf";

            string imageExtensions = "";
            // Builds a semicolon-joined pattern with a trailing ';'; for extensions png and jpg it
            // is "*.png;*.jpg;".
            foreach (var ext in ReportMacroExpander.ImageExtensions)
                imageExtensions += "*." + ext + ";";

            allSupportedExtensions += ";" + imageExtensions;

            fd.Filter += "|"
                + RS.FILE_FILTER_IMAGES + "|"
                + imageExtensions;

            // Word files are offered only when Word-to-PDF conversion is available, and Excel
            // files below only when Excel conversion is.
            if (MicrosoftOfficeUtil.CanConvertWordToPdf)
                {
                // Add word extensions
                string wordExtensions = "";
                foreach (var ext in MicrosoftOfficeUtil.WordExtensions)
                    wordExtensions += "*." + ext + ";";

                fd.Filter += "|"
                    + RS.FILE_FILTER_WORD + "|"
                    + wordExtensions;

                allSupportedExtensions += ";" + wordExtensions;
                }

            if (MicrosoftOfficeUtil.CanConvertExcelToPdf)
                {
                // Add excel extensions
                string excelExtensions = string.Empty;
                foreach (var ext in MicrosoftOfficeUtil.ExcelExtensions)
                    excelExtensions += "*." + ext + ";";

                fd.Filter += "|"
                    + RS.FILE_FILTER_EXCEL + "|"
                    + excelExtensions;

                allSupportedExtensions += ";" + excelExtensions;
                }

            // Add the setting for all supported file filters
            fd.Filter = string.Format("All Supported Formats|{0}|", allSupportedExtensions) + fd.Filter;

            if (fd.ShowDialog(this) == DialogResult.OK)
                {
                foreach (string file in fd.FileNames)
                    {
                    if (file != null)
                        {
                        FileInfo fileInfo = new FileInfo(file);
                        // Each file becomes an entry whose value is its full path and whose text
                        // and description are its file name; it goes straight into the selected
                        // list without passing through the available list.
                        ListBoxEntry entry = new ListBoxEntry(fileInfo.FullName, fileInfo.Name, fileInfo.Name);
                        _selectedReports.Add(entry);
                        }
                    }
                UpdateFinishButton();
                }

            // The selected box is repainted even when the dialog was cancelled, which leaves it
            // unchanged.
            FillSelectedReports();
            }
        #endregion

        }
    }
