/*
 * Response model that carries a claim number, an error description and a list of assignment rows.
 * Each row holds an address, status, transaction id, names, a gross estimate and completion
 * fields.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class AssignmentChoicesResponse : BaseResponse
    {
        public string ClaimNumber { get; set; }

        public string ErrorDescription
        {
            get;set;    
        }

        /// <summary>
        /// Starts as an empty list rather than null, so code can add rows or loop over it before
        /// anything assigns it.
        /// </summary>
        public List<AssignmentChoicesResult> ResultList { get; set; } = new List<AssignmentChoicesResult>();
    }

    public class AssignmentChoicesResult
    {
        public string XnAddress { get; set; }

        public string AssignmentStatus { get; set; }

        public string TransactionId { get; set; }

        public string UsersName { get; set; }

        public string DataSet { get; set; }

        /// <summary>
        /// The only numeric field in a row; CompletedDate is kept as text.
        /// </summary>
        public decimal GrossEstimate { get; set; }

        public string ClaimRepCode { get; set; }

        public string CompletedDate { get; set; }

        public string InsuredName { get; set; }
    }
}
