namespace Jalterel.Core.Project.Extensions.Contact
{
    using System;
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Contact Document Extensions
    /// </summary>
    public static class ContactDocExtensions
    {
        /// <summary>
        /// Copies the source to the destination contact
        /// </summary>
        /// <param name="source">The source contact.</param>
        /// <param name="dest">The contact to copy to.</param>
        public static void CopyTo(this IContactDoc source, IContactDoc dest)
        {
            dest.Dear = source.Dear;
            dest.XactNetAddress = source.XactNetAddress;
            dest.Status = source.Status;
            dest.Position = source.Position;
            dest.GoldmineID = source.GoldmineID;
            dest.QuickbooksID = source.QuickbooksID;
            dest.ActID = source.ActID;
            dest.CarrierID = source.CarrierID;
            dest.CarrierContactType = source.CarrierContactType;
            dest.Photo = source.Photo;
            // The company and each sub-collection are copied into the destination's existing
            // objects, not assigned by reference.
            source.Company.CopyTo(dest.Company);
            source.Relationships.CopyTo(dest.Relationships);
            source.Dates.CopyTo(dest.Dates);
            source.Sources.CopyTo(dest.Sources);
            dest.IsPropertyInSightAvailable = source.IsPropertyInSightAvailable;
            dest.IsRoofInSightAvailable = source.IsRoofInSightAvailable;
            dest.Name = source.Name;
            dest.QuickCode = source.QuickCode;
            source.Addresses.CopyTo(dest.Addresses);
            source.ContactMethods.CopyTo(dest.ContactMethods);
            source.Notes.CopyTo(dest.Notes);
            source.Groups.CopyTo(dest.Groups);
            source.Photos.CopyTo(dest.Photos);
        }

        /// <summary>
        /// Removes empty addresses and phone numbers that are marked as active but don't have a number
        /// </summary>
        /// <param name="doc">the contact to remove the contact methods from</param>
        public static void RemoveEmptyContactMethods(this IContactDoc doc)
        {
            // Empty entries are removed from the nested company as well as from the contact
            // itself.
            doc.Company.RemoveEmptyContactMethods();
            doc.Addresses.RemoveEmptyAddresses();
            doc.ContactMethods.RemoveEmptyPhones();
        }

        /// <summary>
        /// A contact type of insured.
        /// </summary>
        public static string CONTACT_TYPE_INSURED = "Insured";

        /// <summary>
        /// A contact type of claimant.
        /// </summary>
        public static string CONTACT_TYPE_CLAIMANT = "Claimant";
    }
}
