/*
 * Declares an empty class with only a public parameterless constructor.
 */
namespace Jalterel.Core.Project.Calculations
{
    public class EvalTypeHolder
    {
        public EvalTypeHolder() { }
    }
}
