/*
 * Fills an IProfileRow for a rule and profile; the manager uses TableName in its queries.
 */
namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IProfileTable
    {
        string TableName { get; }
        bool GetInspectionRule<T>(string ruleId, string profileId, ref T rule) where T : IProfileRow;
    }
}
