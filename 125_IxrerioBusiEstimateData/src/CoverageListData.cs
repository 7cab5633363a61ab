/*
 * Holds a profile-list selection item for a coverage along with two extra values: an estimate-only
 * flag and a coverage base type. Loading and comparison are extended to include these values. The
 * static factory builds an entry from a coverage document. Base coverages get a key scoped to the
 * instance with no user, other coverages a key scoped to the user with no instance, and only
 * non-base coverages are flagged estimate-only. Compare looks at the flag only when all fields are
 * compared.
 */
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Structure to provide Item and estimate check.
    /// </summary>
    public class CoverageListData : ProfileListData
    {
        /// <summary>
        /// When only the item is given, the entry is estimate-only and structural.
        /// </summary>
        public CoverageListData(Core.Interface.ITables.ProfileListSelectionItem item, bool estimateOnly = true, CovBaseType type = CovBaseType.Structural) : base(item)
        {
            EstimateOnly = estimateOnly;
            CovType = type;
        }

        /// <summary>
        /// Copies through LoadFrom, so the base fields and both added properties come across from
        /// the peer.
        /// </summary>
        public CoverageListData(CoverageListData peer)
        {
            LoadFrom(peer);
        }

        /// <summary>
        /// (project only) show hide in project-only mode true: hide from the list in project-only mode; exclude false: don't hide
        /// </summary>
        public bool EstimateOnly { get; set; }

        public CovBaseType CovType { get; set; }

        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            // With all fields compared, a non-CoverageListData other returns 1, so it sorts after
            // this entry. Otherwise bool.CompareTo puts entries with EstimateOnly false before
            // true, and only a tie falls through to the base comparison.
            if (fields == FieldsToCompareEnum.All)
            {
                CoverageListData data = other as CoverageListData;
                if (data == null)
                {
                    return 1;
                }

                var checkComareTo = EstimateOnly.CompareTo(data.EstimateOnly);
                if (checkComareTo != 0)
                {
                    return checkComareTo;
                }
            }

            return base.Compare(other, fields, comparisonType);
        }

        public static CoverageListData CoverageDocToCoverageListData(ICoverageDoc cov, IXm8State xm8State)
        {
            // The coverage code falls back to Name when CoverageOptionsCode is null or empty.
            string covCode = (cov.CoverageOptionsCode.IsNullOrEmpty() ? cov.Name : cov.CoverageOptionsCode);
            bool isBaseCoverage = EstData.IsBaseCoverage(covCode);

            // A base coverage uses the instance and user 0; any other coverage uses instance 0 and
            // the user's Xid.
            ProfileListKey key = new ProfileListKey((isBaseCoverage ? xm8State.Instance : 0), (isBaseCoverage ? 0 : xm8State.UserXid), xm8State.ProfileCode, ProfileListType.Coverage, covCode);
            // The item text is the numeric value of the coverage type, written as a string.
            return new CoverageListData(new ProfileListSelectionItem(key, ((int)cov.Type).ToString()), !isBaseCoverage, cov.Type);
        }

        public override void LoadFrom(ITableData item)
        {
            base.LoadFrom(item);

            // A source of any other type loads only the base fields, and both added properties
            // keep their current values.
            CoverageListData data = item as CoverageListData;
            if (data == null)
            {
                return;
            }

            EstimateOnly = data.EstimateOnly;
            CovType = data.CovType;
        }
    }
}
