namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Sends a project to another Xactnet address along with its referrals document.
    /// </summary>
    public class ReferralRequest
    {
        public byte[] ProjectBytes { get; set; }
        public byte[] ReferralsDocBytes { get; set; }

        /// <summary>
        /// The Xactnet address from the CoEstimator ... The referrals instance is forwarding jalterel estimate to
        /// </summary>
        public string TargetXactnetAddress { get; set; }
    }
}
