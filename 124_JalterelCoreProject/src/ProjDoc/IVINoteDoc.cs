/*
 * A note with a letter type and its RTF text as a string.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVINoteDoc
    {
        string LetterType { get; set; }
        string RTFData { get; set; }
    }
}
