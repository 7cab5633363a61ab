/*
 * Backs the appraisal recap view with the recap document from the project's claim info. It also
 * runs the shared appraisal validation before the caller goes on. IsValidAsync checks the cause of
 * loss, exclusions and salvage through AppraisalPlusModel.IsValid. On failure it passes the
 * message and the completion callback to ShowMessage when one is attached. With no handler
 * attached, completion proceeds with true, just as on success.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Core.Data;
using Core.Busi.XactNet;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Busi.Monetary;
using Ixrerio.MP.Global;
using Ixrerio.MP.Contact;
using Ixrerio.MP.Proj;
using Ixrerio.Rpt.XVAB;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AppraisalRecapModel : ClaimManagerModel
    {
        public AppraisalRecapModel([NotNull] EstData estData) : base(estData)
        {
        }

        public override string Template => "APPRAISAL_RECAP_EVVEZO";

        /// <summary>
        /// The cast requires EstData to be a ProjectDoc; any other EstData type throws
        /// InvalidCastException on access.
        /// </summary>
        [NotNull] public AppraisalRecapDoc AppraisalRecap => ((ProjectDoc)EstData).ClaimInfo.AppraisalRecap;
        [NotNull] public AppraisalLossRecap LossRecap => AppraisalRecap.LossRecap;

        /// <summary>
        /// Receives the validation message plus the caller's completion callback, so the handler
        /// decides which result to report.
        /// </summary>
        internal Action<string, Action<bool>> ShowMessage;

        override internal void IsValidAsync(Action<bool> onComplete)
        {
            string message;
            if (!AppraisalPlusModel.IsValid(IsReadOnly, AppraisalRecap.CauseOfLoss, AppraisalRecap.Exclusions, AppraisalRecap.Salvage, " ", out message))
            {
                // Copying the delegate to a local keeps the null check and the call on the same
                // instance if the field is reassigned meanwhile.
                var showMessage = ShowMessage;
                if (showMessage != null)
                {
                    // The handler owns onComplete from here, and this method reports nothing
                    // itself.
                    showMessage(message, onComplete);
                }
                else
                {
                    SysAction.RunAction(onComplete, true);
                }
            }
            else
            {
                SysAction.RunAction(onComplete, true);
            }
        }
    }
}
