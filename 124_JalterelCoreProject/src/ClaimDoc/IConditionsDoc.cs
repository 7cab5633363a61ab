/*
 * The base for the building and contents documents, which supplies their shared PriorCondition
 * value.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IConditionsDoc
    {
        PriorConditionEnum PriorCondition { get; set; }
    }
}
