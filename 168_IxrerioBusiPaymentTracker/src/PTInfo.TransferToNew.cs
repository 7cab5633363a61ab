/*
 * Rebuilds a payment tracker from current estimate data and carries the previous tracker's payment
 * state over onto it. GenerateDataIfNecessary keeps a copy of the old tracker, generates fresh
 * data and hands the copy to MergeDataFromOld. TransferToNewUsingItemKey and TransferToNew walk
 * the old worksheet's headers, items and acts, matching each act to an unclaimed new act by
 * header, category, selector and action text. A matched act receives the old receipts, ARC, paid
 * flags and deferred override, and payment references are repointed to it. Its amounts are then
 * compared with the old ones; small differences float in shared fields until a later changed act
 * absorbs them. Unmatched or already deleted old acts are re-added as deleted copies with fresh
 * IDs and remapped display orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.PaymentTracker
{
	public partial class PTInfo
	{
		/// <summary>
		/// Copies the payment state of a matched old act onto its new counterpart. When the old act
		/// has receipts, ARC is recomputed by the new act from a copy of them rather than copied.
		/// Without receipts, either the empty-ARC state or the ARC base, value and below-ACV flag
		/// are copied as they stand.
		/// </summary>
		private void FillItemActInfoFromOld([NotNull] PTItemActDoc newItemAct, [NotNull] PTItemActDoc oldItemAct)
		{
			newItemAct.OldItemActID = oldItemAct.ID;
			newItemAct.ACVAtLastSupplement = oldItemAct.ACVAtLastSupplement;
			newItemAct.SalvageAtLastSupplement = oldItemAct.SalvageAtLastSupplement;
			newItemAct.ACVPaid = oldItemAct.ACVPaid;
			newItemAct.RCVAtLastSupplement = oldItemAct.RCVAtLastSupplement;
			// The old item's non-recoverable depreciation at the last supplement is carried
			// over.
			newItemAct.NRDAtLastSupplement = oldItemAct.NRDAtLastSupplement;
			newItemAct.DRAtLastSupplement = oldItemAct.DRAtLastSupplement;
			newItemAct.QtyAtLastSupplement = oldItemAct.QtyAtLastSupplement;
			PTReceiptsDoc oldReceipts = null;
			if (oldItemAct.Receipts.Count > 0)
			{
				oldReceipts = new PTReceiptsDoc(oldItemAct.Receipts);
				newItemAct.Receipts.Assign(oldReceipts);
			}
			// Payments recorded against the old act are made to reference the new act's ID.
			ReplaceIDsInPayments(oldItemAct.ID, newItemAct.ID);
			if (oldReceipts != null)
			{
				double arc = newItemAct.GetActualReplacementCost(oldReceipts);
				newItemAct.ARC = arc;
			}
			else if (oldItemAct.ActualReplacementCostIsEmpty)
			{
				newItemAct.SetActualReplacementCostIsEmpty();
			}
			else
			{
				newItemAct.ARCBase = oldItemAct.ARCBase;
				newItemAct.ARC = oldItemAct.ARC;
				newItemAct.ARCAdjustedBelowACV = oldItemAct.ARCAdjustedBelowACV;
			}
			newItemAct.RCBPaid = oldItemAct.RCBPaid;
			newItemAct.IsPartial = oldItemAct.IsPartial;
			newItemAct.ARCLocked = oldItemAct.ARCLocked;
			newItemAct.ARCAtLastPayment = oldItemAct.ARCAtLastPayment;
			newItemAct.GroupReceiptID = oldItemAct.GroupReceiptID;
			// The override is re-applied through OverrideDeferredAmount with its amount, note and
			// reasons. AdjustDeferredIfNecessary may cap it later, once the new amounts are known.
			if (oldItemAct.RCBDeferredPaymentOverwritten)
				newItemAct.OverrideDeferredAmount(oldItemAct.RCBDeferredPayment, oldItemAct.RCBDeferredNote, oldItemAct.RCBDeferredOverrideReason, oldItemAct.RCBDeferredOverrideReasonOther);
		}

		/// <summary>
		/// Only ACV_RCDeferred payments are changed; other payment types are left as they are. In
		/// each one, only the first reference whose refID equals oldID is changed, because the
		/// inner loop breaks after a match.
		/// </summary>
		private void ReplaceIDsInPayments(int oldID, int newID)
		{
			PTPaymentsDoc payments = PaymentTracker.Payments;
			PTPaymentDoc pay;
			if (payments.GetFirst(out pay))
			{
				do
				{
					PTPaymentRefDoc pr;
					if (pay.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						if (pay.PTPaymentRefs.GetFirst(out pr))
						{
							do
							{
								if (pr.refID == oldID)
								{
									pr.refID = newID;
									break;
								}
							} while (pay.PTPaymentRefs.GetNext(ref pr));
						}
					}
				} while (payments.GetNext(ref pay));
			}
		}

		/// <summary>
		/// Caps an overridden deferred amount at EffectiveARC minus ACV minus RCBPaid and
		/// re-applies it. Example: an override of 500 with EffectiveARC 1200, ACV 900 and RCBPaid
		/// 100 gives a cap of 200, so the override becomes 200. If the result is zero or below, the
		/// override is cleared, but only when capping happened and skipClear is false. Acts without
		/// an override are not touched.
		/// </summary>
		private static void AdjustDeferredIfNecessary([NotNull] PTItemActDoc ptAct, bool skipClear)
		{
			if (ptAct.RCBDeferredPaymentOverwritten)
			{
				double depAmt = ptAct.RCBDeferredPayment;
				double diff = ptAct.EffectiveARC - ptAct.ACV - ptAct.RCBPaid;
				bool isClear = false;
				if (SysMath.CompareDoubles(depAmt, diff) > 0)
				{
					depAmt = diff;
					isClear = true;
				}
				if (SysMath.CompareDoubles(depAmt, 0) > 0)
					ptAct.OverrideDeferredAmount(depAmt, ptAct.RCBDeferredNote, ptAct.RCBDeferredOverrideReason, ptAct.RCBDeferredOverrideReasonOther);
				else
				{
					if (skipClear)
						return;
					if (isClear)
						ptAct.ClearOverrideDeferredAmount();
				}
			}
		}

		/// <summary>
		/// Compares two sign results such as those from CompareDoubles. It returns false only when
		/// one value is negative and the other positive; zero counts as the same sign as either, so
		/// 0 and -1 give true.
		/// </summary>
		private static bool SameSign(int val1, int val2)
		{
			return val1 == val2 || (val1 < 0) == (val2 < 0) || (val1 > 0) == (val2 > 0);
		}

		/// <summary>
		/// Returns true when a matched act's amounts still equal the old ones and false otherwise.
		/// The new act is first removed from _newItems, so FindItemAct cannot offer it to another
		/// old act. On a match, the old split of addons, tax and depreciation is kept and the
		/// differences join the floating totals. On a mismatch, the floating totals are pushed into
		/// this act.
		/// </summary>
		private bool CompareAndSetItemActAmounts([NotNull] PTItemActDoc oldItemAct, [NotNull] PTItemActDoc newItemAct)
		{
			_newItems.Remove(newItemAct.ID);
			PTItemActDoc oldAct = oldItemAct;
			PTItemActDoc newAct = newItemAct;
			bool valueChanged;
			ResetBSC(oldAct, newAct, out valueChanged);
			// ARCTax keeps the old value unless sales taxes changed while the ARC is unlocked and
			// ARCAtLastPayment is zero. Only in that case does the newly generated tax stand.
			if (!_salesTaxesChanged || oldAct.ARCLocked || SysMath.CompareDoubles(oldAct.ARCAtLastPayment, 0) != 0)
				newAct.ARCTax = oldAct.ARCTax;

			double totalDifference = newAct.AdjustedTotal - oldAct.AdjustedTotal;
			bool valuesTheSame = false;
			double bscDifference = newAct.BSCAmount - oldAct.BSCAmount;
			double addonDifference = newAct.Addons - oldAct.Addons;
			double salesTaxDifference = newAct.SalesTax - oldAct.SalesTax;
			double recDeprecDifference = newAct.RecDepreciation - oldAct.RecDepreciation;
			double nonRecDeprecDifference = newAct.NonRecDepreciation - oldAct.NonRecDepreciation;
			// An act counts as unchanged only when there is no global change and the base amounts
			// are identical. Its total, BSC, addons, tax, both depreciations and insured salvage
			// must also each differ by less than Threshold.
			if (!_globalChange && Math.Abs(totalDifference) < Threshold && SysMath.CompareDoubles(oldAct.BaseAmount, newAct.BaseAmount) == 0 && Math.Abs(bscDifference) < Threshold && Math.Abs(addonDifference) < Threshold && Math.Abs(salesTaxDifference) < Threshold && Math.Abs(recDeprecDifference) < Threshold && Math.Abs(nonRecDeprecDifference) < Threshold && Math.Abs(oldAct.SalvageInsured - newAct.SalvageInsured) < Threshold)
			{
				newAct.BaseAddons = oldAct.BaseAddons;
				newAct.AddonsOnBSC = oldAct.AddonsOnBSC;
				newAct.BaseSalesTax = oldAct.BaseSalesTax;
				newAct.SalesTaxOnBSC = oldAct.SalesTaxOnBSC;
				// PWI acts take the full replacement cost as recoverable depreciation. Their
				// depreciation differences are zeroed, so nothing from them is floated to other
				// acts.
				if (newAct.IsPWI)
				{
					newAct.RecDepreciation = newAct.ReplacementCost;
					recDeprecDifference = 0;
					nonRecDeprecDifference = 0;
				}
				else
				{
					newAct.RecDepreciation = oldAct.RecDepreciation;
					newAct.NonRecDepreciation = oldAct.NonRecDepreciation;
				}
				newAct.SalvageInsured = oldAct.SalvageInsured;
				newAct.ARCLocked = oldAct.ARCLocked;
				newAct.IsPartial = oldAct.IsPartial;
				// Differences dropped by keeping the old values are accumulated and rounded to
				// cents, so that a later changed act can absorb them.
				_floatingAddonsDiff += addonDifference;
				_floatingSalesTaxDiff += salesTaxDifference;
				_floatingRecDeprecDiff += recDeprecDifference;
				_floatingNonRecDeprecDiff += nonRecDeprecDifference;
				_floatingAddonsDiff = SysMath.Round(_floatingAddonsDiff, 2);
				_floatingSalesTaxDiff = SysMath.Round(_floatingSalesTaxDiff, 2);
				_floatingRecDeprecDiff = SysMath.Round(_floatingRecDeprecDiff, 2);
				_floatingNonRecDeprecDiff = SysMath.Round(_floatingNonRecDeprecDiff, 2);
				// PWI acts are never recorded as the latest unchanged act.
				if (!newAct.IsPWI)
				{
					_lastSameAddons = newAct;
					_lastSameSalesTax = newAct;
					_lastSameRecDeprec = newAct;
					_lastSameNonRecDeprec = newAct;
				}
				valuesTheSame = true;
			}
			if (!valuesTheSame)
			{
				// Addons are only adjusted on acts with a positive amount that stays positive
				// after the floating total is added.
				if (SysMath.CompareDoubles(newAct.Addons, 0) > 0)
				{
					if (SysMath.CompareDoubles(newAct.Addons + _floatingAddonsDiff, 0) > 0)
					{
						int beforeSign = SysMath.CompareDoubles(newAct.ACV, 0);
						bool addonsChanged = false;
						// The floating total is added to BaseAddons, and if the ACV then flips
						// strictly from one sign to the other, only part of it is absorbed.
						// Example: floating -50 turns an ACV of 30 into -20, so the floating total
						// becomes -20 and BaseAddons is raised back by 20.
						if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0)
						{
							double addonsAccum = newAct.BaseAddons;
							newAct.BaseAddons += _floatingAddonsDiff;
							if (SameSign(beforeSign, SysMath.CompareDoubles(newAct.ACV, 0)))
							{
								_floatingAddonsDiff = 0;
								addonsChanged = true;
							}
							else
							{
								_floatingAddonsDiff = newAct.ACV;
								newAct.BaseAddons -= newAct.ACV;
								addonsChanged = SysMath.CompareDoubles(addonsAccum, newAct.BaseAddons) != 0;
							}
						}
						else if (SysMath.CompareDoubles(addonDifference, 0) != 0)
							addonsChanged = true;

						// With nothing floating, the act counts as changed only if its own addons
						// differ from the old act's. The act is recorded as the latest changed or
						// unchanged one, and any change sets valueChanged for the deferred check
						// below.
						if (addonsChanged)
						{
							_lastDiffAddons = newAct;
							valueChanged = true;
						}
						else
						{
							if (!newAct.IsPWI)
								_lastSameAddons = newAct;
						}
					}
				}

				// Sales tax follows the same absorption steps as addons, using BaseSalesTax and
				// the floating sales tax total.
				if (SysMath.CompareDoubles(newAct.SalesTax, 0) > 0)
				{
					if (SysMath.CompareDoubles(newAct.SalesTax + _floatingSalesTaxDiff, 0) > 0)
					{
						int beforeSign = SysMath.CompareDoubles(newAct.ACV, 0);
						bool salesTaxChanged = false;
						if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0)
						{
							double salesTaxAccum = newAct.BaseSalesTax;
							newAct.BaseSalesTax += _floatingSalesTaxDiff;
							if (SameSign(beforeSign, SysMath.CompareDoubles(newAct.ACV, 0)))
							{
								_floatingSalesTaxDiff = 0;
								salesTaxChanged = true;
							}
							else
							{
								_floatingSalesTaxDiff = newAct.ACV;
								newAct.BaseSalesTax -= newAct.ACV;
								salesTaxChanged = SysMath.CompareDoubles(salesTaxAccum, newAct.BaseSalesTax) != 0;
							}
						}
						else if (SysMath.CompareDoubles(salesTaxDifference, 0) != 0)
							salesTaxChanged = true;

						if (salesTaxChanged)
						{
							_lastDiffSalesTax = newAct;
							valueChanged = true;
						}
						else
						{
							if (!newAct.IsPWI)
								_lastSameSalesTax = newAct;
						}
					}
				}

				// Depreciation absorption is skipped for PWI acts.
				if (SysMath.CompareDoubles(newAct.RecDepreciation, 0) > 0 && !newAct.IsPWI)
				{
					if (SysMath.CompareDoubles(newAct.RecDepreciation + _floatingRecDeprecDiff, 0) > 0)
					{
						int beforeSign = SysMath.CompareDoubles(newAct.ACV, 0);
						bool recDeprecChanged = false;
						if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0)
						{
							double recDeprecAccum = newAct.RecDepreciation;
							// Same absorption rule, applied to recoverable depreciation; depreciation lowers the
							// ACV, so on a sign flip the ACV is added back and its negative carried forward.
							newAct.RecDepreciation += _floatingRecDeprecDiff;
							if (SameSign(beforeSign, SysMath.CompareDoubles(newAct.ACV, 0)))
							{
								_floatingRecDeprecDiff = 0;
								recDeprecChanged = true;
							}
							else
							{
								// Example: floating 40 turns an ACV of 25 into -15. The floating
								// total becomes 15, and RecDepreciation drops by 15.
								_floatingRecDeprecDiff = -newAct.ACV;
								newAct.RecDepreciation += newAct.ACV;
								recDeprecChanged = SysMath.CompareDoubles(recDeprecAccum, newAct.RecDepreciation) != 0;
							}
						}
						else if (SysMath.CompareDoubles(recDeprecDifference, 0) != 0)
							recDeprecChanged = true;

						if (recDeprecChanged)
						{
							_lastDiffRecDeprec = newAct;
							valueChanged = true;
						}
						else
							_lastSameRecDeprec = newAct;
					}
				}

				if (SysMath.CompareDoubles(newAct.NonRecDepreciation, 0) > 0 && !newAct.IsPWI)
				{
					if (SysMath.CompareDoubles(newAct.NonRecDepreciation + _floatingNonRecDeprecDiff, 0) > 0)
					{
						int beforeSign = SysMath.CompareDoubles(newAct.ACV, 0);
						bool nonRecDeprecChanged = false;
						if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0)
						{
							double nonRecDeprecAccum = newAct.NonRecDepreciation;
							// Same absorption rule, applied to non-recoverable depreciation; depreciation lowers the
							// ACV, so on a sign flip the ACV is added back and its negative carried forward.
							newAct.NonRecDepreciation += _floatingNonRecDeprecDiff;
							if (SameSign(beforeSign, SysMath.CompareDoubles(newAct.ACV, 0)))
							{
								_floatingNonRecDeprecDiff = 0;
								nonRecDeprecChanged = true;
							}
							else
							{
								_floatingNonRecDeprecDiff = -newAct.ACV;
								newAct.NonRecDepreciation += newAct.ACV;
								nonRecDeprecChanged = SysMath.CompareDoubles(nonRecDeprecAccum, newAct.NonRecDepreciation) != 0;
							}
						}
						else if (SysMath.CompareDoubles(nonRecDeprecDifference, 0) != 0)
							nonRecDeprecChanged = true;

						if (nonRecDeprecChanged)
						{
							_lastDiffNonRecDeprec = newAct;
							valueChanged = true;
						}
						else
							_lastSameNonRecDeprec = newAct;
					}
				}

				// On this path as well, PWI acts end with RecDepreciation equal to
				// ReplacementCost.
				if (newAct.IsPWI)
					newAct.RecDepreciation = newAct.ReplacementCost;

				// valueChanged may already have been set by ResetBSC, so restoring a BSC amount
				// alone also triggers the deferred check.
				if (valueChanged)
					AdjustDeferredIfNecessary(newAct, false);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Keeps the old BSC amount on the new act and records the difference per BSC code in
		/// _bscDifferences. Nothing happens when nothing has been paid (no ACV paid, empty ARC,
		/// zero RCBPaid and zero ARCAtLastPayment), when the BSC code differs, or when the BSC
		/// amounts are equal. Differences are old minus new: old 300 and new 250 add 50 to Base.
		/// Addons and tax on BSC are restored only where the new act's value is nonzero.
		/// </summary>
		private void ResetBSC([NotNull] PTItemActDoc oldAct, [NotNull] PTItemActDoc newAct, out bool valueChanged)
		{
			valueChanged = false;

			if (!oldAct.ACVPaid && newAct.ActualReplacementCostIsEmpty && SysMath.CompareDoubles(newAct.RCBPaid, 0) == 0 && SysMath.CompareDoubles(newAct.ARCAtLastPayment, 0) == 0)
				return;

			if (newAct.BSCCode != oldAct.BSCCode)
				return;

			double bscDifference = oldAct.BSCAmount - newAct.BSCAmount;
			double addonDifference = oldAct.AddonsOnBSC - newAct.AddonsOnBSC;
			double taxDifference = oldAct.SalesTaxOnBSC - newAct.SalesTaxOnBSC;
			if (SysMath.CompareDoubles(bscDifference, 0) == 0)
				return;

			BscDiffs bscDiff;
			// The entry for a code is created on first use and accumulates across every act
			// sharing that code.
			if (!_bscDifferences.TryGetValue(newAct.BSCCode, out bscDiff))
			{
				bscDiff = new BscDiffs();
				_bscDifferences.Add(newAct.BSCCode, bscDiff);
			}

			bscDiff.Base += bscDifference;
			newAct.BSCAmount = oldAct.BSCAmount;
			valueChanged = true;

			if (SysMath.CompareDoubles(newAct.AddonsOnBSC, 0) != 0)
			{
				bscDiff.Addons += addonDifference;
				newAct.AddonsOnBSC = oldAct.AddonsOnBSC;
			}

			if (SysMath.CompareDoubles(newAct.SalesTaxOnBSC, 0) != 0)
			{
				bscDiff.SalesTax += taxDifference;
				newAct.SalesTaxOnBSC = oldAct.SalesTaxOnBSC;
			}
		}

		/// <summary>
		/// Finds the first non-deleted act with the given action text under an item whose category
		/// and selector match. Items with a RefLabMinID above zero are matched on it, others on
		/// RefID. A null headerName searches every header.
		/// </summary>
		private bool FindItemAct(string headerName, int refID, int refLabMinId, string cat, string sel, string act, out PTItemActDoc itemAct)
		{
			itemAct = null;
			PTHeaderDoc ptHeader;
			PTItemDoc ptItem;

			foreach (PTHeaderDoc curPthead in _ws)
			{
				ptHeader = curPthead;
				if (headerName != null && ptHeader.Name != headerName)
					continue;
				foreach (PTItemDoc curPtitem in ptHeader)
				{
					ptItem = curPtitem;
					string itemCat = ptItem.Cat;
					string itemSel = ptItem.Sel;
					if ((ptItem.RefLabMinID == 0 && ptItem.RefID == refID) || (ptItem.RefLabMinID > 0 && ptItem.RefLabMinID == refLabMinId))
					{
						if (itemCat == cat && itemSel == sel)
						{
							foreach (PTItemActDoc testedItemAct in ptItem)
							{
								if (!testedItemAct.Deleted && testedItemAct.Act == act)
								{
									itemAct = testedItemAct;
									return true;
								}
							}
						}
					}
				}
			}

			// if identifying on headerName then try the old header names.  In newer PTs we could find a matching item, just with a slightly different
			// header name.
			if (headerName != null && PaymentTracker.Type == PaymentTrackerType.ByRoom && _optionalOldHeaderNames.Count > 0)
			{
				// The converted name is compared with each new header's mapped old name. In this
				// pass, items are matched on RefID only.
				headerName = ConvertOldGrouping(headerName);
				foreach (PTHeaderDoc curPthead in _ws)
				{
					ptHeader = curPthead;
					string altHeaderName;
					if (!_optionalOldHeaderNames.TryGetValue(ptHeader.Name, out altHeaderName) || altHeaderName != headerName)
						continue;
					foreach (PTItemDoc curPtitem in ptHeader)
					{
						ptItem = curPtitem;
						string itemCat = ptItem.Cat;
						string itemSel = ptItem.Sel;
						if (ptItem.RefID == refID && itemCat == cat && itemSel == sel)
						{
							foreach (PTItemActDoc testedItemAct in ptItem)
							{
								if (!testedItemAct.Deleted && testedItemAct.Act == act)
								{
									itemAct = testedItemAct;
									return true;
								}
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// For each old act, TransferToNew tries to move its data onto a new act. An unmatched act
		/// is kept as a deleted copy only in a supplement or when its ACV was paid. It must also
		/// have been added on an earlier supplement than the current one; the copy gets the current
		/// supplement number.
		/// </summary>
		private void TransferToNewUsingItemKey([NotNull] PaymentTrackerDoc oldPT, bool isSupplement)
		{
			PTWorksheetDoc oldWS = oldPT.Worksheet;

			PTHeaderDoc oldHeader;
			if (oldWS.GetFirst(out oldHeader))
			{
				do
				{
					// orders and newHeader are reset per old header, and newItem per old item.
					// This lets AddDeletedItem reuse the same new header and item for deleted acts
					// from the same source.
					Dictionary<int, int> orders = null;
					PTHeaderDoc newHeader = null;

					PTItemDoc oldItem;
					if (oldHeader.GetFirst(out oldItem))
					{
						do
						{
							PTItemDoc newItem = null;

							PTItemActDoc itemAct;
							if (oldItem.GetFirst(out itemAct))
							{
								do
								{
									string cat = oldItem.Cat;
									string sel = oldItem.Sel;

									if (!TransferToNew(oldHeader.Name, cat, sel, itemAct))
									{
										if (isSupplement || itemAct.ACVPaid)
										{
											if (itemAct.AddedOnSupplement < PaymentTracker.SupplementNum)
											{
												// The order map is built lazily, at most once per
												// old header.
												if (orders == null)
													orders = GetNewOrderHash(oldHeader);
												AddDeletedItem(oldHeader, oldItem, itemAct, ref newHeader, ref newItem, true, orders);
											}
										}
									}
								} while (oldItem.GetNext(ref itemAct));
							}
						} while (oldHeader.GetNext(ref oldItem));
					}
				} while (oldWS.GetNext(ref oldHeader));
			}
		}

		/// <summary>
		/// Returns true when the old act needs no deleted copy: it was already processed, is
		/// deleted, or a new act was found and filled. The search in the same-named header comes
		/// before the search across all headers. It returns false only when no unclaimed new act
		/// matches.
		/// </summary>
		private bool TransferToNew(string headerName, string cat, string sel, [NotNull] PTItemActDoc oldItemAct)
		{
			if (_processedActIDs.Contains(oldItemAct.ID))
				return true;

			if (oldItemAct.Deleted)
				return true;
			PTItemActDoc newItemAct;
			if (!FindItemAct(headerName, cat, sel, oldItemAct, out newItemAct))
			{
				if (!FindItemAct(null, cat, sel, oldItemAct, out newItemAct))
					return false;
			}

			newItemAct.AddedOnSupplement = oldItemAct.AddedOnSupplement;
			bool anyValueChanged = true;
			FillItemActInfoFromOld(newItemAct, oldItemAct);
			// CompareAndSetItemActAmounts returns true when the amounts matched, so
			// anyValueChanged stays true only then. In that case the old SupplementNum is kept,
			// and the deferred override is capped without being cleared.
			if (!CompareAndSetItemActAmounts(oldItemAct, newItemAct))
				anyValueChanged = false;
			if (anyValueChanged)
			{
				newItemAct.SupplementNum = oldItemAct.SupplementNum;
				AdjustDeferredIfNecessary(newItemAct, true);
			}

			// Recording the old ID stops the same act from being transferred twice.
			_processedActIDs.Add(oldItemAct.ID);
			_notNewItemActIDs.AddIfNotExists(newItemAct.ID);
			return true;
		}

		/// <summary>
		/// Collects every non-deleted, still unclaimed act in _newItems with the old act's action
		/// text, under items with the same category and selector. A single candidate is taken as
		/// is. With several, the one whose AdjustedTotal is closest to the old act's wins, and ties
		/// keep the earliest found. Example: old 100 against candidates 90 and 104 picks the one at
		/// 104.
		/// </summary>
		private bool FindItemAct(string headerName, string cat, string sel, [NotNull] PTItemActDoc oldItemAct, out PTItemActDoc newItemAct)
		{
			string act = oldItemAct.Act;

			List<PTItemActDoc> sameActs = new List<PTItemActDoc>();

			newItemAct = null;
			PTHeaderDoc newHeader;
			if (_ws.GetFirst(out newHeader))
			{
				do
				{
					if (headerName != null && newHeader.Name != headerName)
						continue;
					PTItemDoc newItem;
					if (newHeader.GetFirst(out newItem))
					{
						do
						{
							string itemCat = newItem.Cat;
							string itemSel = newItem.Sel;
							if (itemCat != cat || itemSel != sel)
								continue;
							if (newItem.GetFirst(out newItemAct))
							{
								do
								{
									if (!newItemAct.Deleted && newItemAct.Act == act && _newItems.Contains(newItemAct.ID))
										sameActs.Add(newItemAct);
								} while (newItem.GetNext(ref newItemAct));
							}
						} while (newHeader.GetNext(ref newItem));
					}
				} while (_ws.GetNext(ref newHeader));
			}

			int actsCount = sameActs.Count;
			switch (actsCount)
			{
				case 0:
					return false;
				case 1:
					newItemAct = sameActs[0];
					return true;
			}

			double adjustedTotal = oldItemAct.AdjustedTotal;
			double diff = double.MaxValue;
			int index = -1;
			for (int i = 0; i < actsCount; ++i)
			{
				PTItemActDoc testedAct = sameActs[i];
				double testedTotal = testedAct.AdjustedTotal;
				double amount = Math.Abs(adjustedTotal - testedTotal);
				if (SysMath.CompareDoubles(amount, diff) < 0)
				{
					diff = amount;
					index = i;
				}
			}

			// index stays -1 only if no candidate's difference compares below double.MaxValue.
			if (index < 0)
				return false;

			newItemAct = sameActs[index];
			return true;
		}

		/// <summary>
		/// Maps the display orders of old acts no longer found in the estimate to new orders after
		/// the highest order in the same-named new header. Example: a highest new order of 7 and
		/// missing old acts with orders 3, 3 and 5 give 3→8 and 5→9. With no header of that name
		/// the map is empty, and the orders are kept.
		/// </summary>
		[NotNull]
		private Dictionary<int, int> GetNewOrderHash([NotNull] PTHeaderDoc oldHeader)
		{
			Dictionary<int, int> orders = new Dictionary<int, int>();
			int newOrder = 0;
			bool headerFound = false;
			string name = oldHeader.Name;
			PTHeaderDoc newHeader;
			if (_ws.GetFirst(out newHeader))
			{
				do
				{
					if (newHeader.Name == name)
					{
						headerFound = true;
						break;
					}
				} while (_ws.GetNext(ref newHeader));
			}
			if (headerFound)
			{
				PTItemDoc item;
				PTItemActDoc act;

				if (newHeader.GetFirst(out item))
				{
					do
					{
						if (item.GetFirst(out act))
						{
							do
							{
								if (act.Order > newOrder)
									newOrder = act.Order;
							} while (item.GetNext(ref act));
						}
					} while (newHeader.GetNext(ref item));
				}

				newOrder += 1;

				if (oldHeader.GetFirst(out item))
				{
					do
					{
						if (item.GetFirst(out act))
						{
							do
							{
								XactDoc itemDoc = new XactDoc();
								string actID = PTItemActDoc.IDPrefix + act.ID;
								// An act whose document is still found under its prefixed ID gets
								// no entry, so its order stays as it is.
								if (!_estData.GetDocFromID(actID, itemDoc))
								{
									if (!orders.ContainsKey(act.Order))
									{
										orders.Add(act.Order, newOrder);
										++newOrder;
									}
								}
							} while (item.GetNext(ref act));
						}
					} while (oldHeader.GetNext(ref item));
				}
			}
			return orders;
		}

		/// <summary>
		/// Adds a deleted copy of an old act with a fresh ID. newHeader and newItem are filled on
		/// first use and returned through ref, so later calls reuse them. The header is found by
		/// name, then by mapped old name for by-room trackers; otherwise an emptied copy of the old
		/// header is added. The item is always an emptied copy of the old item.
		/// </summary>
		private void AddDeletedItem([NotNull] PTHeaderDoc oldHeader, [NotNull] PTItemDoc oldItem, [NotNull] PTItemActDoc oldItemAct, ref PTHeaderDoc newHeader, ref PTItemDoc newItem, 
			bool updateSupplementNum, [NotNull] IDictionary<int, int> orders)
		{
			if (newHeader == null)
			{
				string name = oldHeader.Name;
				bool headerFound = false;
				if (_ws.GetFirst(out newHeader))
				{
					do
					{
						if (newHeader.Name == name)
						{
							headerFound = true;
							break;
						}
					} while (_ws.GetNext(ref newHeader));
				}

				// If no header with the same name exists, by-room trackers also try the
				// alternate old header names before a copy of the old header is created.
				if (!headerFound && PaymentTracker.Type == PaymentTrackerType.ByRoom && _optionalOldHeaderNames.Count > 0)
				{
					name = ConvertOldGrouping(name);
					if (_ws.GetFirst(out newHeader))
					{
						do
						{
							string altName;
							if (_optionalOldHeaderNames.TryGetValue(newHeader.Name, out altName) && altName == name)
							{
								headerFound = true;
								break;
							}
						} while (_ws.GetNext(ref newHeader));
					}
				}

				if (!headerFound)
				{
					newHeader = new PTHeaderDoc(oldHeader);
					newHeader.RemoveAll();
					newHeader.ID = PaymentTracker.NextAvailPTID;
					_ws.Add(newHeader);
				}
			}

			if (newItem == null)
			{
				newItem = new PTItemDoc(oldItem);
				newItem.RemoveAll();
				newItem.ID = PaymentTracker.NextAvailPTID;
				newHeader.Add(newItem);
			}

			PTItemActDoc newItemAct = new PTItemActDoc(oldItemAct);
			newItemAct.SetDeleted();
			newItemAct.ID = PaymentTracker.NextAvailPTID;
			// Callers in this file pass true for unmatched acts and false for acts already
			// deleted, which keep their own supplement number.
			newItemAct.SupplementNum = updateSupplementNum ? PaymentTracker.SupplementNum : oldItemAct.SupplementNum;
			int newOrder;
			// When orders has no entry for this act's order, the copied order is kept.
			if (orders.TryGetValue(oldItemAct.Order, out newOrder))
				newItemAct.Order = newOrder;
			newItem.Add(newItemAct);
		}

		/// <summary>
		/// Copies each deleted act of the old worksheet into the new one, keeping its supplement
		/// number and remapping its order.
		/// </summary>
		private void TransferDeletedItems([NotNull] PaymentTrackerDoc oldPT)
		{
			PTWorksheetDoc oldWS = oldPT.Worksheet;
			PTHeaderDoc oldHeader;
			if (oldWS.GetFirst(out oldHeader))
			{
				do
				{
					Dictionary<int, int> orders = null;
					PTHeaderDoc newHeader = null;
					PTItemDoc oldItem;
					if (oldHeader.GetFirst(out oldItem))
					{
						do
						{
							PTItemDoc newItem = null;

							PTItemActDoc itemAct;
							if (oldItem.GetFirst(out itemAct))
							{
								do
								{
									if (itemAct.Deleted)
									{
										if (orders == null) orders = GetNewOrderHash(oldHeader);
										AddDeletedItem(oldHeader, oldItem, itemAct, ref newHeader, ref newItem, false, orders);
									}
								} while (oldItem.GetNext(ref itemAct));
							}
						} while (oldHeader.GetNext(ref oldItem));
					}
				} while (oldWS.GetNext(ref oldHeader));
			}
		}

		/// <summary>
		/// Overload that regenerates only when the data is out of date, never by force.
		/// </summary>
		public bool GenerateDataIfNecessary(PaymentTrackerType ptType, out bool changed)
		{
			return GenerateDataIfNecessary(ptType, out changed, false);
		}

		/// <summary>
		/// Returns true when tracker data was generated or regenerated, and false when the existing
		/// data is current; changed reports whether the merge found differences. A tracker never
		/// generated gets fresh data with new flags. Changing the type of an existing tracker
		/// throws.
		/// </summary>
		public bool GenerateDataIfNecessary(PaymentTrackerType ptType, out bool changed, bool forceGeneration)
		{
			changed = false;
			// The mapped old header names are cleared on every call.
			_optionalOldHeaderNames.Clear();

			if (!PaymentTracker.Generated)
			{
				PaymentTracker.SetFlagsForNew();
				GenerateData(ptType);
				changed = true;
				return true;
			}

			if (ptType != PaymentTracker.Type)
				throw new Exception("Currently can't change payment tracker type from existing");

			CheckForMissingCovs();

			XWDateTime dateGenerated = _estData.PaymentTracker.LastGenerated;
			// Regeneration happens when forced, when data was last generated before the status
			// changed, or when the stored date lies in the future.
			if (forceGeneration || dateGenerated < _estData.Info.DateTimeStatusChanged || dateGenerated.DateTime > DateTime.Now)
			{
				// A copy of the current tracker, with the custom data attached, is kept for
				// merging before an empty tracker replaces it.
				PaymentTrackerDoc previousPT = new PaymentTrackerDoc(PaymentTracker);
				previousPT.CustomData = _estData.CustomData;
				_estData.PaymentTracker = new PaymentTrackerDoc();
				SetMembers();

				// The supplement number and last ID are carried into the new tracker before data
				// is generated.
				PaymentTracker.SupplementNum = previousPT.SupplementNum;
				PaymentTracker.LastPTID = previousPT.LastPTID;

				bool incrementingSupp = false;
				if (ShouldSupplementNumberBeIncremented(previousPT))
				{
					PaymentTracker.SupplementNum += 1;
					incrementingSupp = true;
				}

				PaymentTracker.SetFlagsFromExisting(previousPT);
				GenerateData(ptType);

				MergeDataFromOld(previousPT, incrementingSupp, out changed);
				// If the merge found nothing changed, the supplement increment is undone;
				// otherwise the previous information is assigned to the new tracker.
				if (incrementingSupp)
				{
					if (!changed)
						PaymentTracker.SupplementNum -= 1;
					else
						AssignPreviousInformation(previousPT, PaymentTracker);
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Any item with CoverageID 0 is given coverage 1.
		/// </summary>
		private void CheckForMissingCovs()
		{
			foreach (PTHeaderDoc pthead in _estData.PaymentTracker.Worksheet)
			{
				foreach (PTItemDoc item in pthead)
				{
					if (item.CoverageID == 0)
						item.CoverageID = 1;
				}
			}
		}
	}
}
