namespace Jalterel.Core.Project.ProjDoc.SuppEvent
{
    /// <summary>
    /// A material supporting event of the embedded price list.
    /// </summary>
    public interface IMatSuppEventDoc : ISuppEventDoc
    {
    }
}
