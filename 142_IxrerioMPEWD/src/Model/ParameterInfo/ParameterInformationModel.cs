/*
 * Groups the pricing, add-ons and report text models for one estimate, building all three from the
 * same EDPL and read-only flag.
 */
namespace Ixrerio.MP.EWD.Model.ParameterInfo {
    using Core.Sys;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.MP.ClaimManager.Model;

    public class ParameterInformationModel : ClaimManagerModel {
        #region Properties

        public PricingModel PricingModel { get; private set; }

        public AddOnsModel AddOnsModel { get; private set; }

        public ReportTextModel ReportTextModel { get; private set; }

        /// <summary>
        /// Without an explicit flag, read-only mode comes from the estimate's status at the time of
        /// construction.
        /// </summary>
        public ParameterInformationModel([NotNull] EDPL estDataPricelist) : this(estDataPricelist,estDataPricelist!=null && estDataPricelist.ED.IsReadOnlyStatus()) { }

        public ParameterInformationModel([NotNull] EDPL estDataPricelist, bool isReadOnly) : base(estDataPricelist.ED) {
            if (estDataPricelist!=null) {
                EstDataPriceList=estDataPricelist;

                PricingModel=new PricingModel(estDataPricelist,isReadOnly);

                AddOnsModel=new AddOnsModel(estDataPricelist,isReadOnly);

                ReportTextModel=new ReportTextModel(estDataPricelist, isReadOnly);
            }
        }

        public EDPL EstDataPriceList { get; private set; }
        #endregion

        /// <summary>
        /// The status is queried on each read, so it can differ from the flag given to the
        /// sub-models when they were built.
        /// </summary>
        public bool ReadOnly {
            get { return EstDataPriceList.ED.IsReadOnlyStatus(); }
        }

        #region Overridden Properties

        public override string Template { get { return string.Empty; } }
        #endregion
    }
}
