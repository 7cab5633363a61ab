// Stand-in for CodeEffects.Rule (a rule-engine library no registry serves), for this project:
// marks a method that a rule runs as its action.
using System;

namespace CodeEffects.Rule.Attributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ActionAttribute : Attribute
    {
        public ActionAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        /// <summary>
        /// Label shown to rule authors.
        /// </summary>
        public string DisplayName { get; private set; }
    }
}
