/*
 * Enumerates roof shapes available to rule evaluation, each carrying an EnumItem label used as its
 * displayed name.
 */
using CodeEffects.Rule.Attributes;

namespace Jalterel.Rules.EvaluationObjects.Enums
{
    public enum RoofType
    {
        [EnumItem("Gable")] Gable,
        [EnumItem("Shed")] Shed,
        [EnumItem("Hip")] Hip,
        [EnumItem("Partial Hip")] PartialHip,
        [EnumItem("Dutch Hip")] DutchHip,
        [EnumItem("Gambrel")] Gambrel,
        [EnumItem("Barrel")] Barrel,
        [EnumItem("Custom")] Custom,
        [EnumItem("Turret")] Turret,
        [EnumItem("Half Hip")] HalfHip,
        /// <summary>
        /// Labels may contain spaces that member identifiers cannot, so "N Sided" maps to N_Sided.
        /// </summary>
        [EnumItem("N Sided")] N_Sided,
        [EnumItem("Dimensioned")] Dimensioned
    }
}
