/*
 * Shows the current tip from the workspace controller, with a "[ n / m ]" counter when there is
 * more than one tip. The close button clears the tip-box display flag and sends a notification;
 * the advance link moves the controller to the next tip and refreshes. Until Initialize is given a
 * non-null controller, Update and both handlers do nothing.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Core.Sys;
using Core.UI;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

#endregion

namespace Sketch.UI
{
    public partial class TipBoxView : UserControl
    {
        /// <summary>
        /// No metadata is passed, so TipText defaults to null until Update sets it.
        /// </summary>
        public static readonly DependencyProperty TipTextProperty =
            DependencyProperty.Register("TipText", typeof(String), typeof(TipBoxView), null);

        private WorkspaceController _wc;

        public TipBoxView()
        {
            InitializeComponent();

            _closeButton.Content =
                new System.Windows.Controls.Image
                    {
                        MaxHeight = 14,
                        MaxWidth = 14,
                        Name = "_closeBtnImage",
                        Source = SktRC.GetImageResource("tab.stop.png")
                    };

            LanguageReplacer.Replace(this);
        }

        public void Initialize([CanBeNull] WorkspaceController wc)
        {
            _wc = wc;
        }

        public String TipText
        {
            get { return (String)GetValue(TipTextProperty); }
            set { SetValue(TipTextProperty, value); }
        }

        public void Update()
        {
            if (_wc == null)
            {
                return;
            }

            int index;
            List<String> tips = _wc.GetTipInfo(out index);

            // The index must point inside the list at a non-empty tip. For example, index 2 of 3
            // tips shows the third tip and the counter "[ 3 / 3 ]".
            if (tips != null && tips.Count > 0 && index >= 0 && index < tips.Count && !String.IsNullOrEmpty(tips[index]))
            {
                TipText = tips[index];

                if (tips.Count > 1)
                {
                    _tipCounter.Text = String.Format("[ {0} / {1} ]", index + 1, tips.Count);
                    _tipCounterPnl.Visibility = Visibility.Visible;
                }
                else
                {
                    _tipCounterPnl.Visibility = Visibility.Collapsed;
                    _tipCounter.Text = String.Empty;
                }
            }
            else
            {
                TipText = String.Empty;
                _tipCounter.Text = String.Empty;
                _tipCounterPnl.Visibility = Visibility.Collapsed;
                // When there is no usable tip, the whole control is collapsed as well as the
                // counter.
                Visibility = Visibility.Collapsed;
            }
        }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            if (_wc != null)
            {
                // The control does not hide itself; it clears the flag and leaves the
                // UPDATE_TIP_BOX notification to drive the refresh.
                _wc.SetExtDisplayFlag(SysCore.DisplayFlagsExt.ShowTipBox, false);
                _wc.SendUINotification(UINotification.UPDATE_TIP_BOX);
            }
        }

        private void _advanceTipBtn_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (_wc == null)
            {
                return;
            }

            _wc.AdvanceCurrentOpToolTipIndex();
            // Update re-reads the tips and the index, so the counter reflects the advanced
            // position.
            Update();
        }
    }
}
