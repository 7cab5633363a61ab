namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Notice of a new program version with a link and details.
    /// </summary>
    public class ProgramUpdateMessage:IMessage, IUrl
    {
        public NotificationType NotificationType => NotificationType.ProgramUpdate;

        public int Version { get; set; }

        //version code
        public string VersionCode { get; set; }

        //url to version
        public string Url { get; set; }
        //message about what's in the update.
        public string Details { get; set; }
    }
}
