/*
 * Shared base for account and phase mapping rows: account and item descriptions, a line type and a
 * taxable flag.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQBBaseMappingDoc
    {
        string QBAccountDesc { get; set; }
        string QBItemDesc { get; set; }
        QBLineTypeEnum Type { get; set; }
        Boolean IsTaxable { get; set; }
    }
}
