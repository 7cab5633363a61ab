/*
 * Positions the drop cue for a Telerik list box drag-and-drop. The cue goes at an item's top-left
 * corner or is shifted right by ImageWidth, depending on DropBefore. Changing DropBefore raises
 * PropertyChanged so bindings can follow it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

namespace Ixrerio.UI.Proj {
    public class CustomLinearDropVisualProvider : LinearDropVisualProvider, INotifyPropertyChanged {
        private bool _dropBefore;

        public bool DropBefore {
            get { return _dropBefore; }
            set {
                _dropBefore = value;
                OnPropertyChanged("DropBefore");
            }
        }

        public double ImageWidth { get; set; }

        public CustomLinearDropVisualProvider() {
        }

        /// <summary>
        /// Maps a point on the item into panel coordinates. For example, with ImageWidth 32,
        /// DropBefore false and an untransformed item at (0, 50) in the panel, the result is (32,
        /// 50).
        /// </summary>
        public override Point GetLocation(RadListBoxItem container, Panel panel) {
            if (DropBefore) {
                return container.TransformToVisual(panel).Transform(new Point());
            }

            return container.TransformToVisual(panel).Transform(new Point(ImageWidth, 0));
        }

        /// <summary>
        /// Returns a zero Thickness, so the highlight gets no extra margin around the item.
        /// </summary>
        public override Thickness GetDropCueHighlightMargin(RadListBoxItem container, Panel panel, FrameworkElement dropVisual) {
            return new Thickness();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
