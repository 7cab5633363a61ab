/*
 * Lists the components from the estimate price list data for selection and turns the chosen rows
 * into results. GetData reads the component data under the params' label filter and builds one
 * CmpRow per entry, sorted by display code. Two extra columns carry each row's division and real
 * code so OnOk and OnView can look the component up again. OnOk returns a single selection through
 * CatResults and adds a multiple selection to the transfer container in the params, and OnView
 * opens a read-only activity form for the first selected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Core.Data.Enums;
using Ixrerio.Busi.EDPL;
using Core.Interface.IDatabase;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using ComponentDoc = Ixrerio.Data.PLDoc.ComponentDoc;

namespace Ixrerio.MP.Proj.Model.CategorySL
{
	public sealed class CmpModel : CompSelModel
	{
		internal event SmartListModel.MessageDelegate WarningMessage;

		public delegate void ShowItemActivityFormDelegate(IXm8State xm8State, bool readOnly, TransferItemDoc trItemDoc, TransferItemActivityDoc trActDoc, PriceList pl, EDPL edPL);
		internal event ShowItemActivityFormDelegate ShowItemActivityForm;

		private SmartListColumn DivCol { get; set; }
		private SmartListColumn RealCodeCol { get; set; }

		public CmpModel(IXm8State xm8State, CategorySLParams param, string name, SLFlags flags, bool isDefaultSL)
			: base(xm8State, param, name, flags, isDefaultSL, SmartListIDEnum.XM8CategoryAllCmpID)
		{
			InitSmartList();
		}

		protected override void InitColumn()
		{
			base.InitColumn();

			// Carries the division so a row can be mapped back to its component.
			DivCol = new SmartListColumn(CmpRow.DIV_COL , "Division", typeof(string), false, false, false, true, false, true);
			DivCol.Width = 1;
			ColumnsList.Add(DivCol);

			RealCodeCol = new SmartListColumn(CmpRow.REAL_CODE_COL, "Real Code", typeof(string), false, false, false, true, false, true);
			RealCodeCol.Width = 1;
			ColumnsList.Add(RealCodeCol);
		}

		private void AddToTransferItem(string div, string cmpCode)
		{
			MaterialComponentDoc mCmpDoc;
			LaborComponentDoc lCmpDoc;
			EquipmentComponentDoc eCmpDoc;

			// Division codes M, L and E pick the material, labor or equipment lookup. Any other
			// code, or a code the price list doesn't find, adds nothing.
			switch (div)
			{
				case "M":
					if (Params._pl.GetMaterialComponent(cmpCode, out mCmpDoc))
						AddToTransferItem(mCmpDoc);
					break;

				case "L":
					if (Params._pl.GetLaborComponent(cmpCode, out lCmpDoc))
						AddToTransferItem(lCmpDoc);
					break;

				case "E":
					if (Params._pl.GetEquipmentComponent(cmpCode, out eCmpDoc))
						AddToTransferItem(eCmpDoc);
					break;	
			}
		}

		private void AddToTransferItem(ComponentDoc cmpDoc)
		{
			// The transfer container is created on first use and then reused for every later
			// component.
			if (Params._tr == null)
				Params._tr = new TransferContainerDoc();
			 
			TransferItemDoc itemDoc = TransferItemDoc.Create();
			itemDoc.GetFromComponent(Params._EDPL.ED.Xm8State, Params._EDPL.ED, Params._pl, Params._grpID, cmpDoc, ItemFlags.PLItem /* the full price-list item fill; 091 has no AddComponentItemToEST */, Params._EDPL.ED.IsTAM); 
			Params._tr.AddItem(itemDoc);
		}

		protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
		{

			List<CompItemData> dataList = Params._EDPL.GetComponentItemData(Params._filter, null);
			List<SmartListRow> rows = new List<SmartListRow>();

			string itemCode = null, catCode = null, unitDesc = null;
			string unit;
			foreach (CompItemData itemData in dataList)
			{
				unit = itemData.Unit;
				itemData.GetDispCodes(Xm8State.Translator, out itemCode, out catCode, out unitDesc);

				// The display code joins the item and category codes. The action column is always
				// "+", and the cost is formatted as currency with two decimals, so 12.5 shows as
				// $12.50 under a US culture.
				CmpRow newRow = new CmpRow(itemCode + catCode, unitDesc, Xm8State.Translator.UnitCodeToDisplay(unit), "+",
					itemData.UnitCost.ToString("c2"), itemData.Div, itemData.Code);
				rows.Add(newRow);
			}
			var sortedRows = from what in rows orderby ((CmpRow)what).Code select what;
			OnGetDataComplete(sortedRows);
		}

		protected override void OnOk()
		{
			List<SmartListRow> selRows = null;
			int selCount = 0;

			if (GetSelectedRows != null)
			{
				selRows = GetSelectedRows();
				selCount = selRows.Count;
			}

			// An empty selection clears earlier results and returns without closing.
			if (selRows == null || selCount == 0)
			{
				Params.CatResults.Clear();
				return;
			}

			// The marked categories are rebuilt from the selection and sorted; two components in
			// the same category add the same code twice.
			if (Params._markedCats != null)
			{
				Params._markedCats.Clear();
				string disp;
				foreach (CmpRow cmpRow in selRows)
				{
					// The display code here includes the item part as well as the category, so
					// only its category piece is marked.
					string dispCat, dispSel;
					Core.Data.Item.ExtractCodePieces(cmpRow.Code, out dispCat, out dispSel);
					disp = Xm8State.Translator.CatCodeFromDisplay(dispCat);
					Params._markedCats.Add(disp);
				}
				Params._markedCats.Sort();
			}

			string itemCode, catCode;
			CategoryResult catResult;

			foreach (CmpRow cmpRow in selRows)
			{
				// Several rows go into the transfer container and leave CatResults untouched. A
				// single row becomes one CategoryResult holding the first code piece converted
				// back from display, plus its division and real code.
				if (selCount > 1)
				{
					AddToTransferItem(cmpRow.Div, cmpRow.RealCode);
				}
				else
				{
					string dispCode = cmpRow.Code;
					Core.Data.Item.ExtractCodePieces(dispCode, out itemCode, out catCode);
					catResult = new CategoryResult();
					catResult.CatResult = Xm8State.Translator.CatCodeFromDisplay(itemCode);
					catResult.DivResult = cmpRow.Div;
					catResult.CmpResult = cmpRow.RealCode;

					Params.CatResults.Add(catResult);
				}
			}
			Close(Result.OK);
		}

		protected override void OnView()
		{
			List<SmartListRow> selRows;

			if (this.GetSelectedRows != null)
			{
				selRows = this.GetSelectedRows();
				if ((selRows != null) && (selRows.Count > 0))
				{
					CmpRow cmpRow = selRows[0] as CmpRow;
					if (cmpRow != null)
					{
						ComponentDoc cmpDoc;
						// The component is found again by division and real code; if that fails, a
						// warning is shown and no form opens.
						if (!this.Params._pl.GetComponent(cmpRow.Div, cmpRow.RealCode, out cmpDoc))
						{
							WarningMessage(RS.EWD2_UNABLE_TO_EDIT_ITEM);
							return;
						}

						// Built the same way as for OK but not added to Params._tr; only the form
						// sees it, opened read-only with the item's first activity.
						TransferItemDoc itemDoc = TransferItemDoc.Create();
						itemDoc.GetFromComponent(Xm8State, Params._EDPL.ED, Params._pl, Params._grpID, cmpDoc, ItemFlags.PLItem /* the full price-list item fill; 091 has no AddComponentItemToEST */, Params._EDPL.ED.IsTAM);

						TransferItemActivityDoc actDoc;
						itemDoc.ItemActivities.GetFirst(out actDoc);

						if (this.ShowItemActivityForm != null)
							ShowItemActivityForm(Xm8State, true, itemDoc, actDoc, Params._pl, Params._EDPL);
					}
				}
			}
		}
	}
}
