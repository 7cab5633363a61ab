/*
 * Splits an item's coverage amounts into an OP half and a non-OP half, each a CovBreakdown that
 * stays null while it has nothing in it. FillFromTransferItem sets exactly one half, chosen by
 * whether the transfer item is OP-able. Add and Subtract merge the halves separately and create a
 * missing half on demand. The queries take a Type filter (All, OP or NonOP) and consult only the
 * non-null halves the filter selects, so a missing half adds nothing.
 */
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
	public class OPBreakdown
	{
		public enum Type
		{
			// ReSharper disable InconsistentNaming
			All,
			OP,
			NonOP
			// ReSharper restore InconsistentNaming
		}

		public OPBreakdown()
		{
		}

		public OPBreakdown(OPBreakdown peer)
		{
			Assign(peer);
		}

		public void Assign(OPBreakdown peer)
		{
			// Each half is replaced by a copy, or by null when the peer's half is null.
			OP = peer.OP != null ? new CovBreakdown(peer.OP) : null;
			NonOP = peer.NonOP != null ? new CovBreakdown(peer.NonOP) : null;
		}

		public void Add(OPBreakdown peer)
		{
			if (peer.OP != null)
			{
				if (OP == null)
				{
					// A copy, so later adds to this half leave the peer's object alone.
					OP = new CovBreakdown(peer.OP);
				}
				else
				{
					OP.Add(peer.OP);
				}
			}

			if (peer.NonOP != null)
			{
				if (NonOP == null)
				{
					NonOP = new CovBreakdown(peer.NonOP);
				}
				else
				{
					NonOP.Add(peer.NonOP);
				}
			}
		}

		public void Subtract(OPBreakdown peer)
		{
			if (peer.OP != null)
			{
				if (OP == null)
				{
					// A fresh breakdown built from the peer's EstData, so the result is the
					// negation of the peer's half.
					OP = new CovBreakdown(peer.OP.EstData);
				}
				OP.Subtract(peer.OP);
			}

			if (peer.NonOP != null)
			{
				if (NonOP == null)
				{
					NonOP = new CovBreakdown(peer.NonOP.EstData);
				}
				NonOP.Subtract(peer.NonOP);
			}
		}

		public CovBreakdown OP { get; private set; }

		public CovBreakdown NonOP { get; private set; }

		internal void FillFromTransferItem(ItemFillParams itemFillParams)
		{
			// Cleared first, so a refill never keeps the half filled by an earlier call.
			OP = null;
			NonOP = null;
			if (itemFillParams._trItem.IsOPable())
			{
				OP = new CovBreakdown(itemFillParams.Settings.EstData);
				OP.FillFromTransferItem(itemFillParams);
			}
			else
			{
				NonOP = new CovBreakdown(itemFillParams.Settings.EstData);
				NonOP.FillFromTransferItem(itemFillParams);
			}
		}

		/// <summary>
		/// Always returns a new list. It is empty when no selected half exists.
		/// </summary>
		public LaborComponentList GetLabCompList(Settings settings, OPBreakdown.Type doOPBreakdown, int doCov)
		{
			var list = new LaborComponentList();
			if (doOPBreakdown == Type.All || doOPBreakdown == Type.OP)
			{
				if (OP != null)
				{
					list.Add(OP.GetLabCompList(settings, doCov));
				}
			}

			if (doOPBreakdown == Type.All || doOPBreakdown == Type.NonOP)
			{
				if (NonOP != null)
				{
					list.Add(NonOP.GetLabCompList(settings, doCov));
				}
			}

			return list;
		}

		public double CalculateSum(ActBDCalcSumValues cValues)
		{
			double sum = 0;
			if (cValues.opType == Type.All || cValues.opType == Type.OP)
				if (OP != null)
				{
					sum += OP.CalculateSum(cValues);
				}

			if (cValues.opType == Type.All || cValues.opType == Type.NonOP)
				if (NonOP != null)
				{
					sum += NonOP.CalculateSum(cValues);	
				}
				
			return sum;
		}

		/// <summary>
		/// Returns null when no selected half yields data. When both halves yield data, the non-OP
		/// result is added to the OP result with +.
		/// </summary>
		public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
		{
			ExtendedPriceData extPriceData = null;
			if (cValues.opType == Type.All || cValues.opType == Type.OP)
				if (OP != null)
				{
					extPriceData = OP.GetExtPriceData(cValues);
				}

			if (cValues.opType == Type.All || cValues.opType == Type.NonOP)
				if (NonOP != null)
				{
					if (extPriceData == null)
					{
						extPriceData = NonOP.GetExtPriceData(cValues);
					}
					else
					{
						ExtendedPriceData epData = NonOP.GetExtPriceData(cValues);
						if (epData != null)
						{
							extPriceData += epData;	
						}
					}
				}

			return extPriceData;
		}

		/// <summary>
		/// Adds into the caller's labCompList rather than returning a new list.
		/// </summary>
		public void AccumLabCompList(ActBDCalcSumValues cValues, LaborComponentList labCompList)
		{
			if (cValues.opType == Type.All || cValues.opType == Type.OP)
				if (OP != null)
				{
					OP.AccumLabCompList(cValues, labCompList);
				}

			if (cValues.opType == Type.All || cValues.opType == Type.NonOP)
				if (NonOP != null)
				{
					NonOP.AccumLabCompList(cValues, labCompList);
				}
		}
	}
}
