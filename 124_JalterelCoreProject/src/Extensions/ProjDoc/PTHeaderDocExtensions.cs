/*
 * Sums per-item data values and paid ACV amounts over a header's items, filtered by coverage ID,
 * optionally by (coverage, sub-coverage) pair and by category, and walks the items that pass such
 * filters. Most public entry points are thin wrappers. The named getters fix a PTDataPiece and
 * forward to a GetDataPiece overload, and the overloads with fewer filters pass null so that the
 * five-filter overload skips the missing ones. Per-item values, act lookups and copying come from
 * the item's own extension methods. GetFirstNonEmpty and GetNextNonEmpty act as a cursor pair that
 * shares no state except the item reference the caller passes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
  /// <summary>
  /// Extensions for <see cref="IPTHeaderDoc"/>
  /// </summary>
  public static class PTHeaderDocExtensions
  {
    /// <summary>
    /// A header counts as deleted only when every item reports deleted; because All is true on an
    /// empty sequence, a header with no items also returns true.
    /// </summary>
    public static bool Deleted(this IPTHeaderDoc doc)
    {
      return doc.Items.All(item => item.Deleted());
    }

    /// <summary>
    /// True when at least one item has exactly this coverage ID and its own Show check passes; an
    /// empty header returns false.
    /// </summary>
    public static bool Show(this IPTHeaderDoc doc, int covID)
    {
      return doc.Items.Any(item => covID == item.CoverageID && item.Show());
    }

    /// <summary>
    /// Sums a data piece over the items whose coverage ID is in covIDList, with no sub-coverage or
    /// category filtering; it reaches the five-filter overload through the next one by passing
    /// null.
    /// </summary>
    public static double GetDataPiece(this IPTHeaderDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker, IList<int> covIDList)
    {
      return GetDataPiece(doc, dp, paymentTracker, covIDList, null);
    }

    /// <summary>
    /// Adds only the category filter; the null sub-coverage list turns the pair filter into a
    /// pass-through.
    /// </summary>
    public static double GetDataPiece(this IPTHeaderDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker, IList<int> covIDList, IReadOnlySet<string> catList)
    {
      return GetDataPiece(doc, dp, paymentTracker, covIDList, null, catList);
    }

    /// <summary>
    /// Core summing routine. Each item must pass three filters in turn: its coverage ID must be in
    /// covIDList, which must not be null because Contains is called on it unconditionally;
    /// ListHelper.ListContains must find its (CoverageID, SubCoverage) pair in subIDLIst; and its
    /// Cat must be in catList. A null or empty sub list or category set disables that filter rather
    /// than excluding everything. Example: items A (cov 1, cat "X", 10.0), B (cov 2, 5.0) and C
    /// (cov 1, cat "Y", 2.5) with covIDList {1} and catList {"X"} give 10.0; with an empty catList
    /// they give 12.5.
    /// </summary>
    public static double GetDataPiece(this IPTHeaderDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker, IList<int> covIDList, IList<int[]> subIDLIst, IReadOnlySet<string> catList)
    {
      double sum = 0.0;
      // Items are visited in list order and the result is a plain double sum, so an empty header
      // or no matching item yields 0.0.
      foreach (IPTItemDoc item in doc.Items)
      {
        if (covIDList.Contains(item.CoverageID))
        {
          // The pair is built as a new two-element array in the order coverage then sub-coverage,
          // so entries in subIDLIst must use that same order.
          if (null == subIDLIst || subIDLIst.Count == 0 || ListHelper.ListContains(subIDLIst, new int[] { item.CoverageID, item.SubCoverage }))
          {
            if (null == catList || catList.Count == 0 || catList.Contains(item.Cat))
            {
              // The value comes from the item's own GetDataPiece, which is handed the piece and
              // the payment tracker unchanged.
              sum += item.GetDataPiece(dp, paymentTracker);
            }
          }
        }
      }

      return sum;
    }

    /// <summary>
    /// Variant with no sub-coverage or category filters that forwards the grouped flag to each
    /// item's GetDataPiece; only the coverage ID list limits which items are summed.
    /// </summary>
    public static double GetDataPiece(this IPTHeaderDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker, IList<int> covIDList, bool grouped)
    {
      double sum = 0.0;
      foreach (IPTItemDoc item in doc.Items)
      {
        if (covIDList.Contains(item.CoverageID))
        {
          sum += item.GetDataPiece(dp, paymentTracker, grouped);
        }
      }

      return sum;
    }

    /// <summary>
    /// Sums only the items whose coverage ID and sub-coverage both equal the given values exactly;
    /// no list lookup or category filter is involved, and no match gives 0.0.
    /// </summary>
    public static double GetDataPiece(this IPTHeaderDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker, int covID, int subCovID)
    {
      double sum = 0.0;
      foreach (var item in doc.Items)
      {
        if (item.CoverageID == covID && item.SubCoverage == subCovID)
        {
          sum += item.GetDataPiece(dp, paymentTracker);
        }
      }

      return sum;
    }

    /// <summary>
    /// Paid ACV total with category filtering only; the null sub-coverage list disables the pair
    /// filter in the overload below.
    /// </summary>
    public static double GetACVPaid(this IPTHeaderDoc doc, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return GetACVPaid(doc, covIDList, null, catList);
    }

    /// <summary>
    /// Applies the same three item filters and null-or-empty rules as the core GetDataPiece, then
    /// looks one level down at each item's acts. Unlike the data-piece sums it takes no payment
    /// tracker, because each value comes directly from a qualifying act's GetACV.
    /// </summary>
    public static double GetACVPaid(this IPTHeaderDoc doc, CoverageIDList covIDList, IList<int[]> subIDList, IReadOnlySet<string> catList)
    {
      double sum = 0.0;
      foreach (IPTItemDoc item in doc.Items)
      {
        if (covIDList.Contains(item.CoverageID))
        {
          if (null == subIDList || subIDList.Count == 0 || ListHelper.ListContains(subIDList, new int[] { item.CoverageID, item.SubCoverage }))
          {
            if (null == catList || catList.Count == 0 || catList.Contains(item.Cat))
            {
              // An act contributes only if it is not deleted, is not a direct replacement and is
              // marked ACVPaid; failing any one of these skips it. Example: acts with ACV 40
              // (paid), 25 (not paid) and 30 (paid but deleted) add 40.
              foreach (IPTItemActDoc act in item.Items)
              {
                if (!act.Deleted && !act.IsDirectReplacement)
                {
                  if (act.ACVPaid)
                    sum += act.GetACV();
                }
              }
            }
          }
        }
      }

      return sum;
    }

    /// <summary>
    /// Convenience form that takes the category set before the coverage list; it requires the item
    /// to have a non-empty act but does not require a receipt.
    /// </summary>
    public static bool GetFirstNonEmpty(this IPTHeaderDoc doc, out IPTItemDoc item, IReadOnlySet<string> categoryList, IList<int> covIDList)
    {
      return GetFirstNonEmpty(doc, out item, covIDList, categoryList, false, true);
    }

    /// <summary>
    /// Returns the first item, in list order, whose category is in categoryList and whose coverage
    /// ID is in covIDList. When mustHaveItemAct is set, the item's own GetFirstNonEmpty must also
    /// find an act, with a receipt if mustHaveReceipt is set. Only a null categoryList disables the
    /// category test; an empty set matches no item, unlike the summing methods above.
    /// </summary>
    public static bool GetFirstNonEmpty(this IPTHeaderDoc doc, out IPTItemDoc item, IList<int> covIDList, IReadOnlySet<string> categoryList, bool mustHaveReceipt, bool mustHaveItemAct)
    {
      foreach (var itemDoc in doc.Items)
      {
        // The out parameter is written on each pass so that it already holds the candidate when
        // the method returns true from inside the loop.
        item = itemDoc;

        if (null == categoryList || categoryList.Contains(item.Cat))
        {
          if (covIDList.Contains(item.CoverageID))
          {
            IPTItemActDoc itemActDoc;
            // The act found by the item is discarded, because only its existence matters here.
            // With mustHaveItemAct false, the first item that passes both filters is returned
            // without calling into the item at all.
            if (!mustHaveItemAct || item.GetFirstNonEmpty(out itemActDoc, mustHaveReceipt))
              return true;
          }
        }
      }

      // When nothing matches, the out value is reset to null so the caller never sees the last
      // item scanned.
      item = null;
      return false;
    }

    /// <summary>
    /// Cursor step that matches the short GetFirstNonEmpty: no category filter, no receipt needed,
    /// an act required. The caller gets the first item from GetFirstNonEmpty and passes it back
    /// here by ref, repeating until the result is false.
    /// </summary>
    public static bool GetNextNonEmpty(this IPTHeaderDoc doc, ref IPTItemDoc item, IList<int> covIDList)
    {
      return GetNextNonEmpty(doc, ref item, covIDList, null, false, true);
    }

    public static bool GetNextNonEmpty(this IPTHeaderDoc doc, ref IPTItemDoc item, IList<int> covIDList, IReadOnlySet<string> categoryList, bool mustHaveReceipt, bool mustHaveItemAct)
    {
      // The search resumes from the position of the caller's current item, found with IndexOf; if
      // the same item object appears more than once, the scan resumes after its first occurrence.
      int n = doc.Items.IndexOf(item);

      // An item that is not in the list (n is -1) ends the walk at once with null and false.
      if (-1 != n)
      {
        // Skip(n + 1) starts just past the current item: with five items and the current one at
        // index 2, only indexes 3 and 4 are examined.
        foreach (var itemDoc in doc.Items.Skip(n + 1))
        {
          // The ref is overwritten with each candidate, so after a false result the caller's
          // original reference has been replaced by null.
          item = itemDoc;

          if (null == categoryList || categoryList.Contains(item.Cat))
          {
            if (covIDList.Contains(item.CoverageID))
            {
              IPTItemActDoc itemActDoc;
              // Uses the same acceptance rule as GetFirstNonEmpty, so a walk started there with
              // the same filters visits the qualifying items in list order.
              if (!mustHaveItemAct || item.GetFirstNonEmpty(out itemActDoc, mustHaveReceipt))
                return true;
            }
          }
        }
      }

      item = null;
      return false;
    }

    /// <summary>
    /// Applies the item-level tax conversion to every item, whatever its coverage, category or
    /// deleted state; the header itself is not otherwise changed.
    /// </summary>
    public static void ConvertTaxDollarsToRate(this IPTHeaderDoc doc)
    {
      foreach (var itemDoc in doc.Items)
      {
        itemDoc.ConvertTaxDollarsToRate();
      }
    }

    /// <summary>
    /// Overwrites dest's name, ID and item list from source, which is only read. The two must be
    /// different objects, because clearing dest's items first would otherwise empty the list before
    /// it is read.
    /// </summary>
    public static void CopyTo(this IPTHeaderDoc source, IPTHeaderDoc dest)
    {
      dest.Name = source.Name;
      dest.ID = source.ID;

      // Existing items in dest are dropped rather than merged, so after the copy dest holds
      // exactly as many items as source, in the same order.
      dest.Items.Clear();
      foreach (var itemSource in source.Items)
      {
        // Each new item is created by dest's own CreateItem and filled from the source item before
        // being added to dest.Items.
        var itemDest = dest.CreateItem();
        itemSource.CopyTo(itemDest);
        dest.Items.Add(itemDest);
      }
    }

    /// <summary>
    /// Returns true as soon as one item with a listed coverage ID reports a non-zero value for the
    /// piece, skipping the rest; there is no sub-coverage or category filter, and an empty header
    /// returns false.
    /// </summary>
    public static bool CheckForNonZeroPiece(this IPTHeaderDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList)
    {
      foreach (var item in doc.Items)
      {
        if (covIDList.Contains(item.CoverageID))
        {
          if (item.CheckForNonZeroPiece(dp, paymentTracker))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Get base amount total for indicated coverageIDs and categories
    /// </summary>
    public static double GetBaseAmount(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      // Category-filtered sum; the sub-coverage filter is off because this call resolves to the
      // overload that takes only a category set.
      return doc.GetDataPiece(PTDataPiece.BaseAmount, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get base amount total for indicated coverageIDs and categories
    /// </summary>
    public static double GetBaseAmount(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      // Full filter set; the sub-limit list is passed as the (coverage, sub-coverage) pair list,
      // so a null or empty one disables that filter.
      return doc.GetDataPiece(PTDataPiece.BaseAmount, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get BSC total for indicated coverageIDs and categories
    /// </summary>
    public static double GetBSC(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.BSC, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get BSC total for indicated coverageIDs and categories
    /// </summary>
    public static double GetBSC(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.BSC, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get AddOns for indicated coverageIDs and categories
    /// </summary>
    public static double GetAddons(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.Addons, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get AddOns for indicated coverageIDs and categories
    /// </summary>
    public static double GetAddons(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.Addons, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get SalesTax for indicated coverageIDs and categories
    /// </summary>
    public static double GetSalesTax(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.SalesTax, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get SalesTax for indicated coverageIDs and categories
    /// </summary>
    public static double GetSalesTax(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.SalesTax, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get ReplacementCost for indicated coverageIDs and categories
    /// </summary>
    public static double GetReplacementCost(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.ReplacementCost, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get ReplacementCost for indicated coverageIDs and categories
    /// </summary>
    public static double GetReplacementCost(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.ReplacementCost, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get RecoverableDpr for indicated coverageIDs and categories
    /// </summary>
    public static double GetRecoverableDepreciation(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RecoverableDepreciation, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get RecoverableDpr for indicated coverageIDs and categories
    /// </summary>
    public static double GetRecoverableDepreciation(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RecoverableDepreciation, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get NonRecoverableDpr for indicated coverageIDs and categories
    /// </summary>
    public static double GetNonRecoverableDepreciation(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.NonRecoverableDepreciation, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get NonRecoverableDpr for indicated coverageIDs and categories
    /// </summary>
    public static double GetNonRecoverableDepreciation(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.NonRecoverableDepreciation, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get Dpr for indicated coverageIDs and categories
    /// </summary>
    public static double GetDepreciation(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.Depreciation, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get Dpr for indicated coverageIDs and categories
    /// </summary>
    public static double GetDepreciation(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.Depreciation, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get ACV for indicated coverageIDs and categories
    /// </summary>
    public static double GetACV(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.ACV, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get ACV for indicated coverageIDs and categories
    /// </summary>
    public static double GetACV(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.ACV, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get SalvageInsured for indicated coverageIDs and categories
    /// </summary>
    public static double GetSalvageInsured(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.SalvageInsured, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get SalvageInsured for indicated coverageIDs and categories
    /// </summary>
    public static double GetSalvageInsured(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.SalvageInsured, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get SalvageOther for indicated coverageIDs
    /// </summary>
    public static double GetSalvageOther(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList)
    {
      // This form has no category parameter and resolves to the coverage-only overload, so every
      // category of the listed coverages is included.
      return doc.GetDataPiece(PTDataPiece.SalvageOther, paymentTracker, covIDList);
    }

    /// <summary>
    /// Get SalvageOther for indicated coverageIDs and categories
    /// </summary>
    public static double GetSalvageOther(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.SalvageOther, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get SalvageTotal for indicated coverageIDs
    /// </summary>
    public static double GetSalvageTotal(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList)
    {
      // As with SalvageOther, every category and sub-coverage of the listed coverages counts
      // toward the total.
      return doc.GetDataPiece(PTDataPiece.SalvageTotal, paymentTracker, covIDList);
    }

    /// <summary>
    /// Get SalvageTotal for indicated coverageIDs and categories
    /// </summary>
    public static double GetSalvageTotal(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.SalvageTotal, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get AdjustedTotal for indicated coverageIDs and categories
    /// </summary>
    public static double GetAdjustedTotal(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.AdjustedTotal, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get AdjustedTotal for indicated coverageIDs and categories
    /// </summary>
    public static double GetAdjustedTotal(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.AdjustedTotal, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get ARC for indicated coverageIDs and categories
    /// </summary>
    public static double GetARC(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.ARC, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get ARC for indicated coverageIDs and categories
    /// </summary>
    public static double GetARC(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.ARC, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get EffectiveARC for indicated coverageIDs
    /// </summary>
    public static double GetEffectiveARC(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList)
    {
      // Coverage-only sum, with no category or sub-coverage filtering applied.
      return doc.GetDataPiece(PTDataPiece.EffectiveARC, paymentTracker, covIDList);
    }

    /// <summary>
    /// Get EffectiveARC for indicated coverageIDs and categories
    /// </summary>
    public static double GetEffectiveARC(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.EffectiveARC, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get RCBEstimatedTotal for indicated coverageIDs
    /// </summary>
    public static double GetRCBEstimatedTotal(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList)
    {
      // Passing null for the category set means no category filter, which gives the same result as
      // the coverage-only overloads.
      return doc.GetRCBEstimatedTotal(paymentTracker, covIDList, null);
    }

    /// <summary>
    /// Get RCBEstimatedTotal for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBEstimatedTotal(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBEstimatedTotal, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get RCBEstimatedTotal for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBEstimatedTotal(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBEstimatedTotal, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get RCBPaid for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBPaid(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBPaid, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get RCBPaid for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBPaid(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBPaid, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get RCBPreviouslyPaid for indicated coverageIDs
    /// </summary>
    public static double GetRCBPreviouslyPaid(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList)
    {
      // Coverage-only sum of the previously paid piece; categories are not filtered.
      return doc.GetDataPiece(PTDataPiece.RCBPreviouslyPaid, paymentTracker, covIDList);
    }

    /// <summary>
    /// Get RCBPreviouslyPaid for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBPreviouslyPaid(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBPreviouslyPaid, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get RCBEstimatedRemaining for indicated coverageIDs
    /// </summary>
    public static double GetRCBEstimatedRemaining(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList)
    {
      // A null category set disables category filtering, as in GetRCBEstimatedTotal.
      return doc.GetRCBEstimatedRemaining(paymentTracker, covIDList, null);
    }

    /// <summary>
    /// Get RCBEstimatedRemaining for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBEstimatedRemaining(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBEstimatedRemaining, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get RCBEstimatedRemaining for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBEstimatedRemaining(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBEstimatedRemaining, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get RCBDeferredPayment for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBDeferredPayment(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBDeferredPayment, paymentTracker, covIDList, catList);
    }

    /// <summary>
    /// Get RCBDeferredPayment for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBDeferredPayment(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      return doc.GetDataPiece(PTDataPiece.RCBDeferredPayment, paymentTracker, covIDList, subIDList, catList);
    }

    /// <summary>
    /// Get RCBCurrentPayment for indicated coverageIDs
    /// </summary>
    public static double GetRCBCurrentPayment(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList)
    {
      // Coverage-only sum, so every category and sub-coverage counts.
      return doc.GetDataPiece(PTDataPiece.RCBCurrentPayment, paymentTracker, covIDList);
    }

    /// <summary>
    /// Get RCBCurrentPayment for indicated coverageIDs and categories
    /// </summary>
    public static double GetRCBCurrentPayment(this IPTHeaderDoc doc, IPaymentTrackerDoc paymentTracker, CoverageIDList covIDList, SubLimitIDList subIDList, IReadOnlySet<string> catList)
    {
      // As with the other five-filter wrappers, an empty sub-limit list or category set filters
      // nothing out.
      return doc.GetDataPiece(PTDataPiece.RCBCurrentPayment, paymentTracker, covIDList, subIDList, catList);
    }

  }
}
