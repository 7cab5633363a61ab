/*
 * A contact letter: the recipient text, the letter body as RTF, and a read-only address.
 */
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IContactLetterDoc
	{
        string AddressTo { get; set; }
        string LetterRtf { get; set; }
        IAddressDoc Address { get; }
    }
}
