/*
 * An estimate is a project document that also exposes a UI document.
 */
namespace Jalterel.Core.Project
{
    public interface IEstimateDoc : IProjectDoc
    {
        ProjDoc.IEstimateUIDoc UI { get; }
    }
}
