/*
 * Video collaboration contract. Received URLs, image bytes and notes are pushed to the caller
 * through settable callbacks, polling is started and stopped explicitly, and a settable function
 * supplies a fresh id token.
 */
using Ixrerio.Busi.EstimateData;
using System;
using System.Threading.Tasks;

namespace Shared.Interfaces
{
    public interface IVideoCollaborationService
    {
        Func<Task<string>> RefreshIdTokenTask { get; set; }
        Action<string> UrlReceived { get; set; }
        Action<byte[]> ImageReceived { get; set; }
        Action<string> NoteReceived { get; set; }

        Task<string> LaunchVideoCollaborationAndStartPollingAsync(string idToken, EstData estData);
        Task<bool> CheckForData(EstData estData, string idToken);
        void StartPolling();
        void StopPolling();
    }
}
