/*
 * Splits an operation-category breakdown into two OPBreakdown halves: one for items marked for
 * replacement, one for items that are not. Either half may be null. FillFromTransferItem builds
 * exactly one half from a single transfer item, while Add and Subtract merge another instance half
 * by half. The query methods combine only the halves chosen by a Type filter, skipping any null
 * half.
 */
using Core.Sys;
using System;
using Ixrerio.Busi.Transfer;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;

namespace Ixrerio.Busi.ProjAccum
{
	/// <summary>
	/// Breakdown class for replacement services and no replacement services.
	/// </summary>
	/// <remarks>
	/// Operation Categories at the top level having replacement services (no repl services) in them
	/// are actually divided up into two parts where some of the items are marked for replacement
	/// and others are not.
	/// </remarks>
	public class ReplServicesBreakdown
	{
		/// <summary></summary>
		public enum Type
		{
			/// <summary>
			/// Both makes every query method visit ReplService first and then NoReplService, so
			/// list and sum results keep that order.
			/// </summary>
			Both = 0,
			ReplServ = 1,
			NoReplServ = 2
		}

		/// <summary></summary>
		public ReplServicesBreakdown()
		{
		}

		/// <summary></summary>
		public ReplServicesBreakdown(
			ReplServicesBreakdown peer
			)
		{
			Assign(peer);
		}

		/// <summary></summary>
		public void Assign(
			ReplServicesBreakdown peer
			)
		{
			// Each existing half is replaced by a copy of the peer's half rather than merged, and
			// a null half in peer leaves this half null, not empty.
			ReplService = peer.ReplService != null ? new OPBreakdown(peer.ReplService) : null;
			NoReplService = peer.NoReplService != null ? new OPBreakdown(peer.NoReplService) : null;
		}

		/// <summary></summary>
		public void Add(
			ReplServicesBreakdown peer
			)
		{
			if (peer.ReplService != null)
			{
				// A missing half becomes a copy of the peer's half instead of being added to, so
				// Add never calls into null; a half that is null in peer leaves this side
				// unchanged.
				if (ReplService == null)
				{
					ReplService = new OPBreakdown(peer.ReplService);
				}
				else
				{
					ReplService.Add(peer.ReplService);
				}
			}
			if (peer.NoReplService != null)
			{
				if (NoReplService == null)
				{
					NoReplService = new OPBreakdown(peer.NoReplService);
				}
				else
				{
					NoReplService.Add(peer.NoReplService);
				}
			}
		}

		/// <summary></summary>
		public void Subtract(
			ReplServicesBreakdown peer
			)
		{
			if (peer.ReplService != null)
			{
				if (ReplService == null)
				{
					// Unlike Add, a missing half starts as an empty breakdown and the peer's half
					// is then subtracted from it, instead of being copied in.
					ReplService = new OPBreakdown();
				}
				ReplService.Subtract(peer.ReplService);
			}
			if (peer.NoReplService != null)
			{
				if (NoReplService == null)
				{
					NoReplService = new OPBreakdown();
				}
				NoReplService.Subtract(peer.NoReplService);
			}
		}

		internal void FillFromTransferItem(
			[NotNull] ItemFillParams itemFillParams
			)
		{
			// Both halves are cleared first so a refill keeps nothing from an earlier item;
			// afterwards exactly one half is non-null, chosen by MarkedForReplacement.
			ReplService = null;
			NoReplService = null;
			OPBreakdown opb;
			if (itemFillParams._trItem.MarkedForReplacement)
			{
				opb = new OPBreakdown();
				ReplService = opb;
			}
			else
			{
				opb = new OPBreakdown();
				NoReplService = opb;
			}
			// The fill runs on whichever half was just attached, so the property already refers to
			// the filled breakdown.
			opb.FillFromTransferItem(itemFillParams);
		}

		/// <summary></summary>
		public LaborComponentList GetLabCompList(
			Settings settings,
			Type replServType,
			OPBreakdown.Type doOPType,
			int doCov
			)
		{
			// The result is an empty list, never null, when the filter selects only null halves.
			LaborComponentList lcl = new LaborComponentList();
			if (replServType == Type.Both || replServType == Type.ReplServ)
			{
				if (ReplService != null)
				{
					lcl.Add(ReplService.GetLabCompList(settings, doOPType, doCov));
				}
			}
			if (replServType == Type.Both || replServType == Type.NoReplServ)
			{
				if (NoReplService != null)
				{
					lcl.Add(NoReplService.GetLabCompList(settings, doOPType, doCov));
				}
			}
			return lcl;
		}

		/// <summary></summary>
		public double CalculateSum(
			ActBDCalcSumValues cValues
			)
		{
			// Adds the sums of the selected halves; e.g. halves worth 30 and 20 give 50 with Both,
			// 30 with ReplServ, and 0 when the selected half is null.
			double rv = 0;
			if (cValues.replServType == Type.Both || cValues.replServType == Type.ReplServ)
			{
				if (ReplService != null)
				{
					rv += ReplService.CalculateSum(cValues);
				}
			}
			if (cValues.replServType == Type.Both || cValues.replServType == Type.NoReplServ)
			{
				if (NoReplService != null)
				{
					rv += NoReplService.CalculateSum(cValues);
				}
			}
			return rv;
		}

		/// <summary></summary>
		[CanBeNull]
		public Ixrerio.Busi.Transfer.ExtendedPriceData GetExtPriceData(
			ActBDCalcSumValues cValues
			)
		{
			// The result stays null when no selected half exists or every selected half returns
			// null.
			Ixrerio.Busi.Transfer.ExtendedPriceData rv = null;
			if (cValues.replServType == Type.Both || cValues.replServType == Type.ReplServ)
			{
				if (ReplService != null)
				{
					rv = ReplService.GetExtPriceData(cValues);
				}
			}
			if (cValues.replServType == Type.Both || cValues.replServType == Type.NoReplServ)
			{
				if (NoReplService != null)
				{
					if (rv == null)
					{
						rv = NoReplService.GetExtPriceData(cValues);
					}
					else
					{
						// The other half's data is combined with + only when both sides are
						// non-null; otherwise the single non-null value is returned unchanged.
						Ixrerio.Busi.Transfer.ExtendedPriceData additional = NoReplService.GetExtPriceData(cValues);
						if (additional != null)
						{
							rv += additional;
						}
					}
				}
			}
			return rv;
		}

		/// <summary></summary>
		public void AccumLabCompList(
			[NotNull] ActBDCalcSumValues cValues,
			[NotNull] LaborComponentList labCompList
			)
		{
			// Both selected halves append into the same caller-owned list, replacement half first.
			if (cValues.replServType == Type.Both || cValues.replServType == Type.ReplServ)
			{
				if (ReplService != null)
				{
					ReplService.AccumLabCompList(cValues, labCompList);
				}
			}
			if (cValues.replServType == Type.Both || cValues.replServType == Type.NoReplServ)
			{
				if (NoReplService != null)
				{
					NoReplService.AccumLabCompList(cValues, labCompList);
				}
			}
		}

		/// <summary></summary>
		public OPBreakdown ReplService { get; private set; }

		/// <summary></summary>
		public OPBreakdown NoReplService { get; private set; }
	}
}
