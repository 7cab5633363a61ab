/*
 * Supplies the database path and creates the table objects. Each call builds a new object, which
 * opens another connection to the same file and ensures its table exists.
 */
using System;
using Ixrerio.Db.Inspection.Interfaces;
using Ixrerio.Db.Inspection.Table;

namespace Ixrerio.Db.Inspection
{
    public class InspectionTableFactory : IInspectionTableFactory
    {
        public String DatabaseFilePath { get; }

        public InspectionTableFactory(String filePath)
        {
            // The path isn't checked here; InspectionDbConnection creates the file on first use.
            DatabaseFilePath = filePath;
        }

        public IFemaTable GetFemaTable()
        {
            return new FemaTable(DatabaseFilePath);
        }

        public IMvpTable GetMvpTable()
        {
            return new MvpTable(DatabaseFilePath);
        }

        public IOverridesTable GetOverridesTable()
        {
            return new OverridesTable(DatabaseFilePath);
        }

        public IProfileTable GetProfileTable()
        {
            return new ProfileTable(DatabaseFilePath);
        }

        public IRuleTable GetRuleTable()
        {
            return new RuleTable(DatabaseFilePath);
        }
    }
}
