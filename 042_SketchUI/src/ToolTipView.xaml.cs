/*
 * Holds two lists of lines, main and status. Every change rebuilds the matching panels so their
 * children mirror the lists. A status timer shows the status panel for a set time and then swaps
 * back to the main panel. A separate visibility timer shows the whole view and, when it fires,
 * collapses it and clears both lists. Both timers are created on first use and then reused.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Core.Sys;
using Core.UI;

#endregion

namespace Sketch.UI
{
    public partial class ToolTipView : UserControl
    {
        /// <summary>
        /// Image and Indent are stored on each Line, but GetTextControl uses only Text and Bold.
        /// </summary>
        private readonly List<Line> _lines;
        private readonly List<Line> _statusLines;

        private DispatcherTimer _statusTimer;
        private DispatcherTimer _visibilityTimer;

        public ToolTipView()
        {
            InitializeComponent();

            // Populate lists
            _lines = new List<Line>();
            _statusLines = new List<Line>();

            LanguageReplacer.Replace(this);
        }

        public void ClearToolTip(bool mainLines, bool statusLines)
        {
            if (mainLines)
            {
                _lines.Clear();
            }

            if (statusLines)
            {
                _statusLines.Clear();
            }

            // Rebuilds even when neither flag is set, which reapplies the current lists.
            PopulateToolTip();
        }

        public void AddMainLine(string text, bool isBold, int imageIdx, int indent)
        {
            var l = new Line();
            l.Text = text;
            l.Bold = isBold;
            l.Image = imageIdx;
            l.Indent = indent;
            _lines.Add(l);
            // Each added line clears and recreates every row in both panels, not just the new one.
            PopulateToolTip();
        }

        public void AddStatusLine(string text, bool isBold, int imageIdx, int indent)
        {
            var l = new Line();
            l.Text = text;
            l.Bold = isBold;
            l.Image = imageIdx;
            l.Indent = indent;
            _statusLines.Add(l);
            PopulateToolTip();
        }

        public void PopulateToolTip()
        {
            //Clear Existing Lines
            _mainToolTip.Children.Clear();
            _statusToolTip.Children.Clear();

            // Add status lines
            foreach (var line in _statusLines)
            {
                var con = GetTextControl(line);

                if (con != null)
                {
                    _statusToolTip.Children.Add(con);
                }
            }

            //Add Rest of Lines
            foreach (var line in _lines)
            {
                var con = GetTextControl(line);

                if (con != null)
                {
                    _mainToolTip.Children.Add(con);
                }
            }
        }

        [CanBeNull]
        private StackPanel GetTextControl([CanBeNull]Line line)
        {
            // Null lines and lines with empty text stay in the list but produce no row.
            if (line == null || string.IsNullOrEmpty(line.Text))
            {
                return null;
            }

            var s = new StackPanel { Orientation = Orientation.Horizontal };
            var tb = new TextBlock { Text = line.Text, FontWeight = line.Bold ? FontWeights.Bold : FontWeights.Normal };

            s.Children.Add(tb);
            return s;
        }

        /// <summary>
        /// Calling this again restarts the countdown. For example, a 3000 ms call followed by
        /// another 3000 ms call two seconds later hides the view 3000 ms after the second call.
        /// </summary>
        public void StartVisibilityTimer(int displayTime)
        {
            // Popup visible, start count down to hide
            if (_visibilityTimer == null)
            {
                _visibilityTimer = new DispatcherTimer();
                _visibilityTimer.Tick += VisibilityTimer_Complete;
            }

            // Restart if timer already existed, but was waiting
            if (_visibilityTimer.IsEnabled)
            {
                _visibilityTimer.Stop();
            }

            Visibility = Visibility.Visible;
            // displayTime is in milliseconds.
            _visibilityTimer.Interval = TimeSpan.FromMilliseconds(displayTime);

            _visibilityTimer.Start();
        }

        private void VisibilityTimer_Complete(object sender, System.EventArgs eventArgs)
        {
            Visibility = Visibility.Collapsed;
            ClearToolTip(true, true);
            // Stopping after the first tick makes the timer act as a one-shot.
            _visibilityTimer.Stop();
        }

        public void StartStatusTimer(int displayTime)
        {
            if (_statusTimer == null)
            {
                _statusTimer = new DispatcherTimer();
                _statusTimer.Tick += StatusTimer_Complete;
            }

            // The status panel replaces the main panel for displayTime milliseconds.
            SetStatusToVisible();

            _statusTimer.Interval = TimeSpan.FromMilliseconds(displayTime);
            _statusTimer.Start();
        }

        private void StatusTimer_Complete(object sender, System.EventArgs e)
        {
            SetToolTipToVisible();
            // Stopped so the swap back to the main panel happens once.
            _statusTimer.Stop();
        }

        public void StopStatusTimer()
        {
            // Does nothing if no status timer has been started yet.
            if (_statusTimer != null)
            {
                SetToolTipToVisible();
                _statusTimer.Stop();
            }
        }

        private void SetStatusToVisible()
        {
            _statusToolTip.Visibility = Visibility.Visible;
            _mainToolTip.Visibility = Visibility.Collapsed;
        }

        private void SetToolTipToVisible()
        {
            _statusToolTip.Visibility = Visibility.Collapsed;
            _mainToolTip.Visibility = Visibility.Visible;
        }

        public bool StatusShowing
        {
            // True only while a status countdown is running; it turns false after the tick or
            // after StopStatusTimer.
            get { return _statusTimer != null && _statusTimer.IsEnabled; }
        }

        #region Nested classes

        /// <summary>
        /// Plain data holder for one tooltip row.
        /// </summary>
        private class Line
        {
            internal string Text;
            internal bool Bold;
            internal int Image;
            internal int Indent;
        }

        #endregion
    }
}
