using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ContentsWks extensions.
    /// </summary>
    public static class ContentsWksDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IContentsWksDoc source, IContentsWksDoc dest)
        {
			// The items list is rebuilt from the source, and any rows the destination held before
			// are dropped.
			source.Items.CopyTo(dest.Items);
            dest.ReportDate = source.ReportDate;
        }
    }
}
