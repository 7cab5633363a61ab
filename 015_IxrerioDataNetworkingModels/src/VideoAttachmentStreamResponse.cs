/*
 * A stream URL plus a list of string-keyed dictionaries that hold the cookies for stream
 * authorization.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class VideoAttachmentStreamResponse : BaseResponse
    {
        public string StreamUrl { get; set; }
        public List<Dictionary<string, string>> StreamAuthorizationCookies { get; set; }
    }
}
