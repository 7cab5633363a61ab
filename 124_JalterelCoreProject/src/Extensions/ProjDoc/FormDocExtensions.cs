using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Copy helper for a single form entry.
    /// </summary>
    public static class FormDocExtensions
    {
        /// <summary>
        /// Copies form doc information from one FormDoc to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IFormDoc source, IFormDoc dest)
        {
            // Only the edition date and the name are copied. Other members of dest keep their
            // values.
            dest.EditionDate = source.EditionDate;
            dest.Name = source.Name;
        }
    }
}
