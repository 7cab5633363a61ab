/*
 * Sketch options dialog that stores its presenter, binds it as DataContext, and calls Initialized
 * when the presenter is not null. CleanUpControl asks the presenter to clean up before the base
 * cleanup runs.
 */
using System.Windows;
using System.Windows.Controls;

using Core.Sys.Windows;

using Telerik.Windows.Controls;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for SketchOptionsView.xaml
    /// </summary>
    public partial class SketchOptionsView : Core.UI.ControlBase, IViewDialog<SketchOptionsPresenter, MP.Print.Model.SketchOptionsModel>
    {
        SketchOptionsPresenter _presenter;
        public SketchOptionsView() : base()
        {
            InitializeComponent();
        }

        public void Initialize(SketchOptionsPresenter presenter)
        {
            _presenter = presenter;
            DataContext = presenter;
            if (presenter != null) presenter.Initialized();
        }

        #region UI Event Handlers
        /// <summary>
        /// Clearing on every selection change keeps SelectedItems empty, whatever the user clicks.
        /// </summary>
        private void _treeView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Never allow a selection in the tree view
            _treeView.SelectedItems.Clear();
        }
        #endregion
        public override void CleanUpControl()
        {
            // The null-conditional call covers a dialog that was initialized without a presenter.
            _presenter?.CleanUp();
            base.CleanUpControl();
        }
    }

}
