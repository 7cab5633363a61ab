/*
 * Company header for reports: code, name, info text and image bytes.
 */
namespace Jalterel.Core.Project
{
    public interface ICompanyHeaderDoc
    {
        // Gets or sets Code
        string Code { get; set; }

        string Name { get; set; }

        string Info { get; set; }

        bool UpdateImageOnly { get; set; }

        byte[] Image { get; set; }
    }
}
