/*
 * Exposes a read-only prior condition shared by building and contents docs.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IConditionsDoc
    {
        PriorConditionEnum PriorCondition { get; }
    }
}
