/*
 * Pushes differences between an earlier and a rebuilt payment tracker onto individual item acts,
 * then stamps each changed act with the current supplement number. Per-code BSC differences in
 * `_bscDifferences` are taken first from new acts and then from the acts holding the largest BSC
 * values; the four floating differences (addons, sales tax, recoverable and non-recoverable
 * depreciation) each go onto one chosen act. `ApplyFloatingDiffs` relies on
 * `SetLastDiffCovsFromNew` to fill the `_lastDiff*` targets before it runs. `BscDiffs` objects are
 * decremented in place as amounts are absorbed. A last step gives back the old supplement number
 * to acts whose values match the earlier tracker, and a static comparison checks whether two
 * worksheets are structurally equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using XactExt = Jalterel.Core.Project.Extensions.ProjDoc.PTItemActDocExtensions;

using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.PaymentTracker
{
  public partial class PTInfo
  {
    /// <summary>
    /// Picks one target act per category from `_newItems` for `ApplyFloatingDiffs`. Each of the
    /// three passes scans backwards, so the first qualifying act found is the last one in
    /// `_newItems` with a positive value in that category. The first pass skips PWI acts, the
    /// second skips acts whose ACV is zero, and the third has no filter. Each pass only fills
    /// targets that earlier passes left null.
    /// </summary>
    private void SetLastDiffCovsFromNew()
    {
      // Targets kept from an earlier call are never overwritten, so when all four are already set
      // there is nothing to search for.
      if (_lastDiffAddons != null &&
        _lastDiffSalesTax != null &&
        _lastDiffRecDeprec != null &&
        _lastDiffNonRecDeprec != null)
        return;

      int count = _newItems.Count;

      // Looking for difference between ACV and RCV
      // we are now only looking in reverse
      for (int cnt = count - 1; cnt >= 0; cnt--)
      {
        IPTItemActDoc itemActDoc;
        _estData.Estimate.Get(_newItems[cnt], out itemActDoc);
        // PWI acts are only excluded here; the later passes can still choose them.
        if (itemActDoc.IsPWI)
          continue;

        // The null check makes the first hit stick. For example, if items 5 and 2 both have
        // addons, the backwards scan visits item 5 first and keeps it.
        if (_lastDiffAddons == null &&
          SysMath.CompareDoubles(itemActDoc.GetAddons(), 0) > 0)
        {
          _lastDiffAddons = itemActDoc;
        }

        if (_lastDiffSalesTax == null &&
          SysMath.CompareDoubles(itemActDoc.GetSalesTax(), 0) > 0)
        {
          _lastDiffSalesTax = itemActDoc;
        }

        if (_lastDiffRecDeprec == null &&
          SysMath.CompareDoubles(itemActDoc.RecDepreciation, 0) > 0)
        {
          _lastDiffRecDeprec = itemActDoc;
        }

        if (_lastDiffNonRecDeprec == null &&
          SysMath.CompareDoubles(itemActDoc.NonRecDepreciation, 0) > 0)
        {
          _lastDiffNonRecDeprec = itemActDoc;
        }
      }

      // Later passes run only while at least one category is still unset.
      if (_lastDiffAddons != null &&
        _lastDiffSalesTax != null &&
        _lastDiffRecDeprec != null &&
        _lastDiffNonRecDeprec != null)
        return;

      // At this point no differences were found yet.
      // Search without the IsPWI=false condition.
      for (int cnt = count - 1; cnt >= 0; cnt--)
      {
        IPTItemActDoc itemActDoc;
        // This pass accepts PWI acts but skips acts with a zero ACV.
        _estData.Estimate.Get(_newItems[cnt], out itemActDoc);

        // Don't look into new items without an ACV
        if (SysMath.CompareDoubles(XactExt.GetACV(itemActDoc), 0) == 0)
          continue;

        if (_lastDiffAddons == null &&
          SysMath.CompareDoubles(itemActDoc.GetAddons(), 0) > 0)
        {
          _lastDiffAddons = itemActDoc;
        }

        if (_lastDiffSalesTax == null &&
          SysMath.CompareDoubles(itemActDoc.GetSalesTax(), 0) > 0)
        {
          _lastDiffSalesTax = itemActDoc;
        }

        if (_lastDiffRecDeprec == null &&
          SysMath.CompareDoubles(itemActDoc.RecDepreciation, 0) > 0)
        {
          _lastDiffRecDeprec = itemActDoc;
        }

        if (_lastDiffNonRecDeprec == null &&
          SysMath.CompareDoubles(itemActDoc.NonRecDepreciation, 0) > 0)
        {
          _lastDiffNonRecDeprec = itemActDoc;
        }
      }

      // If a category is still null after this third pass, no new act has a positive value for it,
      // and the target stays null.
      if (_lastDiffAddons != null &&
        _lastDiffSalesTax != null &&
        _lastDiffRecDeprec != null &&
        _lastDiffNonRecDeprec != null)
        return;

      // At this point no differences were found again.
      // Look at new items, ignoring RCV/ACV and PWIs.
      for (int cnt = count - 1; cnt >= 0; cnt--)
      {
        IPTItemActDoc itemActDoc;
        _estData.Estimate.Get(_newItems[cnt], out itemActDoc);

        // With no filter at all, this pass can pick PWI acts and acts with a zero ACV.
        if (_lastDiffAddons == null &&
          SysMath.CompareDoubles(itemActDoc.GetAddons(), 0) > 0)
        {
          _lastDiffAddons = itemActDoc;
        }

        if (_lastDiffSalesTax == null &&
          SysMath.CompareDoubles(itemActDoc.GetSalesTax(), 0) > 0)
        {
          _lastDiffSalesTax = itemActDoc;
        }

        if (_lastDiffRecDeprec == null &&
          SysMath.CompareDoubles(itemActDoc.RecDepreciation, 0) > 0)
        {
          _lastDiffRecDeprec = itemActDoc;
        }

        if (_lastDiffNonRecDeprec == null &&
          SysMath.CompareDoubles(itemActDoc.NonRecDepreciation, 0) > 0)
        {
          _lastDiffNonRecDeprec = itemActDoc;
        }
      }
    }

    /// <summary>
    /// Keys and Values are read by the same index, so each `BscDiffs` is paired with its own BSC
    /// code. Entries whose values are all zero are skipped.
    /// </summary>
    private void ApplyBscDiffs()
    {
      int keyCount = _bscDifferences.Count;
      for (int keyCnt = 0; keyCnt < keyCount; keyCnt++)
      {
        BscDiffs bscDiffs = _bscDifferences.Values[keyCnt];
        if (bscDiffs.ContainsNonZero() == false)
          continue;

        ApplyBscDiff(_bscDifferences.Keys[keyCnt], bscDiffs);
      }
    }

    /// <summary>
    /// A positive base difference is first taken from new acts with this code. Whatever remains,
    /// including any addons or sales tax not yet absorbed, is then taken from the largest acts.
    /// </summary>
    private void ApplyBscDiff(string bscCode, BscDiffs bscDiffs)
    {
      // A zero or negative base skips the new-act pass and goes straight to
      // `ApplyBscDiffToLargest`.
      if (SysMath.CompareDoubles(bscDiffs.Base, 0) > 0)
      {
        ApplyBscDiffSubtractFromNew(bscCode, bscDiffs);

        if (bscDiffs.ContainsNonZero() == false)
          return;
      }

      ApplyBscDiffToLargest(bscCode, bscDiffs);
    }

    /// <summary>
    /// Walks every header of the current worksheet in order, reducing the shared `bscDiffs` as
    /// matching acts absorb amounts.
    /// </summary>
    private void ApplyBscDiffSubtractFromNew(string bscCode, BscDiffs bscDiffs)
    {
      foreach (IPTHeaderDoc header in PaymentTracker.Worksheet.Items)
      {
        ApplyBscDiffSubtractFromNew(header, bscCode, bscDiffs);
      }
    }
    private void ApplyBscDiffSubtractFromNew(IPTHeaderDoc header,
      string bscCode, BscDiffs bscDiffs)
    {
      foreach (IPTItemDoc item in header.Items)
      {
        foreach (IPTItemActDoc itemAct in item.Items)
        {
          // NOT apply any modifications to deleted items.
          if (itemAct.Deleted == true)
            continue;

          // DO NOT APPLY ANY MODIFICATIONS TO DIRECT REPLACEMENTS.
          if (itemAct.IsDirectReplacement == true)
            continue;

          // Acts listed as not new are left alone here. `FindItemActWithLargestBSC` has no such
          // check, so those acts can still absorb amounts in `ApplyBscDiffToLargest`.
          if (_notNewItemActIDs.Contains(itemAct.ID) == true)
            continue;

          if (itemAct.BSCCode != bscCode)
            continue;

          // This pre-reduction base is the denominator of the ratio used to scale addons and sales
          // tax below.
          double originalAmount = itemAct.BSCAmount;

          // The base is clamped at zero. For example, an act with BSC 40 and a remaining base of
          // 50 ends at 0 and leaves 10 for later acts. With BSC 100 and a base of 30 the act keeps
          // 70.
          if (SysMath.CompareDoubles(itemAct.BSCAmount, bscDiffs.Base) >= 0)
          {
            itemAct.BSCAmount -= bscDiffs.Base;
            bscDiffs.Base = 0;
          }
          else
          {
            bscDiffs.Base -= itemAct.BSCAmount;
            itemAct.BSCAmount = 0;
          }

          if (SysMath.CompareDoubles(itemAct.AddonsOnBSC, 0) != 0 && SysMath.CompareDoubles(originalAmount, 0) != 0)
          {
            // originalAmount is read before the base reduction above; when it is zero no ratio
            // exists and this act is skipped here.
            double adjustedAddons =
              SysMath.Round(itemAct.AddonsOnBSC / originalAmount * itemAct.BSCAmount, 2);

            // The most this act gives up is the addons in proportion to the removed base. For
            // example, with BSC going from 100 to 70 and addons of 10, adjustedAddons is 7 and
            // amountToAdjust is 3.
            double amountToAdjust = itemAct.AddonsOnBSC - adjustedAddons;

            // Continuing the example, with an addons difference of 5, 3 is less than 5, so the act
            // drops to 7 and 2 remains for later acts. With a difference of 2, only 2 would be
            // subtracted, leaving 8.
            if (SysMath.CompareDoubles(amountToAdjust, bscDiffs.Addons) >= 0)
            {
              itemAct.AddonsOnBSC -= bscDiffs.Addons;
              bscDiffs.Addons = 0;
            }
            else
            {
              itemAct.AddonsOnBSC = adjustedAddons;
              bscDiffs.Addons -= amountToAdjust;
            }
          }

          // Sales tax is reduced the same way, using the same ratio of new to original BSC amount.
          if (SysMath.CompareDoubles(itemAct.SalesTaxOnBSC, 0) != 0 && SysMath.CompareDoubles(originalAmount, 0) != 0)
          {
            double adjustedSalesTax =
              SysMath.Round(itemAct.SalesTaxOnBSC / originalAmount * itemAct.BSCAmount, 2);

            double amountToAdjust = itemAct.SalesTaxOnBSC - adjustedSalesTax;

            if (SysMath.CompareDoubles(amountToAdjust, bscDiffs.SalesTax) >= 0)
            {
              itemAct.SalesTaxOnBSC -= bscDiffs.SalesTax;
              bscDiffs.SalesTax = 0;
            }
            else
            {
              itemAct.SalesTaxOnBSC = adjustedSalesTax;
              bscDiffs.SalesTax -= amountToAdjust;
            }
          }

          // Every act that passes the filters is stamped, even when the amounts it absorbed were
          // zero.
          itemAct.SupplementNum = PaymentTracker.SupplementNum;

          // This return only ends the walk of the current header. The outer loop still calls the
          // method for each of the remaining headers.
          if (bscDiffs.ContainsNonZero() == false)
            return;
        }
      }
    }

    /// <summary>
    /// Returns the ID of the act with the highest value for this BSC code, or -1 when no
    /// non-deleted, non-direct-replacement act has that code.
    /// </summary>
    private int FindItemActWithLargestBSC(string bscCode, bool addons, bool salesTax)
    {
      // Starting at `double.MinValue` lets any matching act win, even one whose value is zero.
      // That is why callers check for zero separately.
      double highest = double.MinValue;
      int highestID = -1;

      foreach (IPTHeaderDoc header in PaymentTracker.Worksheet.Items)
      {
        FindItemActWithLargestBSC(header, bscCode, addons, salesTax,
          ref highest, ref highestID);
      }

      return highestID;
    }

    private void FindItemActWithLargestBSC(IPTHeaderDoc header,
      string bscCode, bool addons, bool salesTax,
      ref double highest, ref int highestID)
    {
      foreach (IPTItemDoc item in header.Items)
      {
        foreach (IPTItemActDoc itemAct in item.Items)
        {
          // NOT apply any modifications to deleted items.
          if (itemAct.Deleted == true)
            continue;

          // DO NOT APPLY ANY MODIFICATIONS TO DIRECT REPLACEMENTS.
          if (itemAct.IsDirectReplacement == true)
            continue;

          if (itemAct.BSCCode != bscCode)
            continue;

          // When both flags are true, addons take precedence; sales tax is used only when addons
          // is false.
          if (addons == true)
          {
            // Because the comparison is strictly greater, the act found first keeps the lead on a
            // tie.
            if (SysMath.CompareDoubles(itemAct.AddonsOnBSC, highest) > 0)
            {
              highest = itemAct.AddonsOnBSC;
              highestID = itemAct.ID;
            }
          }
          else if (salesTax == true)
          {
            if (SysMath.CompareDoubles(itemAct.SalesTaxOnBSC, highest) > 0)
            {
              highest = itemAct.SalesTaxOnBSC;
              highestID = itemAct.ID;
            }
          }
          else
          {
            if (SysMath.CompareDoubles(itemAct.BSCAmount, highest) > 0)
            {
              highest = itemAct.BSCAmount;
              highestID = itemAct.ID;
            }
          }
        }
      }
    }

    /// <summary>
    /// Takes each remaining difference (base, addons, sales tax) from the act currently holding the
    /// most of it. Each act is emptied before moving to the next largest, until the remainder fits.
    /// </summary>
    private void ApplyBscDiffToLargest(string bscCode, BscDiffs bscDiffs)
    {
      while (true)
      {
        // The search is repeated on each pass because emptying an act changes which act is
        // largest.
        int highestID = FindItemActWithLargestBSC(bscCode, false, false);
        if (highestID < 0)
          break;

        IPTItemActDoc itemActDoc;
        _estData.Estimate.Get(highestID, out itemActDoc);

        // For example, acts holding 60 and 30 with a base of 70: 60 is less than 70, so that act
        // goes to 0 and 10 remains. Next, 30 covers 10 and ends at 20. A zero or negative
        // remainder is always absorbed by the first act found, and that act is stamped.
        if (SysMath.CompareDoubles(itemActDoc.BSCAmount, bscDiffs.Base) >= 0)
        {
          itemActDoc.BSCAmount -= bscDiffs.Base;
          bscDiffs.Base = 0;
          itemActDoc.SupplementNum = PaymentTracker.SupplementNum;
          break;
        }

        // If the largest is zero, no act has anything left to take, and this stop is what ends the
        // loop. The unabsorbed remainder stays in `bscDiffs.Base`.
        if (SysMath.CompareDoubles(itemActDoc.BSCAmount, 0) == 0)
          break;

        bscDiffs.Base -= itemActDoc.BSCAmount;
        itemActDoc.BSCAmount = 0;
        itemActDoc.SupplementNum = PaymentTracker.SupplementNum;
      }

      // Addons
      while (true)
      {
        // Addons run independently of the base loop, again starting from the act with the largest
        // `AddonsOnBSC`.
        int highestID = FindItemActWithLargestBSC(bscCode, true, false);
        if (highestID < 0)
          break;

        IPTItemActDoc itemActDoc;
        _estData.Estimate.Get(highestID, out itemActDoc);

        if (SysMath.CompareDoubles(itemActDoc.AddonsOnBSC, bscDiffs.Addons) >= 0)
        {
          itemActDoc.AddonsOnBSC -= bscDiffs.Addons;
          bscDiffs.Addons = 0;
          itemActDoc.SupplementNum = PaymentTracker.SupplementNum;
          break;
        }

        if (SysMath.CompareDoubles(itemActDoc.AddonsOnBSC, 0) == 0)
          break;

        bscDiffs.Addons -= itemActDoc.AddonsOnBSC;
        itemActDoc.AddonsOnBSC = 0;
        itemActDoc.SupplementNum = PaymentTracker.SupplementNum;
      }

      // Sales Tax
      while (true)
      {
        int highestID = FindItemActWithLargestBSC(bscCode, false, true);
        if (highestID < 0)
          break;

        IPTItemActDoc itemActDoc;
        _estData.Estimate.Get(highestID, out itemActDoc);

        if (SysMath.CompareDoubles(itemActDoc.SalesTaxOnBSC, bscDiffs.SalesTax) >= 0)
        {
          itemActDoc.SalesTaxOnBSC -= bscDiffs.SalesTax;
          bscDiffs.SalesTax = 0;
          itemActDoc.SupplementNum = PaymentTracker.SupplementNum;
          // Returning here has the same effect as breaking, since the sales tax loop is the last
          // step of the method.
          return;
        }

        if (SysMath.CompareDoubles(itemActDoc.SalesTaxOnBSC, 0) == 0)
          break;

        bscDiffs.SalesTax -= itemActDoc.SalesTaxOnBSC;
        itemActDoc.SalesTaxOnBSC = 0;
        itemActDoc.SupplementNum = PaymentTracker.SupplementNum;
      }
    }

    /// <summary>
    /// Adds each nonzero floating difference to a single act and then clears it. A difference stays
    /// nonzero only when both candidate targets for its category are null.
    /// </summary>
    private void ApplyFloatingDiffs()
    {
      // Must run first so the `_lastDiff*` targets are filled before they are read.
      SetLastDiffCovsFromNew();

      // An act can be added more than once, for example when it is the target for both addons and
      // sales tax. Each entry is processed separately below.
      List<IPTItemActDoc> adjustedDoc = new List<IPTItemActDoc>();
      if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0)
      {
        // Candidates are tried in a fixed order. First comes the diff act, then the same act, and
        // each must have a positive value that stays positive after the change. Then the diff act
        // and the same act are tried again with no such checks. For example, addons of 10 with a
        // difference of -12 would give -2, so the checked attempts fail.
        if (_lastDiffAddons != null &&
          SysMath.CompareDoubles(_lastDiffAddons.GetAddons(), 0) > 0 &&
          SysMath.CompareDoubles(_lastDiffAddons.GetAddons() + _floatingAddonsDiff, 0) > 0)
        {
          // Addons are checked through `GetAddons()` but changed through `BaseAddons`.
          _lastDiffAddons.BaseAddons += _floatingAddonsDiff;
          adjustedDoc.Add(_lastDiffAddons);
          _floatingAddonsDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0 && _lastSameAddons != null &&
          SysMath.CompareDoubles(_lastSameAddons.GetAddons(), 0) > 0 &&
          SysMath.CompareDoubles(_lastSameAddons.GetAddons() + _floatingAddonsDiff, 0) > 0)
        {
          _lastSameAddons.BaseAddons += _floatingAddonsDiff;
          adjustedDoc.Add(_lastSameAddons);
          _floatingAddonsDiff = 0;
        }
        // This unconditional fallback can leave a zero or negative value on the act.
        if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0 && _lastDiffAddons != null)
        {
          _lastDiffAddons.BaseAddons += _floatingAddonsDiff;
          adjustedDoc.Add(_lastDiffAddons);
          _floatingAddonsDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0 && _lastSameAddons != null)
        {
          _lastSameAddons.BaseAddons += _floatingAddonsDiff;
          adjustedDoc.Add(_lastSameAddons);
          _floatingAddonsDiff = 0;
        }
      }

      // Sales tax follows the same four-step order, changing `BaseSalesTax`.
      if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0)
      {
        if (_lastDiffSalesTax != null &&
          SysMath.CompareDoubles(_lastDiffSalesTax.GetSalesTax(), 0) > 0 &&
          SysMath.CompareDoubles(_lastDiffSalesTax.GetSalesTax() + _floatingSalesTaxDiff, 0) > 0)
        {
          _lastDiffSalesTax.BaseSalesTax += _floatingSalesTaxDiff;
          adjustedDoc.Add(_lastDiffSalesTax);
          _floatingSalesTaxDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0 && _lastSameSalesTax != null &&
          SysMath.CompareDoubles(_lastSameSalesTax.GetSalesTax(), 0) > 0 &&
          SysMath.CompareDoubles(_lastSameSalesTax.GetSalesTax() + _floatingSalesTaxDiff, 0) > 0)
        {
          _lastSameSalesTax.BaseSalesTax += _floatingSalesTaxDiff;
          adjustedDoc.Add(_lastSameSalesTax);
          _floatingSalesTaxDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0 && _lastDiffSalesTax != null)
        {
          _lastDiffSalesTax.BaseSalesTax += _floatingSalesTaxDiff;
          adjustedDoc.Add(_lastDiffSalesTax);
          _floatingSalesTaxDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0 && _lastSameSalesTax != null)
        {
          _lastSameSalesTax.BaseSalesTax += _floatingSalesTaxDiff;
          adjustedDoc.Add(_lastSameSalesTax);
          _floatingSalesTaxDiff = 0;
        }
      }

      // Recoverable depreciation follows the same order, changing `RecDepreciation` directly.
      if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0)
      {
        if (_lastDiffRecDeprec != null &&
          SysMath.CompareDoubles(_lastDiffRecDeprec.RecDepreciation, 0) > 0 &&
          SysMath.CompareDoubles(_lastDiffRecDeprec.RecDepreciation + _floatingRecDeprecDiff, 0) > 0)
        {
          _lastDiffRecDeprec.RecDepreciation += _floatingRecDeprecDiff;
          adjustedDoc.Add(_lastDiffRecDeprec);
          _floatingRecDeprecDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0 && _lastSameRecDeprec != null &&
          SysMath.CompareDoubles(_lastSameRecDeprec.RecDepreciation, 0) > 0 &&
          SysMath.CompareDoubles(_lastSameRecDeprec.RecDepreciation + _floatingRecDeprecDiff, 0) > 0)
        {
          _lastSameRecDeprec.RecDepreciation += _floatingRecDeprecDiff;
          adjustedDoc.Add(_lastSameRecDeprec);
          _floatingRecDeprecDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0 && _lastDiffRecDeprec != null)
        {
          _lastDiffRecDeprec.RecDepreciation += _floatingRecDeprecDiff;
          adjustedDoc.Add(_lastDiffRecDeprec);
          _floatingRecDeprecDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0 && _lastSameRecDeprec != null)
        {
          _lastSameRecDeprec.RecDepreciation += _floatingRecDeprecDiff;
          adjustedDoc.Add(_lastSameRecDeprec);
          _floatingRecDeprecDiff = 0;
        }
      }

      // Non-recoverable depreciation follows the same order as the other three categories.
      if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0)
      {
        if (_lastDiffNonRecDeprec != null &&
          SysMath.CompareDoubles(_lastDiffNonRecDeprec.NonRecDepreciation, 0) > 0 &&
          SysMath.CompareDoubles(_lastDiffNonRecDeprec.NonRecDepreciation + _floatingNonRecDeprecDiff, 0) > 0)
        {
          _lastDiffNonRecDeprec.NonRecDepreciation += _floatingNonRecDeprecDiff;
          adjustedDoc.Add(_lastDiffNonRecDeprec);
          _floatingNonRecDeprecDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0 && _lastSameNonRecDeprec != null &&
          SysMath.CompareDoubles(_lastSameNonRecDeprec.NonRecDepreciation, 0) > 0 &&
          SysMath.CompareDoubles(_lastSameNonRecDeprec.NonRecDepreciation + _floatingNonRecDeprecDiff, 0) > 0)
        {
          _lastSameNonRecDeprec.NonRecDepreciation += _floatingNonRecDeprecDiff;
          adjustedDoc.Add(_lastSameNonRecDeprec);
          _floatingNonRecDeprecDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0 && _lastDiffNonRecDeprec != null)
        {
          _lastDiffNonRecDeprec.NonRecDepreciation += _floatingNonRecDeprecDiff;
          adjustedDoc.Add(_lastDiffNonRecDeprec);
          _floatingNonRecDeprecDiff = 0;
        }
        if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0 && _lastSameNonRecDeprec != null)
        {
          _lastSameNonRecDeprec.NonRecDepreciation += _floatingNonRecDeprecDiff;
          adjustedDoc.Add(_lastSameNonRecDeprec);
          _floatingNonRecDeprecDiff = 0;
        }
      }

      int count = adjustedDoc.Count;
      for (int cnt = 0; cnt < count; cnt++)
      {
        // Each adjusted act passes through `AdjustDeferredIfNecessary` before it receives the
        // current supplement number.
        AdjustDeferredIfNecessary(adjustedDoc[cnt], true);
        adjustedDoc[cnt].SupplementNum = PaymentTracker.SupplementNum;
      }
    }

    /// <summary>
    /// For each act in the old tracker, finds its counterpart in the current estimate. When the
    /// counterpart is unchanged, it gets the old supplement number back.
    /// </summary>
    private void ResetSupplementNumbers(IPaymentTrackerDoc oldPT)
    {
      foreach (IPTHeaderDoc oldHeader in oldPT.Worksheet.Items)
      {
        ResetSupplementNumbers(oldHeader);
      }
    }
    private void ResetSupplementNumbers(IPTHeaderDoc oldHeader)
    {
      foreach (IPTItemDoc oldItem in oldHeader.Items)
      {
        foreach (IPTItemActDoc oldItemAct in oldItem.Items)
        {
          ResetSupplementNumbers(oldHeader.Name, oldItem.Cat, oldItem.Sel, oldItemAct);
        }
      }
    }
    /// <summary>
    /// Acts with no counterpart are skipped and keep whatever supplement number they already have.
    /// </summary>
    private void ResetSupplementNumbers(string headerName,
      string cat, string sel, IPTItemActDoc oldItemAct)
    {
      IPTItemActDoc newItemAct;
      // If the lookup by header name fails, it is retried with a null header name. When both fail,
      // nothing is changed.
      if (FindItemAct(headerName, cat, sel, oldItemAct, out newItemAct) == false)
      {
        if (FindItemAct(null, cat, sel, oldItemAct, out newItemAct) == false)
          return;
      }

      IPTItemDoc oldItem;
      // This overwrites the `oldItemAct` parameter with the act loaded by ID and also fetches its
      // parent item. `RefID` is compared through that item.
      _estData.Estimate.Get(oldItemAct.ID, out oldItemAct, out oldItem);

      IPTItemDoc newItem;
      _estData.Estimate.Get(newItemAct.ID, out newItemAct, out newItem);

      // If the Supplement Numbers differ,
      // but most of the other values look the same, reset.
      if (newItemAct.SupplementNum != oldItemAct.SupplementNum &&
        newItemAct.IsDirectReplacement == oldItemAct.IsDirectReplacement &&
        SysMath.CompareDoubles(oldItemAct.AdjustedTotal(), newItemAct.AdjustedTotal()) == 0 &&
        SysMath.CompareDoubles(oldItemAct.BaseAmount, newItemAct.BaseAmount) == 0 &&
        SysMath.CompareDoubles(oldItemAct.BSCAmount, newItemAct.BSCAmount) == 0 &&
        SysMath.CompareDoubles(oldItemAct.GetAddons(), newItemAct.GetAddons()) == 0 &&
        SysMath.CompareDoubles(oldItemAct.GetSalesTax(), newItemAct.GetSalesTax()) == 0 &&
        SysMath.CompareDoubles(oldItemAct.SalvageInsured, newItemAct.SalvageInsured) == 0 &&
        SysMath.CompareDoubles(oldItemAct.RecDepreciation, newItemAct.RecDepreciation) == 0 &&
        SysMath.CompareDoubles(oldItemAct.NonRecDepreciation, newItemAct.NonRecDepreciation) == 0 &&
        oldItem.RefID == newItem.RefID && oldItemAct.AddedOnSupplement == newItemAct.AddedOnSupplement)
      {
        // Every listed field must match within `CompareDoubles` tolerance, along with the flags,
        // `RefID` and `AddedOnSupplement`. A single mismatch keeps the new number.
        newItemAct.SupplementNum = oldItemAct.SupplementNum;
      }
    }

    // Determines if two worksheets are equal
    private static bool ComparePaymentTrackerWorksheets(
      IPaymentTrackerDoc oldPT, IPaymentTrackerDoc newPT)
    {
      // The comparison is by position: headers, items and acts are paired in order, so the same
      // content in a different order counts as unequal.
      IPTWorksheetDoc oldWorksheet = oldPT.Worksheet;
      IPTWorksheetDoc newWorksheet = newPT.Worksheet;

      // Compares the number of headers
      if (oldWorksheet.Items.Count != newWorksheet.Items.Count)
        return false;

      // Compares all headers
      IPTHeaderDoc oldHeader, newHeader;
      // `Zip` stops at the shorter sequence, so the count check above is what ensures every header
      // is compared.
      var headerQuery = oldWorksheet.Items.Zip(newWorksheet.Items,
        (first, second) => new { oldHeader = first, newHeader = second });
      foreach (var zip in headerQuery)
      {
        oldHeader = zip.oldHeader;
        newHeader = zip.newHeader;

        // Header properties are not compared directly; only the items and acts beneath them are.
        if (ComparePaymentTrackerWorksheets(oldHeader, newHeader) == false)
          return false;
      }

      return true;
    }

    private static bool ComparePaymentTrackerWorksheets(
      IPTHeaderDoc oldHeader, IPTHeaderDoc newHeader)
    {
      // As at the worksheet level, unequal counts return false before `Zip` could silently drop
      // the extra items.
      if (oldHeader.Items.Count != newHeader.Items.Count)
        return false;

      // Compares all header items
      IPTItemDoc oldItem, newItem;
      var itemQuery = oldHeader.Items.Zip(newHeader.Items,
        (first, second) => new { oldItem = first, newItem = second });
      foreach (var zip in itemQuery)
      {
        oldItem = zip.oldItem;
        newItem = zip.newItem;

        // Compares the size of the total item acts
        if (oldItem.Items.Count != newItem.Items.Count)
          return false;

        // Item-level fields are compared with `!=`, so for strings this is an ordinal,
        // case-sensitive match.
        if (oldItem.Desc != newItem.Desc || oldItem.CoverageID != newItem.CoverageID ||
          oldItem.SubCoverage != newItem.SubCoverage)
        {
          return false;
        }

        // Compares all item acts
        IPTItemActDoc oldItemAct, newItemAct;
        var actQuery = oldItem.Items.Zip(newItem.Items,
          (first, second) => new { oldItemAct = first, newItemAct = second });
        foreach (var act in actQuery)
        {
          oldItemAct = act.oldItemAct;
          newItemAct = act.newItemAct;

          // Uses extension method to compare the relevant parts
          if (oldItemAct.Compare(newItemAct) == false)
            return false;

          // `Deleted` and `IsDirectReplacement` are checked in addition to the `Compare`
          // extension, so a difference in either makes the worksheets unequal.
          if (oldItemAct.Deleted != newItemAct.Deleted)
            return false;
          if (oldItemAct.IsDirectReplacement != newItemAct.IsDirectReplacement)
            return false;
        }
      }

      return true;
    }
  }
}
