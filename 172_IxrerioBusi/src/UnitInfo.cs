/*
 * Pairs a UnitType with a long value and holds no logic.
 */
using Jalterel.Core.Pricelist;

namespace Ixrerio.Busi
{
    public class UnitInfo
    {
        public UnitType Type { get; set; }
        public long Value { get; set; }
    }
}
