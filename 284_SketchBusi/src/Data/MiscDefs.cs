/*
 * Declares the sketch renderer interface and the evaluator's error codes and option flags. The
 * renderer takes a whole document, a single object, measurements or angle arcs, each with display
 * parameters, and separately keeps a set of edit handles that can be added, removed, hidden or
 * cleared.
 */
using System;
using Sketch.Busi;

namespace Sketch.Busi.Data
{
    public interface IRenderSketch
    {
        void Submit(Document doc, DisplayParams dp);
        void Submit(Base sketchObj, DisplayParams dp);
        void Submit(Measurements msr, DisplayParams dp);
        void Submit(AngleArcs angleArcs, DisplayParams dp);
        void IconsClear();
        void AddEditHandle(EditHandle editHandle);
        void RemoveEditHandle(EditHandle editHandle);
        void HideEditHandles(bool hide);
        void ClearEditHandles();
    }

    internal enum SktEvaluatorError
    {
        None = 0,
        DivideBy0,
        NegativeSquareRoot,
        IllegalOperator,
        IllegalEndOperator,
        UnknownOperator,
        UndefinedVar,
        MissingLeftParen,
        MissingRightParen,
        MissingQuote,
        IllegalNumber,
        WrongNumParams,
        IllegalType,
        MissingOperator,
        ImpliedMultiplyNotAllowed,
        CommaUsedWithoutFunction,
        MacroNotEnded,
    }  /* SktEvaluatorError */

    /// <summary>
    /// Each flag is a distinct power of two, so options combine with bitwise OR. For example,
    /// NumericOnly | NoFeetInches is 9, and NoFlags (0) means no option is set.
    /// </summary>
    [Flags]
    internal enum SktEvaluatorFlags
    {
        NoFlags = 0,
        NumericOnly = 1,
        NoImpliedMultiply = 2,
        StrictImpliedMultiply = 4,
        NoFeetInches = 8,
        TestSyntaxOnly = 16,
    }  /* SktEvaluatorFlags */

}

namespace Sketch.Busi
{
/// <summary>
/// The values are explicit, so reordering these members does not change their numbers.
/// </summary>
public enum WallGrowAlgorithmType
    {
        Sloped  = 0,
        Peaked  = 1,
        Attic   = 2,
    }
}
