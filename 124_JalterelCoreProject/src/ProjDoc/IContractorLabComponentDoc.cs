namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A contractor labor component of the embedded price list.
    /// </summary>
    public interface IContractorLabComponentDoc : IComponentDoc
    {
    }
}
