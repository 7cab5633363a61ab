/*
 * Reference to an external file by name, with archive, transfer and collection flags and a legacy
 * id.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IExtFileReference
    {
        string XssFileName { get; set; }
        bool IsArchived { get; set; }
        bool DoNotDataTransfer { get; set; }
        bool SkipCollection { get; set; }
        string LegacyID { get; set; }
    }
}
