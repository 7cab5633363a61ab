/*
 * Code-behind for a WPF window that shows a smart list of tag filters. The wrapper fixes the
 * presenter and model types for the generic window base. OnInitialize keeps the presenter and
 * passes its smart list presenter to the embedded list view before base initialization runs.
 */
namespace Ixrerio.UI.Print
{
    using System.Windows;
    using System.Windows.Controls;
    using Core.UI;
    using Core.UI.Extended;
    using Core.UI.WPF;
    using Core.MP.Model;
    using Core.Sys;
    using MP.Print.Model;
    using MP.Print.Presenter;

    /// <summary>
    /// Interaction logic for TagFilterSLView.xaml
    /// </summary>
    public class TagFilterSLViewWrapper : WindowBase<TagFilterSLPresenter, TagFilterSLModel>{}

    public partial class TagFilterSLView
    {
        public TagFilterSLView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] TagFilterSLPresenter presenter)
        {
            _presenter = presenter;

            // The embedded list is wired to the presenter's own smart list presenter before base
            // initialization runs.
            _smartListView.Initialize(presenter.SLPresenter);

            base.OnInitialize(presenter);
        }
    }
}
