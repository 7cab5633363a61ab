/*
 * One supplement event: price list ID, ID, code, and three description and rate pairs (base, RSR
 * breakout, new construction).
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISuppEventDoc
    {
        string PLId { get; set; }
        int ID { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        double Rate { get; set; }
        string RSRBreakoutDesc { get; set; }
        double RSRBreakoutRate { get; set; }
        string NewConstructionDesc { get; set; }
        double NewConstructionRate { get; set; }
    }
}
