/*
 * Builds the shared mobile single sign-on helper from a fixed client identifier, the client secret
 * held by MobileLoginUtil and a fixed callback URI.
 */
using Shared.Util;

namespace EldeRex.Login
{
    public class AndroidSingleSignOnUtil : MobileSingleSignOnUtil
    {
        public AndroidSingleSignOnUtil() 
            : base("YOUR_CLIENT_ID", MobileLoginUtil.ClientSecret, "com.seldatra.identity://callback")
        {
        }

        /// <summary>
        /// Same settings as the parameterless constructor, with the JSON string passed through to
        /// the base.
        /// </summary>
        public AndroidSingleSignOnUtil(string jsonString)
            : base("YOUR_CLIENT_ID", MobileLoginUtil.ClientSecret, "com.seldatra.identity://callback", jsonString)
        {
        }
    }
}
