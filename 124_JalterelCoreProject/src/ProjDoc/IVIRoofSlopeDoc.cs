/*
 * One roof slope: facing, hail hits, foot fall, replacement threshold and square feet, all doubles
 * but the facing.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIRoofSlopeDoc
    {
        string SlopeFacing { get; set; }
        double HailHits { get; set; }
        double FootFall { get; set; }
        double ReplacementThreshold { get; set; }
        double SFPerSlope { get; set; }
    }
}
