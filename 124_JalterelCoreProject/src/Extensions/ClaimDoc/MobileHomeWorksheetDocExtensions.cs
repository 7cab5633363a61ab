/*
 * Copies a mobile home worksheet field by field and derives its valuation figures from the doc's
 * current properties: replacement cost, depreciation and actual cash value for the structure and
 * its added options, and a payable cap built from the used book value. The derived figures are
 * computed on each call and never written back, so they always follow whatever CopyTo or the
 * caller last set on the doc.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class MobileHomeWorksheetDocExtensions {

        /// <summary>
        /// Factor applied to UsedBookValue by both GetMaxPayableAmt and GetMultipliedUsedBookValue,
        /// so changing it moves both figures together.
        /// </summary>
        public const double USED_BOOK_VAL_MULTIPLIER = 1.5;

        /// <summary>
        /// The receiver is the source; each property is assigned to dest one by one, so a property
        /// added to the worksheet interface is not carried over until a line is added here.
        /// </summary>
        public static void CopyTo(this IMobileHomeWorksheetDoc source, IMobileHomeWorksheetDoc dest) {
            dest.AdditionalOptionsRC = source.AdditionalOptionsRC;
            dest.AdditionalOptionsRCDepreciation = source.AdditionalOptionsRCDepreciation;
            dest.AdditionsOption = source.AdditionsOption;
            dest.Amount = source.Amount;
            dest.AmountsB = source.AmountsB;
            dest.AmountsC = source.AmountsC;
            dest.Appr1Dealer = source.Appr1Dealer;
            dest.Appr1MakeOfRepl = source.Appr1MakeOfRepl;
            dest.Appr1ReplAvail = source.Appr1ReplAvail;
            dest.Appr1Value = source.Appr1Value;
            dest.Appr2Dealer = source.Appr2Dealer;
            dest.Appr2MakeOfRepl = source.Appr2MakeOfRepl;
            dest.Appr2ReplAvail = source.Appr2ReplAvail;
            dest.Appr2Value = source.Appr2Value;
            dest.AvgDealerAppr = source.AvgDealerAppr;
            dest.BookUsed = source.BookUsed;
            dest.BookVal = source.BookVal;
            dest.Cost = source.Cost;
            dest.CoversFlood = source.CoversFlood;
            dest.DealerViewUnit = source.DealerViewUnit;
            dest.Examiner = source.Examiner;
            dest.FurnitureIncl = source.FurnitureIncl;
            dest.LandIncluded = source.LandIncluded;
            dest.Manufacturer = source.Manufacturer;
            dest.Model = source.Model;
            dest.New = source.New;
            dest.NumAxles = source.NumAxles;
            dest.NumBedrooms = source.NumBedrooms;
            dest.OtherInsCo = source.OtherInsCo;
            dest.PolicyNum = source.PolicyNum;
            dest.PurchaseDate = source.PurchaseDate;
            dest.RCActionsOptions = source.RCActionsOptions;
            dest.Remarks1 = source.Remarks1;
            dest.Remarks2 = source.Remarks2;
            dest.Repairable = source.Repairable;
            dest.SalvageVal = source.SalvageVal;
            dest.Salvor = source.Salvor;
            dest.SerialNum = source.SerialNum;
            dest.Size = source.Size;
            dest.StructureDepreciation = source.StructureDepreciation;
            dest.TypeFoundation = source.TypeFoundation;
            dest.TypeOfPolicy = source.TypeOfPolicy;
            dest.TypeTieDown = source.TypeTieDown;
            dest.Used = source.Used;
            dest.UsedBookValue = source.UsedBookValue;
            dest.ValueNew = source.ValueNew;
            dest.WheelsOnUnit = source.WheelsOnUnit;
            dest.Year = source.Year;
            dest.Color = source.Color;
        }

        /// <summary>
        /// ValueNew less StructureDepreciation, passed through SysMath.AtLeastZero; GetTotalACV
        /// uses the same inputs without that call.
        /// </summary>
        public static double GetValueUsed(this IMobileHomeWorksheetDoc doc) {
            return SysMath.AtLeastZero(doc.ValueNew - doc.StructureDepreciation);
        }

        public static double GetAdditionalOptionsAC(this IMobileHomeWorksheetDoc doc) {
            return SysMath.AtLeastZero(doc.AdditionalOptionsRC - doc.AdditionalOptionsRCDepreciation);
        }

        /// <summary>
        /// Structure plus options replacement cost, e.g. ValueNew 40000 and AdditionalOptionsRC
        /// 5000 give 45000.
        /// </summary>
        public static double GetTotalRC(this IMobileHomeWorksheetDoc doc) {
            return doc.ValueNew + doc.AdditionalOptionsRC;
        }

        public static double GetTotalDepreciation(this IMobileHomeWorksheetDoc doc) {
            return doc.StructureDepreciation + doc.AdditionalOptionsRCDepreciation;
        }

        /// <summary>
        /// Computed inline as total replacement cost minus total depreciation with no AtLeastZero,
        /// so it goes negative when depreciation exceeds cost: 45000 - (8000 + 1000) = 36000, but
        /// 10000 - (12000 + 0) = -2000.
        /// </summary>
        public static double GetTotalACV(this IMobileHomeWorksheetDoc doc) {
            return doc.ValueNew + doc.AdditionalOptionsRC - (doc.StructureDepreciation + doc.AdditionalOptionsRCDepreciation);
        }

        /// <summary>
        /// Used book value times the multiplier plus RCActionsOptions, e.g. 20000 × 1.5 + 2000 =
        /// 32000.
        /// </summary>
        public static double GetMaxPayableAmt(this IMobileHomeWorksheetDoc doc) {
            return doc.UsedBookValue * USED_BOOK_VAL_MULTIPLIER + doc.RCActionsOptions;
        }

        /// <summary>
        /// Same product as in GetMaxPayableAmt without RCActionsOptions; with the figures above it
        /// returns 30000.
        /// </summary>
        public static double GetMultipliedUsedBookValue(this IMobileHomeWorksheetDoc doc) {
            return doc.UsedBookValue * USED_BOOK_VAL_MULTIPLIER;
        }

    }
}
