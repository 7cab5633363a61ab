using System.Runtime.Serialization;

namespace Xss.Busi
{
    /// <summary>
    /// Holds a single credential pair, unlike the list in RequestCredentialsResponse.
    /// </summary>
    [DataContract(Namespace = "")]
    public class RequestNewKeyResponse : BaseXssResponse
    {
        /// <summary>
        /// Gets or sets the new XSS credentials.
        /// </summary>
        [DataMember]
        public XssCredentials Credentials { get; set; }   
    }
}
