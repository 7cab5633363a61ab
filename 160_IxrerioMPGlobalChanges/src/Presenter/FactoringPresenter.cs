/*
 * Presenters for the factoring page. FactoringPresenter exposes the page's visibility and six
 * activity-row presenters, and GECD_ActivityPresenter exposes one row's symbol, activity, action
 * and factor. The row presenters come from FactoringModel rather than being built here, so the
 * model decides what they hold. Both classes pass property reads and writes straight to their
 * model and route its OnPropertyChange event to the inherited OnChange.
 */
using System;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Model;
using Core.Data;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class FactoringPresenter : Presenter<FactoringModel>
    {
        public FactoringPresenter(FactoringModel model)
            : base(model)
        {
            _model.OnPropertyChange += OnChange;
        }

        public override void Initialized()
        {
        }

        public bool IsVisible
        {
            get { return _model.IsVisible; }
            set { _model.IsVisible = value; }
        }

        /// <summary>
        /// Each of the six row getters returns whatever instance the model holds at the moment it
        /// is read; nothing is cached here.
        /// </summary>
        public GECD_ActivityPresenter ActPresenter1
        {
            get { return _model.ActPresenter1; }
        }
        public GECD_ActivityPresenter ActPresenter2
        {
            get { return _model.ActPresenter2; }
        }
        public GECD_ActivityPresenter ActPresenter3
        {
            get { return _model.ActPresenter3; }
        }
        public GECD_ActivityPresenter ActPresenter4
        {
            get { return _model.ActPresenter4; }
        }
        public GECD_ActivityPresenter ActPresenter5
        {
            get { return _model.ActPresenter5; }
        }
        public GECD_ActivityPresenter ActPresenter6
        {
            get { return _model.ActPresenter6; }
        }
    }

    public class GECD_ActivityPresenter : Presenter<GECD_ActivityModel>
    {
        public GECD_ActivityPresenter(GECD_ActivityModel model)
            : base(model)
        {
            _model.OnPropertyChange += OnChange;
        }

        public override void Initialized()
        {
        }

        #region bound properties

        public string Symbol
        {
            get { return _model.Symbol; }
            set { _model.Symbol = value; }
        }

        public string Activity
        {
            get { return _model.Activity; }
            set { _model.Activity = value; }
        }

        public ActFactoring.ActionType Action
        {
            get { return _model.Action; }
            set { _model.Action = value; }
        }

        public double FactorBy
        {
            get { return _model.FactorBy; }
            set { _model.FactorBy = value; }
        }
        #endregion

        /// <summary>
        /// Delegates to the model, which writes this row's values into the given ActFactoring; the
        /// presenter adds no checks of its own.
        /// </summary>
        public void FillActFactoring(ActFactoring act)
        {
            _model.FillActFactoring(act);
        }
    }
}
