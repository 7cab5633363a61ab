/*
 * Holds completion settings for a claim: a list of job-not-sold reasons in ClaimStatuses, and a
 * map from each RequiredField to its display text. The parameterless constructor starts
 * ClaimStatuses as an empty list. The carrier constructor requests the profile global data and
 * fills ClaimStatuses in the callback it passes to GetAsync. That constructor never sets
 * ClaimStatuses itself, so it stays null until the callback loads a document successfully, and it
 * also stays null if the bytes are null or the load fails.
 */
using Ixrerio.Busi;
using Ixrerio.Data;
using Shared.Util;
using Ixrerio.Interface.ITables;
using Shared.Res;

namespace Shared.Data
{
    public class CompletionInfo
    {
        /// <summary>
        /// Starts with an empty ReasonList so callers of this constructor can enumerate
        /// ClaimStatuses without a null check.
        /// </summary>
        public CompletionInfo()
        {
            ClaimStatuses = new ReasonList();
        }

        /// <summary>
        /// ClaimStatuses is set only inside ProcessReasons, so code reading it right after this
        /// constructor may see null.
        /// </summary>
        public CompletionInfo(Core.Interface.ITables.ICoreTables coreTables, int carrierID)
        {
            //load profile properties
            coreTables.GlobalData.GetAsync(Core.Interface.ITables.GlobalDataType.Profile, bytes => ProcessReasons(bytes, carrierID));
        }

        /// <summary>
        /// Callback for the profile load. Null bytes return at once, and a document whose Load
        /// returns false is ignored, so neither case touches ClaimStatuses.
        /// </summary>
        private void ProcessReasons(byte[] docBytes, int carrierID)
        {
            if (docBytes == null)
            {
                return;
            }

            ReasonCodesDoc reasonCodesDoc = new ReasonCodesDoc();

            if (reasonCodesDoc.Load(docBytes, true))
            {
                // Reasons are chosen for this carrierID and the current culture. A null result
                // becomes an empty list, so a document that loads never leaves ClaimStatuses null.
                ClaimStatuses = reasonCodesDoc.GetJobNotSoldReasons(carrierID, Core.Sys.Cultures.Current) ?? new ReasonList();
            }
        }

        public ReasonList ClaimStatuses { get; private set; }

        /// <summary>
        /// A public, writable field, so each instance gets its own map and callers may replace or
        /// edit it. The constructor argument RS.REQUIRED_FIELD_DEFAULT is the dictionary's default
        /// value, used for fields not listed below.
        /// </summary>
        public DefaultValueDictionary<RequiredField, string> RequiredFields = new DefaultValueDictionary<RequiredField, string>(RS.REQUIRED_FIELD_DEFAULT)
        {
            {RequiredField.AdjustorFirstName, RS.ADM_FIRST_NAME},
            {RequiredField.Address, RS.ADM_ADDRESS},
            {RequiredField.Phone, RS.ADM_PHONE},            
            {RequiredField.Email, RS.ADM_EMAIL}, 
            {RequiredField.DateContentsCompleted, RS.ADM_DATE_CONTENTS_COMPLETED},
            {RequiredField.DateContacted, RS.ADM_DATE_CONTACTED},
            {RequiredField.DateOfLoss, RS.ADM_DATE_OF_LOSS},
            {RequiredField.DateReceived, RS.ADM_DATE_RECEIVED},
            {RequiredField.DateAssigned, RS.ADM_DATE_ASSIGNED},
            {RequiredField.DateInspected, RS.ADM_DATE_INSPECTED},
            {RequiredField.DateEntered, RS.ADM_DATE_ENTERED},
            {RequiredField.Onsite, RS.ADM_ONSITE},
            {RequiredField.EstimateOnsite, RS.ADM_ESTIMATED_ONSITE},
            {RequiredField.DateProjectedComplete, RS.ADM_DATE_PROJECTED_COMPLETE},
            {RequiredField.DateProjectedStart, RS.ADM_DATE_PROJECTED_START},
            {RequiredField.PrintedOnsite, RS.ADM_PRINTED_ONSITE},
            {RequiredField.OnsitePayment, RS.ADM_ONSITE_PAYMENT},
            {RequiredField.ClaimRep, RS.ADM_CLAIM_REP},
            {RequiredField.Estimator, RS.ADM_ESTIMATOR},
            {RequiredField.Reference, RS.ADM_REFERENCE},
            {RequiredField.Contractor, RS.ADM_CONTRACTOR},
            {RequiredField.Agency, RS.ADM_AGENCY},
            {RequiredField.ClaimNumber, RS.LOSS_INFO_CLAIM_NUM},
            {RequiredField.PolicyNumber, RS.LOSS_INFO_POLICY_NUM},
            {RequiredField.PolicyEffectiveDates, RS.LOSS_INFO_POLICY_DATES},
            {RequiredField.TOL, RS.LOSS_INFO_TOL},
            {RequiredField.COL, RS.LOSS_INFO_COL},
            {RequiredField.Cause_CAT, RS.LOSS_INFO_CATASTROPHE},
            {RequiredField.AfoDate, RS.LOSS_INFO_AFO},

            //--Water Specific--
            {RequiredField.WaterLossCat, RS.ADM_WATER_LOSS_CAT},
            {RequiredField.RoomsAffected, RS.ADM_ROOMS_AFFECTED},
            {RequiredField.DenialNotes, RS.ADM_DENIAL_NOTES},
            {RequiredField.DenialOption, RS.ADM_DENIAL_OPTION},

            {RequiredField.PriceList, RS.PRM_PRICE_LIST},

            {RequiredField.Overhead, RS.PRM_OVERHEAD},
            {RequiredField.Profit, RS.PRM_PROFIT},

            {RequiredField.ChkPriceList, RS.PRM_CHK_PRICE_LIST},
            {RequiredField.Availability30Days, RS.ADM_30_WORKING_DAYS},
            {RequiredField.EstimatingPersonDays500, RS.ADM_500_PERSON_DAYS},
        };
    }
}
