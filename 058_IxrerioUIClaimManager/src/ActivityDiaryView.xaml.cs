/*
 * Hosts the activity diary screen for a claim. The base ClaimManagerView.Initialize stores the
 * presenter and makes it the DataContext, then calls InitializeImpl. InitializeImpl connects the
 * presenter's events to dialog openers, warnings and yes/no prompts, and gives sub-presenters to
 * the process and expense smart lists and the rich-text editor. DeinitializeImpl removes the same
 * handlers before the base removes its print handler.
 */
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ClaimManager {
    #region ActivityDiaryViewWrapper Class

    public class ActivityDiaryViewWrapper : ClaimManagerView<
                                                ActivityDiaryPresenter, ActivityDiaryModel, ClaimManagerType> { }

    #endregion

    /// <summary>
    /// Interaction logic for ActivityDiaryView.xaml
    /// </summary>
    public partial class ActivityDiaryView : ActivityDiaryViewWrapper {
        public ActivityDiaryView() {
            InitializeComponent();
            // This runs after InitializeComponent because the date editors exist only once the
            // XAML is loaded; both editors then follow the user's current culture.
            DateDueEditor.Culture = System.Globalization.CultureInfo.CurrentCulture;
            DateCompletedEditor.Culture = System.Globalization.CultureInfo.CurrentCulture;
        }

        #region Init. and cleanup

        protected override void InitializeImpl() {
            // The base call adds the claim print-report handler, which base.DeinitializeImpl
            // removes later.
            base.InitializeImpl();
            Presenter.ShowAddEditExpenseView += ShowAddEditExpenseView;
            Presenter.ShowProcessAndActivitySmartList += OpenDialog<ProcessAndActivitySmartListModel, ProcessAndActivitySmartListView, ProcessAndActivitySmartListPresenter>;
            Presenter.ShowActivityImportSl += OpenDialog<ActivityImportSLModel, ActivityImportSLView, ActivityImportSLPresenter>;
            Presenter.Warning += SendWarning;
            Presenter.ShowYesNo += ShowYesNoMessage;
            // Each child view is bound to a presenter held by this view's presenter, so these
            // calls must come after Presenter has been set.
            ProcessSmartListView.Initialize(Presenter.ProcessSmartListPresenter.SmartListPresenter);
            ExpenseSmartListView.Initialize(Presenter.ExpenseSmartListPresenter.SmartListPresenter);
            LongDescriptionEditor.Initialize(Presenter.GetRtfEditorPresenter());
        }

        protected override void DeinitializeImpl() {
            // Each handler added in InitializeImpl is removed with the same method group, which
            // compares equal to the one added, so these subscriptions are released.
            Presenter.Warning -= SendWarning;
            Presenter.ShowAddEditExpenseView -= ShowAddEditExpenseView;
            Presenter.ShowProcessAndActivitySmartList -= OpenDialog<ProcessAndActivitySmartListModel, ProcessAndActivitySmartListView, ProcessAndActivitySmartListPresenter>;
            Presenter.ShowActivityImportSl -= OpenDialog<ActivityImportSLModel, ActivityImportSLView, ActivityImportSLPresenter>;
            Presenter.ShowYesNo -= ShowYesNoMessage;
            Presenter.UnInitializeEvents();
            base.DeinitializeImpl();
        }

        #endregion Init. and cleanup

        #region Event handlers
        #region Ctrl events
        /// <summary>
        /// Opens a new expense editor on the given presenter as a modal dialog owned by this
        /// control; the call returns only after the dialog closes.
        /// </summary>
        private void ShowAddEditExpenseView(
            [NotNull] AddEditExpensePresenter presenter) {
            var view = new AddEditExpenseView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            // ReSharper disable once PossibleNullReferenceException
            view.ShowDialog();
        }

        private void ShowYesNoMessage(string message, MessageBoxModel.MessageBoxDialogClosed callback) {
            MessageBoxNew.YesNoQuestion(this, message, callback);
        }

        #endregion Ctrl events
        #endregion Event handlers
    }
}
