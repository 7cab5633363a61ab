using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Core.Sys;

namespace Ixrerio.UI.Low
    {
    /// <summary>
    /// Only displays a simple button, nothing else. Useful for context tabs that have the ability to use
    /// buttons as command controls.
    /// </summary>
    public class TabStripButton : TabStripControl
        {
        /// <summary>
        /// The text of the button. The default Visuals use a TextBlock to display the text.
        /// </summary>
        [CanBeNull]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the rectangle this button uses when highlighted, such as background
        /// </summary>
        [CanBeNull]
        internal Rectangle BackgroundRect { get; set; }
            
        /// <summary>
        /// Gets or sets the rectangle that containts the highlighted part of the button, for
        /// example the border
        /// </summary>
        [CanBeNull]
        internal Rectangle HighlightRect { get; set; }

        public TabStripButton()
            {
            // Starts as an empty string rather than null, so the default visuals always have text
            // to show.
            Text = "";
            }

        public override void Update()
            {
            // Base visibility runs first, so the rectangles below are styled on top of a component
            // that is already shown or collapsed.
            base.Update();

            // BackgroundRect and HighlightRect must be assigned before Update, even for Hidden and
            // Normal, or these lines throw.
            switch (State)
                {
                case TabStripButtonState.Hidden:
                case TabStripButtonState.Normal:
                    this.BackgroundRect.Visibility = Visibility.Collapsed;
                    this.HighlightRect.Visibility = Visibility.Collapsed;
                    break;
                case TabStripButtonState.Highlight:
                    this.BackgroundRect.Visibility = Visibility.Visible;
                    // Highlight and Selected differ only in the stroke brush; both show the
                    // background and highlight rectangles.
                    this.BackgroundRect.Stroke = TabStripResources.Current.ButtonHighlightBrush;
                    this.HighlightRect.Visibility = Visibility.Visible;
                    break;
                case TabStripButtonState.Selected:
                    this.BackgroundRect.Visibility = Visibility.Visible;
                    this.BackgroundRect.Stroke = TabStripResources.Current.TabHighlightBrush;
                    this.HighlightRect.Visibility = Visibility.Visible;

                    break;
                default: return;
                }
            }
        }

    /// <summary>
    /// A button that can be used within a context tab which allows it to be highlighted, just like
    /// pages. It will be shown when the context tab is shown along with the buttons of the tab itself.
    /// </summary>
    public class TabStripPageButton : TabStripButton
        {
        /// <summary>
        /// Public delegate fields rather than events, so a caller can assign or replace them
        /// outright.
        /// </summary>
        [CanBeNull]
        public EventHandler Leave;
        [CanBeNull]
        public EventHandler Refresh;
        [CanBeNull]
        public LazyInitFunc LazyInit;

        /// <summary>
        /// The DataContext form the page to be set after initialization. (Used when <see cref="PageType"/>
        /// is used for InitType LazyInit or OnLoad).
        /// </summary>
        [CanBeNull]
        public object DataContext { get; set; }

        /// <summary>
        /// The type of the page to be instantiated, when this page is to be displayed. Page can be UserControls
        /// or pure Controls.
        /// Must be non null when InitType is either <see cref="TabStripInitType.LazyInit"/> or 
        /// <see cref="TabStripInitType.OnLoad"/>.
        /// </summary>
        [CanBeNull]
        public Type PageType { get; set; }

        /// <summary>
        /// Controls when page is initialized.
        /// </summary>
        public TabStripInitType InitType { get; set; }

        /// <summary>
        /// This flag decides if CommandControls in the context tab should be hidden when the page gets selected.
        /// </summary>
        public bool HidesCommandControls { get; set; }

        /// <summary>
        /// Initializes the page and returns the populated <see cref="Control"/> to be displayed.
        /// </summary>
        /// <param name="sender">The TabStrip requesting the page.</param>
        /// <returns></returns>
        public delegate Control LazyInitFunc(TabStrip sender);
        }
    /// <summary>
    /// A button whose look follows its command's CanExecute; it refreshes itself whenever
    /// CanExecuteChanged fires.
    /// </summary>
    public class TabStripCommandButton : TabStripButton
        {
        private ICommand _command;

        /// <summary>
        /// The command the button is associated, so it can update itself if appropriate.
        /// </summary>
        [CanBeNull]
        public ICommand Command
            {
            get => this._command;
            set
                {
                // Unhooks the previous command first, so a replaced command no longer triggers
                // updates on this button.
                if (this._command != null)
                    this._command.CanExecuteChanged -= this.CommandOnCanExecuteChanged;

                this._command = value;

                // Only a non-null command is subscribed; assigning null simply detaches.
                if (value != null)
                    this._command.CanExecuteChanged += this.CommandOnCanExecuteChanged;
                }
            }

        private void CommandOnCanExecuteChanged(object sender, EventArgs eventArgs)
            {
            this.Update();
            }

        /// <summary>
        /// The CommandParameter to be sent, in case the command has a generic type. Must have a matching
        /// type then, or the execution will fail.
        /// </summary>
        [CanBeNull]
        public object CommandParameter { get; set; }

        public override void Update()
            {
            // Only a TextBlock component gets its foreground recoloured; other component types
            // keep only the visibility logic.
            var block = this.UiComponent as TextBlock;

            if (this.Command == null)
                {
                base.Update();
                return;
                }

            // Hidden counts as enabled here, so a hidden button is never given the disabled colour
            // or collapsed highlight.
            if (this.Command.CanExecute(this.CommandParameter) || this.State == TabStripButtonState.Hidden)
                {
                base.Update();

                if (block != null) 
                    block.Foreground = TabStripResources.Current.FontBrush;
                }
            else
                {
                // The base update runs first and may show the rectangles; they are collapsed
                // afterwards so a disabled button never looks highlighted.
                base.Update();

                if (block != null) 
                    block.Foreground = TabStripResources.Current.DisabledBrush;

                this.BackgroundRect.Visibility = Visibility.Collapsed;
                this.HighlightRect.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
