/*
 * Presents an estimate's sales taxes as an ordered, editable grid and writes the edited rows back
 * into a sales-taxes document. GetData turns each stored tax into an EstimateSalesTaxSmartListRow
 * with display text from the state's translator. Add, delete and up/down keep each row's 1-based
 * Order equal to its position in ListData. GetCurrentSalesTaxes translates the display text back
 * when the caller wants the result.
 */
using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjPLShared.Model
{
	public class EstimateSalesTaxSmartListModel : SmartListModel
	{
        /// <summary>
        /// In read-only mode every button and menu option is removed. Otherwise the standard edit,
        /// open, OK, cancel, options and view buttons give way to Up and Down reorder buttons.
        /// Columns must be defined before GetData fills the rows.
        /// </summary>
        public EstimateSalesTaxSmartListModel(Busi.EstimateData.EstData estData, bool readOnly)
		{
            _estData = estData;
            _state = _estData.Xm8State;
            _salesTaxes = new SalesTaxesDoc(_estData.Prm.SalesTaxes);

            ShowSearchPanel = false;
            ShowComboBox = false;
            ShowRemotePanel = false;
            ShowGroupPanel = false;
            ShowRowIndicator = false;
            ShowSmartComboBox = false;
            ShowSmartListTextInSmartComboBox = false;

			ButtonListDockingSide = ButtonListDockSide.Right;
			if (readOnly)
			{
				ButtonList.ButtonList.Clear();
				OptionsMenu.Clear();
			}
			else
			{
                var buttonsToRemove = new List<ButtonController>() { EditButton, OpenButton, OkButton, CancelButton, OptionsButton, ViewButton };
				RemoveButtons(buttonsToRemove);

				ButtonList.CreateButton(
					new ButtonController(true, RS.UP_BUTTON, OnUp) {AllowDoubleClick = true});
				ButtonList.CreateButton(
					new ButtonController(true, RS.DOWN, OnDown) {AllowDoubleClick = true});

                var menuItemsToRemove = new List<ContextMenuController>() { CopyMni, CountMni, CutMni, PasteMni, RefreshMni };
				RemoveOptions(menuItemsToRemove);
			}

			SetColumns();
			GetData(RefreshList);

            DeleteKeyEnabled = !readOnly;
		}

		public event Action<SmartListRow> CurrentItemChanged;

        private Ixrerio.Interface.ITables.IXm8State _state;
        private Busi.EstimateData.EstData _estData;
        private SalesTaxesDoc _salesTaxes;

		/// <summary>
		/// Every assignment, including null, notifies CurrentItemChanged subscribers after the base
		/// selection changes.
		/// </summary>
		public override SmartListRow CurrentItem
		{
			get { return base.CurrentItem; }
			set
			{
				base.CurrentItem = value;
				OnCurrentItemChanged();
			}
		}

		/// <summary>
		/// Walks the document with GetFirst/GetNext and converts stored type and base values to
		/// display text. An empty document adds no rows and leaves the selection unchanged;
		/// otherwise the first row becomes current.
		/// </summary>
		protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
		{
			SalesTaxDoc salesTax;
			var i = 0;
			var taxType = string.Empty;
			var baseDisplay = string.Empty;

			if (_salesTaxes.GetFirst(out salesTax))
			{
				do
				{
					// Order is 1-based and follows document order, so three taxes get 1, 2 and 3.
					i++;
					taxType = _state.Translator.SalesTaxDescToDisplay(salesTax.Type);
					baseDisplay = _state.Translator.SalesTaxBaseToDisplay(salesTax.Base);
					var st = new SalesTax(i, taxType, salesTax.Type, baseDisplay, salesTax.Rate, salesTax.Result, (int) salesTax.TaxOP, 
						(int) salesTax.TaxJob, (int) salesTax.ItemsToTax, 0);
					var item = new EstimateSalesTaxSmartListRow(st);
                    item.Exceptions = salesTax.Exceptions;
					item.ItemsList = salesTax.ItemListContents;
					ListData.Add(item);
				} while (_salesTaxes.GetNext(ref salesTax));
				CurrentItem = ListData[0];
			}
		}

		/// <summary>
		/// The new row's Order is ListData.Count + 1, so it goes to the end of the sequence.
		/// </summary>
		protected override void OnAdd()
		{
			var newItem = CreateNewEstimateSalesTaxRow();
			ListData.Add(newItem);
			CurrentItem = newItem;
			if (ListData.Count > 0)
			{
				DeleteButton.IsEnabled = true;
			}

			OnCurrentItemChanged();
		}

		/// <summary>
		/// Surviving rows are renumbered 1..n in list order, so deleting the middle of A(1), B(2),
		/// C(3) leaves A(1), C(2).
		/// </summary>
		protected override void OnDelete(List<SmartListRow> rows)
		{
			foreach (var row in rows)
			{
				ListData.Remove(row);
			}
			var i = 1;
			foreach (var smartListRow in ListData)
			{
				var row = (EstimateSalesTaxSmartListRow) smartListRow;
				row.Order = i++;
			}
			// With two or more rows left, the last row is selected; otherwise the selection is set
			// to null.
			if (ListData.Count > 1)
			{
				var lastIndex = ListData.Count - 1;
				CurrentItem = ListData[lastIndex];
			}
			else
			{
				CurrentItem = null;
			}
		}

		/// <summary>
		/// True when no two rows share a Name, so [VAT, City, VAT] gives 3 rows but 2 distinct
		/// names and returns false. An empty list returns true.
		/// </summary>
		public bool HasDistinctItems
		{
			get
			{
                return ListData.Count == ListData.Select(item => ((EstimateSalesTaxSmartListRow) item).Name).Distinct().Count();
			}
		}

		/// <summary>
		/// Clears and refills the same document instance held by this model, in list order, so the
		/// returned object is the model's own field.
		/// </summary>
		public SalesTaxesDoc GetCurrentSalesTaxes()
		{
			_salesTaxes.RemoveAll();
			var count = ListData.Count;

			for (var i = 0; i < count; i++)
			{
				var listRow = (EstimateSalesTaxSmartListRow) ListData[i];
				var salesTax = new SalesTaxDoc();
				salesTax.Type = _state.Translator.SalesTaxDescFromDisplay(listRow.Name);
				salesTax.Rate = listRow.Rate;
				salesTax.Base = _state.Translator.SalesTaxBaseFromDisplay(listRow.Base);
				salesTax.TaxOP = (SalesTaxDoc.TaxOPType) listRow.TaxType;
				salesTax.Result = listRow.Result;
				salesTax.TaxJob = (SalesTaxDoc.TaxJobType) listRow.JobType;
				// Only one of the two scoping options is written back: exceptions when the
				// taxable-defaults price list is in use, otherwise items-to-tax and the item list.
				if (_estData.Prm.UsingTaxableDefaultsPricelist)
				{
					salesTax.Exceptions = listRow.Exceptions;
				}
				else
				{
					salesTax.ItemsToTax = (SalesTaxDoc.ItemsToTaxType) listRow.ItemsToTax;
					salesTax.ItemListContents = listRow.ItemsList;
				}
				_salesTaxes.Add(null, salesTax);
			}

			return _salesTaxes;
		}

		/// <summary>
		/// Column keys must match the constants that EstimateSalesTaxSmartListRow.GetColVal
		/// recognises, or reading a cell throws.
		/// </summary>
		private void SetColumns()
		{
			ColumnsList.Add(new SmartListColumn("Name", Ixrerio.Data.Res.RS.TYPE, typeof(string), false, false, false, false, 
				true, true) {Width = 150});

			ColumnsList.Add(new SmartListColumn("Base", Ixrerio.Data.Res.RS.PL_UI_BASE, typeof(string), false, false, false, false, 
				true, true) {Width = 100});

			ColumnsList.Add(new SmartListColumn("Rate", Ixrerio.Data.Res.RS.TAX_RATE_PCT, typeof(double), false, false, false, false, 
				true, true) {Width = 75});

			// The overhead-and-profit column appears only when the estimate has a non-zero addon
			// or the zero-addons feature is available.
			if (!_estData.IsAddonsAllZero() || _state.IsAvailable(Core.Interface.ITables.AvailableEnum.SalesTaxWithZeroAddons))
			{
				ColumnsList.Add(new SmartListColumn("OverHeadAndProfit", Ixrerio.Data.Res.RS.REPRICE_ATTR_OP, typeof(string), false, false,
					false, false, true, true) {Width = 75});
			}

			ColumnsList.Add(new SmartListColumn("JobType", Ixrerio.Data.Res.RS.PLC_CH_JOB_TYPE, typeof(string), false, 
				false, false, false, true, true));
		}

		/// <summary>
		/// Moves the current row one place by setting its Order to the target slot. The target must
		/// lie in 1..Count, so the first row cannot go up and the last cannot go down.
		/// </summary>
		private void ChangeTaxOrder(bool up)
		{
			var item = (EstimateSalesTaxSmartListRow) CurrentItem;
			if (CurrentItem == null)
			{
				return;
			}

			int toIndex = item.Order + (up ? -1 : +1);

			if (toIndex < 1 || toIndex > ListData.Count)
			{
				return;
			}

			item.Order = toIndex;
			SwapEstimateSalesTaxes();
			CurrentItem = item;
		}

		/// <summary>
		/// After ChangeTaxOrder, two neighbours share an Order; the first such pair is swapped and
		/// renumbered to their positions. Example: A(1), B(2), C(3), with C moved up, gives C.Order
		/// = 2, so B(2) and C(2) at index 1 swap to A(1), C(2), B(3).
		/// </summary>
		private void SwapEstimateSalesTaxes()
		{
			for (var i = 0; i < ListData.Count - 1; i++)
			{
				if (((EstimateSalesTaxSmartListRow) ListData[i]).Order ==
				    ((EstimateSalesTaxSmartListRow) ListData[i + 1]).Order)
				{
					var tempLineItem = ListData[i];
					ListData[i] = ListData[i + 1];
					ListData[i + 1] = tempLineItem;

					((EstimateSalesTaxSmartListRow) ListData[i]).Order = i + 1;
					((EstimateSalesTaxSmartListRow) ListData[i + 1]).Order = i + 2;
					break;
				}
			}
		}

		protected override void OnUp()
		{
			ChangeTaxOrder(true);
		}

		protected override void OnDown()
		{
			ChangeTaxOrder(false);
		}

        /// <summary>
        /// Builds a row for a default-named tax with the other SalesTaxDoc defaults; it is not
        /// written to the document until GetCurrentSalesTaxes runs.
        /// </summary>
        private EstimateSalesTaxSmartListRow CreateNewEstimateSalesTaxRow()
        {
            var salesTaxDoc = new SalesTaxDoc() { Type = Ixrerio.Data.Res.RS.PROJPLSHARED_UI_DEF_SALES_TAX_NAME };
            var salesTax = new SalesTax(ListData.Count + 1, salesTaxDoc.Type, _state.Translator.SalesTaxDescToDisplay(salesTaxDoc.Type),
                _state.Translator.SalesTaxBaseToDisplay(salesTaxDoc.Base), salesTaxDoc.Rate, salesTaxDoc.Result, (int)salesTaxDoc.TaxOP,
                (int)salesTaxDoc.TaxJob, (int)salesTaxDoc.ItemsToTax, 0);

            return new EstimateSalesTaxSmartListRow(salesTax) { ItemsList = salesTaxDoc.ItemListContents, Exceptions = salesTaxDoc.Exceptions };
        }

		private void OnCurrentItemChanged()
		{
			// Copying the delegate first means the null check and the call use the same subscriber
			// list.
			var handler = CurrentItemChanged;
			if (handler != null)
            {
				handler(CurrentItem);
            }
		}
	}
}
