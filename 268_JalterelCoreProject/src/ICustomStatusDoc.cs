/*
 * Custom status entry: a label and its color as raw bytes.
 */
namespace Jalterel.Core.Project
{
    public interface ICustomStatusDoc
    {
        string StatusLabel { get; set; }

        byte[] StatusColorBytes { get; set; }
    }
}
