/*
 * Shows and edits the properties of the report sections and tokens selected in the editor. It uses
 * a Property page, an Advanced page and a Customize page, and the Customize page is present only
 * when one customizable token is selected. SetSelectedObjects records the selection and rebuilds
 * _proTbl, the PropertyInfos collection and _valTbl; each table row keeps in col4 the index of its
 * PropertyInfo in a parallel list. CustomRowCellEdit picks each Value cell's editor from that
 * PropertyInfo, button cells open dialogs, and cellValueChanged passes committed edits to
 * UpdateValueChanged, which writes them into the selection, raises PropertyChanged and rebuilds
 * every page. Initialize must run before any selection is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;

using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

using Core.UI;
using Ixrerio.UI.Low;

using Core.Sys;

using Core.Rpt.Data;
using Core.Rpt.Res;

using Core.Sys.Drawing;

using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using RC = Core.Rpt.Res.RC;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Data.PLDoc;

using Core.Sys.ScaledXML;

namespace Ixrerio.UI.Reporting
{
	/// <summary>
	/// Provide a Property window to edit properties for selected objects.
	/// </summary>
	internal partial class FrmProperty : Xm8UserControl
	{
		#region initialize & cleanup

		/// <summary>
		/// Builds the designer controls first, then passes the finished control to
		/// LanguageReplacer.Replace. The data tables, the PropertyInfos collection and the tooltip
		/// are not created here but in Initialize, so nothing can be shown until Initialize has
		/// run.
		/// </summary>
		public FrmProperty()
		{
			InitializeComponent();
			// Runs after InitializeComponent, when all designer-created controls and their
			// captions already exist.
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Must be called once after construction and before SetSelectedObjects. It hands the state
		/// to the base control and keeps the parent used for undo in UpdateValueChanged. It creates
		/// the two backing tables with identical four-column schemas, the Advanced page's
		/// PropertyInfos collection and the shared hover tooltip. Calling it again replaces the
		/// tables and the collection, but the grids keep their old data sources until the next fill
		/// rebinds them.
		/// </summary>
		public void Initialize(Control parent, IXm8State xm8State)
		{
			base.Initialize(xm8State);
            _parent = parent;

            // _valTbl backs the Customize page (_propertyGrid2) and _proTbl backs the Property
            // page (propertyGrid3). The Advanced page has no table and binds to _collection
            // instead.
            _valTbl = new DataTable("grid2Tbl");
			CreateTblColumn(_valTbl);

			_proTbl = new DataTable("grid3Tbl");
			CreateTblColumn(_proTbl);

			_collection = new PropertyInfos(xm8State);
			// With ResizeRedraw off, resizing the control does not invalidate and repaint all of
			// it. The shared ToolTip created next appears after a 300 ms delay and shows even when
			// the form is inactive. SetToolTip and RemoveToolTip are the only members that change
			// its text.
			ResizeRedraw = false;

			//Tool Tip info
			_toolTip = new ToolTip
			{
				AutomaticDelay = 300,
				ShowAlways = true
			};
		}

        /// <summary>
        /// Tab page indexes, compared with _tabControl.SelectedIndex throughout. The designer adds
        /// the Property page first and the Advanced page second, so they sit at 0 and 1.
        /// FillValuationDataTable appends the Customize page only while two pages are present,
        /// which puts it at index 2, and VALUATION_TAB names that page.
        /// </summary>
        internal const int					PROPERTY_TAB	= 0;
        internal const int					ADVANCE_TAB		= 1;
        internal const int					VALUATION_TAB	= 2;
        
        /// <summary>
        /// Definition document set from outside by SetDefinitionDoc. It feeds the definition-side
        /// token list, the Estimate/Valuation rows and the duplicate-name check, and it is the
        /// source of /DESIGNER nodes when evaluation tokens are rebuilt.
        /// </summary>
        private ReportDocExt				_definitionDocExt;
		/// <summary>
		/// Comparison document built by SetTemplateDoc. It stays unset until a call has loaded at
		/// least one section; UpdateValueChanged raises TemplateSelected when it finds it null,
		/// before reading it.
		/// </summary>
		private ReportDocExt				_templateDocExt;
		/// <summary>
		/// True after a SetTemplateDoc call that had no sections to load. The token list's template
		/// button then shows RS.REP_UI_PROP_TEMPLATE_EMPTY instead of opening the list.
		/// </summary>
		private bool						_referenceIsEmpty;
        /// <summary>
        /// Set by the ReadOnly property and OR'ed into _readOnly on every single selection, so it
        /// locks all Value editors whatever each object's own PropertyReadOnly flag says.
        /// </summary>
        private bool						_alwaysReadOnly;
        /// <summary>
        /// Lock for the current selection, read by CustomRowCellEdit for every editor it builds. It
        /// is true when nothing is selected.
        /// </summary>
        private bool						_readOnly;
		/// <summary>
		/// Raised when an edit is rejected. gridView_FocusedRowChanged then moves focus back to the
		/// previous row once and clears the flag.
		/// </summary>
		private bool						_restorePos;
		private StatusBarPanel				_statusBarPanel;
        /// <summary>
        /// Points at _proInfoArray or _valInfoArray depending on the page. Handlers reassign it
        /// before using a row's col4 index, because that index only has meaning in the list that
        /// filled the row's table.
        /// </summary>
        private List<PropertyInfo>			_currentInfoArray;
        /// <summary>
        /// All selected objects, copied in SetSelectedObjects. UpdateValueChanged applies each
        /// generic property edit to every entry in turn.
        /// </summary>
        private List<TokenBase>				_selectedObjects	= new List<TokenBase>(1);
        /// <summary>
        /// First selected object, or null when nothing is selected. Most fill and edit code reads
        /// its type to decide which rows and writes apply. UpdateValueChanged reassigns it while
        /// looping over the selection, and the SetSelectedObjects call at its end sets it back to
        /// the first object.
        /// </summary>
        private object						_selectedObject;
        /// <summary>
        /// Table of the page whose editor is being chosen, used only for bounds checks.
        /// CustomRowCellEdit sets it to null for the Advanced page, which has no table.
        /// </summary>
        private DataTable					_currentTbl;
        private DataTable					_valTbl;
        private DataTable					_proTbl;
        /// <summary>
        /// Rows of the Advanced page. Unlike the two DataTables it is bound to propertyGrid4
        /// directly, so its entries are the grid's rows and GetRow returns a PropertyInfo.
        /// </summary>
        private PropertyInfos				_collection;
        /// <summary>
        /// Token picker dialog, created on the first double-button click and then reused. Its
        /// SelectedToken survives between openings, and cellValueChanged reads it again when a new
        /// evaluation row is committed.
        /// </summary>
        private FrmTokList					_tokList;
        /// <summary>
        /// Set when validation or UpdateValueChanged fails. CanLoseFocus reads it right after
        /// PostEditor to decide whether focus may leave.
        /// </summary>
        private bool						_valueChangedHadError;
        /// <summary>
        /// Editor value captured by BaseEdit_Validating before the edit was committed.
        /// cellValueChanged writes it back into the editor and the row when applying the edit
        /// throws.
        /// </summary>
        private object						_oldEditValue;
        private Control						_parent;

        /// <summary>
        /// Raised by UpdateValueChanged after every applied edit, with the whole selection in the
        /// event args, before the pages are rebuilt.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised whenever the template document is about to be needed. This happens while building
        /// page header and footer option lists, before the token list opens for a non-definition
        /// object, and when UpdateValueChanged finds no template document.
        /// </summary>
        public event ReportObjectSelectedEventHandler TemplateSelected;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null test and the
        /// call cannot make the call go through a null delegate. Every caller in this class passes
        /// freshly created, empty event args.
        /// </summary>
        private void OnTemplateSelected(ReportObjectSelectedEventArgs e)
        {
            var handler = TemplateSelected;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Stores the document only and refreshes nothing; it takes effect on the next fill or
        /// edit.
        /// </summary>
        public void SetDefinitionDoc(ReportDocExt doc)
		{
			_definitionDocExt = doc;
		}

        /// <summary>
        /// Sets and loads the template document to use for compare in this form. Compare will be shown in the Advance tab.
        /// </summary>
        public bool SetTemplateDoc(Section body, Section header, Section footer)
		{
            // Bundle up the template sections to load into the reference document
			var reportObj = new Report();
			
            var sec = body;
			var headerSec = header;
			var footerSec = footer;

            // Only the non-null sections are added, body first, then header, then footer. The
            // resulting child count decides below whether there is anything to compare against.
            if (sec != null) reportObj.Add(sec);
	        if (headerSec != null) reportObj.Add(headerSec);
			if (footerSec != null) reportObj.Add(footerSec);
            
			// Margins, name and description come from FrmReportEditor's static members, not from
			// the passed sections.
			reportObj.LeftMargin = FrmReportEditor.LeftMargin;
			reportObj.RightMargin = FrmReportEditor.RightMargin;
			reportObj.TopMargin = FrmReportEditor.TopMargin;
			reportObj.BottomMargin = FrmReportEditor.BottomMargin;
			reportObj.Name = FrmReportEditor.ReportName;
			reportObj.Description = FrmReportEditor.ReportDesc;

            // With no sections only _referenceIsEmpty changes. Any earlier _templateDocExt stays
            // in place, and the false result tells the caller that nothing was loaded.
            if (reportObj.Children.Count == 0)
            {
                _referenceIsEmpty = true;
                return false;
            }
            else
            {
                _referenceIsEmpty = false;
                var templateDocExt = new ReportDocExt();
                // Creates the document header from the bundled report's settings, with the
                // letterhead fixed to Plain. The assignments after it copy the display and filter
                // flags, which are not among CreateTemplateDoc's arguments.
                templateDocExt.CreateTemplateDoc(
                    reportObj.Name,
                    reportObj.Description.ToString(),
                    reportObj.IncludeSkt,
                    reportObj.IncludeImgs,
                    reportObj.IncludeLandscape,
                    reportObj.RightMargin,
                    reportObj.LeftMargin,
                    reportObj.TopMargin,
                    reportObj.BottomMargin,
                    reportObj.Orientation,
                    LetterHeadEnum.Plain,
                    reportObj.Version,
                    reportObj.LastModified);

                templateDocExt.Doc.IncludePriceListFilter = reportObj.IncludePriceListFilter;
                templateDocExt.Doc.IncludeSplitRR = reportObj.IncludeSplitRR;
                templateDocExt.Doc.UIAdditionOptNoShow = reportObj.UIAdditionOptNoShow;
                templateDocExt.Doc.UIShowActivityFilter = reportObj.UIShowActivityFilter;
                templateDocExt.Doc.UICategoryNoShow = reportObj.UICategoryNoShow;
                templateDocExt.Doc.UICoverageNoShow = reportObj.UICoverageNoShow;
                templateDocExt.Doc.ExcludeFromParentSelectionList = reportObj.ExcludeFromParentSelectionList;
                
                // Sections are loaded in the order they were added above. The cast holds because
                // only Section objects were added to reportObj.
                for (var i = 0; i < reportObj.Children.Count; i++)
                    templateDocExt.LoadTemplateDoc((Section)reportObj.Children[i]);

                // The field is replaced only after every section has loaded; if a load throws, the
                // previous template stays.
                _templateDocExt = templateDocExt;
                return true;
            }
		}
		#endregion
        #region construct data tbl
        /// <summary>
        /// Defines the shared four-column schema. col1 holds the property description, col2 the
        /// display value, col3 the category used for grouping and col4 the index of the row's
        /// PropertyInfo in the parallel list. String columns default to empty text and col4 to -1.
        /// </summary>
        private static void CreateTblColumn(DataTable tbl)
        {
            var column1 = new DataColumn("col1")
            {
                DataType = typeof(string),
                DefaultValue = ""
            };

            var column2 = new DataColumn("col2")
            {
                DataType = typeof(string),
                DefaultValue = ""
            };

            var column3 = new DataColumn("col3")
            {
                DataType = typeof(string),
                DefaultValue = ""
            };

            var column4 = new DataColumn("col4")
            {
                DataType = typeof(int),
                DefaultValue = -1
            };

            tbl.Columns.Add(column1);
            tbl.Columns.Add(column2);
            tbl.Columns.Add(column3);
            tbl.Columns.Add(column4);
        }
        #endregion
        #region fill data tbl
        /// <summary>
        /// Appends one grid row for info and records info in array, keeping the row and the list in
        /// step. col4 receives array.Count before the add, so with three entries already present
        /// the new row stores 3 and info lands at array[3]. Handlers later read dr[3] to get from a
        /// grid row back to its PropertyInfo.
        /// </summary>
        private static void AddTblRow(PropertyInfo info, DataTable tbl, List<PropertyInfo> array)
        {
            var newRow = tbl.NewRow();
            var col1 = tbl.Columns[0];
            var col2 = tbl.Columns[1];
            var col3 = tbl.Columns[2];
            var col4 = tbl.Columns[3];

            newRow[col1] = info.Desc;
            newRow[col2] = info.DefaultDisplayValue;
            newRow[col3] = info.Group;

            newRow[col4] = array.Count;
            array.Add(info);

            tbl.Rows.Add(newRow);
        }
        /// <summary>
        /// Appends every entry of source in order, each through AddTblRow, so the col4 indexes keep
        /// counting on from dest's current size.
        /// </summary>
        private static void AddTblRows(List<PropertyInfo> source, DataTable tbl, List<PropertyInfo> dest)
        {
            foreach (var info in source)
            {
                AddTblRow(info, tbl, dest);
            }
        }
        /// <summary>
        /// Rebuilds the Property page from _selectedObject and _selectedObjects. A Section gets a
        /// fixed set of layout, page-break and miscellaneous rows, some of them only when
        /// FrmMain.CanModifyPermanentTemplates is set. Otherwise the properties of every selected
        /// token are gathered and reduced to the ones they share. Filling also writes to a section:
        /// dependent page-break settings are cleared unless both page breaks are on. With nothing
        /// selected the table stays empty but is still rebound.
        /// </summary>
        private void FillPropertyDataTable()
        {
            // The table and the list are cleared together; a row left over from an earlier
            // selection would carry a col4 index into the new list.
            _proTbl.Rows.Clear();
            _proInfoArray.Clear();

            if (_selectedObject != null)
            {
                // Category for the layout rows. Each PropertyInfo's group string ends up in col3,
                // which the grid groups on.
                var CATEGORY = RS.REP_UI_PROP_LAYOUT;

                PropertyInfo pi;
                // Profile filter for the IncludeProfiles row. It stays All unless permanent
                // templates may be modified, in which case the selected object's Include value
                // replaces it.
                string allGrp = "All";
                if (_selectedObject is Section)
                {
                    var sec = (Section)_selectedObject;
                    // don't show description. Users that make custom reports shouldn't know about English hard-coded default reports
                    if (sec.Description.ToString().StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        // When the stored description is a resource reference, a read-only row
                        // with its translated text is added just before the editable row, so both
                        // the reference and its display text are listed.
                        AddTblRow(new PropertyInfo(Xm8State, OprType.OprText,
                                    RS.REPORTING_UI_TRANSLATED(PropertyToolTip.Description),
                                    Report.GetDisplayString(
                                        sec.Description,
                                        Xm8State.CultureCode),
                                    CATEGORY,
                                    CellEditorType.TextEdit) { ReadOnly = true },
                            _proTbl, _proInfoArray);
                    }

                    // Editable row with the raw stored description. An edit to it is applied by
                    // the Description case in UpdateValueChanged.
                    pi = new PropertyInfo(Xm8State, OprType.OprText, 
                        PropertyToolTip.Description, sec.Description.ToString()
                        , CATEGORY, CellEditorType.TextEdit);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    //each section has only one default font property
                    pi = new PropertyInfo(Xm8State, OprType.OprDialogFont, PropertyToolTip.SectionFont,
                        ReportDocExt.GetFontStyle(sec.DefaultFont), CATEGORY, CellEditorType.ButtonEdit);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    // Position and size are converted to display units here and back with
                    // GetMeasuermentFromDisplay in UpdateValueChanged. Top, Height and Width get
                    // the spin editor, while Left is built with a plain text editor.
                    pi = new PropertyInfo(Xm8State, OprType.OprDecimal, PropertyToolTip.Top,
                        FrmMain.GetMeasurementToDisplay(Xm8State, sec.Top).ToString(), CATEGORY, 
                        CellEditorType.DecimalEdit);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    pi = new PropertyInfo(Xm8State, OprType.OprText, PropertyToolTip.Left,
                        FrmMain.GetMeasurementToDisplay(Xm8State, sec.Left).ToString(), CATEGORY, 
                        CellEditorType.TextEdit);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    pi = new PropertyInfo(Xm8State, OprType.OprDecimal, PropertyToolTip.Height,
                        FrmMain.GetMeasurementToDisplay(Xm8State, sec.Height).ToString(), CATEGORY, 
                        CellEditorType.DecimalEdit);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    pi = new PropertyInfo(Xm8State, OprType.OprDecimal, PropertyToolTip.Width,
                        FrmMain.GetMeasurementToDisplay(Xm8State, sec.Width).ToString(), CATEGORY, 
                        CellEditorType.DecimalEdit);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    // Boolean properties are shown as the bool's ToString text in a combo box
                    // whose choices come from the PropertyInfo. UpdateValueChanged reads the
                    // choice back through GetActualValue and int.Parse, and any non-zero integer
                    // counts as true.
                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.KeepTogether,
                        sec.KeepTogether.ToString(), CATEGORY, CellEditorType.ComboBox);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.RightDock,
                        sec.DockToRight.ToString(), CATEGORY, CellEditorType.ComboBox);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    // CustomSection is offered only when permanent templates may be modified. The
                    // same permission gates the Name, iteration, data path, help and miscellaneous
                    // rows further down.
                    if (FrmMain.CanModifyPermanentTemplates)
                    {
                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.CustomSection,
                        sec.CustomSection.ToString(), CATEGORY, CellEditorType.ComboBox);
                    AddTblRow(pi, _proTbl, _proInfoArray);
                    }

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.SuppressIfEmpty,
                        sec.SuppressIfEmpty.ToString(), CATEGORY, CellEditorType.ComboBox);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    // SuppressWithLetterhead appears only for the section named SECTION_HEADER.
                    if (((Section)_selectedObject).Name == "SECTION_HEADER")
                    {
                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.SuppressWithLetterhead,
                        sec.SuppressWLetterhead.ToString(), CATEGORY, CellEditorType.ComboBox);
                        AddTblRow(pi, _proTbl, _proInfoArray);
                    }

                    // Page-break rows are left out for the six header and footer sections named
                    // here. Every other section gets both rows.
                    if (sec.Name != "FIRST_PAGE_FOOTER" &&
                        sec.Name != "REPORT_FOOTER" &&
                        sec.Name != "FOOTER" &&
                        sec.Name != "FIRST_PAGE_HEADER" &&
                        sec.Name != "REPORT_HEADER" &&
                        sec.Name != "HEADER")
                    {
                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.PageBreakBefore,
                            sec.PageBreakBefore.ToString(), RS.REP_UI_PROP_PAGE_BREAK, CellEditorType.ComboBox);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.PageBreakAfter,
                            sec.PageBreakAfter.ToString(), RS.REP_UI_PROP_PAGE_BREAK, CellEditorType.ComboBox);
                        AddTblRow(pi, _proTbl, _proInfoArray);
                    }

                    // readOnly is true unless both page breaks are on; for example,
                    // PageBreakBefore true with PageBreakAfter false gives true. The steps below
                    // then clear SuppressHeader, SuppressFooter, PageHeader, PageFooter and
                    // ExternalPdf on the section itself before building their rows. Filling the
                    // page therefore changes the model, and the rows show the cleared values,
                    // locked.
                    var readOnly = !sec.PageBreakBefore || !sec.PageBreakAfter;

                    if (readOnly && sec.SuppressHeader) // SuppressHeader only available if page break before and after is set to true 
                        sec.SuppressHeader = false;

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.SuppressHeader,
                        sec.SuppressHeader.ToString(), RS.REP_UI_PROP_PAGE_BREAK, CellEditorType.ComboBox);
                    pi.ReadOnly = readOnly;
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    if (readOnly && sec.SuppressFooter) // SuppressFooter only available if page break before and after is set to true 
                        sec.SuppressFooter = false;

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.SuppressFooter,
                        sec.SuppressFooter.ToString(), RS.REP_UI_PROP_PAGE_BREAK, CellEditorType.ComboBox);
                    pi.ReadOnly = readOnly;
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    if (readOnly && sec.PageHeader.Length != 0) // PageHeader only available if page break before and after is set to true 
                        sec.PageHeader = string.Empty;

                    // The page header row is a combo of the template's page header names;
                    // GetPageHeaderPropertyInfo builds its option list and its lock.
                    pi = GetPageHeaderPropertyInfo(sec);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    if (readOnly && sec.PageFooter.Length != 0) // PageFooter only available if page break before and after is set to true 
                        sec.PageFooter = string.Empty;

                    pi = GetPageFooterPropertyInfo(sec);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    if (readOnly && sec.ExternalPdf != null) // ExternalPdf only available if page break before and after is set to true 
                        sec.ExternalPdf = null;

                    pi = GetExternalPdfPropertyInfo(sec);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    // The two section-header iteration rows lock each other. Each is read-only
                    // while the other is set, and both are read-only when the section has no
                    // SectionHeader.
                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.PrintSectionHeaderEachIteration,
                        sec.PrintSecHeaderEachIteration.ToString(), CATEGORY, CellEditorType.ComboBox) 
                            { ReadOnly = (sec.PrintSecHeaderFirstTime || sec.SectionHeader == null) };
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.PrintSectionHeaderFirstIteration,
                        sec.PrintSecHeaderFirstTime.ToString(), CATEGORY, CellEditorType.ComboBox)
                            { ReadOnly = (sec.PrintSecHeaderEachIteration || sec.SectionHeader == null) };
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.SizeToContent,
                        sec.SizeToContents.ToString(), CATEGORY, CellEditorType.ComboBox);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    // GroupID 0 is shown as an empty cell, and UpdateValueChanged turns an empty
                    // cell back into 0, so 0 round-trips as empty. Any other number is shown as
                    // its digits.
                    var groupID = "";
                    if(sec.GroupID != 0)
                    {
                        groupID = sec.GroupID.ToString();
                    }
                    pi = new PropertyInfo(Xm8State, OprType.OprText, PropertyToolTip.GroupID,
                        groupID, RS.REP_UI_PROP_MISC, CellEditorType.TextEdit);
                    AddTblRow(pi, _proTbl, _proInfoArray);

                    if (FrmMain.CanModifyPermanentTemplates)
                    {
                        pi = new PropertyInfo(Xm8State, OprType.OprText, PropertyToolTip.Name, sec.Name, CATEGORY, CellEditorType.TextEdit);
                        AddTblRow(pi, _proTbl, _proInfoArray);
                        // The iteration row shows IsIterative as text, or RS.REP_UI_TRUE_FILL_PAGE
                        // when IsFillPage is set. The IsIterative case in UpdateValueChanged sets
                        // both flags when the chosen value parses to 2.
                        string sectionTypeName = sec.IsIterative.ToString();
                        if (sec.IsFillPage)
                            sectionTypeName = RS.REP_UI_TRUE_FILL_PAGE;

                        // Logical sections get no iteration rows.
                        if (!sec.IsLogicalSection)
                        {
                            pi = new PropertyInfo(Xm8State, OprType.OprIterativeSecBool, PropertyToolTip.IsIterative,
                                sectionTypeName, CATEGORY, CellEditorType.ComboBox);
                            AddTblRow(pi, _proTbl, _proInfoArray);

                            pi = new PropertyInfo(Xm8State, OprType.OprIterativeSecBool, PropertyToolTip.IsIterativeHorizontal,
                                sec.HorizontalIteration.ToString(), CATEGORY, CellEditorType.ComboBox);
                            AddTblRow(pi, _proTbl, _proInfoArray);
                        }

                        pi = new PropertyInfo(Xm8State, OprType.OprText, PropertyToolTip.DataPath, (sec.DataPath), CATEGORY, CellEditorType.TextEdit);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        // As with the description, a help text that is a resource reference gets a
                        // read-only translated row placed before its editable row.
                        if (sec.YourHelp.StartsWith(Report.RESOURCE_CONSTANT))
                        {
                            AddTblRow(new PropertyInfo(Xm8State, OprType.OprText, 
                                        RS.REPORTING_UI_TRANSLATED(PropertyToolTip.Help),
                                        Report.GetDisplayString(
                                                sec.YourHelp,
                                                Xm8State.CultureCode), 
                                        CATEGORY, 
                                        CellEditorType.TextEdit) {ReadOnly = true}, 
                                _proTbl, _proInfoArray);
                        }

                        pi = new PropertyInfo(Xm8State, OprType.OprText, PropertyToolTip.Help, sec.YourHelp, CATEGORY, CellEditorType.TextEdit);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        // The stored flag is NotShowOnUI, so the row shows its negation. The
                        // ShowOnUI case in UpdateValueChanged negates it again when writing back.
                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.ShowOnUI,
                            (!sec.NotShowOnUI).ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.IsVariation,
                            sec.IsVariation.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.IsEBRCB,
                            sec.IsEBRCB.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.MainProgress,
                            sec.MainProgress, RS.REP_UI_PROP_MISC, CellEditorType.TextEdit);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.TableContent,
                            sec.TableContent.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.NotVisibleOnProd,
                            sec.NotVisibleOnDef.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                        AddTblRow(pi, _proTbl, _proInfoArray);

                        // Estimate-only and valuation-only rows appear only for Estimate or
                        // Valuation definition documents. Each is locked while the other is set,
                        // so at most one can be switched on from here.
                        if (_definitionDocExt != null)
                        {
                            if (_definitionDocExt.DefinitionDocType == DefinitionTypeEnum.Estimate ||
                                _definitionDocExt.DefinitionDocType == DefinitionTypeEnum.Valuation)
                            {
                                pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.IsEstimateOnly,
                                    sec.IsEstSectionOnly.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                                pi.ReadOnly = sec.IsXVSectionOnly;
                                AddTblRow(pi, _proTbl, _proInfoArray);

                                pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.IsValuationOnly,
                                    sec.IsXVSectionOnly.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                                pi.ReadOnly = sec.IsEstSectionOnly;
                                AddTblRow(pi, _proTbl, _proInfoArray);
                            }
                        }

                        // Included profiles for the IncludeProfiles row that is added after this
                        // branch.
                        allGrp = ((Section)_selectedObject).Include;
                    }

                }
                else if (_selectedObjects.Count > 0)
                {
                    // ReSharper disable UseObjectOrCollectionInitializer
                    var pInfoTemp = new List<PropertyInfo>();
                    // Each selected token is wrapped in a GUI object of its type, placed at the
                    // origin with its size converted by GUIObject.PixelSize, and asked for its
                    // property list. CombineProperties then reduces the lists to the properties
                    // the tokens share.
                    for (var i = 0; i < _selectedObjects.Count; ++i)
                    {
                        var pInfo = new List<PropertyInfo>();
                        var test = (Token)_selectedObjects[i];
                        // The type tests run in this fixed order and the first match wins. A token
                        // that matches none of them contributes an empty list.
                        var selectedObject = test as LineToken;
                        if (selectedObject != null)
                        {
                            var gLine = new GUILine(Xm8State, 0.0f, 0.0f,
                                GUIObject.PixelSize(selectedObject.Width), GUIObject.PixelSize(selectedObject.Height));
                            gLine.MyToken = test;
                            pInfo.AddRange(gLine.GetProperties());
                        }
                        else
                        {
                            var token = test as CheckToken;
                            if (token != null)
                            {
                                var checkToken = new GUICheck(Xm8State, 0.0f, 0.0f,
                                    GUIObject.PixelSize(token.Width), GUIObject.PixelSize(token.Height));
                                checkToken.MyToken = token;
                                pInfo.AddRange(checkToken.GetProperties());
                            }
                            else
                            {
                                var graphicToken = test as GraphicToken;
                                if (graphicToken != null)
                                {
                                    var gGraphic = new GUIGraphic(Xm8State, 0.0f, 0.0f,
                                        GUIObject.PixelSize(graphicToken.Width), GUIObject.PixelSize(graphicToken.Height));
                                    gGraphic.MyToken = graphicToken;
                                    pInfo.AddRange(gGraphic.GetProperties());
                                }
                                else
                                {
                                    var labelToken = test as LabelToken;
                                    if (labelToken != null)
                                    {
                                        var temp = new GUILabelToken(Xm8State, 0.0f, 0.0f,
                                            GUIObject.PixelSize(labelToken.Width), GUIObject.PixelSize(labelToken.Height));
                                        temp.MyToken = test;
                                        pInfo.AddRange(temp.GetProperties());
                                    }
                                    else
                                    {
                                        var dateToken = test as DateToken;
                                        if (dateToken != null)
                                        {
                                            var dateTok = new GUIDateToken(Xm8State, 0.0f, 0.0f,
                                                GUIObject.PixelSize(dateToken.Width), GUIObject.PixelSize(dateToken.Height));
                                            dateTok.MyToken = test;
                                            pInfo.AddRange(dateTok.GetProperties());
                                        }
                                        else
                                        {
                                            var dateTimeToken = test as DateTimeToken;
                                            if (dateTimeToken != null)
                                            {
                                                var temp = new GUIDateTimeToken(Xm8State, 0.0f, 0.0f,
                                                    GUIObject.PixelSize(dateTimeToken.Width), GUIObject.PixelSize(dateTimeToken.Height));
                                                temp.MyToken = test;
                                                pInfo.AddRange(temp.GetProperties());
                                            }
                                            else
                                            {
                                                var numericToken = test as NumericToken;
                                                if (numericToken != null)
                                                {
                                                    var temp = new GUINumericToken(Xm8State, 0.0f, 0.0f,
                                                        GUIObject.PixelSize(numericToken.Width), GUIObject.PixelSize(numericToken.Height));
                                                    temp.MyToken = test;
                                                    pInfo.AddRange(temp.GetProperties());
                                                }
                                                else
                                                {
                                                    var timeToken = test as TimeToken;
                                                    if (timeToken != null)
                                                    {
                                                        var temp = new GUITimeToken(Xm8State, 0.0f, 0.0f,
                                                            GUIObject.PixelSize(timeToken.Width), GUIObject.PixelSize(timeToken.Height));
                                                        temp.MyToken = test;
                                                        pInfo.AddRange(temp.GetProperties());
                                                    }
                                                    else
                                                    {
                                                        var controlToken = test as ControlToken;
                                                        if (controlToken != null)
                                                        {
                                                            var temp = new GUIControlToken(Xm8State, 0.0f, 0.0f,
                                                                GUIObject.PixelSize(controlToken.Width), GUIObject.PixelSize(controlToken.Height));
                                                            temp.MyToken = test;
                                                            pInfo.AddRange(temp.GetProperties());
                                                        }
                                                        else
                                                        {
                                                            var textToken = test as TextToken;
                                                            if (textToken != null)
                                                            {
                                                                var temp = new GUITextToken(Xm8State, 0.0f, 0.0f,
                                                                    GUIObject.PixelSize(textToken.Width), GUIObject.PixelSize(textToken.Height));
                                                                temp.MyToken = test;
                                                                pInfo.AddRange(temp.GetProperties());
                                                            }
                                                            else
                                                            {
                                                                var sketchToken = test as SketchToken;
                                                                if (sketchToken != null)
                                                                {
                                                                    var gSketch = new GUISketch(Xm8State, 0.0f, 0.0f,
                                                                        GUIObject.PixelSize(sketchToken.Width), GUIObject.PixelSize(sketchToken.Height));
                                                                    gSketch.MyToken = test;
                                                                    pInfo.AddRange(gSketch.GetProperties());
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // pInfoTemp holds the properties common so far. CombineProperties treats
                        // an empty running list as a starting point and copies the new list whole,
                        // so the first token's properties seed it and later tokens narrow it.
                        // Values that differ between tokens are blanked.
                        pInfoTemp = CombineProperties(pInfoTemp, pInfo);
                    }
                    // ReSharper restore UseObjectOrCollectionInitializer
                    AddTblRows(pInfoTemp, _proTbl, _proInfoArray);

                }

                {
                    // Profile and project-comparison rows, added for sections and tokens alike
                    // when the object sits on the definition and permanent templates may be
                    // modified. This block runs only with a non-null _selectedObject, and an
                    // object that is not a section is cast to Token here.
                    bool isOnDfn;
                    bool isProjectComparison = false;

                    if (_selectedObject is Section)
                    {
                        isOnDfn = ((Section)_selectedObject).IsOnDefinition;
                        if (FrmMain.CanModifyPermanentTemplates)
                        {
                            isProjectComparison = ((Section)_selectedObject).IsProjectComparison;
                        }
                    }
                    else
                    {
                        isOnDfn = ((Token)_selectedObject).IsOnDefinition;
                        if (FrmMain.CanModifyPermanentTemplates)
                        {
                            allGrp = ((Token)_selectedObject).Include;
                            isProjectComparison = ((Token)_selectedObject).IsProjectComparison;
                        }
                    }

                    if (isOnDfn)
                    {
                        if (FrmMain.CanModifyPermanentTemplates)
                        {
                            pi = new PropertyInfo(Xm8State, OprType.OprProfile, PropertyToolTip.IncludeProfiles,
                                allGrp, RS.REP_UI_PROP_XPROFILE, CellEditorType.ButtonEdit);
                            AddTblRow(pi, _proTbl, _proInfoArray);

                            pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.IsProjComparison,
                                isProjectComparison.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                            AddTblRow(pi, _proTbl, _proInfoArray);

                        }
                    }
                }

            }

            // Columns are bound to the table columns by name on every fill. Grouping on col3 shows
            // the rows under their category headers.
            grid3DescColumn.FieldName = "col1";
            grid3ValueColumn.FieldName = "col2";
            grid3GroupColumn.FieldName = "col3";
            grid3IndexColumn.FieldName = "col4";

            gridGroupColumn.SortOrder = ColumnSortOrder.None;
            grid3GroupColumn.GroupIndex = 0;

            // AcceptChanges marks all rows as unchanged, so the rebuilt table carries no pending
            // row states.
            _proTbl.AcceptChanges();

            // A fresh DataView is bound each time; assigning it as DataSource makes the grid
            // reload every row, and ExpandAllGroups then opens every category.
            var dv = new DataView(_proTbl);

            propertyGrid3.DataSource = dv;
            gridView2.ExpandAllGroups();
        }

        /// <summary>
        /// Builds the page header combo row. It shows the current header name, or RS.REP_UI_NONE
        /// when none is set. The options are that none entry followed by the page header names
        /// found in the template. The row is locked unless both page breaks are on, matching the
        /// clearing done in FillPropertyDataTable.
        /// </summary>
        private PropertyInfo GetPageHeaderPropertyInfo(Section sec)
        {
            var value = (sec.PageHeader.Length == 0) ? RS.REP_UI_NONE : sec.PageHeader;
            var info = new PropertyInfo(Xm8State, OprType.OprPageHeader, PropertyToolTip.PageHeader,
                                        value, RS.REP_UI_PROP_PAGE_BREAK, CellEditorType.ComboBox, _collection);
            info.OptionDisplayList.Add(RS.REP_UI_NONE);

            AddPgHeadersOrFootersToOptionList(info, "HEADER", "SECTION_PAGE_HEADER");

            info.ReadOnly = !sec.PageBreakBefore || !sec.PageBreakAfter;

            return info;
        }

        /// <summary>
        /// Page footer counterpart of GetPageHeaderPropertyInfo; it reads the template's FOOTER
        /// element and its SECTION_PAGE_FOOTER children.
        /// </summary>
        private PropertyInfo GetPageFooterPropertyInfo(Section sec)
        {
            var value = (sec.PageFooter.Length == 0) ? RS.REP_UI_NONE : sec.PageFooter;
            var info = new PropertyInfo(Xm8State, OprType.OprPageFooter, PropertyToolTip.PageFooter,
                                        value, RS.REP_UI_PROP_PAGE_BREAK, CellEditorType.ComboBox, _collection);
            info.OptionDisplayList.Add(RS.REP_UI_NONE);

            AddPgHeadersOrFootersToOptionList(info, "FOOTER", "SECTION_PAGE_FOOTER");

            info.ReadOnly = !sec.PageBreakBefore || !sec.PageBreakAfter;

            return info;
        }

        /// <summary>
        /// Appends to info's options the description of each page header or footer token defined in
        /// the template. TemplateSelected is raised first, and _templateDocExt must be set once it
        /// returns, because its head element is read straight away. Only the first head child whose
        /// Name equals headerOrFooterName is searched; the method returns after scanning that
        /// child's children and adds nothing when no element matches.
        /// </summary>
        private void AddPgHeadersOrFootersToOptionList(PropertyInfo info, string headerOrFooterName, 
                                                       string pgHeaderOrFooterName)
        {
            OnTemplateSelected(new ReportObjectSelectedEventArgs());

            var headerEle = _templateDocExt.Doc.HeadElement;
            // Headers (children of HeaderRec element)
            for (var ele = headerEle.FirstChild; ele != null; ele = ele.NextSib)
            {
                // Previously selected section
                if (ele.GetStringAttribute(ATTR_NAME) != headerOrFooterName) continue;
                // Children of previously selected header
                for (var child = ele.FirstChild; child != null; child = child.NextSib)
                {
                    // Get the name of the pg header/footer token
                    var childName = SysString.StripNumericFromEnd(child.GetStringAttribute(ATTR_NAME));
                    // Children are compared by name after StripNumericFromEnd, and each child that
                    // matches adds its Desc attribute as an option.
                    if (childName != pgHeaderOrFooterName) continue;
                    info.OptionDisplayList.Add(child.GetStringAttribute(ATTR_DESC));
                }
                return;
            }
        }

        /// <summary>
        /// Builds the external PDF row. The cell reads PDF when the section holds at least one byte
        /// of attached PDF and is empty otherwise, and its button opens the file dialog in
        /// repositoryItemButtonEdit1_ButtonClick. Like the other page-break rows, it is locked
        /// unless both page breaks are on.
        /// </summary>
        private PropertyInfo GetExternalPdfPropertyInfo([NotNull] Section sec)
        {
            var pdfBytes = sec.ExternalPdf;
            var value = (pdfBytes != null && pdfBytes.Length > 0) ? "PDF" : string.Empty;

            return new PropertyInfo(Xm8State, OprType.OprExternalPdfDialogOpen, PropertyToolTip.ExternalPDF,
                                    value, RS.REP_UI_PROP_PAGE_BREAK, CellEditorType.ButtonEdit)
                       {
                           ReadOnly = !sec.PageBreakBefore || !sec.PageBreakAfter
                       };
        }

        /// <summary>
        /// The Advanced grid binds to PropertyInfo objects rather than a DataTable, so its columns
        /// name PropertyInfo properties. The group index is set and all groups are expanded before
        /// each fill.
        /// </summary>
        private void ConfigAdvTbl()
        {
            grid4DescColumn.FieldName = "Desc";
            grid4ValueColumn.FieldName = "DefaultDisplayValue";
            gridGroupColumn.SortOrder = ColumnSortOrder.None;
            grid4GroupColumn.GroupIndex = 0;
            gridView3.ExpandAllGroups();
        }
        /// <summary>
        /// Rebuilds _collection, the Advanced page's rows, for the single selected object. Tokens
        /// get print-if, bold-if and underline-if rows depending on their exact class, then a
        /// PrintOnlyIf row and one row per child token. Sections get a PrintOnlyIf row and one row
        /// per child evaluation token. A stored value that is a resource reference gets an extra
        /// read-only row with its translated text just before it. The collection is bound to
        /// propertyGrid4 at the end.
        /// </summary>
        private void FillAdvanceDataInfo()
        {
            _collection.Clear();

            PropertyInfo pi;
            // readOnly ends up as the lock of the token's PrintOnlyIf row; each case sets it when
            // a competing print condition is already active.
            bool readOnly = false;

            if (_selectedObject is Token)
            {
                bool printIfEmpty;
                // The switch is on the runtime class name, so only these exact classes get the
                // extra rows. A class derived from one of them gets none of them.
                switch (_selectedObject.GetType().Name)
                {
                case "TimeToken":
                    printIfEmpty = false;
                    var timeToken = _selectedObject as TimeToken;
                    if (timeToken == null) break;//the break statement itself only exit switch statement, all code run through it
                    // PrintOnlyIf and PrintIfEmpty lock each other. A non-empty PrintOnlyIf locks
                    // the PrintIfEmpty row; otherwise a PrintIfEmpty of true locks the PrintOnlyIf
                    // row through readOnly. For example, an empty PrintOnlyIf with PrintIfEmpty
                    // true leaves PrintIfEmpty editable and locks PrintOnlyIf.
                    if (timeToken.PrintOnlyIf.Length != 0)
                    {
                        printIfEmpty = true;
                    }
                    else if (timeToken.PrintIfEmpty)
                        readOnly = true;
                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.PrintIfEmpty,
                        timeToken.PrintIfEmpty.ToString(), RS.REP_UI_PROP_PRINTIF, CellEditorType.ComboBox, _collection);
                    pi.ReadOnly = printIfEmpty;
                    _collection.Add(pi);

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.BoldOnlyIf, 
                        timeToken.BoldOnlyIf, 
                        "", CellEditorType.TextEdit, _collection);
                    // For a condition that is a resource reference, the read-only translated row
                    // goes into the collection before the editable one, so it is listed first.
                    if (timeToken.BoldOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.BoldOnlyIf), 
                            Report.GetDisplayString(timeToken.BoldOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);         

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.UnderlineOnlyIf, 
                        timeToken.UnderlineOnlyIf, 
                        "", CellEditorType.TextEdit, _collection);
                    if (timeToken.UnderlineOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.UnderlineOnlyIf), 
                            Report.GetDisplayString(timeToken.UnderlineOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);
                    break;
                // Same rows and locking rules as the TimeToken case, for a DateToken.
                case "DateToken":
                    readOnly = false;
                    printIfEmpty = false;
                    var dateToken = _selectedObject as DateToken;
                    if (dateToken == null) break;//the break statement itself only exit switch statement, all code run through it
                    if (dateToken.PrintOnlyIf.Length != 0)
                    {
                        printIfEmpty = true;
                    }                        
                    else if (dateToken.PrintIfEmpty)
                        readOnly = true;

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.PrintIfEmpty,
                        dateToken.PrintIfEmpty.ToString(), RS.REP_UI_PROP_PRINTIF, CellEditorType.ComboBox, _collection);
                    pi.ReadOnly = printIfEmpty;
                    _collection.Add(pi);

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.BoldOnlyIf, 
                        dateToken.BoldOnlyIf, 
                        "", CellEditorType.TextEdit, _collection);
                    if (dateToken.BoldOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.BoldOnlyIf), 
                            Report.GetDisplayString(dateToken.BoldOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.UnderlineOnlyIf, 
                        dateToken.UnderlineOnlyIf, 
                        "", CellEditorType.TextEdit, _collection);
                    if (dateToken.UnderlineOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.UnderlineOnlyIf), 
                            Report.GetDisplayString(dateToken.UnderlineOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);
                    break;
               
                // Same rows and locking rules as the TimeToken case, for a DateTimeToken.
                case "DateTimeToken":
                    readOnly = false;
                    printIfEmpty = false;
                    var dateTimeToken = _selectedObject as DateTimeToken;
                    if (dateTimeToken == null) break;//the break statement itself only exit switch statement, all code run through it
                    if (dateTimeToken.PrintOnlyIf.Length != 0)
                    {
                        printIfEmpty = true;
                    }
                    else if (dateTimeToken.PrintIfEmpty)
                        readOnly = true;

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.PrintIfEmpty,
                        dateTimeToken.PrintIfEmpty.ToString(), RS.REP_UI_PROP_PRINTIF, CellEditorType.ComboBox, _collection);
                    pi.ReadOnly = printIfEmpty;
                    _collection.Add(pi);

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.BoldOnlyIf, 
                        dateTimeToken.BoldOnlyIf, 
                        "", CellEditorType.TextEdit, _collection);
                    if (dateTimeToken.BoldOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.BoldOnlyIf), 
                            Report.GetDisplayString(dateTimeToken.BoldOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.UnderlineOnlyIf, 
                        dateTimeToken.UnderlineOnlyIf, 
                        "", CellEditorType.TextEdit, _collection);
                    if (dateTimeToken.UnderlineOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.UnderlineOnlyIf), 
                            Report.GetDisplayString(dateTimeToken.UnderlineOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);
                    break;
                
                // ReSharper disable SwitchStatementMissingSomeCases
                case "LabelToken":
                    // For labels the competing conditions are PrintOnlyIf and the associated
                    // token. A non-empty PrintOnlyIf locks the association row; otherwise an
                    // association that is neither empty nor RS.GLOBAL_NONE locks the PrintOnlyIf
                    // row.
                    var printOnlyIf = false;
                    var labelToken = _selectedObject as LabelToken;
                    if (labelToken == null) break;//the break statement itself only exit switch statement, all code run through it
                    if (labelToken.PrintOnlyIf.Length != 0)
                    {
                        printOnlyIf = true;
                    }
                    else if (labelToken.PrintOnAssociatedToken.Length != 0 && 
                        labelToken.PrintOnAssociatedToken != RS.GLOBAL_NONE)
                    {
                        readOnly = true;
                    }
                    // The association row also receives the label token itself, unlike the other
                    // rows built here.
                    pi = new PropertyInfo(Xm8State, OprType.OprAssociated, 
                        PropertyToolTip.PrintOnAssociatedTok, 
                        labelToken.PrintOnAssociatedToken, "", 
                        CellEditorType.ComboBox, labelToken, _collection);
                    pi.ReadOnly = printOnlyIf;
                    if (labelToken.PrintOnAssociatedToken.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.PrintOnAssociatedTok), 
                            Report.GetDisplayString(labelToken.PrintOnAssociatedToken,
                            Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi); 

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.BoldOnlyIf, 
                        labelToken.BoldOnlyIf, "", CellEditorType.TextEdit, _collection);
                    if (labelToken.BoldOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.BoldOnlyIf), 
                            Report.GetDisplayString(labelToken.BoldOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.UnderlineOnlyIf, 
                        labelToken.UnderlineOnlyIf, 
                        "", CellEditorType.TextEdit, _collection);
                    if (labelToken.UnderlineOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.UnderlineOnlyIf), 
                            Report.GetDisplayString(labelToken.UnderlineOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);
                    break;

                case "NumericToken":
                    var numericToken = _selectedObject as NumericToken;
                    if (numericToken == null) break;//the break statement itself only exit switch statement, all code run through it
                    // A numeric token that prints when zero has its PrintOnlyIf row locked. The
                    // PrintIfZero case in UpdateValueChanged refills this page, so the lock
                    // follows the new value.
                    readOnly = numericToken.PrintIfZero;

                    pi = new PropertyInfo(Xm8State, OprType.OprBool, PropertyToolTip.PrintIfZero,
                        numericToken.PrintIfZero.ToString(), RS.REP_UI_PROP_PRINTIF, CellEditorType.ComboBox, _collection);
                    _collection.Add(pi); 

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.BoldOnlyIf, 
                        numericToken.BoldOnlyIf, "", CellEditorType.TextEdit, _collection);
                    if (numericToken.BoldOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.BoldOnlyIf), 
                            Report.GetDisplayString(numericToken.BoldOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);

                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.UnderlineOnlyIf, 
                        numericToken.UnderlineOnlyIf, 
                        "", CellEditorType.TextEdit, _collection);
                    if (numericToken.UnderlineOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        var test = new PropertyInfo(Xm8State, OprType.OprText,
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.UnderlineOnlyIf), 
                            Report.GetDisplayString(numericToken.UnderlineOnlyIf,
                                Xm8State.CultureCode), 
                            "", CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    _collection.Add(pi);
                    break;
                
                // Text tokens get only the bold-if and underline-if rows from the switch, with no
                // print-if row.
                case "TextToken":
                    var textToken = _selectedObject as TextToken;
                    if (textToken != null)
                    {
                        // ReSharper restore SwitchStatementMissingSomeCases
                        pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.BoldOnlyIf,
                            textToken.BoldOnlyIf, "", 
                            CellEditorType.TextEdit, 
                            _collection);
                        if (textToken.BoldOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                        {
                            var test = new PropertyInfo(Xm8State, OprType.OprText,
                                RS.REPORTING_UI_TRANSLATED(PropertyToolTip.BoldOnlyIf), 
                                Report.GetDisplayString(textToken.BoldOnlyIf,
                                Xm8State.CultureCode), 
                                "", CellEditorType.TextEdit);
                            test.ReadOnly = true;
                            _collection.Add(test);
                        }
                        _collection.Add(pi);

                        pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.UnderlineOnlyIf, 
                            textToken.UnderlineOnlyIf, 
                            "", CellEditorType.TextEdit, _collection);
                        if (textToken.UnderlineOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                        {
                            var test = new PropertyInfo(Xm8State, OprType.OprText,
                                RS.REPORTING_UI_TRANSLATED(PropertyToolTip.UnderlineOnlyIf), 
                                Report.GetDisplayString(textToken.UnderlineOnlyIf,
                                Xm8State.CultureCode), 
                                "", CellEditorType.TextEdit);
                            test.ReadOnly = true;
                            _collection.Add(test);
                        }
                        _collection.Add(pi);
                    }
                    break;
                }
                // Every token, whatever its class, then gets its PrintOnlyIf row and one row per
                // child token.
                var token = _selectedObject as Token;

                //PrintOnlyIf
                if (token != null)
                {
                    // A PrintOnlyIf that is a resource reference keeps the reference in the
                    // editable row and adds a read-only row translated with the translator's
                    // culture. Otherwise the editable row shows GetPrintOnlyIf for the current
                    // culture code.
                    if (token.PrintOnlyIf.StartsWith(Report.RESOURCE_CONSTANT))
                    {
                        pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.PrintOnlyIf,
                            token.PrintOnlyIf, RS.REP_UI_PROP_PRINTIF, CellEditorType.TextEdit, _collection);
                        
                        var test = new PropertyInfo(Xm8State, OprType.OprText, 
                            RS.REPORTING_UI_TRANSLATED(PropertyToolTip.PrintOnlyIf), 
                            Report.GetDisplayString(token.PrintOnlyIf, 
                                Xm8State.Translator.Culture), 
                            RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
                        test.ReadOnly = true;
                        _collection.Add(test);
                    }
                    else
                    {
                        pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.PrintOnlyIf,
                           token.GetPrintOnlyIf(Xm8State.CultureCode), RS.REP_UI_PROP_PRINTIF, 
                           CellEditorType.TextEdit,  _collection);
                    }

                    // The lock computed by the switch applies here, after either branch has built
                    // the row.
                    pi.ReadOnly = readOnly;
                    _collection.Add(pi);

                    // Each child token of the selected token becomes a double-button row named
                    // after the child and showing its description. A child description that is a
                    // resource reference also gets a read-only translated row named from the
                    // child's name.
                    for (var i = 0; i < token.Children.Count; ++i)
                    {
                        var vToken = (Token)token.Children[i];
                        if (vToken.Description.StartsWith(Report.RESOURCE_CONSTANT)) // vtoken is a resource constant
                        {
                            pi = new PropertyInfo(Xm8State, OprType.OprAllTokenList, "Translated " + vToken.Name + " desc",
                                PropertyToolTip.PrintOnlyToken,
                                 Report.GetDisplayString(
                                    vToken.Description,
                                    Xm8State.CultureCode), "",
                                 CellEditorType.DoubleButtonEdit,  _collection);
                            pi.ReadOnly = true;
                            _collection.Add(pi);
                        }

                        pi = new PropertyInfo(Xm8State, OprType.OprAllTokenList, vToken.Name,
                                 PropertyToolTip.PrintOnlyToken, vToken.Description, "",
                                 CellEditorType.DoubleButtonEdit, _collection);
                        // When the PropertyInfo has no node path of its own, the child's LinkPath
                        // is used. CustomRowCellEdit later enables one of the two buttons from
                        // this path's /DESIGNER or /TEMPLATE prefix.
                        if (pi.NodePath.Length == 0)
                        {
                            pi.NodePath = vToken.LinkPath;
                        }
                        // Data path and token type are carried along so that OnlyIfValidate can
                        // build the evaluation tokens it checks expressions against.
                        pi.DataPath = vToken.DataPath;
                        pi.TokType = vToken.Type;

                        _collection.Add(pi);
                    }
                }
            }
            else if (_selectedObject is Section)
            {
                // For a section the read-only translated PrintOnlyIf row is always added, before
                // the editable row.
                var section = _selectedObject as Section;
                if (section != null)
                {
                    pi = new PropertyInfo(Xm8State, OprType.OprTokenList, PropertyToolTip.PrintOnlyIf,
                        section.PrintOnlyIf.GetString(Xm8State.CultureCode), 
                        RS.REP_UI_PROP_PRINTIF, CellEditorType.TextEdit,  _collection);
                    var prop = new PropertyInfo(Xm8State, OprType.OprText, 
                        RS.REPORTING_UI_TRANSLATED(PropertyToolTip.PrintOnlyIf), 
                        Report.GetDisplayString(section.PrintOnlyIf, Xm8State.CultureCode), 
                        RS.REP_UI_PROP_PRINTIF, 
                        CellEditorType.TextEdit);
                    prop.ReadOnly = true;

                    _collection.Add(prop);
                    _collection.Add(pi);

                    for (var i = 0; i < section.Children.Count; ++i)
                    {
                        // Only children that are tokens and evaluation tokens become rows; every
                        // other child is skipped.
                        if (!(section.Children[i] is Token))
                            continue;

                        var token = (Token)section.Children[i];
                        if (!token.IsEvalToken)
                            continue;

                        // Section evaluation rows take their lock from readOnly, which stays false
                        // for sections because the token switch never ran.
                        pi = new PropertyInfo(Xm8State, OprType.OprAllTokenList, token.Name,
                            PropertyToolTip.PrintOnlyToken, token.Description, RS.REP_UI_PROP_PRINTIF, 
                            CellEditorType.DoubleButtonEdit, _collection)
                            {
                                ReadOnly = readOnly,
                                DataPath = token.DataPath,
                                TokType = token.Type
                            };
                        if (pi.NodePath.Length == 0)
                        {
                            pi.NodePath = token.LinkPath;
                        }
                        _collection.Add(pi);
                    }
                }
            }

            // The grid reads the collection directly. The |= keeps the view options the designer
            // set and adds one flag to them.
            propertyGrid4.DataSource = _collection;
            gridView3.ViewOptions |= (ViewOptionsFlags)512;
        }

        /// <summary>
        /// Rebuilds the Customize page for a single customizable token: each parameter reference in
        /// its DataPath becomes an editable row, and a numeric token with an empty DataPath gets a
        /// PercentageOf row. For any other selection the Customize page is removed and the Property
        /// page is selected.
        /// </summary>
        private void FillValuationDataTable()
        {
            _valTbl.Rows.Clear();
            _valInfoArray.Clear();

            if (_selectedObject is Token && ((Token)_selectedObject).Customizable)
            {
                // The page is appended only while the control holds just the Property and Advanced
                // pages, so repeated fills never add it twice and it always lands at
                // VALUATION_TAB.
                if (_tabControl.Controls.Count == 2)
                {
                    _tabControl.Controls.AddRange(new Control[] { _tabCustom });
                }

                // Scans the data path one character at a time. Bracketed parts are parameter
                // references handled by SetToken, parenthesised parts are skipped whole, and an N
                // that starts NEW_TOKEN( skips to the closing parenthesis. Apart from the '('
                // case, each case leaves index on the last character it consumed, and the shared
                // increment at the bottom steps past it.
                var dataPath = ((Token)_selectedObject).DataPath;
                var len = dataPath.Length;
                var index = 0;

                while (index < len)
                {
                    var c = dataPath[index];
                    switch (c)
                    {
                        // Jumps past the matching ')' and skips the loop's own increment with
                        // continue; an unclosed '(' ends the scan. For example, in F(a)[3] index
                        // moves from 1 to 4.
                        case '(':
                            index = dataPath.IndexOf(')', index);
                            if (index == -1)
                                index = len;
                            else
                                index = checked(index + 1);
                            continue;

                        // With A[12,5]B and index 1, the parameter is 12. SetToken stores default
                        // value 5 and leaves index on the ']' at 6, and the loop's increment then
                        // resumes at B.
                        case '[':
                            var commaIndex = dataPath.IndexOf(',', index);
                            var closeIndex = dataPath.IndexOf(']', index);
                            if (commaIndex == -1 || (closeIndex != -1 && closeIndex < commaIndex))
                            {
                                commaIndex = closeIndex;
                            }
                            
                            // The parameter ID runs up to the first comma, or up to "]" when there
                            // is no comma before it. For example, "[12,5]" gives "12".
                            var tok = checked(dataPath.Substring(index + 1, commaIndex - index - 1));
                            SetToken(tok, dataPath, ref index);                  
                            break;

                        // An N that does not start NEW_TOKEN( advances eight positions here, plus
                        // one from the loop's increment. For NEW_TOKEN( the index moves to the
                        // next ')' and the increment steps past it.
                        case 'N':
                            if (dataPath.Substring(index).StartsWith("NEW_TOKEN(")) 
                            {
                                index = dataPath.IndexOf(')', index);
                            }
                            else
                            {
                                index = checked(index + 8);
                            }
                            break;

                        // A dot, like any character not listed, is simply stepped over.
                        case '.':
                            break;
                    }
                    index = checked(index + 1);
                }

                // An empty DataPath on a numeric token gives a single PercentageOf row in its own
                // group; its button opens the percentage dialog.
                if (_selectedObject is NumericToken && ((NumericToken) _selectedObject).DataPath.Length == 0)
                {
                    AddTblRow(
                        new PropertyInfo(
                            Xm8State, OprType.OprDialogPercentageOf, PropertyToolTip.PercentageOf,
                            ((NumericToken)_selectedObject).PercentageOf, "", CellEditorType.ButtonEdit) { Group = "PercentageOf" },
                        _valTbl, _valInfoArray);
                }

                // Same binding and grouping steps as on the Property page, applied to the
                // Customize grid and _valTbl.
                gridDescColumn.FieldName = "col1";
                gridValueColumn.FieldName = "col2";
                gridGroupColumn.FieldName = "col3";
                gridIdexColumn.FieldName = "col4";

                gridGroupColumn.SortOrder = ColumnSortOrder.None;
                gridGroupColumn.GroupIndex = 0;

                _valTbl.AcceptChanges();

                var dv2 = new DataView(_valTbl);

                _propertyGrid2.DataSource = dv2;
                gridView1.ExpandAllGroups();
            }
            else
            {
                // Without a single customizable token the page is removed if present, and the
                // Property page is selected.
                if (_tabControl.Controls.Contains(_tabCustom))
                {
                    _tabControl.Controls.Remove(_tabCustom);
                    _tabControl.SelectedIndex = PROPERTY_TAB;
                }
            }
        }

        /// <summary>
        /// Adds one Customize row for the parameter reference tok, read from dataPath at the '['
        /// position curPos. It then moves curPos to where the scan in FillValuationDataTable should
        /// continue. The default value is the text after the comma, or the parameter number itself
        /// when the bracket has no comma. A default of ? or one starting with NEW_TOKEN produces no
        /// row.
        /// </summary>
        private void SetToken(string tok, string dataPath, ref int curPos)
        {
            // An empty parameter, as in [] or [,x], adds nothing and leaves curPos unchanged.
            if (tok.Length == 0)
                return;

            // A NEW_TOKEN parameter is skipped up to its closing parenthesis.
            if (tok.StartsWith("NEW_TOKEN"))
            {
                curPos = dataPath.IndexOf(')', curPos);
                return;
            }

            // The parameter must be an integer; int.Parse throws FormatException otherwise. The
            // number goes to the PropertyInfo constructor, and UpdateValueChanged later looks the
            // reference up again through info.ID.
            var tokNum = int.Parse(tok);
            var info = new PropertyInfo(Xm8State, tokNum);

            var comma = dataPath.IndexOf(',', curPos);
            var closingBrack = dataPath.IndexOf(']', curPos);

            // With no closing bracket after curPos, no row is added and curPos advances by the
            // parameter length minus one.
            if (closingBrack == -1)
            {
                curPos = checked(curPos + (tok.Length - 1));
                return;
            }

            // A bracket with no comma before its ']', such as [12], uses the parameter itself as
            // the default: 12 here. curPos moves forward by the parameter length, in A[12]B from 1
            // to 3, and the scan steps on through the ']'.
            if (comma == -1 || comma > closingBrack)
            {
                info.DefaultValue = tok;
                curPos = checked(curPos + tok.Length);
            }
            else
            {
                // With a comma inside the bracket, the text between the comma and ']' is the
                // default: in A[12,5]B that is 5, and curPos moves to the ']' at 6.
                var defValue = checked(dataPath.Substring(comma + 1, closingBrack - comma - 1));
                // A ? or NEW_TOKEN default adds no row; curPos goes to the next ']' so the scan
                // moves past the reference.
                if (defValue == "?" || defValue.StartsWith("NEW_TOKEN"))
                {
                    curPos = dataPath.IndexOf(']', curPos);
                    return;
                }

                info.DefaultValue = defValue;
                curPos = closingBrack;
            }

            // The row is written directly rather than through AddTblRow but follows the same rule:
            // col4 gets the list size before the info is appended. Every parameter row is grouped
            // under Parameters.
            var newRow = _valTbl.NewRow();
            var col1 = _valTbl.Columns[0];
            var col2 = _valTbl.Columns[1];
            var col3 = _valTbl.Columns[2];
            var col4 = _valTbl.Columns[3];

            newRow[col1] = info.Desc;
            newRow[col2] = info.DefaultDisplayValue;
            newRow[col3] = info.Group = "Parameters";

            newRow[col4] = _valInfoArray.Count;
            _valTbl.Rows.Add(newRow);

            _valInfoArray.Add(info);
        }

        /// <summary>
        /// Main entry point. It records the selection, derives the read-only state and status-bar
        /// text from the first object, and rebuilds the Property page for any selection. Only a
        /// single selection gets the Advanced and Customize pages, which are filled here; with
        /// several objects or none, both pages are removed. UpdateValueChanged calls this again
        /// after every applied edit.
        /// </summary>
        public void SetSelectedObjects(List<TokenBase> selectedObjects)
        {
            // The list is copied, so later changes to _selectedObjects, such as the Clear for an
            // empty selection, leave the caller's list alone.
            _selectedObjects = new List<TokenBase>(selectedObjects);

            if (selectedObjects.Count == 1)
            {
                _selectedObject = selectedObjects[0]; 
                if (_selectedObject is Section)
                {
                    // The section's PropertyReadOnly flag, or the control-wide ReadOnly setting,
                    // locks every Value editor for this selection.
                    _readOnly = ((Section)_selectedObject).PropertyReadOnly || _alwaysReadOnly;
                    if (_statusBarPanel != null)
                    {
                        // When the object has help text, the status bar shows it translated for
                        // the current culture; otherwise it shows the description.
                        if (((Section)_selectedObject).YourHelp.Length > 0)
                        {
                            _statusBarPanel.Text = Report.GetDisplayString(
                                ((Section)_selectedObject).YourHelp,
                                Xm8State.CultureCode);
                        }
                        else
                        {
                            _statusBarPanel.Text = ((Section)_selectedObject).GetDescription(
                                Xm8State.CultureCode);
                        }
                    }
                }
                else
                {
                    _readOnly = ((Token)_selectedObject).PropertyReadOnly || _alwaysReadOnly;
                    if (_statusBarPanel != null)
                    {
                        if (((Token)_selectedObject).YourHelp.Length > 0)
                        {
                            _statusBarPanel.Text = Report.GetDisplayString(
                                ((Token)_selectedObject).YourHelp,
                                Xm8State.CultureCode);
                        }
                        else
                        {
                            _statusBarPanel.Text = Report.GetDisplayString(
                                ((Token)_selectedObject).Description, 
                                Xm8State.CultureCode);
                        }
                    }
                }
            }
            else if (selectedObjects.Count > 1)
            {
                // With several objects the first one drives the type-dependent code, and the
                // status bar shows <MULT>.
                _selectedObject = selectedObjects[0];
                if (_statusBarPanel != null)
                {
                    _statusBarPanel.Text = "<MULT>";
                }
            }
            else
            {
                // With nothing selected all editing is locked, and FillPropertyDataTable leaves
                // the table empty.
                _selectedObject = null;
                _selectedObjects.Clear();
                _readOnly = true;
            }

            // BeginUpdate and EndUpdate bracket each refill so the grid repaints once after all
            // rows have been added.
            propertyGrid3.BeginUpdate();
            FillPropertyDataTable();
            propertyGrid3.EndUpdate();

            // A previous multi-selection may have removed the Advanced page, so it is added back
            // here. It lands at index 1, because the Customize page is always removed along with
            // it.
            if (_selectedObjects.Count == 1)
            {
                if (!_tabControl.Controls.Contains(_tabAdv))
                {
                    _tabControl.Controls.Add(_tabAdv);
                }

                // Column binding runs before the collection is filled and bound.
                ConfigAdvTbl();
                
                propertyGrid4.BeginUpdate();
                FillAdvanceDataInfo();
                propertyGrid4.EndUpdate();             
              
                _propertyGrid2.BeginUpdate();
                FillValuationDataTable();
                _propertyGrid2.EndUpdate();
            }
            else
            {
                // Several objects, or none, leave only the Property page.
                if (_tabControl.Controls.Contains(_tabAdv))
                {
                    _tabControl.Controls.Remove(_tabAdv);
                }
                if (_tabControl.Controls.Contains(_tabCustom))
                {
                    _tabControl.Controls.Remove(_tabCustom);
                }
            }
        }
        #endregion

        /// <summary>
        /// Handles clicks on button and double-button cells. It finds the PropertyInfo of the
        /// focused row on the current page and acts on its OprID. Most cases open a dialog and,
        /// when it is accepted, write the result into info.DefaultValue and the editor's text. The
        /// image, PDF and percentage cases also write straight into the selected object. OprIDs not
        /// listed do nothing.
        /// </summary>
        private void repositoryItemButtonEdit1_ButtonClick(object sender, ButtonClickEventArgs e)
        {
            PropertyInfo info = null;

            DataRow dr = null;
            // sender is the in-cell editor, and setting its Text is how a dialog result reaches
            // the cell.
            var repoItem = (TextEdit)sender;

            // On the Advanced page the focused row object is the PropertyInfo itself.
            if (_tabControl.SelectedIndex == ADVANCE_TAB)
            {
                var _row = gridView3.GetRow(gridView3.FocusedRowHandle);
                if (_row != null)
                {
                    info = (PropertyInfo) _row;
                }
                else
                {
                    // With no focused row, a blank PropertyInfo created with 0 is used instead.
                    info = new PropertyInfo(Xm8State, 0);
                }
            }
            else
            {
                // On the table pages the current list is chosen first, because the row's col4
                // index only has meaning in that list.
                if (_tabControl.SelectedIndex == PROPERTY_TAB)
                {
                    _currentInfoArray = _proInfoArray;
                    dr = gridView2.GetDataRow(gridView2.FocusedRowHandle);
                }
                else if (_tabControl.SelectedIndex == VALUATION_TAB)
                {
                    _currentInfoArray = _valInfoArray;
                    dr = gridView1.GetDataRow(gridView1.FocusedRowHandle);
                }

                if (dr != null)
                {
                    var i = (int) dr[3];
                    info = _currentInfoArray[i];
                }
            }

            // No row found, or a page index not handled above, ends the click with nothing done.
            if (info == null)
                return;

            switch (info.OprID)
            {
                case OprType.OprDialogFont:
                    // The cell text is the font's string form. GetFont turns it into the dialog's
                    // starting font, and GetFontStyle turns the chosen font back into text.
                    using (var dlg = new FontDialog())
                    {
                        dlg.Font = ReportDocExt.GetFont(info.DefaultValue);
                        if (dlg.ShowDialog() != DialogResult.Cancel)
                        {
                            info.DefaultValue = ReportDocExt.GetFontStyle(dlg.Font);
                            repoItem.Text = info.DefaultValue;
                        }
                    }
                    break;

                // Opens the percentage dialog on the numeric token itself; accepting it clears the
                // token's DataPath. The cell text is rebuilt afterwards, even when the dialog was
                // cancelled.
                case OprType.OprDialogPercentageOf:
                    var numTok = (NumericToken) _selectedObject;
                    using (var dlg = new PercentageOfForm())
                    {
                        dlg.Initialize(ref numTok);
                        if (dlg.ShowDialog() != DialogResult.Cancel)
                        {
                            numTok.DataPath = "";
                        }
                    }
                    var txtVal = "";
                    // The text is built only when both token descriptions are set. Option 0 gives
                    // A / B * 100, any other option gives A * B %, and otherwise the cell becomes
                    // empty.
                    if (numTok.TokenName1Desc.Length != 0 && numTok.TokenName2Desc.Length != 0)
                    {
                        if (numTok.SelectedOption == 0)
                        {
                            txtVal = numTok.TokenName1Desc + " / " + numTok.TokenName2Desc + " * 100";
                        }
                        else
                        {
                            txtVal = numTok.TokenName1Desc + " * " + numTok.TokenName2Desc + " %";
                        }
                    }
                    info.DefaultValue = txtVal;
                    repoItem.Text = info.DefaultValue;
                    break;

                // The include-profile dialog starts from the current profile string, and its
                // result replaces that string only on OK.
                case OprType.OprProfile:
                    using (var dlg = new ReportFilterItems())
                    {
                        dlg.Initialize(Xm8State, info.DefaultValue);
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            info.DefaultValue = dlg.GetTokenProfileString();
                            repoItem.Text = info.DefaultValue;
                        }
                    }
                    break;

                // Picks an image file, converts it with XImage.ConvertToStdPhoto and stores it on
                // the GraphicToken as JPEG bytes; the cell then shows the file name.
                case OprType.OprDialogOpen:
                    var imageDlg = new OpenFileDialog
                                            {
                                                CheckFileExists = true,
                                                CheckPathExists = true,
                                                Multiselect = false,
                                                Filter = RS.IMAGE_FILTER
                                            };
                    if (Core.UI.WrappedFileDialog.ShowModal(this, imageDlg, true) == DialogResult.OK)
                    {
                        // Any exception while loading, converting or saving clears the token's
                        // image bytes and shows the invalid-image error; the cell text is left as
                        // it was.
                        try
                        {
                            using (var img = Image.FromFile(imageDlg.FileName, false))
                            {
                                using (var conImg = XImage.ConvertToStdPhoto(img))
                                {
                                    var ms = new MemoryStream();

                                    conImg.Save(ms, ImageFormat.Jpeg);
                                    ((GraphicToken)_selectedObject).ImageBytes = ms.ToArray();
                                    ms.Close();
                                }
                            }
                            info.DefaultValue = imageDlg.FileName;
                            repoItem.Text = info.DefaultValue;
                        }
                        catch
                        {
                            ((GraphicToken)_selectedObject).ImageBytes = null;
                            MessageBoxOld.SeriousError(this, RS.REP_UI_GC_INVALID_IMAGE);
                        }
                    }

                    break;

                // Reads the chosen file's bytes into the section's ExternalPdf. A read failure
                // clears the attachment and shows the invalid-PDF error.
                case OprType.OprExternalPdfDialogOpen:
                    var pdfDlg = new OpenFileDialog
                                        {
                                            CheckFileExists = true,
                                            CheckPathExists = true,
                                            Multiselect = false,
                                            Filter = SysFile.ConstructMultFilter(new[] { RS.XC_PDF_FILTER })
                                        };
                    if (Core.UI.WrappedFileDialog.ShowModal(this, pdfDlg, true) == DialogResult.OK)
                    {
                        try
                        {
                            var bytes = SysFile.ReadAllBytes(pdfDlg.FileName);
                            ((Section)_selectedObject).ExternalPdf = bytes;

                            info.DefaultValue = pdfDlg.FileName;
                            repoItem.Text = info.DefaultValue;
                        }
                        catch
                        {
                            ((Section)_selectedObject).ExternalPdf = null;
                            MessageBoxOld.SeriousError(this, RS.REP_UI_GC_INVALID_PDF);
                        }
                    }
                    break;

                // The do-not-wrap dialog offers PrintHelper.PunctuationChars and starts from the
                // current characters. The stored value and the shown text are produced by two
                // different ReportDocExt formatters.
                case OprType.OprDoNotWrapOn:
                    using (var dnwo = new FrmDoNotWrapOn())
                    {
                        dnwo.Initialize(PrintHelper.PunctuationChars, ReportDocExt.StringToCharList(info.DefaultValue));
                        if (dnwo.ShowDialog(this) == DialogResult.OK)
                        {
                            info.DefaultValue = ReportDocExt.CharListToString(dnwo.DoNotWrapOnChars);
                            repoItem.Text = ReportDocExt.GetFormattedDoNotWrapOnDisplayString(dnwo.DoNotWrapOnChars);
                        }
                    }
                    break;

                // Opens the token picker. Button 0 lists tokens from the template document and is
                // refused for objects on the definition; the other button uses the definition
                // document as reference. isOnDfn decides which document is passed on as
                // AffectedDocExt.
                case OprType.OprAllTokenList:
                    var selObj = _selectedObject;
                    if (selObj == null)
                        return;
                    var selObjToken = selObj as Token;
                    var selObjSec = selObj as Section;
// ReSharper disable once PossibleNullReferenceException
                    var isOnDfn = selObjSec != null ? selObjSec.IsOnDefinition : selObjToken.IsOnDefinition;

                    // On the first click the picker is created and initialised with the documents
                    // for the pressed button.
                    if (_tokList == null)
                    {
                        if (e.Button == 0 /* the stand-in ButtonEdit passes the pressed button's index */)
                        {
                            if (isOnDfn)
                            {
                                MessageBoxOld.InfoNoParent(RS.REP_UI_PROP_TEMPLATE_LIST_NOT_AVAIL);
                                return;
                            }
                            else
                            {
                                // TemplateSelected is raised before the template is checked, and
                                // an empty template stops here with a message.
                                OnTemplateSelected(new ReportObjectSelectedEventArgs());

                                if (!_referenceIsEmpty)
                                {
                                    _tokList = new FrmTokList();
                                    _tokList.Initialize(ref _templateDocExt, _templateDocExt, selObj, Xm8State);
                                }
                                else
                                {
                                    MessageBoxOld.InfoNoParent(RS.REP_UI_PROP_TEMPLATE_EMPTY);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // For the other button, TemplateSelected is raised only for objects
                            // that are not on the definition, the only case in which the template
                            // document is passed on.
                            if (!isOnDfn)
                            {
                                OnTemplateSelected(new ReportObjectSelectedEventArgs());
                            }
                            _tokList = new FrmTokList();
                            _tokList.Initialize(ref _definitionDocExt,
                                isOnDfn ? _definitionDocExt : _templateDocExt, selObj, Xm8State);
                                _tokList.EntryNodePath = info.NodePath;
                                _tokList.ReferenceDocExt = _definitionDocExt;
                                _tokList.AffectedDocExt = isOnDfn ? _definitionDocExt : _templateDocExt;
                                _tokList.CompareObject = selObj;
                        }

                    }
                    else
                    {
                        // Later clicks reuse the picker and reset only its entry path, documents
                        // and compare object.
                        if (e.Button == 0 /* the stand-in ButtonEdit passes the pressed button's index */)
                        {
                            if (isOnDfn)
                            {
                                MessageBoxOld.InfoNoParent(RS.REP_UI_PROP_TEMPLATE_LIST_NOT_AVAIL);
                                return;
                            }
                            else
                            {
                                // The template button also clears the previous SelectedToken, so a
                                // cancelled pick does not reuse the last one.
                                _tokList.SelectedToken = null;
                                OnTemplateSelected(new ReportObjectSelectedEventArgs());

                                if (!_referenceIsEmpty)
                                {
                                    _tokList.EntryNodePath = info.NodePath;
                                    _tokList.ReferenceDocExt = _templateDocExt;
                                    _tokList.AffectedDocExt = _templateDocExt;
                                    _tokList.CompareObject = selObj;
                                }
                                else
                                {
                                    MessageBoxOld.InfoNoParent(RS.REP_UI_PROP_TEMPLATE_EMPTY);
                                    return;
                                }
                            }

                        }
                        else
                        {
                            if (!isOnDfn)
                            {
                                OnTemplateSelected(new ReportObjectSelectedEventArgs());
                            }
                            _tokList.EntryNodePath = info.NodePath;
                            _tokList.ReferenceDocExt = _definitionDocExt;
                            _tokList.AffectedDocExt = isOnDfn ? _definitionDocExt : _templateDocExt;
                            _tokList.CompareObject = selObj;
                        }
                    }
                    // ShowDialog blocks until the picker closes; only a selected token changes the
                    // row.
                    _tokList.ShowDialog();

                    // The picked token's text fills the cell: a label gives its text for the
                    // current culture, and any other token gives its translated description. Type,
                    // node path and data path are copied as well; they are used by later
                    // validation and when UpdateValueChanged rebuilds the evaluation token.
                    if (_tokList.SelectedToken != null)
                    {
// ReSharper disable PossibleNullReferenceException
                        if (_tokList.SelectedToken is LabelToken)
                            info.DefaultValue = 
                                ((LabelToken)_tokList.SelectedToken).GetText(Xm8State.CultureCode);
                        else info.DefaultValue = Report.GetDisplayString(_tokList.SelectedToken.Description, 
                            Xm8State.CultureCode);
// ReSharper restore PossibleNullReferenceException      
                        info.TokType = _tokList.SelectedToken.Type;
                        info.NodePath = _tokList.SelectedToken.NodePath;
                        info.DataPath = _tokList.SelectedToken.DataPath;
                        repoItem.Text = info.DefaultValue;                       
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the PropertyInfo behind rowHandle on the current page, or null. On the Advanced
        /// page the row object is the PropertyInfo. On the other two pages the row's col4 index is
        /// looked up in the matching list, and an index at or past the end of the list yields null.
        /// </summary>
        private PropertyInfo GetCellEditorInfo(int rowHandle)
        {
            PropertyInfo info = null;
            if (_tabControl.SelectedIndex == ADVANCE_TAB)
            {
                var _row = gridView3.GetRow(rowHandle);
                if (_row != null)
                {
                    PropertyInfo pi = (PropertyInfo) _row;
                    info = pi;
                }
            }
            else
            {
                DataRow dr = null;
                if (_tabControl.SelectedIndex == PROPERTY_TAB)
                {
                    dr = gridView2.GetDataRow(rowHandle);
                    _currentInfoArray = _proInfoArray;
                }
                else if (_tabControl.SelectedIndex == VALUATION_TAB)
                {
                    dr = gridView1.GetDataRow(rowHandle);
                    _currentInfoArray = _valInfoArray;
                }

                if (dr != null)
                {
                    var ind = (int) dr[3];
                    if (ind < _currentInfoArray.Count)
                    {
                        var pi = _currentInfoArray[ind];
                        info = pi;
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Chooses the editor for each Value cell from the row's PropertyInfo. Text, spin, combo
        /// and double-button editors are created fresh on every call. Button, append and color
        /// cells share the designer's repository items, so their state is set on every call. Cells
        /// outside the current page's rows or columns, and non-Value cells whose info is null, get
        /// no custom editor.
        /// </summary>
        private void CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // The current page decides which table and list are used for the bounds check and the
            // col4 lookup.
            if(_tabControl.SelectedIndex == PROPERTY_TAB)
            {
                _currentTbl = _proTbl;
                _currentInfoArray = _proInfoArray;
            }
            else if(_tabControl.SelectedIndex == ADVANCE_TAB)
            {
                _currentTbl = null;
            }
            else if(_tabControl.SelectedIndex == VALUATION_TAB)
            {
                _currentTbl = _valTbl;
                _currentInfoArray = _valInfoArray;
            }

            // Row handles must be non-negative and, on the table pages, within the table. On the
            // Advanced page the handle may go up to and equal the collection count.
            if (e.RowHandle >= 0 && e.Column.ColumnHandle >= 0 &&
                ((_tabControl.SelectedIndex == ADVANCE_TAB && e.RowHandle <= _collection.Count) ||
                 (_currentTbl != null && e.Column.ColumnHandle < _currentTbl.Columns.Count &&
                  e.RowHandle < _currentTbl.Rows.Count)))
            {
                var info = GetCellEditorInfo(e.RowHandle);
                // A Value cell with no PropertyInfo gets a blank one created with 0, so it still
                // receives an editor from the switch.
                if (info == null)
                {
                    if (e.Column.Caption == "Value")
                    {
                        info = new PropertyInfo(Xm8State, 0);
                    }
                    else
                    {
                        e.RepositoryItem = null;
                        return;
                    }
                }

                // Only the Value column gets a custom editor; the other columns keep the view's
                // default.
                if (e.Column.Caption != "Value") return;
                switch (info.CellType)
                {
                    case CellEditorType.TextEdit:
                        var txtItem = new RepositoryItemTextEdit();
                        txtItem.Properties.AllowFocused = false;
                        txtItem.Properties.AutoHeight = false;
                        txtItem.Properties.BorderStyle = BorderStyles.NoBorder;
                        // Either lock disables the editor on a white background, but ReadOnly is
                        // set only from the row's own flag. A row locked only by _readOnly is
                        // therefore disabled but not marked read-only.
                        if (_readOnly || info.ReadOnly)
                        {
                            txtItem.Properties.DisabledBackColor = Color.White;
                            txtItem.Properties.Enabled = false;
                            txtItem.Properties.ReadOnly = info.ReadOnly;
                        }
                        e.RepositoryItem = txtItem;
                        break;

                    // Spin editor for measurements, limited to 0 through 999 with at most eight
                    // typed characters.
                    case CellEditorType.DecimalEdit:
                        var spinItem = new RepositoryItemSpinEdit();
                        spinItem.Properties.AllowFocused = false;
                        spinItem.Properties.AutoHeight = false;
                        
                        spinItem.Properties.MinValue = new decimal(0);
                        spinItem.Properties.MaxValue = new decimal(999);
                        // Border width steps by new decimal(125, 0, 0, false, 4), that is 125
                        // scaled by 10^4 or 0.0125. All other measurements step by 25 scaled by
                        // 10^2, that is 0.25.
                        if (info.PropertyToolTipID == PropertyToolTip.BorderWidth)
                        {
                            spinItem.Properties.Increment = new decimal(125, 0, 0, false, 4);
                        }
                        else
                        {
                            spinItem.Properties.Increment = new decimal(25, 0, 0, false, 2);
                        }
                        spinItem.Properties.MaxLength = 8;
                        spinItem.Properties.BorderStyle = BorderStyles.NoBorder;

                        // Same lock handling as the text editor.
                        if (_readOnly || info.ReadOnly)
                        {
                            spinItem.Properties.DisabledBackColor = Color.White;
                            spinItem.Properties.Enabled = false;
                            spinItem.Properties.ReadOnly = info.ReadOnly;
                        }
                        e.RepositoryItem = spinItem;
                        break;

                    // Combo choices come from the PropertyInfo's OptionDisplayList, and
                    // DisableTextEditor limits the cell to those choices.
                    case CellEditorType.ComboBox:
                        var combItem = new RepositoryItemComboBox();
                        combItem.Properties.AllowFocused = false;
                        combItem.Properties.AutoHeight = false;
                        combItem.Properties.BorderStyle = BorderStyles.NoBorder;
                        combItem.Properties.ButtonsBorderStyle = BorderStyles.Style3D;
                        combItem.Properties.UseCtrlScroll = true;

                        combItem.Properties.Items.Clear();
                        combItem.Properties.Items.AddRange(info.OptionDisplayList);
                        combItem.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;

                        // Unlike the text and spin editors, a locked combo is always marked
                        // read-only as well.
                        if (_readOnly || info.ReadOnly)
                        {
                            combItem.Properties.DisabledBackColor = Color.White;
                            combItem.Properties.Enabled = false;
                            combItem.Properties.ReadOnly = true;
                        }
                        e.RepositoryItem = combItem;
                        break;

                    // Every ButtonEdit cell shares repositoryItemButtonEdit1, so both branches set
                    // Enabled and ReadOnly explicitly. Without the enabling branch, one locked
                    // cell would leave the shared editor disabled for the next unlocked one.
                    case CellEditorType.ButtonEdit:
                        repositoryItemButtonEdit1.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                        if (_readOnly || info.ReadOnly)
                        {
                            repositoryItemButtonEdit1.Properties.DisabledBackColor = Color.White;
                            repositoryItemButtonEdit1.Properties.Enabled = false;
                            repositoryItemButtonEdit1.Properties.ReadOnly = true;
                        }
                        else
                        {
                            repositoryItemButtonEdit1.Properties.DisabledBackColor = Color.White;
                            repositoryItemButtonEdit1.Properties.Enabled = true;
                            repositoryItemButtonEdit1.Properties.ReadOnly = false;
                        }
                        e.RepositoryItem = repositoryItemButtonEdit1;
                        break;

                    // Fresh button editor with a second button added. Both buttons raise
                    // repositoryItemButtonEdit1_ButtonClick, which tells them apart by button
                    // index.
                    case CellEditorType.DoubleButtonEdit:
                        var repItem = new RepositoryItemButtonEdit();
                        repItem.MouseHover += repositoryItemEdit_MouseHover;
                        repItem.Properties.AllowFocused = false;
                        repItem.Properties.AutoHeight = false;
                        repItem.Properties.BorderStyle = BorderStyles.NoBorder;
                        repItem.Properties.Buttons.Add(new EditorButton("", false, (ButtonPredefines)4, null, -1,
                            HorizontalAlignment.Center, new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0),
                            SystemColors.WindowText, Color.Empty, Keys.None, BorderStyles.Style3D));
                        repItem.Properties.ButtonsBorderStyle = BorderStyles.Style3D;
                        repItem.ButtonClick += repositoryItemButtonEdit1_ButtonClick;

                        if (_readOnly || info.ReadOnly)
                        {
                            repItem.Properties.DisabledBackColor = Color.White;
                            repItem.Properties.Enabled = false;
                            repItem.Properties.ReadOnly = true;
                        }
                        else
                        {
                            // For unlocked rows with a node path, a /DESIGNER path enables only
                            // button 1 and a /TEMPLATE path enables only button 0, matching the
                            // documents that the click handler opens for each button.
                            if(info.NodePath.Length > 0)
                            {
                                if (info.NodePath.StartsWith("/DESIGNER"))
                                {
                                    repItem.Properties.Buttons[0].Enabled = false;
                                    repItem.Properties.Buttons[1].Enabled = true;
                                }
                                else if (info.NodePath.StartsWith("/TEMPLATE"))
                                {
                                    repItem.Properties.Buttons[0].Enabled = true;
                                    repItem.Properties.Buttons[1].Enabled = false;
                                }
                            }

                        }
                        e.RepositoryItem = repItem;
                        break;

                    // Reuses the shared button editor. The handler is removed before it is added,
                    // so the designer's subscription and this one together still leave a single
                    // call per click.
                    case CellEditorType.ButtonEditAppend:
                        repositoryItemButtonEdit1.Properties.AllowFocused = false;
                        repositoryItemButtonEdit1.Properties.AutoHeight = false;
                        repositoryItemButtonEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
                        repositoryItemButtonEdit1.Properties.ButtonsBorderStyle = BorderStyles.Style3D;
                        repositoryItemButtonEdit1.ButtonClick -= repositoryItemButtonEdit1_ButtonClick;
                        repositoryItemButtonEdit1.ButtonClick += repositoryItemButtonEdit1_ButtonClick;
                        if (_readOnly || info.ReadOnly)
                        {
                            repositoryItemButtonEdit1.Properties.DisabledBackColor = Color.White;
                            repositoryItemButtonEdit1.Properties.Enabled = false;
                            repositoryItemButtonEdit1.Properties.ReadOnly = true;
                        }
                        e.RepositoryItem = repositoryItemButtonEdit1;
                        break;

                    // The shared color editor is reset on every call, like the shared button
                    // editor.
                    case CellEditorType.ColorEdit:
                        if (_readOnly || info.ReadOnly)
                        {
                            repositoryItemColorEdit1.Properties.DisabledBackColor = Color.White;
                            repositoryItemColorEdit1.Properties.Enabled = false;
                            repositoryItemColorEdit1.Properties.ReadOnly = true;
                        }
                        else
                        {
                            repositoryItemColorEdit1.Properties.DisabledBackColor = Color.White;
                            repositoryItemColorEdit1.Properties.Enabled = true;
                            repositoryItemColorEdit1.Properties.ReadOnly = false;
                        }
// ReSharper disable once RedundantAssignment
                        e.RepositoryItem = repositoryItemColorEdit1;
                        break;

                    // Any other editor type leaves the Value cell without a custom editor.
                    default:
// ReSharper disable once RedundantAssignment
                        e.RepositoryItem = null;
                        break;
                }
            }
            else
            {
                e.RepositoryItem = null;
            }
        }

        /// <summary>
        /// Switching pages points _currentTbl and _currentInfoArray at that page's table and list;
        /// nothing is refilled here.
        /// </summary>
        private void _tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is TabControl)
            {
                if (_tabControl.SelectedIndex == PROPERTY_TAB)
                {
                    propertyGrid3.BeginUpdate();
                    _currentTbl = _proTbl;
                    _currentInfoArray = _proInfoArray;
                    propertyGrid3.EndUpdate();
                }
                else if (_tabControl.SelectedIndex == ADVANCE_TAB)
                {
                    propertyGrid4.BeginUpdate();
                    propertyGrid4.EndUpdate();
                }
                else if (_tabControl.SelectedIndex == VALUATION_TAB)
                {
                    _propertyGrid2.BeginUpdate();
                    _currentTbl = _valTbl;
                    _currentInfoArray = _valInfoArray;
                    _propertyGrid2.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Setting e.Menu to null leaves all three views without their built-in grid menu.
        /// </summary>
        private void ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            e.Menu = null;
        }

        /// <summary>
        /// Receives every committed cell edit. It finds the edited PropertyInfo, copies the new
        /// value into it (and into the row on the table pages), then calls UpdateValueChanged. A
        /// FormatException from parsing the value restores the previous value, sets _restorePos and
        /// shows a warning; any other exception is restored the same way and then rethrown.
        /// </summary>
        private void cellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // The error flag is cleared first, so CanLoseFocus sees only the outcome of this edit.
            _valueChangedHadError = false;
            if (e == null)
                return;

            var view = sender as GridView;

            PropertyInfo info = null;
            DataRow dr = null;

            // Index 1 is the Advanced page. There the focused row object is the PropertyInfo, and
            // its DefaultValue takes the active editor's text.
            if (_tabControl.SelectedIndex == 1)
            {
                var _row = gridView3.GetRow(gridView3.FocusedRowHandle);
                {
                    info = (PropertyInfo) _row;

                    if (view != null) info.DefaultValue = view.ActiveEditor.Text;

                    // An edit in the last row of the collection counts as a new row: with five
                    // entries, row handle 4 gives 5 - 4 = 1. A new row without a name gets the
                    // next TokN name, plus the node path and parent data path of the token last
                    // picked in the picker, when there is one.
                    if (_collection.Count - e.RowHandle == 1) //add Row
                    {
                        info = GetCellEditorInfo(e.RowHandle);
                        if (info != null)
                        {
                            if (info.Desc.Length == 0) info.Desc = GetNextTokName();
                            if (_tokList != null && _tokList.SelectedToken != null)
                            {
                                info.NodePath = _tokList.SelectedToken.NodePath;
                                info.EvalParentDataPath = _tokList.SelectedToken.ParentDataPath;
                            }
                        }
                    }
                }
            }
            else
            {
                // On the table pages the focused row's col4 index locates the PropertyInfo. The
                // new value goes into col2 and into DefaultDisplayValue, the text that
                // UpdateValueChanged converts.
                if (_tabControl.SelectedIndex == PROPERTY_TAB)
                {
                    dr = gridView2.GetDataRow(gridView2.FocusedRowHandle);
                    _currentInfoArray = _proInfoArray;
                }
                else if (_tabControl.SelectedIndex == VALUATION_TAB)
                {
                    dr = gridView1.GetDataRow(gridView1.FocusedRowHandle);
                    _currentInfoArray = _valInfoArray;
                }
                if (dr != null)
                {
                    info = _currentInfoArray[(int)dr[3]];
                    dr[1] = e.Value;
                    info.DefaultDisplayValue = (string)e.Value;
                }
            }

            // A false result, as from a rejected name or condition, marks the edit as failed
            // without any exception.
            try
            {
                _valueChangedHadError = !UpdateValueChanged(sender, info);
            }
            catch (Exception ex)
            {
                _restorePos = true;
                _valueChangedHadError = true;

                if (view != null)
                {
                    // The previous value captured by BaseEdit_Validating is put back into the
                    // editor, and on the table pages also into the row and DefaultDisplayValue.
                    if (view.ActiveEditor != null) view.ActiveEditor.Text = _oldEditValue.ToString();
                }

                if (_tabControl.SelectedIndex != 1 && _valueChangedHadError)
                {
                    if (dr != null)
                    {
                        dr[1] = _oldEditValue.ToString();
                        info.DefaultDisplayValue = _oldEditValue.ToString();
                    }
                }

                if (ex is FormatException)
                {
                    MessageBoxOld.Warning(this, ex.Message);
                }
                else throw;
            }
        }

        /// <summary>
        /// Applies the edit in info to the selection and returns false when a name or condition was
        /// rejected. Evaluation-token rows, whose names start with Tok or ESTIMATE_, create,
        /// replace or delete a token under the selected object. On the Customize page the value is
        /// written into the token's DataPath. Otherwise the property named by PropertyToolTipID is
        /// set on every selected object. Afterwards PropertyChanged is raised and all pages are
        /// rebuilt, keeping the focused cell.
        /// </summary>
        private bool UpdateValueChanged(object s, PropertyInfo info)
        {
            bool retVal = true;

            //updating for undo
            if (_parent != null)
            {
                // Only a parent that is a FrmMain gets its undo state updated, and this happens
                // before any value reaches the model.
                var frmMain = _parent as FrmMain;
                if (frmMain != null)
                {
                    frmMain.UpdateUndo();
                }    
            }

            var view = s as GridView;
            //set data after the focus cell changed
            if (info.Desc.StartsWith("Tok") || info.Desc.StartsWith("ESTIMATE_"))
            {
                //trim deletion
                info.DefaultDisplayValue = info.DefaultDisplayValue.Trim();

                // Evaluation rows act only once they have a node path, set from the token picker
                // or from the stored link path.
                if (info.NodePath.Length > 0)
                {
                    Token currentTok = null;

                    Section currentSec = null;
                    if (_selectedObject is Token)
                    {
                        currentTok = (Token) _selectedObject;
                    }
                    else
                    {
                        currentSec = (Section) _selectedObject;
                    }

                    ReportDocExt doc;
                    // The template document is used for user-created tokens and for objects under
                    // /TEMPLATE, and the definition document for everything else. TemplateSelected
                    // is raised first when no template is loaded yet.
                    if (currentTok != null && (currentTok.UserCreated || currentTok.NodePath.StartsWith("/TEMPLATE"))
                        || currentSec != null && currentSec.NodePath.StartsWith("/TEMPLATE"))
                    {
                        if (_templateDocExt == null)
                        {
                            OnTemplateSelected(new ReportObjectSelectedEventArgs());
                        }

                        doc = _templateDocExt;
                    }
                    else
                    {
                        doc = _definitionDocExt;
                    }

                    // A non-empty value creates or replaces the evaluation token; an empty value
                    // deletes it.
                    if (info.DefaultDisplayValue.Length != 0)
                    {
                        object curTok;

                        // The referenced token is read from the definition for /DESIGNER paths and
                        // from the template otherwise, and then copied through doc.
                        if (info.NodePath.StartsWith("/DESIGNER"))
                        {
                            var node = _definitionDocExt.Doc.SelectSingleNode(info.NodePath);
                            curTok = doc.FillTokenFromNode(node, false);
                            var defTok = curTok as Token;
                            defTok.ParentDataPath = info.EvalParentDataPath;
                            info.DefaultValue = defTok.Description; //info.DefaultValue is actually description for 
                                                                    //estimate value (All attributes with name Tok*)
                        }
                        else
                        {
                            if (_templateDocExt == null)
                            {
                                OnTemplateSelected(new ReportObjectSelectedEventArgs());
                            }
                            var node = _templateDocExt.Doc.SelectSingleNode(info.NodePath);
                            curTok = doc.FillTokenFromNode(node, false);
                        }
                        // A T element is built from the referenced token and then given the row
                        // name as Name, the cell text as Desc, the node path as LinkPath, zeroed
                        // size and position attributes and the evalTok flag. It is then turned
                        // back into a token.
                        var tokEle = doc.Doc.CreateElement(ELE_TOKEN);
                        doc.FillNodeFromToken(tokEle, curTok);
                        tokEle.WriteAttribute(ATTR_NAME, info.Desc);
                        tokEle.WriteAttribute(ATTR_DESC, info.DefaultDisplayValue);
                        tokEle.WriteAttribute(ATTR_LINK_PATH, info.NodePath);
                        tokEle.WriteAttribute(ATTR_HEIGHT, "0");
                        tokEle.WriteAttribute(ATTR_WIDTH, "0|0");
                        tokEle.WriteAttribute(ATTR_TOP, "0|0");
                        tokEle.WriteAttribute(ATTR_LEFT, "0|0");
                        tokEle.WriteAttribute(ATTR_EVAL_TOK, "1");
                        if (currentSec != null)
                        {
                            //if on design element, give this element a NO_SHOW attribute
                            tokEle.WriteAttribute(ATTR_NO_SHOW, "1");
                        }
                        var newTok = doc.FillTokenFromNode(tokEle, false);
                        var newToken = newTok as Token;

                        if (currentTok != null && newToken != null)
                        {
                            //Delete token then add, otherwise token won't have parent
                            if (!currentTok.RemoveToken(info.Desc))
                            {
                                // When no token of that name existed, FixNameEval renames the new
                                // one to one above the highest Tok number among the parent's
                                // evaluation tokens.
                                FixNameEval(currentTok, newToken);
                            }
                            currentTok.AddToken(newToken);
                        }
                        else if (currentSec != null && newToken != null)
                        {
                            if (!currentSec.RemoveToken(newToken.Name))
                            {
                                FixNameEval(currentSec, newToken);
                            }

                            currentSec.Add(newToken);
                        }

                    }
                    else
                    {
                        // Deleting removes the token from the selected object, then its XML node,
                        // found by an XPath built from the selected object's node path, and
                        // finally the Advanced row.
                        var isOnDesignElement = false;
                        if (currentTok != null)
                        {
                            currentTok.RemoveToken(info.Desc);
                        }
                        else if (currentSec != null)
                        {
                            currentSec.RemoveToken(info.Desc);
                            isOnDesignElement = true;
                        }

                        string delTokEleXPath;
                        string temp;
                        if (isOnDesignElement)
                        {
                            delTokEleXPath = "/S[@Name=\"";
                        }
                        else
                        {
                            delTokEleXPath = "/T[@Name=\"";
                        }

                        var xpathExpression = string.Empty;
                        // For a section the path is cut at the first /S[@Name=" step, so a node
                        // path /DESIGNER/S[@Name="Body"] with row name Tok2 gives
                        // /DESIGNER/S[@Name="Tok2"]. Without that step, the element step is
                        // appended to the whole path.
                        if (isOnDesignElement)
                        {
                            var secObj = _selectedObject as Section;
                            if (secObj != null)
                            {
                                temp = secObj.NodePath;
                                var index = temp.IndexOf(delTokEleXPath);
                                if (index != -1)
                                {
                                    xpathExpression = temp.Substring(0, index) + delTokEleXPath + info.Desc + "\"]";
                                }
                                else
                                {
                                    xpathExpression = secObj.NodePath + delTokEleXPath + info.Desc + "\"]";
                                }
                            }
                        }
                        else
                        {
                            // For a token the element step is appended to its node path: P becomes
                            // P/T[@Name="Tok2"] for row Tok2.
                            xpathExpression = ((Token)_selectedObject).NodePath + delTokEleXPath + info.Desc + "\"]";
                        }

                        if (xpathExpression.Length > 0)
                        {
                            doc.DeleteNode(xpathExpression);
                        }
                        gridView3.DeleteRow(gridView3.FocusedRowHandle);//delete current row once the info.NodePath is empty
                    }
                }
            }

            // Customize page edits rewrite the parameter reference inside the token's DataPath;
            // the PercentageOf row is also written to the numeric token directly.
            if (_tabControl.SelectedIndex == VALUATION_TAB && ((Token)_selectedObject).Customizable)
            {
                var defVal = info.GetActualValue(info.DefaultDisplayValue);

                var dataPath = ((Token)_selectedObject).DataPath;
                if (info.Desc == "Percentage of")
                {
                    ((NumericToken) _selectedObject).PercentageOf = defVal;
                }

                // The reference is found as [ID, or as [ID]. For example, with DataPath A[12,5]B,
                // ID 12 and new value 7, index ends at 2 and subStr is ,5]B. The result is A[12 +
                // ,7 + ]B, that is A[12,7]B; A[12]B becomes A[12,7]B the same way.
                var bindValue = info.ID.ToString();
                var index = dataPath.IndexOf("[" + bindValue + ",");
                if (index == -1)
                {
                    index = dataPath.IndexOf("[" + bindValue + "]");
                }
                if (index != -1)
                {
                    index = checked(index + 1);
                    var subStr = dataPath.Substring(checked(index + bindValue.Length));
                    // An empty remainder replaces the reference number itself and makes the new
                    // value the row's ID.
                    if (subStr.Length == 0)
                    {
                        ((Token) _selectedObject).DataPath = dataPath.Substring(0, index) + defVal;
                        info.ID = int.Parse(defVal);
                    }
                    else
                    {
                        ((Token) _selectedObject).DataPath = dataPath.Substring(0, checked(index + bindValue.Length))
                                                             + "," + defVal 
                                                             + subStr.Substring(subStr.IndexOf(']')); 
                    }
                }
            }
            else
            {
                // On all other pages the value is converted once by GetActualValue and applied to
                // each selected object in turn.
                var defVal = info.GetActualValue(info.DefaultDisplayValue);
        
                // className is taken from the object selected before the loop and is used for
                // every object in it.
                var className = _selectedObject.GetType().Name;

                // Rows whose PropertyToolTipID is Empty are not written to the selection.
                if (info.PropertyToolTipID != PropertyToolTip.Empty)
                {
                    var printOnlyIf = string.Empty;

                    // _selectedObject is reassigned to each object, so the cases that cast it act
                    // on that object. SetSelectedObjects at the end sets it back to the first.
                    foreach (var selObj in _selectedObjects)
                    {
                        _selectedObject = selObj;
                        var selSec = _selectedObject as Section;
                        var selToken = _selectedObject as Token;
                        switch (info.PropertyToolTipID)
                        {
                            // A description that is a resource reference is stored only if
                            // RC.GetStr finds the resource, which it signals by throwing;
                            // otherwise a warning is shown and the old value stays. Plain text
                            // replaces a resource reference, and on sections it is stored for the
                            // current culture.
                            case PropertyToolTip.Description:
                                if (selSec != null)
                                {
                                    if (defVal.StartsWith(Report.RESOURCE_CONSTANT))
                                    {
                                        try
                                        {
                                            var str = defVal.Replace(Report.RESOURCE_CONSTANT, "");
                                            RC.GetStr(str);
                                            selSec.Description = new MultiLangString(defVal);
                                        }
                                        catch
                                        {
                                            MessageBoxOld.WarningNoParent("Resource value does not exist.");
                                        }
                                    }
                                    else
                                    {
                                        // don't show description. Users that make custom reports shouldn't 
                                        // know about English hard-coded default reports
                                        if (selSec.Description.ToString().StartsWith(Report.RESOURCE_CONSTANT))
                                        {
                                            selSec.Description = new MultiLangString("");
                                        }
                                        selSec.SetDescription(Xm8State.CultureCode, defVal);
                                    }
                                }
                                else
                                {
                                    if (defVal.StartsWith(Report.RESOURCE_CONSTANT))
                                    {
                                        try
                                        {
                                            var str = defVal.Replace(Report.RESOURCE_CONSTANT, "");
                                            RC.GetStr(str);
                                            // ReSharper disable once PossibleNullReferenceException
                                            selToken.Description = defVal;
                                        }
                                        catch
                                        {
                                            MessageBoxOld.WarningNoParent("Resource value does not exist.");
                                        }
                                    }
                                    else
                                    {
                                        // ReSharper disable once PossibleNullReferenceException
                                        selToken.Description = defVal;
                                    }
                                }
                                break;

                            // Boolean values arrive as integer text. int.Parse gives the number
                            // and Convert.ToBoolean makes any non-zero value true, so 1 sets the
                            // flag and 0 clears it. Non-numeric text throws FormatException, which
                            // cellValueChanged handles.
                            case PropertyToolTip.KeepTogether:
                                selSec.KeepTogether = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.SuppressIfEmpty:
                                selSec.SuppressIfEmpty = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.SuppressWithLetterhead:
                                selSec.SuppressWLetterhead = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            // When both page breaks end up on, the Property page is refilled at
                            // once so the dependent rows unlock; the PageBreakAfter case does the
                            // same.
                            case PropertyToolTip.PageBreakBefore:
                                selSec.PageBreakBefore = Convert.ToBoolean(int.Parse(defVal));
                                if (selSec.PageBreakBefore && selSec.PageBreakAfter)
                                {
                                    propertyGrid3.BeginUpdate();
                                    FillPropertyDataTable();
                                    propertyGrid3.EndUpdate();
                                }
                                break;

                            case PropertyToolTip.PrintSectionHeaderEachIteration:
                                selSec.PrintSecHeaderEachIteration = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.PrintSectionHeaderFirstIteration:
                                selSec.PrintSecHeaderFirstTime = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.PageBreakAfter:
                                selSec.PageBreakAfter = Convert.ToBoolean(int.Parse(defVal));
                                if (selSec.PageBreakBefore && selSec.PageBreakAfter)
                                {
                                    propertyGrid3.BeginUpdate();
                                    FillPropertyDataTable();
                                    propertyGrid3.EndUpdate();
                                }
                                break;

                            case PropertyToolTip.SuppressHeader:
                                selSec.SuppressHeader = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.SuppressFooter:
                                selSec.SuppressFooter = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.PageHeader:
                                selSec.PageHeader = defVal;
                                break;

                            case PropertyToolTip.PageFooter:
                                selSec.PageFooter = defVal;
                                break;

                            case PropertyToolTip.SizeToContent:
                                selSec.SizeToContents = Convert.ToBoolean(int.Parse(defVal));
                                break;
                            
                            case PropertyToolTip.CustomSection:
                                selSec.CustomSection = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            // Color cells hold a color string that
                            // GraphicsHelp.GetColorFromColorString reads.
                            case PropertyToolTip.BorderColor:
                                selToken.BorderColor = GraphicsHelp.GetColorFromColorString(defVal);
                                break;

                            // Border style is read from the display text rather than from the
                            // converted value.
                            case PropertyToolTip.BorderStyle:
                                selToken.BorderStyle = ReportDocExt.GetDashStyle(info.DefaultDisplayValue);
                                break;

                            case PropertyToolTip.BackgroundColor:
                                selToken.BackGroundColor = GraphicsHelp.GetColorFromColorString(defVal);
                                break;

                            case PropertyToolTip.DrawBorder:
                                selToken.DrawBorder = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            // The width is converted from display units and applied only when it
                            // is below 1.0; larger widths leave the token unchanged.
                            case PropertyToolTip.BorderWidth:
                                var borderWidth = FrmMain.GetMeasuermentFromDisplay(float.Parse(defVal));
                                var newBorderWidth = borderWidth;
                                if (newBorderWidth < 1.0f)
                                {
                                    selToken.BorderWidth = newBorderWidth;
                                }
                                break;

                            // Position edits are tried on the object and undone when
                            // IsValidPosition rejects them. An accepted Left is marked with
                            // CHANGED_LEFT.
                            case PropertyToolTip.Left:
                                var newLeft = FrmMain.GetMeasuermentFromDisplay(float.Parse(defVal));
                                var oldLeft = selObj.Left;
                                selObj.Left = newLeft;
                                if (!selObj.IsValidPosition())
                                {
                                    selObj.Left = oldLeft;
                                }
                                else
                                {
                                    selObj.SetChanged((uint) Token.CHANGED_LEFT, true);
                                }
                                break;

                            // Right is stored as Left: a right edge of 5 on a token 2 wide sets
                            // Left to 3, and the change is undone if the position is invalid.
                            case PropertyToolTip.Right:
                                var newRight = FrmMain.GetMeasuermentFromDisplay(float.Parse(defVal));
                                var oldRight = selToken.Left;
                                selToken.Left = newRight - selToken.Width;
                                if (!selToken.IsValidPosition())
                                {
                                    selToken.Left = oldRight;
                                }
                                break;

                            // After an accepted Top, a line token that fills its section makes the
                            // parent re-sort its children by Y and recompute its line token
                            // heights.
                            case PropertyToolTip.Top:
                                var newTop = FrmMain.GetMeasuermentFromDisplay(float.Parse(defVal));
                                var oldTop = selObj.Top;
                                selObj.Top = newTop;
                                if (!selObj.IsValidPosition())
                                {
                                    selObj.Top = oldTop;
                                }
                                else if (selToken != null)
                                {
                                    var selLineToken = selObj as LineToken;
                                    if (selLineToken != null && selLineToken.FillSection && 
                                        selLineToken.Parent != null)
                                    {
                                        Section.SortObjectsByY(selLineToken.Parent.Children, false);
                                        selLineToken.Parent.FixLineTokenHeights();
                                    }
                                }
                                break;

                            // Height is tried first and checked with IsValidPosition; the handling
                            // below applies only when the check fails.
                            case PropertyToolTip.Height:
                                var newHeight = FrmMain.GetMeasuermentFromDisplay(float.Parse(defVal));
                                var oldHeight = selObj.Height;
                                selObj.Height = newHeight;
                                if (!selObj.IsValidPosition())
                                {
                                    if (selSec != null)
                                    {
                                        var parentSec = selSec.Parent;
                                        // An invalid section height grows the parent when the
                                        // parent is shorter than the section's top plus height. For example, a
                                        // parent of height 2 with a section at top 0.5 and height
                                        // 2 gives extra 2 + 0.5 - 2 = 0.5, so the parent becomes
                                        // 2.5. In any other case the old height is restored.
                                        if (parentSec != null && parentSec.Height < selSec.Height + selSec.Top)
                                        {
                                            var extraHeight = selSec.Height + selSec.Top - parentSec.Height;
                                            parentSec.Height = parentSec.Height + extraHeight;
                                        }
                                        else
                                        {
                                            selSec.Height = oldHeight;
                                        }
                                    }
                                    else
                                    {
                                        selToken.Height = oldHeight;
                                    }
                                }
                                break;

                            // Width works like Left and marks CHANGED_WIDTH when accepted.
                            case PropertyToolTip.Width:
                                var newWidth = FrmMain.GetMeasuermentFromDisplay(float.Parse(defVal));
                                var oldWidth = selObj.Width;
                                selObj.Width = newWidth;
                                if (!selObj.IsValidPosition())
                                {
                                    selObj.Width = oldWidth;
                                }
                                else
                                {
                                    selObj.SetChanged((uint) Token.CHANGED_WIDTH, true);
                                }
                                break;

                            case PropertyToolTip.TreatAsData:
                                selToken.TreatAsData = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            // An empty value stores 0, matching the empty display of GroupID 0;
                            // otherwise the text must be an integer.
                            case PropertyToolTip.GroupID:
                                if (defVal.Length == 0)
                                {
                                    if (_selectedObject is Token)
                                        selToken.GroupID = 0;
                                    else if(selSec != null)
                                        selSec.GroupID = 0;
                                }
                                else
                                {
                                    if(_selectedObject is Token)
                                        selToken.GroupID = int.Parse(defVal);
                                    else if (selSec != null)
                                        selSec.GroupID = int.Parse(defVal);
                                }
                                
                                break;

                            // The cell shows whether the object is shown, so the stored
                            // NotShowOnUI is the negation of the chosen value.
                            case PropertyToolTip.ShowOnUI:
                                if (selSec != null)
                                {
                                    selSec.NotShowOnUI = !(Convert.ToBoolean(int.Parse(defVal)));
                                }
                                else
                                {
                                    selToken.NotShowOnUI = !(Convert.ToBoolean(int.Parse(defVal)));
                                }
                                break;

                            // Among tokens, only a NumericToken, matched by exact class name,
                            // stores IsVariation.
                            case PropertyToolTip.IsVariation:
                                if (selSec != null)
                                {
                                    selSec.IsVariation = Convert.ToBoolean(int.Parse(defVal));
                                }
                                else if (_selectedObject.GetType().Name == "NumericToken")
                                {
                                    ((NumericToken)_selectedObject).IsVariation = Convert.ToBoolean(int.Parse(defVal));
                                }
                                break;

                            case PropertyToolTip.IsEBRCB:
                                if (selSec != null)
                                {
                                    selSec.IsEBRCB = Convert.ToBoolean(int.Parse(defVal));
                                }
                                break;

                            case PropertyToolTip.MainProgress:
                                selSec.MainProgress = defVal;
                                break;

                            case PropertyToolTip.TableContent:
                                if (selSec != null)
                                {
                                    selSec.TableContent = Convert.ToBoolean(int.Parse(defVal));
                                }
                                break;

                            case PropertyToolTip.IsEstimateOnly:
                                if (selSec != null)
                                {
                                    selSec.IsEstSectionOnly = Convert.ToBoolean(int.Parse(defVal));
                                }
                                break;

                            case PropertyToolTip.IsValuationOnly:
                                if (selSec != null)
                                {
                                    selSec.IsXVSectionOnly = Convert.ToBoolean(int.Parse(defVal));
                                }
                                break;

                            case PropertyToolTip.NotVisibleOnProd:
                                if (selSec != null)
                                {
                                    selSec.NotVisibleOnDef = Convert.ToBoolean(int.Parse(defVal));
                                }
                                else
                                {
                                    selToken.NotVisibleOnDef = Convert.ToBoolean(int.Parse(defVal));
                                }
                                break;

                            // Properties not listed above are applied only when permanent
                            // templates may be modified; the first group of labels here is
                            // ignored.
                            default:
                                if (FrmMain.CanModifyPermanentTemplates)
                                {
                                    switch (info.PropertyToolTipID)
                                    {
                                        case PropertyToolTip.CustomSection:
                                        case PropertyToolTip.IsDefault:
                                        case PropertyToolTip.NotVisibleOnProd:
                                        case PropertyToolTip.ShowOnUI:
                                        case PropertyToolTip.PlaceHolder:
                                            break;
                                        // Renaming an object on the definition goes through
                                        // CheckForValidName. When it rejects the name, it resets
                                        // defVal to the old name and returns false, and the rename
                                        // below then writes the old name back. A section's node
                                        // path has the last occurrence of the old name replaced,
                                        // so Body becomes Main in a path ending S[@Name="Body"].
                                        case PropertyToolTip.Name:
                                            if (selSec != null)
                                            {
                                                var oldName = selSec.Name;
                                                if (selSec.IsOnDefinition)
                                                {
                                                    retVal = CheckForValidName(ref defVal, oldName, retVal);
                                                }
                                                var nameIndex = selSec.NodePath.LastIndexOf(oldName);
                                                if (nameIndex > -1)
                                                {
                                                    selSec.NodePath = selSec.NodePath.Remove(nameIndex, oldName.Length);
                                                    selSec.NodePath = selSec.NodePath.Insert(nameIndex, defVal);
                                                }
                                                selSec.Name = defVal;
                                            }
                                            else
                                            {
                                                var oldName = selToken.Name;
                                                if (selToken.IsOnDefinition)
                                                {
                                                    retVal = CheckForValidName(ref defVal, oldName, retVal);
                                                }
                                                selToken.Name = defVal;
                                            }

                                            break;

                                        // A token's new data path refills the Customize page when
                                        // the token is customizable, because its parameter rows
                                        // come from that path.
                                        case PropertyToolTip.DataPath:
                                            if (selSec != null)
                                            {
                                                selSec.DataPath = defVal;
                                            }
                                            else
                                            {
                                                selToken.DataPath = defVal;
                                                if (selToken.Customizable)
                                                {
                                                    _propertyGrid2.BeginUpdate();
                                                    FillValuationDataTable();
                                                    _propertyGrid2.EndUpdate();
                                                }
                                            }
                                            break;

                                        // A value of 2 sets both IsIterative and IsFillPage; any
                                        // other integer sets IsIterative from its truth value and
                                        // clears IsFillPage.
                                        case PropertyToolTip.IsIterative:
                                            if (selSec != null)
                                            {
                                                if(int.Parse(defVal) == 2)
                                                {
                                                    selSec.IsIterative = true;
                                                    selSec.IsFillPage = true;
                                                }
                                                else
                                                {
                                                    selSec.IsIterative = Convert.ToBoolean(int.Parse(defVal));
                                                    selSec.IsFillPage = false;
                                                }
                                            }
                                            else
                                            {
                                                selToken.IsIterative = Convert.ToBoolean(int.Parse(defVal));
                                            }
                                            break;

                                        case PropertyToolTip.IsIterativeHorizontal:
                                            if (selSec != null)
                                            {
                                                selSec.HorizontalIteration = Convert.ToBoolean(int.Parse(defVal));
                                            }
                                            break;

                                        // Help text follows the same resource check as the
                                        // description.
                                        case PropertyToolTip.Help:
                                            if (selSec != null)
                                            {
                                                if (defVal.StartsWith(Report.RESOURCE_CONSTANT))
                                                {
                                                    try
                                                    {
                                                        var str = defVal.Replace(Report.RESOURCE_CONSTANT, "");
                                                        RC.GetStr(str);
                                                        selSec.YourHelp = defVal;
                                                    }
                                                    catch
                                                    {
                                                        MessageBoxOld.WarningNoParent("Resource value does not exist.");
                                                    }
                                                }
                                                else
                                                {
                                                    selSec.YourHelp = defVal;
                                                }
                                            }
                                            else
                                            {
                                                if (defVal.StartsWith(Report.RESOURCE_CONSTANT))
                                                {
                                                    try
                                                    {
                                                        var str = defVal.Replace(Report.RESOURCE_CONSTANT, "");
                                                        RC.GetStr(str);
                                                        ((Token) _selectedObject).YourHelp = defVal;
                                                    }
                                                    catch
                                                    {
                                                        MessageBoxOld.WarningNoParent("Resource value does not exist.");
                                                    }
                                                }
                                                else
                                                {
                                                    ((Token)_selectedObject).YourHelp = defVal;
                                                }
                                            }
                                            break;

                                        // Switching Customizable refills the Customize page, which
                                        // adds or removes that page.
                                        case PropertyToolTip.Customizable:
                                            selToken.Customizable = Convert.ToBoolean(int.Parse(defVal));
                                            _propertyGrid2.BeginUpdate();
                                            FillValuationDataTable();
                                            _propertyGrid2.EndUpdate();
                                            break;

                                        // Project comparison is set through the shared base type,
                                        // so sections and tokens take it alike.
                                        case PropertyToolTip.IsProjComparison:
                                            selObj.IsProjectComparison = Convert.ToBoolean(int.Parse(defVal));
                                            break;

                                        case PropertyToolTip.IncludeProfiles:
                                            if (selSec != null)
                                            {
                                                selSec.Include = defVal;
                                            }
                                            else
                                            {
                                                selToken.Include = defVal;
                                            }
                                            break;
                                    }
                                }
                                break;

                            // Pre- and post-symbols follow the resource rule: a valid reference is
                            // stored as is, while plain text first clears a stored reference and
                            // is then set for the current culture.
                            case PropertyToolTip.PreAppendSym:
                                if (defVal.StartsWith(Report.RESOURCE_CONSTANT))
                                {
                                    try
                                    {
                                        var str = defVal.Replace(Report.RESOURCE_CONSTANT, "");
                                        RC.GetStr(str);
                                        selToken.PreSymbol = defVal;
                                    }
                                    catch
                                    {
                                        MessageBoxOld.WarningNoParent("Resource value does not exist.");
                                    }
                                }
                                else
                                {
                                    if (selToken.PreSymbol.StartsWith(Report.RESOURCE_CONSTANT))
                                    {
                                        selToken.PreSymbol = "";
                                    }
                                    selToken.SetPreSymbol(defVal, Xm8State.CultureCode);
                                }
                                break;

                            case PropertyToolTip.PostAppendSym:
                                if (defVal.StartsWith(Report.RESOURCE_CONSTANT))
                                {
                                    try
                                    {
                                        var str = defVal.Replace(Report.RESOURCE_CONSTANT, "");
                                        RC.GetStr(str);
                                        selToken.PostSymbol = defVal;
                                    }
                                    catch
                                    {
                                        MessageBoxOld.WarningNoParent("Resource value does not exist.");
                                    }
                                }
                                else
                                {
                                    if (selToken.PostSymbol.StartsWith(Report.RESOURCE_CONSTANT))
                                    {
                                        selToken.PostSymbol = "";
                                    }
                                    selToken.SetPostSymbol(defVal, Xm8State.CultureCode);
                                }
                                break;

                            // Section and token fonts are parsed back from the font text that the
                            // font dialog wrote.
                            case PropertyToolTip.SectionFont:
                                selSec.DefaultFont = ReportDocExt.GetFont(defVal);
                                break;

                            case PropertyToolTip.TokenFont:
                                ((TextToken) _selectedObject).Font = ReportDocExt.GetFont(defVal);
                                break;

                            case PropertyToolTip.FontColor:
                                ((TextToken) _selectedObject).FontColor = GraphicsHelp.GetColorFromColorString(defVal);
                                break;

                            case PropertyToolTip.WrappingStyle:
                                ((TextToken) _selectedObject).WrappingStyle = ReportDocExt.GetWrapStyle(defVal);
                                break;

                            case PropertyToolTip.RightDock:
                                if (selSec != null)
                                {
                                    selSec.DockToRight = Convert.ToBoolean(int.Parse(defVal));
                                }
                                else
                                {
                                    selToken.DockToRight = Convert.ToBoolean(int.Parse(defVal));
                                }
                                break;

                            case PropertyToolTip.Aligment:
                                ((TextToken) _selectedObject).Alignment = ReportDocExt.GetTextAlign(defVal);
                                break;

                            case PropertyToolTip.ForceUpperCase:
                                ((TextToken) _selectedObject).ForceUpperCase = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.TextFormatted:
                                ((TextToken) _selectedObject).UseCodes = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.PrintAsBarcode:
                                ((TextToken) _selectedObject).PrintBarCode = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            // The value is passed through StringToCharList and then
                            // CharListToString before it is stored.
                            case PropertyToolTip.DoNotWrapOn:
                                ((TextToken) _selectedObject).DoNotWrapOn =
                                    ReportDocExt.CharListToString(ReportDocExt.StringToCharList(defVal));
                                break;

                            // Label text follows the resource rule and stores plain text for the
                            // translator's culture.
                            case PropertyToolTip.Text:

                                if (defVal.StartsWith(Report.RESOURCE_CONSTANT))
                                {
                                    try
                                    {
                                        var str = defVal.Replace(Report.RESOURCE_CONSTANT, "");
                                        RC.GetStr(str);
                                        ((LabelToken) _selectedObject).Text = new MultiLangString(defVal);
                                    }
                                    catch
                                    {
                                        MessageBoxOld.WarningNoParent("Resource value does not exist.");
                                    }
                                }
                                else
                                {
                                    if (((LabelToken)_selectedObject).Text.ToString().StartsWith(Report.RESOURCE_CONSTANT))
                                    {
                                        ((LabelToken)_selectedObject).Text = new MultiLangString("");
                                    }
                                    ((LabelToken) _selectedObject).SetText(Xm8State.Translator.Culture, defVal);
                                }
                                break;

                            case PropertyToolTip.PrintOnAssociatedTok:
                                ((LabelToken) _selectedObject).PrintOnAssociatedToken = defVal;
                                break;

                            // Refilling the Advanced page here moves the PrintOnlyIf lock to match
                            // the new PrintIfZero.
                            case PropertyToolTip.PrintIfZero:
                                ((NumericToken) _selectedObject).PrintIfZero = Convert.ToBoolean(int.Parse(defVal));
                                FillAdvanceDataInfo();
                                break;

                            case PropertyToolTip.CurrencySym:
                                ((NumericToken) _selectedObject).CurrencySymbol = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.DecimalPlaces:
                                ((NumericToken) _selectedObject).DecimalPlaces = int.Parse(defVal);
                                break;

                            case PropertyToolTip.StripTrailingZeros:
                                ((NumericToken) _selectedObject).StripTrailingZero = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.SymForNegative:
                                ((NumericToken) _selectedObject).SymbolForNegative = defVal;
                                break;

                            case PropertyToolTip.UseCommas:
                                ((NumericToken) _selectedObject).UseCommas = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.PercentageSym:
                                ((NumericToken) _selectedObject).UsePercentage = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.PercentageOf:
                                ((NumericToken) _selectedObject).PercentageOf = defVal;
                                break;

                            // Condition rows are validated and stored by OnlyIfValidate. On
                            // rejection the editor and info get the stored condition back,
                            // _restorePos keeps focus on the row, and the method returns false at
                            // once, skipping the event and the rebuild.
                            case PropertyToolTip.PrintOnlyIf:
                                if (!OnlyIfValidate(info, defVal, PropertyToolTip.PrintOnlyIf))
                                {
                                    if (_selectedObject is Token)
                                    {
                                        info.DefaultValue =
                                        view.ActiveEditor.Text =
                                        printOnlyIf = selToken.GetPrintOnlyIf(Xm8State.CultureCode);
                                    }
                                    else
                                    {
                                        info.DefaultValue =
                                        view.ActiveEditor.Text =
                                        printOnlyIf = selSec.PrintOnlyIf.GetString(Xm8State.CultureCode);
                                    }

                                    _restorePos = true;
                                    return false;
                                }
                                break;

                            // Bold and underline conditions are rejected the same way, restoring
                            // the text token's stored condition.
                            case PropertyToolTip.BoldOnlyIf:
                                if (!OnlyIfValidate(info, defVal, PropertyToolTip.BoldOnlyIf))
                                {
                                    info.DefaultValue =
                                    view.ActiveEditor.Text =
                                    printOnlyIf = ((TextToken) _selectedObject).BoldOnlyIf;
                                    _restorePos = true;
                                    return false;
                                }

                                break;

                            case PropertyToolTip.UnderlineOnlyIf:
                                if (!OnlyIfValidate(info, defVal, PropertyToolTip.UnderlineOnlyIf))
                                {
                                    info.DefaultValue =
                                    view.ActiveEditor.Text =
                                    printOnlyIf = ((TextToken) _selectedObject).UnderlineOnlyIf;
                                    _restorePos = true;
                                    return false;
                                }

                                break;

                            case PropertyToolTip.LineColor:
                                ((LineToken) _selectedObject).LineColor = GraphicsHelp.GetColorFromColorString(defVal);
                                break;

                            case PropertyToolTip.LineDirection:
                                ((LineToken) _selectedObject).Direction = ReportDocExt.GetLineDirection(defVal);
                                break;

                            case PropertyToolTip.LineThickness:
                                ((LineToken) _selectedObject).LineHeight = float.Parse(defVal);
                                break;

                            // Turning FillSection on re-sorts the parent's children by Y and
                            // recomputes its line token heights.
                            case PropertyToolTip.FillSection:
                                var iSel = _selectedObject as LineToken;
                                if (iSel != null)
                                {
                                    iSel.FillSection = Convert.ToBoolean(int.Parse(defVal));
                                    if (iSel.FillSection && iSel.Parent != null)
                                    {
                                        Section.SortObjectsByY(iSel.Parent.Children, false);
                                        iSel.Parent.FixLineTokenHeights();
                                    }
                                }
                                break;

                            case PropertyToolTip.CheckColor:
                                ((CheckToken) _selectedObject).CheckColor = GraphicsHelp.GetColorFromColorString(defVal);
                                break;

                            case PropertyToolTip.ReverseValue:
                                ((CheckToken) _selectedObject).ReverseValue = Convert.ToBoolean(int.Parse(defVal));
                                break;

                            case PropertyToolTip.MarkType:
                                ((CheckToken) _selectedObject).MarkType = ReportDocExt.GetCheckType(defVal);
                                break;

                            case PropertyToolTip.SizeMode:
                                ((GraphicToken)_selectedObject).SizeMode = ReportDocExt.GetSizeMode(defVal);
                                break;

                            case PropertyToolTip.ImageAlign:
                                ((GraphicToken) _selectedObject).ImageAlign = ReportDocExt.GetImageAlign(defVal);
                                break;

                            // Time and date formats dispatch on className; other classes are
                            // ignored.
                            case PropertyToolTip.PrintTimeFormat:
                                switch (className)
                                {
                                    case "TimeToken":
                                        ((TimeToken)_selectedObject).PrintTimeFormat = ReportDocExt.GetTimeFormat(defVal);
                                        break;

                                    case "DateTimeToken":
                                        ((DateTimeToken)_selectedObject).PrintTimeFormat = ReportDocExt.GetTimeFormat(defVal);
                                        break;
                                }
                                break;

                            case PropertyToolTip.PrintDateFormat:
                                switch (className)
                                {
                                    case "DateToken":
                                        ((DateToken) _selectedObject).SetPrintDateFormat(Xm8State.CultureCode,
                                            ReportDocExt.GetDateFormat(defVal, Xm8State.CultureCode));
                                        break;

                                    case "DateTimeToken":
                                        ((DateTimeToken) _selectedObject).SetPrintDateFormat(Xm8State.CultureCode,
                                            ReportDocExt.GetDateFormat(defVal, Xm8State.CultureCode));
                                        break;
                                }
                                break;

                            case PropertyToolTip.PrintIfEmpty:
                                switch (className)
                                {
                                    case "TimeToken":
                                        ((TimeToken)_selectedObject).PrintIfEmpty = Convert.ToBoolean(int.Parse(defVal));
                                        break;
                                    case "DateToken":
                                        ((DateToken)_selectedObject).PrintIfEmpty = Convert.ToBoolean(int.Parse(defVal));
                                        break;
                                    case "DateTimeToken":
                                        ((DateTimeToken)_selectedObject).PrintIfEmpty = Convert.ToBoolean(int.Parse(defVal));
                                        break;
                                }
                                break;
                        }
                    }
                }
            }

            // The focused cell is saved because SetSelectedObjects rebinds every grid, and it is
            // restored afterwards.
            var column = view.FocusedColumn;
            var rowHandle = view.FocusedRowHandle;

            // Subscribers see the edit before the pages are rebuilt.
            var changeEvent = PropertyChanged;
            if (changeEvent != null)
            {
                changeEvent(s, new PropertyChangedEventArgs(_selectedObjects));
            }

            // Rebuilding reflects values that the edit changed indirectly, such as cleared
            // page-break settings or moved locks.
            SetSelectedObjects(_selectedObjects);

            view.FocusedColumn = column;
            view.FocusedRowHandle = rowHandle;

            return retVal;
        }

        /// <summary>
        /// Name for a new evaluation row. The last row, in collection order, whose name starts with
        /// Tok gives the number, and one is added. Rows Tok1 then Tok3 give Tok4, and no Tok rows
        /// give Tok1.
        /// </summary>
        private string GetNextTokName()
        {
            string str = "";
            for (int i = 0; i < _collection.Count; i++)
            {
                var info = _collection[i];
                if (info.Desc.StartsWith("Tok"))
                {
                    str = info.Desc;
                }
            }

            if (str.Length == 0)
                return "Tok1";

            var tokStr = str.Substring(3);
            int num;
            if (int.TryParse(tokStr, out num))
            {
                num = num + 1;
                tokStr = "Tok" + num;
            }
            return tokStr;
        }

        /// <summary>
        /// Checks a print, bold or underline condition against the Advanced page's evaluation
        /// tokens and stores it when it passes. A resource reference must exist and is checked in
        /// its translated form. A non-empty expression needs at least one Tok row and must evaluate
        /// without an EvaluatorErrorException. An empty expression always passes and is stored,
        /// which clears the condition. Every failure shows a message and returns false.
        /// </summary>
        private bool OnlyIfValidate(PropertyInfo info, string expr, PropertyToolTip propertyToolTipID)
        {
            expr = expr.Trim();

            string displayExpr = "";
            // if this is a resource variable, we need to convert this into a Bool expression so PrintOnlyIf validation works as expected
            // otherwise we are doing validations against the actual resource
            

            var selToken = _selectedObject as Token;
            var selTextToken = _selectedObject as TextToken; // used for BoldOnlyIf and UnderlineOnlyIf
            var selSec = _selectedObject as Section;
            // displayExpr keeps the reference for storing, while expr becomes its translated text
            // for evaluation.
            if (expr.StartsWith(Report.RESOURCE_CONSTANT))
            {
                try
                {
                    var str = expr.Replace(Report.RESOURCE_CONSTANT, "");
                    RC.GetStr(str);
                    displayExpr = expr;
                    expr = Report.GetDisplayString(expr, Xm8State.CultureCode);
                }
                catch
                {
                    MessageBoxOld.WarningNoParent("Resource value does not exist.");
                    return false;
                }
            }


            // Each Tok row becomes an EvalToken with its name, token type and data path; these are
            // the names an expression may refer to.
            var arr = new List<EvalToken>();
            for (var i = 0; i < _collection.Count; ++i)
            {
                info = _collection[i];
                if (info.Desc.StartsWith("Tok"))
                {
                    var tok = new EvalToken(info.Desc, info.TokType, info.DataPath);
                    arr.Add(tok);
                }
            }
            if (arr.Count == 0 && expr.Length != 0)
            {
                MessageBoxOld.InfoNoParent(RS.REP_UI_PROP_EXPR_ERROR);
                return false;
            }
            // BIND_BOOLEAN evaluation checks the expression against these tokens, and only an
            // EvaluatorErrorException is turned into a rejection.
            if (arr.Count != 0 && expr.Length != 0)
            {
                var holder = new TokenHandler(ref arr, EvaluatorFlags.BIND_BOOLEAN);

                try
                {
                    Evaluator.Calculate(expr, holder);

                }
                catch (EvaluatorErrorException ex)
                {
                    MessageBoxOld.SeriousError(this, ex.ErrorString);

                    return false;
                }
            }

            // store the mem value
            if (selTextToken != null)
            {
                // Bold and underline conditions are stored only on text tokens, as the checked
                // text.
                if (propertyToolTipID == PropertyToolTip.BoldOnlyIf)
                {
                    selTextToken.BoldOnlyIf = expr;
                }
                else if (propertyToolTipID == PropertyToolTip.UnderlineOnlyIf)
                {
                    selTextToken.UnderlineOnlyIf = expr;
                }
            }
            // PrintOnlyIf is stored as the resource reference when there was one, and otherwise
            // for the current culture; a section receives the expression as its PrintOnlyIf.
            if (selToken != null)
            {
                if (propertyToolTipID == PropertyToolTip.PrintOnlyIf)
                {
                    if (displayExpr.Length > 0)
                    {
                        selToken.PrintOnlyIf = displayExpr;
                    }
                    else
                    {
                        selToken.SetPrintOnlyIf(expr, Xm8State.CultureCode);
                    }
                }
            }
            else if (selSec != null)
            {
                if (displayExpr.Length > 0)
                {
                    selSec.PrintOnlyIf = new MultiLangString(displayExpr);
                }
                else
                {
                    selSec.PrintOnlyIf.SetString(Xm8State.CultureCode, expr);
                }
            }


            return true;
        }

        /// <summary>
        /// Status bar panel that SetSelectedObjects writes help or description text into; while it
        /// is unset, no status text is shown.
        /// </summary>
        public StatusBarPanel StatusPanel {set{_statusBarPanel = value;}}

        /// <summary>
        /// When the name already exists in the definition document or ends in a digit, it shows an
        /// error, puts oldName back into retValue and returns false. Otherwise it returns retVal
        /// unchanged. Names ending in digits, like Tok1, are the form that
        /// GeneratePrintOnlyIfTokenName produces.
        /// </summary>
        private bool CheckForValidName(ref string retValue, string oldName, bool retVal)
        {
            if (_definitionDocExt.SearchForDuplicateNames(retValue))
            {
                MessageBoxOld.SeriousError(this, RS.GLOBAL_DUPLICATES_NOT_ALLOWED);
                retValue = oldName;
                retVal = false;
            }
            else
            {
                char[] charList = retValue.ToCharArray();
                if (charList.Length > 0 && Char.IsNumber(charList[charList.Length - 1])) //Token name cannot end with with a number digit.
                {
                    MessageBoxOld.SeriousError(this, RS.REP_UI_PROP_NAME_END_NUMERIC);
                    retValue = oldName;
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Tooltip text is the PropertyInfo's text for its PropertyToolTipID, or its Desc when that
        /// text is empty.
        /// </summary>
        private void SetToolTip(PropertyInfo info, object sender)
        {
            var str = PropertyInfo.GetPropertyToolTip(info.PropertyToolTipID);
            if (str.Length == 0)
                str = info.Desc;
            // The text is cached in _toolTipStr, so repeated mouse moves over the same cell do not
            // reset the tooltip.
            if (str != _toolTipStr)
            {
                _toolTipStr = str;
                _toolTip.SetToolTip((GridControl)sender, str);
            }
        }

        /// <summary>
        /// Value-cell tooltips show the stored value translated for the current culture.
        /// </summary>
        private void SetToolTip(string str, object sender)
        {
            str = Report.GetDisplayString(str, Xm8State.CultureCode);
            if (str != _toolTipStr)
            {
                _toolTipStr = str;
                _toolTip.SetToolTip((GridControl)sender, str);
            }
        }

        /// <summary>
        /// Drops all tooltips and the cache, so the next hover sets the text again.
        /// </summary>
        private void RemoveToolTip()
        {
            _toolTip.RemoveAll();
            _toolTipStr = "";
        }

        /// <summary>
        /// Shows a property's tooltip text when the mouse is over a Description cell and its value
        /// over a Value cell, and clears the tooltip elsewhere. On the Advanced page the row object
        /// is the PropertyInfo. On the other pages the row's col4 index is looked up in the
        /// matching list, and the hit column is compared with grid3DescColumn and grid3ValueColumn.
        /// </summary>
        private void grid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var hitpoint = new System.Drawing.Point(e.X, e.Y);
            PropertyInfo info;

            GridHitInfo hitInfo = null;
            if (_tabControl.SelectedIndex == ADVANCE_TAB)
            {
                hitInfo = gridView3.CalcHitInfo(hitpoint);
                if (hitInfo != null && hitInfo.RowHandle > -1 && hitInfo.Column != null &&
                    hitInfo.Column == grid4DescColumn)
                {
                    var row = gridView3.GetRow(hitInfo.RowHandle);
                    if (row != null)
                    {
                        var temp = row as PropertyInfo;
                        if (temp != null)
                        {
                            info = temp;
                            SetToolTip(info, sender);
                            return;
                        }
                    }
                }
                else if (hitInfo != null && hitInfo.RowHandle > -1 && hitInfo.Column != null &&
                         hitInfo.Column == grid4ValueColumn)
                {
                    var row = (PropertyInfo) gridView3.GetRow(hitInfo.RowHandle);
                    if (row != null)
                    {
                        info = row;
                        var str = info.DefaultValue;
                        SetToolTip(str, sender);
                        return;
                    }
                }
                else
                {
                    RemoveToolTip();
                    return;
                }
            }
            else
            {
                // The data row is fetched only for a hit on a real row, and the list matching the
                // page is chosen first.
                DataRow dr = null;
                if (_tabControl.SelectedIndex == PROPERTY_TAB)
                {
                    hitInfo = gridView2.CalcHitInfo(hitpoint);
                    if (hitInfo.RowHandle > -1)
                    {
                        _currentInfoArray = _proInfoArray;
                        dr = gridView2.GetDataRow(hitInfo.RowHandle);
                    }
                }
                else if (_tabControl.SelectedIndex == VALUATION_TAB)
                {
                    hitInfo = gridView1.CalcHitInfo(hitpoint);
                    if (hitInfo.RowHandle > -1)
                    {
                        _currentInfoArray = _valInfoArray;
                        dr = gridView1.GetDataRow(hitInfo.RowHandle);
                    }
                }
                if (hitInfo != null && hitInfo.RowHandle > -1 && hitInfo.Column != null &&
                    hitInfo.Column == grid3DescColumn)
                {
                    if (dr != null)
                    {
                        var ind = (int) dr[3];
                        info = _currentInfoArray[ind];
                        if (info != null)
                        {
                            SetToolTip(info, sender);
                            return;
                        }
                    }
                }
                else if (hitInfo != null && hitInfo.RowHandle > -1 && hitInfo.Column != null &&
                         hitInfo.Column == grid3ValueColumn)
                {
                    if (dr != null)
                    {
                        var ind = (int) dr[3];
                        info = _currentInfoArray[ind];
                        if (info != null)
                        {
                            var str = info.DefaultValue;
                            SetToolTip(str, sender);
                            return;
                        }
                    }
                }
                else
                {
                    RemoveToolTip();
                }
            }
        }

        /// <summary>
        /// Shows a fixed hint over a double-button editor, using a new ToolTip created on each
        /// hover.
        /// </summary>
        private void repositoryItemEdit_MouseHover(object sender, EventArgs e)
        {
            var popUp = new ToolTip { AutomaticDelay = 0, ShowAlways = true };
            var gridControl = (ButtonEdit)sender;

            PointToClient(Cursor.Position);

            popUp.SetToolTip(gridControl, RS.REP_UI_PROP_REP_ITEM_TOOLTIP);
        }

        /// <summary>
        /// Write-only switch that makes every later selection read-only; it takes effect on the
        /// next SetSelectedObjects.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                _alwaysReadOnly = value;
            }
        }

		/// <summary>
		/// Renames childTok to one above the highest Tok number among the evaluation tokens already
		/// under parentTok.
		/// </summary>
		private static void FixNameEval(Token parentTok, Token childTok)
		{
			//fix names
			var printOnlyIfTokens = new List<string>();
			// Get existing evalToks
			foreach (Token tok in parentTok.Children)
			{
				if (tok.IsEvalToken)
				{
					printOnlyIfTokens.Add(tok.Name);
				}
			}

			// Reset name of new evaltok
			childTok.Name = GeneratePrintOnlyIfTokenName(printOnlyIfTokens);
		}

		/// <summary>
		/// Section version of the renaming; children that are not tokens are skipped.
		/// </summary>
		private static void FixNameEval(Section parentSec, Token childTok)
		{
			var printOnlyIfTokens = new List<string>();
			// Get existing evalToks
			foreach (var tokenBase in parentSec.Children)
			{
                var tok = tokenBase as Token;
			    if (tok != null && tok.IsEvalToken)
			    {
			        printOnlyIfTokens.Add(tok.Name);
			    }
			}

			// Set sec's child's name
			childTok.Name = GeneratePrintOnlyIfTokenName(printOnlyIfTokens);
		}

		/// <summary>
		/// Reads the trailing digits of each name as a number, with names without digits counting
		/// as 0, and returns Tok followed by the highest number plus one. Tok2 and Tok5 give Tok6,
		/// and an empty list gives Tok1.
		/// </summary>
		private static string GeneratePrintOnlyIfTokenName(List<string> printOnlyIfTokens)
		{

			var nameNums = new List<int>(printOnlyIfTokens.Count);
			for (var i = 0; i < printOnlyIfTokens.Count; i++)
			{
				var name = printOnlyIfTokens[i];
				var num = "";

				// Trailing digits are peeled off one at a time and prepended, so Tok12 gives 12.
				while (char.IsNumber(name[checked(name.Length - 1)]))
				{
					num = name[checked(name.Length - 1)] + num;
					name = name.Substring(0, checked(name.Length - 1));
				}

			    int numInteger;
                nameNums.Add(int.TryParse(num, out numInteger) ? numInteger : 0);
			}
			// Sorting then reversing puts the highest number first.
			nameNums.Sort();
			nameNums.Reverse();
			if (nameNums.Count < 1)
			{
				nameNums.Add(0);
			}

			var nameNum = nameNums[0];
			nameNum = checked(nameNum + 1);

			return "Tok" + nameNum;
		}
		#region resetPos
		/// <summary>
		/// Clearing the cache on MouseLeave makes the next MouseMove set the tooltip again, even
		/// for the same text.
		/// </summary>
		private void grid_ResetToolTip(object sender, EventArgs e)
		{
			_toolTipStr = "";
		}

		/// <summary>
		/// After a rejected edit, focus returns to the previous row once.
		/// </summary>
		private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (_restorePos)
			{
				_restorePos = false;
				((GridView)sender).FocusedRowHandle = e.PrevFocusedRowHandle;
			}
		}
		#endregion
		#region Validating
		/// <summary>
		/// Commits a pending edit before focus leaves. It takes the first grid with an active
		/// editor, in Customize, Property, Advanced order. If that editor was changed, PostEditor
		/// runs validation and cellValueChanged, which set _valueChangedHadError. Focus may leave
		/// when there was no pending change or the change applied without error; a HideException
		/// keeps focus.
		/// </summary>
		public bool CanLoseFocus()
		{
			var retVal = true;

			GridControl gridControl = null;
			if(_propertyGrid2.MainView.ActiveEditor != null)
			{
				gridControl = _propertyGrid2;
			}
			else if (propertyGrid3.MainView.ActiveEditor != null)
			{
				gridControl = propertyGrid3;
			}
			else if (propertyGrid4.MainView.ActiveEditor != null)
			{
				gridControl = propertyGrid4;
			}

			if(gridControl != null)
			{
				var view = gridControl.MainView;
				if (view.ActiveEditor.IsModified)
				{
					_valueChangedHadError = false;
					// Post the change. This will call validate if need be.
					try
					{
						view.PostEditor();
						retVal = !_valueChangedHadError;
						// If there wasn't any error, then we need to hide the editor, since the focus didn't leave, but the
						// value was updated.
						if (retVal)
						{
							view.HideEditor();
						}
					}
					catch (HideException)
					{
						// will get into here if hideedit suppressed
						retVal = false;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Cancelling keeps focus on the tab page while the pending edit is failing.
		/// </summary>
		private void tabPage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = !CanLoseFocus();
		}

		/// <summary>
		/// Rejected values show the grid's error, are discarded instead of thrown, and mark the
		/// edit as failed for CanLoseFocus.
		/// </summary>
		private void gridView_InvalidValueException(object sender, DevExpress.XtraGrid.Views.Base.InvalidValueExceptionEventArgs e)
		{
			e.DisplayError = true;
			e.ThrowException = false;
			e.IgnoreValue = true;
			_valueChangedHadError = true;
		}

		/// <summary>
		/// Keeps the editor's old value so that cellValueChanged can restore it when applying the
		/// edit throws.
		/// </summary>
		private void BaseEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var gridControl = sender as BaseEdit;
			if(gridControl != null)
			{
				_oldEditValue = gridControl.OldEditValue;
			}
		}
		#endregion
		/// <summary>
		/// Each editor the grid shows is hooked to BaseEdit_Validating, so the previous value is
		/// known before any commit.
		/// </summary>
		private void gridView_ShownEditor(object sender, EventArgs e)
		{			
			var gridControl = sender as GridView;
			if(gridControl != null)
			{
				gridControl.ActiveEditor.Validating += BaseEdit_Validating;
			}
		}

		/// <summary>
		/// Keeps the entries of commonProperties that also appear, by Desc, in tempProperties, in
		/// commonProperties' order and without duplicates; a Desc starting with * is never kept.
		/// When the text values differ, the common entry's DefaultValue is blanked in place. For
		/// example, Font Arial and Top 1 against Font Arial, Top 2 and Color Red keep Font Arial
		/// and Top with an empty value. An empty commonProperties returns a copy of tempProperties.
		/// </summary>
		private static List<PropertyInfo> CombineProperties(List<PropertyInfo> commonProperties, List<PropertyInfo> tempProperties)
		{
			var returnVal = new List<PropertyInfo>(commonProperties.Count);
			if (commonProperties.Count == 0)
			{
				returnVal.AddRange(tempProperties);
				return returnVal;
			}

			// Search tempProperties for same properties
			foreach (var commonProperty in commonProperties)
			{
				foreach (var tempProperty in tempProperties)
				{
					if (commonProperty.Desc == tempProperty.Desc &&
						tempProperty.Desc.StartsWith("*") == false &&
						!ContainsPropertyInfo(commonProperty, returnVal))
					{
						if (commonProperty.DefaultValue != tempProperty.DefaultValue)
						{
							commonProperty.DefaultValue = "";
						}
						returnVal.Add(commonProperty);
						break;
					}
				}
			}
			return returnVal;
		}

		/// <summary>
		/// True when toSearch already holds a property with the same Desc.
		/// </summary>
		private static bool ContainsPropertyInfo(PropertyInfo pi, List<PropertyInfo> toSearch)
		{
			var returnVal = false;

			foreach(var temp in toSearch)
			{
				if(temp.Desc == pi.Desc)
				{
					returnVal = true;
					break;
				}
			}
			return returnVal;
		}


        /// <summary>
        /// XML attribute tags used to build evaluation token elements in UpdateValueChanged and to
        /// read template page header and footer names.
        /// </summary>
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("Name");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("Desc");
        private static readonly XMLTag ATTR_LINK_PATH = XMLTagStrings.GetTag("LinkPath");
        private static readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("Height");
        private static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("Width");
        private static readonly XMLTag ATTR_TOP = XMLTagStrings.GetTag("Top");
        private static readonly XMLTag ATTR_LEFT = XMLTagStrings.GetTag("Left");
        private static readonly XMLTag ATTR_EVAL_TOK = XMLTagStrings.GetTag("evalTok");
        private static readonly XMLTag ATTR_NO_SHOW = XMLTagStrings.GetTag("NoShow");
        
        /// <summary>
        /// Element tag for the token element that UpdateValueChanged creates for each evaluation
        /// token.
        /// </summary>
        private static readonly XMLTag ELE_TOKEN = XMLTagStrings.GetTag("T"); 
	}
}
