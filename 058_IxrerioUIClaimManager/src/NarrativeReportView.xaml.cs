/*
 * The narrative report screen hands each rich-text editor an editor presenter and opens modal
 * child windows when its presenter raises events. InitializeImpl and DeinitializeImpl pair these
 * event subscriptions, so each handler attached on setup is removed on teardown. Each child window
 * gets the presenter carried by its event and is owned by this view. Grid selection changes are
 * passed back to the presenter.
 */
using Core.Sys;
using Core.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager {
    public partial class NarrativeReportView : NarrativeReportViewWrapper,IViewControl<NarrativeReportPresenter, Ixrerio.MP.ClaimManager.Model.NarrativeReportModel> {

        public NarrativeReportView() : base() {

            InitializeComponent();
            // Caps the three rich-text editors and the CC box at 32767 characters each.
            _rtfopeningStatementEditor.MaxLength = 32767;
            _estimatedLossRtf.MaxLength = 32767;
            _narrativeTextRtf.MaxLength = 32767;
            _ccTextbox.MaxLength = 32767;

        }


        protected override void InitializeImpl() {

            base.InitializeImpl();

            // With no presenter, the editors stay uninitialised and no handlers or grid hook are
            // attached.
            if (Presenter != null) {
                // Each editor receives the result of its own call to GetRtfEditorPresenter.
                _rtfopeningStatementEditor.Initialize(Presenter.GetRtfEditorPresenter());
                _estimatedLossRtf.Initialize(Presenter.GetRtfEditorPresenter());
                _narrativeTextRtf.Initialize(Presenter.GetRtfEditorPresenter());
                // These three subscriptions are undone in DeinitializeImpl. If a new one is added
                // here, it must also be removed there.
                Presenter.ShowAddEditEstLossView += ShowAddEditWindow;
                Presenter.ShowNarrativeSl += ShowNarrativeSlWindow;
                Presenter.ShowTemplateSl += ShowTemplateSlWindow;

                // The grid hook is attached only when a presenter exists, yet it is detached
                // whenever the grid exists.
                _mainGrid.SelectionChanged += _mainGrid_SelectionChanged;

            }
        }

        protected override void DeinitializeImpl() {
            if (Presenter != null) {
                Presenter.ShowAddEditEstLossView -= ShowAddEditWindow;
                Presenter.ShowNarrativeSl -= ShowNarrativeSlWindow;
                Presenter.ShowTemplateSl -= ShowTemplateSlWindow;
            }
            if (_mainGrid != null) {
                _mainGrid.SelectionChanged -= _mainGrid_SelectionChanged;
            }
            // The base teardown runs only after this view has detached its own handlers.
            base.DeinitializeImpl();
        }

        private void ShowAddEditWindow(Ixrerio.MP.ClaimManager.Presenter.NarrativeReportAddEditEstLossPresenter pres) {

            // ShowDialog blocks until the window closes, so control returns to the presenter's
            // event only after the edit is finished.
            var window = new NarrativeReportAddEditEstLossView();
            window.Initialize(pres);
            window.SetOwnerControl(this);
            window.ShowDialog();

        }

        private void ShowNarrativeSlWindow(Ixrerio.MP.ClaimManager.Presenter.NarrativeSectionSlPresenter pres) {
            // The smart editor's dropdown is closed before the modal window opens, so it does not
            // stay open behind the dialog.
            _narrativeSmrtEditor.IsDropDownOpen = false;
            var window = new NarrativeSectionSlView();
            window.Initialize(pres);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

        private void ShowTemplateSlWindow(Ixrerio.MP.ClaimManager.Presenter.RtfTemplateSlPresenter pres) {

            var window = new RtfTemplateSlView();
            window.Initialize(pres);

            //Need to manually add the SpellChecker Resource as the visibility is hidden and will cause a crash when you load the merge fields
            var spellChecker = TryFindResource("SpellChecker");
            // The resource is copied into the child window only when this view's resource lookup
            // finds it.
            if (spellChecker != null) {
                window.Resources.Add("SpellChecker", spellChecker);
            }

            window.SetOwnerControl(this);
            window.ShowDialog();

        }



        private void _mainGrid_SelectionChanged(object sender, SelectionChangeEventArgs e) {
            // The presenter is given the grid's current SelectedItems collection on every
            // selection change.
            Presenter.SelectedEstimatedItems = _mainGrid.SelectedItems;
        }
    }
}
