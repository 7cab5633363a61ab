namespace Jalterel.Core.Project
{
    public interface IEstimateDoc : IProjectDoc
    {
        // Gets reference object that holds UI (Software) specific information for projects.
        ProjDoc.IEstimateUIDoc UI { get; }
    }
}
