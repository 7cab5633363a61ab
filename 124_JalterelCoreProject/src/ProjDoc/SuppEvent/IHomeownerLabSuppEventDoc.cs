namespace Jalterel.Core.Project.ProjDoc.SuppEvent
{
    /// <summary>
    /// A homeowner labor supporting event of the embedded price list.
    /// </summary>
    public interface IHomeownerLabSuppEventDoc : ISuppEventDoc
    {
    }
}
