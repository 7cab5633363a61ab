/*
 * One assembly link: two int references and a double yield.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISumAssemblyDoc
    {
        int CmpRef { get; set; }
        int SptRef { get; set; }
        double DirectYield { get; set; }
    }
}
