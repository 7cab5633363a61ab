/*
 * Extends the shared mapping fields with an int phase ID to form a phase mapping row.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQBPhaseDoc : IQBBaseMappingDoc
    {
        int PhaseID { get; set; }
    }
}
