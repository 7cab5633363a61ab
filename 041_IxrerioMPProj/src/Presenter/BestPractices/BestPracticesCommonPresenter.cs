/*
 * A shared base for best-practice presenters over an overhead, profit and cumulative setting. Each
 * leave or lost-focus handler first lets the model react, then saves through the subclass's
 * SaveData and reports a possible violation change to the inspection.
 */
using Core.MP.Presenter;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Busi;
using Ixrerio.MP.Proj.Model.BestPractices;

namespace Ixrerio.MP.Proj.Presenter.BestPractices
{
    public abstract class BestPracticesCommonPresenter<T> : Presenter<T>, IInspectionPresenter
        where T : BestPracticesCommonModel
    {
        /// <summary>
        /// Created on first request and then reused, so repeated calls get the same calc box
        /// presenter over the same model.
        /// </summary>
        private CalcBoxPresenter _profitPresenter;
        private CalcBoxPresenter _overheadPresenter;

        public abstract bool SaveData();
        public abstract bool ReloadData();

        public bool CumOPChecked
        {
            get { return _model.CumOPChecked; }
            set { _model.CumOPChecked = value; }
        }

        // As its other version, BestPrcaticesCommonPresenter: the model's changes are passed on as this
        // presenter's own.
        protected BestPracticesCommonPresenter(T model)
            : base(model)
        {
            _model.PropertyChanged += base.OnChange;
        }

        public override void Initialized()
        {
        }

        [NotNull]
        public CalcBoxPresenter GetOverheadPresenter()
        {
            return _overheadPresenter ?? (_overheadPresenter = new CalcBoxPresenter(_model.GetOverheadModel()));
        }

        [NotNull]
        public CalcBoxPresenter GetProfitPresenter()
        {
            return _profitPresenter ?? (_profitPresenter = new CalcBoxPresenter(_model.GetProfitModel()));
        }

        public void OverheadLeave()
        {
            _model.OverheadLeave();
            // The model processes the edit before anything is saved, so the saved data already
            // includes the leave handling.
            GeneralChangeMade();
        }

        public void ProfitLeave()
        {
            _model.ProfitLeave();
            GeneralChangeMade();
        }

        public void CumOPLeave()
        {
            _model.CumOPLeave();
            GeneralChangeMade();
        }

        public void GeneralLostFocus()
        {
            GeneralChangeMade();
        }

        internal void GeneralChangeMade()
        {
            // The save runs before the notification, so the inspection is told of a change only
            // once the data has been saved. The result of SaveData is ignored here.
            SaveData();
            ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }
    }
}
