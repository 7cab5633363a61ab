/*
 * Fills an IOverridesRow from the Overrides row of a rule and profile; returns false if there is
 * none.
 */
namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IOverridesTable
    {
        bool GetInspectionRule<T>(string ruleId, string profileId, ref T rule) where T : IOverridesRow;
    }
}
