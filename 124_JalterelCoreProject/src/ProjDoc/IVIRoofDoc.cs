/*
 * One roof with get-only depreciation and slope children, a name, shingle type, layer and pitch
 * strings, a waste double and five option flags.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIRoofDoc
    {
        IVIDeprItemsDoc DeprItems { get; }
        IVIRoofSlopesDoc RoofSlopes { get; }
        string RoofName { get; set; }
        string ShingleType { get; set; }
        /// <summary>
        /// Layers and Pitch are strings, so the type does not check that they are numbers.
        /// </summary>
        string Layers { get; set; }
        string Pitch { get; set; }
        double Waste { get; set; }
        bool Felt { get; set; }
        bool DripEdge { get; set; }
        bool SpacedDecking { get; set; }
        bool HeightAllowance { get; set; }
        bool IceAndWaterShield { get; set; }
    }
}
