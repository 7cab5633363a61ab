/*
 * Supplies the database path and one object per table to InspectionRulesDatabaseManager's
 * constructor.
 */
namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IInspectionTableFactory
    {
        string DatabaseFilePath { get; }
        IFemaTable GetFemaTable();
        IMvpTable GetMvpTable();
        IOverridesTable GetOverridesTable();
        IProfileTable GetProfileTable();
        IRuleTable GetRuleTable();
    }
}
