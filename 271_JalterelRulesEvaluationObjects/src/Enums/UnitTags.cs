/*
 * Enumerates measurement unit tags for rules, each shown by its EnumItem label.
 */
using CodeEffects.Rule.Attributes;

namespace Jalterel.Rules.EvaluationObjects.Enums
{
    public enum UnitTags
    {
        /// <summary>
        /// The first three members carry a UNIT_ prefix that their labels drop.
        /// </summary>
        [EnumItem("Area")] UNIT_AREA,
        [EnumItem("DA")] UNIT_DA,
        [EnumItem("HR")] UNIT_HR,
        [EnumItem("SY")] SY,
        [EnumItem("SF")] SF,
        [EnumItem("M2")] M2,
        [EnumItem("EA")] EA,
        [EnumItem("SQ")] SQ
    }
}
