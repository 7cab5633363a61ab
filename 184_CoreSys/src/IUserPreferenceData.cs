/*
 * Preference data that compares itself against an original to drop matches or propagate changes.
 */
namespace Core.Sys
{
    public interface IUserPreferenceData
    {
        bool RemoveMatching(IUserPreferenceData original);
        bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target);
    }
}
