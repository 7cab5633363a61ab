/*
 * Handles OK on the limits form by calling the subscribed validation handlers and then the save
 * handlers. It holds no limit data itself and only exposes the model's estimate data and read-only
 * flag.
 */
namespace Ixrerio.MP.CovLoss.Presenter
{
    using Busi.EstimateData;
    using Core.Sys;
    using Model;

    public class LimitsFormPresenter : PresenterDialog<LimitsFormModel>
    {
        public delegate bool DataValidation();

        public delegate void SaveData();

        /// <summary>
        /// Multicast delegates; with several validators, only the last one's return value decides.
        /// </summary>
        private DataValidation _beforeSavingData;
        private SaveData _saveData;

        public event DataValidation DataVal
        {
            add { _beforeSavingData += value; }
            remove { _beforeSavingData -= value; }
        }

        public event SaveData DataSave
        {
            add { _saveData += value; }
            remove { _saveData -= value; }
        }

        public EstData EstimateData
        {
            get
            {
                return _model.EstimateData;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _model.IsReadOnly;
            }
        }

        public LimitsFormPresenter(LimitsFormModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        public bool OkClick()
        {
            // If no validator is subscribed, validation counts as passed. A failed validation
            // returns false before any save handler runs.
            if (_beforeSavingData != null && !_beforeSavingData())
            {
                return false;
            }

            if (_saveData != null)
            {
                _saveData();
            }

            // True whenever validation did not fail, whether or not a save handler was attached.
            return true;
        }
    }
}
