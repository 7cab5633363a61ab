using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// There are extension methods to facilitate management and manipulation of
    /// CoveragePrintFilters.
    /// </summary>
    public static class CoveragePrintFiltersExtensions
    {
        /// <summary>
        /// Copies the contents of this CoveragePrintFilters to another CoveragePrintFilters.
        /// </summary>
        /// <param name="source">The filters that the content would be copied from.</param>
        /// <param name="dest">The filters that we want the content copied to.</param>
        public static void CopyTo(this ICoveragePrintFilters source, ICoveragePrintFilters dest)
        {
            // Dest is cleared first, then refilled with new items created by dest, so neither list
            // shares filter objects with the other.
            dest.Items.Clear();
            foreach (ICoveragePrintFilter sCmp in source.Items)
            {
                ICoveragePrintFilter dCmp = dest.CreateItem();
                sCmp.CopyTo(dCmp);
                dest.Items.Add(dCmp);
            }
        }

        /// <summary>
        /// Creates a new CoveragePrintFilter, sets the contents, and will add the
        /// CoveragePrintFilter to CoveragePrintFilters.
        /// </summary>
        /// <param name="self">The CoveragePrintFilters that will have new item added in the end.</param>
        /// <param name="coverageName">The name of the new coverage name.</param>
        /// <param name="coverageType">The type of the new coverage.</param>
        /// <param name="additionalCovType">The type of the Additional Coverage.</param>
        public static void Add(this ICoveragePrintFilters self, string coverageName, CovBaseType coverageType, AdditionalCovType additionalCovType)
        {
            // No duplicate check is made here; callers that need unique filters should call Find
            // first.
            ICoveragePrintFilter filter = self.CreateItem();
            filter.CovName = coverageName;
            filter.CovType = coverageType;
            filter.AdditionalCoverageType = additionalCovType;
            self.Items.Add(filter);
        }

        /// <summary>
        /// Searches the current Print Filters for one that has a matching coverage name,
        /// and covarage base type.  It will not search the SubLimits of the Filters.
        /// </summary>
        /// <param name="self">The <see cref="ICoveragePrintFilters"/> that will be manipulated.</param>
        /// <param name="toFind">An <see cref="ICoveragePrintFilter"/> that is the choice of the user.</param>
        /// <returns>True if there is a match.</returns>
        public static bool Find(this ICoveragePrintFilters self, ICoveragePrintFilter toFind)
        {
            ICoveragePrintFilter filterSelected;
            return self.Find(toFind, out filterSelected);
        }

        /// <summary>
        /// Searches the current Print Filters for one that has a matching coverage name,
        /// and covarage base type.  It will not search the SubLimits of the Filters.
        /// </summary>
        /// <param name="toFind">An <see cref="ICoveragePrintFilter"/> that is the choice of the user.</param>
        /// <returns>True if there is a match.</returns>
        private static bool Find(this ICoveragePrintFilters self, ICoveragePrintFilter toFind, out ICoveragePrintFilter result)
        {
            return self.Find(toFind.CovName, toFind.CovType, toFind.AdditionalCoverageType, out result);
        }
        /// <summary>
        /// Searches the current Print Filters for one that has a matching coverage name,
        /// and covarage base type.  It will not search the SubLimits of the Filters.
        /// </summary>
        /// <param name="self">The <see cref="ICoveragePrintFilters"/> that will be manipulated.</param>
        /// <param name="name">Teh name of the coverage that the user has selected.</param>
        /// <param name="type">The type of the coverage that the user has selected.</param>
        /// <param name="additionalCovType">The type of additonal coverage the user has selected.</param>
        /// <param name="filter">An <see cref="ICoveragePrintFilter"/> that is the choice of the user.</param>
        /// <returns>True if there is a match.</returns>
        private static bool Find(this ICoveragePrintFilters self, string name, CovBaseType type, AdditionalCovType additionalCovType, out ICoveragePrintFilter filter)
        {
            foreach (ICoveragePrintFilter tf in self.Items)
            {
                filter = tf;
                // All three fields must match exactly, with a case-sensitive name. The out value
                // is the first matching filter, or null when none matches.
                if (filter.CovName == name && filter.CovType == type && filter.AdditionalCoverageType == additionalCovType)
                {
                    return true;
                }
            }

            filter = null;
            return false;
        }

        /// <summary>
        /// Takes a coverage and its sublimits and attempts to match it against
        /// existing filters.
        /// 
        /// This coverage's name would be compared, as would each of this coverage's
        /// sublimit names.
        /// </summary>
        /// <param name="self">The Collection of filters.</param>
        /// <param name="cov">The coverage.</param>
        /// <param name="filter">The matched filter. Null if no match is found.</param>
        /// <returns>True if one of the filters matches this coverage in some way.</returns>
        public static bool Find(this ICoveragePrintFilters self, ICoverageDoc cov, AdditionalCovType additionalCovType, out ICoveragePrintFilter filter)
        {
            foreach (ICoveragePrintFilter tf in self.Items)
            {
                filter = tf;
                // Type and additional type must match before any name is tried. Then the coverage
                // name or any sublimit Feature is accepted, and the first filter in list order
                // wins.
                if (filter.CovType == cov.Type && filter.AdditionalCoverageType == additionalCovType)
                {
                    if (filter.CovName == cov.Name)
                    {
                        return true;
                    }

                    foreach (ISubLimitDoc subCoverageDoc in cov.SubLimits.Items)
                    {
                        if (filter.CovName == subCoverageDoc.Feature)
                        {
                            return true;
                        }
                    }
                }
            }

            filter = null;
            return false;
        }

        /// <summary>
        /// Informs the caller if one of the filters in the collection passed
        /// matches the coverage name, its type, and additional coverage type.
        /// when a match is found, the additional coverage type is checked.
        /// </summary>
        /// <param name="self">The <see cref="ICoveragePrintFilters"/></param>
        /// <param name="coverageName">An additional limit definition.</param>
        /// <param name="type">Coverage Type for this filter match check.</param>
        /// <param name="additionalCovType"><see cref="AdditionalCovType"/> for this filter.</param>
        /// <param name="filter">The matched filter.</param>
        /// <returns>True if there is a match for this addtional limit.</returns>
        public static bool Find(this ICoveragePrintFilters self, string coverageName, string subLimitName, CovBaseType type, AdditionalCovType additionalCovType, out ICoveragePrintFilter filter)
        {
            foreach (ICoveragePrintFilter tf in self.Items)
            {
                filter = tf;
                // Either name is enough, so a filter named after the sublimit also matches the
                // parent coverage and the reverse. Type and additional type must still match
                // exactly.
                if ((filter.CovName == coverageName || filter.CovName == subLimitName))
                {
                    if (filter.CovType == type)
                    {
                        if (filter.AdditionalCoverageType == additionalCovType)
                        {
                            return true;
                        }
                    }
                }
            }

            filter = null;
            return false;
        }
    }
}
