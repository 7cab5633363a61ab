namespace Jalterel.Core.Project.ProjDoc.SuppEvent
{
    /// <summary>
    /// A contractor labor supporting event of the embedded price list.
    /// </summary>
    public interface IContractorLabSuppEventDoc : ISuppEventDoc
    {
    }
}
