/*
 * Code-behind for a control that shows the general liability coverage lines. It binds its XAML to
 * a presenter that the caller passes to Initialize.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for GLCoverageLinesView.xaml
    /// </summary>
    public partial class GLCoverageLinesView : Core.UI.ControlBase, Core.Sys.IViewControl<GLCoverageLinesPresenter, GLCoverageLinesModel>
    {
        public GLCoverageLinesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the presenter as DataContext before calling Initialized, so bindings already have a
        /// source when the presenter runs its setup.
        /// </summary>
        public void Initialize(GLCoverageLinesPresenter presenter)
        {
            DataContext = presenter;
            presenter.Initialized();
        }
    }
}
