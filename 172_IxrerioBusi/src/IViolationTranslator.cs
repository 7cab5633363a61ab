/*
 * Declares lookups of a violation's rule description, help text and group.
 */
namespace Ixrerio.Busi
{
    public interface IViolationTranslator
    {
        string GetRuleDescription(Violation violation);

        string GetRuleHelp(Violation violation);

        string GetRuleGroup(Violation violation);
    }
}
