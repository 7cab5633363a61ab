/*
 * Pairs exported contents inventory bytes with metadata naming the client, estimate, project,
 * profile and export id.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ContentsExport
    {
        public ContentsExportMetadata ContentsExportMetadata { get; set; }
        public byte[] ContentsInventoryTransferBytes { get; set; }
    }

    public class ContentsExportMetadata
    {
        public string Clientname { get; set; }

        public string EstimateName { get; set; }

        public string ProjectId { get; set; }

        public string MFN { get; set; }

        public string ExportId { get; set; }

        public string ProfileCode { get; set; }
    }
}
