using System.Threading.Tasks;
using Core.Sys;
using Shared.Networking.Api;

namespace Shared.Models
{
    /// <summary>
    /// Model for requesting a password reset
    /// </summary>
    public class PasswordResetModel
    {
        public string Email { get; set; }

        /// <summary>
        /// Requires non-blank text and a format check; the constructor only trims and lowercases
        /// it.
        /// </summary>
        public bool IsEmailValid => !string.IsNullOrWhiteSpace(Email) && EmailFormatting.ValidateEmail(Email);

        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordResetModel"/> class.
        /// </summary>
        /// <param name="email">The email.</param>
        public PasswordResetModel(string email)
        {
            if(!string.IsNullOrEmpty(email))
            {
                // Normalised to trimmed lower case; a null or empty input leaves Email null.
                Email = email.Trim().ToLower();
            }
        }

        /// <summary>
        /// Sends the password reset request.
        /// </summary>
        public async Task SendPasswordResetRequest()
        {
            // Failures are left to the API wrapper; this method returns no result.
            await NetworkApi.Resolve<IUserApi>().Execute(api => api.ResetPassword(Email));
        }
    }
}
