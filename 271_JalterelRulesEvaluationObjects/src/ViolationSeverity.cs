/*
 * Defines the severity levels a rule violation can carry.
 */
namespace Jalterel.Rules.EvaluationObjects
{
    public enum ViolationSeverity
    {
        /// <summary>
        /// With no explicit values, this member is 0 and therefore the enum's default.
        /// </summary>
        RequireNote,
        RequireResolution
    }
}
