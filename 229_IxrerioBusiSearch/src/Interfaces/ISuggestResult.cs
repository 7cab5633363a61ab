/*
 * Read-only pair of a category and a selector describing one suggestion.
 */
namespace Ixrerio.Busi.Search.Interfaces
{
    public interface ISuggestResult
    {
        string Category { get; }

        string Selector { get; }
    }
}
