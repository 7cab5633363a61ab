/*
 * Static helpers classify payments and walk a payment tracker's payment history from newest to
 * oldest, alongside two worksheet-header helpers. GetPaymentFlags flags an ACV/RC-deferred
 * payment, using GetPriorUnpaidACV, GetListOfDifferences and PTDiffs.GetACVAdditionsAndDeletions
 * to pick supplement flags, then builds its description from those flags. GetPriorUnusedDeductible
 * and GetPriorUnpaidACV keep only non-voided ACV/RC-deferred payments with non-zero ACV and
 * record, per requested coverage, what their distributions paid. The delegate types only declare
 * signatures for report-generation callbacks and are not invoked here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Contact;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PaymentTracker
{
	public partial class PTInfo
	{
		public delegate byte[] GenerateReportFileDelegate(EstData estData, string rptName, string currentUICulture);
		public delegate void GenerateReportFileDelegateAsync(EstData estData, string rptName,
			Action<byte[]> onComplete, string currentUICulture);
		public delegate byte[] GenerateBraveBexFinalDraft(EstData estData, string currentUICulture);

		public delegate void GenerateBraveBexFinalDraftAsync(EstData estData, Action<byte[]> onComplete,
			string currentUICulture);
		/// <summary>
		/// Classifies a payment as a set of flags and builds its description; only ACV_RCDeferred payments
		/// get flags, every other type returns None with a fixed description.
		/// </summary>
		public static PTPayTypeFlags GetPaymentFlags([NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList,
			[NotNull] PTPaymentDoc payment, out string desc)
		{
			var retVal = PTPayTypeFlags.None;

			switch (payment.PaymentType)
			{
				// Deferred is set outright when some RC is deferred or no ACV is paid. Otherwise
				// it is set only if a group receipt has PaidOnCheck equal to the snapshot's
				// payment count.
				case PTPaymentType.ACV_RCDeferred: {
					if (SysMath.CompareDoubles(payment.RCDeferredAmount, 0.0) > 0
						|| SysMath.CompareDoubles(payment.ACVAmount, 0.0) == 0)
					{
						retVal |= PTPayTypeFlags.Deferred;
					}
					else
					{
						var findFirstOne = false;
						// findFirstOne carries the break out of the inner loop, so the scan stops
						// at the first match.
						foreach (PTGroupReceiptGroupDoc receiptGroup in payment.PaymentTrackerSnapShot.GroupReceipts)
						{
							foreach (PTGroupReceiptDoc rec in receiptGroup)
								if (rec.PaidOnCheck == payment.PaymentTrackerSnapShot.Payments.Count)
								{
									retVal |= PTPayTypeFlags.Deferred;
									findFirstOne = true;
									break;
								}

							if (findFirstOne)
								break;
						}
					}

					if (SysMath.CompareDoubles(payment.ACVAmount, 0.0) > 0)
					{
						// A payment before any supplement is plain ACV, while later ones are also
						// compared with earlier states.
						if (payment.SupplementNum == 0)
							retVal |= PTPayTypeFlags.ACV;
						else
						{
							var priorAcvDiff = GetPriorUnpaidACV(payment.PaymentTrackerSnapShot,
								ptInfo, covIDList);
							// The ACV flag is also set when lines from earlier supplements are
							// still unpaid on their coverages.
							if (priorAcvDiff.ItemCount > 0)
								retVal |= PTPayTypeFlags.ACV;

							var diffs = GetListOfDifferences(payment.PaymentTrackerSnapShot, ptInfo,
								covIDList, false, false, false, false);
							diffs.GetACVAdditionsAndDeletions(out double additions, out double deletions, true);
							// Additions take priority over deletions. If there are neither and no
							// flag is set yet, not even Deferred, Supplement is still used.
							// Example: additions 0 and deletions 40 give PrintSupp.
							if (SysMath.CompareDoubles(additions, 0.0) > 0)
								retVal |= PTPayTypeFlags.Supplement;
							else if (SysMath.CompareDoubles(deletions, 0.0) > 0)
								retVal |= PTPayTypeFlags.PrintSupp;
							else if (retVal == PTPayTypeFlags.None)
								retVal |= PTPayTypeFlags.Supplement;
						}
					}
					else if (SysMath.CompareDoubles(payment.ACVAmount, 0.0) != 0
						&& payment.SupplementNum > 0)
						retVal |= PTPayTypeFlags.PrintSupp;

					// Time for the desc...
					var descList = new List<string>();

					// Parts are joined in a fixed order of ACV, supplement, deferred, so ACV plus
					// Deferred gives two texts separated by a slash, and no flags give an empty
					// description.
					if ((retVal & PTPayTypeFlags.ACV) > 0)
						descList.Add(RS.EWD2_ACV);

					if ((retVal & PTPayTypeFlags.Supplement) > 0 || (retVal & PTPayTypeFlags.PrintSupp) > 0)
						descList.Add(RS.EWD2_SUPPLEMENT);

					if ((retVal & PTPayTypeFlags.Deferred) > 0)
						descList.Add(RS.PTD_PAY_DEFERRED);

					desc = string.Join("/", descList.ToArray());
				}
					break;
				case PTPaymentType.Advanced:
					desc = RS.PTD_PAY_ADV;
					break;
				case PTPaymentType.LossOfUse:
					desc = RS.PTD_LOU;
					break;
				default:
					desc = RS.PTD_PAY_OTHER;
					break;
			}

			// The reissue text is appended for every payment type, after the description chosen
			// above.
			if (payment.Recut)
				desc += RS.PTD_PAY_REISSUE;

			return retVal;
		}

		/// <summary>
		/// Adds up the deductible at the last supplement for each requested coverage that no ACV
		/// distribution touched, rounded to two places. Example: coverages 1 and 2 requested with
		/// only 1 paid gives coverage 2's deductible. With skipLast, a continue inside the do-while
		/// still evaluates GetPrev, so the walk moves past the newest payment.
		/// </summary>
		public static double GetPriorUnusedDeductible([NotNull] PaymentTrackerDoc pt, [NotNull] CoverageIDList covIDList, bool skipLast)
		{
			// This function gets the amount of deductible at the last supp. that is supposed to be unused.
			// Initially, we want to look to see how much of the deductible has been used/applied
			var bSkippedFirst = false;
			CoverageIDList usedCovList = new CoverageIDList();
			PTPaymentDoc tmpPmt;
			if (pt.Payments.GetLast(out tmpPmt))
				do
				{
					if (skipLast && !bSkippedFirst)
					{
						bSkippedFirst = true;
						continue;
					}

					if (!tmpPmt.Voided && tmpPmt.PaymentType == PTPaymentType.ACV_RCDeferred
						&& SysMath.CompareDoubles(tmpPmt.ACVAmount, 0) != 0)
					{
						PTPaymentDistDoc dist = default(PTPaymentDistDoc);
						if (tmpPmt.PTPaymentDists.GetFirst(out dist))
							do
							{
								if (SysMath.CompareDoubles(dist.ACVAmount, 0) != 0 &&
									covIDList.Contains(dist.CoverageID))
									usedCovList.Add(dist.CoverageID);
							} while (tmpPmt.PTPaymentDists.GetNext(ref dist));
					}
				} while (pt.Payments.GetPrev(ref tmpPmt));

			double retVal = 0.0;
			foreach (int covID in covIDList)
			{
				if (!usedCovList.Contains(covID))
					retVal += pt.GetDeductAtLastSupplement(covID);
			}
			return SysMath.Round(retVal, 2);
		}

		public static PTDiffs GetPriorUnpaidACV([NotNull] PaymentTrackerDoc pt,
			[NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList)
		{
			CoverageIDList appliedList;
			return GetPriorUnpaidACV(pt, ptInfo, covIDList, out appliedList);
		}

		/// <summary>
		/// appliedList receives, once each, every coverage that produced at least one item.
		/// </summary>
		public static PTDiffs GetPriorUnpaidACV([NotNull] PaymentTrackerDoc pt,
			[NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList,
			[NotNull] out CoverageIDList appliedList)
		{
			appliedList = new CoverageIDList();

			// This function gets the sup # that each coverage has been paid to!
			SysSortedList<int, int> covSuppDict = new SysSortedList<int, int>();
			PTPaymentDoc tmpPmt;
			// GetPrev runs before the first pass of the body, so the newest payment is never
			// examined. The first payment seen for each coverage is the most recent remaining one,
			// and its supplement number is the one kept.
			if (pt.Payments.GetLast(out tmpPmt))
				while (pt.Payments.GetPrev(ref tmpPmt))
				{
					if (tmpPmt.Voided || tmpPmt.PaymentType != PTPaymentType.ACV_RCDeferred
						|| SysMath.CompareDoubles(tmpPmt.ACVAmount, 0) == 0)
						continue;

					PTPaymentDistDoc dist = default(PTPaymentDistDoc);
					if (tmpPmt.PTPaymentDists.GetFirst(out dist))
						do
						{
							if (SysMath.CompareDoubles(dist.ACVAmount, 0) != 0 &&
								covIDList.Contains(dist.CoverageID) &&
								!covSuppDict.ContainsKey(dist.CoverageID))
								covSuppDict.Add(dist.CoverageID, tmpPmt.SupplementNum);
						} while (tmpPmt.PTPaymentDists.GetNext(ref dist));
				}

			// This fixes a problem where artificial coverages are added between supps and not paid to...
			foreach (int covID in covIDList)
				if (!covSuppDict.ContainsKey(covID))
					covSuppDict.Add(covID, -1);

			var retVal = new PTDiffs();

			var tmpWorksheet = pt.Worksheet;
			PTHeaderDoc header;
			var curSupp = pt.SupplementNum;
			if (tmpWorksheet.GetFirst(out header))
				do
				{
					PTItemDoc item;
					if (header.GetFirst(out item))
						do
						{
							if (!covIDList.Contains(item.CoverageID)
								|| !covSuppDict.ContainsKey(item.CoverageID))
								continue;

							// Coverages paid at or after the supplement before the current one are
							// skipped. Unpaid coverages hold -1, so they are only skipped when the
							// current supplement is 0.
							if (covSuppDict[item.CoverageID] >= curSupp - 1)
								continue;

							PTItemActDoc act;
							if (!item.GetFirst(out act))
								continue;

							do
							{
								// ACTs where AddedOnSupplement is Magnitudes more than the pt.SupplementNum
								// indicates a mighty problem in the past ACT form setting suppNum's
								if (covSuppDict[item.CoverageID] < act.AddedOnSupplement
								    && act.AddedOnSupplement < curSupp)
								{
									// An act added after the coverage's paid supplement and before
									// the current one becomes an Added item with its ACV and
									// quantity at the last supplement. Example: paid to supplement
									// 1 with current 4, acts added on 2 or 3 qualify, and acts on
									// 1 or 4 do not.
									var dItem = new PTDiffItemInfo();
									dItem.Cat = item.Cat;
									dItem.Sel = item.Sel;
									dItem.Act = act.Act;
									dItem.Desc = ptInfo.GetTranslatedItemDesc(item.ID, act.Act, act.IsPWI, false);
									dItem.LinNum = act.LineNumber;
									dItem.Unit = item.Unit;
									dItem.Type = PTDiffType.Added;

									dItem.OldACVAmount = 0;
									dItem.NewACVAmount = act.ACVAtLastSupplement;

									dItem.OldRCVAmount = 0;

									dItem.OldQty = 0;
									dItem.NewQty = act.QtyAtLastSupplement;
									retVal._items.Add(dItem);

									if (!appliedList.Contains(item.CoverageID))
										appliedList.Add(item.CoverageID);
								}
							} while (item.GetNext(ref act));
						} while (header.GetNext(ref item));
				} while (tmpWorksheet.GetNext(ref header));

			return retVal;
		}

		/// <summary>
		/// Takes the group of the first item that resolves through LaborMinimumVirtualizor and has
		/// a group, and stops once GroupingID is at least 1. A header that already has an ID of 1
		/// or more still tries its first item, which may overwrite it.
		/// </summary>
		public void SetHeaderGroupID([NotNull] PTHeaderDoc header)
		{
			PTItemDoc item;
			if (header.GetFirst(out item))
				do
				{
					ItemDoc itemDoc;
					if (!LaborMinimumVirtualizor.Get(item, out itemDoc)
						|| itemDoc == null)
						continue;

					GroupingDoc grp = default(GroupingDoc);
					if (itemDoc.GetGroup(out grp))
						header.GroupingID = grp.ID;
				} while (header.GroupingID < 1 && header.GetNext(ref item));
		}

		/// <summary>
		/// Each part between the separators is converted on its own, so the part count and order
		/// stay the same. A string without the separator is converted as one part.
		/// </summary>
		[NotNull]
		internal static string ConvertOldGrouping([NotNull] string original)
		{
			// Split on the "  -  "
			var parts = original.Split(new[] { "  -  " }, StringSplitOptions.None);
			for (var i = 0; i < parts.Length; i++)
				parts[i] = ProjectDoc.ConvertInvalidGroupingCode(parts[i]);

			// Return joining the new parts
			return string.Join("  -  ", parts);
		}
	}
}
