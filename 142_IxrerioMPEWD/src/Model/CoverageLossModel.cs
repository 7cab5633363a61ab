/*
 * Claim-manager model for a coverage and loss view that also serves as an inspection model. It
 * passes the estimate data to the base model, exposes that data's Xm8State as State, and carries
 * the denial kind, denial text and the checkbox, visibility and enabled flags as plain properties
 * for other code to set and read. Template is always an empty string.
 */
namespace Ixrerio.MP.EWD.Model
{
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;
    using Core.Sys;
    using System;

    public class CoverageLossModel: Ixrerio.MP.ClaimManager.Model.ClaimManagerModel, IInspectionModel
    {
        public CoverageLossModel([NotNull] EstData estData) : base(estData)
        {
            if (estData == null)
            {
                throw new System.ArgumentNullException("estData");
            }
        }

        [NotNull]
        public IXm8State State
        {
            get
            {
                return EstData.Xm8State;
            }
        }

        [NotNull]
        public override string Template
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Each of these is an independent auto-property; nothing here keeps Denial and the
        /// checkbox flags consistent with each other.
        /// </summary>
        public DenialEnum Denial { get; set; }
        public Boolean CoveredLossChecked {get; set;}
        public Boolean PartialDenialChecked {get; set;}
        public Boolean DenialChecked {get; set;}
        public Boolean NonDenialLetterChecked {get; set;}
        public String DenialText {get; set;}
        public Boolean DenialVisible {get; set;}
        public Boolean DenialTextEnabled {get; set;}
    }
}
