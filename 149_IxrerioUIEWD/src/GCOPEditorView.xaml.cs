/*
 * Binds a GCOP editor control to its presenter and relays button clicks and focus loss to it. The
 * presenter gets a DataChangedOnSave callback that tells the stored EDPL's UI exchange that OP and
 * set data changed, so the two-argument Initialize is the one that supplies what that callback
 * needs.
 */
using System.Windows;
using Ixrerio.MP.EWD.Presenter;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Core.MP.Model;
using static Core.MP.Model.MessageBoxModel;
using System.Windows.Threading;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD {
    /// <summary>
    /// Interaction logic for GCOPEditorView.xaml
    /// </summary>
    public partial class GCOPEditorView :
        ControlBase, IViewControl<GCOPEditorPresenter, GCOPEditorModel>, IInspectionView {

        #region Fields
        private GCOPEditorPresenter _presenter;
        /// <summary>
        /// Set only by the two-argument Initialize and used only by the save callback.
        /// </summary>
        private EDPL _edpl;
        #endregion


        #region Construction and Initialization
        public GCOPEditorView() {
            InitializeComponent();
        }


        public void Initialize([NotNull] GCOPEditorPresenter presenter) {
            _presenter = presenter;
            DataContext = _presenter;
            // A delegate lets the presenter report a save without holding a reference to the view.
            _presenter.DataChangedOnSave = DataChangedOnSaveHandler;
        }

        public void Initialize([NotNull] GCOPEditorPresenter presenter, EDPL edpl) {
            // The EDPL is stored before the presenter is wired, so it is in place before the save
            // callback can be registered.
            _edpl = edpl;
            Initialize(presenter);
        }
        #endregion


        #region Handlers
        void DataChangedOnSaveHandler() {
            _edpl.ED.UIExchange.EDCommOPChanged();
            _edpl.ED.UIExchange.EDCommSetChanged();
        }


        private void EnterGCOPClick(object sender, RoutedEventArgs e) {
            // The no-GCOP warning is hidden for Enter GCOP and shown for No GCOP, so its
            // visibility mirrors the last choice.
            _noGCOPWarning.Visibility = Visibility.Collapsed;
            _presenter.EnterGCOPClick();
        }

        private void NoGCOPClick(object sender, RoutedEventArgs e) {
            _noGCOPWarning.Visibility = Visibility.Visible;
            _presenter.NoGCOPClick();
        }

        private void GeneralLostFocus(object sender, RoutedEventArgs e) {
            _presenter.GeneralLostFocus();
        }


        /// <summary>
        /// Sets the focus to the control with the given arg
        /// </summary>
        /// <param name="arg">Indicator for which control the focus should be set to</param>
        /// <returns>True, if focus could be set</returns>
        public bool SetFocus(object arg) {
            // The argument is ignored: focus always goes to the GCOP button, and the result is
            // whatever Focus() returns.
            return _GCOPbutton.Focus();
        }


        #endregion
    }
}
