/*
 * Shows one category of price-list compare results (burden rates, components, supporting events,
 * items or labor minimums) in a side-by-side source and target grid, and lets the user pick rows
 * to merge. Initialize picks the columns from the MergeItemType, then fills the table behind a
 * modal progress form. Every later step reaches the same results collection through
 * GetCorrectResultsSet and indexes it with the zero-padded position stored in each row's hidden
 * PosCol key. Merging marks the chosen results, hands control to a CompareProgressForm, then
 * removes those rows and moves the selection on. Header clicks on rate or amount columns are
 * re-sorted by hidden numeric twin columns through a short timer, and the info and print buttons
 * open editors or reports chosen by the same item type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Core.MP.Model;
using Core.Sys;
using Core.Interface.ITables;
using Core.MP;
using Core.Data;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Reporting;
using Core.UI.WinForms;
using Core.Rpt.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.PLCompareMerge.Model;
using Ixrerio.MP.PLCompareMerge.Presenter;
using Ixrerio.Rpt.PLAB;
using Ixrerio.UI.Low;
using Ixrerio.UI.PrintLib;
using Ixrerio.Busi.Monetary;
using Ixrerio.MP.PLCompareMerge;

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// As the IMerge side of the dialog, CanMerge reports whether a selection is waiting to be
	/// merged, and Save has nothing of its own to write.
	/// </summary>
	public class ManualMergeControl : Xm8UserControl, IMerge
	{
		/// <summary>
		/// Decides which results collection, column layout, row filler, info editor, merge kind and
		/// report preset the control uses. In most switches below the default branch stands for
		/// LaborMinimums.
		/// </summary>
		public enum MergeItemType
		{
			LaborTaxes,
			WorkersComp,
			FringeBenefits,
			GeneralLiability,
			LaborComponent,
			MaterialComponent,
			EquipmentComponent,
			LaborSupEv,
			MaterialSupEv,
			EquipmentSupEv,
			Items,
			LaborMinimums,
		}

		#region Delegate Definitions
		/// <summary>
		/// Signatures passed to Control.Invoke in FillTable so that AddRow and NewRow run on the
		/// list's own thread; Invoke returns object, so the NewRow result is cast back to DataRow.
		/// </summary>
		public delegate void SmartListAddRowCallBack(DataRow row);
		public delegate DataRow SmartListNewRowCallBack();
		#endregion // Delegate Definitions

		#region Constants
		/// <summary>
		/// Extra width given to both code columns when no description columns are shown, so the
		/// spare width goes to them.
		/// </summary>
		private const int CODE_COL_WIDTH_ADDITION = 60;
		/// <summary>
		/// Hidden, unique column holding the result's index as six digits, e.g. index 42 is stored
		/// as "000042"; the merge and info handlers parse it back to index the results set.
		/// </summary>
		private const string KEY_COLUMN = "PosCol";
		/// <summary>
		/// Column that GetDescriptionText reads to build the grid caption for a single selected
		/// row.
		/// </summary>
		private const string CODE_COLUMN = "Code";
		/// <summary>
		/// N2 is used for quantities and labor prices, N3 for unit prices and supporting-event
		/// rates, and C2 for currency amounts.
		/// </summary>
		private const string DEFAULT_FORMAT_STRING = "N2";
		private const string THREE_PLACES_FORMAT_STRING = "N3";
		private const string DOLLAR_FORMAT_STRING = "C2";
		#endregion // Constants
		
		/// <summary>
		/// Owning compare/merge dialog; it provides the print button and is passed on to the merge
		/// progress form.
		/// </summary>
		private ICompareMergeDialog _mergeDialog;
		private MergeItemType _mergeItemType;
		
		/// <summary>
		/// Upper limit on how many filled rows pass between progress-bar updates; FillTable lowers
		/// it for small result sets.
		/// </summary>
		private const int PROGRESS_BAR_UPDATE_AMOUNT = 25;
		/// <summary>
		/// Exists only while FillDataTable is showing it and is null the rest of the time.
		/// </summary>
		private ProgressForm _progForm;
		
		/// <summary>
		/// Holds the source and target price lists, their names and every comparison result set.
		/// </summary>
		protected MergeProgressInfo _mergeInfo;
		
		/// <summary>
		/// Set after a merge, so CanMerge returns false until the user changes the selection again.
		/// </summary>
		private bool _mergePressed = false;
		/// <summary>
		/// Set when the merge handler moves the selection itself, so the next selection-changed
		/// event leaves _mergePressed set.
		/// </summary>
		private bool _autoSelect = false;

		/// <summary>
		/// Started after the grid finishes its own sort; its tick re-sorts the clicked column by
		/// its hidden numeric twin.
		/// </summary>
		private Timer _sortTimer = null;
		/// <summary>
		/// Set by a header click on a value-sortable column and used up by the next SLEndSorting.
		/// </summary>
		private bool _sortByValue = false;
		/// <summary>
		/// Marks which of the four columns the pending re-sort is for; a click sets at most one,
		/// and the tick clears all four.
		/// </summary>
		private bool _sortBySrcRate = false;
		private bool _sortByTrgRate = false;
		private bool _sortBySrcAmt = false;
		private bool _sortByTrgAmt = false;
		/// <summary>
		/// Last direction applied to each column's numeric sort. A click on another column resets
		/// the others to None, so coming back to a column starts again at ascending.
		/// </summary>
		private ColumnSortOrder _sortOrderForSrcRate = ColumnSortOrder.None;
		private ColumnSortOrder _sortOrderForTrgRate = ColumnSortOrder.None;
		private ColumnSortOrder _sortOrderForTrgAmt = ColumnSortOrder.None;
		private ColumnSortOrder _sortOrderForSrcAmt = ColumnSortOrder.None;

		protected System.Windows.Forms.Label _labelTargetName;
		protected System.Windows.Forms.Label _labelSourceName;
		protected System.Windows.Forms.Label _labelTarget;
		protected System.Windows.Forms.Label _labelSource;
		/// <summary>
		/// Grid holding one row per unmerged result.
		/// </summary>
		protected SmartList3 _list;
		/// <summary>
		/// Each visible rate or amount column is a formatted string with a hidden Double twin (the
		/// ...Value fields) that holds the raw number used for sorting.
		/// </summary>
		private SmartListColumn _trgRate;
		private SmartListColumn _trgRateValue;
		private SmartListColumn _srcRate;
		private SmartListColumn _srcRateValue;
		protected SmartListColumn _posCol;
		private SmartListColumn _trgAmount;
		private SmartListColumn _trgAmountValue;
		private SmartListColumn _srcAmount;
		private SmartListColumn _srcAmountValue;
		private SmartListColumn _srcDesc;
		private SmartListColumn _trgDesc;
		private SmartListColumn _code;
		private SmartListColumn _trgCode;
		private SmartListColumn _act;
		protected System.Windows.Forms.Label label1;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds the controls only; the control has no data and no column layout until Initialize
		/// supplies the merge context and item type.
		/// </summary>
		public ManualMergeControl()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Call once after construction. It stores the merge context, names and sizes the columns
		/// for the item type, then fills the grid, which waits behind a modal progress form until
		/// all rows are loaded.
		/// </summary>
		public void Initialize(MergeProgressInfo mergeInfo, MergeItemType mergeItemType, ICompareMergeDialog mergeDialog, IXm8State xm8State)
		{
			base.Initialize(xm8State);

			_mergeDialog = mergeDialog;
			_mergeInfo = mergeInfo;
			_mergeItemType = mergeItemType;

			// The designer labels read "(Source:" and "(Target:", so appending ")" closes the
			// brackets around each list name.
			_labelSourceName.Text = _mergeInfo.SourcePLName + ")";
			_labelTargetName.Text = _mergeInfo.TargetPLName + ")";

			// The timer is created here but not started; _list_SLEndSorting starts it.
			this._sortTimer = new Timer
			{
				Interval = 30,
			};
			this._sortTimer.Tick += new System.EventHandler(this._sortTimer_Tick);

			#region SmartList
			_list.Initialize(xm8State);
			// The list is used only for choosing rows: the add, edit-style and save buttons are
			// removed and SelectAll is added.
			_list.RemoveFromButtons(ButtonEnum.DuplicateButton, ButtonEnum.OpenButton, ButtonEnum.NewButton, ButtonEnum.Delete, ButtonEnum.SaveButton);
			_list.AddToButtons(ButtonEnum.SelectAll);
			_list.Flags = SmartListModel.SLFlags.UseSelectionText | SmartListModel.SLFlags.NoExit;

			_list.RemoveFromOptions(OptionEnum.Columns, OptionEnum.ExportRowsAsText, OptionEnum.PrintSmart, OptionEnum.PrintSmartTable, OptionEnum.Duplicate);

			// SLOkButtonClick is wired to OnMergeButtonClick in InitializeComponent, so the OK
			// button starts a merge.
			_list.RenamedButtons = new ButtonNameEnum[] { ButtonNameEnum.OK, ButtonNameEnum.SelectAll };

			// Define datable columns

			SetDataColumns();
			// SetDataColumns assigns _list.Columns before InitForm builds the list, and rows are
			// added only after that.
			this._list.InitForm(true);

			// Fill the datatable with data.

			FillDataTable();
			#endregion // SmartList

			// The edit (info) button is shown only for the five types that OnInfoButtonClick has
			// an editor for. Every enum value falls into one of the first two groups, so all of
			// them show print and subscribe to it, and Dispose removes that subscription.
			switch (this._mergeItemType)
			{
				case MergeItemType.LaborComponent:
				case MergeItemType.MaterialComponent:
				case MergeItemType.EquipmentComponent:
				case MergeItemType.Items:
				case MergeItemType.LaborMinimums:
					this._list.ButtonList.GetEditButton.Visible = true;
					this._mergeDialog.SetPrintButtonVisible(true);
					this._mergeDialog.PrintButtonClicked += this._mergeDialog_PrintButtonClicked;
					break;
				case MergeItemType.LaborTaxes:
				case MergeItemType.WorkersComp:
				case MergeItemType.FringeBenefits:
				case MergeItemType.GeneralLiability:
				case MergeItemType.LaborSupEv:
				case MergeItemType.MaterialSupEv:
				case MergeItemType.EquipmentSupEv:
					this._mergeDialog.SetPrintButtonVisible(true);
					this._list.ButtonList.GetEditButton.Visible = false;
					this._mergeDialog.PrintButtonClicked += this._mergeDialog_PrintButtonClicked;
					break;
				default:
					this._list.ButtonList.GetEditButton.Visible = false;
					break;
			}
		}

		/// <summary>
		/// The list of types in the switch matches the ones Initialize subscribed to the dialog's
		/// print event, so the handler is removed for exactly those.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				switch (this._mergeItemType)
				{
					case MergeItemType.LaborTaxes:
					case MergeItemType.WorkersComp:
					case MergeItemType.FringeBenefits:
					case MergeItemType.GeneralLiability:
					case MergeItemType.LaborComponent:
					case MergeItemType.MaterialComponent:
					case MergeItemType.EquipmentComponent:
					case MergeItemType.LaborSupEv:
					case MergeItemType.MaterialSupEv:
					case MergeItemType.EquipmentSupEv:
					case MergeItemType.Items:
					case MergeItemType.LaborMinimums:
						// _mergeDialog is null when Initialize never ran, and then nothing was
						// subscribed.
						if (this._mergeDialog != null)
						{
							this._mergeDialog.PrintButtonClicked -= this._mergeDialog_PrintButtonClicked;
						}

						break;
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._labelTargetName = new System.Windows.Forms.Label();
			this._labelSourceName = new System.Windows.Forms.Label();
			this._labelTarget = new System.Windows.Forms.Label();
			this._labelSource = new System.Windows.Forms.Label();
			this._list = new Core.UI.WinForms.SmartList3();
			this._act = new Core.UI.WinForms.SmartListColumn();
			this._trgRate = new Core.UI.WinForms.SmartListColumn();
			this._trgRateValue = new Core.UI.WinForms.SmartListColumn();
			this._code = new Core.UI.WinForms.SmartListColumn();
			this._trgCode = new Core.UI.WinForms.SmartListColumn();
			this._srcRate = new Core.UI.WinForms.SmartListColumn();
			this._srcRateValue = new Core.UI.WinForms.SmartListColumn();
			this._posCol = new Core.UI.WinForms.SmartListColumn();
			this._trgAmount = new Core.UI.WinForms.SmartListColumn();
			this._trgAmountValue = new Core.UI.WinForms.SmartListColumn();
			this._srcAmount = new Core.UI.WinForms.SmartListColumn();
			this._srcAmountValue = new Core.UI.WinForms.SmartListColumn();
			this._srcDesc = new Core.UI.WinForms.SmartListColumn();
			this._trgDesc = new Core.UI.WinForms.SmartListColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _labelTarget
			// 
			this._labelTarget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelTarget.Location = new System.Drawing.Point(336, 0);
			this._labelTarget.Name = "_labelTarget";
			this._labelTarget.Size = new System.Drawing.Size(48, 16);
			this._labelTarget.TabIndex = 18;
			this._labelTarget.Text = "(Target:";
			// 
			// _labelSource
			// 
			this._labelSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelSource.Location = new System.Drawing.Point(136, 0);
			this._labelSource.Name = "_labelSource";
			this._labelSource.Size = new System.Drawing.Size(48, 16);
			this._labelSource.TabIndex = 17;
			this._labelSource.Text = "(Source:";
			// 
			// _list
			// 
			this._list.AddButtonEnabled = true;
			this._list.AddButtonVisible = false;
			this._list.AddKeyEnabled = false;
			this._list.AlwaysExportColumns = null;
			this._list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._list.ButtonDockSide = Core.UI.WinForms.ButtonListDockSide.Bottom;
			this._list.CancelButtonEnabled = false;
			this._list.ColumnHeadSel = Core.UI.WinForms.ColumnHeaderSelection.Allow;
			this._list.Columns = new Core.UI.WinForms.SmartListColumn[] {};
			this._list.ComboBoxDataSource = null;
			this._list.ComboBoxDisplayMember = "";
			this._list.ComboBoxSelectedIndex = -1;
			this._list.ComboBoxSelectedValue = null;
			this._list.ComboBoxValueMember = "";
			this._list.ComboBoxVisible = false;
			this._list.ControlGroups = new Core.UI.WinForms.ControlGroupEnum[] {default(Core.UI.WinForms.ControlGroupEnum), Core.UI.WinForms.ControlGroupEnum.LogOptionsButton};
			this._list.DataTable = null;
			this._list.DeleteButtonEnabled = false;
			this._list.DeleteKeyEnabled = false;
			this._list.DownButtonEnabled = true;
			this._list.EditButtonEnabled = true;
			this._list.Flags = ((Core.MP.Model.SmartListModel.SLFlags)(0));
			this._list.ID = Core.UI.WinForms.SmartListIDEnum.SmartSource;
			this._list.Keys = new int[] {0};
			this._list.Location = new System.Drawing.Point(0, 24);
			this._list.MenuCopyEnabled = true;
			this._list.MenuCutEnabled = true;
			this._list.MenuDuplicateEnabled = true;
			this._list.MenuPasteEnabled = true;
			this._list.MenuSelectAllEnabled = true;
			this._list.Name = "_list";
			this._list.NeverExportColumns = null;
			this._list.NoneItemText = "";
			this._list.NoReloadFromOrigState = false;
			this._list.OKButtonEnabled = true;
			this._list.OptionsButtonEnabled = false;
			this._list.PrintColScaling = Core.UI.Reporting.GridColScaleTypes.FitColumnsToPage;
			this._list.RenamedButtons = new Core.UI.ButtonNameEnum[] {};
			this._list.SelectAllButtonEnabled = true;
			this._list.Size = new System.Drawing.Size(787, 496);
			this._list.SkipStandardDeleteValidation = false;
			this._list.SmartListPrintTitle = "";
			this._list.SmartSize = new System.Drawing.Size(787, 496);
			this._list.TabIndex = 16;
			this._list.UpButtonEnabled = true;
			this._list.UseNewMenuStrips = false;
			this._list.SLOkButtonClick += new System.EventHandler(this.OnMergeButtonClick);
			this._list.SLSelectAllButtonClick += new System.EventHandler(this.OnSelectAllButtonClick);
			this._list.SLEditButtonClick += new System.EventHandler(this.OnInfoButtonClick);
			this._list.SLSelectionChanged += new System.EventHandler(this.OnSmartListSelectionChanged);
			this._list.SLClick += new System.EventHandler(this._list_SLClick);
			this._list.SLEndSorting += new System.EventHandler(this._list_SLEndSorting);
			// 
			// _act
			// 
			this._act.ColumnBorderColor = System.Drawing.Color.Black;
			this._act.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Almost_Flexible,
        Core.UI.Extended.ColumnStyleEnum.Alignment_None};
			this._act.DisplayName = "Act";
			this._act.FieldName = "Act";
			this._act.FormatString = "";
			this._act.NoneStandard = false;
			this._act.Type = Core.UI.WinForms.DataType.String;
			this._act.Unique = false;
			this._act.Width = 30;
			// 
			// _trgRateValue
			// 
			this._trgRateValue.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Hidden};
			this._trgRateValue.FieldName = "TrgRateValue";
			this._trgRateValue.FormatString = "";
			this._trgRateValue.NoneStandard = false;
			this._trgRateValue.Type = Core.UI.WinForms.DataType.Double;
			this._trgRateValue.Unique = false;
			this._trgRateValue.Width = 1;
			// 
			// _trgRate
			// 
			this._trgRate.ColumnBorderColor = System.Drawing.Color.Black;
			this._trgRate.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Alignment_Near,
        Core.UI.Extended.ColumnStyleEnum.Almost_Flexible,
        Core.UI.Extended.ColumnStyleEnum.Alignment_None};
			this._trgRate.DisplayName = "Labor Taxes";
			this._trgRate.FieldName = "TrgRate";
			this._trgRate.FormatString = "";
			this._trgRate.NoneStandard = false;
			this._trgRate.Type = Core.UI.WinForms.DataType.String;
			this._trgRate.Unique = false;
			this._trgRate.Width = 80;
			// 
			// _code
			// 
			this._code.ColumnBorderColor = System.Drawing.Color.Black;
			this._code.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Alignment_None,
        Core.UI.Extended.ColumnStyleEnum.Almost_Flexible};
			this._code.DisplayName = "Code";
			this._code.FieldName = "Code";
			this._code.FormatString = "";
			this._code.NoneStandard = false;
			this._code.Type = Core.UI.WinForms.DataType.String;
			this._code.Unique = false;
			this._code.Width = 80;
			// 
			// _trgCode
			// 
			this._trgCode.ColumnBorderColor = System.Drawing.Color.Black;
			this._trgCode.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Alignment_None,
        Core.UI.Extended.ColumnStyleEnum.Almost_Flexible};
			this._trgCode.DisplayName = "Code";
			this._trgCode.FieldName = "TargetCode";
			this._trgCode.FormatString = "";
			this._trgCode.NoneStandard = false;
			this._trgCode.Type = Core.UI.WinForms.DataType.String;
			this._trgCode.Unique = false;
			this._trgCode.Width = 80;
			// 
			// _srcRateValue
			// 
			this._srcRateValue.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Hidden};
			this._srcRateValue.FieldName = "SrcRateValue";
			this._srcRateValue.FormatString = "";
			this._srcRateValue.Type = Core.UI.WinForms.DataType.Double;
			this._srcRateValue.Unique = false;
			this._srcRateValue.Width = 1;
			// 
			// _srcRate
			// 
			this._srcRate.ColumnBorderColor = System.Drawing.Color.Black;
			this._srcRate.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Alignment_Near,
        Core.UI.Extended.ColumnStyleEnum.Almost_Flexible,
        Core.UI.Extended.ColumnStyleEnum.Alignment_None};
			this._srcRate.DisplayName = "Labor Taxes";
			this._srcRate.FieldName = "SrcRate";
			this._srcRate.FormatString = "";
			this._srcRate.NoneStandard = false;
			this._srcRate.Type = Core.UI.WinForms.DataType.String;
			this._srcRate.Unique = false;
			this._srcRate.Width = 80;
			// 
			// _posCol
			// 
			this._posCol.ColumnBorderColor = System.Drawing.Color.Black;
			this._posCol.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Hidden};
			this._posCol.DisplayName = "";
			this._posCol.FieldName = "PosCol";
			this._posCol.FormatString = "";
			this._posCol.NoneStandard = false;
			this._posCol.Type = Core.UI.WinForms.DataType.String;
			this._posCol.Unique = true;
			this._posCol.Width = 100;
			// 
			// _trgAmountValue
			// 
			this._trgAmountValue.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Hidden};
			this._trgAmountValue.FieldName = "TrgAmountValue";
			this._trgAmountValue.FormatString = "";
			this._trgAmountValue.NoneStandard = false;
			this._trgAmountValue.Type = Core.UI.WinForms.DataType.Double;
			this._trgAmountValue.Unique = false;
			this._trgAmountValue.Width = 1;
			// 
			// _trgAmount
			// 
			this._trgAmount.ColumnBorderColor = System.Drawing.Color.Black;
			this._trgAmount.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Alignment_Near,
        Core.UI.Extended.ColumnStyleEnum.Almost_Flexible,
        Core.UI.Extended.ColumnStyleEnum.Alignment_None};
			this._trgAmount.DisplayName = "Amount";
			this._trgAmount.FieldName = "TrgAmount";
			this._trgAmount.FormatString = "";
			this._trgAmount.NoneStandard = false;
			this._trgAmount.Type = Core.UI.WinForms.DataType.String;
			this._trgAmount.Unique = false;
			this._trgAmount.Width = 80;
			// 
			// _srcAmountValue
			// 
			this._srcAmountValue.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Hidden};
			this._srcAmountValue.FieldName = "SrcAmountValue";
			this._srcAmountValue.FormatString = "";
			this._srcAmountValue.NoneStandard = false;
			this._srcAmountValue.Type = Core.UI.WinForms.DataType.Double;
			this._srcAmountValue.Unique = false;
			this._srcAmountValue.Width = 1;
			// 
			// _srcAmount
			// 
			this._srcAmount.ColumnBorderColor = System.Drawing.Color.Black;
			this._srcAmount.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Alignment_Near,
        Core.UI.Extended.ColumnStyleEnum.Almost_Flexible,
        Core.UI.Extended.ColumnStyleEnum.Alignment_None};
			this._srcAmount.DisplayName = "Amount";
			this._srcAmount.FieldName = "SrcAmount";
			this._srcAmount.FormatString = "";
			this._srcAmount.NoneStandard = false;
			this._srcAmount.Type = Core.UI.WinForms.DataType.String;
			this._srcAmount.Unique = false;
			this._srcAmount.Width = 80;
			// 
			// _srcDesc
			// 
			this._srcDesc.ColumnBorderColor = System.Drawing.Color.Black;
			this._srcDesc.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Alignment_None};
			this._srcDesc.DisplayName = "Desc";
			this._srcDesc.FieldName = "SrcDesc";
			this._srcDesc.FormatString = "";
			this._srcDesc.NoneStandard = false;
			this._srcDesc.Type = Core.UI.WinForms.DataType.String;
			this._srcDesc.Unique = false;
			this._srcDesc.Width = 200;
			// 
			// _trgDesc
			// 
			this._trgDesc.ColumnBorderColor = System.Drawing.Color.Black;
			this._trgDesc.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.Alignment_None};
			this._trgDesc.DisplayName = "Desc";
			this._trgDesc.FieldName = "TrgDesc";
			this._trgDesc.FormatString = "";
			this._trgDesc.NoneStandard = false;
			this._trgDesc.Type = Core.UI.WinForms.DataType.String;
			this._trgDesc.Unique = false;
			this._trgDesc.Width = 200;
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(48, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 21;
			this.label1.Text = "(Item)";
			// 
			// ManualMergeControl
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this._labelTargetName);
			this.Controls.Add(this._labelSourceName);
			this.Controls.Add(this._labelTarget);
			this.Controls.Add(this._labelSource);
			this.Controls.Add(this._list);
			this.Name = "ManualMergeControl";
			this.Size = new System.Drawing.Size(787, 520);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Nothing is written here, because merging happens in the progress form; this always
		/// returns true.
		/// </summary>
		public bool Save()
		{
			return true;
		}

		/// <summary>
		/// Runs once per header click, after the grid's own text sort. It flips that column's
		/// stored direction, re-sorts by the hidden numeric column, then ends the grid update that
		/// _list_SLClick began.
		/// </summary>
		private void _sortTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes the tick fire only once per click.
			this._sortTimer.Stop();

			ColumnSortOrder sortOrder;
			GridView grid = this._list.Grid.GridView;
			GridColumn gridColumn;
			// The same flag order picks the numeric column here and again below, where the new
			// direction is stored.
			if (this._sortBySrcRate)
			{
				gridColumn = grid.Columns["SrcRateValue"];
				sortOrder = this._sortOrderForSrcRate;
			}
			else if (this._sortByTrgRate)
			{
				gridColumn = grid.Columns["TrgRateValue"];
				sortOrder = this._sortOrderForTrgRate;
			}
			else if (this._sortBySrcAmt)
			{
				gridColumn = grid.Columns["SrcAmountValue"];
				sortOrder = this._sortOrderForSrcAmt;
			}
			else if (this._sortByTrgAmt)
			{
				gridColumn = grid.Columns["TrgAmountValue"];
				sortOrder = this._sortOrderForTrgAmt;
			}
			else
			{
				// No column is pending, so there is nothing to re-sort.
				return;
			}
			gridColumn.Options |= ColumnOptions.ShowInCustomizationForm;

			// Toggles from the stored direction: None or Descending becomes Ascending, and
			// Ascending becomes Descending. The first click on a column therefore sorts ascending,
			// and each later click on the same column flips it.
			switch (sortOrder)
			{
				case ColumnSortOrder.None:
				case ColumnSortOrder.Descending:
					sortOrder = ColumnSortOrder.Ascending;
					break;
				case ColumnSortOrder.Ascending:
				default:
					sortOrder = ColumnSortOrder.Descending;
					break;
			}

			// ClearSorting drops the sort the grid applied to the display text. That text sort
			// puts "10.00" before "9.00" because it compares characters.
			grid.BeginSort();
			grid.ClearSorting();

			if (this._sortBySrcRate)
			{
				// The DataView sort is also set to the numeric column's name; the direction comes
				// from the grid column's SortOrder below.
				this._list.DataTable.DefaultView.Sort = "SrcRateValue";
				this._sortOrderForSrcRate = sortOrder;
			}
			else if (this._sortByTrgRate)
			{
				this._list.DataTable.DefaultView.Sort = "TrgRateValue";
				this._sortOrderForTrgRate = sortOrder;
			}
			else if (this._sortBySrcAmt)
			{
				this._list.DataTable.DefaultView.Sort = "SrcAmountValue";
				this._sortOrderForSrcAmt = sortOrder;
			}
			else if (this._sortByTrgAmt)
			{
				this._list.DataTable.DefaultView.Sort = "TrgAmountValue";
				this._sortOrderForTrgAmt = sortOrder;
			}

			gridColumn.SortOrder = sortOrder;

			grid.EndSort();
			// Balances the BeginUpdate called in _list_SLClick, so grid drawing resumes.
			grid.EndUpdate();

			// Clears every target so a later sort started another way does not reuse this one.
			this._sortBySrcRate = false;
			this._sortByTrgRate = false;
			this._sortBySrcAmt = false;
			this._sortByTrgAmt = false;
		}

		/// <summary>
		/// The grid raises this after every sort. Only a sort started by a click on a value column
		/// schedules the timer, and the flag is cleared so only one tick follows.
		/// </summary>
		private void _list_SLEndSorting(object sender, System.EventArgs e)
		{
			if (!this._sortByValue)
			{
				return;
			}

			this._sortByValue = false;
			this._sortTimer.Start();
		}
		
		/// <summary>
		/// A left click on a column header decides whether the sort that follows must be redone on
		/// numbers.
		/// </summary>
		private void _list_SLClick(object sender, System.EventArgs e)
		{
			MouseEventArgs me = (MouseEventArgs)e;
			if (me == null)
			{
				return;
			}

			System.Drawing.Point point = me.Location;
			// The hit test, made in grid coordinates, tells whether the click landed on a column
			// header.
			GridHitInfo hitInfo = this._list.Grid.GridView.CalcHitInfo(point);

			if (me.Button != MouseButtons.Left)
			{
				return;
			}

			if (!hitInfo.InColumn)
			{
				return;
			}

			GridView grid = this._list.Grid.GridView;
			// A value column suspends grid drawing until the tick's EndUpdate and resets the
			// stored direction of the other three, so switching columns restarts at ascending. Any
			// other header resets all four directions and keeps the grid's own sort.
			switch (hitInfo.Column.FieldName)
			{
				case "SrcRate":
					{
						grid.BeginUpdate();
						this._sortByValue = true;
						this._sortBySrcRate = true;
						this._sortOrderForTrgRate = ColumnSortOrder.None;
						this._sortOrderForSrcAmt = ColumnSortOrder.None;
						this._sortOrderForTrgAmt = ColumnSortOrder.None;
						break;
					}
				case "TrgRate":
					{
						grid.BeginUpdate();
						this._sortByValue = true;
						this._sortByTrgRate = true;
						this._sortOrderForSrcRate = ColumnSortOrder.None;
						this._sortOrderForSrcAmt = ColumnSortOrder.None;
						this._sortOrderForTrgAmt = ColumnSortOrder.None;
						break;
					}
				case "TrgAmount":
					{
						grid.BeginUpdate();
						this._sortByValue = true;
						this._sortByTrgAmt = true;
						this._sortOrderForSrcRate = ColumnSortOrder.None;
						this._sortOrderForTrgRate = ColumnSortOrder.None;
						this._sortOrderForSrcAmt = ColumnSortOrder.None;
						break;
					}
				case "SrcAmount":
					{
						grid.BeginUpdate();
						this._sortByValue = true;
						this._sortBySrcAmt = true;
						this._sortOrderForSrcRate = ColumnSortOrder.None;
						this._sortOrderForTrgRate = ColumnSortOrder.None;
						this._sortOrderForTrgAmt = ColumnSortOrder.None;
						break;
					}
				default:
					{
						this._sortOrderForSrcRate = ColumnSortOrder.None;
						this._sortOrderForTrgRate = ColumnSortOrder.None;
						this._sortOrderForSrcAmt = ColumnSortOrder.None;
						this._sortOrderForTrgAmt = ColumnSortOrder.None;
						break;
					}
			}
		}

		/// <summary>
		/// Merge flow: flag the selected results, run the merge in a modal CompareProgressForm,
		/// then remove those rows from the grid and move the selection to the next unselected row.
		/// </summary>
		protected void OnMergeButtonClick(object sender, EventArgs e)
		{
			//Mark results as selected
			DataRow[] rows = _list.GetSelectedRows();

			foreach (DataRow row in rows)
			{
				// The key is the index FillTable wrote, e.g. "000042" parses to 42, so it
				// addresses the same result in the same collection.
				int key = Int32.Parse((string) row[KEY_COLUMN]);
				PLCompareResultsBase resultsSet = GetCorrectResultsSet();
				PLCompareResultBase r = resultsSet[key];
				r.SelectedForMerge = true;
			}

			//Ask what to do
			using (CompareProgressForm frm = new CompareProgressForm())
			{
				CompareProgressForm.MergeType mergeTypeParam;
				// Maps the twelve item types onto five merge kinds; anything not matched
				// (LaborMinimums) uses the last one.
				switch (this._mergeItemType)
				{
					case MergeItemType.LaborTaxes:
					case MergeItemType.WorkersComp:
					case MergeItemType.FringeBenefits:
					case MergeItemType.GeneralLiability:
						mergeTypeParam = CompareProgressForm.MergeType.Burden;
						break;
					case MergeItemType.LaborComponent:
					case MergeItemType.MaterialComponent:
					case MergeItemType.EquipmentComponent:
						mergeTypeParam = CompareProgressForm.MergeType.Components;
						break;
					case MergeItemType.LaborSupEv:
					case MergeItemType.MaterialSupEv:
					case MergeItemType.EquipmentSupEv:
						mergeTypeParam = CompareProgressForm.MergeType.SupEv;
						break;
					case MergeItemType.Items:
						mergeTypeParam = CompareProgressForm.MergeType.Items;
						break;
					default:
						mergeTypeParam = CompareProgressForm.MergeType.LaborMinimums;
						break;
				}
				frm.Initialize(_mergeInfo, CompareProgressForm.CompareType.None, mergeTypeParam, _mergeDialog);
				// Blocks until the merge form closes; rows are removed only after that.
				frm.ShowDialog(Parent);
			}

			//Get rid of rows
			using (WaitIndicator wi = new WaitIndicator())
			{
				//Determine new selection
				//  Select the row after the last selected row.
				//  If the last selected row is the last row in the table,
				//  select the current row.
				int newSelection = _list.Grid.GridView.FocusedRowHandle + 1;
				// Starts just past the focused row and skips rows that are selected and about to
				// be deleted. For example, with focus on 3 and rows 3 and 4 selected, it lands on
				// 5.
				while (newSelection < _list.Grid.GridView.RowCount
					&& _list.Grid.GridView.IsRowSelected(newSelection))
				{
					newSelection++;
				}

				//Find the current row
				DataRow currentRow = null;
				// Keeps the DataRow rather than the handle, because handles shift once rows are
				// deleted; when no row lies past the selection, currentRow stays null.
				if (newSelection < _list.Grid.GridView.RowCount)
				{
					currentRow = _list.Grid.GridView.GetDataRow(newSelection);
				}

				//Remove rows
				_list.BeginUpdate();
				foreach (DataRow row in rows)
				{
					// Delete only marks a row; AcceptChanges then removes the marked rows, so
					// Rows.Count reflects what is left.
					row.Delete();
				}
				_list.DataTable.AcceptChanges();
				_list.EndUpdate();

				//Set the new selection
				if (_list.DataTable.Rows.Count > 0)
				{
					_list.Grid.GridView.ClearSelection();

					if (currentRow != null)
					{
						// Reselects by key, which still matches after the other rows are gone.
						_list.SelectRows(new string[] {(string) currentRow[KEY_COLUMN]});
					}
					else
					{
						// A position past the end is clamped to the last remaining row; for
						// example, with 5 rows left and newSelection 7, handle 4 is used.
						if (newSelection >= _list.Grid.GridView.RowCount)
						{
							newSelection = _list.Grid.GridView.RowCount - 1;
						}
						_list.Grid.GridView.FocusedRowHandle = newSelection;
						_list.Grid.GridView.SelectRow(_list.Grid.GridView.FocusedRowHandle);
					}

					// The selection change just made came from this method, so
					// OnSmartListSelectionChanged must not reset _mergePressed for it.
					_autoSelect = true;
				}

				//Set buttons state
				_list.ButtonList.GetSelectAllButton.Select();
				// Select All stays enabled only while rows remain.
				_list.ButtonList.GetSelectAllButton.Enabled = _list.DataTable.Rows.Count > 0;
			}

			// CanMerge now returns false until the user selects again.
			_mergePressed = true;
		}

		/// <summary>
		/// Opens a side-by-side editor for the first selected row. The edit button is visible only
		/// for component, item and labor minimum types, and the default branch treats the result as
		/// a labor minimum.
		/// </summary>
		private void OnInfoButtonClick(object sender, EventArgs e)
		{
			DataRow[] rows = _list.GetSelectedRows();

			// Nothing is opened when no row is selected.
			if (rows.Length == 0)
			{
				return;
			}
			DataRow row = rows[0];
			// The key is parsed the same way as in the merge handler, so the editor opens the
			// result behind this row.
			int key = Int32.Parse((string) row[KEY_COLUMN]);

			PLCompareResultsBase resultsSet = GetCorrectResultsSet();

			PLCompareResultBase result = resultsSet[key];

			switch (_mergeItemType)
			{
				case MergeItemType.LaborComponent:
					DisplayLaborComponentEdit(row, (PLCompareLaborComponentResult) result);
					break;
				case MergeItemType.MaterialComponent:
					DisplayMatComponentEdit(row, (PLCompareMaterialComponentResult) result);
					break;
				case MergeItemType.EquipmentComponent:
					DisplayEquComponentEdit(row, (PLCompareEquipmentComponentResult) result);
					break;
				case MergeItemType.Items:
					DisplayItemEdit(row, (PLCompareItemCombinedResult) result);
					break;
				default:
					DisplayLaborMinimumEdit(row, (PLCompareLaborMinimumResult) result);
					break;
			}
		}

		protected void OnSelectAllButtonClick(object sender, EventArgs e)
		{
			// Selects every row and moves focus to the OK (merge) button.
			_list.SelectAll();
			_list.ButtonList.GetOKButton.Select();
		}

		public bool CanMerge()
		{
			// True when at least one row is selected (OK is enabled only then) and that selection
			// has not yet been merged.
			return _list.ButtonList.GetOKButton.Enabled && !_mergePressed;
		}

		/// <summary>
		/// Keeps the button states and the grid caption in step with the selection.
		/// </summary>
		protected void OnSmartListSelectionChanged(object sender, EventArgs e)
		{
			int selectRowsCount = _list.SelectedRowsCount;
			bool enabled = selectRowsCount > 0;

			// allSelected is also true for an empty table with nothing selected (0 equals 0),
			// which disables Select All.
			bool allSelected = selectRowsCount == _list.DataTable.Rows.Count;

			_list.ButtonList.GetOKButton.Enabled = enabled;
			// A change made by the user clears _mergePressed. The one change made by
			// OnMergeButtonClick is skipped through _autoSelect, which is reset every time.
			if (!_autoSelect)
			{
				_mergePressed = false;
			}
			_autoSelect = false;
			_list.ButtonList.GetSelectAllButton.Enabled = !allSelected;
			// The caption is empty with no selection, shows the row's code for one row, and shows
			// a shared text for several rows.
			if (selectRowsCount == 0)
			{
				_list.Grid.Text = "";
			}
			else if (selectRowsCount == 1)
			{
				DataRow row = _list.GetSelectedRows()[0];
				_list.Grid.Text = GetDescriptionText(row);
			}
			else
			{
				_list.Grid.Text = RS.PL_COMP_MERGE_MULTIPLE;
			}
		}

		/// <summary>
		/// Sends the row to the filler for the current type; the editors call it again after they
		/// close to refresh the row in place. Each filler casts to its own result type, so the
		/// result must come from the set that GetCorrectResultsSet returns for _mergeItemType.
		/// </summary>
		private void FillRowWithResult(PLCompareResultBase result, DataRow row)
		{
			switch (_mergeItemType)
			{
				case MergeItemType.LaborTaxes:
					FillLaborTaxRow(result, row);
					break;
				case MergeItemType.WorkersComp:
					FillWorkersCompRow(result, row);
					break;
				case MergeItemType.FringeBenefits:
					FillFringeBenefitsRow(result, row);
					break;
				case MergeItemType.GeneralLiability:
					FillGeneralLiabilityRow(result, row);
					break;
				case MergeItemType.LaborComponent:
					FillLaborComponentRow(result, row);
					break;
				case MergeItemType.MaterialComponent:
					FillMaterialComponentRow(result, row);
					break;
				case MergeItemType.EquipmentComponent:
					FillEquipmentComponentRow(result, row);
					break;
				case MergeItemType.LaborSupEv:
					FillLaborSupEvRow(result, row);
					break;
				case MergeItemType.MaterialSupEv:
					FillMaterialSupEvRow(result, row);
					break;
				case MergeItemType.EquipmentSupEv:
					FillEquipmentSupEvRow(result, row);
					break;
				case MergeItemType.Items:
					FillItemRow(result, row);
					break;
				default:
					FillLaborMinimumRow(result, row);
					break;
			}
		}

		/// <summary>
		/// Rates are stored as percentages, so multiplying by .01 gives the fraction that "p3"
		/// displays; e.g. 12.5 becomes 0.125, shown as 12.500 %, and the hidden value keeps 0.125
		/// for sorting.
		/// </summary>
		private void FillLaborTaxRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareLaborBurdenResult) resultBase;
			row[_code.FieldName] = Xm8State.Translator.BurdenTaxDescToDisplay(result.Type);
			BurdenTaxDoc doc;
			// A side is filled only when the result exists there and the lookup succeeds;
			// otherwise its cells stay unset.
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.PLDoc.BurdenTaxes.Get(result.Type, out doc))
				{
					row[_srcRateValue.FieldName] = doc.Rate * .01;
					row[_srcRate.FieldName] = (doc.Rate * .01).ToString("p3");
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.PLDoc.BurdenTaxes.Get(result.Type, out doc))
				{
					row[_trgRateValue.FieldName] = doc.Rate * .01;
					row[_trgRate.FieldName] = (doc.Rate * .01).ToString("p3");
				}
			}
		}

		/// <summary>
		/// Workers comp is either a percent, shown as a fraction with p3, or a fixed amount shown
		/// as currency. The hidden value holds the fraction or the raw amount to match.
		/// </summary>
		private void FillWorkersCompRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareWorkersCompResult) resultBase;
			LaborComponentDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetLaborComponent(result.Code, out doc))
				{
					if (doc.WorkersCompType == WorkersCompType.Percent)
					{
						row[_srcRateValue.FieldName] = doc.WorkersCompAmount * .01;
						row[_srcRate.FieldName] = (doc.WorkersCompAmount/100).ToString("p3");
					}
					else
					{
						row[_srcRateValue.FieldName] = doc.WorkersCompAmount;
						row[_srcRate.FieldName] = doc.WorkersCompAmount.ToString(DOLLAR_FORMAT_STRING);
					}
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetLaborComponent(result.Code, out doc))
				{
					if (doc.WorkersCompType == WorkersCompType.Percent)
					{
						row[_trgRateValue.FieldName] = doc.WorkersCompAmount*.01;
						row[_trgRate.FieldName] = (doc.WorkersCompAmount*.01).ToString("p3");
					}
					else
					{
						row[_trgRateValue.FieldName] = doc.WorkersCompAmount;
						row[_trgRate.FieldName] = doc.WorkersCompAmount.ToString(DOLLAR_FORMAT_STRING);
					}
				}
			}
			// The code is translated for display with the "L" prefix, as for the other labor-based
			// rows.
			row[_code.FieldName] = Xm8State.Translator.CmpCodeToDisplay("L",result.Code);
		}

		/// <summary>
		/// Fills the percent columns and the amount columns on each side; SetDataColumns shows the
		/// amount columns for this type.
		/// </summary>
		private void FillFringeBenefitsRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareFringeBenefitsResult) resultBase;
			LaborComponentDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetLaborComponent(result.Code, out doc))
				{
					row[_srcRateValue.FieldName] = doc.FringeBenefitsPercent*.01;
					row[_srcRate.FieldName] = (doc.FringeBenefitsPercent*.01).ToString("p3");
					row[_srcAmountValue.FieldName] = doc.FringeBenefitsAmount;
					row[_srcAmount.FieldName] = doc.FringeBenefitsAmount.ToString(DOLLAR_FORMAT_STRING);
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetLaborComponent(result.Code, out doc))
				{
					row[_trgRateValue.FieldName] = doc.FringeBenefitsPercent*.01;
					row[_trgRate.FieldName] = (doc.FringeBenefitsPercent*.01).ToString("p3");
					row[_trgAmountValue.FieldName] = doc.FringeBenefitsAmount;
					row[_trgAmount.FieldName] = doc.FringeBenefitsAmount.ToString(DOLLAR_FORMAT_STRING);
				}
			}
			row[_code.FieldName] = Xm8State.Translator.CmpCodeToDisplay("L",result.Code);
		}

		/// <summary>
		/// Uses the same percent-to-fraction conversion as labor taxes, e.g. 2 becomes 0.02 and is
		/// shown as 2.000 %.
		/// </summary>
		private void FillGeneralLiabilityRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareGeneralLiabilityResult) resultBase;
			LaborComponentDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetLaborComponent(result.Code, out doc))
				{
					row[_srcRateValue.FieldName] = doc.GeneralLiabilityPercent*.01;
					row[_srcRate.FieldName] = (doc.GeneralLiabilityPercent/100).ToString("p3");
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetLaborComponent(result.Code, out doc))
				{
					row[_trgRateValue.FieldName] = doc.GeneralLiabilityPercent*.01;
					row[_trgRate.FieldName] = (doc.GeneralLiabilityPercent*.01).ToString("p3");
				}
			}
			row[_code.FieldName] = Xm8State.Translator.CmpCodeToDisplay("L",result.Code);
		}

		/// <summary>
		/// The rate columns hold BSCQty, and the amount columns hold the labor cost from
		/// Calculate.Lab followed by "/" and the translated unit. The burden comes from the list
		/// that owns the doc, so each side's cost uses its own burden.
		/// </summary>
		private void FillLaborComponentRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareLaborComponentResult) resultBase;
			LaborComponentDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetLaborComponent(result.Code, out doc))
				{
					double burden = _mergeInfo.Source.GetLaborBurden(doc);
					double cost = Calculate.Lab(doc.LabBase, doc.LabMarkup, burden);
					string unit = doc.Unit;
					row[_srcRateValue.FieldName] = doc.BSCQty;
					row[_srcRate.FieldName] = doc.BSCQty.ToString(DEFAULT_FORMAT_STRING);
					row[_srcAmountValue.FieldName] = cost;
					row[_srcAmount.FieldName] = cost.ToString(DEFAULT_FORMAT_STRING) + '/' + Xm8State.Translator.UnitCodeToDisplay(unit);
					row[_srcDesc.FieldName] = Xm8State.Translator.CmpDescToDisplay(doc.Div, doc.Code, doc.Desc);
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetLaborComponent(result.Code, out doc))
				{
					double burden = _mergeInfo.Target.GetLaborBurden(doc);
					double cost = Calculate.Lab(doc.LabBase, doc.LabMarkup, burden);
					string unit = doc.Unit;
					row[_trgRateValue.FieldName] = doc.BSCQty;
					row[_trgRate.FieldName] = doc.BSCQty.ToString(DEFAULT_FORMAT_STRING);
					row[_trgAmountValue.FieldName] = cost;
					row[_trgAmount.FieldName] = cost.ToString(DEFAULT_FORMAT_STRING) + '/' + Xm8State.Translator.UnitCodeToDisplay(unit);
					row[_trgDesc.FieldName] = Xm8State.Translator.CmpDescToDisplay(doc.Div, doc.Code, doc.Desc);
				}
			}
			row[_code.FieldName] = Xm8State.Translator.CmpCodeToDisplay("L",result.Code);
		}

		/// <summary>
		/// Shows the unit price to three places plus the unit, e.g. 4.5 shows as "4.500/" followed
		/// by the unit's display text; the description is built from the translated division, code
		/// and description.
		/// </summary>
		private void FillMaterialComponentRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareMaterialComponentResult) resultBase;
			MaterialComponentDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetMaterialComponent(result.Code, out doc))
				{
					string unit = doc.Unit;
					row[_srcRateValue.FieldName] = doc.UnitPrice;
					row[_srcRate.FieldName] = doc.UnitPrice.ToString(THREE_PLACES_FORMAT_STRING) + '/' + Xm8State.Translator.UnitCodeToDisplay(unit);
					row[_srcDesc.FieldName] = Xm8State.Translator.CmpDescToDisplay(doc.Div, doc.Code, doc.Desc);
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetMaterialComponent(result.Code, out doc))
				{
					string unit = doc.Unit;
					row[_trgRateValue.FieldName] = doc.UnitPrice;
					row[_trgRate.FieldName] = doc.UnitPrice.ToString(THREE_PLACES_FORMAT_STRING) + '/' + Xm8State.Translator.UnitCodeToDisplay(unit);
					row[_trgDesc.FieldName] = Xm8State.Translator.CmpDescToDisplay(doc.Div, doc.Code, doc.Desc);
				}
			}
			row[_code.FieldName] = Xm8State.Translator.CmpCodeToDisplay("M", result.Code);
		}

		/// <summary>
		/// Uses the same layout as material components but reads equipment docs and translates the
		/// code with "E".
		/// </summary>
		private void FillEquipmentComponentRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareEquipmentComponentResult) resultBase;
			EquipmentComponentDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetEquipmentComponent(result.Code, out doc))
				{
					string unit = doc.Unit;
					row[_srcRateValue.FieldName] = doc.UnitPrice;
					row[_srcRate.FieldName] = doc.UnitPrice.ToString(THREE_PLACES_FORMAT_STRING) + '/' + Xm8State.Translator.UnitCodeToDisplay(unit);
					row[_srcDesc.FieldName] = Xm8State.Translator.CmpDescToDisplay(doc.Div, doc.Code, doc.Desc);
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetEquipmentComponent(result.Code, out doc))
				{
					string unit = doc.Unit;
					row[_trgRateValue.FieldName] = doc.UnitPrice;
					row[_trgRate.FieldName] = doc.UnitPrice.ToString(THREE_PLACES_FORMAT_STRING) + '/' + Xm8State.Translator.UnitCodeToDisplay(unit);
					row[_trgDesc.FieldName] = Xm8State.Translator.CmpDescToDisplay(doc.Div, doc.Code, doc.Desc);
				}
			}
			row[_code.FieldName] = Xm8State.Translator.CmpCodeToDisplay("E",result.Code);
		}

		/// <summary>
		/// Writes three efficiency rates per side: RSR with breakout in the rate column, RSR with
		/// factor in the amount column, and the new construction rate as text in the description
		/// column, which SetDataColumns retitles to match. That third value has no hidden number,
		/// so it sorts only as text.
		/// </summary>
		private void FillLaborSupEvRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareLaborSupportingEventResult) resultBase;

			LaborSupportingEventDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetLaborSupportingEvent(result.Code, out doc))
				{
					row[_srcRateValue.FieldName] = doc.GetRate(LaborEfficienciesType.RSRWithBreakout);
					row[_srcRate.FieldName] = doc.GetRate(LaborEfficienciesType.RSRWithBreakout).ToString(THREE_PLACES_FORMAT_STRING);
					row[_srcAmountValue.FieldName] = doc.GetRate(LaborEfficienciesType.RSRWithFactor);
					row[_srcAmount.FieldName] = doc.GetRate(LaborEfficienciesType.RSRWithFactor).ToString(THREE_PLACES_FORMAT_STRING);
					row[_srcDesc.FieldName] = doc.GetRate(LaborEfficienciesType.NewConstruction).ToString(THREE_PLACES_FORMAT_STRING);
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetLaborSupportingEvent(result.Code, out doc))
				{
					row[_trgRateValue.FieldName] = doc.GetRate(LaborEfficienciesType.RSRWithBreakout);
					row[_trgRate.FieldName] = doc.GetRate(LaborEfficienciesType.RSRWithBreakout).ToString(THREE_PLACES_FORMAT_STRING);
					row[_trgAmountValue.FieldName] = doc.GetRate(LaborEfficienciesType.RSRWithFactor);
					row[_trgAmount.FieldName] = doc.GetRate(LaborEfficienciesType.RSRWithFactor).ToString(THREE_PLACES_FORMAT_STRING);
					row[_trgDesc.FieldName] = doc.GetRate(LaborEfficienciesType.NewConstruction).ToString(THREE_PLACES_FORMAT_STRING);
				}
			}
			row[_code.FieldName] = Xm8State.Translator.SptCodeToDisplay("L", result.Code);
		}

		/// <summary>
		/// Converts the percentage to a fraction in the same way as labor taxes before formatting
		/// it with p3.
		/// </summary>
		private void FillMaterialSupEvRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareMaterialSupportingEventResult) resultBase;
			MaterialSupportingEventDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetMaterialSupportingEvent(result.Code, out doc))
				{
					row[_srcRateValue.FieldName] = doc.Rate*.01;
					row[_srcRate.FieldName] = (doc.Rate*.01).ToString("p3");
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetMaterialSupportingEvent(result.Code, out doc))
				{
					row[_trgRateValue.FieldName] = doc.Rate*.01;
					row[_trgRate.FieldName] = (doc.Rate*.01).ToString("p3");
				}
			}
			row[_code.FieldName] = Xm8State.Translator.SptCodeToDisplay("M", result.Code);
		}

		/// <summary>
		/// The rate is shown as a plain number to three places, not converted to a fraction.
		/// </summary>
		private void FillEquipmentSupEvRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareEquipmentSupportingEventResult) resultBase;
			EquipmentSupportingEventDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetEquipmentSupportingEvent(result.Code, out doc))
				{
					row[_srcRateValue.FieldName] = doc.Rate;
					row[_srcRate.FieldName] = doc.Rate.ToString(THREE_PLACES_FORMAT_STRING);
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetEquipmentSupportingEvent(result.Code, out doc))
				{
					row[_trgRateValue.FieldName] = doc.Rate;
					row[_trgRate.FieldName] = doc.Rate.ToString(THREE_PLACES_FORMAT_STRING);
				}
			}
			row[_code.FieldName] = Xm8State.Translator.SptCodeToDisplay("E", result.Code);
		}

		/// <summary>
		/// A combined result carries either a plain item result or an item-activity result, and the
		/// plain one wins when present. Only activity results fill the Act column and get a price,
		/// looked up per activity with GetActPrice.
		/// </summary>
		private void FillItemRow(PLCompareResultBase resultBase, DataRow row)
		{
			var result = (PLCompareItemCombinedResult) resultBase;
			ItemDoc doc;
			double cost;

			PLCompareItemResult sourceResult = result.ItemResult;
			PLCompareItemActResult actResult = null;

			string cat, sel;
			if (sourceResult != null)
			{
				cat = sourceResult.Cat;
				sel = sourceResult.Sel;
			}
			else
			{
				actResult = result.ItemActResult;
				cat = actResult.Cat;
				sel = actResult.Sel;
				row[_act.FieldName] = Xm8State.Translator.ActCodeToDisplay(actResult.Act);
			}
			row[_code.FieldName] = Xm8State.Translator.ItemCodeToDisplay(Item.BuildCode(cat, sel));

			// The description is written whenever the item is found, even when no price exists for
			// the activity.
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetItem(cat, sel, out doc))
				{
					if (actResult != null)
					{
						if (_mergeInfo.Source.GetActPrice(doc, actResult.Act, out cost))
						{
							string unit = doc.Unit;
							row[_srcRateValue.FieldName] = cost;
							row[_srcRate.FieldName] = cost.ToString(DEFAULT_FORMAT_STRING) + '/' + Xm8State.Translator.UnitCodeToDisplay(unit);
						}
					}
					row[_srcDesc.FieldName] = Xm8State.Translator.ItemDescToDisplay(cat, sel, doc.Description);
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetItem(cat, sel, out doc))
				{
					if (actResult != null)
					{
						if (_mergeInfo.Target.GetActPrice(doc, actResult.Act, out cost))
						{
							string unit = doc.Unit;
							row[_trgRateValue.FieldName] = cost;
							row[_trgRate.FieldName] = cost.ToString(DEFAULT_FORMAT_STRING) + '/' + Xm8State.Translator.UnitCodeToDisplay(unit);
						}
					}
					row[_trgDesc.FieldName] = Xm8State.Translator.ItemDescToDisplay(cat, sel, doc.Description);
					// The target code column is filled only when the target has the item, so an
					// empty cell there shows the target lacks it.
					row[_trgCode.FieldName] = Xm8State.Translator.ItemCodeToDisplay(Item.BuildCode(cat, sel));
				}
			}
		}

		/// <summary>
		/// Amounts are shown as currency, and the code column is rebuilt from the key's category
		/// and selection pieces, each translated for display.
		/// </summary>
		private void FillLaborMinimumRow([NotNull] PLCompareResultBase resultBase, [NotNull] DataRow row)
		{
			var result = (PLCompareLaborMinimumResult) resultBase;
			PlMinimumDoc doc;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Source.GetLaborMinGroupByKey(result.Key, out doc))
				{
					row[_srcRateValue.FieldName] = doc.Amount;
					row[_srcRate.FieldName] = doc.Amount.ToString("c2");
					row[_srcDesc.FieldName] = doc.Description;
				}
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				if (_mergeInfo.Target.GetLaborMinGroupByKey(result.Key, out doc))
				{
					row[_trgRateValue.FieldName] = doc.Amount;
					row[_trgRate.FieldName] = doc.Amount.ToString(DOLLAR_FORMAT_STRING);
					row[_trgDesc.FieldName] = doc.Description;
				}
			}
			string cat, sel;
			Item.ExtractCodePieces(result.Key, out cat, out sel);
			cat = Xm8State.Translator.CatCodeToDisplay(cat);
			sel = Xm8State.Translator.SelCodeToDisplay(cat, sel);
			row[_code.FieldName] = Item.BuildCode(cat, sel);
		}

		/// <summary>
		/// Builds the column order as front columns (key, code, plus Act for items), then source
		/// columns, then target columns, and sets titles, widths and the list ID for the item type.
		/// sourceAmt adds the amount columns on both sides, and targetAmt adds the description
		/// columns on both sides.
		/// </summary>
		protected void SetDataColumns()
		{
			string rateTitle;
			string dataTitle = RS.PL_COMP_MERGE_AMOUNT;
			string descTitle = RS.PL_COMP_MERGE_DESC;
			bool sourceAmt = false, targetAmt = false;
			var dataFrontColumns = new List<SmartListColumn>();
			var dataLeftColumns = new List<SmartListColumn>();
			var dataRightColumns = new List<SmartListColumn>();
			dataFrontColumns.Add(_posCol);
			dataFrontColumns.Add(_code);
			switch (_mergeItemType)
			{
				case MergeItemType.LaborTaxes:
					{
						rateTitle = RS.PL_COMP_MERGE_LABOR_TAXES;
						_srcRate.Width = 150;
						_trgRate.Width = 150;
						_list.ID = SmartListIDEnum.SmartSelPLLaborBurdenCmp;
						break;
					}
				case MergeItemType.WorkersComp:
					{
						rateTitle = RS.PL_COMP_MERGE_WORKERS_COMP;
						_trgRate.Width = 140;
						_srcRate.Width = 140;
						_list.ID = SmartListIDEnum.SmartSelPLWorkersComp;
						break;
					}
				case MergeItemType.FringeBenefits:
					{
						rateTitle = RS.PL_COMP_MERGE_FRINGE_BENEFITS;
						sourceAmt = true;
						_trgRate.Width = 120;
						_srcRate.Width = 120;
						_list.ID = SmartListIDEnum.SmartSelPLFringeBenefitsCmp;
						break;
					}
				case MergeItemType.GeneralLiability:
					{
						rateTitle = RS.PL_COMP_MERGE_GENERAL_LIAB;
						_trgRate.Width = 130;
						_srcRate.Width = 130;
						_list.ID = SmartListIDEnum.SmartSelPLGeneralLiabCmp;
						break;
					}
				case MergeItemType.LaborComponent:
					{
						// For labor components the rate columns are titled as BSC hours and the
						// amount columns as unit price.
						_code.DisplayName = RS.PL_COMP_MERGE_LAB;
						dataTitle = RS.PL_COMP_MERGE_UNIT_PRICE;
						rateTitle = RS.PL_COMP_MERGE_BSC_HOURS;
						sourceAmt = true;
						targetAmt = true;
						_srcAmount.Width = 100;
						_trgAmount.Width = 100;
						_code.Width = 90;
						_list.ID = SmartListIDEnum.SmartSelPLLaborCmp;
						break;
					}
				case MergeItemType.MaterialComponent:
					{
						_code.DisplayName = RS.PL_COMP_MERGE_MAT;
						// Material and equipment components show their unit price in the rate
						// columns and have no amount columns.
						rateTitle = RS.PL_COMP_MERGE_UNIT_PRICE;
						targetAmt = true;
						_srcRate.Width = 100;
						_trgRate.Width = 100;
						_code.Width = 90;
						_list.ID = SmartListIDEnum.SmartSelPLMatCmp;
						break;
					}
				case MergeItemType.EquipmentComponent:
					{
						_code.DisplayName = RS.PL_COMP_MERGE_EQU;
						rateTitle = RS.PL_COMP_MERGE_UNIT_PRICE;
						targetAmt = true;
						_srcRate.Width = 100;
						_trgRate.Width = 100;
						_code.Width = 90;
						_list.ID = SmartListIDEnum.SmartSelPLEquCmp;
						break;
					}
				case MergeItemType.LaborSupEv:
					{
						// Supporting-event labor titles come from the labor efficiency column
						// texts, so they match the three rates FillLaborSupEvRow writes.
						rateTitle = LaborEfficienciesTextColumn.GetRSRWithBreakout(Xm8State);
						dataTitle = LaborEfficienciesTextColumn.GetRSRWithFactor(Xm8State);
						descTitle = LaborEfficienciesTextColumn.NewConstruction;
						sourceAmt = true;
						targetAmt = true;
						_trgRate.Width = 100;
						_srcRate.Width = 100;
						_list.ID = SmartListIDEnum.SmartSelPLLaborSptCmp;
						break;
					}
				case MergeItemType.MaterialSupEv:
					{
						_code.DisplayName = RS.PL_COMP_MERGE_MAT;
						rateTitle = RS.PL_COMP_MERGE_SUP_EVENTS;
						_trgRate.Width = 100;
						_srcRate.Width = 100;
						_list.ID = SmartListIDEnum.SmartSelPLMatSptCmp;
						break;
					}
				case MergeItemType.EquipmentSupEv:
					{
						_code.DisplayName = RS.PL_COMP_MERGE_EQU;
						rateTitle = RS.PL_COMP_MERGE_SUP_EVENTS;
						_trgRate.Width = 100;
						_srcRate.Width = 100;
						_list.ID = SmartListIDEnum.SmartSelPLEquSptCmp;
						break;
					}
				case MergeItemType.Items:
					{
						_code.DisplayName = RS.PL_COMP_MERGE_ITEM;
						// Items also show a target code column, which is placed first on the
						// target side.
						_trgCode.DisplayName = _code.DisplayName;
						rateTitle = RS.PL_COMP_MERGE_PRICE;
						descTitle = RS.PL_COMP_MERGE_DESCRIPTION;
						dataFrontColumns.Add(_act);
						dataRightColumns.Add(_trgCode);
						targetAmt = true;
						break;
					}
				default:
					{
						_code.DisplayName = RS.PL_COMP_MERGE_LABOR_MINIMUMS;
						rateTitle = RS.PL_COMP_MERGE_AMOUNT;
						descTitle = RS.PL_COMP_MERGE_DESCRIPTION;
						targetAmt = true;
						_trgRate.Width = 100;
						_srcRate.Width = 100;
						_list.ID = SmartListIDEnum.SmartSelPLLabMin;
						break;
					}
			}
			// Every type gets the hidden value column and the visible rate column on both sides,
			// with each value column placed ahead of its visible one.
			_srcRate.DisplayName = rateTitle;
			_trgRate.DisplayName = rateTitle;
			dataLeftColumns.Add(_srcRateValue);
			dataLeftColumns.Add(_srcRate);
			dataRightColumns.Add(_trgRateValue);
			dataRightColumns.Add(_trgRate);

			if (sourceAmt)
			{
				_srcAmount.DisplayName = dataTitle;
				_trgAmount.DisplayName = dataTitle;
				dataLeftColumns.Add(_srcAmountValue);
				dataLeftColumns.Add(_srcAmount);
				dataRightColumns.Add(_trgAmountValue);
				dataRightColumns.Add(_trgAmount);
			}
			// Without description columns, the code columns take the spare width; for example,
			// labor taxes end with a 140-wide code column (80 plus 60).
			if (targetAmt)
			{
				_srcDesc.DisplayName = descTitle;
				_trgDesc.DisplayName = descTitle;
				dataLeftColumns.Add(_srcDesc);
				dataRightColumns.Add(_trgDesc);
			}
			else
			{
				//add the left-over space to the 'Code' columns
				_code.Width += CODE_COL_WIDTH_ADDITION;
				_trgCode.Width += CODE_COL_WIDTH_ADDITION;
			}

			// For labor taxes, 2 front columns, 2 source columns and 2 target columns give 6
			// columns in total.
			int total = dataFrontColumns.Count + dataLeftColumns.Count + dataRightColumns.Count;
			var columns = new SmartListColumn[total];
			int i = 0;
			foreach (SmartListColumn col in dataFrontColumns)
			{
				columns[i] = col;
				i++;
			}
			// A right border after the last front column and after the last source column
			// separates the three groups.
			AddColumnLine(columns[i - 1]);
			foreach (SmartListColumn col in dataLeftColumns)
			{
				columns[i] = col;
				i++;
			}
			AddColumnLine(columns[i - 1]);
			// The last column of each side has Almost_Flexible removed from its styles.
			RemoveFixedWidth(columns[i - 1]);
			foreach (SmartListColumn col in dataRightColumns)
			{
				columns[i] = col;
				i++;
			}
			RemoveFixedWidth(columns[i - 1]);
			this._list.Columns = columns;
		}
		
		/// <summary>
		/// List.Remove drops only the first Almost_Flexible entry, and the other styles keep their
		/// order.
		/// </summary>
		private static void RemoveFixedWidth(SmartListColumn col)
		{
			var columnStyles = new List<ColumnStyleEnum>(col.ColumnStyles);
			columnStyles.Remove(ColumnStyleEnum.Almost_Flexible);
			col.ColumnStyles = columnStyles.ToArray();
		}
		
		/// <summary>
		/// Appends RightLine after the existing styles in a new array one element longer and sets
		/// the border color to black.
		/// </summary>
		private static void AddColumnLine(SmartListColumn col)
		{
			int size = col.ColumnStyles.Length;
			col.ColumnBorderColor = System.Drawing.Color.Black;
			var newStyles = new ColumnStyleEnum[size + 1];
			for (int i = 0; i < size; i++)
			{
				newStyles[i] = col.ColumnStyles[i];
			}
			newStyles[size] = ColumnStyleEnum.RightLine;
			col.ColumnStyles = newStyles;
		}

		/// <summary>
		/// Shows a modal progress form that runs FillTable, then disposes it and sets _progForm to
		/// null, so the form exists only during the fill.
		/// </summary>
		protected void FillDataTable()
		{
			if (_progForm == null)
			{
				_progForm = new ProgressForm();
			}
			_progForm.Reset(RS.PL_COMP_MERGE_FILLING, FillTable);
			_progForm.ShowDialog(this);
			_progForm.Dispose();
			_progForm = null;
		}

		/// <summary>
		/// Loads one row per unmerged result. It reaches the list and the progress form only
		/// through Invoke, so it can run on a thread other than the one that owns them.
		/// </summary>
		private void FillTable()
		{
			this._list.Invoke(new MethodInvoker(this._list.Clear));

			PLCompareResultsBase comparedResults = GetCorrectResultsSet();

			// With no results set, the progress form is marked failed and closed, and the grid
			// stays empty.
			if (comparedResults == null)
			{
				//Something went wrong.
				if (this._progForm != null)
				{
					this._progForm.Invoke(new MethodInvoker(this._progForm.SetTaskFailed));
					this._progForm.Invoke(new MethodInvoker(this._progForm.Close));
				}
				return;
			}

			int numRes = comparedResults.NonMergedCount;
			int numTotal = comparedResults.Count;

			// Progress updates every 25 rows, or every numRes/100 rows when that is smaller, and
			// on every row when there are under 100 results. For example, 1000 results give 10,
			// 5000 give 25, and 50 give 1.
			int updateAmt = PROGRESS_BAR_UPDATE_AMOUNT;
			int t = numRes/100;
			if (t < updateAmt)
			{
				if (t == 0)
				{
					updateAmt = 1;
				}
				else
				{
					updateAmt = t;
				}
			}
			this._progForm.Invoke(new ChangeStepCallBack(this._progForm.ChangeStep), RS.PL_COMP_MERGE_FILLING_DATA, numRes);

			int numFilled = 0;
			// Walks all results, merged ones included, so i is the true index into the collection;
			// merged results get no row.
			for (int i = 0; i < numTotal; i++)
			{
				PLCompareResultBase pLCompareResult = comparedResults[i];
				if (pLCompareResult.Merged == false)
				{
					DataRow data = (DataRow)this._list.Invoke(new SmartListNewRowCallBack(this._list.NewRow));

					// Stores i rather than numFilled, so the key still addresses the collection
					// when rows are skipped.
					data[KEY_COLUMN] = i.ToString("d6");
					FillRowWithResult(pLCompareResult, data);
					this._list.Invoke(new SmartListAddRowCallBack(this._list.AddRow), data);
					numFilled++;
				}
				if (numFilled % updateAmt == 0)
				{
					this._progForm.Invoke(new StepToCallBack(this._progForm.StepTo), numFilled, numFilled, numRes);
				}
			}
			// The list's FillTable is called once, after every AddRow.
			this._list.Invoke(new MethodInvoker(this._list.FillTable));
			this._progForm.Invoke(new MethodInvoker(this._progForm.Close));
		}

		/// <summary>
		/// Returns the code cell's text, or an empty string when the cell was never set.
		/// </summary>
		protected string GetDescriptionText(DataRow selectedRow)
		{
			object codeObject = selectedRow[CODE_COLUMN];
			if (codeObject != DBNull.Value)
			{
				var code = (string) codeObject;
				return code;
			}
			return "";
		}

		/// <summary>
		/// Looks up the component on each side it exists in, leaving the other doc null, and opens
		/// a presenter-based info view. Whenever that window closes, the row is refilled from the
		/// same result so edited values show.
		/// </summary>
		private void DisplayLaborComponentEdit(DataRow row, PLCompareLaborComponentResult result)
		{
			LaborComponentDoc sourceDoc = null;
			LaborComponentDoc targetDoc = null;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Source.GetLaborComponent(result.Code, out sourceDoc);
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Target.GetLaborComponent(result.Code, out targetDoc);
			}

			var model = new LaborComponentInfoModel(_mergeInfo.Source, _mergeInfo.Target, sourceDoc, targetDoc);
			var presenter = new LaborComponentInfoPresenter(model, Xm8State.Translator, _mergeInfo.SourcePLName, _mergeInfo._targetPLName, result.Code);
			var editLaborWindow = new LaborComponentInfoView();
			presenter.WindowClosedEvent += (LaborComponentInfoModel closedModel) =>
			                               FillRowWithResult(result, row);
			editLaborWindow.Initialize(presenter);
			editLaborWindow.SetOwner(this);
			editLaborWindow.ShowDialog();
		}

		/// <summary>
		/// The row is refilled only when the editor closes with OK.
		/// </summary>
		private void DisplayMatComponentEdit(DataRow row, PLCompareMaterialComponentResult result)
		{
			MaterialComponentDoc sourceDoc = null;
			MaterialComponentDoc targetDoc = null;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Source.GetMaterialComponent(result.Code, out sourceDoc);
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Target.GetMaterialComponent(result.Code, out targetDoc);
			}
			using (var frm = new CmpMatEquEdit())
			{
				frm.Initialize(_mergeInfo.SourcePLName, _mergeInfo.TargetPLName, result.Code, sourceDoc, targetDoc, Xm8State);
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					FillRowWithResult(result, row);
				}
			}
		}

		/// <summary>
		/// Works like the material editor, using equipment docs, and refills the row only on OK.
		/// </summary>
		private void DisplayEquComponentEdit(DataRow row, PLCompareEquipmentComponentResult result)
		{
			EquipmentComponentDoc sourceDoc = null;
			EquipmentComponentDoc targetDoc = null;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Source.GetEquipmentComponent(result.Code, out sourceDoc);
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Target.GetEquipmentComponent(result.Code, out targetDoc);
			}

			using (var frm = new CmpMatEquEdit())
			{
				frm.Initialize(_mergeInfo.SourcePLName, _mergeInfo.TargetPLName, result.Code, sourceDoc, targetDoc, Xm8State);
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					FillRowWithResult(result, row);
				}
			}
		}

		/// <summary>
		/// The key, category and selection come from whichever item result is present. act stays
		/// null for plain items and is passed to the editor that way.
		/// </summary>
		private void DisplayItemEdit(DataRow row, PLCompareItemCombinedResult res)
		{
			ItemDoc sourceDoc = null;
			ItemDoc targetDoc = null;
			string idx;
			string cat;
			string sel;
			string act;
			if (res.ItemResult != null)
			{
				PLCompareItemResult result = res.ItemResult;
				idx = result.Key;
				cat = result.Cat;
				sel = result.Sel;
				act = null;
			}
			else
			{
				PLCompareItemActResult result = res.ItemActResult;
				idx = result.Key;
				cat = result.Cat;
				sel = result.Sel;
				act = result.Act;
			}
			if (res.ExistsIn == PLCompareExistsIn.Source || res.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Source.GetItem(cat, sel, out sourceDoc);
			}
			if (res.ExistsIn == PLCompareExistsIn.Target || res.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Target.GetItem(cat, sel, out targetDoc);
			}
			using (var frm = new ItemEditForm())
			{
				frm.Initialize(_mergeInfo, idx, act, sourceDoc, targetDoc, Xm8State);
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					FillRowWithResult(res, row);
				}
			}
		}

		/// <summary>
		/// Works like the labor component editor: it opens a presenter-based view and refills the
		/// row each time the window closes.
		/// </summary>
		private void DisplayLaborMinimumEdit([NotNull] DataRow row, [NotNull] PLCompareLaborMinimumResult result)
		{
			PlMinimumDoc sourceDoc = null;
			PlMinimumDoc targetDoc = null;
			if (result.ExistsIn == PLCompareExistsIn.Source || result.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Source.GetLaborMinGroupByKey(result.Key, out sourceDoc);
			}
			if (result.ExistsIn == PLCompareExistsIn.Target || result.ExistsIn == PLCompareExistsIn.Both)
			{
				_mergeInfo.Target.GetLaborMinGroupByKey(result.Key, out targetDoc);
			}
			var model = new LaborMinimumInfoModel(_mergeInfo.Source, _mergeInfo.Target, sourceDoc, targetDoc);
			var presenter = new LaborMinimumInfoPresenter(model, Xm8State.Translator, _mergeInfo.SourcePLName, _mergeInfo._targetPLName, result.Key);
			var frm = new LaborMinimumInfoView();
			presenter.WindowClosedEvent += (closedModel) => FillRowWithResult(result, row);
			frm.Initialize(presenter);
			frm.SetOwner(this);
			frm.ShowDialog();
		}

		/// <summary>
		/// Maps the item type to its results collection. FillTable, the merge handler and the info
		/// handler all index the returned set with the PosCol key, so they must all get the same
		/// set.
		/// </summary>
		protected PLCompareResultsBase GetCorrectResultsSet()
		{
			switch (_mergeItemType)
			{
				case MergeItemType.LaborTaxes:
					return _mergeInfo.CompareBurdenResults.LaborBurdenResults;
				case MergeItemType.WorkersComp:
					return _mergeInfo.CompareBurdenResults.WorkersCompResults;
				case MergeItemType.FringeBenefits:
					return _mergeInfo.CompareBurdenResults.FringeBenefitsResults;
				case MergeItemType.GeneralLiability:
					return _mergeInfo.CompareBurdenResults.GeneralLiabilityResults;
				case MergeItemType.LaborComponent:
					return _mergeInfo.CompareComponentResults.LaborComponentResults;
				case MergeItemType.MaterialComponent:
					return _mergeInfo.CompareComponentResults.MaterialComponentResults;
				case MergeItemType.EquipmentComponent:
					return _mergeInfo.CompareComponentResults.EquipmentComponentResults;
				case MergeItemType.LaborSupEv:
					return _mergeInfo.CompareSupEvResults.LaborSupportingEventResults;
				case MergeItemType.MaterialSupEv:
					return _mergeInfo.CompareSupEvResults.MaterialSupportingEventResults;
				case MergeItemType.EquipmentSupEv:
					return _mergeInfo.CompareSupEvResults.EquipmentSupportingEventResults;
				case MergeItemType.Items:
					return _mergeInfo.CompareItemResults.ItemCombinedResults;
				default:
					return _mergeInfo.CompareLaborMinimumResults.LabMinResults;
			}
		}

		/// <summary>
		/// Picks a report preset for the current type and shows it as a preview. Items first ask
		/// the user for detail or summary and for print or preview. Cancelling that choice, or
		/// reaching the default type, produces no report.
		/// </summary>
		void _mergeDialog_PrintButtonClicked(object sender, EventArgs e)
		{
			bool okToPrint = true;
			bool print = false;
			string presetName = null;

			switch (_mergeItemType)
			{
				case MergeItemType.LaborComponent:
					presetName = "PRICE_LIST_CM_LAB_COMPONENT";
					break;

				case MergeItemType.MaterialComponent:
					presetName = "PRICE_LIST_CM_MAT_COMPONENT";
					break;

				case MergeItemType.EquipmentComponent:
					presetName = "PRICE_LIST_CM_EQU_COMPONENT";
					break;

				case MergeItemType.Items:
					using (var selector = new ItemReportSelection())
					{
						if (selector.ShowDialog(this) == DialogResult.OK)
						{
							print = selector.IsPrint;
							presetName = selector.DoDetail ? "PRICE_LIST_CM_ITEM_DETAIL" : "PRICE_LIST_CM_ITEM";
						}
						else
						{
							okToPrint = false;
						}
					}
					break;

				case MergeItemType.LaborTaxes:
					presetName = "PL_CM_LABOR_BURDEN";
					break;

				case MergeItemType.WorkersComp:
					presetName = "PL_CM_WORKERS_COMP";
					break;

				case MergeItemType.FringeBenefits:
					presetName = "PL_CM_FRINGE_BENEFITS";
					break;

				case MergeItemType.GeneralLiability:
					presetName = "PL_CM_GENERAL_LIABILITY";
					break;

				case MergeItemType.LaborSupEv:
					presetName = "PL_CM_LABOR_SPT_EVENTS";
					break;

				case MergeItemType.MaterialSupEv:
					presetName = "PL_CM_MAT_SPT_EVENTS";
					break;

				case MergeItemType.EquipmentSupEv:
					presetName = "PL_CM_EQUIP_SPT_EVENTS";
					break;

				default:
					okToPrint = false;
					break;
			}

			if (okToPrint)
			{
				// The report is given the merge context and translator; the grid's rows are not
				// passed to it.
				var ab = new PLCompareAB(_mergeInfo, Xm8State.Translator);
				PrintLibUI.GenerateReport(Xm8State, presetName, ab, print ? PrintFormat.Print : PrintFormat.Preview, this, "", true, false, null);
			}
		}
	}
}
