/*
 * Exposes the loss details as plain pass-through properties over the coverage loss info document
 * taken once in the constructor. No value is copied into this model, so each read returns the
 * document's current value and each write lands in it at once. Unlike LossPayeeItem, no setter
 * raises a change notification or marks the estimate changed.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Loss details of the estimate (roof type and age, the full-replacement flags and the billing
    /// options): each value is read from and written straight to the estimate's coverage loss info.
    /// </summary>
    public class LossReportingModel : IModel
    {
        private readonly CovLossInfoDoc _covLossInfoDoc;

        public LossReportingModel([NotNull] EstData estData)
        {
            ED = estData;
            // The reference is kept, so every later read and write goes to this same document
            // instance.
            _covLossInfoDoc = estData.Adm.CoverageLossInfo;
        }

        public EstData ED { get; private set; }

        public string RoofType
        {
            get { return _covLossInfoDoc.RoofType; }
            set { _covLossInfoDoc.RoofType = value; }
        }

        /// <summary>
        /// Any int is passed through, including negative values, with no range check here.
        /// </summary>
        public int RoofAge
        {
            get { return _covLossInfoDoc.RoofAge; }
            set { _covLossInfoDoc.RoofAge = value; }
        }

        public bool FullRoofReplacement
        {
            get { return _covLossInfoDoc.FullRoofReplacement; }
            set { _covLossInfoDoc.FullRoofReplacement = value; }
        }

        public bool FullWoodFlooringReplacement
        {
            get { return _covLossInfoDoc.FullWoodFlooringReplacement; }
            set { _covLossInfoDoc.FullWoodFlooringReplacement = value; }
        }

        public bool FullHVACComponentReplacement
        {
            get { return _covLossInfoDoc.FullHVACComponentReplacement; }
            set { _covLossInfoDoc.FullHVACComponentReplacement = value; }
        }

        public bool FullFencingReplacement
        {
            get { return _covLossInfoDoc.FullFencingReplacement; }
            set { _covLossInfoDoc.FullFencingReplacement = value; }
        }

        public bool FullSidingReplacement
        {
            get { return _covLossInfoDoc.FullSidingReplacement; }
            set { _covLossInfoDoc.FullSidingReplacement = value; }
        }

        /// <summary>
        /// As with the other flags, the value is written with no validation.
        /// </summary>
        public bool PaidBillOnly
        {
            get { return _covLossInfoDoc.PaidBillOnly; }
            set { _covLossInfoDoc.PaidBillOnly = value; }
        }

        public bool Waiver
        {
            get { return _covLossInfoDoc.Waiver; }
            set { _covLossInfoDoc.Waiver = value; }
        }
    }
}
