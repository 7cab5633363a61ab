/*
 * Loads the string resources from the first manifest resource of Core.Rpt.Res.dll into a list
 * ordered by numeric token ID. It shows the entries that match a search as grid rows, with one
 * column per base culture, and copies the chosen key with a report prefix to the clipboard. It
 * also works out the next free token ID, which is never below 20500. Through an add dialog and a
 * progress dialog it appends a new entry to the English resx, and to the French, Spanish, UK and
 * Dutch resx files when translations are given. Init must run before searching, because it fills
 * _list and creates _table; _list is then read by search and the ID scan and extended after each
 * successful add.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Core.Data;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.ResourceTools;

#endregion

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Resource browser form; data loading is deferred to Init, so a freshly constructed instance
    /// has an empty list and no table.
    /// </summary>
    public class FrmResList : CoreForm
    {
        #region File Path Constants

        /// <summary>
        /// Relative paths joined onto the application root computed in _btnAdd_Click and
        /// WriteToResourceFiles; the add path requires all five files to exist.
        /// </summary>
        private const string EngResFilePath = @"core\asm\Rpt\Res\strings.resx";
        private const string FrenchResFilePath = @"core\asm\Rpt\Res\strings.fr-CA.resx";
        private const string SpanishResFilePath = @"core\asm\Rpt\Res\strings.es-MX.resx";
        private const string UKResFilePath = @"core\asm\Rpt\Res\strings.en-GB.resx";
        private const string DutchResFilePath = @"core\asm\Rpt\Res\strings.nl-NL.resx";

        #endregion

        /// <summary>
        /// Name of the key column; it is added first, so it sits at ordinal 0, which SelectItem
        /// relies on when it reads row[0].
        /// </summary>
        private const string COL_CONSTANT = "CONSTANT";

        /// <summary>
        /// Maps each token key to its text from the compiled assembly, ordered by RptResIDComparer
        /// so IDs run in numeric order, which GetNextAvailID depends on; every key must have the
        /// form RES_TOK_&lt;int&gt; or the comparer throws during Add.
        /// </summary>
        private readonly SortedList<string, string> _list =
            new SortedList<string, string>(
                new RptResIDComparer());

        /// <summary>
        /// Created by InitTableColumns and rebuilt row by row on each search; it stays null until
        /// Init has run.
        /// </summary>
        private DataTable _table;

        #region Column Index Accessors

        /// <summary>
        /// Culture name to grid column, e.g. "en-GB" to the column headed with " (UK)"; the key is
        /// the real culture used for lookups, while the column name is only the display header.
        /// </summary>
        [NotNull]
        private Dictionary<string, DataColumn> Columns
        {
            get
            {
                return _columns ?? (_columns = new Dictionary<string, DataColumn>());
            }
        }

        /// <summary>
        /// Looked up by name on each access, so it stays valid however other columns are reordered.
        /// </summary>
        private DataColumn ConstantColumn
        {
            get
            {
                return _table.Columns[COL_CONSTANT];
            }
        }

        #endregion

        private Dictionary<string, DataColumn> _columns;

        #region Designer Fields

        private IContainer components;
        private Button _btnClose;
        private Button _btnClipboard;
        private TextBox _txtSearch;
        private Button _btnSearch;
        private DataGrid dataGrid1;
        private Button _btnAdd;
        private Label _lblNextAvail;
        private CheckBox _cbOverride;
        private NumericUpDown _nudOverride;
        private Label _lblSearch;

        #endregion

        /// <summary>
        /// Only builds the controls; resources and the table are loaded later by Init.
        /// </summary>
        public FrmResList()
        {
            InitializeComponent();

            ReplaceLanguage();
        }

        #region Init

        /// <summary>
        /// Reads only the first manifest resource name of the loaded assembly, so the entries it
        /// lists come from that one resource; an assembly with no manifest resources would make
        /// resNames[0] throw.
        /// </summary>
        public void Init()
        {
            var asm = System.Reflection.Assembly.LoadFile(
                    Application.StartupPath + @"\Core.Rpt.Res.dll");

            var resNames = asm.GetManifestResourceNames();
            
            var resStr = asm.GetManifestResourceStream(resNames[0]);
            
            if(resStr != null)
            {
                var resReader = new ResourceReader(resStr);

                var reader = resReader.GetEnumerator();

                while(reader.MoveNext())
                {
                    // Per-entry guard: an entry whose key repeats or doesn't parse as
                    // RES_TOK_<int> (the comparer throws inside Add) is logged and skipped, and
                    // loading continues with the next entry.
                    try
                    {
                        _list.Add(reader.Key.ToString(), reader.Value.ToString());
                    }
                    catch(Exception e)
                    {
                        Log.LogException(e);
                    }
                }    
            }

            // Must follow the loop, because the label is computed by scanning the filled _list.
            SetNextAvailableID();

            // The table is built last, so any failure while reading resources happens before
            // columns exist.
            InitTableColumns();
        }

        /// <summary>
        /// Builds the key column, then one column per non-null base culture, using the culture's
        /// display string as the header text.
        /// </summary>
        private void InitTableColumns()
        {
            _table = new DataTable("RESULTS");

            _table.BeginLoadData();

            var constantColumn = new DataColumn(COL_CONSTANT, typeof (string));
            
            _table.Columns.Add(constantColumn);

            foreach(var culture in SysLang.AllBaseCultures)
            {
                if(culture != null)
                {
                    AddColumn(culture, Language.GetResourceStringForCulture(culture));
                }
            }

            _table.EndLoadData();
        }

        #endregion

        #region Search

        /// <summary>
        /// Removes every "RES_TOK_" occurrence and parses the rest, e.g. "RES_TOK_20500" gives
        /// 20500; a non-numeric remainder makes int.Parse throw FormatException.
        /// </summary>
        public static int GetResID([NotNull] string value)
        {
            var newValue = value.Replace("RES_TOK_", "");

            return int.Parse(newValue);
        }

        /// <summary>
        /// Rebuilds the results table from scratch on each click; Search, Clipboard and Close are
        /// disabled while rows are being added and re-enabled afterwards.
        /// </summary>
        private void _btnSearch_Click(object sender, EventArgs e)
        {
            var bFound = false;

            using(new WaitIndicator())
            {
                _btnSearch.Enabled = false;

                _btnClipboard.Enabled = false;

                _btnClose.Enabled = false;

                _table.BeginLoadData();

                _table.Rows.Clear();

                // Upper-casing both sides makes matching case-insensitive; an empty search box
                // matches every resource.
                var toSearch = _txtSearch.Text.ToUpper();

                foreach(var resource in _list)
                {
                    // First lets get some of this resource
                    var str = RC.GetCultureStr(resource.Key, "en-US").ToUpper();

                    // Matches either the en-US text (read through RC, not the value stored in
                    // _list) or the key itself, e.g. searching "tok_205" matches RES_TOK_20500 by
                    // key.
                    if(toSearch.Length == 0 || str.Contains(toSearch) || resource.Key.ToUpper().Contains(toSearch))
                    {
                        // We have a possible result. Add the record...
                        var row = _table.NewRow();

                        row[ConstantColumn] = resource.Key;

                        // Each culture column is filled by asking RC for the string in that
                        // column's culture key, not its header.
                        foreach(var colKey in Columns.Keys)
                        {
                            if(colKey != null)
                            {
                                var currCol = Columns[colKey];

                                if(currCol != null)
                                {
                                    row[currCol] = RC.GetCultureStr(resource.Key, colKey);
                                }
                            }
                        }

                        _table.Rows.Add(row);

                        bFound = true;
                    }
                }

                _table.EndLoadData();

                // Rebinding after EndLoadData makes the grid pick up the rebuilt rows.
                dataGrid1.DataSource = _table;

                dataGrid1.Refresh();

                _btnSearch.Enabled = true;

                _btnClipboard.Enabled = true;

                _btnClose.Enabled = true;
            }

            // Checked after the wait indicator is disposed, so the warning appears once the busy
            // state has ended.
            if(!bFound)
            {
                MessageBoxOld.WarningNoParent("No search results.");
            }
        }

        /// <summary>
        /// Adds a region suffix to the header for the listed cultures, e.g. "fr-CA" with display
        /// text "French" becomes "French (CA)"; Columns.Add throws ArgumentException if the same
        /// culture is added twice.
        /// </summary>
        private void AddColumn([NotNull] string culture, string displayText)
        {
            // We want to have a culture suffix in the report column itself
            // But don't mess with culture in the _cultureList so we can look up resources correctly.
            switch(culture)
            {
                case "en-AU":
                    displayText += " (AU)";
                    break;
                case "en-IE":
                    displayText += " (IE)";
                    break;
                case "en-NZ":
                    displayText += " (NZ)";
                    break;
                case "en-GB":
                    displayText += " (UK)";
                    break;
                case "fr-CA":
                    displayText += " (CA)";
                    break;
                case "fr-FR":
                    displayText += " (FR)";
                    break;
                case "es-ES":
                    displayText += " (ES)";
                    break;
                case "es-MX":
                    displayText += " (MX)";
                    break;
            }

            var column = new DataColumn(displayText, typeof (string));

            Columns.Add(culture, column);

            _table.Columns.Add(column);

            // This ensures that en-US appears first in the table;
            // with all localized resources appearing atthe end of the table
            if(culture == "en-US")
            {
                // Ordinal 0 is the key column, so en-US lands right after it and other cultures
                // follow in the order they were added.
                column.SetOrdinal(1);
            }
        }

        #endregion

        #region Copy to Clipboard

        /// <summary>
        /// Returns true only when a key was placed on the clipboard; it warns only when no row is
        /// current (CurrentRowIndex is -1), and returns false silently when the view row is null.
        /// </summary>
        private bool SelectItem()
        {
            var currentRow = dataGrid1.CurrentRowIndex;

            if(currentRow > -1)
            {
                // Indexing goes through DefaultView, so the grid position maps to the row as
                // displayed.
                var row = _table.DefaultView[currentRow].Row;

                if(row != null)
                {
                    // Get the Resource ID...
                    var resID = (string) row[0];

                    // The clipboard text is the report resource prefix followed by the token key,
                    // e.g. Report.RESOURCE_CONSTANT + "RES_TOK_20500".
                    Clipboard.SetData(DataFormats.StringFormat ?? string.Empty, Report.RESOURCE_CONSTANT + resID);

                    return true;
                }

                return false;
            }

            MessageBoxOld.WarningNoParent("No resource selected.");

            return false;
        }

        #endregion

        #region Write to Resource Files

        /// <summary>
        /// Callback run by the progress dialog; it reads the add form from dlg.Tag and writes the
        /// new entry to English first, then to each other culture file when translation is allowed
        /// and that culture's text is non-empty.
        /// </summary>
        private void WriteToResourceFiles([NotNull] UI.Print.InProgress dlg)
        {
            var engStrings = new StringSet();
            
            var frStrings = new StringSet();
            
            var spStrings = new StringSet();
            
            var ukStrings = new StringSet();
            
            var nlStrings = new StringSet();

            // The startup path is lower-cased and a \bin\debug segment is removed, so a run from a
            // debug output folder resolves the resx files two levels up.
            var rootAppFolder =
                Application.StartupPath.ToLower().Replace(@"\bin\debug", "");

            string stringsFile =
                Path.Combine(rootAppFolder, EngResFilePath);

            string stringsFileFrench =
                Path.Combine(rootAppFolder, FrenchResFilePath);

            string stringsFileSpanish =
                Path.Combine(rootAppFolder, SpanishResFilePath);

            string stringsFileUK =
                Path.Combine(rootAppFolder, UKResFilePath);

            string stringsFileDutch =
                Path.Combine(rootAppFolder, DutchResFilePath);

            dlg.StatusText = "Loading English Resource";
            
            engStrings.LoadFromStringsResx(stringsFile, loadAll: false);

            var frmResAdd = dlg.Tag as FrmResAdd;
            
            // The whole write goes ahead only when the tag is an FrmResAdd with a non-null ResID
            // that is absent from the English file; if any of these checks fails, the same
            // "already exists" warning is shown.
            if(frmResAdd != null && (frmResAdd.ResID != null 
                && !engStrings.ContainsKey(frmResAdd.ResID)))
            {
                #region English

                // English
                var eStr = new StringInfo
                               {
                                   Val = frmResAdd.English,
                                   XmlSpace = StringInfo.TAG_PRESERVE,
                                   NotTranslated = frmResAdd.NoTranslation
                               };
                
                // English text is stored with preserved whitespace and flagged as not translated
                // when the add form asked for no translation.
                engStrings.Add(frmResAdd.ResID, eStr);

                // Write the English file now...
                dlg.StatusText += "\nWriting to English Resource";
                
                engStrings.Save(stringsFile);

                #endregion English

                #region French

                // Each culture file is loaded only when it is about to be written, and its
                // SameAsEnglish flag records that the entered text equals the English text.
                if(!frmResAdd.NoTranslation && frmResAdd.French.Length > 0)
                {
                    // French
                    dlg.StatusText += "\nLoading French Resource";
                    
                    frStrings.LoadFromStringsResx(stringsFileFrench, loadAll: false);
                    
                    var frStr = new StringInfo
                                    {
                                        Val = frmResAdd.French,
                                        XmlSpace = StringInfo.TAG_PRESERVE,
                                        SameAsEnglish = frmResAdd.French == frmResAdd.English
                                    };

                    frStrings.Add(frmResAdd.ResID, frStr);

                    dlg.StatusText += "\nWriting to French Resource";

                    frStrings.Save(stringsFileFrench);
                }

                #endregion French

                #region Spanish

                if(!frmResAdd.NoTranslation && frmResAdd.Spanish.Length > 0)
                {
                    dlg.StatusText += "\nLoading Spanish Resource";

                    // Spanish
                    spStrings.LoadFromStringsResx(stringsFileSpanish, loadAll: false);
                    
                    var spStr = new StringInfo
                                    {
                                        Val = frmResAdd.Spanish,
                                        XmlSpace = StringInfo.TAG_PRESERVE,
                                        SameAsEnglish = frmResAdd.Spanish == frmResAdd.English
                                    };

                    spStrings.Add(frmResAdd.ResID, spStr);
                    
                    dlg.StatusText += "\nWriting to Spanish Resource";
                    
                    spStrings.Save(stringsFileSpanish);
                }
                
                #endregion Spanish

                #region UK English

                if(!frmResAdd.NoTranslation && frmResAdd.UK.Length > 0)
                {
                    dlg.StatusText += "\nLoading UK Resource";

                    // UK
                    ukStrings.LoadFromStringsResx(stringsFileUK, loadAll: false);
                    
                    var ukStr = new StringInfo
                                    {
                                        Val = frmResAdd.UK,
                                        XmlSpace = StringInfo.TAG_PRESERVE,
                                        SameAsEnglish = frmResAdd.UK == frmResAdd.English
                                    };

                    ukStrings.Add(frmResAdd.ResID, ukStr);
                    
                    dlg.StatusText += "\nWriting to UK Resource";
                    
                    ukStrings.Save(stringsFileUK);
                }
                
                #endregion UK English


                #region Dutch

                if(!frmResAdd.NoTranslation && frmResAdd.Dutch.Length > 0)
                {
                    dlg.StatusText += "\nLoading Dutch Resource";

                    // Dutch
                    nlStrings.LoadFromStringsResx(stringsFileDutch, loadAll: false);

                    var nlStr = new StringInfo
                                    {
                                        Val = frmResAdd.Dutch,
                                        XmlSpace = StringInfo.TAG_PRESERVE,
                                        SameAsEnglish = frmResAdd.Dutch == frmResAdd.English
                                    };
                    
                    nlStrings.Add(frmResAdd.ResID, nlStr);

                    dlg.StatusText += "\nWriting to Dutch Resource";
                    
                    nlStrings.Save(stringsFileDutch);
                }
                
                #endregion Dutch

                // Lastly Update Local Resource List
                _list.Add(frmResAdd.ResID, frmResAdd.English);
            }
            else
            {
                MessageBoxOld.WarningNoParent("RES ID already exists");
            }
        }

        #endregion

        /// <summary>
        /// Setting DialogResult ends the modal loop; the designer also makes this button the form's
        /// CancelButton, so Escape does the same.
        /// </summary>
        private void _btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Also wired to the grid's DoubleClick, so double-clicking a row copies and closes with
        /// OK.
        /// </summary>
        private void _btnClipboard_Click(object sender, EventArgs e)
        {
            if(SelectItem())
            {
                DialogResult = DialogResult.OK;

                Close();
            }
        }

        /// <summary>
        /// Walks the ascending keys and stops at the first gap above 20500; keys 20500, 20501,
        /// 20503 stop at 20503, leaving 20501, so the result is 20502. Keys 1, 2, 5 never break,
        /// and 5 + 1 is raised to 20500, as is an empty list (0 + 1).
        /// </summary>
        private int GetNextAvailID()
        {
            var nextResID = 0;

            var orderedSet =
                _list.Keys;

            foreach(var value in orderedSet)
            {
                if(value != null)
                {
                    var resCheck = GetResID(value);

                    // Gaps at or below 20500 are skipped, e.g. keys 20400, 20502 break at 20502
                    // after 20400, giving 20401, which is then raised to 20500; checked arithmetic
                    // throws OverflowException rather than wrapping at int.MaxValue.
                    if(resCheck > checked(nextResID + 1)
                       && resCheck > 20500)
                    {
                        break;
                    }

                    nextResID = resCheck;
                }
            }

            nextResID = checked(nextResID + 1);

            if(nextResID < 20500)
            {
                nextResID = 20500;
            }

            return nextResID;
        }

        /// <summary>
        /// Called after Init and after each add, so the label follows the current contents of
        /// _list.
        /// </summary>
        private void SetNextAvailableID()
        {
            _lblNextAvail.Text = "Next Available ID: " + GetNextAvailID();
        }

        /// <summary>
        /// Chooses the ID, either the override value or the computed next free one, then opens the
        /// add dialog only if all five resx files exist.
        /// </summary>
        private void _btnAdd_Click(object sender, EventArgs e)
        {
            var resID = "RES_TOK_";

            var nextResID = GetNextAvailID();

            if (_cbOverride.Checked)
            {
                // The spinner's range of 1 to 999999999 fits in an int, and the cast drops any
                // fractional part.
                var newResID = ((int) _nudOverride.Value).ToString();

                // An override ID that is already taken stops the add before any file is touched.
                if (_list.ContainsKey(@"RES_TOK_" + newResID))
                {
                      // Already IN USE!!!
                    var nextAvail = GetNextAvailID();

                    MessageBoxOld.WarningNoParent(@"ID, " + newResID + @", is already in use." +
                                                  "\nThe next available ID after " +
                                                  newResID + " is " + nextAvail);

                    return;
                }

                resID += newResID;
            }
            else
            {
                resID += nextResID;
            }

            // Make sure RES Files exists...
            var rootAppFolder = 
                Application.StartupPath.ToLower().Replace(@"\bin\debug", "");

            var stringsFile =
                Path.Combine(rootAppFolder, EngResFilePath);
 
            var stringsFileFrench =
                Path.Combine(rootAppFolder, FrenchResFilePath);

            var stringsFileSpanish =
                Path.Combine(rootAppFolder, SpanishResFilePath);

            var stringsFileUK =
                Path.Combine(rootAppFolder, UKResFilePath);

            var stringsFileDutch =
                Path.Combine(rootAppFolder, DutchResFilePath);

            // Every culture file must exist, even though a given add may write only to English.
            if(File.Exists(stringsFile) &&
               File.Exists(stringsFileFrench) &&
               File.Exists(stringsFileSpanish)  &&
               File.Exists(stringsFileUK) &&
               File.Exists(stringsFileDutch))
            {
                using(var formDlg = new FrmResAdd())
                {
                    formDlg.Initialize(resID);

                    if(formDlg.ShowDialog(this) == DialogResult.OK)
                    {
                        using(new WaitIndicator())
                        {
                            using(var dlg = new UI.Print.InProgress())
                            {
                                // The progress dialog runs WriteToResourceFiles and passes itself
                                // in, which is how the callback reaches dlg.Tag, assigned below.
                                dlg.Initialize(WriteToResourceFiles);

                                dlg.StatusText = string.Empty;

                                // Pass the ResAdd form for reference...
                                dlg.Tag = formDlg;

                                // Write to the Resource Files...
                                dlg.ShowDialog(this);

                                // Get the Next Available ResID
                                SetNextAvailableID();
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBoxOld.WarningNoParent("Cannot locate resource files.");
            }
        }

        /// <summary>
        /// The spinner is editable only while the override box is checked, so an unchecked box
        /// always yields the computed ID.
        /// </summary>
        private void _cbOverride_CheckedChanged(object sender, EventArgs e)
        {
            _nudOverride.Enabled = _cbOverride.Checked;
        }

        #region Designer

        /// <summary>
        /// Disposes the designer container when disposing explicitly, then lets the base form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Enter triggers Search through AcceptButton, Escape triggers Close
        /// through CancelButton, the grid is read-only with 200-pixel columns, and the spinner is
        /// limited to 1 through 999999999.
        /// </summary>
        private void InitializeComponent()
        {
            _btnClose = new Button();
            _btnClipboard = new Button();
            _txtSearch = new TextBox();
            _btnSearch = new Button();
            dataGrid1 = new DataGrid();
            _btnAdd = new Button();
            _lblNextAvail = new Label();
            _cbOverride = new CheckBox();
            _nudOverride = new NumericUpDown();
            _lblSearch = new Label();
            ((ISupportInitialize) dataGrid1).BeginInit();
            ((ISupportInitialize) _nudOverride).BeginInit();
            SuspendLayout();
            // 
            // _btnClose
            // 
            _btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClose.DialogResult = DialogResult.Cancel;
            _btnClose.Location = new Point(895, 407);
            _btnClose.Name = "_btnClose";
            _btnClose.Size = new Size(75, 23);
            _btnClose.TabIndex = 9;
            _btnClose.Text = "Close";
            _btnClose.UseVisualStyleBackColor = true;
            _btnClose.Click += _btnClose_Click;
            // 
            // _btnClipboard
            // 
            _btnClipboard.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClipboard.Location = new Point(784, 407);
            _btnClipboard.Name = "_btnClipboard";
            _btnClipboard.Size = new Size(105, 23);
            _btnClipboard.TabIndex = 8;
            _btnClipboard.Text = "Copy to Clipboard";
            _btnClipboard.UseVisualStyleBackColor = true;
            _btnClipboard.Click += _btnClipboard_Click;
            // 
            // _txtSearch
            // 
            _txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtSearch.Location = new Point(12, 12);
            _txtSearch.Name = "_txtSearch";
            _txtSearch.Size = new Size(877, 20);
            _txtSearch.TabIndex = 1;
            // 
            // _btnSearch
            // 
            _btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnSearch.Location = new Point(895, 12);
            _btnSearch.Name = "_btnSearch";
            _btnSearch.Size = new Size(75, 23);
            _btnSearch.TabIndex = 2;
            _btnSearch.Text = "Search...";
            _btnSearch.UseVisualStyleBackColor = true;
            _btnSearch.Click += _btnSearch_Click;
            // 
            // dataGrid1
            // 
            dataGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGrid1.DataMember = "";
            dataGrid1.HeaderForeColor = SystemColors.ControlText;
            dataGrid1.Location = new Point(12, 39);
            dataGrid1.Name = "dataGrid1";
            dataGrid1.PreferredColumnWidth = 200;
            dataGrid1.ReadOnly = true;
            dataGrid1.Size = new Size(958, 362);
            dataGrid1.TabIndex = 3;
            dataGrid1.DoubleClick += _btnClipboard_Click;
            // 
            // _btnAdd
            // 
            _btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnAdd.Location = new Point(12, 407);
            _btnAdd.Name = "_btnAdd";
            _btnAdd.Size = new Size(152, 23);
            _btnAdd.TabIndex = 4;
            _btnAdd.Text = "&Add to Resource Files";
            _btnAdd.UseVisualStyleBackColor = true;
            _btnAdd.Visible = false;
            _btnAdd.Click += _btnAdd_Click;
            // 
            // _lblNextAvail
            // 
            _lblNextAvail.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _lblNextAvail.Location = new Point(170, 412);
            _lblNextAvail.Name = "_lblNextAvail";
            _lblNextAvail.Size = new Size(235, 23);
            _lblNextAvail.TabIndex = 5;
            _lblNextAvail.Text = "Next Available ID:";
            // 
            // _cbOverride
            // 
            _cbOverride.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _cbOverride.Location = new Point(411, 407);
            _cbOverride.Name = "_cbOverride";
            _cbOverride.Size = new Size(186, 24);
            _cbOverride.TabIndex = 6;
            _cbOverride.Text = "Use the Following as the Next ID:";
            _cbOverride.UseVisualStyleBackColor = true;
            _cbOverride.CheckedChanged += _cbOverride_CheckedChanged;
            // 
            // _nudOverride
            // 
            _nudOverride.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _nudOverride.Location = new Point(603, 410);
            _nudOverride.Maximum = new decimal(new[] { 999999999, 0, 0, 0 });
            _nudOverride.Minimum = new decimal(new[] { 1, 0, 0, 0 });
            _nudOverride.Name = "_nudOverride";
            _nudOverride.Size = new Size(120, 20);
            _nudOverride.TabIndex = 7;
            _nudOverride.TextAlign = HorizontalAlignment.Right;
            _nudOverride.ThousandsSeparator = true;
            _nudOverride.Value = new decimal(new[] { 1, 0, 0, 0 });
            // 
            // _lblSearch
            // 
            _lblSearch.Location = new Point(2, 15);
            _lblSearch.Name = "_lblSearch";
            _lblSearch.Size = new Size(10, 13);
            _lblSearch.TabIndex = 0;
            _lblSearch.Text = "&:";
            // 
            // FrmResList
            // 
            AcceptButton = _btnSearch;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _btnClose;
            ClientSize = new Size(982, 442);
            Controls.Add(_lblSearch);
            Controls.Add(_nudOverride);
            Controls.Add(_cbOverride);
            Controls.Add(_lblNextAvail);
            Controls.Add(_btnAdd);
            Controls.Add(dataGrid1);
            Controls.Add(_btnSearch);
            Controls.Add(_txtSearch);
            Controls.Add(_btnClipboard);
            Controls.Add(_btnClose);
            MinimumSize = new Size(240, 240);
            Name = "FrmResList";
            Text = "Resource String";
            ((ISupportInitialize) dataGrid1).EndInit();
            ((ISupportInitialize) _nudOverride).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// Need to override the default comparer for the report resource list;
    /// 
    /// Report resorces are string values starting from RES_TOK_0 and above;
    /// if we use a standard .net string comparison library, we will end up 
    /// with the following sort:
    /// - RES_TOK_0
    /// - RES_TOK_1
    /// - RES_TOK_10000
    /// - RES_TOK_10001
    /// - RES_TOK_9999
    /// 
    /// using this comparer returns the expected sort
    /// - RES_TOK_0
    /// - RES_TOK_1
    /// - RES_TOK_9999
    /// - RES_TOK_10000
    /// - RES_TOK_10001
    /// </summary>
    internal class RptResIDComparer : IComparer<string>
    {
        /// <summary>
        /// Compares by the parsed numeric ID, so "RES_TOK_7" and "RES_TOK_007" both give 7 and
        /// compare equal, and SortedList then rejects the second as a duplicate key; a key without
        /// a numeric remainder makes GetResID throw.
        /// </summary>
        public int Compare(string str1, string str2)
        {
            // Null keys are ordered before all others.
            if (str1 == null || str2 == null)
            {
                // Two nulls are equal, so a null key is treated as a duplicate of another null
                // key.
                if (str1 == null && str2 == null)
                {
                    return 0;
                }

                if(str1 == null)
                {
                    return -1;
                }

                return 1;
            }

            var num1 = FrmResList.GetResID(str1);

            var num2 = FrmResList.GetResID(str2);

            // int.CompareTo gives the ascending numeric order used by _list and GetNextAvailID.
            return num1.CompareTo(num2);
        }
    }
}
