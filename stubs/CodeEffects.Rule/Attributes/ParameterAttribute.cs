// Stand-in for CodeEffects.Rule (a rule-engine library no registry serves), for this project:
// describes a parameter of a rule method or action.
using System;

namespace CodeEffects.Rule.Attributes
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ParameterAttribute : Attribute
    {
        /// <summary>
        /// Narrows which fields may be passed as the parameter.
        /// </summary>
        public string Filter { get; set; }
    }
}
