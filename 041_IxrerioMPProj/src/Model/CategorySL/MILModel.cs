/*
 * Shows the MIL category list and stores a single chosen category as a CategoryDoc in the params.
 * The list is always read-only, with most buttons and edit menu items removed. Rows come through a
 * callback from the estimate price list data, and SmartlistMadeVisible refetches them and clears
 * the selection each time the list is shown. OnOk and OnCancel report through CloseForm, which
 * CategorySLModel routes to its own result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;



namespace Ixrerio.MP.Proj.Model.CategorySL
{
	public class MILModel : CategoryModel
	{
		internal event CategorySLModel.CloseFormDelegate CloseForm;

		public MILModel(IXm8State xm8State, CategorySLParams param, string name, SLFlags flags, bool allowAddingToPL, bool isDefaultSL) :
			base(xm8State, param, name, allowAddingToPL, isDefaultSL)
		{
			InitSmartList(flags);
		}

		private void InitSmartList(SLFlags flags)
		{
			InitColumn();

			ShowGroupPanel = false;
			ShowSearchPanel = true;
			ShowComboBox = false;

			ShowButtonsPanel = true;
			ButtonListDockingSide = ButtonListDockSide.Bottom;

			RemoveButtons(new List<ButtonController>() { DeleteButton, EditButton, AddButton, ViewButton, OpenButton });
			RemoveOptions(new List<ContextMenuController>() { CutMni, CopyMni, PasteMni, DuplicateMni });
			RemoveSeparator(((Core.Sys.BaseController)this.SendToMni).Name);

			Flags |= flags | SLFlags.SL_READ_ONLY;  // for now don't allow editing USR.
		}

		public void SmartlistMadeVisible()
		{
			SetData();
			SelectedKeys = null;
		}

		private void SetData()
		{
			GetData(RefreshList<SmartListRow>);
		}

		private void Close(Result result)
		{
			if (CloseForm != null)
				CloseForm(result);
		}

		protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
		{

			// Only the first inner list of the callback's result is shown. When the outer list is
			// empty, OnGetDataComplete is never called, so the list isn't refreshed. A zero MIL
			// group count clears _selIsMIL.
			Params._EDPL.GetXactContentsCatList(
				(List<List<XactContentsCatDesc>> xcCatDescListList, int milGroupCount) =>
				{
					if (milGroupCount == 0)
					{
						Params._selIsMIL = false;
					}
					if (xcCatDescListList.Count > 0)  // for now don't use sortOrder.
					{
						List<XactContentsCatDesc> xcCatDescList = xcCatDescListList[0];
						List<SmartListRow> rows = new List<SmartListRow>();

						string catCode, catDesc;
						foreach (XactContentsCatDesc xcCatDesc in xcCatDescList)
						{
							// With _hideUSR set, the entry whose code equals
							// MiscStrings.MILCategoryCode is skipped.
							if (Params._hideUSR && xcCatDesc.Code == MiscStrings.MILCategoryCode)
								continue;
							catCode = this.Xm8State.Translator.CatCodeToDisplay(xcCatDesc.Code);
							catDesc = this.Xm8State.Translator.CatDescToDisplay(xcCatDesc.Code, xcCatDesc.Desc);

							rows.Add(new CategoryRow(catCode, catDesc));
						}

						var sortedRows = from display in rows orderby ((CategoryRow)display).Code select display;
						OnGetDataComplete(sortedRows);
					}
				}
			);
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

			// No selection clears both CatResults and _milCat but still closes with OK.
			if ((selRows == null) || (selCount == 0))
			{
				Params.CatResults.Clear();
				Params._milCat = null;
			}
			else
			{
				// More than one row, or a row that isn't a CategoryRow, leaves the params
				// unchanged.
				if (selCount == 1)
				{
					CategoryRow catRow = selRows[0] as CategoryRow;
					if (catRow != null)
					{
						CategoryDoc milDoc = new CategoryDoc();
						string desc = this.Xm8State.Translator.CatCodeFromDisplay(catRow.Code);
						milDoc.Code = desc;
						milDoc.Desc = this.Xm8State.Translator.CatDescFromDisplay(desc, catRow.Desc);
						milDoc.FromMIL = true;

						// A list whose name contains "contents" in any letter case marks the
						// category as contents, with MatDist 100 and OPable off.
						if (this.Name.ToLower().IndexOf("contents") >= 0)
						{
							milDoc.MatDist = 100;
							milDoc.OPable = false;
							milDoc.IsContents = true;
						}

						Params._milCat = milDoc;
					}
				}
			}

			Close(Result.OK);
		}

		protected override void OnCancel()
		{
			Close(Result.Cancel);
		}
	}
}
