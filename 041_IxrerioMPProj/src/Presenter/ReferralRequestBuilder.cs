/*
 * Builds a referral request: BuildReferralsDoc picks from a master referrals document the entries
 * for each recipient address, and BuildRequest serializes an estimate and a referrals document to
 * byte arrays and packs them with the target address.
 */
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ReferralRequestBuilder
    {
        public static ReferralsDoc BuildReferralsDoc(IRecipientIds recipientIds, ReferralsDoc masterReferralsDoc)
        {
            var ans = new ReferralsDoc();

            foreach (var xactNetAddress in recipientIds.AsArray())
            {
                ReferralDoc referralDoc;
                // Recipients with no entry in the master document are skipped, so the result can
                // hold fewer entries than there are recipients, or none.
                if(masterReferralsDoc.Get(xactNetAddress, out referralDoc))
                    ans.Add(referralDoc);
            }

            return ans;
        }

        public static ReferralRequest BuildRequest(EstimateDoc estimateDoc, ReferralsDoc referralsDoc,
            string xactNetAddress)
        {
            byte[] estBytes;
            estimateDoc.Save(out estBytes,true);

            byte[] refBytes;
            referralsDoc.Save(out refBytes, true);

            return new ReferralRequest()
            {
                ProjectBytes = estBytes,
                ReferralsDocBytes = refBytes,
                TargetXactnetAddress = xactNetAddress

            };
        }
    }
}
