namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// A text kept in several languages.
    /// </summary>
    public interface IMultLangTextDoc
    {
    }
}
