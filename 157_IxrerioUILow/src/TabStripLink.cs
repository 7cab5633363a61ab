using System.Windows;
using System.Windows.Input;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.Low
    {
    /// <summary>
    /// A link to be displayed in the TabStrip area, should be used by context tabs to display more links
    /// (e.g. Task Links).
    /// </summary>
    public class TabStripLink
        {
        /// <summary>
        /// The text of the link.
        /// </summary>
        [CanBeNull]
        public string Text { get; set; }    
        
        /// <summary>
        /// Stays null until a TabStrip assigns it; Update does nothing until then.
        /// </summary>
        [CanBeNull]
        internal LinkLabelView UiComponent { get; set; }

        [CanBeNull]
        internal TabStripButtonState State { get; set; }  
        
        /// <summary>
        /// The Command to execute; if the command has a CanExecute control then it will be handled
        /// automatically (it will be displayed in an active state when the callback <see cref="ICommand.CanExecute"/> 
        /// evaluates to true).
        /// </summary>
        [CanBeNull]
        public ICommand Command { get; set; }

        /// <summary>
        /// The CommandParameter to be sent, in case the command has a generic type. Must have a matching
        /// type then, or the execution will fail.
        /// </summary>
        [CanBeNull]
        public object CommandParameter { get; set; }

        public TabStripLink()
            {
            // Links start in Normal, so they are visible on the first Update.
            this.State = TabStripButtonState.Normal;
            }

        /// <summary>
        /// Updates the visual state, like colors, highlight and normal state. Only callable from within
        /// a <see cref="TabStrip"/> when the state changes.
        /// </summary>
        public void Update()
            {
            // Returns before the switch, so Text is not synced while no view is attached.
            if(this.UiComponent == null) return;

            switch (this.State)
                {
                case TabStripButtonState.Hidden:
                    this.UiComponent.Visibility = Visibility.Collapsed;
                    break;
                case TabStripButtonState.Normal:
                case TabStripButtonState.Highlight:
                case TabStripButtonState.Selected:
                    this.UiComponent.Visibility = Visibility.Visible;
                    break;
                }

            // Writes only when the text differs, avoiding a needless property set on each state
            // change.
            if(this.Text != this.UiComponent.Text)
                this.UiComponent.Text = this.Text;
            }
        }
    }
