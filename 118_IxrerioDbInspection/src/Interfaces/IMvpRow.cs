/*
 * Identity columns of a rule: its string id, numeric key, name and two flags.
 */
using System;

namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IMvpRow
    {
        string RuleId { get; set; }
        Int32 Key { get; set; }
        String Name { get; set; }
        Boolean IsCustomRule { get; set; }
        Boolean IsRequiredField { get; set; }
    }
}
