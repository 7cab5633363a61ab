/*
 * Plain IMvpRow holder that MvpTable.GetMvpRow can fill instead of an InspectionRule.
 */
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Row
{
    public class MvpRow : IMvpRow
    {
        public string RuleId { get; set; }
        public int Key { get; set; }
        public string Name { get; set; }
        public bool IsCustomRule { get; set; }
        public bool IsRequiredField { get; set; }
    }
}
