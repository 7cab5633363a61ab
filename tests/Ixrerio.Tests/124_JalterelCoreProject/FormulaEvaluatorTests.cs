/*
 * Feeds expressions to Evaluator.Calculate and checks the value returned or the EvaluatorError
 * carried by the thrown EvaluatorErrorException. EvalHandler takes only flags, while
 * EvalHandlerVarChecker also takes the names it will accept. The flags switch implied
 * multiplication, feet-inches syntax and non-numeric types on or off.
 */
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Calculations;
using Xunit;

namespace Ixrerio.Tests
{
    public class FormulaEvaluatorTests
    {
        [Theory]
        [InlineData("2+3*4", EvaluatorFlags.NoFlags, 14.0)]
        [InlineData("2^3^2", EvaluatorFlags.NoFlags, 512.0)]
        [InlineData("8-3-2", EvaluatorFlags.NoFlags, 3.0)]
        [InlineData("2(3+1)", EvaluatorFlags.NoFlags, 8.0)]
        [InlineData("3 ?> 7", EvaluatorFlags.NoFlags, 7.0)]
        [InlineData("2>1", EvaluatorFlags.NoFlags, true)]
        [InlineData("5'6", EvaluatorFlags.NoFlags, 5.5)]
        [InlineData("5,6", EvaluatorFlags.NoFlags, 5.5)]
        [InlineData("6\"", EvaluatorFlags.NoFlags, 0.5)]
        [InlineData("RNDWMIN(0.3)", EvaluatorFlags.NoFlags, 1.0)]
        [InlineData("max(1, 4, 2)", EvaluatorFlags.NoFeetInches, 4.0)]
        [InlineData("RND(2.345, 2)", EvaluatorFlags.NoFeetInches, 2.35)]
        [InlineData("IF(0 @<@ 5, 1, 2)", EvaluatorFlags.NoFeetInches, 2.0)]
        [InlineData("", EvaluatorFlags.NoFlags, 0.0)]
        public void FormulasEvaluateWithPrecedenceFunctionsAndFeetInches(string expression, EvaluatorFlags flags, object expected)
        {
            // Assert.Equal on object compares boxed types, so 14.0 must be a double and true a
            // bool. Traced rows: 2^3^2 = 2^9 = 512, so ^ groups from the right, and 8-3-2 = 3, so
            // minus groups from the left. "5'6" is 5 + 6/12 = 5.5, and "6\"" is 6/12 = 0.5.
            // RND(2.345, 2) gives 2.35, and an empty expression gives 0.0.
            Assert.Equal(expected, Evaluator.Calculate(expression, new EvalHandler(flags)));
        }

        /// <summary>
        /// x and y are the only names the handler knows, each worth 0.
        /// </summary>
        [Theory]
        [InlineData("2(3+1)", EvaluatorFlags.NoImpliedMultiply, EvaluatorError.ImpliedMultiplyNotAllowed)]
        [InlineData("2(3+1)", EvaluatorFlags.StrictImpliedMultiply, EvaluatorError.ImpliedMultiplyNotAllowed)]
        [InlineData("2 x", EvaluatorFlags.NoImpliedMultiply, EvaluatorError.ImpliedMultiplyNotAllowed)]
        [InlineData("2 x", EvaluatorFlags.StrictImpliedMultiply, EvaluatorError.None)]
        [InlineData("x y", EvaluatorFlags.StrictImpliedMultiply, EvaluatorError.ImpliedMultiplyNotAllowed)]
        [InlineData("IF(x < 1, \"a\", \"b\")", EvaluatorFlags.NoImpliedMultiply | EvaluatorFlags.StrictImpliedMultiply | EvaluatorFlags.NoFeetInches, EvaluatorError.None)]
        [InlineData("\"ab\"", EvaluatorFlags.NumericOnly, EvaluatorError.IllegalType)]
        [InlineData("TRUE", EvaluatorFlags.NumericOnly, EvaluatorError.IllegalType)]
        [InlineData("2>1", EvaluatorFlags.NumericOnly, EvaluatorError.UnknownOperator)]
        [InlineData("5'6", EvaluatorFlags.NoFeetInches, EvaluatorError.UnknownOperator)]
        [InlineData("z + 1", EvaluatorFlags.NoFlags, EvaluatorError.UndefinedVar)]
        [InlineData("(2+1", EvaluatorFlags.NoFlags, EvaluatorError.MissingRightParen)]
        [InlineData("1,2", EvaluatorFlags.NoFeetInches, EvaluatorError.IllegalOperator)]
        [InlineData("SQR(0-4)", EvaluatorFlags.NoFlags, EvaluatorError.NegativeSquareRoot)]
        public void FlagsAndFaultsStopTheFormulaWithTheirError(string expression, EvaluatorFlags flags, EvaluatorError expected)
        {
            // Only x and y are accepted, so z yields UndefinedVar.
            var handler = new EvalHandlerVarChecker(flags, new List<string> { "x", "y" });

            // Record.Exception returns the thrown exception or null, so success and failure go
            // through one path. IsType requires exactly EvaluatorErrorException.
            var error = Record.Exception(() => Evaluator.Calculate(expression, handler));

            // Traced rows: StrictImpliedMultiply allows "2 x" but rejects "x y" and "2(3+1)",
            // while NoImpliedMultiply rejects all three. With NoFeetInches, "5'6" gives
            // UnknownOperator and "1,2" gives IllegalOperator.
            if (expected == EvaluatorError.None)
                Assert.Null(error);
            else
                Assert.Equal(expected, Assert.IsType<EvaluatorErrorException>(error).Error);
        }

        [Fact]
        public void ANameThatBeginsWithAFunctionNameAndGoesOnWithAnUnderscoreOrDotIsReadAsAVariable()
        {
            var handler = new EvalHandlerVarChecker(EvaluatorFlags.NoFlags, new List<string> { "INT_WALL", "MAX.H" });

            // INT_WALL starts with INT and MAX.H starts with MAX. Neither may be read as a
            // function call, or the handler's name check would throw.
            Assert.Null(Record.Exception(() => Evaluator.Calculate("INT_WALL + MAX.H", handler)));
        }
    }
}
