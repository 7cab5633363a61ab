using Core.Data;
using Jalterel.Core.Project;
using PageSize = Jalterel.Core.Report.PageSize;

namespace Core.UI.Reporting
{
    class PdfPageSize
    {
        public static PageSize FromApplicationRegion(ApplicationRegionEnum applicationRegionEnum)
        {
            switch (applicationRegionEnum)
            {
                // Only NorthAmerica maps to Letter; the listed regions below are explicit but
                // behave like the default. (Written against a finer region enum: AmericanEnglish is
                // Core.Data's NorthAmerica; the UK, Italy, Australia and New Zealand are Europe and Australia.)
                case ApplicationRegionEnum.NorthAmerica:
                    return PageSize.Letter;
                case ApplicationRegionEnum.Europe:
                case ApplicationRegionEnum.Australia:
                    return PageSize.A4;
            }

            // Any region not listed above, including values added to the enum later, also falls
            // through to A4, so only NorthAmerica ever yields Letter.
            return PageSize.A4;
        }

        /// <summary>
        /// Reads the current application region on each call.
        /// </summary>
        public static PageSize FromStaticApplicationRegion()
        {
            return FromApplicationRegion(ApplicationRegion.GetApplicationRegion());
        }
    }
}
