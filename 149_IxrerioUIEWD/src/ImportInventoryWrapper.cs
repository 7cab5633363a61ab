/*
 * An empty subclass that closes the generic WindowBase over ImportOptionsPresenter and
 * ImportOptionsModel, adding no members.
 */
using Core.MP.Presenter;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.EWD
{
    public class ImportInventoryWrapper : WindowBase<ImportOptionsPresenter, ImportOptionsModel>
    {        
    }
}
