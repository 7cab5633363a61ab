/*
 * A WPF user control that exposes print choices as dependency properties: whether the line-number
 * option is visible, and four flags for including line item numbers, line item notes, system notes
 * and internal notes. Every flag defaults to false and the visibility defaults to Visible. Only
 * the line-item-notes flag has a change callback; clearing it also clears the system-notes and
 * internal-notes flags.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.Print
{
    /// <summary>
    ///     Interaction logic for PTPrintOpts.xaml
    /// </summary>
    public partial class PTPrintOpts : UserControl
    {
        /// <summary>
        /// Defaults to Visible, so the line-number option shows unless a host sets this to
        /// Collapsed or Hidden.
        /// </summary>
        public static readonly DependencyProperty LineNumberOptionVisibilityProperty = DependencyProperty.Register
            (
                "LineNumberOptionVisibility", typeof(Visibility), typeof(PTPrintOpts), new PropertyMetadata(Visibility.Visible))
            ;
        public Visibility LineNumberOptionVisibility
        {
            get { return (Visibility)GetValue(LineNumberOptionVisibilityProperty); }
            set { SetValue(LineNumberOptionVisibilityProperty, value); }
        }

        public static readonly DependencyProperty IncludeLineItemNumbersProperty = DependencyProperty.Register(
            "IncludeLineItemNumbers", typeof(bool), typeof(PTPrintOpts), new PropertyMetadata(false));

        public bool IncludeLineItemNumbers
        {
            get { return (bool)GetValue(IncludeLineItemNumbersProperty); }
            set { SetValue(IncludeLineItemNumbersProperty, value); }
        }

        /// <summary>
        /// The change callback ties this flag to IncludeInternalNotes and IncludeSystemNotes.
        /// </summary>
        public static readonly DependencyProperty IncludeLineItemNotesProperty = DependencyProperty.Register(
            "IncludeLineItemNotes", typeof(bool), typeof(PTPrintOpts), new PropertyMetadata(false, OnLineItemNotesCheckChanged));

        public bool IncludeLineItemNotes
        {
            get { return (bool)GetValue(IncludeLineItemNotesProperty); }
            set { SetValue(IncludeLineItemNotesProperty, value); }
        }

        public static readonly DependencyProperty IncludeSystemNotesProperty = DependencyProperty.Register(
            "IncludeSystemNotes", typeof(bool), typeof(PTPrintOpts), new PropertyMetadata(false));

        public bool IncludeSystemNotes
        {
            get { return (bool)GetValue(IncludeSystemNotesProperty); }
            set { SetValue(IncludeSystemNotesProperty, value); }
        }

        public static readonly DependencyProperty IncludeInternalNotesProperty = DependencyProperty.Register(
            "IncludeInternalNotes", typeof(bool), typeof(PTPrintOpts), new PropertyMetadata(false));

        public bool IncludeInternalNotes
        {
            get { return (bool)GetValue(IncludeInternalNotesProperty); }
            set { SetValue(IncludeInternalNotesProperty, value); }
        }

        /// <summary>
        /// When IncludeLineItemNotes becomes false, this sets IncludeInternalNotes and
        /// IncludeSystemNotes to false too. As a result, those two can stay true only while
        /// line-item notes are on. Turning it back to true leaves them false until they are set
        /// again.
        /// </summary>
        private static void OnLineItemNotesCheckChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as PTPrintOpts;

            // The callback is registered only on PTPrintOpts, so this guard just returns for any
            // other owner.
            if (ctrl == null) { return; }

            if (!(bool) e.NewValue)
            {
                // These two properties have no change callbacks, so clearing them triggers nothing
                // further.
                ctrl.IncludeInternalNotes = false;
                ctrl.IncludeSystemNotes = false;
            }
        }

        public PTPrintOpts()
        {
            InitializeComponent();
        }
    }
}
