namespace Ixrerio.UI.Low
{
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    /// Interface for forms that can save and load their layout.
    /// </summary>
    public interface ISaveLayout
    {
        /// <summary>
        /// Save the layout.
        /// </summary>
        /// <param name="uiDoc">EstimateUIDoc to save information to.</param>
        void SaveLayout(EstimateUIDoc uiDoc);

        /// <summary>
        /// Load the layout.
        /// </summary>
        /// <param name="uiDoc">EstimateUIDoc to load information from.</param>
        void LoadLayout(EstimateUIDoc uiDoc);

        /// <summary>
        /// Reset the layput.
        /// </summary>
        /// <param name="uiDoc">EstimateUIDoc to load information from.</param>
        void ResetLayout(EstimateUIDoc uiDoc);
    }
}
