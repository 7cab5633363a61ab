/*
 * Holds one accumulated amount split into two OPBreakdown halves: Factored for transfer items with
 * ApplyFactor set, and Unfactored for the rest. Either half may be null until something fills,
 * adds or subtracts into it. FillFromTransferItem fills exactly one half from a single item, while
 * Add and Subtract merge a peer half by half and create a half when needed. The query methods read
 * only the halves picked by a Type value and combine what those halves return.
 */
using System;

using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Project.Accumulation
{
	public class ApplyFactorBreakdown
	{
		/// <summary>
		/// Picks which halves the query methods read; Both reads Factored first, then Unfactored.
		/// </summary>
		public enum Type
		{
			Both = 0,
			Factored = 1,
			Unfactored = 2
		}

		#region Accumulation Info for a transfer item

		public OPBreakdown Factored { get; private set; }
		public OPBreakdown Unfactored { get; private set; }

		#endregion Accumulation Info for a transfer item

		#region constructors

		public ApplyFactorBreakdown() { }

		public ApplyFactorBreakdown(ApplyFactorBreakdown peer)
		{
			Assign(peer);
		}

		#endregion constructors

		#region members

		public void Assign(ApplyFactorBreakdown peer)
		{
			// Builds a new OPBreakdown from each peer half instead of keeping the peer's object; a
			// null peer half makes this half null, dropping what was here.
			Factored = peer.Factored != null ? new OPBreakdown(peer.Factored) : null;
			Unfactored = peer.Unfactored != null ? new OPBreakdown(peer.Unfactored) : null;
		}

		public void Add(ApplyFactorBreakdown peer)
		{
			// A null peer half is skipped, so Add never clears a half; a missing local half starts
			// as a new OPBreakdown built from the peer half.
			if (peer.Factored != null)
			{
				if (Factored == null)
					Factored = new OPBreakdown(peer.Factored);
				else
					Factored.Add(peer.Factored);
			}

			if (peer.Unfactored != null)
			{
				if (Unfactored == null)
					Unfactored = new OPBreakdown(peer.Unfactored);
				else
					Unfactored.Add(peer.Unfactored);
			}
		}

		public void Subtract(ApplyFactorBreakdown peer)
		{
			if (peer.Factored != null)
			{
				// Unlike Add, a missing half starts as an empty OPBreakdown and the peer half is
				// then subtracted from it.
				if (Factored == null)
					Factored = new OPBreakdown();
				Factored.Subtract(peer.Factored);
			}

			if (peer.Unfactored != null)
			{
				if (Unfactored == null)
					Unfactored = new OPBreakdown();
				Unfactored.Subtract(peer.Unfactored);
			}
		}

		internal void FillFromTransferItem(ItemFillParams itemFillParams)
		{
			// Both halves are reset first, so afterwards only the half matching the item's
			// ApplyFactor flag is non-null.
			Factored = null;
			Unfactored = null;

			if (itemFillParams._trItem.ApplyFactor)
			{
				Factored = new OPBreakdown();
				Factored.FillFromTransferItem(itemFillParams);
			}
			else
			{
				Unfactored = new OPBreakdown();
				Unfactored.FillFromTransferItem(itemFillParams);
			}
		}

		public double CalculateSum(ActBDCalcSumValues cValues)
		{
			// Null halves add nothing, so an empty breakdown sums to 0; with Factored 10 and
			// Unfactored 5, Factored gives 10 and Both gives 15.
			double ret = 0;

			if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Factored)
			{
				if (Factored != null)
					ret += Factored.CalculateSum(cValues);
			}

			if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Unfactored)
			{
				if (Unfactored != null)
					ret += Unfactored.CalculateSum(cValues);
			}

			return ret;
		}

		public LaborComponentList GetLabCompList(Settings settings, Type applyFactorType,
			OPBreakdown.Type doOPType, int doCov)
		{
			LaborComponentList ret = new LaborComponentList();

			if (applyFactorType == Type.Both || applyFactorType == Type.Factored)
			{
				if (Factored != null)
					ret.Add(Factored.GetLabCompList(settings, doOPType, doCov));
			}

			if (applyFactorType == Type.Both || applyFactorType == Type.Unfactored)
			{
				if (Unfactored != null)
					ret.Add(Unfactored.GetLabCompList(settings, doOPType, doCov));
			}

			return ret;
		}

		public void AccumLabCompList(ActBDCalcSumValues cValues, LaborComponentList labCompList)
		{
			if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Factored)
			{
				if (Factored != null)
					Factored.AccumLabCompList(cValues, labCompList);
			}

			if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Unfactored)
			{
				if (Unfactored != null)
					Unfactored.AccumLabCompList(cValues, labCompList);
			}
		}

		public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
		{
			// Stays null when no selected half exists or every selected half returns null.
			ExtendedPriceData ret = null;

			if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Factored)
			{
				if (Factored != null)
					ret = Factored.GetExtPriceData(cValues);
			}

			if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Unfactored)
			{
				if (Unfactored != null)
				{
					// When Factored was not selected or gave null, Unfactored's result is taken as
					// is; otherwise a non-null Unfactored result is joined to it with +.
					if (ret == null)
						ret = Unfactored.GetExtPriceData(cValues);
					else
					{
						ExtendedPriceData extPriceData = Unfactored.GetExtPriceData(cValues);
						if (extPriceData != null)
							ret += extPriceData;
					}
				}
			}

			return ret;
		}

		#endregion members
	}
}
