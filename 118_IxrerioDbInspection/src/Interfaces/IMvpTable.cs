/*
 * Finds an Mvp row by string id or numeric key; GetMvpRow runs a SELECT supplied by the caller.
 */
namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IMvpTable
    {
        bool GetInspectionRuleByRuleId(string ruleId, out InspectionRule rule);
        bool GetInspectionRuleByXmlId(int xmlId, out InspectionRule rule);
        bool GetMvpRow<T>(string cmdText, ref T rule) where T : IMvpRow;
    }
}
