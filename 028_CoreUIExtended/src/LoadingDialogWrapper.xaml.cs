/*
 * Pairs LoadingDialogPresenter and LoadingDialogModel on WindowBase, adding no members.
 */
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys.Windows;

namespace Core.UI.Extended
{
    public class LoadingDialogWrapper : WindowBase<LoadingDialogPresenter, LoadingDialogModel>
    {
    }
}
