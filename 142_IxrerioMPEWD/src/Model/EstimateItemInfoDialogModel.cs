/*
 * Builds the display text for an estimate item's info dialog from a TransferItemDoc. Codes are
 * turned into display text through the EDPL's translator, and each priced activity becomes a row.
 * The constructor fills the text properties first, then calls BuildActivityModelCollection. That
 * method walks the item's activities in order and, when both "+" and "-" activities are present,
 * appends one combined "&" row. The item's Homeowner flag decides how labor is summed, which
 * adjustment fills the market-condition column, and which of the two Show flags is true.
 */
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class EstimateItemInfoDialogModel : IModel
    {
        /// <summary>
        /// Reads through EDPL on every access, so it only works once the constructor has assigned
        /// EDPL; PriceAttributes depends on that order.
        /// </summary>
        [NotNull]
        internal IXm8State Xm8State => EDPL.ED.Xm8State;

        [NotNull]
        internal EDPL EDPL { get; private set; }

        [NotNull]
        internal TransferItemDoc TransferItem { get; private set; }

        [NotNull]
        public string Category { get; private set; }

        [NotNull]
        public string Selector { get; private set; }

        [NotNull]
        public string DefaultActivity { get; private set; }

        [NotNull]
        public string Description { get; private set; }

        [NotNull]
        public string Calculation { get; private set; }

        [NotNull]
        public string UnitCode { get; private set; }

        [NotNull]
        public string PriceAttributes { get; private set; }

        [NotNull]
        public string LifeExpectancy { get; private set; }

        [NotNull]
        public string MaxDepreciation { get; private set; }

        [NotNull]
        public string IncludeInStrtLineDeprec { get; private set; }

        /// <summary>
        /// These two flags are always opposite, both taken from TransferItem.Homeowner at the end
        /// of the constructor.
        /// </summary>
        public bool ShowMarketCondition { get; [NotNull] private set; }
        public bool ShowHousingAdjCondition { get; [NotNull] private set; }

        [NotNull]
        public ObservableCollection<ActivityInfoModel> ActivityInfoModels { get; private set; }

        /// <summary>
        /// Not set by this model; it stays unassigned until something outside the constructor sets
        /// it.
        /// </summary>
        [NotNull]
        public ActivityInfoModel SelectedItemActivity { get; set; }

        /// <summary>
        /// The EstimateItemInfoDialogModel is the model for the UI and is where any business logic should go.
        /// </summary>
        public EstimateItemInfoDialogModel([NotNull] TransferItemDoc transferItemDoc, [NotNull] EDPL edpl)
        {
            // Must come first because Xm8State, used for PriceAttributes below, reads through
            // EDPL.
            EDPL = edpl;

            var translator = edpl.ED.Translator;

            // Must be set before BuildActivityModelCollection, which reads
            // TransferItem.ItemActivities and TransferItem.Homeowner.
            TransferItem = transferItemDoc;

            Category = translator.CatCodeToDisplay(transferItemDoc.Cat);
            Selector = translator.SelCodeToDisplay(transferItemDoc.Cat, transferItemDoc.Sel);
            DefaultActivity = translator.ActCodeToDisplay(transferItemDoc.Act);
            Description = translator.ItemDescToDisplay(transferItemDoc.Cat, transferItemDoc.Sel, transferItemDoc.Desc);
            Calculation = translator.CalcToDisplay(transferItemDoc.Calc);
            UnitCode = translator.UnitCodeToDisplay(transferItemDoc.Unit);
            // The parts are joined with " / ", and whether the ShowManhourAndProdRate feature is
            // available is passed through to shape the string.
            PriceAttributes = TransferItemDoc.GetPriceAttrString(transferItemDoc, " / ", Xm8State.IsAvailable(AvailableEnum.ShowManhourAndProdRate));
            // Rounded to two decimal places before conversion to text.
            LifeExpectancy = SysMath.Round(transferItemDoc.GetLifeExpectancy(), 2).ToString();
            MaxDepreciation = transferItemDoc.MaxDeprecPercent.ToString();
            // The XVACV flag picks the localized yes or no text.
            IncludeInStrtLineDeprec = transferItemDoc.XVACV ? RS.EWD2_YES : RS.EWD2_NO;

            ActivityInfoModels = BuildActivityModelCollection();
            ShowMarketCondition = !TransferItem.Homeowner;
            ShowHousingAdjCondition = TransferItem.Homeowner;
        }

        [NotNull]
        private ObservableCollection<ActivityInfoModel> BuildActivityModelCollection()
        {
            // Stays empty when the item has no activities, because GetFirst then fails and the
            // loop is skipped.
            var modelCollection = new ObservableCollection<ActivityInfoModel>();

            TransferItemActivitiesDoc temporaryDoc = TransferItem.ItemActivities;

            TransferItemActivityDoc temporaryActivityDoc;
            double temporaryLabor;
            double temporaryMaterial;
            double temporaryEquipment;
            double temporaryMarketCondition;
            // Set inside the loop; both must end up true before the combined "&" row is added.
            bool containsNegativeAct = false;
            bool containsPositiveAct = false;

            if (temporaryDoc.GetFirst(out temporaryActivityDoc))
            {
                do
                {
                    if (temporaryActivityDoc.Act == "+")
                    {
                        containsPositiveAct = true;
                    }

                    if (temporaryActivityDoc.Act == "-")
                    {
                        containsNegativeAct = true;
                    }

                    // Homeowner rows use base labor only and show HomeownerAdjustment; other rows
                    // add burden and markup and show MarketConditions. Example: LabBase 10,
                    // LabBurden 2, LabMarkup 1 gives labor 13 when not homeowner, and 10 when
                    // homeowner.
                    if (TransferItem.Homeowner)
                    {
                        temporaryLabor = temporaryActivityDoc.LabBase;
                        temporaryMarketCondition = temporaryActivityDoc.HomeownerAdjustment;
                    }
                    else
                    {
                        temporaryLabor = temporaryActivityDoc.LabBase + temporaryActivityDoc.LabBurden +
                                         temporaryActivityDoc.LabMarkup;
                        temporaryMarketCondition = temporaryActivityDoc.MarketConditions;
                    }

                    temporaryMaterial = temporaryActivityDoc.MatTotal;
                    temporaryEquipment = temporaryActivityDoc.Equipment;

                    // The unit price sums the four columns as shown for this row. Example: labor
                    // 13, material 5, equipment 0, market 0.5 gives 18.5, formatted with
                    // QuickLookup.UnitPriceDecPlaces, while the other columns always use "n2".
                    double unitPriceSum = temporaryLabor + temporaryMaterial + temporaryEquipment + temporaryMarketCondition;
                    var model = new ActivityInfoModel()
                    {
                        Doc = temporaryActivityDoc,
                        Act = temporaryActivityDoc.Act,
                        Labor = temporaryLabor.ToString("n2"),
                        Material = temporaryMaterial.ToString("n2"),
                        Equipment = temporaryEquipment.ToString("n2"),
                        MarketCondition = temporaryMarketCondition.ToString("n2"),
                        UnitPrice =
                            SysString.FormatNumber(unitPriceSum, EDPL.ED.QuickLookup.UnitPriceDecPlaces)
                    };
                    modelCollection.Add(model);
                } while (temporaryDoc.GetNext(ref temporaryActivityDoc));
            }

            // A combined row is added only when the loop saw both a "+" and a "-" activity.
            if (containsNegativeAct)
            {
                if (containsPositiveAct)
                {
                    TransferItemActivityDoc combinedPositiveActivity;
                    // The results of Get are not checked; the loop has already found rows with
                    // both codes.
                    temporaryDoc.Get("+", out combinedPositiveActivity);
                    TransferItemActivityDoc combinedNegativeActivity;
                    temporaryDoc.Get("-", out combinedNegativeActivity);
                    
                    // Applies the same homeowner rule as the per-activity rows, with each column
                    // summing the "+" and "-" values.
                    if (TransferItem.Homeowner)
                    {
                        temporaryLabor = combinedPositiveActivity.LabBase + combinedNegativeActivity.LabBase;
                        temporaryMarketCondition = combinedPositiveActivity.HomeownerAdjustment + combinedNegativeActivity.HomeownerAdjustment;
                    }
                    else
                    {
                        temporaryLabor = combinedPositiveActivity.LabBase + combinedNegativeActivity.LabBase +
                                        combinedPositiveActivity.LabBurden + combinedNegativeActivity.LabBurden +
                                        combinedPositiveActivity.LabMarkup + combinedNegativeActivity.LabMarkup;
                        temporaryMarketCondition = combinedPositiveActivity.MarketConditions + combinedNegativeActivity.MarketConditions;
                    }

                    temporaryMaterial = combinedPositiveActivity.MatTotal + combinedNegativeActivity.MatTotal;
                    temporaryEquipment = combinedPositiveActivity.Equipment + combinedNegativeActivity.Equipment;

                    double unitPriceSum = temporaryLabor + temporaryMaterial + temporaryEquipment + temporaryMarketCondition;
                    // This row has no backing Doc and uses Act "&". Its unit price is formatted to
                    // a fixed 2 decimals, not UnitPriceDecPlaces. Example: labor 13 and 4,
                    // material 5 and 1, no equipment or market gives labor 17.00 and unit price
                    // 23.00.
                    var model = new ActivityInfoModel()
                    {
                        Doc = null,
                        Act = "&",
                        Labor = temporaryLabor.ToString("n2"),
                        Material = temporaryMaterial.ToString("n2"),
                        Equipment = temporaryEquipment.ToString("n2"),
                        MarketCondition = temporaryMarketCondition.ToString("n2"),
                        UnitPrice = SysString.FormatNumber(unitPriceSum, 2)
                    };
                    modelCollection.Add(model);
                }
            }

            return modelCollection;
        }

        /// <summary>
        /// One display row of the activity grid, with every amount already formatted as text; Doc
        /// is null for the combined "&amp;" row.
        /// </summary>
        public class ActivityInfoModel : IModel
        {
            [NotNull]
            public TransferItemActivityDoc Doc { get; set; }

            [NotNull]
            public string Act { get; internal set; }

            [NotNull]
            public string Labor { get; internal set; }

            [NotNull]
            public string Material { get; internal set; }

            [NotNull]
            public string Equipment { get; internal set; }

            [NotNull]
            public string MarketCondition { get; internal set; }

            [NotNull]
            public string UnitPrice { get; internal set; }
        }
    }
}
