/*
 * Binds the main window type to its presenter and model through the generic WindowBase.
 */
using Core.UI;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.App.X
{
    public class MainJalterelWindowWrapper : WindowBase<MainJalterelWindowPresenter, MainJalterelWindowModel>
    {
        public MainJalterelWindowWrapper()
        {
        }
    }
}
