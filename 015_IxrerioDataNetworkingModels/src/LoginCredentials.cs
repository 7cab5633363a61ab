/*
 * Login request data extended with the login name and password.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class LoginCredentials : BaseLoginRequestData
    {
        public string XidLogin { get; set; }

        public string Password { get; set; }
    }
}
