using System.Runtime.Serialization;

namespace Xss.Busi
{
    /// <summary>
    /// Represents a Key Id-Key pair that allows an application to connect to XSS.
    /// </summary>
    [DataContract(Namespace = "")]
    public class XssCredentials
    {
        /// <summary>
        /// Parameterless constructor for callers that set properties afterwards.
        /// </summary>
        public XssCredentials()
        {
        }

        public XssCredentials(string keyId, string base64Key)
        {
            KeyId = keyId;
            Base64Key = base64Key;
        }

        [DataMember]
        public string KeyId
        {
            get; set; 
        }

        /// <summary>
        /// Gets or sets the Base64-encoded key.
        /// </summary>
        [DataMember]
        public string Base64Key
        {
            get; set; 
        }

        /// <summary>
        /// The output includes the key id only and leaves out the key itself.
        /// </summary>
        public override string ToString()
        {
            return string.Format("KeyId={0}", KeyId);
        }
    }   
}
