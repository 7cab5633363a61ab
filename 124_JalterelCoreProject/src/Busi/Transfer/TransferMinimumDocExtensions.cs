/*
 * Builds, copies and compares transfer minimum docs. FillFromProject and SetAsUsedInEstimateInfo
 * fill an existing doc from a project minimum or from project defaults, and both resolve coverage
 * names through SetCoverageInfo. The GetFromPricelist overloads create a new item from a
 * price-list minimum group. Matches compares business content loosely, with coverage matched by ID
 * or by names, while EqualsIgnoringID compares almost every copied field exactly. The Add methods
 * on the minimums collection use EqualsIgnoringID to avoid duplicates.
 */
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferMinimumDocExtensions
  {
    /// <summary>
    /// Two nulls match and a single null does not. PhaseID, the Modified flags, PWI, Apply, RefID,
    /// LineNumber, session, PLId and ID are ignored. Doubles go through SysMath helpers rather than
    /// ==.
    /// </summary>
    public static bool Matches(this ITransferMinimumDoc min1, ITransferMinimumDoc min2)
    {
      if (min1 == null || min2 == null)
        return min1 == null && min2 == null;

      return
        min1.Category == min2.Category &&
        min1.Selector == min2.Selector &&
        min1.Description == min2.Description &&
        SysMath.CompareDoubles(min1.Amount, min2.Amount) == 0 &&
        min1.Taxable == min2.Taxable &&
        min1.TaxJobType == min2.TaxJobType &&
        min1.OPable == min2.OPable &&
        SysMath.CompareDoubles(min1.DepreciationPercent, min2.DepreciationPercent) == 0 &&
        min1.Recoverable == min2.Recoverable &&
        min1.CoverageInfoMatches(min2) &&
        SysMath.AreEqual(min1.LockedAmount, min2.LockedAmount);
    }

    /// <summary>
    /// When both docs know a positive coverage ID, that ID decides alone. For example, IDs 5 and 7
    /// give false even if the names agree. With IDs 5 and 0, the result falls back to base type,
    /// name and additional type.
    /// </summary>
    private static bool CoverageInfoMatches(this ITransferMinimumDoc doc, ITransferMinimumDoc peer)
    {
      //The coverage ID has to match if both are provided 
      var docSublimitID = doc.KnownCoverageID;
      var peerSublimitID = peer.KnownCoverageID;
      if (docSublimitID > 0 && peerSublimitID > 0)
        return docSublimitID == peerSublimitID;

      //Otherwise, just compare the names
      return doc.CoverageBaseType == peer.CoverageBaseType &&
             doc.CoverageName == peer.CoverageName &&
             doc.AdditionalCoverageType == peer.AdditionalCoverageType;
    }

    /// <summary>
    /// Overwrites every field on dest, including ID and PLId. AddCopy relies on this and then lets
    /// AddUnlessMatchExistsIgnoringID either reuse an existing ID or assign a new one.
    /// </summary>
    public static void CopyTo(this ITransferMinimumDoc source, ITransferMinimumDoc dest)
    {
      dest.PLId = source.PLId;
      dest.ID = source.ID;
      dest.Category = source.Category;
      dest.Selector = source.Selector;
      dest.Description = source.Description;
      dest.Amount = source.Amount;
      dest.Taxable = source.Taxable;
      dest.TaxJobType = source.TaxJobType;
      dest.OPable = source.OPable;
      dest.PhaseID = source.PhaseID;
      dest.DepreciationPercent = source.DepreciationPercent;
      dest.Recoverable = source.Recoverable;
      dest.DescModified = source.DescModified;
      dest.AmountModified = source.AmountModified;
      dest.PWI = source.PWI;
      dest.Apply = source.Apply;
      dest.ApplyModified = source.ApplyModified;
      dest.RefID = source.RefID;
      dest.LineNumber = source.LineNumber;
      dest.LastModifiedSessionID = source.LastModifiedSessionID;
      dest.LockedAmount = source.LockedAmount;
      dest.KnownCoverageID = source.KnownCoverageID;
      dest.KnownSublimitID = source.KnownSublimitID;
      dest.CoverageBaseType = source.CoverageBaseType;
      dest.CoverageName = source.CoverageName;
      dest.AdditionalCoverageType = source.AdditionalCoverageType;
      dest.SublimitName = source.SublimitName;
    }

    /// <summary>
    /// Uses exact == on doubles, so amounts differing by rounding count as different. It covers the
    /// project references, session and coverage IDs and names, and skips only ID and PLId, which
    /// makes a fresh copy compare equal to its source.
    /// </summary>
    public static bool EqualsIgnoringID(this ITransferMinimumDoc doc, ITransferMinimumDoc other)
    {
      return doc.Category == other.Category &&
             doc.Selector == other.Selector &&
             doc.Description == other.Description &&
             doc.Amount == other.Amount &&
             doc.Taxable == other.Taxable &&
             doc.TaxJobType == other.TaxJobType &&
             doc.OPable == other.OPable &&
             doc.PhaseID == other.PhaseID &&
             doc.DepreciationPercent == other.DepreciationPercent &&
             doc.Recoverable == other.Recoverable &&
             doc.DescModified == other.DescModified &&
             doc.AmountModified == other.AmountModified &&
             doc.PWI == other.PWI &&
             doc.Apply == other.Apply &&
             doc.ApplyModified == other.ApplyModified &&
             doc.RefID == other.RefID &&
             doc.LineNumber == other.LineNumber &&
             doc.LastModifiedSessionID == other.LastModifiedSessionID &&
             doc.LockedAmount == other.LockedAmount &&
             doc.KnownCoverageID == other.KnownCoverageID &&
             doc.KnownSublimitID == other.KnownSublimitID && 
             doc.CoverageBaseType == other.CoverageBaseType &&
             doc.CoverageName == other.CoverageName &&
             doc.AdditionalCoverageType == other.AdditionalCoverageType &&
             doc.SublimitName == other.SublimitName;
    }

    /// <summary>
    /// ID is not set here; AddUnlessMatchExistsIgnoringID assigns it when the item is added.
    /// </summary>
    public static void FillFromProject(this ITransferMinimumDoc doc, IProjectDoc projDoc, IMinimumDoc min, bool usedOutsideEstimate)
    {
      doc.PLId = min.PLId;

      doc.Category = min.Category;
      doc.Selector = min.Selector;
      doc.Description = min.Description;
      doc.Amount = min.Amount;
      doc.Taxable = min.Taxable;
      doc.TaxJobType = min.TaxJobType;
      doc.OPable = min.OPable;
      doc.PhaseID = min.PhaseID;
      doc.DepreciationPercent = min.DepreciationPercent;
      doc.Recoverable = min.Recoverable;
      doc.DescModified = min.DescModified;
      doc.AmountModified = min.AmountModified;
      doc.PWI = min.PWI;
      doc.Apply = min.Apply;
      doc.ApplyModified = min.ApplyModified;

      // When used outside the estimate, RefID, LineNumber and LastModifiedSessionID keep whatever
      // values doc already held.
      if (!usedOutsideEstimate)
      {
        //RefID is set to the project ID.
        doc.RefID = min.ID;
        doc.LineNumber = min.LineNumber;
        doc.LastModifiedSessionID = min.LastModifiedSessionID;
      }

      doc.LockedAmount = min.LockedAmount;

      // Coverage is resolved last. usedOutsideEstimate is passed through so that the known
      // coverage and sublimit IDs follow the same rule as RefID.
      doc.SetCoverageInfo(projDoc, min.CoverageID, min.SublimitID, usedOutsideEstimate);
    }

    /// <summary>
    /// The known IDs are stored only for estimate use, but the names are resolved in both cases. If
    /// covID is not found in the project, the coverage name fields stay unchanged. With covID 3
    /// found and sublimitID 0, base type, name and additional type are set and SublimitName is left
    /// as it was.
    /// </summary>
    public static void SetCoverageInfo(this ITransferMinimumDoc doc, IProjectDoc projDoc, int covID, int sublimitID, bool usedOutsideEstimate)
    {
      if (!usedOutsideEstimate)
      {
        doc.KnownCoverageID = covID;
        doc.KnownSublimitID = sublimitID;
      }

      ICoverageDoc cov;
      if (projDoc.Get(covID, out cov))
      {
        doc.CoverageBaseType = cov.Type;
        doc.CoverageName = cov.Name;
        doc.AdditionalCoverageType = cov.AdditionalCoverageType;

        if (sublimitID > 0)
        {
          var subLimit = cov.SubLimits.GetByID(sublimitID);
          if (subLimit != null)
            doc.SublimitName = subLimit.Feature;
        }
      }
    }

    /// <summary>
    /// Looks up the labor minimum group under the code built from category and selector. It returns
    /// null when the price list has none. The result is not added to the container.
    /// </summary>
    public static async Task<ITransferMinimumDoc> GetFromPricelist(ITransferContainerDoc container, IPriceListBaseAsync pl, string cat, string sel)
    {
      var plMin = await pl.GetLaborMinGroupByKey(Item.BuildCode(cat, sel));
      if (plMin == null)
        return null;

      return GetFromPricelist(container, plMin);
    }

    public static ITransferMinimumDoc GetFromPricelist(ITransferContainerDoc container, IPlMinimumDoc plMin)
    {
      // CreateItem only creates the item. The caller must add it and assign an ID, for example
      // through AddUnlessMatchExistsIgnoringID. TaxJobType, Recoverable and coverage are not set
      // here and can be filled by SetAsUsedInEstimateInfo.
      var newMin = container.Minimums.CreateItem();
      newMin.PLId = plMin.IdString;
      newMin.Category = plMin.Category;
      newMin.Selector = plMin.Selector;
      newMin.Description = plMin.Description;
      newMin.Amount = plMin.Amount;
      newMin.Taxable = plMin.Taxable;
      newMin.OPable = plMin.OPable;
      newMin.PhaseID = plMin.PhaseID;

      return newMin;
    }

    /// <summary>
    /// Overwrites Recoverable and TaxJobType with the project parameter defaults before resolving
    /// coverage.
    /// </summary>
    public static void SetAsUsedInEstimateInfo(
      this ITransferMinimumDoc doc, IProjectDoc projDoc, int covID, int sublimitID, bool usedOutsideEstimate)
    {
      doc.Recoverable = projDoc.Prm.DefaultRecoverable;
      doc.TaxJobType = projDoc.Prm.DefaultJobTaxType;
      doc.SetCoverageInfo(projDoc, covID, sublimitID, usedOutsideEstimate);
    }
  }
}
