/*
 * Company header code, name, info text and image bytes, with a flag to update only the image.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    public interface ICompanyHeaderDoc
    {
        string Code { get; set; }
        string Name { get; set; }
        string Info { get; set; }
        bool UpdateImageOnly { get; set; }
        byte[] Image { get; set; }
    }
}
