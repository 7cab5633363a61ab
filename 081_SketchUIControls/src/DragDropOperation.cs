using System.Windows;

using Core.Sys;

namespace Sketch.UI.Controls
{
    /// <summary>
    /// This contains the information about the drag-and-drop operation (where it is taking place), 
    /// and the data that is being dropped.
    /// </summary>
    public class DragDropOperation
    {
        /// <summary>
        /// Which position.
        /// </summary>
        public DropPosition DropPosition { get; set; }

        /// <summary>
        /// The item being dragged around.
        /// </summary>
        public object Payload { [CanBeNull] get; [CanBeNull] set; }
    }
}
