namespace Ixrerio.UI.DataTransfer
{
    using Core.Sys;
    using Core.UI;

    using Ixrerio.MP.DataTransfer.Model;
    using Ixrerio.MP.Proj.Presenter.DataTransfer;

    /// <summary>
    /// View showing the note template smart list.
    /// </summary>
    public partial class XfrNoteTemplateSLView : ControlBase, IViewControl<XfrNoteTemplateSLPresenter, XfrNoteTemplateSLModel>
    {
        public XfrNoteTemplateSLView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the view to its presenter and initializes the smart list.
        /// </summary>
        /// <param name="presenter">The presenter of the view.</param>
        public void Initialize([NotNull] XfrNoteTemplateSLPresenter presenter)
        {
            // The DataContext is set to the presenter before the smart list is initialized, so
            // bindings resolve against the presenter.
            DataContext = presenter;
            // The presenter must not be null, and its SLPresenter drives the smart list.
            _smartList.Initialize(presenter.SLPresenter);
        }
    }
}
