/*
 * Hosts a SelectionGridView for choosing sketch templates and releases the grid's handlers when
 * the control is cleaned up.
 */
using Core.UI;

namespace Ixrerio.UI.DataTransfer.XfrSelectionViews {
    public partial class SketchTemplateSelectionView : ControlBase {   
        #region Constructor and Destructor
        public SketchTemplateSelectionView() {
            InitializeComponent();
        }
        #endregion // Constructor and Destructor

        #region Overriden Methods
        public override void CleanUpControl() {
            base.CleanUpControl();
            // Detaches the grid's selection and context menu handlers after the base cleanup.
            _grid.CleanUp();
        }
        #endregion // Overriden Methods               
    }
}
