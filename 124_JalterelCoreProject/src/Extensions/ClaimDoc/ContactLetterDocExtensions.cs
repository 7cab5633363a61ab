using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
	/// <summary>
	/// IContactLetterDoc extensions.
	/// </summary>
    public static class ContactLetterDocExtensions
	{
		/// <summary>
		/// Copies the source to destination.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="dest">Destination.</param>
		public static void CopyTo(this IContactLetterDoc source, IContactLetterDoc dest)
		{
			// The address is copied into the destination's existing Address object, while the
			// letter text and addressee are assigned directly.
			dest.AddressTo = source.AddressTo;
			dest.LetterRtf = source.LetterRtf;
			source.Address.CopyTo(dest.Address);
		}
	}
}
