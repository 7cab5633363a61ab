using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for SketchValbenixItemsActionMultResView.xaml
    /// </summary>
    public partial class SketchValbenixItemsActionMultResView 
    {
        /// <summary>
        /// Layout and behavior come from the XAML and the wrapped presenter and model base.
        /// </summary>
        public SketchValbenixItemsActionMultResView()
        {
            InitializeComponent();
        }

    }

    /// <summary>
    /// Wraps a <see cref="WindowBase{T,K}"/> for use inside the UI library. 
    /// </summary>
    public class SketchValbenixItemsActionMultResViewWrapper : Core.UI.WindowBase<SketchValbenixItemActionResPresenter, SketchValbenixItemActionResModel>
    {

    }
}
