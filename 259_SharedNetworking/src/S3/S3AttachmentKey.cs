/*
 * Immutable key for an attachment: app id, project id and file name. It is built either from the
 * three parts, which Json.NET uses when deserializing, or by parsing one path. DelimitedIds joins
 * the parts back with slashes and is left out of serialization.
 */
using Newtonsoft.Json;

namespace Shared.Networking.S3
{
    public struct S3AttachmentKey
    {
        public string OriginalAppId { get; }
        public string OriginalProjectId { get; }

        public string FileName { get; }

        /// <summary>
        /// Used for XSS asset access, deserialization constructor
        /// </summary>
        /// <param name="originalAppId"></param>
        /// <param name="originalProjectId"></param>
        /// <param name="fileName"></param>
        [JsonConstructor]
        public S3AttachmentKey(string originalAppId, string originalProjectId, string fileName)
        {
            OriginalAppId = originalAppId;
            OriginalProjectId = originalProjectId;
            FileName = fileName;
        }

        /// <summary>
        /// Used for XSS asset access
        /// </summary>
        /// <param name="xssFileName">formatted as appId/projectId/filename</param>
        public S3AttachmentKey(string xssFileName)
        {
            // The whole path is lower-cased before splitting on / or \, and exactly three parts
            // are needed: "A/B/c.jpg" gives a, b and c.jpg, while "a/b" throws.
            var splits = xssFileName.ToLower().Split('/', '\\');
            if (splits.Length != 3)
            {
                throw new System.InvalidOperationException("XSS Filename must be formatted as appId/projectId/filename");
            }
            OriginalAppId = splits[0];
            OriginalProjectId = splits[1];

            var temp = splits[2];
            // Removes every "_tn" from the lower-cased name, e.g. "pic_TN.jpg" becomes "pic.jpg".
            FileName = temp.Replace("_TN".ToLower(), "");
        }

        [JsonIgnore]
        public string DelimitedIds
        {
            get
            {
                return $"{OriginalAppId}/{OriginalProjectId}/{FileName}";
            }
        }
    }
}
