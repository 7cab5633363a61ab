// Stand-in for CodeEffects.Rule (a rule-engine library no registry serves), for this project:
// hides a member from rules.
using System;

namespace CodeEffects.Rule.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method)]
    public class ExcludeFromEvaluationAttribute : Attribute
    {
    }
}
