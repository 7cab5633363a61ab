/*
 * Builds a takeoff list from sketch takeoff items. Each item's pipe-separated line IDs are
 * resolved to transfer items through the estimate data, and their assemblies become
 * TakeoffComponent entries with a display code, description, quantity and unit. Entries with the
 * same code and description are merged by summing quantities and collecting line IDs. While the
 * list is being built it is kept sorted by code and then description. GenerateComponents clears
 * earlier results, finishes by re-sorting and records the division it used.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;


namespace Ixrerio.Busi.ProjAccum
{
	/// <summary>
	/// A struct that holds a list reference, so copies of a component share one _linIDs list.
	/// AddTakeoffComponent relies on this when it appends IDs to an existing entry.
	/// </summary>
	public struct TakeoffComponent
	{
		public string _code;
		public string _desc;
		public double _qty;
		public string _unit;
		public List<int> _linIDs;

		public TakeoffComponent(string code, string desc, double qty, string unit,int linID)
		{
			_code = code;
			_desc = desc;
			_qty = qty;
			_unit = unit;
			_linIDs = new List<int>();
			_linIDs.Add(linID);
		}
	}

	/// <summary>
	/// Orders by code and then by description, using culture-sensitive string comparison.
	/// AddTakeoffComponent's binary search depends on this order.
	/// </summary>
	public class TakeoffCompCodeComparer : IComparer<TakeoffComponent>
	{
		public int Compare(TakeoffComponent comp1, TakeoffComponent comp2)
		{
			int retVal = comp1._code.CompareTo(comp2._code);
			if (retVal != 0)
			{
				return retVal;
			}

			return comp1._desc.CompareTo(comp2._desc);
		}
	}

	public class TakeoffCompDescComparer : IComparer<TakeoffComponent>
	{
		public int Compare(TakeoffComponent comp1, TakeoffComponent comp2)
		{
			return comp1._desc.CompareTo(comp2._desc);
		}
	}

	public class Takeoff
	{
		/// <summary>
		/// A division value that selects every division in GenerateComponents and its helpers.
		/// </summary>
		public const string ALL = "*";

		private TakeOffItemCollection _skTakeoffItems;
		private EstData _estData;
		private Translator _translator;
		private List<TakeoffComponent> _components = new List<TakeoffComponent>();
		private TakeoffCompCodeComparer _comparer = new TakeoffCompCodeComparer();
		private string _divGenerated = "";

		public Takeoff(TakeOffItemCollection skTakeoffItems, TakeOff takeoffType, EstData estData, Translator translator)
		{
			_skTakeoffItems = skTakeoffItems;
			TakeoffType = takeoffType;
			_estData = estData;
			_translator = translator;
		}

		/// <summary>
		/// Empty segments are skipped, so "12||7|" yields line IDs 12 and 7. Lines whose transfer
		/// item is not loaded successfully add nothing. Returns true only when at least one
		/// component was produced.
		/// </summary>
		public bool GenerateComponents(string div)
		{
			_components.Clear();
			foreach (TakeOffItem skTakeoffItem in _skTakeoffItems)
			{
				string[] linIDs = skTakeoffItem.LinIDs.Split('|');
				for (int ix = 0; ix < linIDs.Length; ++ix)
				{
					if (linIDs[ix].Length > 0)
					{
						int linID = Convert.ToInt32(linIDs[ix]);
						TransferItemDoc trItem = TransferItemDoc.Create();
						if (trItem.GetFromLinObj(_estData, linID, "+") == ErrorStatus.Success)
						{
							AddComponents(skTakeoffItem, trItem, div);
						}
					}
				}
			}

			// After this sort the list is no longer in code order, so merging through
			// AddTakeoffComponent works only before it.
			_components.Sort(new TakeoffCompDescComparer());   // Initially sorted by desription
			ComponentsGenerated = true;
			_divGenerated = div;
			return _components.Count > 0;
		}

		public List<TakeoffComponent> Components { get { return _components; } }
		public bool ComponentsGenerated { get; private set; }
		public string DivGenerated { get { return _divGenerated; } }

		public TakeOff TakeoffType { get; private set; }

		/// <summary>
		/// Nothing is added when the item has no "+" activity. When the item has labor, the most
		/// expensive L or H component is picked for division L or *. When the item is not labor,
		/// the most expensive M component is picked for division M or *. The picked material takes
		/// its description, quantity and units from the sketch item. The picked labor takes only
		/// its description from it. Components in divisions other than M, L, H and E are ignored.
		/// </summary>
		private void AddComponents(TakeOffItem skTakeoffItem, TransferItemDoc trItem, string div)
		{
			TransferItemActivityDoc trItemAct;
			int laborID = -1, matID = -1;
			if (!trItem.ItemActivities.Get("+", out trItemAct))
				return;
			TransferItemAssembliesDoc itemAssemblies = trItemAct.ItemAssemblies;
			TransferItemAssemblyDoc itemAssembly;
			TransferComponentDoc comp;
			int skItemID = trItem.RefItemID;
			bool hasLabor = skTakeoffItem.IsLabor || skTakeoffItem.LaborDesc.Length > 0;
			if (hasLabor)
			{
				if ("L" == div || Takeoff.ALL == div)   // 'Labor'
				{
					laborID = GetMostExpComponent("L", "H", itemAssemblies);
				}
			}

			if (! skTakeoffItem.IsLabor)    //  "M"
			{
				if( "M" == div || Takeoff.ALL == div)
				{
					matID = GetMostExpComponent("M", "", itemAssemblies);
				}
			}

			int numAssemblies = itemAssemblies.Count;
			for (int ix = 0; ix < numAssemblies; ix++)
			{
				itemAssembly = itemAssemblies[ix];
				comp = itemAssembly.Component;
				string compDiv = comp.Div;
				int compID = comp.ID;
				// A component is kept when the division is ALL, when it matches the division, or
				// when it is an H component and the division is L. For example, "L" keeps L and H
				// components, while "M" keeps only M.
				if (div != ALL && compDiv != div && (compDiv != "H" || div != "L"))
					continue;


				if ("M" == compDiv)
				{
					if (!skTakeoffItem.IsLabor && compID == matID)
					{
						string displayDesc = _translator.ItemDescToDisplay(trItem.Cat, trItem.Sel, skTakeoffItem.Desc);
						AddCompUsingSkItemInfo(compDiv, comp.Code, displayDesc, skTakeoffItem, skItemID);
					}
					else
					{
						string displayDesc = _translator.CmpDescToDisplay(compDiv, comp.Code, comp.Desc);
						AddCompUsingAsmInfo(trItem, trItemAct, itemAssembly, displayDesc);
					}
					continue;
				}

				if ("L" == compDiv|| "H" == compDiv)
				{
					string displayDesc;
					if (hasLabor && compID == laborID)
					{
						displayDesc = skTakeoffItem.LaborDesc.Length > 0
								? skTakeoffItem.LaborDesc : skTakeoffItem.Desc;
						displayDesc = _translator.ItemDescToDisplay(trItem.Cat, trItem.Sel, displayDesc);     
					}
					else
					{
						displayDesc = _translator.CmpDescToDisplay(compDiv, comp.Code, comp.Desc);
					}
					AddCompUsingAsmInfo(trItem, trItemAct, itemAssembly, displayDesc);
					continue;
				}

				if (compDiv == "E")
				{
					string displayDesc = _translator.CmpDescToDisplay(compDiv, comp.Code, comp.Desc);
					AddCompUsingAsmInfo(trItem, trItemAct, itemAssembly, displayDesc);
					continue;
				}
			}
		}

		/// <summary>
		/// Only a strictly greater price replaces the current best, so a tie keeps the earlier
		/// assembly. Returns -1 when no assembly matches or none is priced above zero.
		/// </summary>
		private static int GetMostExpComponent(string div1, string div2,
				TransferItemAssembliesDoc assemblies)
		{
			double maxTotal = 0.0;
			int retVal = -1;
			for (int ix = 0; ix < assemblies.Count; ix++)
			{
				TransferItemAssemblyDoc itemAssembly = assemblies[ix];
				string div = itemAssembly.Component.Div;
				bool match = div == div1 || div == div2;
				if (match)
				{
					double total = itemAssembly.ComputePricePerUnit(div1 == "H" || div2 == "L");
					if (SysMath.CompareDoubles(total, maxTotal) > 0)
					{
						maxTotal = total;
						retVal = itemAssembly.Component.ID;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// A "location" entry is appended to the description, so "Drywall" with location "Kitchen"
		/// becomes "Drywall, Kitchen". A "sheets" entry replaces the sketch quantity and unit with
		/// a sheet count.
		/// </summary>
		private void AddCompUsingSkItemInfo(string div, string compCode, string itemDesc, TakeOffItem skTakeoffItem, int linID)
		{
			if (skTakeoffItem.Ext.ContainsKey("location"))
			{
				itemDesc = itemDesc + ", " + Convert.ToString(skTakeoffItem.Ext["location"]);
			}

			double skQty;
			string skUnits;
			if (skTakeoffItem.Ext.ContainsKey("sheets"))
			{
				skQty = Convert.ToDouble(skTakeoffItem.Ext["sheets"]);
				skUnits = TakeOffItemUnit.Sheets.ToString();
			}
			else
			{
				skQty = skTakeoffItem.Qty;
				skUnits = skTakeoffItem.UnitDisplay;
			}

			string compCodeMatched = _translator.CmpCodeToDisplay(div, compCode);
			string unit = skUnits;
			TakeoffComponent comp = new TakeoffComponent(compCodeMatched, itemDesc, skQty,
					_translator.UnitCodeToDisplay(unit), linID);
			AddTakeoffComponent(comp);
		}

		private void AddCompUsingAsmInfo(TransferItemDoc trItem, TransferItemActivityDoc trItemAct,
		        				TransferItemAssemblyDoc asmDoc, string desc)
		{
			TransferComponentDoc component = asmDoc.Component;
			// For a zero unit price, the assembly quantity for the item quantity is used.
			// Otherwise the estimate computes the total quantity, taking the homeowner and credit
			// flags into account.
			double total = SysMath.IsZero(EstData.GetComponentUnitPrice(component)) ? asmDoc.GetQty(trItem.Qty)
				: _estData.GetTotalComponentQtyAsUsedInProjAccum(trItemAct, component.RefID, trItem.Qty, trItem.Homeowner, trItem.CreditItem);
			string compCodeMatched = _translator.CmpCodeToDisplay(component.Div, component.Code);
			string unit = component.Unit;
			unit = _translator.UnitCodeToDisplay(unit);
			AddTakeoffComponent(new TakeoffComponent(compCodeMatched, desc,
							total, unit, trItem.RefItemID));
		}

		private void AddTakeoffComponent(TakeoffComponent comp)
		{
			int exists = _components.BinarySearch(comp, _comparer);
			if (exists < 0)
			{
				_components.Add(comp);
				_components.Sort(_comparer);
			}
			else
			{
				List<int> oldIDs = _components[exists]._linIDs;
				int newID = comp._linIDs[0];
				if (!oldIDs.Contains(comp._linIDs[0]))
				{
					comp._qty = comp._qty + _components[exists]._qty;
					oldIDs.Add(newID);
					comp._linIDs = oldIDs;
					_components[exists] = comp;
				}
			}
		}
	}
}
