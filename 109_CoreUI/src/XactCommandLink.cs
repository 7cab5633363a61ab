/*
 * Renders a text block as a hyperlink-style label whose color and underline follow its state: blue
 * normally, red while the pointer is over it, and dark gray when disabled. A left mouse press
 * first raises the Click handlers and then runs Command if it can execute. The LabelColor setter
 * keeps Foreground and the underline pen on the same brush. The constructor, the IsEnabledChanged
 * handler and the mouse enter and leave overrides all set colors through it. CleanUp detaches the
 * enabled-state handler when the control is discarded.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using Core.Sys;

namespace Core.UI
{
    public class XactCommandLink : TextBlock
    {
        /// <summary>
        /// Backing delegate for Click. OnMouseLeftButtonDown reads it once into a local before
        /// invoking, so a concurrent unsubscribe cannot null it mid-call.
        /// </summary>
        private RoutedEventHandler _handler;
 
        public event RoutedEventHandler Click
        {
            // Lock-free subscribe: the new handler is combined onto a snapshot, and the result is
            // published only if _handler still equals that snapshot. Otherwise the loop retries
            // with the value another thread stored; remove works the same way.
            add
            {
                var copy = this._handler;
                RoutedEventHandler snapshot;
                do
                {
                    snapshot = copy;
                    var combined = (RoutedEventHandler)Delegate.Combine(snapshot, value);
                    copy = System.Threading.Interlocked.CompareExchange(ref this._handler, combined, snapshot);
                }
                while (!ReferenceEquals(copy, snapshot));
            }
 
            remove
            {
                var copy = this._handler;
                RoutedEventHandler snapshot;
                do
                {
                    snapshot = copy;
                    var removed = (RoutedEventHandler)Delegate.Remove(snapshot, value);
                    copy = System.Threading.Interlocked.CompareExchange(ref this._handler, removed, snapshot);
                }
                while (!ReferenceEquals(copy, snapshot));
            }
        }

        public XactCommandLink()
            : base()
        {
            this.DefaultStyleKey = typeof(XactCommandLink);
            // Starts from an empty decoration collection, so the only underline is the one
            // SetUnderLine manages.
            TextDecorations.Clear();
            LabelColor = Brushes.Blue;
            Cursor = System.Windows.Input.Cursors.Hand;
            IsEnabledChanged += OnIsEnabledChanged;
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command",
            typeof(ICommand), typeof(XactCommandLink), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
                
        public void CleanUp()
        {
            IsEnabledChanged -= OnIsEnabledChanged;
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (dependencyPropertyChangedEventArgs.NewValue is bool)
            {
                bool enabled = (bool)dependencyPropertyChangedEventArgs.NewValue;
                // Re-enabling always returns to blue, even if the pointer is over the link at that
                // moment.
                LabelColor = enabled ? Brushes.Blue : Brushes.DarkGray;
            }
        }

        TextDecoration _underline;
        /// <summary>
        /// Reuses a single TextDecoration. It is removed, given the new pen and added back, so
        /// repeated color changes never stack extra underlines.
        /// </summary>
        void SetUnderLine(Brush brush)
        {
            if (null != _underline)
            {
                TextDecorations.Remove(_underline);
            }
            else
            {
                _underline = new TextDecoration();
            }
            var p = new System.Windows.Media.Pen(brush, 1);
            _underline.Pen = p;
            _underline.PenThicknessUnit = TextDecorationUnit.FontRecommended;
            TextDecorations.Add(_underline);
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            var handler = _handler;
            if (null != handler) handler(this, e);
            var cmd = Command;
            // Command runs with a null parameter. The event is marked handled only when the
            // command actually executed, while Click handlers run either way.
            if (null != cmd && cmd.CanExecute(null))
            {
                cmd.Execute(null);
                e.Handled = true;
            }
            base.OnMouseLeftButtonDown(e);
        }

        protected Brush LabelColor
        {
            set
            {
                Foreground = value;
                SetUnderLine(value);
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (IsEnabled)
            {
                LabelColor = Brushes.Red;
            }
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (IsEnabled)
            {
                LabelColor = Brushes.Blue;
            }
            base.OnMouseLeave(e);
        }
    }
}
