/*
 * A user profile with string preferences, nullable last login, creation and update times, names
 * and phone. Xid is kept as a string here, unlike the long used in UserRecord and the request
 * models.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class UserResponse
    {
        public Dictionary<string, string> Preferences { get; set; }
        public DateTime? LastLogin { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Updated { get; set; }
        public string Xid { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
    }
}
