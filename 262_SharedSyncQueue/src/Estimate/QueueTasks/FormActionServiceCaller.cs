/*
 * Sends form actions to FormActionService with a bearer token per form. Tokens are fetched from
 * the forms authorization API and cached by form ID. A 401 response triggers one token refresh and
 * one retry.
 */
using System;
using Shared.IoC;
using Shared.Logging;
using System.Threading.Tasks;
using System.Collections.Generic;
using Shared.Networking.Api;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.FormActionConsumer;
using FormActionResponse = VALDANOR.Forms.FormActionConsumer.FormActionResponse;


namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class FormActionServiceCaller
    {
        private readonly FormActionService _formActionService;
        /// <summary>
        /// Cache of tokens keyed by form ID. It lives as long as this caller and is only replaced
        /// on a 401.
        /// </summary>
        private readonly Dictionary<Guid, string> _tokenByFormId = new Dictionary<Guid, string>();

        public FormActionServiceCaller(string baseURL)
        {
            // The service starts with an empty token, and a null base URL becomes an empty string;
            // the real token is set before each request.
            _formActionService = new FormActionService(string.Empty, baseURL ?? string.Empty, new HttpService());
        }

        public async Task<FormActionResponse> HandleAction(APIFormAction action, Guid projectGuid)
        {
            var formId = action.FormId;
            await AddBearerTokenForFormIfNecessaryAsync(projectGuid, formId);
            // An empty cached token returns null without contacting the service. The empty value
            // stays cached, so later actions for the same form also get null until a 401 replaces
            // it.
            if (string.IsNullOrEmpty(_tokenByFormId[formId]))
            {
                return null;
            }

            _formActionService.UpdateBearerToken(_tokenByFormId[formId]);
            var response = await _formActionService.HandleAction(action);

            // Only one retry is made; whatever the second call returns, including another 401,
            // goes back to the caller.
            if (response.StatusCode == 401)
            {
                var apiBearerToken = await GetBearerTokenAsync(projectGuid, formId);
                _tokenByFormId[formId] = apiBearerToken;
                _formActionService.UpdateBearerToken(_tokenByFormId[formId]);
                response = await _formActionService.HandleAction(action);
            }

            return response;
        }

        public void SetBaseUrl(string baseUrl)
        {
            _formActionService.SetBaseUrl(baseUrl);
        }

        private async Task AddBearerTokenForFormIfNecessaryAsync(Guid projectGuid, Guid formId)
        {
            if (_tokenByFormId.ContainsKey(formId))
            {
                return;
            }

            var bearerToken = await GetBearerTokenAsync(projectGuid, formId);
            _tokenByFormId.Add(formId, bearerToken);
        }

        private async Task<string> GetBearerTokenAsync(Guid projectGuid, Guid formId)
        {
            var bearerToken = await GetBearerTokenFromServiceAsync(projectGuid, formId);

            // Surrounding double quotes are stripped, so a returned value of "abc" in quotes
            // becomes abc.
            return bearerToken.Trim('"');
        }

        private async Task<string> GetBearerTokenFromServiceAsync(Guid projectGuid, Guid formId)
        {
            var api = NetworkApi.Resolve<IFormsAuthorization>();
            return await api.Execute(client =>
            {
                var response = client.GetToken(projectGuid, formId);
                return response;
            });
        }

    }
}
