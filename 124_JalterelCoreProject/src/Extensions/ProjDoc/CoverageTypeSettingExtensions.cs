/*
 * Copies a coverage type setting onto another: CoverageSelect is assigned, and the print filters
 * go through their own CopyTo into dest's existing filters.
 */
using Jalterel.Core.Project.ProjDoc;
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class CoverageTypeSettingExtensions
    {
        public static void CopyTo(this ICoverageTypeSetting source, ICoverageTypeSetting dest)
        {
            dest.CoverageSelect = source.CoverageSelect;
            source.CoveragePrintFilters.CopyTo(dest.CoveragePrintFilters);
        }
    }
}
