namespace Jalterel.Core.Project.Extensions.Contact
{
    using System;
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Company Document Extensions
    /// </summary>
    public static class CompanyDocExtensions
    {
        /// <summary>
        /// Copies the source to the destination company
        /// </summary>
        /// <param name="source">The source company.</param>
        /// <param name="dest">The company to copy to.</param>
        public static void CopyTo(this ICompanyDoc source, ICompanyDoc dest)
        {
            dest.XactNetAddress = source.XactNetAddress;
            dest.Status = source.Status;
            dest.PrimaryContact = source.PrimaryContact;
            dest.PrimaryContactPosition = source.PrimaryContactPosition;
            dest.Photo = source.Photo;
            dest.Name = source.Name;
            dest.QuickCode = source.QuickCode;
            // Each collection is rebuilt in the destination through its own CopyTo rather than by
            // assigning a reference.
            source.Addresses.CopyTo(dest.Addresses);
            source.ContactMethods.CopyTo(dest.ContactMethods);
            source.Notes.CopyTo(dest.Notes);
            source.Groups.CopyTo(dest.Groups);
            source.Photos.CopyTo(dest.Photos);
        }

        /// <summary>
        /// Removes empty addresses and phone numbers that are marked as active but don't have a number
        /// </summary>
        /// <param name="doc">The company to remove the contact methods from.</param>
        public static void RemoveEmptyContactMethods(this ICompanyDoc doc)
        {
            // Only addresses are checked here; the phone entries are handled by RemoveEmptyPhones.
            doc.Addresses.RemoveEmptyAddresses();
            doc.ContactMethods.RemoveEmptyPhones();
        }
    }
}
