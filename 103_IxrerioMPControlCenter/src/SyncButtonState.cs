/*
 * Tracks the dashboard sync button's state and raises a change notification on every assignment,
 * even when the value is unchanged. StartSyncing moves the state into Syncing or SilentSyncing.
 * StopSyncing moves it into NoConnection, Failure or Success, based on the connection and a
 * failure flag. ShouldFadeOut decides from an old and a new state whether the change should fade.
 */
using Core.Busi;
using Core.Sys.Windows;
using System.Windows;


namespace Ixrerio.MP.ControlCenter
{
   
    // Status of the sync button on main dashboard
    public class SyncButtonState : NotifyingData
    {
        private SyncButtonStateEnum _state;

        public SyncButtonStateEnum State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
                OnChange(() => State);
            }
        }
        /// <summary>
        /// A new button starts in Success.
        /// </summary>
        public SyncButtonState()
        {
            this.State = SyncButtonStateEnum.Success;
        }

        public SyncButtonState(SyncButtonStateEnum state)
        {
            this.State = state;
        }

        public void StartSyncing(bool silentSync = false)
        {
            if (silentSync)
            {
                // A silent start never replaces a visible Syncing state, but a normal start
                // overrides SilentSyncing; for example, Syncing then StartSyncing(true) stays
                // Syncing.
                if (this.State != SyncButtonStateEnum.SilentSyncing &&
                    this.State != SyncButtonStateEnum.Syncing)
                {
                    this.State = SyncButtonStateEnum.SilentSyncing;
                }
            }
            else
            {
                if (this.State != SyncButtonStateEnum.Syncing)
                {
                    this.State = SyncButtonStateEnum.Syncing;
                }
            }
        }

        public void StopSyncing(bool isFailure = false)
        {
            // Without a preferred connection, NoConnection is set even when isFailure is true.
            if (!InternetConnection.Current.HasPreferredConnection)
            {
                this.State = SyncButtonStateEnum.NoConnection;
                return;
            }

            this.State = isFailure ? SyncButtonStateEnum.Failure : SyncButtonStateEnum.Success;
        }

        public static bool ShouldFadeOut(SyncButtonStateEnum oldState, SyncButtonStateEnum newState)
        {
            // No fade from Success into SilentSyncing, nor out of either syncing state; for
            // example, Failure to Syncing fades, while Syncing to Success does not.
            if (oldState == SyncButtonStateEnum.Success && newState == SyncButtonStateEnum.SilentSyncing) return false;

            switch (oldState)
            {
                case SyncButtonStateEnum.Syncing:
                case SyncButtonStateEnum.SilentSyncing:
                    return false;
                default:
                    return true;
            }
        }
    }
}
