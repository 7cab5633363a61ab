/*
 * Contract for documents that load from zip bytes, save back to them, and keep a central header.
 */
namespace Core.Sys.Zip
{
    public interface IDbDoc
    {
        string InternalFilename { get; }

        ZipCentralHeader OriginalZipHeader { get; set; }

        bool LoadZip(byte[] bytes);

        bool SaveZip(out byte[] bytes);
    }
}
