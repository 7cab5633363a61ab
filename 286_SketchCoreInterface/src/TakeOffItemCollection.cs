/*
 * Holds take-off items as a List<TakeOffItem> and adds three operations. It merges matching items
 * by summing their quantities, sorts by a chain of column names through a private comparer, and
 * writes the items as one XML-style string. Collate and sort both change the list itself, and
 * ToString reads whatever order is left.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Sketch.CoreInterface
{
	public class TakeOffItemCollection : List<TakeOffItem>
	{
		private class TakeOffItemComparer : IComparer<TakeOffItem>
		{
			private string[] _columns;// names of the columns to sort with.
			public TakeOffItemComparer(string[] columns)
			{
				_columns = columns;
			}
			
			public int Compare(TakeOffItem x, TakeOffItem y)
			{
				// continue moves on to the next column and skips the Ext lookup below, so a
				// built-in column decides the order only when the two items differ on it.
				foreach (string col in _columns)
				{
					int res;
					switch(col)
					{
						case "Desc": // use string comparer
							if((res = x.Desc.CompareTo(y.Desc)) != 0)
								return(res);
							continue;
						case "Qty":
							if(x.Qty < y.Qty)
								return(-1);
							if(x.Qty > y.Qty)
								return(1);
							continue;
						case "Units":
							if(x.Unit < y.Unit)
								return(-1);
							if(x.Unit > y.Unit)
								return(1);
							continue;
					}
					// Ext values are compared as strings, so numbers sort as text: "10" comes
					// before "9".
					string xVal = x.Ext[col].ToString();
					string yVal = y.Ext[col].ToString();
					int rec = xVal.CompareTo(yVal);
					if(rec != 0)
						return(rec);
				}

				return(0);
			}
		}

		public void Collate()
		{
			CollateIgnoreColumns(null);
		}

		/// <summary>
		/// Merges items that share Code, Desc, Unit, RefGrpID and Ext size and whose Ext values
		/// match on every key not named in columnNames; a name repeated in columnNames makes
		/// Dictionary.Add throw.
		/// </summary>
		public void CollateIgnoreColumns(string[] columnNames)
		{
			Dictionary<string, bool> columnDictionary = new Dictionary<string, bool>();
			if(columnNames != null)
			{
				for(int index1 = 0, col = columnNames.Length; index1 < col; index1++)
				{
					columnDictionary.Add(columnNames[index1], true);
				}
			}
			for (int index1 = 0; index1 < this.Count - 1; index1++)
			{
				TakeOffItem tli1 = this[index1];
				for (int index2 = index1 + 1; index2 < this.Count; index2++)
				{
					TakeOffItem tli2 = this[index2];
					if (tli1.Code == tli2.Code &&
						tli1.Desc == tli2.Desc &&
						tli1.Unit == tli2.Unit &&
						tli1.Ext.Count == tli2.Ext.Count && 
						tli1.RefGrpID == tli2.RefGrpID)
					{
						// Keys listed in columnNames are skipped, so items that differ only there
						// still merge, and the kept item keeps its own values for them.
						bool same = true;

						foreach(string key in tli1.Ext.Keys)
						{
							bool val;
							if(!(columnDictionary.TryGetValue(key, out val)) && !tli1.Ext[key].Equals(tli2.Ext[key]))
							{
								same = false;
								break;
							}
						}
						if (same)
						{
							// An empty LinIDs string on the kept item takes the other item's
							// string as it is; otherwise a nonempty string is appended after a
							// pipe, so "4" and "7" give "4|7".
							if(tli1.LinIDs != null && tli1.LinIDs.Length == 0)
							{
								tli1.LinIDs = tli2.LinIDs;
							}
							else if(!String.IsNullOrEmpty(tli2.LinIDs))
							{
								tli1.LinIDs += "|" + tli2.LinIDs;
							}
							tli1.Qty += tli2.Qty;
							// Removing tli2 shifts later items down, so index2 steps back to
							// examine the item now in that slot; for example, A (Qty 2), B, A (Qty
							// 3) collate to A (Qty 5), B.
							this.RemoveAt(index2--);
						}
					}
				}
			}
		}

		public void SortByColumn(string columnName)
		{
			SortByColumns(new string[] {columnName});
		}

		public void SortByColumns(string[] columnNames)
		{
			TakeOffItemComparer toic = new TakeOffItemComparer(columnNames);
			this.Sort(toic);
		}

		/// <summary>
		/// All materials are written before all labor items, each group in list order; an empty
		/// list gives
		/// &lt;TAKEOFF&gt;&lt;MATERIALS&gt;&lt;/MATERIALS&gt;&lt;LABOR_ITEMS&gt;&lt;/LABOR_ITEMS&gt;&lt;/TAKEOFF&gt;.
		/// </summary>
		public override string ToString()
		{
			StringBuilder materialsString = new StringBuilder();
			StringBuilder laborString = new StringBuilder();

			materialsString.Append("<MATERIALS>");
			laborString.Append("<LABOR_ITEMS>");

			foreach (TakeOffItem item in this)
			{
				if (item.IsLabor)
				{
					laborString.Append(item.ToXmlString());
				}
				else
				{
					materialsString.Append(item.ToXmlString());
				}
			}

			materialsString.Append("</MATERIALS>");
			laborString.Append("</LABOR_ITEMS>");

			StringBuilder stringToReturn = new StringBuilder();
			stringToReturn.Append("<TAKEOFF>");
			stringToReturn.Append(materialsString);
			stringToReturn.Append(laborString);
			stringToReturn.Append("</TAKEOFF>");
			return stringToReturn.ToString();
		}
	}
}
