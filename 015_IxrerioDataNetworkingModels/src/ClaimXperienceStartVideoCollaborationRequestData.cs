/*
 * Claim, policy, loss address, policyholder and scheduling details carried as the payload of a
 * ClaimXperienceRequest to start a video collaboration. It is a plain property bag with no
 * validation and no defaults, so unset strings stay null, numbers stay zero and flags stay false.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class ClaimXperienceStartVideoCollaborationRequestData
    {
        /// <summary>
        /// Both flags default to false and are set independently of each other.
        /// </summary>
        public bool applyDeductibleAllCoverages { get; set; }
        public bool applyLimits { get; set; }
        public string causeOfLoss { get; set; }
        public string claimNumber { get; set; }
        public int companyId { get; set; }
        /// <summary>
        /// Holds one entry per policy coverage; this list stays null until it is assigned.
        /// </summary>
        public List<ClaimXperienceStartVideoCollaborationCoverageData> coverages { get; set; }
        /// <summary>
        /// depreciateBy is free text, and each depreciate flag below is independent; none is
        /// derived from another.
        /// </summary>
        public string depreciateBy { get; set; }
        public bool depreciateMaterial { get; set; }
        public bool depreciateNonMaterial { get; set; }
        public bool depreciateOAndP { get; set; }
        public bool depreciateRemoval { get; set; }
        public bool depreciateSalesTax { get; set; }
        /// <summary>
        /// The loss address is split into city, country, state, three street lines and zip, and
        /// unused street lines stay null.
        /// </summary>
        public string lossAddressCity { get; set; }
        public string lossAddressCountry { get; set; }
        public string lossAddressState { get; set; }
        public string lossAddressStreet1 { get; set; }
        public string lossAddressStreet2 { get; set; }
        public string lossAddressStreet3 { get; set; }
        public string lossAddressZip { get; set; }
        public double lossOfUseAmount { get; set; }
        public double lossOfUseReserve { get; set; }
        public double maxDepreciationPercentage { get; set; }
        public string mfn { get; set; }
        public string policyholderEmail { get; set; }
        public string policyholderFirstName { get; set; }
        public string policyholderLastName { get; set; }
        public string policyholderPhone { get; set; }
        public string policyNumber { get; set; }
        public string typeOfLoss { get; set; }
        /// <summary>
        /// These four fields tie the claim to Jalterel instance, profile, project and user
        /// identifiers. The user id is a long, while the instance id is an int.
        /// </summary>
        public int jalterelInstanceId { get; set; }
        public string jalterelProfileCode { get; set; }
        public string jalterelProjectGuid { get; set; }
        public long jalterelUserXid { get; set; }
        /// <summary>
        /// All dates are plain strings, so their format is not checked by this type.
        /// </summary>
        public string dateOfLoss { get; set; }
        public string dateReceived { get; set; }
        public string dateContacted { get; set; }
        public string appointmentDate { get; set; }
        public string dateInspected { get; set; }
    }
}
