/*
 * Abstract base presenter for the best-practice inspection screens. It binds the model's
 * property-change events to its own change notifications and hands the view one lazily built
 * calculator-box presenter each for overhead and profit. Each leave or lost-focus handler first
 * lets the model react, then saves through the subclass's SaveData and tells the project
 * inspection that violations may have changed.
 */
using System.Linq.Expressions;
using Core.Data;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.BestPractices;

namespace Ixrerio.MP.Proj.Presenter.BestPractices
{
    public abstract class BestPrcaticesCommonPresenter<T> :Presenter<T>, IInspectionPresenter
        where T :BestPrcaticesCommonModel
    {
        /// <summary>
        /// Created on first request by GetProfitPresenter and reused afterwards, so the view always
        /// binds to one instance.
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

        public BestPrcaticesCommonPresenter(T model)
            : base(model)
        {
            // Routes every model PropertyChanged through the base notifier, so the view refreshes
            // without a presenter wrapper for each field.
            _model.PropertyChanged += base.OnChange;
        }

        public override void Initialized()
        {
            
        }

        [NotNull]
        public CalcBoxPresenter GetOverheadPresenter()
        {
            // Lazy creation: the first call builds the presenter over the model's overhead model,
            // and later calls return that same cached instance.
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

        #region Helper Methods

        /// <summary>
        /// Runs the subclass's SaveData before notifying the inspection, so the violation check
        /// reads the saved values; SaveData's result is ignored here.
        /// </summary>
        internal void GeneralChangeMade()
        {
            SaveData();
            ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }

        #endregion
    }
}
