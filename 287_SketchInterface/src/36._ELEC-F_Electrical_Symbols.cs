using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public enum ExportType
    {
        /// <summary>
        /// Values are implicit, so DXF is 0 and is also the default value.
        /// </summary>
        DXF, XAML, BMP
    }
}
