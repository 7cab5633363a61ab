/*
 * Shows the component list grid for a ComponentListPresenter and carries out the presenter's UI
 * requests. Initialize subscribes to the presenter's events before storing it as DataContext and
 * calling Initialized, so the handlers are in place before the presenter starts. The events cover
 * the component dialog, getting and setting the column layout, Excel export and yes/no questions.
 * Column layout is saved and restored through two mappings between grid column UniqueNames and
 * ComponentListColumns ids. Double-clicking a data cell hands the row to the presenter.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Core.Sys;
using Core.UI;
using Core.UI.Extended;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.UI.Global;
using Ixrerio.UI.Proj;


namespace Ixrerio.UI.EWD
{
	// Interaction logic for ComponentListView.xaml
	public partial class ComponentListView : ControlBase, IViewControl<ComponentListPresenter, ComponentListModel>
	{
		#region Private Fields

		/// <summary>
		/// Set by Initialize; the handlers below rely on it having run.
		/// </summary>
		private ComponentListPresenter _presenter;

		#endregion

		#region Constructors

		public ComponentListView()
		{
			InitializeComponent();
			// The final true also delivers events already marked handled, so the grid's own cell
			// handling cannot swallow the double click.
			_mainGrid.AddHandler(GridViewCellBase.CellDoubleClickEvent,
				new EventHandler<RadRoutedEventArgs>(_mainGrid_CellDoubleClick), true);

		}

		#endregion

		#region Interface Implementations

		public void Initialize(ComponentListPresenter presenter)
		{
			presenter.ShowComponentDialog += ShowComponentDialog;
			presenter.SetColumnAttributes += SetColumnAttributes;
			presenter.GetColumnAttributes += GetColumnAttributes;
			presenter.SendDataToExcel += SendToExcel;
			// The question is shown owned by this view, and the presenter's callback receives the
			// answer.
			presenter.ShowYesNo += delegate(string questionmessage, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed callback)
			                       	{
			                       		MessageBoxNew.YesNoQuestion(this, questionmessage, callback);
			                       	};
			
			_presenter = presenter;

			DataContext = _presenter;
			presenter.Initialized();
		}

		#endregion

		#region Private Methods

		private void ShowComponentDialog(ComponentDialogPresenter cmpDlgP)
		{
		    var dlg = new ComponentDialogView();
            dlg.Initialize(cmpDlgP);
            // The owner is set before ShowDialog, which blocks until the dialog closes.
            dlg.SetOwner(this);
		    dlg.ShowDialog();
		}

		private void SendToExcel()
		{
			SLGridUtils.SendToExcel(_mainGrid, false, null, null);
		}

		private List<ColumnAttributes> GetColumnAttributes()
		{
			return Xm8GridControlUtil.GetColumnAttributes(_mainGrid, GetColID);
		}

		/// <summary>
		/// Maps a column's UniqueName to its ComponentListColumns id. Any unlisted name, for
		/// example "Notes", yields int.MinValue instead of a real id.
		/// </summary>
		private static int GetColID(GridViewColumn column)
		{
			switch (column.UniqueName)
			{
				case "Code":
					return (int) ComponentListPresenter.ComponentListColumns.CODE;
				case "ContractorSupplied":
					return (int) ComponentListPresenter.ComponentListColumns.CS;
				case "Description":
					return (int) ComponentListPresenter.ComponentListColumns.DESC;
				case "Quantity":
					return (int) ComponentListPresenter.ComponentListColumns.QTY;
				case "TaxStatus":
					return (int) ComponentListPresenter.ComponentListColumns.TAX_STATUS;
				case "TotalStr":
					return (int) ComponentListPresenter.ComponentListColumns.TOTAL_STR;
				case "Unit":
					return (int) ComponentListPresenter.ComponentListColumns.UNIT;
				case "UnitPrice":
					return (int) ComponentListPresenter.ComponentListColumns.UNIT_PRICE;
				default:
					return int.MinValue;
			}
		}

		private void SetColumnAttributes(List<ColumnAttributes> columnAttributeses)
		{
			Xm8GridControlUtil.SetColumnAttributes(columnAttributeses, GetColumn);
		}

		/// <summary>
		/// Inverse of GetColID. Both methods must list the same names, or a saved column is not
		/// found again. An id with no case returns null.
		/// </summary>
		private GridViewColumn GetColumn(int colID)
		{
			var columns = _mainGrid.Columns;
			switch ((ComponentListPresenter.ComponentListColumns) colID)
			{
				case ComponentListPresenter.ComponentListColumns.CODE:
					return columns["Code"];
				case ComponentListPresenter.ComponentListColumns.CS:
					return columns["ContractorSupplied"];
				case ComponentListPresenter.ComponentListColumns.DESC:
					return columns["Description"];
				case ComponentListPresenter.ComponentListColumns.QTY:
					return columns["Quantity"];
				case ComponentListPresenter.ComponentListColumns.TAX_STATUS:
					return columns["TaxStatus"];
				case ComponentListPresenter.ComponentListColumns.TOTAL_STR:
					return columns["TotalStr"];
				case ComponentListPresenter.ComponentListColumns.UNIT:
					return columns["Unit"];
				case ComponentListPresenter.ComponentListColumns.UNIT_PRICE:
					return columns["UnitPrice"];
			}

			return null;
		}

		#endregion

		#region Event Handlers

		private void _mainGrid_CellDoubleClick(object sender, RadRoutedEventArgs e)
		{
			//Ignore double clicks on the Header or other cells
			var gridViewCell = e.OriginalSource as GridViewCellBase;
			if (gridViewCell == null) return;
			

			//Special case - if clicked on the UnitPrice cell - ewd allow switching to current radio menu item
			// as the single click on it will trigger the dropdown on it in the editor template
			// so that user can actually edit its text
			if ("UnitPrice" == gridViewCell.Column.UniqueName && _presenter.ReadOnly == false)
				return;


			// Ok, we double clicked a component row, so let the presenter open it
			var gridRow = gridViewCell.ParentRow.Item as ComponentListGridRow;
			_presenter.RowDoubleClicked(gridRow);
			// Marking the event handled stops it travelling further once the row has been passed
			// on.
			e.Handled = true;
		}

		private void SendToExcelMenuItem_OnClick(object sender, RadRoutedEventArgs e)
		{
			// The menu item defers to the presenter; the grid itself is exported by SendToExcel,
			// which runs when the presenter raises SendDataToExcel.
			_presenter.SendToExcel();
		}

		#endregion
	}
}
