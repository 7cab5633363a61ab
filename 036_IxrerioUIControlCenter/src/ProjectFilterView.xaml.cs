/*
 * A project filter window bound to ProjectFilterPresenter and ProjectFilterModel through a
 * non-generic base class, which puts keyboard focus in its name field once loaded.
 */
using Core.UI;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.UI.ControlCenter
{
    public partial class ProjectFilterView : ProjectFilterViewWrapper
    {
        public ProjectFilterView()
        {
            InitializeComponent();
        }

        private void OnProjectFilterViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Puts focus in the name field when the window loads.
            _name.Focus();
        }
    }

    public class ProjectFilterViewWrapper : WindowBase<ProjectFilterPresenter, ProjectFilterModel>
    {
    }
}
