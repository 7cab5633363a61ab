namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// An equipment component of the embedded price list.
    /// </summary>
    public interface IEquComponentDoc : IComponentDoc
    {
    }
}
