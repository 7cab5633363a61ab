/*
 * Runs the button's Command with its CommandParameter when the configured shortcut key is released
 * over the control. The Ctrl state must match the CtrlShortcut setting, so by default (Ctrl
 * required, key N) only Ctrl+N fires. There is no check for other modifiers.
 */
using System.Windows;
using System.Windows.Input;

namespace Core.UI
{
    /// <summary>
    /// Interaction logic for AddButton.xaml
    /// </summary>
    public partial class AddButton
    {
        #region DependencyProperty
        /// <summary>
        /// Owner type shared by both property registrations below.
        /// </summary>
        private static readonly System.Type AbType = typeof(AddButton);
        // Indicates whether the Ctrl key should be held down
        private static readonly DependencyProperty CtrlShortcutProperty =
            DependencyProperty.Register("CtrlShortcut", typeof(bool), AbType, new UIPropertyMetadata(true));
        // The actual shortcut to trigger the button
        private static readonly DependencyProperty ShortcutKeyProperty =
            DependencyProperty.Register("ShortcutKey", typeof(Key), AbType, new UIPropertyMetadata(Key.N));
        #endregion

        #region Public Members


        public bool CtrlShortcut
        {
            get { return (bool)GetValue(CtrlShortcutProperty); }
            set { SetValue(CtrlShortcutProperty, value); }
        }
        public Key ShortcutKey
        {
            get { return (Key)GetValue(ShortcutKeyProperty); }
            set { SetValue(ShortcutKeyProperty, value); }
        }
        #endregion

        #region Constructor
        public AddButton()
        {
            InitializeComponent();
        }
        #endregion

        #region Event handlers
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl must be held exactly when CtrlShortcut is true. With CtrlShortcut false,
            // releasing N while holding Ctrl does nothing. With it true, a bare N does nothing.
            if (e.Key == ShortcutKey && (CtrlShortcut == CtrlPressed()))
            {
                // Execute the command, if any:
                Command?.Execute(CommandParameter);
            }
        }
        #endregion

        #region Statics
        private static bool CtrlPressed()
        {
            // Either Ctrl key counts.
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }
        #endregion
    }
}
