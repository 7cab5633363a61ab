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
                // Only AmericanEnglish maps to Letter; the listed regions below are explicit but
                // behave like the default.
                case ApplicationRegionEnum.AmericanEnglish:
                    return PageSize.Letter;
                case ApplicationRegionEnum.AmericanSpanish:
                case ApplicationRegionEnum.CanadaEnglish:
                case ApplicationRegionEnum.CanadaFrench:
                case ApplicationRegionEnum.UnitedKingdom:
                case ApplicationRegionEnum.Australia:
                case ApplicationRegionEnum.NewZealand:
                case ApplicationRegionEnum.ItalyItalian:
                    return PageSize.A4;
            }

            // Any region not listed above, including values added to the enum later, also falls
            // through to A4, so only AmericanEnglish ever yields Letter.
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
