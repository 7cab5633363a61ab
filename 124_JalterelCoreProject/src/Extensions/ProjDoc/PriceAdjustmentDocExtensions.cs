/*
 * Copies a price adjustment's type, code and percent, and builds the string key used to match
 * adjustments to each other.
 */
using System;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PriceAdjustmentDocExtensions
    {
        public static void CopyTo(this IPriceAdjustmentDoc source, IPriceAdjustmentDoc dest)
        {
            dest.Type = source.Type;
            dest.Code = source.Code;
            dest.UserPercent = source.UserPercent;
        }

        public static string GetIndexKey(PriceAdjustmentType type, string code)
        {
            // The key is a type digit, a colon and the code, so LaborComponent with "DRY" gives
            // "1:DRY". MiscItems drops the code and gives "3:" for any code. A type not listed
            // gives ":" followed by the code.
            string codeElement = String.Empty;
            switch (type)
            {
                case PriceAdjustmentType.LaborComponent:
                    codeElement = "1"; break;
                case PriceAdjustmentType.MaterialCategory:
                    codeElement = "2"; break;
                case PriceAdjustmentType.MiscItems:
                    codeElement = "3"; code = "";  break;
                case PriceAdjustmentType.SubcontractorCategory:
                    codeElement = "4"; break;

            }
            codeElement += ":" + code;

            return codeElement;
        }
    }
}
