/*
 * Evaluation states with fixed values 0, 1 and 2; an unset status is InProgress.
 */
namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public enum EvaluationStatus
    {
        InProgress = 0,
        Complete = 1,
        Error = 2
    }
}
