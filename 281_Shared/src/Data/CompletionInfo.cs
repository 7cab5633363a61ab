/*
 * Builds the metadata a completion check uses: a table from each RequiredField value to its
 * resource text, and a list of claim-status reasons. The parameterless constructor fills the table
 * and starts ClaimStatuses as an empty ReasonList. The other constructor runs it first, then asks
 * the global data table for the XAReasonCodes document. It replaces ClaimStatuses from the
 * callback passed to GetAsync, so the list may still be empty when the constructor returns.
 */
using Ixrerio.Busi;
using Ixrerio.Data;

namespace Shared.Data
{
    public class CompletionInfo
    {
        public CompletionInfo()
        {
            // Each RequiredField below is keyed to the resource string of the same name.
            // REQUIRED_FIELD_DEFAULT is passed to the dictionary's constructor rather than stored
            // under a key.
            var reqFields = new Shared.Util.DefaultValueDictionary<RequiredField, string>(Res.RS.REQUIRED_FIELD_DEFAULT);
            reqFields.Add(RequiredField.ADM_FIRST_NAME, Res.RS.ADM_FIRST_NAME);
            reqFields.Add(RequiredField.ADM_ADDRESS, Res.RS.ADM_ADDRESS);
            reqFields.Add(RequiredField.ADM_PHONE, Res.RS.ADM_PHONE);
            reqFields.Add(RequiredField.ADM_EMAIL, Res.RS.ADM_EMAIL);
            reqFields.Add(RequiredField.ADM_DATE_CONTENTS_COMPLETED, Res.RS.ADM_DATE_CONTENTS_COMPLETED);
            reqFields.Add(RequiredField.ADM_DATE_CONTACTED, Res.RS.ADM_DATE_CONTACTED);
            reqFields.Add(RequiredField.ADM_DATE_OF_LOSS, Res.RS.ADM_DATE_OF_LOSS);
            reqFields.Add(RequiredField.ADM_DATE_RECEIVED, Res.RS.ADM_DATE_RECEIVED);
            reqFields.Add(RequiredField.ADM_DATE_ASSIGNED, Res.RS.ADM_DATE_ASSIGNED);
            reqFields.Add(RequiredField.ADM_DATE_INSPECTED, Res.RS.ADM_DATE_INSPECTED);
            reqFields.Add(RequiredField.ADM_DATE_ENTERED, Res.RS.ADM_DATE_ENTERED);
            reqFields.Add(RequiredField.ADM_ONSITE, Res.RS.ADM_ONSITE);
            reqFields.Add(RequiredField.ADM_ESTIMATED_ONSITE, Res.RS.ADM_ESTIMATED_ONSITE);
            reqFields.Add(RequiredField.ADM_DATE_PROJECTED_COMPLETE, Res.RS.ADM_DATE_PROJECTED_COMPLETE);
            reqFields.Add(RequiredField.ADM_DATE_PROJECTED_START, Res.RS.ADM_DATE_PROJECTED_START);
            reqFields.Add(RequiredField.ADM_PRINTED_ONSITE, Res.RS.ADM_PRINTED_ONSITE);
	    reqFields.Add(RequiredField.ADM_ONSITE_PAYMENT, Res.RS.ADM_ONSITE_PAYMENT);
            reqFields.Add(RequiredField.ADM_CLAIM_REP, Res.RS.ADM_CLAIM_REP);
            reqFields.Add(RequiredField.ADM_ESTIMATOR, Res.RS.ADM_ESTIMATOR);
            reqFields.Add(RequiredField.ADM_REFERENCE, Res.RS.ADM_REFERENCE);
            reqFields.Add(RequiredField.ADM_CONTRACTOR, Res.RS.ADM_CONTRACTOR);
            reqFields.Add(RequiredField.ADM_AGENCY, Res.RS.ADM_AGENCY);
            reqFields.Add(RequiredField.LOSS_INFO_CLAIM_NUM, Res.RS.LOSS_INFO_CLAIM_NUM);
            reqFields.Add(RequiredField.LOSS_INFO_POLICY_NUM, Res.RS.LOSS_INFO_POLICY_NUM);
            reqFields.Add(RequiredField.LOSS_INFO_POLICY_DATES, Res.RS.LOSS_INFO_POLICY_DATES);
            reqFields.Add(RequiredField.LOSS_INFO_TOL, Res.RS.LOSS_INFO_TOL);
            reqFields.Add(RequiredField.LOSS_INFO_COL, Res.RS.LOSS_INFO_COL);
            reqFields.Add(RequiredField.LOSS_INFO_CATASTROPHE, Res.RS.LOSS_INFO_CATASTROPHE);
            reqFields.Add(RequiredField.LOSS_INFO_AFO, Res.RS.LOSS_INFO_AFO);
            reqFields.Add(RequiredField.ADM_WATER_LOSS_CAT, Res.RS.ADM_WATER_LOSS_CAT);
            reqFields.Add(RequiredField.ADM_ROOMS_AFFECTED, Res.RS.ADM_ROOMS_AFFECTED);
            reqFields.Add(RequiredField.ADM_DENIAL_NOTES, Res.RS.ADM_DENIAL_NOTES);
            reqFields.Add(RequiredField.ADM_DENIAL_OPTION, Res.RS.ADM_DENIAL_OPTION);
            reqFields.Add(RequiredField.PRM_PRICE_LIST, Res.RS.PRM_PRICE_LIST);
            reqFields.Add(RequiredField.PRM_OVERHEAD, Res.RS.PRM_OVERHEAD);
            reqFields.Add(RequiredField.PRM_PROFIT, Res.RS.PRM_PROFIT);
            reqFields.Add(RequiredField.PRM_CHK_PRICE_LIST, Res.RS.PRM_CHK_PRICE_LIST);
            reqFields.Add(RequiredField.ADM_30_WORKING_DAYS, Res.RS.ADM_30_WORKING_DAYS);
            reqFields.Add(RequiredField.ADM_500_PERSON_DAYS, Res.RS.ADM_500_PERSON_DAYS);
            // The field is set once, after every entry has been added. It is public and not
            // read-only, so callers can still replace it or change its entries.
            RequiredFields = reqFields;
            // Starting with an empty list means ClaimStatuses is not null even if reason data
            // never arrives or fails to load.
            ClaimStatuses = new ReasonList();
        }

        public CompletionInfo(Core.Interface.ITables.ICoreTables coreTables, int carrierID) : this()
        {
            // The lambda captures carrierID so that the reasons can be filtered for that carrier
            // whenever the bytes are delivered.
            coreTables.GlobalData.GetAsync(Core.Interface.ITables.GlobalDataType.XAReasonCodes, (bytes) =>
            {
                ProcessReasons(bytes, carrierID);
            });
        }

        /// <summary>
        /// Parses the reason-code document and replaces ClaimStatuses with the job-not-sold reasons
        /// for the carrier in the current culture. A null byte array, or a document that fails to
        /// load, keeps the list already there. A null lookup result becomes a new empty list, so
        /// the property stays non-null.
        /// </summary>
        private void ProcessReasons(byte[] docBytes, int carrierID)
        {
            if (docBytes == null) { return; }
            var reasonCodesDoc = new ReasonCodesDoc();

            if (reasonCodesDoc.Load(docBytes, true))
            {
                ClaimStatuses = reasonCodesDoc.GetJobNotSoldReasons(carrierID, Core.Sys.Cultures.Current) ?? new ReasonList();
            }
        }

        /// <summary>
        /// The private setter limits changes to the constructors and ProcessReasons.
        /// </summary>
        public ReasonList ClaimStatuses { get; private set; }

        public Shared.Util.DefaultValueDictionary<RequiredField, string> RequiredFields;
    }
}
