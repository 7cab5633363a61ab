/*
 * Gives one shared access point to the transfer components, which the rest of the program supplies
 * through factory events. Each component is resolved by SysFunc.RunFunc from its Get event on
 * first read and cached until Clean resets it, so a handler attached after a component is cached
 * has no effect until then. The communication object's two events are forwarded to this class's
 * own RefreshLordeVex and ResetTheActivateRegisterConnectButtonText events. BeginYesNoEventArgs
 * carries a question to handlers, which may answer it through SetAnswer.
 */
using System;
using Core.Sys;

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>
    /// Until a handler calls SetAnswer, AutoAnswer and IsAnswerYes both stay false, so AutoAnswer
    /// tells callers whether IsAnswerYes holds a real answer.
    /// </summary>
    public class BeginYesNoEventArgs : EventArgs
    {
        public BeginYesNoEventArgs(string question)
        {
            this.Question = question;
        }

        public string Question { get; private set; }

        public bool AutoAnswer { get; private set; }
        public bool IsAnswerYes { get; private set; }

        public void SetAnswer(bool isAnswerYes)
        {
            this.AutoAnswer = true;
            this.IsAnswerYes = isAnswerYes;
        }
    }

    public class ControlCenterSingleton
    {
        public event Func<IAdminDownloadHandler> GetAdminDownloadHandler;
        public event Func<IEstimateManager> GetEstimateManager;
        public event Func<IPriceListManager> GetPriceListManager;
        public event Func<IXnetCommunication> GetXnetCommunication;
        public event Action RefreshLordeVex;
        public event Action ResetTheActivateRegisterConnectButtonText;
        public event Func<XnetConnectResults> GetXnetConnectResults;

        private IAdminDownloadHandler _adminDownloadHandler;
        private IEstimateManager _estimateManager;
        private IPriceListManager _priceListManager;
        private IXnetCommunication _xnetCommunication;
        private XnetConnectResults _xnetConnectResults;

        private static ControlCenterSingleton _instance;

        private ControlCenterSingleton()
        {
        }

        [NotNull]
        public static ControlCenterSingleton Instance
        {
            // Created on first access; the private constructor makes this the only way to get an
            // instance.
            get { return _instance ?? (_instance = new ControlCenterSingleton()); }
        }

        public IAdminDownloadHandler AdminDownloadHandler
        {
            // A null result is not cached, so the next read asks the event again.
            get { return _adminDownloadHandler ?? (_adminDownloadHandler = SysFunc.RunFunc(this.GetAdminDownloadHandler, null)); }
        }

        public IEstimateManager EstimateManager
        {
            get { return _estimateManager ?? (_estimateManager = SysFunc.RunFunc(this.GetEstimateManager, null)); }
        }

        public IPriceListManager PriceListManager
        {
            get { return _priceListManager ?? (_priceListManager = SysFunc.RunFunc(this.GetPriceListManager, null)); }
        }

        public IXnetCommunication XnetCommunication
        {
            get
            {
                if (_xnetCommunication == null)
                {
                    _xnetCommunication = SysFunc.RunFunc(this.GetXnetCommunication, null);

                    // Subscribes only on the read that obtained a non-null instance, so each
                    // instance is subscribed once.
                    if (_xnetCommunication != null)
                    {
                        _xnetCommunication.RefreshLordeVex += OnRefreshLordeVex;
                        _xnetCommunication.ResetTheActivateRegisterConnectButtonTextEvent += OnResetTheActivateRegisterConnectButtonText;
                    }
                }
                return _xnetCommunication;
            }

        }

        public XnetConnectResults XnetConnectResults
        {
            get { return _xnetConnectResults ?? (_xnetConnectResults = SysFunc.RunFunc(this.GetXnetConnectResults, null)); }
        }


        public bool ShuttingDown
        {
            // False when no connect results can be obtained.
            get { return this.XnetConnectResults != null && XnetConnectResults.ShuttingDown; }
        }

        public XfrDelegates XfrDelegates
        {
            get { return this.XnetConnectResults == null ? null : XnetConnectResults.XfrDelegates; }
        }

        private void OnRefreshLordeVex()
        {
            SysAction.RunAction(this.RefreshLordeVex);
        }

        private void OnResetTheActivateRegisterConnectButtonText()
        {
            SysAction.RunAction(this.ResetTheActivateRegisterConnectButtonText);
        }

        /// <summary>
        /// Cleans out objects from the previous xact so when new xactnet instance comes it will be fresh
        /// </summary>
        public void Clean()
        {
            // Handlers attached to this class's own events stay in place; only cached components
            // are dropped, and the next read of each property resolves it again.
            _adminDownloadHandler = null;
            _estimateManager = null;
            _priceListManager = null;

            // Unsubscribes before dropping the reference, so the old communication object no
            // longer forwards into this singleton's events.
            if (_xnetCommunication != null)
            {
                _xnetCommunication.RefreshLordeVex -= OnRefreshLordeVex;
                _xnetCommunication.ResetTheActivateRegisterConnectButtonTextEvent -= OnResetTheActivateRegisterConnectButtonText;
            }


            _xnetCommunication = null;
            _xnetConnectResults = null;
        }
    }
}
