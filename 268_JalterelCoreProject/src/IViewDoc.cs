/*
 * View settings: its column set and a contents-view flag.
 */
namespace Jalterel.Core.Project
{
    public interface IViewDoc
    {
        IColumnsDoc Columns { get; }
        bool IsContentsView { get; set; }
    }
}
