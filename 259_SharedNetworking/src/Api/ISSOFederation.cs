/*
 * Declares a Refit call that fetches application credentials as text for a given domain.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Shared.Networking.Api
{
	public interface ISSOFederation
	{
		[Get("/application_credentials.cgi?domain={domain}")]
		Task<string> GetACR(string domain);
	}
}
