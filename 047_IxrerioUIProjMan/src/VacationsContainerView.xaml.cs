/*
 * Binds the vacations container to its presenter and exposes two localized labels for the markup
 * to bind to.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    public partial class VacationsContainerView : IViewControl<VacationsContainerPresenter, VacationsContainerModel>
    {
        public VacationsContainerView()
        {
            InitializeComponent();
        }

        public void Initialize(VacationsContainerPresenter presenter)
        {
            DataContext = presenter;
        }
    }

    /// <summary>
    /// Each property returns the current resource string, so bindings pick up the active language.
    /// </summary>
    public class VacationsContainerViewTranslationHelper
    {
        public string AllDay { get { return RS.ALL_DAY; } }
        public string Remove { get { return RS.REMOVE; } }
    }
}
