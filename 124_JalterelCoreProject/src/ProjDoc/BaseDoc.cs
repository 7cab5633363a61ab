namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Base of the plain document classes of this assembly (those kept in memory, not in XML).
    /// </summary>
    public abstract class BaseDoc
    {
    }
}
