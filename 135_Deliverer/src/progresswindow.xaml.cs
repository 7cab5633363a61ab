/*
 * Shows update progress and status text, and on load starts Program.DoUpdate on a BackgroundWorker
 * so that work runs off the UI thread. SetProgress and SetStatusText may be called from any
 * thread, because both send their changes through StartInvokingAction, which runs them on the
 * window's dispatcher thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Action = System.Action;

namespace Deliverer
{
    /// <summary>
    /// Interaction logic for progresswindow.xaml
    /// </summary>
    public partial class ProgressWindow : Window
    {    
        public ProgressWindow()
        {
            InitializeComponent();
        }

        public void SetProgress(int amount)
        {
            StartInvokingAction(() =>
            {
                // Values above the maximum are clamped, so 150 with a Maximum of 100 shows 100.
                // The label then shows that clamped amount followed by a percent sign.
                if (amount > _progressBar.Maximum) { amount = (int)_progressBar.Maximum; }

                _progressBar.Value = amount;

                SetProgressPercent(amount);
            });
            
        }

        public void SetStatusText(string text)
        {
            StartInvokingAction(() =>
            {
                _statusText.Text = text;
            });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var bw = new BackgroundWorker();
            bw.DoWork += (o, evnt) => Program.DoUpdate();
            bw.RunWorkerAsync();

        }

        private void StartInvokingAction(Action theAction)
        {        
            if (theAction != null)
            {
                if (Dispatcher.CheckAccess())
                {
                    theAction.Invoke();
                }
                else
                {
                    // BeginInvoke queues the action and returns at once, so a caller off the UI
                    // thread is not blocked.
                    Dispatcher.BeginInvoke(theAction, new object[0]);
                }
            }
        }

        private void SetProgressPercent(int percent)
        {
            _progressPercent.Text = percent + "%";
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }
    }
}
