using System.ComponentModel;
using System.Windows.Data;
using Core.Sys;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD {
    /// <summary>
    /// ViewModel class to connect the RadDragCue of the TreeList to the allowed/drop, and optionally
    /// tooltip contents
    /// </summary>
    public class TreeListDragCueViewModel : INotifyPropertyChanged {

        #region construction support

        /// <summary>
        /// Need a static factory method because we need to create the VM and attach the View correctly for this to work
        /// </summary>
        /// <param name="uiPiece"></param>
        /// <returns></returns>
        public static TreeListDragCueViewModel CreateAndAttachViewModelFor(TreeListViewDragCue uiPiece) {
            // create the VM
            var vm = new TreeListDragCueViewModel();

            // now wire up the bindings for the properties
            uiPiece.SetBinding(TreeListViewDragCue.IsDropPossibleProperty, new Binding(PROP_ALLOW_DROP));
            // The binding paths are the property names raised by OnChange, so renaming a property
            // also means changing its constant.
            uiPiece.SetBinding(TreeListViewDragCue.DragTooltipContentProperty, new Binding(PROP_TOOLTIP_CONTENT));

            // now everything is ready to go
            uiPiece.DataContext = vm;

            return vm;
        }

        #endregion

        /// <summary>
        /// A new cue allows the drop and shows no tooltip until a caller changes it.
        /// </summary>
        public TreeListDragCueViewModel() {
            _allowDrop = true;
            _toolTipContent = string.Empty;
        }

        /// <summary>
        /// Determines whether the drag command should be allowed or if it should show the 
        /// blocked/"no drop" cursor
        /// </summary>
        public bool AllowDrop {
            get { return _allowDrop; }
            set {
                // Notifies only on a real change, so setting the same value again does not refresh
                // the bound cue.
                if (value != _allowDrop) {
                    _allowDrop = value;
                    OnChange(PROP_ALLOW_DROP);
                }
            }
        }

        /// <summary>
        /// Optionally can provide additional information about what would happen when the
        /// drop is allowed
        /// </summary>
        public string ToolTipContent {
            get { return _toolTipContent; }
            set {
                // String comparison is by value, so an equal text raises no change.
                if (value != _toolTipContent) {
                    _toolTipContent = value;
                    OnChange(PROP_TOOLTIP_CONTENT);
                }
            }
        }

        #region INotifyPropertyChanged implementation

        private void OnChange(string propName) {
            // Copying the handler first means a listener that unsubscribes between the null check
            // and the call cannot cause a null call.
            var handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region fields

        private const string PROP_ALLOW_DROP = "AllowDrop";
        private const string PROP_TOOLTIP_CONTENT = "ToolTipContent";
        private string _toolTipContent;
        private bool _allowDrop;

        #endregion
    }
}
