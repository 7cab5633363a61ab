/*
 * Carries an administrator's name, email and phone number as four plain strings.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class AdminContactInfoResponse
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }
    }
}
