using System.IO;

namespace Jalterel.Core.Report.HyperForms
{
    /// <summary>
    /// Minimal contract shared by templates that only need to produce output.
    /// </summary>
    public interface IRenderableTemplate
    {
        /// <summary>
        /// The contract for a HyperForms template.  It can render itself
        /// into a stream.
        /// </summary>
        /// <returns>a stream holding the rendered contents</returns>
        Stream RenderToStream();
    }
}
