namespace Jalterel.Core.Project.Extensions.Contact
{
    using System;
    using System.Linq;
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Document extension methods for a specific document
    /// </summary>
    public static class ContactGroupsDocExtensions
    {
        /// <summary>
        /// Gets the groups as a comma delimited string.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns></returns>
        public static string GetDelimitedString(this IContactGroupsDoc doc)
        {
            // Group names are joined with commas and no escaping, so a name that contains a comma
            // cannot be told apart when the string is read back. An empty collection gives an
            // empty string.
            return string.Join(",", doc.Items.Select(x => x.Group));
        }

        /// <summary>
        /// Copies the source contact groups to the destination contact groups.
        /// </summary>
        /// <param name="source">The source contact groups.</param>
        /// <param name="dest">The destination contact groups.</param>
        public static void CopyTo(this IContactGroupsDoc source, IContactGroupsDoc dest)
        {
            // The destination is cleared first, and each new item comes from the destination's
            // CreateItem.
            dest.Items.Clear();
            foreach (IContactGroupDoc sourceItem in source.Items)
            {
                IContactGroupDoc destItem = dest.CreateItem();
                ContactGroupDocExtensions.CopyTo(sourceItem, destItem);
                dest.Items.Add(destItem);
            }
        }
    }
}
