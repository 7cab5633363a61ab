/*
 * A document upload as raw bytes with its name, title, extension and type, a flag to attach it to
 * the estimate, and an external file id with its designation.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class UploadDocumentRequest
    {
        public byte[] DocumentBytes { get; set; }
        public string DocName { get; set; }
        public string DocTitle { get; set; }
        public string Ext { get; set; }
        public bool AttachToEstimate { get; set; }
        public string ExtFileID { get; set; }
        public string Type { get; set; }
        public string ExtFileIDDesignation { get; set; }
    }
}
