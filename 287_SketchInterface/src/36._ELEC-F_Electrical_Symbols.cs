using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public enum ExportType
    {
        /// <summary>
        /// Values are implicit, so DXF is 0 and is also the default value.
        /// </summary>
        DXF, XAML, BMP,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        CWF2SKXML,
        SKETCH_XML,
        XML_PD,
        // Named by 042 (Sketch.UI), which no version of the enum held; added at the end, no number moved.
        JPEG,
    }
}
