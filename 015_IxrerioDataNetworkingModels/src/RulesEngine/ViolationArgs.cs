/*
 * Violation details attached to a Fendanex rule: XnRuleId and ViolationEditor strings.
 */
namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class ViolationArgs
    {
        public string XnRuleId { get; set; }
        public string ViolationEditor { get; set; }
    }
}
