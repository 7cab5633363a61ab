/*
 * Closes WindowBase over the exception-items presenter and model so the window's XAML can derive
 * from it.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;

using Ixrerio.Data.Res;
using Ixrerio.MP.ProjPLShared.Presenter;
using Ixrerio.MP.ProjPLShared.Model;

namespace Ixrerio.UI.ProjPLShared
{
    public class ExceptionItemsViewWrapper : Core.UI.WindowBase<ExceptionItemsPresenter, ExceptionItemsModel>
    {
    }
}
