/*
 * Backs the general system preferences page: services and Xid web addresses, support text, default
 * document folder, proxy login, QA agent, and the ECS URL list. Most properties pass straight
 * through to the model, and only some raise change notifications. The model's IsSolveLio flag
 * decides whether the proxy panel or the ECS panel shows. ECS URL editing works on a text value,
 * NewECSUrl, held in the presenter together with a status message and a success flag. AddECSUrl
 * validates, rejects duplicates, adds the URL and selects it. DeleteECSUrl removes the URL, and
 * typing new text clears any stale status.
 */
using System.Windows.Input;
using Core.Data.Res;
using Core.Sys;
using System.Collections.Generic;
using Ixrerio.MP.Proj.Model.Preferences.System;
using System;
using System.ComponentModel;
using Ixrerio.MP.Proj.Model.Preferences;

namespace Ixrerio.MP.Proj.Presenter.Preferences.System
{
    public class SystemGeneralPresenter : PreferencePagePresenter<SystemGeneralModel>
    {
        #region ECS Url

        /// <summary>
        /// Text box contents, status message and success flag live only in the presenter, never in
        /// the model.
        /// </summary>
        private string _ecsUrlText;
        private string _ecsUrlMsg;
        private bool _isECSUrlMsgSuccess;
        public ICommand AddECSUrlCommand { get; private set; }
        public ICommand DeleteECSUrlCommand { get; private set; }

        #endregion
        #region Read-Only, IsOnline property
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            // Input is enabled only when the settable flag allows it and the model is not
            // read-only.
            get { return _enableInputControls && !_model.ReadOnly; }
            set { _enableInputControls = value; }
        } 
        #endregion Read-Only
        #region Constructor

        public SystemGeneralPresenter(SystemGeneralModel model) : base(model)
        {
            AddECSUrlCommand = new RelayCommand(AddECSUrl);
            DeleteECSUrlCommand = new RelayCommand(DeleteECSUrl);
            // The text box starts out holding the current ECS URL, so Delete works on it without
            // further typing.
            NewECSUrl = model.ECSUrl;
        }

        #endregion
        #region PreferencePagePresenter Implementation

        public override void Initialized()
        {
        }

        #endregion

        #region Exposed Properties
        public bool QAAgentEnabled
        {
            get { return _model.QAAgentEnabled; }

            set
            {
                // This setter and UsesProxyWithLogin raise notifications; the other plain
                // pass-through setters in this section do not.
                _model.QAAgentEnabled = value;
                OnChange("QAAgentEnabled");
            }
        }

        public bool RequestServicePacks
        {
            get { return _model.RequestServicePacks; }

            set
            {
                _model.RequestServicePacks = value;
            }
        }

        public List<string> HttpOptions
        {
            get { return _model.HttpOptions; }
        }

        public string WebAddress
        {
            get { return _model.WebAddress; }

            set
            {
                _model.WebAddress = value;
            }
        }

        public string SelectedServicesHttp
        {
            get { return _model.SelectedServicesHttp; }
            set
            {
                _model.SelectedServicesHttp = value;
            }
        }

        public string XidWebAddress
        {
            get { return _model.XidWebAddress; }

            set
            {
                _model.XidWebAddress = value;
            }
        }

        public string SelectedXidHttp
        {
            get { return _model.SelectedXidHttp; }
            set
            {
                _model.SelectedXidHttp = value;
            }
        }

        public string SupportText
        {
            get
            {
                return _model.SupportText;
            }
        }

        public string DefaultDocumentFolder
        {
            get
            {
                return _model.DefaultDocumentFolder;
            }

            set { _model.DefaultDocumentFolder = value; }
        }

        public bool UsesProxyWithLogin
        {
            get { return _model.UsesProxyWithLogin; }

            set
            {
                _model.UsesProxyWithLogin = value;
                OnChange("UsesProxyWithLogin");
            }
        }

        public bool ShowProxyPanel
        {
            get
            {
                // The proxy panel and the ECS panel are mutually exclusive on IsSolveLio.
                return !_model.IsSolveLio;
            }
        }

        public bool ShowSupportPanel
        {
           get
            {
                // The panel shows only when the support text has at least one character.
                return _model.SupportText.Length > 0;
            } 
        }

        public bool RequestSPsEnabled
        {
            // Disabled when input is disabled or in IsSolveLio mode.
            get { return EnableInputControls && !_model.IsSolveLio; }
        }
        #region ECS Url

        public bool ShowECSPanel
        {
            get { return _model.IsSolveLio; }
        }

        public bool ECSUrlEnabled
        {
            // When IsSolveLio is set the URL control stays enabled even if other input is
            // disabled.
            get { return EnableInputControls || _model.IsSolveLio; }
        }

        public bool ECSUrlEditable
        {
            // Editing also needs ModifySecurityGroupsAllowed from the model, on top of the enabled
            // state.
            get { return ECSUrlEnabled && _model.ModifySecurityGroupsAllowed; }
        }

        public string ECSUrl
        {
            get { return _model.ECSUrl; }
            set { _model.ECSUrl = value; }
        }

        public string NewECSUrl
        {
            get { return _ecsUrlText; }
            set
            {
                _ecsUrlText = value;
                // The message is cleared only when non-empty, which avoids a redundant
                // notification; a stale status disappears as soon as the user edits the text.
                if (!string.IsNullOrEmpty(ECSUrlMsg))
                    ECSUrlMsg = "";
                OnChange("NewECSUrl");
            }
        }

        public IEnumerable<string> ECSUrlItems
        {
            get { return _model.ECSUrlItems; }
        }

        #region Read-Only, IsOnline property
        private bool _enableInputControls = true;
        #endregion Read-Only

        public string ECSUrlMsg
        {
            get { return _ecsUrlMsg; }
            set
            {
                _ecsUrlMsg = value;
                OnChange("ECSUrlMsg");
            }
        }

        public bool IsECSUrlMsgSuccess
        {
            get { return _isECSUrlMsgSuccess; }
            set
            {
                _isECSUrlMsgSuccess = value;
                OnChange("IsECSUrlMsgSuccess");
            }
        }

        #endregion

        #endregion
        #region ECS Url

        private void AddECSUrl()
        {
            // Checks run in order: empty or invalid first, then duplicate. Each failure sets the
            // success flag false before the message, so the view can style the message.
            if (string.IsNullOrEmpty(NewECSUrl) || !PreferenceDialogModel.IsValidUrl(NewECSUrl))
            {
                IsECSUrlMsgSuccess = false;
                ECSUrlMsg = RS.URL_IS_INVALID;
                return;
            }
            if (_model.ECSUrlItems.Contains(NewECSUrl))
            {
                IsECSUrlMsgSuccess = false;
                ECSUrlMsg = RS.URL_ALREADY_EXISTS;
                return;
            }

            // A valid new URL is added and becomes the selected ECSUrl. For example, entering a
            // valid URL not yet listed grows the list by one, selects it, and shows
            // RS.SUCCESS_BANG as a success.
            _model.ECSUrlItems.Add(NewECSUrl);
            ECSUrl = NewECSUrl;
            IsECSUrlMsgSuccess = true;
            ECSUrlMsg = RS.SUCCESS_BANG;
        }

        private void DeleteECSUrl()
        {
            // Silently returns for empty text, the RS.GTNONELT entry or a URL not in the list. It
            // sets no message and doesn't change the selected ECSUrl.
            if (string.IsNullOrEmpty(NewECSUrl))
                return;
            if (NewECSUrl == RS.GTNONELT)
                return;
            if (_model.ECSUrlItems.Contains(NewECSUrl))
                _model.ECSUrlItems.Remove(NewECSUrl);
        }
        #endregion
    }
}
