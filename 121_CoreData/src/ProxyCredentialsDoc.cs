/*
 * Keeps proxy credentials (user name, password and domain) in an XML document. Each value is
 * encrypted, and the resulting bytes are written as hex under its own tag. Setters encrypt through
 * EncryptString, and getters read the hex back and decrypt through DecryptBytesToString. One
 * static Encryption object serves every instance, so a value written by one document can be read
 * by any other.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using System;

namespace Core.Data
{
    public class ProxyCredentialsDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROXY_CREDENTIALS_DOC");

        internal static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("userName");
        internal static readonly XMLTag ATTR_PASSWORD = XMLTagStrings.GetTag("password");
        internal static readonly XMLTag ATTR_DOMAIN = XMLTagStrings.GetTag("domain");

        /// <summary>
        /// Built once from fixed byte values and shared by all instances.
        /// </summary>
        private static readonly Encryption Encryptor 
            = new Encryption(Convert.FromBase64String("UExBQ0VIT0w="), Convert.FromBase64String("UExBQ0VISVY="));

        [CanBeNull]
        public string UserName
        {
            get { return DecryptBytesToString(this.ReadByteArrayFromHex(ATTR_USER_NAME)); }
            set { this.WriteByteArrayToHex(ATTR_USER_NAME, this.EncryptString(value)); }
        }

        [CanBeNull]
        public string Password
        {
            get { return DecryptBytesToString(this.ReadByteArrayFromHex(ATTR_PASSWORD)); }
            set { this.WriteByteArrayToHex(ATTR_PASSWORD, this.EncryptString(value)); }
        }
    
        [CanBeNull]
        public string Domain
        {
            get { return DecryptBytesToString(this.ReadByteArrayFromHex(ATTR_DOMAIN)); }
            set { this.WriteByteArrayToHex(ATTR_DOMAIN, this.EncryptString(value)); }
        }
    
        public ProxyCredentialsDoc() : base(TAG_NAME) { }
        public ProxyCredentialsDoc(ProxyCredentialsDoc peer) : base(peer) { }
        public ProxyCredentialsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// The cast selects the base XactDoc overload; without it the call would resolve to this
        /// method and recurse without end.
        /// </summary>
        public void Assign(ProxyCredentialsDoc peer) { this.Assign((XactDoc)peer); }

        /// <summary>
        /// A null or empty value is never encrypted; null bytes are handed to the hex writer
        /// instead.
        /// </summary>
        private byte[] EncryptString(string value)
        {
            if (string.IsNullOrEmpty(value)) { return null; }

            return Encryptor.Encrypt(value);
        }

        private string DecryptBytesToString(byte[] value)
        {
            // When no bytes are read, the getter returns an empty string rather than null.
            if (value == null) { return ""; }

            return Encryptor.Decrypt(value);
        }
    }
}
