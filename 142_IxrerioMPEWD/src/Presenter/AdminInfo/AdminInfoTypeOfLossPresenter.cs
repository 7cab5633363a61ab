/*
 * Backs the type-of-loss admin section. ReloadData, run once by the constructor and again on
 * demand, loads the model first and then picks the heading, file number visibility and deductible
 * visibility from the features Xm8State reports as available. The file number and deductible value
 * are passed through to the model, and the visibility flags and heading raise change notifications
 * only when they differ. A TOLControlPresenter is created on the first read of TolPresenter and
 * kept from then on. SaveData stores the deductible and always reports success.
 */
using System;

using Core.Sys;
using Core.Interface.ITables;

using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.MP.CovLoss;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.AdminInfo;


namespace Ixrerio.MP.EWD.Presenter.AdminInfo
{
    public class AdminInfoTypeOfLossPresenter : Presenter<AdminInfoTypeOfLossModel>, IInspectionPresenter
    {
        #region members

        bool _fileNumberIsVisible;
        string _heading;
        bool   _deductibleNumberVisible;

        TOLControlPresenter _tolPresenter;

        #endregion

        #region constructors

        public AdminInfoTypeOfLossPresenter(AdminInfoTypeOfLossModel model)
            : base(model)
        {
            // _model must be assigned before the next call, because ReloadData reads it at once.
            _model = model;
            // Loads data during construction, so the heading and visibility flags already hold
            // their values by the time the view first reads them.
            ReloadData();
        }

        #endregion

        public override void Initialized()
        {}


        #region Properties

        public bool FileNumberIsVisible
        {
            get
            {
                return _fileNumberIsVisible;
            }
            private set
            {
                // Notifies only on a real change, so repeated reloads that keep the value raise no
                // events.
                if (_fileNumberIsVisible != value)
                {
                    _fileNumberIsVisible = value;
                    OnChange("FileNumberIsVisible");
                }
            }
        }

        public string FileNumber
        {
            get
            {
                return _model.FileNumber;
            }
            set
            {
                _model.FileNumber = value;
                // Unlike the flags, notifies on every set, even when the value is unchanged.
                OnChange("FileNumber");
            }
        }

        public string Heading
        {
            get
            {
                return _heading;
            }
            set
            {
                if (_heading != value)
                {
                    _heading = value;
                    OnChange("Heading");
                }
            }
        }

        public bool DeductibleNumberVisible
        {
            get
            {
                return _deductibleNumberVisible;
            }
            private set
            {
                if(_deductibleNumberVisible != value)
                {
                    _deductibleNumberVisible = value;
                    OnChange("DeductibleNumberVisible");
                }
            }
        }

        public Double DeductibleValue
        {
            get
            {
                return _model.DeductibleValue;
            }
            set
            {
                // An exact double comparison, so only a bit-for-bit equal value skips the write
                // and the notification.
                if (_model.DeductibleValue != value)
                {
                    _model.DeductibleValue = value;
                    OnChange("DeductibleValue");
                }
            }
        }

        [NotNull]
        public TOLControlPresenter TolPresenter
        {
            get
            {
                // Built lazily from the model's EstData on first access and cached, so a later
                // ReloadData does not rebuild it.
                if (_tolPresenter == null)
                {
                    InitializeTOLControlPresenter();
                }
                return _tolPresenter;
            }
        }

        private void InitializeTOLControlPresenter()
        {

            EstimateTypeOfLossModel etolm = new EstimateTypeOfLossModel(_model.EstData);
            _tolPresenter = new TOLControlPresenter(etolm, _model.EstData.Adm.CoverageLossInfo, _model.Xm8State, false);

        }

        

        #endregion

        #region IInspectionPresenter Members

        public bool SaveData()
        {
            // Returns true whatever the model call does; SaveData reports no failure.
            _model.SaveApplyDeductible();
            return true;
        }

        public bool ReloadData()
        {
            // Must be done first
            _model.LoadData();

            // Reset to visible on every reload, so a deductible hidden by an earlier reload
            // reappears when the transfer feature is no longer available.
            DeductibleNumberVisible = true;

            // apply the specific heading and file number based on what is supported. 
            bool transferEstimate = _model.Xm8State.IsAvailable(AvailableEnum.AdminInfoTypeOfLossTransferEstimateID);
            // Either feature shows the file number and uses the TOL_TOE heading; the transfer
            // feature also hides the deductible.
            if (_model.Xm8State.IsAvailable(AvailableEnum.EstimateTypeOfLossID) || transferEstimate)
            {
                FileNumberIsVisible = true;
                Heading = RS.TOL_TOE;
                if (transferEstimate)
                {
                    DeductibleNumberVisible = false;
                }
            }
            else
            {
                //no label is "Type of loss" label
                Heading = RS.TOL_TOL;
            }
            // ReloadData always reports success.
            return true;
        }

        #endregion
   }
}
