using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IEnclosureDoc extensions.
    /// </summary>
    public static class EnclosureDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IEnclosureDoc source, IEnclosureDoc dest)
        {
            // Name is the only field copied, so it is all the destination takes from the source.
            dest.Name = source.Name;
        }
    }
}
