/*
 * Shows controls as modal dialogs by putting each one in a ModalDialog inside its own Popup and
 * keeping open ones on a static stack, so closing always removes the newest. Launch centers the
 * control, opens the popup, pushes the element and starts a 10 ms timer whose tick focuses the
 * hosted control once. CloseTopDialog pops and closes the top dialog, then reports to the handler
 * given at launch. A one-time SizeChanged subscription on the main window resizes every open
 * dialog to the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Core.Sys;
using System.Windows.Media;
using System;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace Sketch.UI.Controls
{
    /// <summary>
    /// Per-dialog state kept on the stack: the dialog, its close callback, its popup and its focus
    /// timer.
    /// </summary>
    internal class ModalDialogElement
    {
        public  ModalDialog Dialog;
        public EventHandler<WindowClosedEventArgs> RequestDialogClose;
        public Point Center;
        public Popup Popup = new Popup();
        public DispatcherTimer Timer = new DispatcherTimer();
    }


    public class ModalDialogController
    {
        static readonly Stack<ModalDialogElement> _modalDialogElements = new Stack<ModalDialogElement>();

        static bool _initialized = false;

        public static void Launch<T>([NotNull] T modalDialogControl, [NotNull] EventHandler<WindowClosedEventArgs> eventHandler) where T:Control
        {
            double width = Application.Current.MainWindow.ActualWidth;
            double height = Application.Current.MainWindow.ActualHeight;

            Point worldPt = new Point(width / 2.0, height / 2.0);

            var dialog = new ModalDialog();

            // Only the bottom dialog keeps its backdrop brush; stacked dialogs get a transparent
            // background so backdrops do not pile up.
            if (_modalDialogElements.Count > 0)
            {
                dialog.LayoutRoot.Background = new SolidColorBrush(Colors.Transparent);
            }

            Launch(modalDialogControl, eventHandler, dialog, worldPt);
        }


        /// <summary>
        /// This launches a ModalDialog which removes an interactivity from the control behind it.
        /// The Dialog is already in the visual tree, so THIS IS NO EASY TASK, since the Modal
        /// dialog MUST get in front of other controls.
        /// </summary>
        public static void Launch<T>([NotNull] T modalDialogControl, [NotNull] EventHandler<WindowClosedEventArgs> eventHandler, [NotNull] ModalDialog dialog, [NotNull] Point worldPt ) where T: Control
        {
            // The static flag makes the SizeChanged subscription happen once per process, however
            // many dialogs are launched.
            if (_initialized == false)
            {
                Application.Current.MainWindow.SizeChanged += ApplicationContent_Resized;
                _initialized = true;
            }

            ModalDialogElement modalDialogElement = new ModalDialogElement { RequestDialogClose = eventHandler, Dialog = dialog };

            // A dialog that already hosts a control keeps that control, and modalDialogControl is
            // then used only for sizing.
            if (modalDialogElement.Dialog.ControlPlaceHolder.Children.Count == 0)
            {
                modalDialogElement.Dialog.AddControl(modalDialogControl);
            }


            // The first row and column take up the space before the control so that its centre
            // lands on worldPt, which needs explicit Width and Height. Example: an 800x600 window
            // and a 200x100 control give worldPt (400, 300), a row height of 250 and a column
            // width of 300.
            modalDialogElement.Dialog.LayoutRoot.RowDefinitions[0].Height = new GridLength(worldPt.Y - modalDialogControl.Height / 2.0);
            modalDialogElement.Dialog.LayoutRoot.ColumnDefinitions[0].Width = new GridLength(worldPt.X - modalDialogControl.Width / 2.0);

            modalDialogElement.Center = worldPt;
             
            modalDialogElement.Popup.Child = modalDialogElement.Dialog;
            modalDialogElement.Popup.IsOpen = true;
            // Pushed after the popup opens, so this element becomes the top dialog that
            // CloseTopDialog removes next.
            _modalDialogElements.Push(modalDialogElement);

            modalDialogElement.Timer.Interval = TimeSpan.FromMilliseconds(10.0);
            modalDialogElement.Timer.Tick += OnTick;
            modalDialogElement.Timer.Start();
        }

        /// <summary>
        /// Close Dialog and calls RequestDialogClose event.
        /// </summary>
        /// <param name="eventArgs"></param>
        public static void CloseTopDialog([NotNull] WindowClosedEventArgs eventArgs)
        {
            // With no dialog open the call does nothing.
            if (_modalDialogElements.Count <= 0) return;

            ModalDialogElement modalDialogElement = _modalDialogElements.Pop();

            modalDialogElement.Popup.IsOpen = false;
            modalDialogElement.Popup.Child = null;
            if (modalDialogElement.RequestDialogClose != null)
            {
                // The hosted control, the first child of the placeholder, is passed as sender so
                // the handler can read results from it.
                modalDialogElement.RequestDialogClose(modalDialogElement.Dialog.ControlPlaceHolder.Children[0], eventArgs);
            }
            modalDialogElement.Dialog = null;
        }

        public void CleanUp()
        {
            Application.Current.MainWindow.SizeChanged -= ApplicationContent_Resized;

            if (_modalDialogElements != null)
            {
                foreach (ModalDialogElement element in _modalDialogElements)
                {
                    element.Timer.Tick -= OnTick;
                }
            }
        }

        public static void ApplicationContent_Resized(object sender, EventArgs e)
        {
            var applicationContent = sender as Control;
            if (applicationContent == null) return;
            foreach (ModalDialogElement item in _modalDialogElements)
            {
                ModalDialog dialog = item.Dialog;
                // Stretches each open dialog to the window's current size so its backdrop covers
                // the whole window.
                dialog.Width = applicationContent.ActualWidth;
                dialog.Height = applicationContent.ActualHeight;
            }
        }

        //
       // this code kluge, kluge, kluge...why do I have to wait 10ms before the dialog updates?
       //
        private static void OnTick(object sender, EventArgs e)
        {
            var dispatcherTimer = sender as DispatcherTimer;
            foreach (ModalDialogElement item in _modalDialogElements)
            {
                // Only the element owning the timer that fired is handled, and stopping the timer
                // makes the focus happen once per launch.
                if (item.Timer == dispatcherTimer)
                {
                    if (dispatcherTimer != null) dispatcherTimer.Stop();
                    Control control = item.Dialog.ControlPlaceHolder.Children[0] as Control;
                    control.Focus();
                }
            }
        }
    }
}
