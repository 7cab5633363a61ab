using EldeRex.AndroidShared.Utilities;
using Sketch.Busi;

namespace EldeRex.AndroidShared.Interfaces
{
    /// <summary>
    /// A view bound to a Property that it edits and saves.
    /// </summary>
    public interface ISavablePropertyView
    {
        /// <summary>
        /// If the view has double navigation like the Claim/EstimateIdentifiersView with thumbnail and text
        /// then the text changes the prop.Name text and the thumbnail changes the prop.ThumbnailPath.
        /// </summary>
        void SaveProperty();

        /// <summary>
        /// Called with the Property when it changes, so the owner can react to the edit.
        /// </summary>
        HandlePropertyChangeDelegate HandleChange { get; set; }

        /// <summary>
        /// Note: Android will sometimes give us a blank property for an object on restart, at least for Estimate objects. This is useful for detecting that case.
        /// </summary>
        Property Prop { get; set; }
    }
}
