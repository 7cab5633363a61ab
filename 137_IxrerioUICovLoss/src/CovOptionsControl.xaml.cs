/*
 * Hosts a coverage-options presenter. Initialize makes the presenter the DataContext and
 * subscribes view callbacks for warnings, yes/no questions, the macro smart list, choosing a new
 * sublimit and scrolling after an add, then has the presenter load its data. The presenter raises
 * these callbacks to ask for dialogs, and results come back through the actions it supplies.
 * CleanUpControl undoes the wiring and asks the presenter to free memory. It also cleans up every
 * item presenter in the sublimit and additional item lists, then runs base cleanup. Initialize
 * must run before anything uses Presenter.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.UI.CovLoss;

namespace Ixrerio.UI.CovLoss
{
    public partial class CovOptionsControl
    {
        //-----------------------------------------------------------------------
        [NotNull] private CovOptionsControlPresenterBase _presenter;

        public CovOptionsControl()
        {
            InitializeComponent();

            // With content scrolling off, the WPF ScrollViewer scrolls by pixels rather than one
            // whole item at a time.
            _scroll.CanContentScroll = false;
        }

        [NotNull] public CovOptionsControlPresenterBase Presenter
        {
            get { return _presenter; }
        }

        public void Initialize([NotNull] CovOptionsControlPresenterBase presenter)
        {
            _presenter = presenter;

            // Set this presenter to the view display
            DataContext = _presenter;

            // Subscribe to finish updating UI due message from Presenter
            _presenter.EventShowMessage += OnShowMessage;
            _presenter.YesNoQuestion += AskYesNowQuestion;
            _presenter.ControlShowMacroSL += OnShowMacroSmartList;
            _presenter.ChooseNewSublimitForItems += ChooseNewSubFormFunction;
            // AfterItemAdded is assigned rather than added, so it replaces any earlier callback.
            // All of these hooks are in place before LoadData runs.
            _presenter.AfterItemAdded = AfterItemAdded;
            // Initial loading of data in data class
            _presenter.LoadData();

            // Sets the text the macro list shows when it has no entries.
            _macroList.EmptyText = Ixrerio.Data.Res.RS.GLOBAL_NONE;
        }

        // Called when an item is added in _presenter.AddLabelSublimit() or AddLabelAdditional()
        private void AfterItemAdded()
        {
            // Layout is updated first so the newly added item is measured. ScrollViewer clamps the
            // infinite offset to the largest scrollable offset, which lands at the bottom.
            _scroll.UpdateLayout();
            _scroll.ScrollToVerticalOffset(Double.PositiveInfinity);
        }

        public override void CleanUpControl()
        {
            if (_presenter != null)
            {

                // Assigning null drops every subscriber of these delegates. YesNoQuestion is
                // removed with -=, which takes away only this view's handler.
                _presenter.EventShowMessage = null;
                _presenter.ControlShowMacroSL = null;
                _presenter.ChooseNewSublimitForItems = null;
                _presenter.YesNoQuestion -= AskYesNowQuestion;
                _presenter.AfterItemAdded = null;

                _presenter.CleanUpMemory();
            }

            // The foreach casts each item to CovOptionItemPresenter, so an item of another type
            // would throw InvalidCastException.
            foreach (CovOptionItemPresenter item in _sublimitItemsControl.Items)
            {
                item.CleanUp();
            }
            foreach (CovOptionItemPresenter item in _addlItemsControl.Items)
            {
                item.CleanUp();
            }

            // Base cleanup runs last, after the presenters are released.
            base.CleanUpControl();
        }

        /// <summary>
        /// Opens the sublimit-update dialog and always calls onCompleteAction once the window
        /// closes. A true DialogResult passes the new coverage and sublimit ids. A false or null
        /// result, as on cancel, passes -1 and -1.
        /// </summary>
        private void ChooseNewSubFormFunction([NotNull] EstData estimateData, int coverageId, int sublimitId, [NotNull] Action<int, int> onCompleteAction)
        {
            var view = new UpdateSublimitCoverageView();
            var presenter = new UpdateSublimitCoveragePresenter(estimateData, coverageId, sublimitId);
            // The close handler is attached before ShowDialog, so it is in place when the window
            // closes.
            presenter.WindowClosedEvent += m =>
                                                {
                                                    if (presenter.DialogResult != null && presenter.DialogResult.Value)
                                                    {
                                                        int coverageId3;
                                                        int sublimitId2;
                                                        presenter.NewSubCoverage(out coverageId3, out sublimitId2);
                                                        onCompleteAction(coverageId3, sublimitId2);
                                                    }
                                                    else
                                                    {
                                                        onCompleteAction(-1, -1);
                                                    }
                                                };
            view.ShowDialog(presenter);
        }
        //---------------------------------------------------------------------
        private void OnShowMacroSmartList([NotNull] MacroSmartlistPresenter presenter)
        {
            // To close dropdown before dialog
            _macroList.IsDropDownOpen = false;
            var smartList = new MacroSmartList();
            smartList.SetOwnerControl(this);
            smartList.ShowDialog(presenter);
        }

        //-----------------------------------------------------------------------
        private void AskYesNowQuestion([NotNull] string question, [NotNull] Action<bool> onAnswer)
        {
            // Passes the question straight to the base control's AskYesNoQuestion. The answer
            // reaches the presenter through onAnswer.
            AskYesNoQuestion(question, onAnswer);
        }

        //-----------------------------------------------------------------------
        private void OnShowMessage([NotNull] string obj)
        {
            // Shows the warning as a message box owned by this control.
            MessageBoxNew.Warning(this, obj, null);
        }
    }
}
