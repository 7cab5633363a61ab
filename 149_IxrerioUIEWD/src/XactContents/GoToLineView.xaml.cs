/*
 * Go-to-line box for an estimate: typing a number jumps to that line, first by asking for its
 * group and then for the item. InitializeMessenger must run before any lookup, because it sets the
 * estimate data and messenger that SendMessage uses and registers for the shortcut message that
 * focuses the box. Typing is debounced by a 500 ms timer and Enter sends at once; CleanUpControl
 * detaches the timer and unregisters the shortcut.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Core.UI;
using Ixrerio.Data.Res;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Messages;

namespace Ixrerio.UI.EWD.XactContents
{
    /// <summary>
    /// Interaction logic for GoToLineView.xaml
    /// </summary>
    public partial class GoToLineView
    {
        #region Fields
        [NotNull]
        private DispatcherTimer _timer;
        [NotNull]
        private Messenger _messenger;
        [NotNull]
        private EstData _estData;
        [NotNull]
        private EDPL _edpl;
        #endregion

        public void InitializeMessenger([NotNull] EDPL edpl)
        {
            _edpl = edpl;
            _estData = _edpl.ED;
            _messenger = EstimateMessenger.GetMessenger(_estData);
            _messenger.Register<GoToShortcutMessage>(this, HandleGoToLineNumberShortcut);
        }

        #region ctors
        public GoToLineView()
        {
            InitializeComponent();

            _goToLabel.Text = RS.EW2_GOTO_ITEM;

            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Tick += _timer_Tick;
        }
        #endregion

        #region Support for ctrl+G shortcut
        private void HandleGoToLineNumberShortcut(GoToShortcutMessage message)
        {
            _searchBox.Focus();
        }
        #endregion

        #region _timer
        void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            SendMessage();
        }
        #endregion

        #region _searchBox events
        private void _searchBox_ValueChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // Each change restarts the 500 ms wait, so typing 1 then 2 sends one lookup for 12.
            // The text turns black again, which clears an earlier red error while editing.
            _timer.Stop();

            _searchBox.Foreground = new SolidColorBrush(Colors.Black);
            _timer.Start();
        }

        public override void CleanUpControl()
        {
            _timer.Tick -= _timer_Tick;
            _timer = null;

            _messenger.Unregister<GoToShortcutMessage>(this, HandleGoToLineNumberShortcut);
            base.CleanUpControl();
        }

        private void _searchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                _timer.Stop();
                // Enter skips the delay and passes keepFocus false, so focus is not restored and
                // GoToEnterPressedMessage is sent instead.
                SendMessage(false);
            }
        }
        #endregion

        #region SendMessage

        private void SendMessage(bool keepFocus = true)
        {
            _searchBox.Foreground = new SolidColorBrush(Colors.Black);
            int lineNumber;
            int lineID;
            // Text that is not an integer, or that fails GoToLineNumberUtils against the EDPL, is
            // marked red and nothing is sent.
            if (int.TryParse(_searchBox.Text, out lineNumber) &&
                Validate(lineNumber))
            {
                lineID = _estData.GetLinIDFromLineNumber(lineNumber);

                // The group message goes first and carries a callback. The item message is queued
                // on the dispatcher, so it runs after the current dispatcher work rather than
                // inside the group handler.
                _messenger.Send(new GoToGroupMessage(_estData.GetGroupingIDForItem(lineID), lineNumber, () => Dispatcher.BeginInvoke(new Action(() =>
                {
                    _messenger.Send(new GoToItemMessage(lineNumber));
                    if (keepFocus)
                    {
                        _searchBox.Focus();
                    }
                    else
                    {
                        _messenger.Send(new GoToEnterPressedMessage());
                    }
                }))));
            }
            else
            {
                _searchBox.Foreground = new SolidColorBrush(Colors.Red);
            }
        }

        private bool Validate(int lineNumber)
        {
            return GoToLineNumberUtils.IsValidLineNumber(lineNumber, _edpl);
        }
        #endregion
    }
}
