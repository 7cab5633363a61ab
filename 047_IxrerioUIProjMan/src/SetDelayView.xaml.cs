/*
 * Code-behind for the set-delay control. Initialization only makes the presenter the DataContext,
 * so all behaviour comes from bindings.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan {
/// <summary>
/// Interaction logic for SetDelayView.xaml
/// </summary>
public partial class SetDelayView : ControlBase, IViewControl<SetDelayPresenter, SetDelayModel> {

    public SetDelayView() {
        InitializeComponent();
    }

    public void Initialize([NotNull]SetDelayPresenter presenter)
    {
        DataContext = presenter;
    }
}
}
