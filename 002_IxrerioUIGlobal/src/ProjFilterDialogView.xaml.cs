/*
 * Declares only a non-generic WindowBase subclass for ProjFilterDialogPresenter and its model.
 */
using System.Windows;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class ProjFilterDialogViewWrapper : Core.UI.WindowBase<ProjFilterDialogPresenter, Ixrerio.MP.Global.Model.ProjFilterDialogModel>{}
}
