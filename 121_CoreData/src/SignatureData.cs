/*
 * Plain property bag carrying a signature image, its commit time, the signer's name and agreement
 * RTF.
 */
using System;

namespace Core.Data
{
    public class SignatureData
    {
        public byte[] WashedSignatureImage { get; set; }

        public DateTime CommittedOn { get; set; }

        public string SignersName { get; set; }

        public string AgreementRtf { get; set; }
    }
}
