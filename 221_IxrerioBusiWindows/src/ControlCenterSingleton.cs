using System;
using Core.Sys;
using Core.Sys.NoRes;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.Busi.Windows {
    /// <summary>
    /// Process-wide access point whose services are supplied by handlers on its Func events,
    /// fetched on first use and cached until Clean clears them.
    /// </summary>
    public class ControlCenterSingleton {
        private IEstimateManager _estimateManager;
        private IXnetCommunication _dataTransfer;
        private XnetConnectResults _xnetConnectResults;
        private static ControlCenterSingleton _instance;

        public event Func<IEstimateManager> GetEstimateManager;
        public event Func<IXnetCommunication> GetDataTransfer;
        public event Action RefreshLordeVex;
        public event Action ResetTheActivateRegisterConnectButtonText;
        public event Func<XnetConnectResults> GetXnetConnectResults;
        private ControlCenterSingleton() { }
        /// <summary>
        /// Lazy creation without a lock, so a first call from two threads at once can build two
        /// instances.
        /// </summary>
        [NotNull] public static ControlCenterSingleton Instance => _instance ?? (_instance = new ControlCenterSingleton());

        /// <summary>
        /// The result is cached only when non-null, so with no handler attached each read asks
        /// again.
        /// </summary>
        public IEstimateManager EstimateManager => _estimateManager ?? (_estimateManager = SysFunc.RunFunc(GetEstimateManager, null));

        public IXnetCommunication XnetCommunication {
            get {
                // The event relays are attached only when the fetch returns non-null, once per
                // cached instance, so each relay fires once per event.
                if (_dataTransfer == null)
                    if ((_dataTransfer = SysFunc.RunFunc(GetDataTransfer, null)) != null) {
                        _dataTransfer.RefreshLordeVex += OnRefreshLordeVex;
                        _dataTransfer.ResetTheActivateRegisterConnectButtonTextEvent += OnResetTheActivateRegisterConnectButtonText;
                    }
                return _dataTransfer;
            }
        }

        public XnetConnectResults XnetConnectResults => _xnetConnectResults ?? (_xnetConnectResults = SysFunc.RunFunc(GetXnetConnectResults, null));

        public XfrDelegates XfrDelegates => XnetConnectResults?.XfrDelegates;

        private void OnRefreshLordeVex() => SysAction.RunAction(RefreshLordeVex);

        private void OnResetTheActivateRegisterConnectButtonText() => SysAction.RunAction(ResetTheActivateRegisterConnectButtonText);

        /// <summary>
        /// Detaches the relays before dropping the reference so the old service no longer calls
        /// into this instance; the next read of each property fetches afresh.
        /// </summary>
        public void Clean() {
            _estimateManager = null;
            if (_dataTransfer != null) {
                _dataTransfer.RefreshLordeVex -= OnRefreshLordeVex;
                _dataTransfer.ResetTheActivateRegisterConnectButtonTextEvent -= OnResetTheActivateRegisterConnectButtonText;
            }
            _dataTransfer = null;
            _xnetConnectResults = null;
        }

#if false // IXnetCommunication (078) has no ShowCachingProgressDialog in any version, and nothing calls this.
        /// <summary>
        /// Uses the lazy property, so the service is fetched if it has not been read since the
        /// last Clean.
        /// </summary>
        public void ShowCachingProgressDialog(Action<Action<double>> callback, Action abortCallback) => XnetCommunication.ShowCachingProgressDialog(callback, abortCallback);
#endif
    }
}
