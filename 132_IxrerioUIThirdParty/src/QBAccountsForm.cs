/*
 * Lets the user map each price-list category, phase or whole-project summary line, split by cost
 * type, to a QuickBooks account or item. Initialize wraps the incoming QBAccountsDoc, builds one
 * QBMappingData row per mapping line through FillGridTable, AddCategoryRecords or AddPhaseRecords,
 * the single-record adders and AddMappingRecord, and binds that list to a grid grouped by
 * SumByDesc. Three lookup editors share one DataTable through filtered DataViews; the table is
 * filled lazily from QuickBooks, after three placeholder rows, on form load or when a dropdown
 * opens. Edits can prompt to copy a value to every row of the same line type. Reading AccountsDoc
 * merges the grid rows back into a fresh QBAccountsDoc, adding, updating or removing mappings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.ThirdParty;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.UI.Global;
using Core.UI;

namespace Ixrerio.UI.ThirdParty
{
	/// <summary>
	/// Contains the grid and setting for mappping Ixrerio Categories to QB accounts.
	/// </summary>
	public class QBAccountsForm : Ixrerio.UI.Low.Xm8Form
	{
		#region Defines

		/// <summary>
		/// Used as the SumByID of the all-categories group in PROJECT mode;
		/// _gridView_CellValueChanged compares SumByID with it to tell that group apart from real
		/// category rows.
		/// </summary>
		private readonly string QB_FULL_PROJ_CATEGORY = RS.XM_UI_QBA_GENERAL;
		/// <summary>
		/// These two are the base texts of every placeholder from GetNoSelectionText; AccountsDoc
		/// treats a QBMapToName starting with either as no selection.
		/// </summary>
		private readonly string NO_ACCOUNT_SELECTED = RS.XM_UI_QBA_NO_ACCT_SEL;
		private readonly string NO_ITEM_SELECTED = RS.XM_UI_QBA_NO_ITM_SEL;

		#endregion Defines

		#region Fields...

		// Many of the fields are Disposed by the panels or Controls that contain them and therefore
		//	they do not need to be disposed in their own right...
		private QBAccountsDoc _initialAcctsDoc;
		/// <summary>
		/// Source of categories, phases and the QuickBooks account or item list; it is only set in
		/// Initialize, so Initialize must run before the form loads.
		/// </summary>
		private QBXm8Com _qbXmComm;
		/// <summary>
		/// ITEM chooses QBItemDesc, captions and placeholder text for items; otherwise
		/// QBAccountDesc and account wording are used throughout.
		/// </summary>
		private QBCompanyDoc.TransferByEnum _transferBy;
		/// <summary>
		/// PROJECT, CATEGORY or PHASE decides how FillGridTable builds rows and whether a row's
		/// SumByID holds an int phase ID or a category string.
		/// </summary>
		private QBCompanyDoc.DetailLevelEnum _detailLevel;
		/// <summary>
		/// When true, each summary group also gets an XACT_CONTENTS_ITEMS row.
		/// </summary>
		private bool _showMIL;
		/// <summary>
		/// Data source of the grid, one entry per mapping row; created by FillGridTable and cleared
		/// and refilled by LoadOtherPL.
		/// </summary>
		private List<QBMappingData> _gridAcctList;
		private DevExpress.XtraGrid.GridControl _gridControl;
		private DevExpress.XtraEditors.Repository.PersistentRepository _persistentRepository;
		protected DevExpress.XtraGrid.Views.Grid.GridView _gridView;
		private DevExpress.XtraGrid.Columns.GridColumn _acctTypeCol;
		private DevExpress.XtraGrid.Columns.GridColumn _categoryCol;
		private DevExpress.XtraGrid.Columns.GridColumn _taxableCol;
		/// <summary>
		/// Shared by all three lookup editors through separate DataViews; its first three rows are
		/// the placeholders from SetNoSelLookupRows, so more than three rows means the QuickBooks
		/// list is already loaded.
		/// </summary>
		private System.Data.DataTable _lookupTable;
		private System.Data.DataColumn _lookupAcctNameCol;
		private System.Data.DataColumn _lookupAcctNumCol;
		private System.Data.DataColumn _lookupAcctTypeCol;
		private System.Windows.Forms.Button _cancelBtn;
		private System.Windows.Forms.Button _okBtn;
		private DevExpress.XtraGrid.Columns.GridColumn _qbAcctCol;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit _repositoryItemCheckEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _repositoryItemTextEdit;
		private System.Windows.Forms.Button _loadCatsBtn;
		private System.Windows.Forms.Label _priceListLbl;
		private System.Windows.Forms.Label _priceListNameLbl;
		/// <summary>
		/// _gridView_CustomRowCellEdit picks one of these three editors per row from its line type,
		/// so each dropdown offers only the placeholder that fits that row.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _lookUpEditGeneral;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _lookUpEditComponents;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _lookUpEditLabor;
		private System.ComponentModel.Container components;

		#endregion Fields...

		#region Ctor and Dtor...

		/// <summary>
		/// Contains the grid and setting for mappping Ixrerio Categories to QB accounts.
		/// </summary>
		public QBAccountsForm()
		{
			this.InitializeComponent();
			this.ReplaceLanguage();
		}

		#endregion Ctor and Dtor...

		#region Methods...
		
		public void Initialize( QBAccountsDoc initialDoc
								, QBXm8Com qbComm
								, QBCompanyDoc.DetailLevelEnum detailLevel
								, QBCompanyDoc.TransferByEnum transferBy
								, bool useSalesTax
								, IXm8State xm8State
								)
		{
			// Runs before the reads of Xm8State below, in the _showMIL check and in
			// GetDetailLevelText.
			base.Initialize(xm8State);

			// Later edits go into this wrapper; AccountsDoc starts from it again each time it is
			// read.
			this._initialAcctsDoc = new QBAccountsDoc(initialDoc);
			this._qbXmComm = qbComm;
			this._transferBy = transferBy;
			this._detailLevel = detailLevel;
			this._showMIL = Xm8State.IsAvailable(AvailableEnum.MILProject);

			// Only CATEGORY mode loads rows from a price list, so only there can the user switch
			// price lists.
			bool hasPriceListButtons = ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.CATEGORY );
			this._loadCatsBtn.Visible = hasPriceListButtons;
			this._priceListLbl.Visible = hasPriceListButtons;
			this._priceListNameLbl.Visible = hasPriceListButtons;

			// Setup grid display...
			if ( this._transferBy == QBCompanyDoc.TransferByEnum.ITEM )
				base.Text = RS.XM_UI_QBA_ITMS_SETUP;
			else
				base.Text = RS.XM_UI_QBA_ACCOUNTS_SETUP;

			// The designer's columns are replaced by the ones built below; BeginUpdate pairs with
			// EndUpdate further down so the grid is not redrawn while half built.
			this._gridView.Columns.Clear();
			this._gridView.BeginUpdate();

			// Build Grid Table...
			this.FillGridTable();

			// ... and fill grid...
			this._gridControl.DataSource = this._gridAcctList;

			// ... set columns...
			this._categoryCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this._acctTypeCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this._qbAcctCol = new DevExpress.XtraGrid.Columns.GridColumn();

			// _categoryCol...
			this._categoryCol.Caption = Core.Data.ApplicationData.GetApplicationForDisplay() + " " + this.GetDetailLevelText( this._detailLevel, false );
			this._categoryCol.ColumnEdit = this._repositoryItemTextEdit;
			this._categoryCol.FieldName = "_catDataCol";
			// Grouping on this column with an ascending sort puts the rows of one category or
			// phase under one group row, which _gridView_CustomDrawGroupRow draws.
			this._categoryCol.GroupIndex = 0;
			this._categoryCol.Name = "_categoryCol";
			this._categoryCol.Options = (DevExpress.XtraGrid.Columns.ColumnOptions)21;
			this._categoryCol.SortIndex = 0;
			this._categoryCol.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
			// The later FieldName is the one that binds, so groups are formed on the SumByDesc
			// text, for example "CAT - DESC" for a category.
			this._categoryCol.FieldName = "SumByDesc";
			this._categoryCol.GroupIndex = 0;
			this._categoryCol.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;

			// _acctTypeCol...
			this._acctTypeCol.Caption = Core.Data.ApplicationData.GetApplicationForDisplay() + " " + this.GetDetailLevelText( this._detailLevel, false );
			this._acctTypeCol.ColumnEdit = this._repositoryItemTextEdit;
			this._acctTypeCol.FieldName = "_acctNameDataCol";
			this._acctTypeCol.Name = "_acctTypeCol";
			this._acctTypeCol.Options = (DevExpress.XtraGrid.Columns.ColumnOptions)40;
			this._acctTypeCol.VisibleIndex = 0;
			// Shows each row's label; _gridView_CustomDrawCell draws it indented by ColumnIndent.
			this._acctTypeCol.FieldName = "Xm8MapToName";
			this._acctTypeCol.GroupIndex = -1;

			// _taxableCol
			if ( useSalesTax )
			{
				// Added only when sales tax is in use; it takes visible index 1, which pushes the
				// QuickBooks column to index 2 below.
				this._taxableCol	= this._gridView.Columns.Add( "IsTaxable" );
				this._taxableCol.Caption = RS.XM_UI_QBA_TAX_COL_CAPTION;
				this._taxableCol.ColumnEdit = this._repositoryItemCheckEdit;
				this._taxableCol.Options	= (DevExpress.XtraGrid.Columns.ColumnOptions)128;
				this._taxableCol.GroupIndex	= -1;
				this._taxableCol.VisibleIndex = 1;
				this._taxableCol.Width		= 10;
			}

			// _qbAcctCol...
			if ( this._transferBy == QBCompanyDoc.TransferByEnum.ITEM )
				this._qbAcctCol.Caption = RS.XM_UI_QBA_ITM;
			else
				this._qbAcctCol.Caption = RS.XM_UI_QBA_ACCT;

			this._qbAcctCol.FieldName = "_qbAcctNameDataCol";
			this._qbAcctCol.Name = "_qbAcctCol";
			this._qbAcctCol.Options = (DevExpress.XtraGrid.Columns.ColumnOptions)136;
			int visibleIndex = 1;
			if ( useSalesTax )
				visibleIndex = 2;
			this._qbAcctCol.VisibleIndex = visibleIndex;
			// _gridView_CustomRowCellEdit matches on this field name to swap in the right lookup
			// editor for the cell.
			this._qbAcctCol.FieldName = "QBMapToName";
			this._qbAcctCol.GroupIndex = -1;

			this._gridView.Columns.AddRange( new DevExpress.XtraGrid.Columns.GridColumn[]{	 this._categoryCol
																							, this._acctTypeCol
																							, this._qbAcctCol
																							} );
			
			// Setup and populate and the advanced look up columns...
			DataView defaultView = new DataView( this._lookupTable );
			defaultView.Sort = "AcctType, AcctName";
			this._lookUpEditGeneral.Properties.LookUpData.DataSource = defaultView;

			string acctNameColName = this._lookupAcctNameCol.ColumnName;
			// Single quotes are doubled because the text is placed inside a quoted literal in the
			// RowFilter expression; a resource text with an apostrophe would otherwise end the
			// literal early.
			string noAcctSelText = this.GetNoSelectionText( QBLineTypeEnum.MATERIAL ).Replace( "'", "''" );
			string noItemSelText = this.GetNoSelectionText( QBLineTypeEnum.LABOR_BASE_WAGES ).Replace( "'", "''" );					
			
			// Rows are hidden only on exact equality of AcctName with a placeholder text.
			defaultView.RowFilter = string.Format( "{0} <> '{1}' AND {0} <> '{2}'", acctNameColName, noAcctSelText, noItemSelText );
			DataView componentsView = new DataView( this._lookupTable );
			componentsView.Sort = "AcctType, AcctName";
			this._lookUpEditComponents.Properties.LookUpData.DataSource = componentsView;
			noAcctSelText = this.GetNoSelectionText( QBLineTypeEnum.FULL_CATEGORY ).Replace( "'", "''" );
			noItemSelText = this.GetNoSelectionText( QBLineTypeEnum.LABOR_BASE_WAGES ).Replace( "'", "''" );					
			componentsView.RowFilter = string.Format( "{0} <> '{1}' AND {0} <> '{2}'", acctNameColName, noAcctSelText, noItemSelText );
			DataView laborView = new DataView( this._lookupTable );
			laborView.Sort = "AcctType, AcctName";
			this._lookUpEditLabor.Properties.LookUpData.DataSource = laborView;
			noAcctSelText = this.GetNoSelectionText( QBLineTypeEnum.FULL_CATEGORY ).Replace( "'", "''" );
			noItemSelText = this.GetNoSelectionText( QBLineTypeEnum.MATERIAL ).Replace( "'", "''" );					
			laborView.RowFilter = string.Format( "{0} <> '{1}' AND {0} <> '{2}'", acctNameColName, noAcctSelText, noItemSelText );

			// The data source is refreshed once after all column and view setup, then EndUpdate
			// closes the update started before FillGridTable.
			this._gridControl.RefreshDataSource();
			this._gridView.EndUpdate();

			this._gridView.LayoutChanged();

			// Groups are opened once here and stay open because _gridView_GroupRowCollapsing
			// refuses every collapse.
			this._gridView.ExpandAllGroups();
		}

		/// <summary>
		/// Release unmanaged resources and dispose of managed resources
		/// </summary>
		/// <param name="disposing">True if managed resources are to be disposed.
		/// Set to false if being called from within the finalizer</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(this.components != null)
					this.components.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion Methods...

		#region WinForms Designer generated code...

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ixrerio.UI.ThirdParty.QBAccountsForm));
			this._gridControl = new DevExpress.XtraGrid.GridControl();
			this._persistentRepository = new DevExpress.XtraEditors.Repository.PersistentRepository();
			this._lookUpEditGeneral = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this._lookupTable = new System.Data.DataTable();
			this._lookupAcctNameCol = new System.Data.DataColumn();
			this._lookupAcctNumCol = new System.Data.DataColumn();
			this._lookupAcctTypeCol = new System.Data.DataColumn();
			this._repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this._repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this._lookUpEditComponents = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this._lookUpEditLabor = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._cancelBtn = new System.Windows.Forms.Button();
			this._okBtn = new System.Windows.Forms.Button();
			this._loadCatsBtn = new System.Windows.Forms.Button();
			this._priceListLbl = new System.Windows.Forms.Label();
			this._priceListNameLbl = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._lookUpEditGeneral)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._lookupTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._repositoryItemTextEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._lookUpEditComponents)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._lookUpEditLabor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
			this.SuspendLayout();
			// 
			// _gridControl
			// 
			this._gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._gridControl.EditorsRepository = this._persistentRepository;
			this._gridControl.Location = new System.Drawing.Point(4, 4);
			this._gridControl.MainView = this._gridView;
			this._gridControl.Name = "_gridControl";
			this._gridControl.Size = new System.Drawing.Size(512, 520);
			this._gridControl.Styles.AddReplace("GroupRow", new DevExpress.Utils.ViewStyle("GroupRow", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold), "", (DevExpress.Utils.StyleOptions)1023, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.ControlLight, System.Drawing.SystemColors.WindowText));
			this._gridControl.TabIndex = 0;
			// 
			// _persistentRepository
			// 
			this._persistentRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																												this._lookUpEditGeneral,
																												this._repositoryItemCheckEdit,
																												this._repositoryItemTextEdit,
																												this._lookUpEditComponents,
																												this._lookUpEditLabor});
			// 
			// _lookUpEditGeneral
			// 
			this._lookUpEditGeneral.Name = "_lookUpEditGeneral";
			this._lookUpEditGeneral.Properties.AllowFocused = false;
			this._lookUpEditGeneral.Properties.AutoHeight = false;
			this._lookUpEditGeneral.Properties.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)0;
			this._lookUpEditGeneral.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(-1)));
			this._lookUpEditGeneral.Properties.ButtonsBorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)3;
			this._lookUpEditGeneral.Properties.LookUpData.DisplayField = "AcctName";
			this._lookUpEditGeneral.Properties.LookUpData.KeyField = "AcctName";
			this._lookUpEditGeneral.Properties.LookUpData.KeyValue = "";
			this._lookUpEditGeneral.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctName", 20, "Account Name"));
			this._lookUpEditGeneral.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctNum", 20, "Account Number"));
			this._lookUpEditGeneral.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctType", 20, "Account Type"));
			this._lookUpEditGeneral.Properties.NullString = "";
			this._lookUpEditGeneral.Properties.PopupWidth = 500;
			this._lookUpEditGeneral.Properties.TextEditStyle = (DevExpress.XtraEditors.Controls.TextEditStyles)0;
			this._lookUpEditGeneral.Properties.ProcessNewValue += new DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler(this._repositoryItemLookupEdit_ProcessNewValue);
			this._lookUpEditGeneral.QueryPopUp += new System.ComponentModel.CancelEventHandler(this._repositoryItemLookUpEdit_QueryPopUp);
			// 
			// _lookupTable
			// 
			this._lookupTable.Columns.AddRange(new System.Data.DataColumn[] {
																				this._lookupAcctNameCol,
																				this._lookupAcctNumCol,
																				this._lookupAcctTypeCol});
			this._lookupTable.TableName = "LookupTable";
			// 
			// _lookupAcctNameCol
			// 
			this._lookupAcctNameCol.AllowDBNull = false;
			this._lookupAcctNameCol.ColumnName = "AcctName";
			this._lookupAcctNameCol.DefaultValue = "\"\"";
			// 
			// _lookupAcctNumCol
			// 
			this._lookupAcctNumCol.AllowDBNull = false;
			this._lookupAcctNumCol.ColumnName = "AcctNum";
			this._lookupAcctNumCol.DefaultValue = "\"\"";
			// 
			// _lookupAcctTypeCol
			// 
			this._lookupAcctTypeCol.AllowDBNull = false;
			this._lookupAcctTypeCol.ColumnName = "AcctType";
			this._lookupAcctTypeCol.DefaultValue = "\"\"";
			// 
			// _repositoryItemCheckEdit
			// 
			this._repositoryItemCheckEdit.Name = "_repositoryItemCheckEdit";
			this._repositoryItemCheckEdit.Properties.AllowFocused = false;
			this._repositoryItemCheckEdit.Properties.AutoHeight = false;
			this._repositoryItemCheckEdit.Properties.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)0;
			this._repositoryItemCheckEdit.Properties.CheckAlign = (DevExpress.XtraEditors.Controls.CheckAlignStyles)1;
			// 
			// _repositoryItemTextEdit
			// 
			this._repositoryItemTextEdit.Name = "_repositoryItemTextEdit";
			this._repositoryItemTextEdit.Properties.AllowFocused = false;
			this._repositoryItemTextEdit.Properties.AutoHeight = false;
			this._repositoryItemTextEdit.Properties.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)0;
			// 
			// _lookUpEditComponents
			// 
			this._lookUpEditComponents.Name = "_lookUpEditComponents";
			this._lookUpEditComponents.Properties.AllowFocused = false;
			this._lookUpEditComponents.Properties.AutoHeight = false;
			this._lookUpEditComponents.Properties.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)0;
			this._lookUpEditComponents.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(-1)));
			this._lookUpEditComponents.Properties.ButtonsBorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)3;
			this._lookUpEditComponents.Properties.LookUpData.DisplayField = "AcctName";
			this._lookUpEditComponents.Properties.LookUpData.KeyField = "AcctName";
			this._lookUpEditComponents.Properties.LookUpData.KeyValue = "";
			this._lookUpEditComponents.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctName", 20, "Account Name"));
			this._lookUpEditComponents.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctNum", 20, "Account Number"));
			this._lookUpEditComponents.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctType", 20, "Account Type"));
			this._lookUpEditComponents.Properties.NullString = "";
			this._lookUpEditComponents.Properties.PopupWidth = 500;
			this._lookUpEditComponents.Properties.TextEditStyle = (DevExpress.XtraEditors.Controls.TextEditStyles)0;
			this._lookUpEditComponents.Properties.ProcessNewValue += new DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler(this._repositoryItemLookupEdit_ProcessNewValue);
			this._lookUpEditComponents.QueryPopUp += new System.ComponentModel.CancelEventHandler(this._repositoryItemLookUpEdit_QueryPopUp);
			// 
			// _lookUpEditLabor
			// 
			this._lookUpEditLabor.Name = "_lookUpEditLabor";
			this._lookUpEditLabor.Properties.AllowFocused = false;
			this._lookUpEditLabor.Properties.AutoHeight = false;
			this._lookUpEditLabor.Properties.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)0;
			this._lookUpEditLabor.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(-1)));
			this._lookUpEditLabor.Properties.ButtonsBorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)3;
			this._lookUpEditLabor.Properties.LookUpData.DisplayField = "AcctName";
			this._lookUpEditLabor.Properties.LookUpData.KeyField = "AcctName";
			this._lookUpEditLabor.Properties.LookUpData.KeyValue = "";
			this._lookUpEditLabor.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctName", 20, "Account Name"));
			this._lookUpEditLabor.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctNum", 20, "Account Number"));
			this._lookUpEditLabor.Properties.LookUpData.ListFields.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AcctType", 20, "Account Type"));
			this._lookUpEditLabor.Properties.NullString = "";
			this._lookUpEditLabor.Properties.PopupWidth = 500;
			this._lookUpEditLabor.Properties.TextEditStyle = (DevExpress.XtraEditors.Controls.TextEditStyles)0;
			this._lookUpEditLabor.Properties.ProcessNewValue += new DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler(this._repositoryItemLookupEdit_ProcessNewValue);
			this._lookUpEditLabor.QueryPopUp += new System.ComponentModel.CancelEventHandler(this._repositoryItemLookUpEdit_QueryPopUp);
			// 
			// _gridView
			// 
			this._gridView.BehaviorOptions = (DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)19323154;
			this._gridView.DefaultEdit = this._repositoryItemTextEdit;
			this._gridView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
			this._gridView.GroupFormat = "{0}";
			this._gridView.GroupPanelText = "";
			this._gridView.MenuOptions = (DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)0;
			this._gridView.Name = "_gridView";
			this._gridView.PrintOptions = (DevExpress.XtraGrid.Views.Grid.PrintOptionsFlags)1490;
			this._gridView.RowHeight = 15;
			this._gridView.ShowButtonMode = (DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum)3;
			this._gridView.VertScrollTipFieldName = null;
			this._gridView.ViewOptions = (DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)10630;
			this._gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this._gridView_CustomDrawCell);
			this._gridView.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowCustomDrawEventHandler(this._gridView_CustomDrawGroupRow);
			this._gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._gridView_CellValueChanged);
			this._gridView.GroupRowCollapsing += new DevExpress.XtraGrid.Views.Grid.RowAllowEventHandler(this._gridView_GroupRowCollapsing);
			this._gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this._gridView_CustomRowCellEdit);
			// 
			// _cancelBtn
			// 
			this._cancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelBtn.Location = new System.Drawing.Point(448, 530);
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.Size = new System.Drawing.Size(66, 23);
			this._cancelBtn.TabIndex = 2;
			this._cancelBtn.Text = "Cancel";
			this._cancelBtn.Click += new System.EventHandler(this._cancelBtn_Click);
			// 
			// _okBtn
			// 
			this._okBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okBtn.Location = new System.Drawing.Point(376, 530);
			this._okBtn.Name = "_okBtn";
			this._okBtn.Size = new System.Drawing.Size(66, 23);
			this._okBtn.TabIndex = 1;
			this._okBtn.Text = "OK";
			this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
			// 
			// _loadCatsBtn
			// 
			this._loadCatsBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._loadCatsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._loadCatsBtn.Location = new System.Drawing.Point(6, 530);
			this._loadCatsBtn.Name = "_loadCatsBtn";
			this._loadCatsBtn.Size = new System.Drawing.Size(82, 23);
			this._loadCatsBtn.TabIndex = 4;
			this._loadCatsBtn.Text = "Load Price List";
			this._loadCatsBtn.Click += new System.EventHandler(this._loadCatsBtn_Click);
			// 
			// _priceListLbl
			// 
			this._priceListLbl.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._priceListLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._priceListLbl.Location = new System.Drawing.Point(94, 533);
			this._priceListLbl.Name = "_priceListLbl";
			this._priceListLbl.Size = new System.Drawing.Size(92, 16);
			this._priceListLbl.TabIndex = 5;
			this._priceListLbl.Text = "Current Price List:";
			this._priceListLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _priceListNameLbl
			// 
			this._priceListNameLbl.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._priceListNameLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._priceListNameLbl.Location = new System.Drawing.Point(188, 533);
			this._priceListNameLbl.Name = "_priceListNameLbl";
			this._priceListNameLbl.Size = new System.Drawing.Size(110, 16);
			this._priceListNameLbl.TabIndex = 6;
			this._priceListNameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// QBAccountsForm
			// 
			this.AcceptButton = this._okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this._cancelBtn;
			this.ClientSize = new System.Drawing.Size(520, 558);
			this.Controls.Add(this._priceListNameLbl);
			this.Controls.Add(this._priceListLbl);
			this.Controls.Add(this._loadCatsBtn);
			this.Controls.Add(this._okBtn);
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._gridControl);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "QBAccountsForm";
			this.Text = "Quickbooks Accounts Setup";
			this.Load += new System.EventHandler(this.QBAccountsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._lookUpEditGeneral)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._lookupTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._repositoryItemTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._lookUpEditComponents)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._lookUpEditLabor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion WinForms Designer generated code...
		#region Properties...


		/// <summary>
		/// Retrieve new set of account mapping data...
		/// </summary>
		public QBAccountsDoc AccountsDoc
		{
			get
			{
				// Built anew on each read from _initialAcctsDoc, so repeated reads give the same
				// result as long as the grid is unchanged.
				QBAccountsDoc accountsDoc = new QBAccountsDoc( this._initialAcctsDoc );
	
				int count = this._gridAcctList.Count;
		
				// If nothing was specifically checked in the grid, but None... or blank 
				// is selected for one of the Ixrerio accounts (such as a phase), then delete that 
				// entry from accountsDoc if exist...
				for( int i=0; i<count; i++ )
				{
					QBMappingData mapping = this._gridAcctList[i];

					QBBaseMappingDoc baseMap = null;
					QBAccountDoc catMap = null;
					QBPhaseDoc phaseMap = null;
					bool savedDataEntered = false;

					// A placeholder value is cleared on the grid row itself, so after a read that
					// row holds an empty QBMapToName rather than the placeholder text.
					if ( mapping.QBMapToName.Length > 0 )
					{
						if (mapping.QBMapToName.StartsWith( this.NO_ITEM_SELECTED ) ||
							mapping.QBMapToName.StartsWith( this.NO_ACCOUNT_SELECTED ))
						{
							mapping.QBMapToName = "";
						}
						else
							savedDataEntered = true;
					}

					// If Taxable, then save anyway even if no Income Account is selected
					if ( !savedDataEntered )
						if ( mapping.IsTaxable )
							savedDataEntered = true;

					// Find any existing data for this entry so we can delete it...
					bool existingFound = false;

					// SumByID holds the int phase ID in PHASE mode and a category string in
					// CATEGORY and PROJECT modes, so the lookup and cast must match the mode.
					if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE )
					{
						if ( accountsDoc.GetFromTypePhase( (QBLineTypeEnum)mapping.LineType
															, (int)mapping.SumByID
															, out phaseMap ) )
						{
							baseMap = (QBBaseMappingDoc)phaseMap;
							existingFound = true;
						}
					}
					else	// ... Cat ...
					{
						if ( accountsDoc.GetFromTypeCat( (QBLineTypeEnum)mapping.LineType
														, (string)mapping.SumByID
														, out catMap ) )
						{
							baseMap = (QBBaseMappingDoc)catMap;
							existingFound = true;
						}
					}

					// Do we need to save this?
					if ( existingFound )
					{
						// If no account was selected for this entry, then we need to delete the entry...
						if ( !savedDataEntered )
						{
							// One mapping entry carries both an item and an account description;
							// in ITEM mode an entry that still has an account description is kept
							// with only its item description cleared, and the reverse in account
							// mode, so clearing one mode never erases the other.
							bool removeItem = true;
							if ( this._transferBy == QBCompanyDoc.TransferByEnum.ITEM )
							{
								if ( baseMap.QBAccountDesc != null &&
									 baseMap.QBAccountDesc.Trim().Length > 0 )
								{
									removeItem = false;
									baseMap.QBItemDesc = "";
								}
							}
							else
							{
								if ( baseMap.QBItemDesc != null &&
									 baseMap.QBItemDesc.Trim().Length > 0 )
								{
									removeItem = false;
									baseMap.QBAccountDesc = "";
								}
							}

							if ( removeItem )
							{
								if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE )
									accountsDoc.Remove( phaseMap );
								else
									accountsDoc.Remove( catMap );
							}
							else
							{
								// Update Taxable
								baseMap.IsTaxable = mapping.IsTaxable;
							}
						}
						else	// update
						{
							// Only the description for the current transfer mode is overwritten;
							// the other mode's description stays as it was.
							if ( this._transferBy == QBCompanyDoc.TransferByEnum.ITEM )
								baseMap.QBItemDesc = mapping.QBMapToName;
							else
								baseMap.QBAccountDesc = mapping.QBMapToName;
							
							// Update Taxable
							baseMap.IsTaxable = mapping.IsTaxable;
						}
					}
					else					// ... doesn't exist...
					{
						// Do we need to create and save new entry?
						if ( savedDataEntered )
						{
							// New entries are created only when the row has a real selection or is
							// taxable, so untouched placeholder rows add nothing to the document.
							if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE )
							{
								phaseMap = new QBPhaseDoc();
								if ( this._transferBy == QBCompanyDoc.TransferByEnum.ITEM )
									phaseMap.QBItemDesc = mapping.QBMapToName;
								else
									phaseMap.QBAccountDesc = mapping.QBMapToName;

								phaseMap.Type = (QBLineTypeEnum)mapping.LineType;
								phaseMap.PhaseID = (int)mapping.SumByID;
								phaseMap.IsTaxable = mapping.IsTaxable;
								accountsDoc.Add( phaseMap );
							}
							else
							{
								catMap = new QBAccountDoc();

								if ( this._transferBy == QBCompanyDoc.TransferByEnum.ITEM )
									catMap.QBItemDesc = mapping.QBMapToName;
								else
									catMap.QBAccountDesc = mapping.QBMapToName;

								catMap.Type = (QBLineTypeEnum)mapping.LineType;
								// In PROJECT mode this is QB_FULL_PROJ_CATEGORY, and in CATEGORY
								// mode's all-categories group it is that text with a leading
								// space.
								catMap.Cat = (string)mapping.SumByID;	// contains the category string value in this cast
								catMap.IsTaxable = mapping.IsTaxable;
								accountsDoc.Add( catMap );
							}
						}
					}
				}

				return accountsDoc;
			}
		}

		/// <summary>
		/// To retrieve just the price lists containing Cats or CEPs
		/// </summary>
		private List<string> PriceListProfileFilter
		{
			// Passed to SelectPLViewModel in GetPLSelection to limit which price lists are
			// offered.
			get { return Xm8State.GetPriceListProfiles( false ); }
		}
		#endregion Properties...

		#region Event Handlers...


		/// <summary>
		/// Owner-draws only the label column so each label can be indented by its ColumnIndent
		/// level; the fill style follows focus and selection the way the grid's own styles would.
		/// </summary>
		private void _gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			// Indent grouped rows...
			if ( e.Column == this._acctTypeCol )
			{
				QBMappingData mapData = (QBMappingData)this._gridView.GetRow(e.RowHandle);
				int indent = mapData.ColumnIndent;					// number of pixels to indent

				bool focusedRow = (e.RowHandle == this._gridView.FocusedRowHandle);
				bool focusedColumn = (e.Column == this._gridView.FocusedColumn );
				bool selectedRow = this._gridView.IsRowSelected( e.RowHandle );
				
				Rectangle r = e.Bounds;
				if ( focusedColumn && focusedRow )
				{
			        e.Style = this._gridControl.Styles["FocusedCell"];
				} 
				else if ( selectedRow && focusedColumn )
				{
					e.Style = this._gridControl.Styles["SelectedCell"];
				}
				else if ( selectedRow )
				{
					e.Style = this._gridControl.Styles["SelectedRow"];
				}
	
				// The fill rectangle is grown one pixel before painting, then the text box is
				// shrunk one pixel and shifted two pixels in for padding.
				r.Width += 1;
				r.Height += 1;
				e.Graphics.FillRectangle(e.Style.BackBrush, r);
				r.Inflate(-1, -1);
				r.Offset(2, 2);
				
				// If not Category column
				if ( e.Column == this._acctTypeCol )
				{
					// ColumnIndent is a level, not pixels: LABOR_BURDEN has level 2 from
					// GetLineIndent, so its label starts 20 pixels in and loses 20 pixels of
					// width.
					int indentPixels = 10*indent;
					r.X += indentPixels;
					r.Width -= indentPixels;
				}
				
				e.Graphics.DrawString( mapData.Xm8MapToName, e.Style.Font, e.Style.ForeBrush, r, StringFormat.GenericDefault );
		
				// Marks the cell as drawn so the grid skips its default painting of the same text.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Opening any lookup dropdown tries again to load the QuickBooks list if it is still
		/// missing; the popup is cancelled when loading fails, so an empty list is never shown.
		/// </summary>
		private void _repositoryItemLookUpEdit_QueryPopUp(object sender, CancelEventArgs e)
		{
			if ( !this.FillAccountsLookupTable() )
				e.Cancel = true;
		}

		/// <summary>
		/// The group row text comes from the first child row's SumByDesc, prefixed with the
		/// category label except in PHASE mode, and drawn 10 pixels in.
		/// </summary>
		private void _gridView_CustomDrawGroupRow(object sender, RowCustomDrawEventArgs e)
		{
			// Custom draw "Category" column...
			if ( this._gridView.GetChildRowCount( e.RowHandle ) > 0 )
			{
				int childRow = this._gridView.GetChildRowHandle( e.RowHandle, 0 );
				if ( childRow != GridControl.InvalidRowHandle )
				{
					QBMappingData mapData = (QBMappingData)this._gridView.GetRow(childRow);
					if ( mapData != null )
					{
						Rectangle r = e.Bounds;
						e.Style = this._gridControl.Styles["GroupRow"];
						r.X	+= 10;
						r.Width -= 10;
						
						r.Width += 1;
						r.Height += 1;
						e.Graphics.FillRectangle(e.Style.BackBrush, r);
						r.Inflate(-1, -1);
						r.Offset(2, 2);

						string itemText;
						if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE )
							itemText = mapData.SumByDesc;
						else
							itemText = "Category: " + mapData.SumByDesc;
						e.Graphics.DrawString(itemText, e.Style.Font, e.Style.ForeBrush, r, StringFormat.GenericDefault);
					}
				}
			}
			// Set even when the group has no child rows, so the default group text is never drawn.
			e.Handled = true;
		}

		private void _gridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// Reads the focused row rather than e.RowHandle, since the edit being reported is the
			// one the user made in the focused cell.
			QBMappingData mapData = (QBMappingData)this._gridView.GetRow(this._gridView.FocusedRowHandle);

			if ( mapData != null )
			{
				bool isComponentLabor;

				// Determine if this isn't a Category row or a "Full Project" row...
				if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE )
					isComponentLabor = ( (int)mapData.SumByID >= 0 );
				else if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PROJECT )
					isComponentLabor = false;
				else
				{
					if ( (string)mapData.SumByID == QB_FULL_PROJ_CATEGORY )
						isComponentLabor = false;
					else
						isComponentLabor = true;
				}

				if ( isComponentLabor )
				{
					// The taxable prompt appears only when the new value differs from the row's
					// IsTaxable; any other column change offers to copy the chosen account or
					// item.
					if ( this._gridView.FocusedColumn == this._taxableCol )
					{
						// Check if the value on editor changed from the default...
						if ( (bool)e.Value != mapData.IsTaxable )
							this.AskToSetDefaultTaxable( e.Value, mapData.LineType ); 
					}
					else
						this.AskToSetDefaultAccount( e.Value.ToString(), mapData.LineType ); 
				}
			}
		}

		/// <summary>
		/// Group rows have negative handles and are skipped; data rows get the editor whose
		/// filtered view offers the placeholder matching GetNoSelectionText for that line type.
		/// </summary>
		private void _gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			// Set the correct lookup editor to be used by different sized data input area...
			if ( e.Column.FieldName == "QBMapToName" &&
				 e.RowHandle >= 0 )
			{
				QBMappingData mapData = (QBMappingData)this._gridView.GetRow(e.RowHandle);

				switch( (QBLineTypeEnum)mapData.LineType )
				{
					case QBLineTypeEnum.MATERIAL:
					case QBLineTypeEnum.EQUIPMENT:
					case QBLineTypeEnum.MARKET_CONDITIONS:
					case QBLineTypeEnum.LABOR:
						e.RepositoryItem = this._lookUpEditComponents;
						break;
					case QBLineTypeEnum.LABOR_BURDEN:
					case QBLineTypeEnum.LABOR_BASE_WAGES:
					case QBLineTypeEnum.LABOR_OVERHEAD:
						e.RepositoryItem = this._lookUpEditLabor;
						break;
					default:
						e.RepositoryItem = this._lookUpEditGeneral;
						break;
				}
			}
		}

		private void _repositoryItemLookupEdit_ProcessNewValue(object sender, DevExpress.XtraEditors.Controls.ProcessNewValueEventArgs e)
		{
			// Marks a typed value that is not in the lookup list as handled by this form.
			e.Handled = true;
		}

		private void _gridView_GroupRowCollapsing(object sender, RowAllowEventArgs e)
		{
			// Keeps every group open so no mapping row can be hidden.
			e.Allow = false;
		}
		
		#endregion Event Handlers...

		#region Button Press Event Handlers...
		
		private void _cancelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void _okBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void QBAccountsForm_Load(object sender, System.EventArgs e)
		{
			// Loads the QuickBooks list as soon as the form opens; a failure here is not acted on,
			// because the next dropdown open tries again.
			this.FillAccountsLookupTable();
		}

		private void _loadCatsBtn_Click(object sender, System.EventArgs e)
		{
			this.LoadOtherPL();
		}
		#endregion Button Press Event Handlers...

		#region Helpers...
		
		/// <summary>
		/// PROJECT mode yields one all-categories group of eight rows from AddCategoryRecords plus
		/// Direct Costs and BSC, 10 rows, or 11 with MIL. CATEGORY mode loads a price list's
		/// categories. PHASE mode adds eight rows per phase plus an all-phases group with ID -1.
		/// </summary>
		private void FillGridTable()
		{
			this._gridAcctList = new List<QBMappingData>();
	
			if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PROJECT )
			{
				CatData allCats = new CatData( this.QB_FULL_PROJ_CATEGORY, RS.XM_UI_QBA_ALL_CAT );
				this.AddCategoryRecords( allCats );
				
				// Add Direct Costs...
				this.AddCategoryRecord( RS.XM_UI_QBA_DIR_COSTS
					, allCats
					, QBLineTypeEnum.DIRECT_COSTS );
				
				// Add BSC...
				this.AddCategoryRecord( RS.XM_UI_QBA_BSC
					, allCats
					, QBLineTypeEnum.BSC );

				if ( this._showMIL )
				{
					// Add MIL Item Mark-up...
					this.AddCategoryRecord(RS.XM_UI_QBA_MIL_ITEMS(Xm8State.GenericMILText), allCats
						, QBLineTypeEnum.XACT_CONTENTS_ITEMS);
				}
			}
			else if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.CATEGORY )
			{
				// The stored price list is used when set; otherwise the user picks one, and that
				// choice is written back only if its categories load, so a failed pick leaves the
				// document unchanged.
				string plName = this._initialAcctsDoc.SelectedPriceList;
				bool saveChange = false;

				// If not set then ask user for a Price List Name
				if ( plName == null ||
					 plName.Trim().Length == 0 )
				{
					plName = this.GetPLSelection();
					saveChange = true;
				}

				if ( this.LoadCategories( plName ) )
				{
					if ( saveChange )
						this._initialAcctsDoc.SelectedPriceList = plName;
				}
			}
			else if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE )
			{
				// A null phase list leaves the grid with no rows at all, including no summary
				// rows.
				List<PhaseData> xmPhaseList = this._qbXmComm.GetXM8Phases( Xm8State.CoreTables );
				if ( xmPhaseList != null )
				{
					// For each Phase...
					int count = xmPhaseList.Count;
					for ( int i=0; i<count; i++ )
					{
						PhaseData phaseData = xmPhaseList[i];
	
						this.AddPhaseRecords( phaseData );
					}
					 
					// ... Add "All Sums" line items for "Direct Costs" and "BSC"...
					PhaseData allPhases = new PhaseData( -1, RS.XM_UI_QBA_ALL( GetDetailLevelText( this._detailLevel, true) ) );
					
					// Add Direct Costs...
					this.AddPhaseRecord( RS.XM_UI_QBA_DIR_COSTS
											, allPhases
											, QBLineTypeEnum.DIRECT_COSTS );
	
					// Add BSC...
					this.AddPhaseRecord( RS.XM_UI_QBA_BSC
											, allPhases
											, QBLineTypeEnum.BSC );

					if ( this._showMIL )
					{
						// Add MIL Item Mark-up...
						this.AddPhaseRecord( RS.XM_UI_QBA_MIL_ITEMS( Xm8State.GenericMILText )
											, allPhases
											, QBLineTypeEnum.XACT_CONTENTS_ITEMS );
					}
				}
			}
		}

		/// <summary>
		/// For each category eight rows are added, then the all-categories summary rows; three
		/// categories give 24 + 2 = 26 rows, or 27 with MIL. Returns false with a warning when the
		/// price list has no categories, leaving the list as it was.
		/// </summary>
		private bool LoadCategories( string plName )
		{
			// Given the price list id...
			List<CatData> catList = this._qbXmComm.GetXM8Categories( plName, Xm8State );
			// The label is updated before the check, so it names the requested price list even
			// when loading fails.
			this._priceListNameLbl.Text = plName;

			if ( catList != null &&
				 catList.Count > 0 )
			{
				// For each category...
				int count = catList.Count;
				for ( int i=0; i<count; i++ )
				{
					CatData catData = catList[i];
					this.AddCategoryRecords( catData );
				}
				// Add "All Sums" line items for "Direct Costs" and "BSC"...
				// Use a space prefix in catData.Cat to sort this section last (no equal value will ever exist)...
				CatData allCats = new CatData( " " + this.QB_FULL_PROJ_CATEGORY, RS.XM_UI_QBA_ALL_CAT );
				
				// Add Direct Costs...
				this.AddCategoryRecord( RS.XM_UI_QBA_DIR_COSTS
										, allCats
										, QBLineTypeEnum.DIRECT_COSTS );

				// Add BSC...
				this.AddCategoryRecord( RS.XM_UI_QBA_BSC
										, allCats
										, QBLineTypeEnum.BSC );

				if ( this._showMIL )
				{
					// Add MIL Item Mark-up...
					this.AddCategoryRecord( RS.XM_UI_QBA_MIL_ITEMS( Xm8State.GenericMILText )
											, allCats
											, QBLineTypeEnum.XACT_CONTENTS_ITEMS );
				}
				return true;
			}
			else
			{
				MessageBoxOld.Warning( this, RS.XM_UI_QBA_NO_CAT_IN_PL(plName) );
			}
			return false;
		}

		/// <summary>
		/// Replaces the grid rows with those of another price list. A blank or cancelled choice
		/// returns before the grid is touched.
		/// </summary>
		private void LoadOtherPL()
		{
			string plName = this.GetPLSelection();
			if ( plName == null || plName.Trim().Length == 0 )
				return;

			// The grid is detached before the list is cleared so it never draws from a list that
			// is being emptied and refilled.
			this._gridControl.DataSource = null;
			this._gridControl.RefreshDataSource();

			this._gridAcctList.Clear();

			// On failure the grid is rebound to an empty list and the stored price list name is
			// left unchanged.
			if ( this.LoadCategories( plName ) )
				this._initialAcctsDoc.SelectedPriceList = plName;

			this._gridControl.DataSource = this._gridAcctList;
			this._gridControl.RefreshDataSource();

			this._gridView.ExpandAllGroups();
		}

		/// <summary>
		/// Returns null when the price list tables are unavailable, an empty string when the dialog
		/// is cancelled or nothing is selected, and otherwise the name of the first selected row.
		/// </summary>
		private string GetPLSelection()
		{
			string plNameOut = string.Empty;

			if ( Xm8State.Xm8Tables == null )
			{
				MessageBoxOld.SeriousError( this, RS.XM_UI_QBA_NO_LOAD_PL_TABLE );
				return null;
			}

			SelectPLViewModel plSelect = new SelectPLViewModel( Xm8State, SelectPLFlags.SameCompanyPLsOnly
															, new List<string>( new string[] { "" } )
															, this.PriceListProfileFilter, PLSelectionRestriction.None )
			{
				Title = RS.EWD2_CAT_ADDON_PLSL_TITLE
			};

			SelectPLView plSelectView = new SelectPLView();
			plSelectView.SetOwner( this );
			plSelectView.Initialize( plSelect );
			plSelectView.ShowDialog();

			if (plSelect.DialogResult)
			{
				IList<Core.Data.ISmartListRow> rowList = plSelect.SelectedRows;
				if ( rowList != null && rowList.Count > 0 )
				{
					plNameOut = (rowList[0] as PriceListRow).Name;
				}
			}

			return plNameOut;
		}

		/// <summary>
		/// Sets up user selected record
		/// </summary>
		/// <param name="xm8MapToName">Text to be used in Xm8Category column</param>
		/// <param name="phaseData">Phase Item from which to retrieve existing QB account name</param>
		/// <param name="acctType">QBAcctTypeEnum value</param>
		private void AddPhaseRecord( string xm8MapToName
									, Ixrerio.Busi.ThirdParty.PhaseData phaseData
									, Ixrerio.Data.ProjDoc.QBLineTypeEnum acctType )
		{
			// Set up Phase's disposition of Account/Item's used...
			string qbMapToName = "";
			bool isTaxable = false;
			QBPhaseDoc phaseMap;
			// Looks up an existing mapping by line type and phase ID and takes the item or account
			// description for the current transfer mode; with no match the row starts empty and
			// AddMappingRecord fills in a placeholder.
			if ( this._initialAcctsDoc.GetFromTypePhase( acctType
													, phaseData.ID
													, out phaseMap ) )
			{
				qbMapToName = this._transferBy == QBCompanyDoc.TransferByEnum.ITEM ? phaseMap.QBItemDesc : phaseMap.QBAccountDesc;
				isTaxable = phaseMap.IsTaxable;
			}
						
			this.AddMappingRecord( xm8MapToName, qbMapToName, isTaxable, phaseData.DESC, phaseData.ID, acctType );
		}
		
		/// <summary>
		/// Set up user selected record
		/// </summary>
		/// <param name="xm8MapToName">Text to be used in Xm8Category column</param>
		/// <param name="catData">Cat Item from which to retrieve existing QB account name</param>
		/// <param name="acctType">QBAcctTypeEnum value</param>
		private void AddCategoryRecord( string xm8MapToName
										, Ixrerio.Busi.ThirdParty.CatData catData
										, Ixrerio.Data.ProjDoc.QBLineTypeEnum acctType )
		{
			// Set up Category's disposition of Account/Item's used...
			string qbMapToName = "";
			bool isTaxable = false;
			QBAccountDoc catMap;
			// The category code is trimmed both for the lookup and for SumByID, so it matches how
			// AccountsDoc later saves the entry, while the displayed SumByDesc keeps the code as
			// given.
			if ( this._initialAcctsDoc.GetFromTypeCat( acctType
													, catData.CAT.Trim()
													, out catMap ) )
			{
				qbMapToName = this._transferBy == QBCompanyDoc.TransferByEnum.ITEM ? catMap.QBItemDesc : catMap.QBAccountDesc;
				isTaxable = catMap.IsTaxable;
			}

			this.AddMappingRecord( xm8MapToName
									, qbMapToName
									, isTaxable
									, catData.CAT + " - " + catData.DESC
									, catData.CAT.Trim()
									, acctType );
		}

		private void AddMappingRecord( string xm8MapToName, string qbMapToName
									, bool isTaxable, string sumByNameAndDesc
									, object sumByID, Ixrerio.Data.ProjDoc.QBLineTypeEnum acctType )
		{
			// An empty selection is shown as the placeholder for the line type, which AccountsDoc
			// turns back into an empty string on save.
			if ( qbMapToName.Length == 0 )
				qbMapToName = this.GetNoSelectionText(acctType);
					
			QBMappingData mapping = new QBMappingData();
			mapping.Xm8MapToName = xm8MapToName;
			mapping.QBMapToName = qbMapToName;
			mapping.SumByDesc = sumByNameAndDesc;
			mapping.SumByID = sumByID;
			mapping.ColumnIndent = QBAccountsForm.GetLineIndent(acctType);
			// The enum is stored as an int and cast back wherever the line type decides behaviour.
			mapping.LineType = (int)acctType;
			mapping.IsTaxable = isTaxable;
		
			this._gridAcctList.Add( mapping );
		}


		/// <summary>
		/// Sets up user selected records for phases
		/// </summary>
		/// <param name="phaseData">Phase Item from which to retrieve existing QB account name</param>
		private void AddPhaseRecords( Ixrerio.Busi.ThirdParty.PhaseData phaseData )
		{
			// Add combined 'Phase'...
			this.AddPhaseRecord( phaseData.DESC, phaseData, QBLineTypeEnum.FULL_CATEGORY );
			
			// Add Combined Material...
			this.AddPhaseRecord( RS.XM_UI_QBA_MATERIAL
									, phaseData
									, QBLineTypeEnum.MATERIAL );
			// Add Combined Equipment...
			
			this.AddPhaseRecord( RS.XM_UI_QBA_EQUIP
									, phaseData
									, QBLineTypeEnum.EQUIPMENT );

			// Add Combined Market Conditions...
			this.AddPhaseRecord( RS.XM_UI_QBA_MARKET_CONDITIONS
									, phaseData
									, QBLineTypeEnum.MARKET_CONDITIONS );

			// Add Combined Labor...
			this.AddPhaseRecord( RS.XM_UI_QBA_LABOR
									, phaseData
									, QBLineTypeEnum.LABOR );
	
			// Add Combined Burden...
			this.AddPhaseRecord( RS.XM_UI_QBA_BURDEN
									, phaseData
									, QBLineTypeEnum.LABOR_BURDEN );
			
			// Add Combined Base Wages...
			this.AddPhaseRecord( RS.XM_UI_QBA_BASE_WAGES
									, phaseData
									, QBLineTypeEnum.LABOR_BASE_WAGES );
	
			// Add Combined Overhead...
			this.AddPhaseRecord( RS.XM_UI_QBA_OVERHEAD
									, phaseData
									, QBLineTypeEnum.LABOR_OVERHEAD );
		}

		/// <summary>
		/// Sets up user selected records for categories
		/// </summary>
		/// <param name="catData">Cat Item from which to retrieve existing QB account name</param>
		private void AddCategoryRecords( Ixrerio.Busi.ThirdParty.CatData catData )
		{
			// Add combined 'Category'...
			this.AddCategoryRecord( catData.CAT + " - " + catData.DESC
									, catData
									, QBLineTypeEnum.FULL_CATEGORY );
			
			// Add Combined Material...
			this.AddCategoryRecord( RS.XM_UI_QBA_MATERIAL
										, catData
										, QBLineTypeEnum.MATERIAL );
			// Add Combined Equipment...
			
			this.AddCategoryRecord( RS.XM_UI_QBA_EQUIP
										, catData
										, QBLineTypeEnum.EQUIPMENT );

			// Add Combined Market Conditions...
			this.AddCategoryRecord( RS.XM_UI_QBA_MARKET_CONDITIONS
										, catData
										, QBLineTypeEnum.MARKET_CONDITIONS );

			// Add Combined Labor...
			this.AddCategoryRecord( RS.XM_UI_QBA_LABOR
										, catData
										, QBLineTypeEnum.LABOR );
	
			// Add Combined Burden...
			this.AddCategoryRecord( RS.XM_UI_QBA_BURDEN
										, catData
										, QBLineTypeEnum.LABOR_BURDEN );
			
			// Add Combined Base Wages...
			this.AddCategoryRecord( RS.XM_UI_QBA_BASE_WAGES
										, catData
										, QBLineTypeEnum.LABOR_BASE_WAGES );
	
			// Add Combined Overhead...
			this.AddCategoryRecord( RS.XM_UI_QBA_OVERHEAD
										, catData
										, QBLineTypeEnum.LABOR_OVERHEAD );
		}

		/// <summary>
		/// Maps a line type to an indent level: summaries and combined rows 0, cost components 1,
		/// labor parts 2, and any other type 0. _gridView_CustomDrawCell multiplies the level by 10
		/// pixels.
		/// </summary>
		private static int GetLineIndent( QBLineTypeEnum lineType )
		{
			switch( lineType )
			{
				// Summaries and Phases
				case QBLineTypeEnum.FULL_CATEGORY:
				case QBLineTypeEnum.DIRECT_COSTS:
				case QBLineTypeEnum.BSC:
				case QBLineTypeEnum.XACT_CONTENTS_ITEMS:
					return 0;
				// Component Summaries
				case QBLineTypeEnum.MATERIAL:
				case QBLineTypeEnum.EQUIPMENT:
				case QBLineTypeEnum.MARKET_CONDITIONS:
				case QBLineTypeEnum.LABOR:
					return 1;
				// Labor to Cat mappings...
				case QBLineTypeEnum.LABOR_BURDEN:
				case QBLineTypeEnum.LABOR_BASE_WAGES:
				case QBLineTypeEnum.LABOR_OVERHEAD:
					return 2;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Produces the three placeholder kinds: combined components get the combined wording with
		/// the detail level name, labor parts get the base text plus the into-labor suffix, and
		/// every other type gets the bare base text. SetNoSelLookupRows and the RowFilters in
		/// Initialize rely on these same three texts.
		/// </summary>
		private string GetNoSelectionText( QBLineTypeEnum lineType )
		{
			string itemText = this._transferBy == QBCompanyDoc.TransferByEnum.ITEM ? this.NO_ITEM_SELECTED : this.NO_ACCOUNT_SELECTED;
			switch( lineType )
			{
				// Combined Components
				case QBLineTypeEnum.MATERIAL:
				case QBLineTypeEnum.EQUIPMENT:
				case QBLineTypeEnum.MARKET_CONDITIONS:
				case QBLineTypeEnum.LABOR:
					return RS.XM_UI_QBA_X_COMBINED_Y( itemText, this.GetDetailLevelText(this._detailLevel, false) );
				// Labor to Cat mappings
				case QBLineTypeEnum.LABOR_BURDEN:
				case QBLineTypeEnum.LABOR_BASE_WAGES:
				case QBLineTypeEnum.LABOR_OVERHEAD:
					return itemText + RS.XM_UI_QBA_COMBINED_INTO_LABOR;
				default:
					return itemText;
			}
		}

		/// <summary>
		/// Gets the string displayed within the user interface, given what detail level is being mapped
		/// </summary>
		/// <param name="detailLevel">The level of detail being referenced, to retrieve the apprpriate string</param>
		/// <param name="plural">Whether the resultant string should be pluralized or not</param>
		/// <returns>The detail level string value</returns>
		private string GetDetailLevelText( QBCompanyDoc.DetailLevelEnum detailLevel, bool plural )
		{
			// PHASE mode shows division wording when the division-to-phase feature is available
			// and phase wording otherwise; PROJECT and CATEGORY both use category wording.
			switch( detailLevel )
			{
				case QBCompanyDoc.DetailLevelEnum.PHASE:
					if ( Xm8State.IsAvailable(AvailableEnum.PMDivisionToPhase))
					{
						if ( plural )
							return RS.XM_UI_QBA_DETAIL_LEVEL_DIVISIONS;
						else
							return RS.XM_UI_QBA_DETAIL_LEVEL_DIVISION;
					}
					else
					{
						if ( plural )
							return RS.XM_UI_QBA_DETAIL_LEVEL_PHASES;
						else
							return RS.XM_UI_QBA_DETAIL_LEVEL_PHASE;
					}

				default:
					if ( plural )
						return RS.XM_UI_QBA_DETAIL_LEVEL_CATS;
					else
						return RS.XM_UI_QBA_DETAIL_LEVEL_CAT;
			}
		}

		#region Lookup Helpers...
		
		/// <summary>
		/// Adds exactly three rows, the FULL_CATEGORY, MATERIAL and LABOR_BASE_WAGES placeholders,
		/// with empty number and type; the "three rows" tests in FillAccountsLookupTable and
		/// DoFillAccountTable depend on this count.
		/// </summary>
		private void SetNoSelLookupRows()
		{
			DataRow newRow = this._lookupTable.NewRow();
			newRow[this._lookupAcctNameCol] = this.GetNoSelectionText(QBLineTypeEnum.FULL_CATEGORY);
			newRow[this._lookupAcctNumCol] = "";
			newRow[this._lookupAcctTypeCol] = "";
			this._lookupTable.Rows.Add( newRow );

			newRow = this._lookupTable.NewRow();
			newRow[this._lookupAcctNameCol] = this.GetNoSelectionText(QBLineTypeEnum.MATERIAL);
			newRow[this._lookupAcctNumCol] = "";
			newRow[this._lookupAcctTypeCol] = "";
			this._lookupTable.Rows.Add( newRow );

			newRow = this._lookupTable.NewRow();
			newRow[this._lookupAcctNameCol] = this.GetNoSelectionText(QBLineTypeEnum.LABOR_BASE_WAGES);
			newRow[this._lookupAcctNumCol] = "";
			newRow[this._lookupAcctTypeCol] = "";
			this._lookupTable.Rows.Add( newRow );
		}

		/// <summary>
		/// Three rows or fewer means only placeholders, or nothing, is loaded, so the fetch runs
		/// inside ThirdPartyCancelForm and succeeds only when that dialog returns OK; once accounts
		/// are present it returns true without contacting QuickBooks.
		/// </summary>
		private bool FillAccountsLookupTable()
		{
			// If we didn't already fill the Account Lookup table...
			if ( this._lookupTable.Rows.Count <= 3 )		// 3 artificial selections exist...
			{
				bool returnCode = false;
					
				// The using block disposes the progress dialog whether or not the fetch succeeded.
				using ( ThirdPartyCancelForm cancelForm = new ThirdPartyCancelForm() )
				{
					cancelForm.Initialize(
						new ThirdPartyCancelForm.StartEventHandler(this.DoFillAccountTable),
						RS.XM_UI_QBA_GET_ACCT_SETTINGS);
					cancelForm.Text = RS.XM_UI_QBA_CONNECT_QB;
					returnCode = (cancelForm.ShowDialog(this) == DialogResult.OK)?true:false;
				}

				return returnCode;
			}

			return true;
		}

		/// <summary>
		/// Runs as the start handler of ThirdPartyCancelForm. Returns true when the QuickBooks list
		/// is loaded or was already present, and false after showing a warning with the error text.
		/// </summary>
		private bool DoFillAccountTable()
		{
			bool returnCode = false;
			bool resetCols = false;

			// Always add special rows...
			if ( this._lookupTable.Rows.Count == 0 )
			{
				this.SetNoSelLookupRows();
				resetCols = true;
			}

			// If we don't already have the list of QB accounts, then retrieve them from QB...
			string error;
			if ( this._lookupTable.Rows.Count <= 3 )		// 3 selections exist from SetNoSelLookupRows()...
			{
				if ( this._qbXmComm.GetQBAccounts( this._lookupTable, this._transferBy, out error ) )
				{
					returnCode = true;
					resetCols = true;
				}
				else
				{
					string detailTypeDesc;
					if ( this._transferBy == QBCompanyDoc.TransferByEnum.ITEM )
						detailTypeDesc = RS.XM_UI_QBA_ITEMS;
					else
						detailTypeDesc = RS.XM_UI_QBA_ACCOUNTS;

					MessageBoxOld.Warning( this, RS.XM_UI_QBA_NO_ACCT_LOADED(detailTypeDesc, error) );
				}
			}
			else
				returnCode = true;

			// Editor columns are repopulated only when rows were added; captions and widths are
			// reapplied on every call so they always match the current transfer mode.
			if ( resetCols )
			{
				this._lookUpEditGeneral.Properties.PopulateColumns();
				this._lookUpEditComponents.Properties.PopulateColumns();
				this._lookUpEditLabor.Properties.PopulateColumns();
			}

			// Now, regardless of whether we reset the columns (in case they weren't set)...
			// Set the column names for the current base (QB Account or Item)...
			this.SetLookupColumns( this._lookUpEditGeneral );
			this.SetLookupColumns( this._lookUpEditComponents );
			this.SetLookupColumns( this._lookUpEditLabor );

			return returnCode;
		}

		/// <summary>
		/// Assumes the three list fields AcctName, AcctNum and AcctType in that order. ITEM mode
		/// hides the account number column because items are listed by name and type; widths are
		/// fixed at 250, 100 and 150.
		/// </summary>
		private void SetLookupColumns( DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit editor )
		{
			if ( this._transferBy == QBCompanyDoc.TransferByEnum.ITEM )
			{
				editor.Properties.LookUpData.ListFields[0].Caption = RS.XM_UI_QBA_ITM_NAME;
				editor.Properties.LookUpData.ListFields[1].Visible = false;
				editor.Properties.LookUpData.ListFields[2].Caption = RS.XM_UI_QBA_ITM_TYPE;
			}
			else
			{
				editor.Properties.LookUpData.ListFields[0].Caption = RS.XM_UI_QBA_ACCT_NAME;
				editor.Properties.LookUpData.ListFields[1].Visible = true;
				editor.Properties.LookUpData.ListFields[1].Caption = RS.XM_UI_QBA_ACCT_NUMBER;
				editor.Properties.LookUpData.ListFields[2].Caption = RS.XM_UI_QBA_ACCT_TYPE;
			}
			editor.Properties.LookUpData.ListFields[0].Width = 250;
			editor.Properties.LookUpData.ListFields[1].Width = 100;
			editor.Properties.LookUpData.ListFields[2].Width = 150;
		}

		#endregion Lookup Helpers...

		#region Default Account Selections
		/// <summary>
		/// Offers to copy an account or item to other rows of the same line type. With ResetAll
		/// every such row is overwritten; otherwise only rows that are empty or still show the
		/// placeholder change. Setting a MATERIAL row to a new account copies it to MATERIAL rows
		/// still on the placeholder and leaves those with their own account.
		/// </summary>
		private void AskToSetDefaultAccount( string szValue, int acctType )
		{
			bool isComponentLabor = true;
		   
			// PROJECT mode has a single group, so there are no other rows to copy to.
			if ( this._detailLevel == QBCompanyDoc.DetailLevelEnum.PROJECT )
				isComponentLabor = false;
			
			if ( isComponentLabor )
			{
			 	using ( SetDefaultForm setDefDlg = new SetDefaultForm() )
				{
					setDefDlg.Initialize( szValue );
					if ( setDefDlg.ShowDialog( this ) == DialogResult.OK )
					{
						// All rows are changed between BeginUpdate and EndUpdate so the grid
						// redraws once after the loop.
						this._gridView.BeginUpdate();
				
						bool resetAll = setDefDlg.ResetAll;
						int count = this._gridAcctList.Count;
						string noSelectText = this.GetNoSelectionText( (QBLineTypeEnum)acctType );
						for( int i=0; i<count; i++ )
						{
							QBMappingData mapData = this._gridAcctList[i];
							if ( mapData.LineType == acctType &&
								 ( resetAll ||
								   (mapData.QBMapToName.Length == 0 || mapData.QBMapToName == noSelectText)
								 )
							   )
							{
								mapData.QBMapToName = szValue;
							}
						}
						this._gridView.EndUpdate();
					}
				}
			}     
		}
		
		/// <summary>
		/// On Yes, every row of the same line type takes the new taxable value, including rows that
		/// had their own setting.
		/// </summary>
		private void AskToSetDefaultTaxable( object value, int acctType )
		{
			string taxableDesc = RS.XM_UI_QBA_TAXABLE;
			if ( (bool)value == false )	
				taxableDesc = RS.XM_UI_QBA_NON_TAXABLE;

			// Ask about setting the change on all records of same type...
			string displayMessage = RS.XM_UI_QBA_SET_ALL_ACCT_SAME_TYPE( taxableDesc );
			if ( MessageBoxOld.YesNoQuestion( this, displayMessage ) == DialogResult.Yes )
			{
				this._gridView.BeginUpdate();
			
				int count = this._gridAcctList.Count;
				for( int i=0; i<count; i++ )
				{
					QBMappingData mapData = this._gridAcctList[i];
					if ( mapData.LineType == acctType )
						mapData.IsTaxable = (bool)value;
				}
				this._gridView.EndUpdate();
			}
		}
		#endregion Default Account Selections
		#endregion Helpers...

		#region Nested Types...

		/// <summary>
		/// One grid row. The grid binds Xm8MapToName, QBMapToName, SumByDesc and IsTaxable by
		/// property name, so renaming any of them breaks the column bindings set up in Initialize.
		/// </summary>
		public class QBMappingData
		{
			private string _xm8MapToName;
			private string _qBMapToName;
			private object _sumByID;
			private string _sumByDesc;
			private int _columnIndent;
			private int _lineType;
			private bool _isTaxable;

			#region Properties...

			public string Xm8MapToName
			{
				get { return this._xm8MapToName; }
				set { this._xm8MapToName = value; }
			}

			public string QBMapToName
			{
				get { return this._qBMapToName; }
				set { this._qBMapToName = value; }
			}

			public string SumByDesc
			{
				get { return this._sumByDesc; }
				set { this._sumByDesc = value; }
			}

			/// <summary>
			/// Holds an int phase ID in PHASE mode and a trimmed category string otherwise;
			/// AccountsDoc casts it to the matching type.
			/// </summary>
			public object SumByID
			{
				get { return this._sumByID; }
				set { this._sumByID = value; }
			}

			/// <summary>
			/// Indent level from GetLineIndent, not a pixel count.
			/// </summary>
			public int ColumnIndent
			{
				get { return this._columnIndent; }
				set { this._columnIndent = value; }
			}

			/// <summary>
			/// A QBLineTypeEnum value stored as an int; AskToSetDefaultAccount and
			/// AskToSetDefaultTaxable compare it to decide which rows change together.
			/// </summary>
			public int LineType
			{
				get { return this._lineType; }
				set { this._lineType = value; }
			}

			public bool IsTaxable
			{
				get { return this._isTaxable; }
				set { this._isTaxable = value; }
			}
			
			#endregion Properties...
		}
		#endregion Nested Types...
	}
}
