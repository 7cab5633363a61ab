/*
 * Evaluator options as combinable power-of-two bit flags; NoFlags is zero.
 */
using System;

namespace Jalterel.Core.Project
{
    [Flags]
    public enum EvaluatorFlags
    {
        NoFlags = 0,
        NumericOnly = 1,
        NoImpliedMultiply = 2,
        StrictImpliedMultiply = 4,
        NoFeetInches = 8,
        TestSyntaxOnly = 16,
    }
}
