/*
 * Fills an IFemaRow from the Fema row of a rule and profile; returns false if there is none.
 */
namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IFemaTable
    {
        string TableName { get; }
        bool GetInspectionRule<T>(string ruleId, string profileId, ref T fema) where T : IFemaRow;
    }
}
