using System;

namespace XV.UI {
    #region EventHandlers
    /// <summary>
    /// Same signature is used for StartDataUpdate and EndDataUpdate on IBaseGridData.
    /// </summary>
    public delegate void DataUpdateEventHandler(object sender, EventArgs e);
    #endregion

    /// <summary>
    /// Control IDs are plain ints, so enum IDs such as StructureControlID must be cast by callers.
    /// </summary>
    public interface IFocusableControl {
        /// <summary>
        /// Sets the focus to the indicated control
        /// </summary>
        bool SetFocus(int controlID, int subControlID);


    /// <summary>
    /// Sets the focus to the indicated control
    /// </summary>
    /// <param name="useID">If non-zero, controlID is for Use</param>
        /// <param name="buildingDimension">True if is building dimension, otherwise is building feature headers</param>
    bool SetFocus(int buildingId, bool buildingDimension, int useID, int controlID);
    }
}
