/*
 * Checkout request for one project, with a flag to keep its status and optional supplement
 * correction details.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class CheckoutRequest
    {
        public string ProjectID { get; set; }
        public bool RetainProjectStatus { get; set; }
        public SupplementCorrectionInfo SupplementCorrectionInfo { get; set; }

        /// <summary>
        /// The correction part prints whatever that object's ToString gives, or nothing when it is
        /// null.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(ProjectID)}:{ProjectID} {nameof(RetainProjectStatus)}:{RetainProjectStatus} {nameof(SupplementCorrectionInfo)}:{SupplementCorrectionInfo}";
        }
    }
}
