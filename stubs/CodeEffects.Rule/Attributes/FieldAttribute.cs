// Stand-in for CodeEffects.Rule (a rule-engine library no registry serves), for this project:
// marks a property or field that rules can read (and set, unless Settable is false).
using System;
using CodeEffects.Rule.Common;

namespace CodeEffects.Rule.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class FieldAttribute : Attribute
    {
        /// <summary>
        /// Label shown to rule authors.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Group the field is listed under.
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Narrows which members the field is offered with.
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Rules may assign the field unless this is set to false.
        /// </summary>
        public bool Settable { get; set; } = true;

        /// <summary>
        /// Rules may use the field in calculations when this is set to true.
        /// </summary>
        public bool AllowCalculations { get; set; }

        public ValueInputType ValueInputType { get; set; }
    }
}
