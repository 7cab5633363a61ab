/*
 * Copies one note's heading and text from source to dest.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GLNoteDocExtensions
    {
        public static void CopyTo(this IGLNoteDoc source, IGLNoteDoc dest)
        {
            dest.Heading = source.Heading;
            dest.Text = source.Text;
        }
    }
}
