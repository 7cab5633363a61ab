/*
 * Accumulates repair cost totals for one addon type from transfer items. Each Add call takes RCV
 * sums for one activity code from a RepairedByBreakdown, split by price type, and adds them to
 * running totals. It also passes the item to the component list and, for non-component parts with
 * a positive amount, to per-division detail lists. Every list is created on its first property
 * read, so callers never get null. GetNonCompInfoListByDiv picks one of those lists by a
 * single-letter division code.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.ProjAccum
{
	public class InfoByAddonType
	{
		#region members

		/// <summary>
		/// Backing fields for the lazily created lists; read them only through their properties,
		/// since they stay null until first use.
		/// </summary>
		private ComponentList _compList;
		private NonComponentInfoList _nonCompRetLabor;
		private NonComponentInfoList _nonCompHOLabor;
		private NonComponentInfoList _nonCompCSMaterial;
		private NonComponentInfoList _nonCompNCSMaterial;
		private NonComponentInfoList _nonCompEquip;

		#endregion members

		#region public methods

		/// <summary>
		/// Add addon info to this object.
		/// </summary>
		public void Add(string actCode, [NotNull] RepairedByBreakdown totals, [NotNull] Settings settings, [NotNull] TransferItemDoc trItem)
		{
			// One ActBDCalcSumValues serves all five sums. Only epType changes between the calls,
			// so act and the RCV value type stay the same.
			var cValues = new ActBDCalcSumValues
			              	{
			              		act = actCode,
			              		vType = ValueType.RCV,
			              		epType = ExtPriceType.MatContSupply
			              	};
			ContSuppMaterial += totals.CalculateSum(cValues);

			cValues.epType = ExtPriceType.MatNonContSupply;
			NonContSuppMaterial += totals.CalculateSum(cValues);

			cValues.epType = ExtPriceType.Labor;
			double laborValueTotal = totals.CalculateSum(cValues);
			// Labor goes to exactly one bucket, chosen by the item's Homeowner flag; the Labor
			// property adds both back together.
			if (trItem.Homeowner) HomeownerLabor += laborValueTotal;
			else ContractorLabor += laborValueTotal;

			cValues.epType = ExtPriceType.Equipment;
			Equipment += totals.CalculateSum(cValues);

			// Soft costs feed only the running total; no non-component detail list is kept for
			// them.
			cValues.epType = ExtPriceType.SoftCosts;
			SoftCosts += totals.CalculateSum(cValues);

			CompList.Add(settings, trItem, actCode);

			AddItemToNonComponentAmounts(actCode, totals, trItem);
		}

		[NotNull]
		public NonComponentInfoList GetNonCompInfoListByDiv(string div)
		{
			// "M" returns a new list joining both material lists, and the other known letters
			// return the stored list itself. An unknown code gets a fresh empty list that is not
			// kept, so adding to it changes nothing here.
			switch(div)
			{
				case "M": return NonCompContSuppMaterialList + NonCompNonContSuppMaterialList;
				case "C": return NonCompContSuppMaterialList;
				case "N": return NonCompNonContSuppMaterialList;
				case "L": return NonCompRetLaborList;
				case "H": return NonCompHOLaborList;
				case "E": return NonCompEquipList;
				default: return new NonComponentInfoList();
			}
		}

		#endregion public methods

		#region private methods

		private void AddItemToNonComponentAmounts(string actCode, [NotNull] RepairedByBreakdown rbBD, [NotNull] TransferItemDoc trItem)
		{
			TransferItemActivityDoc trItemAct;

			// Nothing is recorded when the item has no activity for actCode.
			if (trItem.ItemActivities.Get(actCode, out trItemAct))
			{
				bool usesComp, onlyNcs, onlyCs;
				trItemAct.ComponentTypesUsed(out usesComp, out onlyNcs, out onlyCs);

				double qty = trItem.Qty;
				ActBDCalcSumValues cValues = null;
				double unitCost, amt;

				// don't do for line items that are components
				if (!usesComp)
				{
					bool homeOwner = trItem.Homeowner;

					if (trItem.Homeowner)
					{
						// An entry is added only when the labor sum is positive. cValues starts
						// null, is filled by the first GetUnitCostAndAmount call and is reused by
						// the later ones.
						if (GetUnitCostAndAmount(ref cValues, actCode, qty, ExtPriceType.Labor, rbBD, trItemAct.GetLabTotal(homeOwner), out unitCost, out amt))
							NonCompHOLaborList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
					}
					else if (GetUnitCostAndAmount(ref cValues, actCode, qty, ExtPriceType.Labor, rbBD, trItemAct.GetLabTotal(homeOwner), out unitCost, out amt))
						NonCompRetLaborList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
				}

				// Both material divisions are skipped when onlyNcs is set, and equipment is
				// skipped when onlyCs is set.
				if (!onlyNcs)
				{
					if (GetUnitCostAndAmount(ref cValues, actCode, qty, ExtPriceType.MatContSupply, rbBD, trItemAct.MatCS, out unitCost, out amt))
						NonCompContSuppMaterialList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);

					if (GetUnitCostAndAmount(ref cValues, actCode, qty, ExtPriceType.MatNonContSupply, rbBD, trItemAct.MatNCS, out unitCost, out amt))
						NonCompNonContSuppMaterialList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
				}

				if (!onlyCs)
				{
					if (GetUnitCostAndAmount(ref cValues, actCode, qty, ExtPriceType.Equipment, rbBD, trItemAct.Equipment, out unitCost, out amt))
						NonCompEquipList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
				}
			}
		}

		/// <summary>
		/// Sums one price type for the activity and derives a unit cost from it. It returns false
		/// when the sum is not above zero, and the caller then adds no entry.
		/// </summary>
		private static bool GetUnitCostAndAmount(ref ActBDCalcSumValues cValues, string actCode, double qty, ExtPriceType extPriceType, [NotNull] RepairedByBreakdown rbBD, double divTotal, out double unitCost, out double amt)
		{
			if (cValues == null)
			{
				cValues = new ActBDCalcSumValues {act = actCode, vType = ValueType.RCV};
			}
			cValues.epType = extPriceType;
			amt = rbBD.CalculateSum(cValues);

			unitCost = 0.00;

			if (SysMath.CompareDoubles(amt, 0) > 0)
			{
				// Example: amt 120 with qty 4 gives a unit cost of 30. With qty 0 the division
				// total passed in becomes the unit cost, which avoids dividing by zero.
				unitCost = SysMath.CompareDoubles(qty, 0) != 0 ? amt/qty : divTotal;
				return true;
			}

			return false;
		}
		
		#endregion private methods

		#region public properties

		/// <summary>
		/// Created on first read and kept, so repeated Add calls collect into the same list.
		/// </summary>
		[NotNull]
		public ComponentList CompList { get { return _compList ?? (_compList = new ComponentList()); } }

		[NotNull]
		public NonComponentInfoList NonCompRetLaborList { get { return _nonCompRetLabor ?? (_nonCompRetLabor = new NonComponentInfoList()); } }

		[NotNull]
		public NonComponentInfoList NonCompHOLaborList { get { return _nonCompHOLabor ?? (_nonCompHOLabor = new NonComponentInfoList()); } }

		/// <summary>
		/// Non component list by material div.
		/// </summary>
		[NotNull]
		public NonComponentInfoList NonCompContSuppMaterialList { get { return _nonCompCSMaterial ?? (_nonCompCSMaterial = new NonComponentInfoList()); } }

		/// <summary>
		/// Non component list by material div.
		/// </summary>
		[NotNull]
		public NonComponentInfoList NonCompNonContSuppMaterialList { get { return _nonCompNCSMaterial ?? (_nonCompNCSMaterial = new NonComponentInfoList()); } }

		[NotNull]
		public NonComponentInfoList NonCompEquipList { get { return _nonCompEquip ?? (_nonCompEquip = new NonComponentInfoList()); } }

		/// <summary>
		/// Material comes from Calculate.Mat over both supply types, and Labor adds contractor and
		/// homeowner labor.
		/// </summary>
		public double Subtotal { get { return Material + Labor + Equipment + SoftCosts; } }

		public double Material { get { return Calculate.Mat(ContSuppMaterial, NonContSuppMaterial); } }

		public double ContSuppMaterial { get; private set; }

		public double NonContSuppMaterial { get; private set; }

		public double Labor { get { return ContractorLabor + HomeownerLabor; } }

		public double ContractorLabor { get; private set; }

		public double HomeownerLabor { get; private set; }

		public double Equipment { get; private set; }

		public double SoftCosts { get; private set; }
		#endregion public properties
	}
}
