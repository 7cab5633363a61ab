/*
 * Holds a signature image in an in-memory SignatureData object together with a default-use flag.
 * This class reads or writes neither of them as XML attributes.
 */
using System;

using Core.Sys;

namespace Core.Data
{
    internal class SignatureDoc : XactDoc
    {
        SignatureData _signatureData;
        bool _useSignatureByDefault;

        public SignatureDoc()
        {
            _signatureData = new SignatureData();
            _useSignatureByDefault = false;
        }

        public bool UseSignatureByDefault
        {
            get { return _useSignatureByDefault; }
            set { _useSignatureByDefault = value; }
        }

        public byte[] GetSignature()
        {
            return _signatureData.WashedSignatureImage;
        }

        public void SetSignature(byte[] signature)
        {
            // Resetting CommittedOn to default(DateTime) means a replaced image no longer carries
            // the previous commit time.
            _signatureData.CommittedOn = default(DateTime);
            _signatureData.WashedSignatureImage = signature;
        }
    }
}
