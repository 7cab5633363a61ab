using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using Core.UI;

namespace XV.UI {
    #region EventHandler Delegates
    /// <summary>
    /// Breaks the usual sender and args pattern with two extra ints, so handlers must accept
    /// sectionIndex and questionSection as well.
    /// </summary>
    public delegate void DynamicSectionPicklistChangedEventHandler(object sender, PicklistChangedEventArgs e, int sectionIndex, int questionSection);
    public delegate void DynamicSectionGotFocusEventHandler(object sender, DynamicSectionEventArgs e);
    public delegate void PowerGridPreMouseEventHandler(object sender, PowerGridPreMouseEventArgs e);
    public delegate void ShowOnlyUsedItemsEventHandler(object sender, EventArgs e);
    public delegate void ShowFooterEventHandler(object sender, EventArgs e);
#if false // RoomHeaderControl.cs declares these three (same signatures).
    /// <summary>
    /// The first index means a selection start or a hover index depending on doSelection.
    /// </summary>
    public delegate void RoomHeaderSelectionHandler(int selStartOrHoverIdx, int selEndIdx, bool doSelection);
    public delegate void RoomHeaderShowMenuHandler(int visibleRoomIdx, int x, int y);
    /// <summary>
    /// Takes no arguments, so handlers get no sender and must know their source themselves.
    /// </summary>
    public delegate void RoomHeaderEventHandler();
#endif
    #endregion
}
