namespace Ixrerio.Busi.DataTransfer
{
    public class ClaimXperienceResponse
    {
        //The guid that identifies the Jalterel project that the request is associated to.
        public string guid { get; set; }

        //Specifies the type of information being communicated.
        public string type { get; set; }
 
        //Timestamp of the message; used to order messages and acknowledge those received.
        public long timeStamp { get; set; }

        //Payload sent from ClaimXperience; base 64 encoded binary data for images.
        public string data { get; set; }
    }
}
