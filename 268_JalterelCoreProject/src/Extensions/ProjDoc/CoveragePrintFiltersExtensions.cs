namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using global::Jalterel.Core.Project.ProjDoc;

    /// <summary>Extension methods for the <see cref="ICoveragePrintFilters"/>.</summary>
    public static class CoveragePrintFiltersExtensions
    {
        /// <summary>Finds the specified coverage filter.</summary>
        /// <param name="self">The<see cref="ICoveragePrintFilters" />.</param>
        /// <param name="cov">The coverage.</param>
        /// <param name="additionalCovType">Type of the additional cov.</param>
        /// <param name="filter">[OUT] The coverage filter.</param>
        /// <returns>A value indicating whether the coverage exists for the given filter type.</returns>
        public static bool Find(this ICoveragePrintFilters self, ICoverageDoc cov, Pricelist.AdditionalCovType additionalCovType, out ICoveragePrintFilter filter)
        {
            foreach (var item in self.Items)
            {
                filter = item;
                // The filter must match both the coverage type and the additional type before any
                // name is compared.
                if (filter.CovType == cov.Type && filter.AdditionalCoverageType == additionalCovType)
                {
                    if (filter.CovName == cov.Name)
                    {
                        return true;
                    }

                    // A filter named after any sub limit feature of the coverage also matches, so
                    // the first such filter in the list is returned.
                    foreach (var subCov in cov.SubLimits.Items)
                    {
                        if (filter.CovName == subCov.Feature) return true;
                    }
                }
            }

            // filter is only null when nothing matched; during the loop it holds each item in
            // turn.
            filter = null;
            return false;
        }

        /// <summary>Finds the specified coverage filter.</summary>
        /// <param name="self">The<see cref="ICoveragePrintFilters" />.</param>
        /// <param name="coverageName">Name of the coverage.</param>
        /// <param name="subLimitName">Name of the sub limit.</param>
        /// <param name="type">The type.</param>
        /// <param name="additionalCovType">Type of the additional cov.</param>
        /// <param name="filter">[OUT] The coverage filter.</param>
        /// <returns>A value indicating whether the coverage exists for the given filter type.</returns>
        public static bool Find(this ICoveragePrintFilters self, string coverageName, string subLimitName, Pricelist.CovBaseType type, Pricelist.AdditionalCovType additionalCovType, out ICoveragePrintFilter filter)
        {
            foreach (var item in self.Items)
            {
                filter = item;
                // Either name can match, so a filter named after the sub limit is found even when
                // the coverage name differs.
                if (filter.CovName == coverageName || filter.CovName == subLimitName)
                {
                    if (filter.CovType == type && filter.AdditionalCoverageType == additionalCovType) return true;
                }
            }

            filter = null;
            return false;
        }
    }
}
