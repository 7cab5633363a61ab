/*
 * Copies a client record from one IClientInfoDoc to another. Scalar fields such as name, status
 * and primary contact are assigned directly. Its collections are then filled through their own
 * CopyTo calls.
 */
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IClientInfoDoc extensions.
    /// </summary>
    public static class ClientInfoDocExtensions
    {
        /// <summary>
        /// Copies the source to dest.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IClientInfoDoc source, IClientInfoDoc dest)
        {
            dest.ClientDesc = source.ClientDesc;
            dest.XactNetAddress = source.XactNetAddress;
            dest.Status = source.Status;
            dest.PrimaryContact = source.PrimaryContact;
            dest.PrimaryContactPosition = source.PrimaryContactPosition;
            dest.Photo = source.Photo;
            dest.Name = source.Name;
            dest.QuickCode = source.QuickCode;
            // The collections go through CopyTo into dest's existing collection objects instead of
            // being assigned, so dest's collection objects are kept and only their contents are
            // copied across.
            source.Addresses.CopyTo(dest.Addresses);
            source.ContactMethods.CopyTo(dest.ContactMethods);
            source.Notes.CopyTo(dest.Notes);
            source.Groups.CopyTo(dest.Groups);
            source.Photos.CopyTo(dest.Photos);
        }
    }
}
