namespace Jalterel.Core.Project.Extensions.Contact
{
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Document extension methods for a specific document
    /// </summary>
    public static class ContactGroupDocExtensions
    {
        /// <summary>
        /// Copies the source item ot the destination object
        /// </summary>
        /// <param name="source">Source contact group item.</param>
        /// <param name="dest">Destination contact group item.</param>
        public static void CopyTo(this IContactGroupDoc source, IContactGroupDoc dest)
        {
            // Only Group is copied.
            dest.Group = source.Group;
        }
    }
}
