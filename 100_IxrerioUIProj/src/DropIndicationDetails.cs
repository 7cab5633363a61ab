/*
 * Holds the state of a drag in progress: the item being dragged, the item under the pointer, where
 * the drop would land relative to it, and an index. The three properties with setters raise
 * PropertyChanged only when the value changes, so bindings can react. DropIndex is a plain
 * auto-property and raises no notification.
 */
using Telerik.Windows.Controls;

namespace Ixrerio.UI.Proj
{
    public class DropIndicationDetails : ViewModelBase
    {
        private object currentDraggedOverItem;
        public object CurrentDraggedOverItem
        {
            get { return this.currentDraggedOverItem; }
            set
            {
                // Objects compare by reference here, so assigning the same instance again raises
                // no notification.
                if (this.currentDraggedOverItem != value)
                {
                    this.currentDraggedOverItem = value;
                    this.OnPropertyChanged("CurrentDraggedOverItem");
                }
            }
        }

        public int DropIndex { get; set; }

        private DropPosition currentDropPosition;
        public DropPosition CurrentDropPosition
        {
            get { return this.currentDropPosition; }
            set
            {
                if (this.currentDropPosition != value)
                {
                    this.currentDropPosition = value;
                    this.OnPropertyChanged("CurrentDropPosition");
                }
            }
        }

        private object currentDraggedItem;
        public object CurrentDraggedItem
        {
            get { return this.currentDraggedItem; }
            set
            {
                if (this.currentDraggedItem != value)
                {
                    this.currentDraggedItem = value;
                    this.OnPropertyChanged("CurrentDraggedItem");
                }
            }
        }
    }
}
