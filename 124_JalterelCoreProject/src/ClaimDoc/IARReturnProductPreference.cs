/*
 * Defines how a product is returned: email and fax contact strings plus independent bool flags for
 * each delivery channel, several of which can be true at once.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.ClaimDoc
{
	public interface IARReturnProductPreference
	{
    	string EmailAddress { get; set; }
        string FaxPhone { get; set; }
        string FaxPhoneExt { get; set; }
        bool Lordevex { get; set; }
        bool Email { get; set; }
        bool PostalMail { get; set; }
        bool Fax { get; set; }
	}
}
