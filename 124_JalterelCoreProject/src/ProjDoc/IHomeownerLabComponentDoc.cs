namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A homeowner labor component of the embedded price list.
    /// </summary>
    public interface IHomeownerLabComponentDoc : IComponentDoc
    {
    }
}
