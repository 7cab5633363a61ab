/*
 * Non-generic WindowBase subclass that ties EstimateSalesTaxPresenter to EstimateSalesTaxModel so
 * a window can derive from it.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjPLShared.Presenter;
using Ixrerio.MP.ProjPLShared.Model;

namespace Ixrerio.UI.ProjPLShared
{
    public class EstimateSalesTaxWrapper : Core.UI.WindowBase<EstimateSalesTaxPresenter, EstimateSalesTaxModel>
    {
    }
}
