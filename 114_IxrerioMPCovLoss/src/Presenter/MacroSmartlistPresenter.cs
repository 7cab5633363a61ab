namespace Ixrerio.MP.CovLoss.Presenter
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Busi.EstimateData;
    using Core.MP.Model;
    using Core.MP.Presenter;
    using Core.Sys;
    using Model;

    /// <summary>
    /// Macro smart list presenter.
    /// </summary>
    public class MacroSmartlistPresenter : PresenterDialog<MacroSmartlistModel>
    {
        /// <summary>
        /// Gets the smart list presenter.
        /// </summary>
        /// <value>The smart list presenter.</value>
        [NotNull]
        public SmartListPresenter SmartListPresenter { get; private set; }

        /// <summary>
        /// Delegate for showing add/edit covoptions form
        /// </summary>
        public Action<CovOptionsFormPresenter> ShowAddEdit;

        /// <summary>
        /// Delegate for running macro
        /// </summary>
        public Action<string> RunMacro;

        /// <summary>
        /// Estimate data
        /// </summary>
        private readonly EstData _estData;

        /// <summary>
        /// Current coverage ID
        /// </summary>
        private readonly int _covID;

        /// <summary>
        /// CovOptionsFormPresenter
        /// </summary>
        private CovOptionsFormPresenter _covOptPresenter;

        /// <summary>
        /// CovOptionsPresenter
        /// </summary>
        private readonly CovOptionsControlPresenterBase _containingPresenter;

        /// <summary>
        /// Initialize a new instance of the MacroSmartlistPresenter class.
        /// </summary>
        /// <param name="containingPresenter">Containing presenter</param>
        /// <param name="model">Macro smart list model</param>
        /// <param name="estData">Estimate data</param>
        /// <param name="covID">Coverage ID</param>
        public MacroSmartlistPresenter([NotNull] CovOptionsControlPresenterBase containingPresenter,
            [NotNull] MacroSmartlistModel model, [NotNull] EstData estData, int covID)
            : base(model)
        {
            _containingPresenter = containingPresenter;
            // Closes this list once the containing presenter reports that a macro has run;
            // OnClosing removes this handler again.
            _containingPresenter.AfterMacroRun += CloseWindow;
            _model = model;
            _model.DeleteComplete += UpdateView;
            _estData = estData;
            _covID = covID;
            // Only the OK, Cancel, Add and Edit handlers are removed in OnClosing. The model's
            // DeleteComplete handler stays attached.
            SmartListPresenter = new SmartListPresenter(model, false);
            SmartListPresenter.OkButtonClick += OnOkButtonClick;
            SmartListPresenter.CancelButtonClick += OnCancelButtonClick;
            SmartListPresenter.AddButtonClick += OnAddButtonClick;
            SmartListPresenter.EditButtonClick += OnEditButtonClick;
        }

        /// <summary>
        /// Called after the view calls Show.
        /// </summary>
        public override void Initialized()
        {
        }

        /// <summary>
        /// Called after the view's OnClosing event
        /// Should be used to perform validation
        /// </summary>
        /// <returns>
        /// True if the view should close
        /// </returns>
        public override bool OnClosing()
        {
            SmartListPresenter.OkButtonClick -= OnOkButtonClick;
            SmartListPresenter.CancelButtonClick -= OnCancelButtonClick;
            SmartListPresenter.AddButtonClick -= OnAddButtonClick;
            SmartListPresenter.EditButtonClick -= OnEditButtonClick;

            _containingPresenter.AfterMacroRun -= CloseWindow;

            return base.OnClosing();
        }

        /// <summary>
        /// Handles cancel button event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="eventArgs">Event params</param>
        private void OnCancelButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs eventArgs)
        {
            CloseWindow();
        }

        /// <summary>
        /// Handles edit button event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="selectedRowEventArg">Selected row event param</param>
        private void OnEditButtonClick([CanBeNull] object sender, [CanBeNull] SelectedRowEventArg selectedRowEventArg)
        {
            if (selectedRowEventArg != null)
            {
                // Only MacroSLRow entries count, and when several rows are selected only the first
                // one is edited.
                var selected = new ObservableCollection<string>(from row in selectedRowEventArg.Rows.OfType<MacroSLRow>() select row.DisplayedName);

                if (selected.Count > 0)
                {
                    var presenter = GetCovOptionsPresenter();

                    // The form presenter is reused while its window is open, so a flag set by an
                    // earlier add or edit may still be set here.
                    presenter.IsEditMacroView = true;
                    presenter.OriginalMacroName = selected[0];

                    SysAction.RunAction(ShowAddEdit, presenter);
                }
            }
        }

        /// <summary>
        /// OK button event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="eventArgs">Event params</param>
        private void OnOkButtonClick(object sender, EventArgs eventArgs)
        {
            var selected = _model.GetSelectedMacro();

            if (!string.IsNullOrEmpty(selected))
            {
                // Nothing runs when no macro is selected, or when the selected name is empty.
                SysAction.RunAction(RunMacro, selected);
            }
        }

        /// <summary>
        /// Add button event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="eventArgs">Event params</param>
        private void OnAddButtonClick(object sender, EventArgs eventArgs)
        {
            var p = GetCovOptionsPresenter();
            p.IsAddMacroView = true;
            SysAction.RunAction(ShowAddEdit, p);
        }

        /// <summary>
        /// Gets or creates the covoptions form presenter
        /// </summary>
        /// <returns>The presenter</returns>
        [NotNull]
        private CovOptionsFormPresenter GetCovOptionsPresenter()
        {
            // The form presenter is created once and then reused until its window closes, when
            // CovOptPresenterOnWindowClosedEvent drops it; a new one is built on the next add or
            // edit.
            if (_covOptPresenter == null)
            {
                var model = new CovOptionsFormModel(_estData, _covID);
                _covOptPresenter = new CovOptionsFormPresenter(model);
                _covOptPresenter.IsAddMacroView = false;
                _covOptPresenter.IsEditMacroView = false;
                _covOptPresenter.WindowClosedEvent += CovOptPresenterOnWindowClosedEvent;
                _covOptPresenter.SaveComplete += UpdateView;
            }

            return _covOptPresenter;
        }

        /// <summary>
        /// Updates the display after add or delete
        /// </summary>
        /// <param name="success">Whether something was added or deleted</param>
        private void UpdateView(bool success)
        {
            // The macro list is refreshed after the containing presenter reloads its macros,
            // whether the save or delete succeeded or not.
            _containingPresenter.LoadMacrosAsync(() => _model.UpdateMacrosList());
        }

        /// <summary>
        /// Clears the cov options presenter
        /// </summary>
        /// <param name="model">The model</param>
        private void CovOptPresenterOnWindowClosedEvent([NotNull] CovOptionsFormModel model)
        {
            if (_covOptPresenter != null)
            {
                _covOptPresenter.WindowClosedEvent -= CovOptPresenterOnWindowClosedEvent;
                // SaveComplete is set to null rather than unsubscribed, which removes every
                // handler on it, not only UpdateView.
                _covOptPresenter.SaveComplete = null;
                _covOptPresenter = null;
            }
        }
    }
}
