/*
 * Carries the outcome of application start-up: the login result, security, and flags for skipping
 * login and running a sync. Setting Result also updates LaunchResult, an integer code derived from
 * it.
 */
namespace Ixrerio.App.Helper
{
    using Ixrerio.Busi;
    using Ixrerio.MP.Proj.Model;

    public class InitResult
    {
        private LoginResult _result;

        public int LaunchResult { get; private set; }

        public LoginResult Result
        {
            get => this._result;
            set
            {
                this._result = value;
                this.SetIntResult(this._result);
            }
        }

        public Security Security {get; set;}

        public bool DontLogin { get; set; } = false;

        public bool DoSync { get; set; }

        private void SetIntResult(LoginResult result)
        {
            // The mapping is VersionUpgradeAvailable to -1, NetworkConnectionError to 1,
            // ExpiredSubscriptionError to 2, and Failed or any other value to 0.
            switch (result)
            {
                case LoginResult.VersionUpgradeAvailable:
                    this.LaunchResult = -1;
                    break;

                case LoginResult.ExpiredSubscriptionError:
                    this.LaunchResult = 2;
                    break;

                case LoginResult.NetworkConnectionError:
                    this.LaunchResult = 1;
                    break;

                case LoginResult.Failed:
                default:
                    this.LaunchResult = 0;
                    break;
            }
        }
    }
}
