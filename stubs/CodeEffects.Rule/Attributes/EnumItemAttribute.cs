// Stand-in for CodeEffects.Rule (a rule-engine library no registry serves), for this project:
// the label rule authors see for an enum member.
using System;

namespace CodeEffects.Rule.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumItemAttribute : Attribute
    {
        public EnumItemAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }
    }
}
