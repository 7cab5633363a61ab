/*
 * Carries one signature's image bytes, the signer's name and agreement text, plus a commit time
 * that may be absent.
 */
using System;


namespace Jalterel.Core.Pricelist.Busi
{
    public class SignatureData
    {
        public byte[] WashedSignatureImage { get; set; }
        public DateTime? CommittedOn { get; set; }
        public string SignersName { get; set; }
        public string AgreementRtf { get; set; }
    }
}
