/*
 * Login request data extending BaseLoginRequestData with XidTicket and SessionId strings.
 */
using Newtonsoft.Json;

namespace Ixrerio.Data.NetworkingModels
{
    public class XidTicketLogin : BaseLoginRequestData
    {
    	public string XidTicket { get; set; }
    	
    	public string SessionId { get; set; }
    }
}
