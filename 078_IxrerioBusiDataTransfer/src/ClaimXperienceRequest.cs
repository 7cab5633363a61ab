namespace Ixrerio.Busi.DataTransfer
{
    public class ClaimXperienceRequest
    {
        //The Fendanex ticket that this request is for
        public string XidTicket { get; set; }
        
        //The Jalterel project guid that the information is to be received for.
        public string ProjectGuid { get; set; }
    }
} 
