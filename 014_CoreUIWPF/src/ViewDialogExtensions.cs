using System;
using Core.Data;
using Core.Sys.MVVM;

namespace Core.UI.WPF
{
   public static class ViewDialogExtensions
   {
      /// <summary>
      /// Adds a handler for the finished event of a view model whose event arguments carry rows of
      /// type R.
      /// </summary>
      static void SubscribeFinished<T, R>(T viewModel, EventHandler<SmartListFinishedEventArgs<R>> _handler)
         where T : ViewModelBase<SmartListFinishedEventArgs<R>>
         where R : IPagedSmartListRow
      {
         viewModel.ViewModelFinished += _handler;
      }

      /// <summary>
      /// Removes a handler added by SubscribeFinished; pass the same delegate instance, or nothing
      /// is removed.
      /// </summary>
      static void UnSubscribeFinished<T, R>(T viewModel, EventHandler<SmartListFinishedEventArgs<R>> _handler)
         where T : ViewModelBase<SmartListFinishedEventArgs<R>>
         where R : IPagedSmartListRow
      {
         viewModel.ViewModelFinished -= _handler;
      }
   }
}
