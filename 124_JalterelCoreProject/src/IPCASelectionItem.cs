/*
 * Identifies a PCA entry by country, state, type and code.
 */
namespace Jalterel.Core.Project
{
    public interface IPCASelectionItem
    {
        CountryType Country { get; set; }
        string State { get; set; }
        string Type { get; set; }
        string Code { get; set; }
    }
}
