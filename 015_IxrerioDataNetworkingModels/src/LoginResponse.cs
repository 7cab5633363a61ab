using Core.Data;
using System;
using System.Net;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Login outcome with the instances the user can choose from.
    /// </summary>
    public class LoginResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets the current <see cref="LoginState"/>.
        /// </summary>
        public LoginState Status { get; set; }

        /// <summary>
        /// Gets or sets the available instances for the logged in user login.
        /// </summary>
        public List<InstanceResponse> Instances { get; set; }

        /// <summary>
        /// Gets or sets the password expiration date for the current user.
        /// </summary>
        public DateTime? PasswordExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the XID Ticket.  Required for all subsequent requests.
        /// </summary>
        public string XidTicket { get; set; }
        
        public UserResponse User { get; set; }
    }

    /// <summary>
    /// The login response plus the authentication cookie kept by the client.
    /// </summary>
    public class LoginResult : LoginResponse
    {
        public Cookie AuthCookie { get;set; }
    }
}
