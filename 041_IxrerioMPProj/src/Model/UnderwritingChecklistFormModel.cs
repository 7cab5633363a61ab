/*
 * Carries the estimate, its state object and a read-only flag for the underwriting checklist form,
 * plus whether the dialog was accepted.
 */
namespace Ixrerio.MP.Proj.Model
{
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Interface.ITables;


    public class UnderwritingChecklistFormModel :  IModel
    {
        public bool DialogAccepted { get; internal set; }
        public IXm8State Xm8State { get; set; }
        public EstData EstData { get; set; }
        public bool ReadOnly { get; set; }

        #region Constructor
        public UnderwritingChecklistFormModel([NotNull] EstData estData, bool readOnly)
        {
            ReadOnly = readOnly;
            EstData = estData;
            // Xm8State is copied from the estimate once here, so a later EstData assignment does
            // not update it.
            Xm8State = EstData.Xm8State;
        }
        #endregion

    }
}
