namespace Jalterel.Core.Project.Extensions.Contact
{
    using System;
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Contact Date Document Extensions
    /// </summary>
    public static class ContactDateDocExtensions
    {
        /// <summary>
        /// Copies the source doc to the destination document.
        /// </summary>
        /// <param name="source">The source contact date document.</param>
        /// <param name="dest">The destination contact date document.</param>
        public static void CopyTo(this IContactDateDoc source, IContactDateDoc dest)
        {
            dest.Type = source.Type;
            // Only Type and Date are copied.
            dest.Date = source.Date;
        }
    }
}
