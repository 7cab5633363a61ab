/*
 * Fills an IRuleRow from the Rule row with the given id; returns false if there is none.
 */
using System.Data.SQLite;

namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IRuleTable
    {
        bool GetInspectionRule<T>(string id, ref T rule) where T : IRuleRow;
    }
}
