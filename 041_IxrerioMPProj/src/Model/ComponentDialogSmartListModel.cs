/*
 * Provides the grid behind the component dialog: six columns, a hidden integer key and five
 * display columns of cat, sel, act, desc and qty. Reload turns each SummaryInfo in SummaryList
 * into a row of display strings through the estimate's Translator, then hands the rows to the base
 * class with RefreshList. Each row stores its cells as fields, reports edits by column name and
 * answers GetColVal by those same names. So the column constants in ComponentDialogSLRow must
 * match the names used when the columns are created.
 */
namespace Ixrerio.MP.Proj.Model
{

    using System.Collections.Generic;
    using Core.Data;
    using Core.MP.Model;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.ProjDoc;



    public class ComponentDialogSmartListModel : SmartListModel
	{
		internal SmartListColumn KeyColumn { get; private set; }
		internal SmartListColumn CatColumn { get; private set; }
		internal SmartListColumn SelColumn { get; private set; }
		internal SmartListColumn ActColumn { get; private set; }
		internal SmartListColumn DescColumn { get; private set; }
		internal SmartListColumn QtyColumn { get; private set; }

		private EstData EstData { get; set; }

		internal IList<ComponentDialogModel.SummaryInfo> SummaryList { get; set; }
		
		public ComponentDialogSmartListModel(EstData estData, SmartListIDEnum id)
			: base(id)
		{
			ShowButtonsPanel = false;
			DeleteKeyEnabled = false;

			EstData = estData;
			ConfigureColumns();
			// Starts as an empty list, so a Reload before the dialog assigns its list produces no
			// rows.
			SummaryList = new List<ComponentDialogModel.SummaryInfo>();
		}

		private void ConfigureColumns()
		{
			// Key column: an int, sortable and resizable, but hidden, read-only and not groupable
			// or filterable. It only identifies rows.
			KeyColumn = new SmartListColumn(ComponentDialogSLRow.KEY_COL,
											 "", typeof(int), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: false, isReadOnly: true);

			CatColumn = new SmartListColumn(ComponentDialogSLRow.CAT_COL,
											RS.CMP_DLG_SL_CAT, typeof(string)) { Width = 45 };

			SelColumn = new SmartListColumn(ComponentDialogSLRow.SEL_COL,
											RS.CMP_DLG_SL_SEL, typeof(string)) { Width = 90 };

			ActColumn = new SmartListColumn(ComponentDialogSLRow.ACT_COL,
											RS.CMP_DLG_SL_ACT, typeof(string)) { Width = 40 };

			DescColumn = new SmartListColumn(ComponentDialogSLRow.DESC_COL,
											 RS.CMP_DLG_SL_DESC, typeof(string)) { Width = 255 };

			QtyColumn = new SmartListColumn(ComponentDialogSLRow.QTY_COL,
											RS.CMP_DLG_SL_QTY, typeof(string)) { Width = 60 };

			ColumnsList.Add(KeyColumn);
			ColumnsList.Add(CatColumn);
			ColumnsList.Add(SelColumn);
			ColumnsList.Add(ActColumn);
			ColumnsList.Add(DescColumn);
			ColumnsList.Add(QtyColumn);
		}

		private List<SmartListRow> LoadData()
		{
			var result = new List<SmartListRow>();
			for (int i = 0; i < SummaryList.Count; i++)
			{
				var entry = SummaryList[i];
				string actCode = "";
				string desc = "";
				string extendedQty = "";
				SumItemDoc sumItem = null;
				// If the summary item cannot be loaded, act, desc and qty stay blank. Cat and sel
				// still display from the codes held in the entry.
				if (EstData.Get(entry.SumID, out sumItem))
				{
					actCode = EstData.Translator.ActCodeToDisplay(sumItem.Act);
					desc = EstData.Translator.ItemDescToDisplay(sumItem.Cat, sumItem.Sel, sumItem.Desc);
					// "n2" uses the current culture; in en-US, 1234.5 shows as "1,234.50".
					extendedQty = entry.ExtendedQty.ToString("n2");
				}

				// The key is the entry's position in SummaryList, not its SumID, so keys run 0, 1,
				// 2 and so on for each reload.
				var row = new ComponentDialogSLRow( key: i,
													cat: EstData.Translator.CatCodeToDisplay(entry.CatCode),
													sel: EstData.Translator.SelCodeToDisplay(entry.CatCode, entry.SelCode),
													act: actCode,
													desc: desc,
													qty: extendedQty);
				result.Add(row);
			}
			return result;
		}

		public void Reload()
		{
			var list = LoadData();
			RefreshList(list);
		}
	}



	public class ComponentDialogSLRow : SmartListRow
	{
		public const string KEY_COL = "Key";
		public const string CAT_COL = "Cat";
		public const string SEL_COL = "Sel";
		public const string ACT_COL = "Act";
		public const string DESC_COL = "Desc";
		public const string QTY_COL = "Qty";

		/// <summary>
		/// One shared array across all rows, naming the key column as the only key.
		/// </summary>
		private static readonly string[] _keyColumns = new[] { KEY_COL };

		private int _key;
		private string _cat;
		private string _sel;
		private string _act;
		private string _desc;
		private string _qty;

		public ComponentDialogSLRow(int key, string cat, string sel, string act, string desc, string qty)
		{
			_key = key;
			_cat = cat;
			_sel = sel;
			_act = act;
			_desc = desc;
			_qty = qty;
		}

		public int Key
		{
			get { return _key; }
			set
			{
				// Each setter raises OnChange with the column name only when the value changes.
				if (value != _key)
				{
					_key = value;
					OnChange(KEY_COL);
				}
			}
		}

		public string Cat
		{
			get { return _cat; }
			set
			{
				if (value != _cat)
				{
					_cat = value;
					OnChange(CAT_COL);
				}
			}
		}

		public string Sel
		{
			get { return _sel; }
			set
			{
				if (value != _sel)
				{
					_sel = value;
					OnChange(SEL_COL);
				}
			}
		}

		public string Act
		{
			get { return _act; }
			set
			{
				if (value != _act)
				{
					_act = value;
					OnChange(ACT_COL);
				}
			}
		}

		public string Desc
		{
			get { return _desc; }
			set
			{
				if (value != _desc)
				{
					_desc = value;
					OnChange(DESC_COL);
				}
			}
		}

		public string Qty
		{
			get { return _qty; }
			set
			{
				if (value != _qty)
				{
					_qty = value;
					OnChange(QTY_COL);
				}
			}
		}

		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case KEY_COL: return Key;
				case CAT_COL: return Cat;
				case SEL_COL: return Sel;
				case ACT_COL: return Act;
				case DESC_COL: return Desc;
				case QTY_COL: return Qty;
				default:
					// Any name not listed above throws ArgumentException, so a new column needs a
					// case here.
					throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
	}
}
