/*
 * After the base class deserializes a LoginResult, attaches the authentication cookie taken from
 * the response's Set-Cookie headers. The cookie is null when none is found.
 */
using Ixrerio.Data.NetworkingModels;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Net;

namespace Shared.Networking.CustomDeserializers
{
    public class LoginResultDeserializer : DeserializeWithHeaders<LoginResult>
    {
        public override LoginResult FinishDeserialize(LoginResult t2, HttpResponseHeaders headers)
        {
            t2.AuthCookie = ParseCookie(headers);

            return t2;
        }

        private Cookie ParseCookie(HttpResponseHeaders headers)
        {
            IEnumerable<string> headerValues;
            string[] splitCookie = null;

            if (headers.TryGetValues("Set-Cookie", out headerValues))
            {
                // Uses the first Set-Cookie value that starts with .ASPXAUTH. Splitting on both
                // '=' and ';' puts the name in slot 0 and the value in slot 1. For example,
                // ".ASPXAUTH=abc; path=/" gives cookie .ASPXAUTH with value abc.
                splitCookie = headerValues.FirstOrDefault(x => x.TrimStart().StartsWith(".ASPXAUTH"))?.Split('=', ';');
            }

            if (splitCookie == null || splitCookie.Length < 2)
            {
                return null;
            }

            return new Cookie(splitCookie[0].Trim(), splitCookie[1].Trim());
        }
    }
}
