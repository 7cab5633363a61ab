/*
 * Presents password-locked cash settlement inputs. Province, percentages and trade rates pass
 * straight through to the model, each with a change notification. The model's PropertyChanged is
 * pointed at this presenter's OnChange, so changes made on the model side reach bindings. Enter
 * goes through EnterPressed: while locked it submits the password, and once unlocked it invokes
 * UnlockedEnterPressed. A correct password re-notifies Enabled, IsUnlocked and IsLocked; a wrong
 * one passes a message to PasswordFailed.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
    public class CashSettlementControlPresenter : Presenter<CashSettlementControlModel>
    {
        #region Class Members

        /// <summary>
        /// Receives the text of the password error. It is handed to TestEventList in Initialized.
        /// </summary>
        public Action<string> PasswordFailed;
        /// <summary>
        /// Invoked directly when Enter is pressed while unlocked, so it must be assigned by then or
        /// the call throws NullReferenceException.
        /// </summary>
        public Action UnlockedEnterPressed;
        private bool _enableInputControls;

        #endregion

        #region Constructor

        public CashSettlementControlPresenter(CashSettlementControlModel model)
            : base(model)
        {
            _enableInputControls = true;
            // This is an assignment, not +=, so it replaces any handler already on the model.
            _model.PropertyChanged = OnChange;
            PasswordSubmitCommand = new RelayCommand<string>(PasswordSubmit);
        }

        #endregion

        #region Methods

        public override void Initialized()
        {
            base.TestEventList(PasswordFailed);
        }

        #endregion

        #region Properties

        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get
            {
                return _enableInputControls;
            }
            set
            {
                _enableInputControls = value;
                OnChange("EnableInputControls");
            }
        }

        public CashSettlementControlModel Model
        {
            get { return _model; }
        }
        public bool Enabled
        {
            // This is re-notified after a correct password, so a binding picks up any ReadOnly
            // change the model makes in TryPassword.
            get { return !_model.ReadOnly; }
        }

        public bool IsUnlocked
        {
            get { return _model.IsUnlocked; }
        }

        public bool IsLocked
        {
            get { return !IsUnlocked; }
        }

        public ICommand PasswordSubmitCommand { get; private set; }

        public ReadOnlyCollection<string> ProvinceList
        {
            // Each read wraps the same model list in a new read-only view.
            get { return _model.ProvinceList.AsReadOnly(); }
        }

        public string SelectedProvince
        {
            get { return _model.SelectedProvince; }
            set
            {
                _model.SelectedProvince = value;
                // An empty property name signals, by the PropertyChanged convention, that all
                // properties changed. Choosing a province therefore refreshes every binding.
                OnChange("");
            }
        }

        public double ExcludingSpecialtyTradesPercent
        {
            get
            {
                return _model.ExcludingSpecialtyTradesPercent;
            }
            set
            {
                _model.ExcludingSpecialtyTradesPercent = value;
                OnChange("ExcludingSpecialtyTradesPercent");
            }
        }

        public double UniformReductionPercent
        {
            get
            {
                return _model.UniformReductionPercent;
            }
            set
            {
                _model.UniformReductionPercent = value;
                OnChange("UniformReductionPercent");
            }
        }

        public double PlumbingRate
        {
            get
            {
                return _model.PlumbingRate;
            }
            set
            {
                _model.PlumbingRate = value;
                OnChange("PlumbingRate");
            }
        }

        public double ElectricalRate
        {
            get
            {
                return _model.ElectricalRate;
            }
            set
            {
                _model.ElectricalRate = value;
                OnChange("ElectricalRate");
            }
        }

        public double HVCRate
        {
            get
            {
                return _model.HVCRate;
            }
            set
            {
                _model.HVCRate = value;
                OnChange("HVCRate");
            }
        }

        public bool RatesEnabled
        {
            get { return _model.RatesEnabled; }
            // Unlike the other setters, this one raises no change notification.
            set { _model.RatesEnabled = value; }
        }
        #endregion
        
        public void EnterPressed(string password)
        {
            // While locked, Enter acts as a password submit, and the unlocked handler is not
            // called.
            if (IsLocked)
            {
                PasswordSubmit(password);
                return;
            }

            UnlockedEnterPressed();
        }

        private void PasswordSubmit(string password)
        {
            // The model decides whether the password is right. The three notifications below let
            // bindings re-read the lock state afterwards.
            if (_model.TryPassword(password))
            {
                OnChange("Enabled");
                OnChange("IsUnlocked");
                OnChange("IsLocked");
            }
            else
            {
                SysAction.RunAction(PasswordFailed, RS.PASSWORD_INCORRECT);
            }
        }
    }
}
