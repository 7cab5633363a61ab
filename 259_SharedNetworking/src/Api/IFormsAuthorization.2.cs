using Refit;
using System;
using System.Threading.Tasks;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Forms Security API is used to get a token to be by the Forms plugin.  The Token is used for security
    /// </summary>
    public interface IFormsAuthorization
    {
        /// <summary>
        /// Gets the Forms Security API Token for a project forms
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="formId"></param>
        /// <returns></returns>
        [Get("/formsauthorization/project/{projectId}/form/{formId}/token")]
        Task<string> GetToken(Guid projectId, Guid formId);
    }
}
