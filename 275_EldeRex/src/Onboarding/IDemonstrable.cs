/*
 * A test and an action, each keyed by a VisitedKey value.
 */
namespace EldeRex.Onboarding
{
    public interface IDemonstrable
    {
        bool ShouldDemonstrate(VisitedKey key);
        void Demonstrate(VisitedKey key);
    }
}
