/*
 * Holds a flyout tool's fixed appearance data: colors, image ids, label and accessibility
 * description, all set once in the constructor. Subclasses supply the action in PerformTool, which
 * FlyoutMenu calls when the tool is activated.
 */
namespace EldeRex.AndroidShared.Controls.Flyout
{
    public abstract class FlyoutToolData
    {
        public int ActivatedColor { get; private set; }
        public int ControlColor { get; private set; }
        public string ToolContentDescription { get; private set; }
        public int ImageId { get; private set; }
        public int ActivatedImageId { get; private set; }
        public int DeactivatedImageId { get; private set; }
        public string Label { get; private set; }

        public FlyoutToolData(string contentDescription, int imageId, int activatedImageId, int deactivatedImageId, string label, int activatedColor = Resource.Color.XactBlack, int controlColor = Resource.Color.XactWhite)
        {
            ActivatedColor = activatedColor;
            ControlColor = controlColor;
            ActivatedImageId = activatedImageId;
            DeactivatedImageId = deactivatedImageId;
            ToolContentDescription = contentDescription;
            ImageId = imageId;
            Label = label;
        }

        public abstract void PerformTool();
        /// <summary>
        /// FlyoutMenu copies this into the active button's Selected state each time the tool runs,
        /// so true keeps that button highlighted afterwards.
        /// </summary>
        public abstract bool UsesActiveState { get; }
    }
}
