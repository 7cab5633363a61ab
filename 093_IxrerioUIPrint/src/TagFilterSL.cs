/*
 * Shows the current user's saved tag filter lists in a smart list dialog so the user can pick one
 * or delete some. Initialize builds an in-memory two-column table from the user data store, then
 * binds a smart list to it, so the table must exist and be filled before the list is created. The
 * OK handler reads the chosen entry's stored document again and keeps its tag filters, which
 * callers read through TagFilters after the dialog closes with DialogResult.OK.
 */
namespace Ixrerio.UI.Print
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.UI.Extended;
    using Core.UI.WinForms;
    using Core.MP.Model;

    using SLFlags = Core.MP.Model.SmartListModel.SLFlags;

    #endregion

    public class TagFilterSL : Xm8SmartListDialog
    {
        /// <summary>
        /// Column names shared by the cache table, the column view and the key fields, so all three
        /// must use the same values.
        /// </summary>
        private const string cacheCode = "code";
        private const string cacheType = "type";

        private IUserData _tagList;
        private DataTable _tagCache;

        private SmartList3 _smartList;
        /// <summary>
        /// Starts as an empty collection, so TagFilters returns it unchanged if the dialog closes
        /// without a selection.
        /// </summary>
        private TagFilterCollection _filters = new TagFilterCollection();

        public TagFilterSL()
            : base(DialogIDEnum.TagSmartListDialog)
        {
            InitializeComponent();

            // Replace the intrinsic words in this form.
            ReplaceLanguage();
        }

        public override void Initialize(Interface.ITables.IXm8State xm8State)
        {
            base.Initialize(xm8State);

            // Must be set before AddSmartList, because FillTagCache reads from it.
            _tagList = CoreState.CoreTables.UserData;

            AddSmartList((SLFlags.JobLongForm | SLFlags.JobChooseMode));

            InitForm();
        }

        private void AddSmartList(SLFlags flags)
        {
            // The table must have its columns before rows are added and before the smart list
            // binds to it.
            DefineTagCache();
            FillTagCache();
            CreateSL(flags);
        }

        private void DefineTagCache()
        {
            _tagCache = new DataTable();
            _tagCache.Columns.Add(cacheCode);
            _tagCache.Columns.Add(cacheType);
        }

        private void FillTagCache()
        {
            // Clearing first lets this be called again after deletions without duplicating rows.
            _tagCache.Clear();

            // The same array is reused for every row; DataRowCollection.Add copies its values into
            // a new row.
            var rowData = new object[2];
            var tagList = _tagList.GetSelectionItems(Xm8State.UserCode, new List<UserDataType> { UserDataType.TagFilterList });
            if (tagList != null)
            {
                foreach (var item in tagList)
                {
                    var filterList = new TagFilterCollectionDoc();
                    string data;
                    XactDoc doc;
                    _tagList.Get(Xm8State.UserCode, UserDataType.TagFilterList, item.Code, out data, out doc);
                    byte[] xmlBits;
                    doc.Save(out xmlBits, true, true);
                    filterList.Load(xmlBits, true);

                    rowData[0] = item.Code;
                    // The stored data string fills the second column, which the list shows under
                    // the description heading.
                    rowData[1] = data;

                    _tagCache.Rows.Add(rowData);
                }
            }
        }

        private void CreateSL(SLFlags flags)
        {
            // Check to see if we're using an estimate or loss item.
            var firstText = CoreState.IsAvailable(AvailableEnum.LineItems) ? RS.SYSINFO_TYPE_OF_EST_COLUMN : RS.SYSINFO_CODE_COLUMN;

            // Set the SmartListColumnView object explictly  so we can hide columns
            SmartListColumn[] columns = new []
			{
                new SmartListColumn(cacheCode, firstText, 100, Core.UI.WinForms.DataType.TEXT, true, Core.UI.Extended.ColumnStyleEnum.HideAlways),
                new SmartListColumn(cacheType, RS.SYSINFO_DESC, 150, Core.UI.WinForms.DataType.TEXT, false)
			};

            SLColumnView columnView = new SLColumnView(true);
            foreach (SmartListColumn c in columns)
            {
                columnView.AddColumn(c.FieldName, c.DisplayName, c.Width, c.ColumnStyles, Color.Empty);
            }
            // The hidden code column is the key, so each row is identified by its stored code even
            // though it is never shown.
            columnView.KeyFields = new[] { cacheCode };

            _smartList = new SmartList3();
            _smartList.UseNewMenuStrips = true;
            _smartList.Initialize(CoreState, SmartListIDEnum.TagFilters, _tagCache);
            _smartList.ColumnView = columnView;
            _smartList.Flags |= flags;
            
            var removeOptions = new[]
			{
				OptionEnum.Add_1Button,
				OptionEnum.Apply,
				OptionEnum.Print,
				OptionEnum.Find
			};
            //Set options to not display
            _smartList.RemoveFromOptions(removeOptions);
            //Hook up smart list events
            _smartList.SLDeleteButtonClick += _smartList_SLDeleteButtonClick;
            _smartList.SLOkButtonClick += _smartList_SLOkButtonClick;

            // Loads the filled cache into the list. The delete handler calls this again after
            // refilling.
            _smartList.LoadDataTable();

            //Hook up the smartlist to the dialog form
            Add(_smartList, 0, CoreState.IsAvailable(AvailableEnum.LineItems) ? RS.SYSINFO_TOE_SL : RS.SYSINFO_TOL_SL);
        }

        private void _smartList_SLOkButtonClick(object sender, EventArgs e)
        {
            // With zero or several rows selected nothing happens and the dialog stays open.
            if (_smartList.SelectedRowsCount == 1)
            // Multiple row selection isn't allowed.
            {
                DataRow dr = _smartList.GetSelectedRows()[0];

                // Column 0 is the code column. Columns added by name default to string, so the
                // cast matches.
                string key = (string) dr[0];

                string data;
                TagFilterCollectionDoc filterDoc = new TagFilterCollectionDoc();
                XactDoc doc;

                // The document is read again from the store rather than from the cache, which
                // keeps only the code and data string.
                _tagList.Get(Xm8State.UserCode, UserDataType.TagFilterList, key, out data, out doc);

                byte[] xmlBits;
                doc.Save(out xmlBits, true, true);

                filterDoc.Load(xmlBits, true);

                // Replaces the empty default before the dialog closes, so TagFilters returns the
                // chosen list.
                _filters = filterDoc.TagFilters;

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        public TagFilterCollection TagFilters
        {
            get { return _filters; }
        }

        private void _smartList_SLDeleteButtonClick(object sender, EventArgs e)
        {
            // If nothing is selected nothing is deleted and the list is left as it is.
            DataRow[] drs = _smartList.GetSelectedRows(true);
            if (drs.Length > 0)
            {
                for (int i = 0; i < drs.Length; i++)
                {
                    DataRow dr = drs[i];
                    string key = (string) dr[0];

                    _tagList.Delete(Xm8State.UserCode, UserDataType.TagFilterList, key);
                }

                // Rebuilds the cache from the store and reloads the list so that deleted entries
                // disappear.
                FillTagCache();
                _smartList.LoadDataTable();
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TagFilterSL
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(379, 273);
            this.Name = "TagSL";
            this.Text = "Line Item Tags";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
