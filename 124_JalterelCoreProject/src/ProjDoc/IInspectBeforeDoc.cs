namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The "before" inspection of an inspection violation.
    /// </summary>
    public interface IInspectBeforeDoc : IInspectBaseDoc
    {
    }
}
