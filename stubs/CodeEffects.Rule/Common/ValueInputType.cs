// Stand-in for CodeEffects.Rule (a rule-engine library no registry serves), for this project:
// the kind of value a rule author may type for a field; only the member the project sets.
namespace CodeEffects.Rule.Common
{
    public enum ValueInputType
    {
        Float
    }
}
