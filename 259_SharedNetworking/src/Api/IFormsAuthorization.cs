/*
 * Requests a token for a project and form pair, with both GUIDs passed in the query, and returns
 * the body as a string.
 */
using System;
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    [Preserve(AllMembers = true)]
    public interface IFormsAuthorization
    {
        [Post("/api/formsauthorization/gettoken?projectId={projectId}&formId={formId}")]
        Task<string> GetToken(Guid projectId, Guid formId);
    }
}
