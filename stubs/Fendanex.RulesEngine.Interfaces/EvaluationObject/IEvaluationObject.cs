// Stand-in for Fendanex.RulesEngine.Interfaces (a rules-engine library no registry serves), for
// this project: the type of an object that rules are evaluated against.
namespace Fendanex.RulesEngine.Interfaces.EvaluationObject
{
    public interface IEvaluationObject
    {
    }
}
