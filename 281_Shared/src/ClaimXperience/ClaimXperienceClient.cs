/*
 * Polls a remote API on a timer for project events and passes images, notes and video links to the
 * callback delegates. PollClaimXperience starts a repeating 20-second poll timer and a two-hour
 * timer that stops polling. Each poll tick calls CheckForData, which fetches events through
 * RequestAsync and hands them to ProcessResponses. ProcessResponses handles the events in
 * timestamp order, changes the poll interval by event type, records the newest timestamp handled
 * and confirms it to the server with Verify. Later requests send that timestamp as the queue id,
 * and Dispose stops the timers and drops the callbacks.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Shared.Logging;
using Shared.Networking;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.IoC;
using Timer = System.Timers.Timer;


namespace Shared.ClaimXperience
{
    using Ixrerio.Data.NetworkingModels;

    public class ClaimXperienceClient : IDisposable
    {
        /// <summary>
        /// The request object is kept rather than copied, because RequestAsync and
        /// StartVideoCollaborationAsync write a refreshed IdToken back into it.
        /// </summary>
        public ClaimXperienceClient(ClaimXperienceRequest requestData)
        {
            _requestData = requestData;
            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();
        }

        /// <summary>
        /// This reflects the current token, so it changes after a 403 triggers a refresh.
        /// </summary>
        public string IdToken => _requestData.IdToken;

        /// <summary>
        /// These callbacks run from ProcessResponses. When polling, that is the System.Timers
        /// thread-pool callback, since the timers have no synchronizing object.
        /// </summary>
        public Action<string> UrlReceived { get; set; }
        public Action<byte[]> ImageReceived { get; set; }
        public Action<string> NoteReceived { get; set; }

        /// <summary>
        /// Calling ClearTimers first means a repeated call detaches and replaces the earlier timers
        /// instead of leaving them ticking, and the poll interval goes back to 20 seconds.
        /// </summary>
        public void PollClaimXperience()
        {
            ClearTimers();

            _claimXperienceTimer = new Timer(TwentySecTimeSpan) { AutoReset = true, Enabled = true };
            _claimXperienceTimer.Elapsed += OnTimerTick;
            _claimXperienceTimer.Start();

            _timeoutTimer = new Timer(TwoHourTimeSpan) { AutoReset = true, Enabled = true };
            _timeoutTimer.Elapsed += OnTimeout;
            _timeoutTimer.Start();
        }
        
        void OnTimeout(object sender, EventArgs e) 
        {
            StopPolling();
        }

        /// <summary>
        /// This returns true while another request is still running, or when the events just
        /// handled included a STOP. It returns false for a null or empty response, for a batch
        /// without STOP, and after any exception, which is logged.
        /// </summary>
        public async Task<bool> CheckForData()
        {
            if (_requestInProcess)
            {
                return true;
            }

            try
            {
                // The flag is set before the await and cleared in finally. A timer tick that
                // arrives during a slow request therefore returns early instead of starting a
                // second, overlapping request.
                _requestInProcess = true;
                var response = await RequestAsync();

                // A null array from a failed RequestAsync and an empty array are both treated as
                // no data.
                var receivedData = response?.Length > 0;

                if (receivedData)
                {
                    receivedData = await ProcessResponses(response);
                }

                return receivedData;
            }
            catch (Exception e)
            {
                _logger.Log(MessageLevel.Info, MessageSensitivity.None, $"{e}");
            }
            finally
            {
                _requestInProcess = false;
            }

            return false;
        }

        public void StopPolling()
        {
            _claimXperienceTimer?.Stop();
            _timeoutTimer?.Stop();
        }

        void ClearTimers()
        {
            StopPolling();

            if (_claimXperienceTimer != null)
            {
                _claimXperienceTimer.Elapsed -= OnTimerTick;
                _claimXperienceTimer = null;
            }

            if (_timeoutTimer != null)
            {
                _timeoutTimer.Elapsed -= OnTimeout;
                _timeoutTimer = null;
            }
        }

        /// <summary>
        /// Exceptions inside CheckForData are caught and logged there, so this async void handler
        /// does not rethrow them on the timer thread.
        /// </summary>
        async void OnTimerTick(object sender, EventArgs e)
        {
            await CheckForData();
        }
        
        async Task<ClaimXperienceResponse[]> RequestAsync()
        {
            var claimX = NetworkApi.ResolveClaimX<IClaimXApi>();
            
            try
            {
                // Zero means no event has been handled yet, so the first request is sent without a
                // queue id. After that, the newest handled timestamp is sent as a decimal string.
                if (_lastReceivedTimestamp == 0)
                {
                    return await claimX.Execute(api => api.Request(
                        _requestData.IdToken, _requestData.ProjectGuid));
                }

                return await claimX.Execute(api => api.RequestWithQueueId(
                    _requestData.IdToken, _requestData.ProjectGuid, $"{_lastReceivedTimestamp}"));
            }
            catch (NetworkTaskException exception)
            {
                // On a 403, the token is refreshed for the next tick and this call returns null.
                // Other NetworkTaskException status codes also end in a null result.
                if (exception.StatusCode == System.Net.HttpStatusCode.Forbidden) // 403
                {
                    _requestData.IdToken = await _requestData.RefreshIdTokenTask();
                }
            }
            catch (System.Runtime.Serialization.SerializationException exception)
            {
                _logger.Log(MessageLevel.Info, MessageSensitivity.None, $"{exception.Message}");
                // A response that cannot be deserialized stops both timers. Polling resumes only
                // through another PollClaimXperience call.
                StopPolling();
            }
            
            return null;
        }

        async Task<bool> ProcessResponses(ClaimXperienceResponse[] responses)
        {
            var receivedStop = false;

            // Events are sorted by ascending timestamp so _lastReceivedTimestamp ends on the
            // newest event handled. For example, timestamps 30, 10 and 20 are processed as 10, 20,
            // 30, leaving 30.
            foreach (var response in responses.OrderBy(r => r.timeStamp))
            {
                try
                {
                    switch (response.type)
                    {
                        case "START":
                            // START and STOP set the interval unconditionally, to 5 s and 20 s.
                            // Content events only lower it to 5 s when it is currently longer.
                            AdjustCXTimerBasedOnResponse((int)FiveSecTimeSpan, false);
                            break;
                        case "STOP":
                            receivedStop = true;
                            AdjustCXTimerBasedOnResponse((int)TwentySecTimeSpan, false);
                            break;
                        case "IMAGE":
                            AdjustCXTimerBasedOnResponse((int)FiveSecTimeSpan, true);
                            // Bad base64 throws a FormatException, which the catch below turns
                            // into a break.
                            ImageReceived?.Invoke(Convert.FromBase64String(response.data));
                            break;
                        case "NOTE":
                            AdjustCXTimerBasedOnResponse((int)FiveSecTimeSpan, true);
                            NoteReceived?.Invoke(response.data);
                            break;
                        case "VIDEOLINK":
                            AdjustCXTimerBasedOnResponse((int)FiveSecTimeSpan, true);
                            UrlReceived?.Invoke(response.data);
                            break;
                    }
                }
                catch (Exception e)
                {
                    // After the break, the failing event and all later events are left unhandled,
                    // and _lastReceivedTimestamp stays at the last good event. Unknown types match
                    // no case but still advance the timestamp.
                    _logger.Log(MessageLevel.Info, MessageSensitivity.None, $"{e}");
                    break;
                }

                _lastReceivedTimestamp = response.timeStamp;
            }

            // Verify is skipped when nothing has ever been handled or when the newest timestamp
            // was already confirmed.
            if (_lastReceivedTimestamp == 0 || _lastReceivedTimestamp == _lastAcknowledgeTimestamp)
            {
                return receivedStop;
            }

            var verifyResult = await NetworkApi.ResolveClaimX<IClaimXApi>().Execute(api => 
                api.Verify(_requestData.IdToken, _requestData.ProjectGuid, $"{_lastReceivedTimestamp}"));

            // Only a "success" reply records the confirmation. Any other reply leaves the
            // timestamp unconfirmed, so the next batch with events sends Verify again.
            if (verifyResult == "success")
            {
                _lastAcknowledgeTimestamp = _lastReceivedTimestamp;
            }

            return receivedStop;
        }

        /// <summary>
        /// For example, with the interval at 20000 and a content event passing 5000 with the flag
        /// true, the interval drops to 5000. A second content event at 5000 changes nothing.
        /// </summary>
        void AdjustCXTimerBasedOnResponse(double interval, bool onlyAdjustIfLessThanExisting)
        {
            // The timer is null after ClearTimers or Dispose, so events handled then leave no
            // timer to adjust.
            if (_claimXperienceTimer == null)
            {
                return;
            }

            if (!onlyAdjustIfLessThanExisting || _claimXperienceTimer.Interval > interval)
            {
                _claimXperienceTimer.Interval = interval;
                // Start makes sure the timer is running after the interval changes.
                _claimXperienceTimer.Start();
            }
        }

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // Clearing the callbacks after the timers means a request already in flight finds no
            // delegates to invoke.
            ClearTimers();
            ImageReceived = null;
            NoteReceived = null;
            UrlReceived = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// The token is always refreshed before posting. A missing response or empty data becomes
        /// an unknown NetworkTaskException, and otherwise the data string is returned.
        /// </summary>
        async Task<string> StartVideoCollaborationAsync()
        {
            var bridge = NetworkApi.ResolveClaimX<IClaimXApi>();

            _requestData.IdToken = await _requestData.RefreshIdTokenTask();

            var response = await bridge.Execute(
                api => api.PostJalterelStartVideoCollaborationData(
                    _requestData.IdToken, 
                    _requestData.ProjectGuid, 
                    _requestData.ClaimXperienceStartVideoCollaborationRequestData), false);

            if (string.IsNullOrEmpty(response?.data))
            {
                throw NetworkTaskException.CreateUnknown();
            }

            return response.data;
        }

        Timer _claimXperienceTimer;
        Timer _timeoutTimer;
        /// <summary>
        /// The acknowledged timestamp trails the received one until Verify succeeds. When the two
        /// are equal, there is nothing new to confirm.
        /// </summary>
        long _lastAcknowledgeTimestamp;
        long _lastReceivedTimestamp;
        readonly ClaimXperienceRequest _requestData;

        bool _requestInProcess;
        /// <summary>
        /// The values are in milliseconds, as System.Timers.Timer expects: 5000 is 5 s, 20000 is 20
        /// s and 7200000 is 2 h.
        /// </summary>
        const double FiveSecTimeSpan = 5000d;
        const double TwentySecTimeSpan = 20000d;
        const double TwoHourTimeSpan = 7200000d;
        readonly TimeSpan _httpTimeout = TimeSpan.FromSeconds(7);

        IMobileLogger _logger;
    }
}
