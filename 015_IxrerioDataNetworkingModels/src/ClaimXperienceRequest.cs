/*
 * Holds an ID token, project GUID and video collaboration payload, and can replace the token by
 * awaiting a caller-supplied refresh delegate.
 */
using System;
using System.Threading.Tasks;

namespace Ixrerio.Data.NetworkingModels
{
    public class ClaimXperienceRequest
    {
        public string IdToken { get; set; }
        public string ProjectGuid { get; set; }
        public ClaimXperienceStartVideoCollaborationRequestData ClaimXperienceStartVideoCollaborationRequestData { get; set; }

        public Func<Task<string>> RefreshIdTokenTask;
        public async Task RefreshIdTokenAsync()
        {
            // If no delegate is set, or it returns no task, the fallback yields null and IdToken
            // is cleared rather than kept.
            var result = await (RefreshIdTokenTask?.Invoke() ?? Task.FromResult((string)null));
            IdToken = result;
        }
    }
}
