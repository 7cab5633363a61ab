/*
 * Runs FormsLang.Evaluate over one shared token set. It checks operator precedence, how a field
 * without a value flows through an expression, how operands are converted, which status each kind
 * of failure gives, and how FormsLangResult converts its text. Cases that expect a value go
 * through the Evaluate helper, which asserts SUCCESS first, so a failure shows up as a wrong
 * status rather than a wrong value.
 */
using System;
using System.Collections.Generic;
using Claims.Services.FormBuilder.Data.Enums;
using VALDANOR.Forms.Busi.Calc;
using VALDANOR.Forms.Busi.Calc.Evaluation;
using VALDANOR.Forms.Busi.Calc.Tokens.Model;
using Xunit;

namespace Ixrerio.Tests
{
    public class FormsLangTests
    {
        /// <summary>
        /// The fields the expressions name, kept under "Fields": qty is shown but has no value,
        /// price holds 2.5, and colors has one selected option, Red, whose number value is 1.
        /// </summary>
        private static readonly FormsLangTokens Tokens = new FormsLangTokens
        {
            ["Fields"] = new Dictionary<string, FormElementToken>
            {
                ["qty"] = new NumberToken { Id = "qty", IsShown = true },
                ["price"] = new NumberToken { Id = "price", IsShown = true, HasValue = true, Value = 2.5 },
                ["colors"] = new MultiSelectToken
                {
                    Id = "colors",
                    HasValue = true,
                    SelectedOptions = new[] { new OptionToken { Id = "r", Name = "Red", NumberValue = 1 } }
                }
            }
        };

        /// <summary>
        /// Worked cases: 10 - 4 - 3 is 3 only if subtraction groups from the left, since grouping
        /// from the right gives 9. -2 * 3 + 7 % 4 is -6 + 3 = -3. true || false &amp;&amp; false is
        /// true because &amp;&amp; binds tighter. The nested ternary skips 'a' because 1 &gt; 2 is
        /// false, then 2 &gt; 1 gives 'b'.
        /// </summary>
        [Theory]
        [InlineData("1 + 2 * 3", 7.0)]
        [InlineData("(1 + 2) * 3", 9.0)]
        [InlineData("10 - 4 - 3", 3.0)]
        [InlineData("-2 * 3 + 7 % 4", -3.0)]
        [InlineData("true || false && false", true)]
        [InlineData("!(1 < 2) || 2 >= 2", true)]
        [InlineData("price > 2 ? 'high' : 'low'", "high")]
        [InlineData("1 > 2 ? 'a' : 2 > 1 ? 'b' : 'c'", "b")]
        public void OperatorsFollowTheirPrecedence(string code, object expected)
        {
            Assert.Equal(expected, Evaluate(code));
        }

        /// <summary>
        /// qty has no value, so arithmetic or comparison with it gives null. It equals null,
        /// differs from 0 and picks the false branch as a condition. Sum skips it: Sum(qty, price,
        /// 1) is 2.5 + 1 = 3.5, and Sum over qty alone is null, not 0.
        /// </summary>
        [Theory]
        [InlineData("qty + 1", null)]
        [InlineData("qty > 0", null)]
        [InlineData("qty == null", true)]
        [InlineData("qty != 0", true)]
        [InlineData("qty ? 'set' : 'empty'", "empty")]
        [InlineData("Sum(qty, price, 1)", 3.5)]
        [InlineData("Sum(qty)", null)]
        public void AMissingValueCarriesThroughAndCountsAsFalse(string code, object expected)
        {
            Assert.Equal(expected, Evaluate(code));
        }

        /// <summary>
        /// '3' * 2 gives 6 because * needs numbers, while '3' + 2 gives "32" because + with a text
        /// operand joins text. 0.1 + 0.2 == 0.3 holds even though the two doubles differ slightly,
        /// so equality is not exact. Count (1) plus NumberValue (1) is 2, and Quotient(7.5, 2)
        /// keeps the whole part of 3.75.
        /// </summary>
        [Theory]
        [InlineData("'3' * 2", 6.0)]
        [InlineData("'3' + 2", "32")]
        [InlineData("'5' == 5", true)]
        [InlineData("0.1 + 0.2 == 0.3", true)]
        [InlineData("Fields.colors.Count + colors.SelectedOptions[0].NumberValue", 2.0)]
        [InlineData("Contains(colors, 'Red')", true)]
        [InlineData("Quotient(7.5, 2)", 3.0)]
        public void ValuesConvertToWhatTheOperatorNeeds(string code, object expected)
        {
            Assert.Equal(expected, Evaluate(code));
        }

        /// <summary>
        /// Non-numeric text, division by zero or a boolean in arithmetic gives NUMBER_ERROR. An
        /// unknown field, or a member that price lacks, gives TOKEN_ERROR. An unfinished expression
        /// or a single = gives SYNTAX_ERROR. The value is null in each case.
        /// </summary>
        [Theory]
        [InlineData("'abc' * 2", FormsLangResultStatus.NUMBER_ERROR)]
        [InlineData("1 / 0", FormsLangResultStatus.NUMBER_ERROR)]
        [InlineData("true - 1", FormsLangResultStatus.NUMBER_ERROR)]
        [InlineData("missing + 1", FormsLangResultStatus.TOKEN_ERROR)]
        [InlineData("price.Valeu", FormsLangResultStatus.TOKEN_ERROR)]
        [InlineData("1 +", FormsLangResultStatus.SYNTAX_ERROR)]
        [InlineData("price = 2", FormsLangResultStatus.SYNTAX_ERROR)]
        public void AnExpressionThatCannotBeWorkedOutGivesItsErrorAndNoValue(string code, FormsLangResultStatus status)
        {
            var result = FormsLang.Evaluate(code, Tokens);
            Assert.Equal(status, result.Status);
            Assert.Null(result.Value);
        }

        [Fact]
        public void AResultConvertsToWhatTheFieldHolds()
        {
            Assert.Equal(2.5, new FormsLangResult("2.5", FormsLangResultStatus.SUCCESS).AsDouble());
            // With FormatType.Year only the year is kept, so a July date with a time becomes 1
            // January 2021.
            Assert.Equal(new DateTime(2021, 1, 1), new FormsLangResult("2021-07-19T10:30:00.0000000", FormsLangResultStatus.SUCCESS).AsDateTime(FormatType.Year));
            Assert.False(new FormsLangResult("true", FormsLangResultStatus.SUCCESS).AsBoolean());
        }

        private static object Evaluate(string code)
        {
            var result = FormsLang.Evaluate(code, Tokens);
            Assert.Equal(FormsLangResultStatus.SUCCESS, result.Status);
            return result.Value;
        }
    }
}
