namespace Jalterel.Core.Project.ProjDoc.SuppEvent
{
    /// <summary>
    /// A equipment supporting event of the embedded price list.
    /// </summary>
    public interface IEquSuppEventDoc : ISuppEventDoc
    {
    }
}
