using System.Linq;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Derived from ControlBase, displays the UI for CapabilitiesContainerModel,
    /// and responds to the presenter's events.
    /// </summary>
    public partial class CapabilitiesContainerView : ControlBase,
        IViewControl<CapabilitiesContainerPresenter, CapabilitiesContainerModel>
    {
        #region Fields

        /// <summary>
        /// Kept so the view can reach the presenter directly as well as through bindings.
        /// </summary>
        private CapabilitiesContainerPresenter _presenter;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CapabilitiesContainerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes this control.
        /// </summary>
        /// <param name="presenter">A valid presenter instance.</param>
        public void Initialize([NotNull] CapabilitiesContainerPresenter presenter)
        {
            // Set the DataContext.
            _presenter = presenter;
            // The task grid binds to this presenter. Until Initialize runs, the grid has no source
            // and shows nothing.
            DataContext = presenter;
        }

        #endregion
    }
}
