/*
 * Backs the appraisal plus report, whose document and loss recap are fetched from the claim info
 * on every read. IsValidAsync checks four text fields through the static IsValid. On failure it
 * hands the message and its own callback to ShowMessage, so that handler decides what onComplete
 * receives. When the data is valid, or when no ShowMessage handler is set, onComplete receives
 * true.
 */
using System;
using System.Text;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AppraisalPlusModel : ClaimManagerModel
    {
        public AppraisalPlusModel([NotNull] EstData estData)
          : base(estData)
        {
        }

        public override string Template
        {
            get { return "APPRAISAL_PLUS_EVVEZO"; }
        }

        [NotNull]
        public AppraisalPlusDoc AppraisalPlus
        {
            get { return EstData.ClaimInfo.AppraisalPlus; }
        }

        [NotNull]
        public AppraisalLossRecap LossRecap
        {
            get { return AppraisalPlus.LossRecap; }
        }

        /// <summary>
        /// Set by the caller. On the failure path this code does not call onComplete itself, so the
        /// handler must invoke the Action&lt;bool&gt; it is given.
        /// </summary>
        internal Action<string, Action<bool>> ShowMessage;

        internal override void IsValidAsync(Action<bool> onComplete)
        {
            string reason;
            if (!IsValid(IsReadOnly, AppraisalPlus.CauseOfLoss, AppraisalPlus.Exclusions, AppraisalPlus.Salvage,
                AppraisalPlus.OtherInsurance, out reason))
            {
                if (ShowMessage != null)
                    ShowMessage(reason, onComplete);
                else
                    SysAction.RunAction(onComplete, true);
            }
            else
                SysAction.RunAction(onComplete, true);
        }

        /// <summary>
        /// Static and stateless, so it needs no model instance. Read-only data always passes, with
        /// reason left null. Otherwise each null or empty field adds its label in this order: cause
        /// of loss, exclusions, salvage, other insurance.
        /// </summary>
        internal static bool IsValid(bool isReadOnly, string causeOfLoss, string exclusions, string salvage,
            string otherInsurance, out string reason)
        {
            reason = null;
            bool isValid = true;
            if (isReadOnly)
                return true;

            var fieldsRequired = new List<string>();
            if (string.IsNullOrEmpty(causeOfLoss))
            {
                fieldsRequired.Add(RS.XC_CM_APP_PLUS_APPARENT_COL);
                isValid = false;
            }

            if (string.IsNullOrEmpty(exclusions))
            {
                fieldsRequired.Add(RS.XC_CM_APP_PLUS_ITEMS_EXCLUDE);
                isValid = false;
            }

            if (string.IsNullOrEmpty(salvage))
            {
                fieldsRequired.Add(RS.XC_CM_APP_PLUS_SALVAGE_SUBROG) ;
                isValid = false;
            }

            if (string.IsNullOrEmpty(otherInsurance))
            {
                fieldsRequired.Add(RS.XC_CM_APP_PLUS_OTHER_INS);
                isValid = false;
            }

            if (!isValid)
            {
                var requiredList = new StringBuilder();
                var index = 0;
                // One missing field gives its label followed by FIELD_REQUIRED. With more, the
                // first label is written alone, middle labels get a ", " prefix, and the last goes
                // through MULT_FIELDS_REQUIRED. For example, missing A, B and C give "A, B"
                // followed by MULT_FIELDS_REQUIRED(C).
                foreach (var fieldItem in fieldsRequired)
                {
                    index++;
                    if (index == 1)
                        requiredList.Append(fieldItem);
                    if (index == fieldsRequired.Count)
                    {
                        if (index == 1)
                        {
                            requiredList.Append(" " + RS.XC_CM_APP_PLUS_FIELD_REQUIRED);
                            break;
                        }
                        requiredList.Append(RS.XC_CM_APP_PLUS_MULT_FIELDS_REQUIRED(fieldItem));
                    }
                    else
                    {
                        if (index != 1)
                            requiredList.Append(", " + fieldItem);
                    }
                }
                reason = requiredList.ToString();
            }

            return isValid;
        }
    }
}   // End of namespace Ixrerio.MP.ClaimManager.Model
