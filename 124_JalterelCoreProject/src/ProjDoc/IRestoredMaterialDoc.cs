/*
 * A restored material row with a percent, a quantity and a type, declared as equatable with other
 * rows.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IRestoredMaterialDoc : IEquatable<IRestoredMaterialDoc>
    {
        double Percent { get; set; }
        double Qty { get; set; }
        RestoredMaterialType Type { get; set; }
    }
}
