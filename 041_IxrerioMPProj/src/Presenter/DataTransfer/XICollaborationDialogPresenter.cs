using System;
using System.Collections.Generic;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP.ViewModel;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Interface.ITables;
using Core.Busi.XactNet;
using Core.Busi;
using Core.Interface.ITables;
using Core.Busi.VelmeRo;
using SmartObjectTypeEnum = Core.Interface.ITables.SmartObjectTypeEnum;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    /// <summary>
    /// The estimate InfoLink retrieval dialog's prseneter
    /// </summary>
    public class XICollaborationDialogPresenter : PresenterDialog<XICollaborationDialogModel>
    {
        #region Publics

        #region XI Collaboration Dialog Events
        /// <summary>
        /// A delegate to show LatchAPI
        /// </summary>
        public Action<IXm8State, ConnectionParams, ConnectionResults, IEnumerable<string>> ShowStandardClient;

        /// <summary>
        /// A delegate to show a warning window
        /// </summary>
        public Action<string> ShowWarning = null;
        #endregion

        #region EmailAddress
        /// <summary>
        /// The supplier's Email Address
        /// </summary>
        [NotNull]
        public string EmailAddress
        {
            get { return _model.EmailAddress; }
            [param: NotNull]
            set
            {
                _model.EmailAddress = value;
                OnChange("EmailAddress");
            }
        }
        #endregion

        #region Message
        /// <summary>
        /// A message to go along with the estimate XactInfo
        /// </summary>
        [NotNull]
        public string Message
        {
            get { return _model.Message; }
            [param: NotNull]
            set
            {
                _model.Message = value;
                OnChange("Message");
            }
        }
        #endregion

        #region EstData
        /// <summary>
        /// The current estimate data
        /// </summary>
        [NotNull]
        internal EstData EstData
        {
            get { return _model.EstData; }
        }
        #endregion

        #region ConnectionResults
        /// <summary>
        /// The connection results of showing the Latch API
        /// </summary>
        [NotNull]
        internal ConnectionResults ConnectionResults
        {
            get { return _model.ConnectionResults; }
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The estimate InfoLink retrieval dialog's prseneter
        /// </summary>
        /// <param name="model">The model's data</param>
        public XICollaborationDialogPresenter([NotNull] XICollaborationDialogModel model) 
            : base(model)
        {
        }

        #endregion

        #region Methods
        
        #region Initialize
        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialized()
        {
        }
        #endregion

        #region SendNowClick
        /// <summary>
        /// A method that prepares the current estimate for collaboration and shows the standard client when they click the send now button
        /// </summary>
        public void SendNowClick()
        {
            // The estimate is prepared first, and the name it returns is the only file handed to
            // the client.
            List<string> fileNamesList = new List<string>();

            string xInfo = XactInfoCollaborationBusi.CollaborateWXactInfo(EmailAddress, Message, EstData);
            fileNamesList.Add(xInfo);

            if (ShowStandardClient != null)
            {
                // The protocol and connection settings limit the exchange to the estimate; they
                // are built only when a client delegate is assigned.
                ProtocolParams protParms = new ProtocolParams(LicenseStyleEnum.CanSucceed, RegisterStyleEnum.AutoShowMessageIfNecessary, InventoryStyleEnum.MIL, UploadDownloadStyleEnum.MauiAsRequired);
                ConnectionParams connParms = new ConnectionParams(protParms, OutboxFlagEnum.All,RequestForUsersEnum.All, SmartObjectTypeEnum.Undetermined_LimitToEstimate, String.Empty);
               
                ShowStandardClient(EstData.Xm8State, connParms, ConnectionResults, fileNamesList);
            }
        }
        #endregion

        #region Button Clicks

        #region OnSendClick
        /// <summary>
        /// A method that prepares the current estimate for collaboration and points the user to the outbox
        /// </summary>
        public void SendClick()
        {
            // The returned name is not used; the item is left for the user to send from the
            // outbox, as the warning tells them.
            XactInfoCollaborationBusi.CollaborateWXactInfo(EmailAddress, Message, EstData);

            if (ShowWarning != null)
                ShowWarning(Ixrerio.Data.Res.RS.DATA_TRANS_GO_TO_OUTBOX_MSG);

            DialogResult = true;
            CloseWindow();
        }
        #endregion

        #endregion

        #endregion
    }
}
