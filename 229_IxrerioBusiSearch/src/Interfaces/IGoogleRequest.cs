/*
 * Read-only pair of a spell-check flag and an alternate text string.
 */
namespace Ixrerio.Busi.Search.Interfaces
{
    public interface IGoogleRequest
    {
        bool HasSpellCheck { get; }

        string AlternateText { get; }
    }
}
