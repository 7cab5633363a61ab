/*
 * Builds, copies and compares transfer minimum documents, and fills in their coverage details from
 * a project. Project data arrives through FillFromProject or SetAsUsedInEstimateInfo, and both end
 * in SetCoverageInfo, where usedOutsideEstimate keeps the project's IDs out of the copy. There are
 * two comparisons. Matches checks a subset of fields, using SysMath for the numbers and its own
 * coverage matching. EqualsIgnoringID compares every field CopyTo copies except PLId and ID, using
 * plain equality.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferMinimumDocExtensions
  {
    /// <summary>
    /// Two nulls match and one null never matches. Otherwise PLId, ID, PhaseID, the modified flags,
    /// PWI, Apply, RefID, line and session data, KnownSublimitID and SublimitName are not compared.
    /// </summary>
    public static bool Matches(ITransferMinimumDoc min1, ITransferMinimumDoc min2)
    {
      if (min1 == null || min2 == null)
        return min1 == null && min2 == null;
      return min1.Category == min2.Category &&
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
    /// When both known coverage IDs are positive, they alone decide the result. If either is 0 or
    /// less (for example 5 and 0), the coverage type, name and additional type are compared
    /// instead.
    /// </summary>
    private static bool CoverageInfoMatches(this ITransferMinimumDoc doc, ITransferMinimumDoc peer)
    {
      var id1 = doc.KnownCoverageID;
      var id2 = peer.KnownCoverageID;
      if (id1 > 0 && id2 > 0)
        return id1 == id2;

      return doc.CoverageBaseType == peer.CoverageBaseType &&
             doc.CoverageName == peer.CoverageName &&
             doc.AdditionalCoverageType == peer.AdditionalCoverageType;
    }

    /// <summary>
    /// Copies every field including ID, so the copy shares the source's ID until it is reassigned.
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
    /// Uses plain == on amounts and percentages, where Matches goes through SysMath instead.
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
    /// ID is left unset here; AddUnlessMatchExistsIgnoringID assigns one when no equal item already
    /// exists.
    /// </summary>
    public static void FillFromProject(this ITransferMinimumDoc doc, IProjectDoc projDoc, ProjDoc.IMinimumDoc min, bool usedOutsideEstimate)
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
      // Outside an estimate, the source's ID, line number and session ID are not carried over, and
      // those fields keep their previous values.
      if (!usedOutsideEstimate)
      {
        doc.RefID = min.ID;
        doc.LineNumber = min.LineNumber;
        doc.LastModifiedSessionID = min.LastModifiedSessionID;
      }
      doc.LockedAmount = min.LockedAmount;
      doc.SetCoverageInfo(projDoc, min.CoverageID, min.SublimitID, usedOutsideEstimate);
    }

    /// <summary>
    /// The known IDs are recorded only inside an estimate, but the coverage type and names are
    /// looked up either way, so CoverageInfoMatches can still fall back to comparing them.
    /// </summary>
    public static void SetCoverageInfo(this ITransferMinimumDoc doc, IProjectDoc projDoc, int covID, int sublimitID, bool usedOutsideEstimate)
    {
      if (!usedOutsideEstimate)
      {
        doc.KnownCoverageID = covID;
        doc.KnownSublimitID = sublimitID;
      }
      // If no coverage has covID, the coverage type, name, additional type and sublimit name keep
      // their previous values.
      if (projDoc.Get(covID, out ProjDoc.ICoverageDoc cov))
      {
        doc.CoverageBaseType = cov.Type;
        doc.CoverageName = cov.Name;
        doc.AdditionalCoverageType = cov.AdditionalCoverageType;
        // A sublimit ID of 0 or less, or one that is not found, leaves SublimitName unchanged.
        if (sublimitID > 0)
        {
          var sublimit = cov.SubLimits.GetByID(sublimitID);
          if (sublimit != null)
            doc.SublimitName = sublimit.Feature;
        }
      }
    }

    /// <summary>
    /// Creates the item through the container's minimums factory but neither adds it nor gives it
    /// an ID. Fields not copied from the price list, such as TaxJobType and Recoverable, keep
    /// whatever CreateItem set.
    /// </summary>
    public static ITransferMinimumDoc GetFromPricelist(ITransferContainerDoc container, IPlMinimumDoc plMin)
    {
      ITransferMinimumDoc doc = container.Minimums.CreateItem();
      doc.PLId = plMin.IdString;
      doc.Category = plMin.Category;
      doc.Selector = plMin.Selector;
      doc.Description = plMin.Description;
      doc.Amount = plMin.Amount;
      doc.Taxable = plMin.Taxable;
      doc.OPable = plMin.OPable;
      doc.PhaseID = plMin.PhaseID;
      return doc;
    }

    /// <summary>
    /// Recoverable and TaxJobType come from the project's defaults rather than from any source
    /// minimum; coverage is then filled as in SetCoverageInfo.
    /// </summary>
    public static void SetAsUsedInEstimateInfo(this ITransferMinimumDoc doc, IProjectDoc projDoc, int covID, int sublimitID, bool usedOutsideEstimate)
    {
      doc.Recoverable = projDoc.Prm.DefaultRecoverable;
      doc.TaxJobType = projDoc.Prm.DefaultJobTaxType;
      doc.SetCoverageInfo(projDoc, covID, sublimitID, usedOutsideEstimate);
    }
  }
}
