using System;
using System.Windows;
using Core.Data;
using Core.Sys.MVVM;

namespace Core.UI.WPF
{
   public static class ViewDialogExtensions
   {
      /// <summary>
      /// A modal window of the given size and title over the owner's window (none when owner is null) showing a
      /// new smart-list view V bound to the view model; the window closes when the view model finishes.
      /// </summary>
      public static Window CreateSmartListDialog<V, T, R>(this FrameworkElement owner, T viewModel, double width, double height, string title)
         where V : FrameworkElement, new()
         where T : ViewModelBase<SmartListFinishedEventArgs<R>>
         where R : IPagedSmartListRow
      {
         var window = new Window
         {
            Content = new V { DataContext = viewModel },
            Width = width,
            Height = height,
            Title = title,
            ShowInTaskbar = false,
            WindowStartupLocation = WindowStartupLocation.CenterScreen
         };
         var ownerWindow = owner != null ? Window.GetWindow(owner) : null;
         if (ownerWindow != null)
         {
            window.Owner = ownerWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
         }
         EventHandler<SmartListFinishedEventArgs<R>> finished = null;
         finished = (sender, e) =>
         {
            UnSubscribeFinished(viewModel, finished);
            window.Close();
         };
         SubscribeFinished(viewModel, finished);
         return window;
      }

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
