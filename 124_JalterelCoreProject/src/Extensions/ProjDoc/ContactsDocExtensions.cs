/*
 * Copies a contacts document into another by handing each of its ten contact entries to that
 * contact's own CopyTo, from key holder through property contact.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class ContactsDocExtensions
	{
		/// <summary>
		/// Copies the contents of this contacts document into the destination.
		/// </summary>
		/// <param name="source">This contacts docuemnt.</param>
		/// <param name="dest">The destination.</param>
		public static void CopyTo(this IContactsDoc source, IContactsDoc dest)
        {
            // Each destination contact is read from dest and filled in place rather than replaced,
            // so every one of these properties must already hold an object on dest.
            source.KeyHolder.CopyTo(dest.KeyHolder);
            source.Client.CopyTo(dest.Client);
            source.ClaimRep.CopyTo(dest.ClaimRep);
            source.Estimator.CopyTo(dest.Estimator);
            source.SalesRep.CopyTo(dest.SalesRep);
            source.Reference.CopyTo(dest.Reference);
            source.Contractor.CopyTo(dest.Contractor);
            source.Agency.CopyTo(dest.Agency);
            source.Claimant.CopyTo(dest.Claimant);
            source.PropertyContact.CopyTo(dest.PropertyContact);
        }
	}
}
