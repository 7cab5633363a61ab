// Stand-in for CodeEffects.Rule (a rule-engine library no registry serves), for this project:
// marks a method that rules can call to get a value.
using System;

namespace CodeEffects.Rule.Attributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MethodAttribute : Attribute
    {
        public MethodAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        /// <summary>
        /// Label shown to rule authors.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Group the method is listed under.
        /// </summary>
        public string Group { get; set; }
    }
}
