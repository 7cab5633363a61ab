/*
 * Checks that form template JSON turns each expression into its concrete class by its type name,
 * on groups, controls and options. An expression with no type, or with an unknown type, must make
 * deserialization throw.
 */
using System;
using Claims.Services.FormBuilder.Data;
using Claims.Services.FormBuilder.Data.Enums;
using Claims.Services.FormBuilder.Data.Expressions;
using Newtonsoft.Json;
using Xunit;

namespace Ixrerio.Tests
{
    public class FormBuilderDataTests
    {
        [Fact]
        public void ATemplateVersionReadsWithEachExpressionAsItsConcreteKind()
        {
            // Type names and the key that holds them differ in case here: Unary, binary and
            // CONTROLREFERENCE, under both expressionType and ExpressionType.
            const string json = @"{
                ""groupOrder"": [""g1""],
                ""groups"": { ""g1"": {
                    ""logicAction"": ""Hide"",
                    ""logic"": { ""expressionType"": ""Unary"" },
                    ""controls"": { ""c1"": {
                        ""component"": ""number"",
                        ""formatType"": 3,
                        ""expression"": { ""ExpressionType"": ""binary"" },
                        ""options"": [ { ""selectionExpression"": { ""expressionType"": ""CONTROLREFERENCE"" } } ]
                    } }
                } }
            }";

            var version = JsonConvert.DeserializeObject<FormTemplateVersionDTO>(json);

            var group = version.Groups["g1"];
            Assert.Equal(LogicAction.Hide, group.LogicAction);
            Assert.IsType<UnaryExpressionDTO>(group.Logic);
            var control = group.Controls["c1"];
            // The number 3 in formatType reads as Percent.
            Assert.Equal(FormatType.Percent, control.FormatType);
            Assert.IsType<BinaryExpressionDTO>(control.Expression);
            // The control has no logic key, so Logic stays null.
            Assert.Null(control.Logic);
            Assert.IsType<ControlReferenceExpressionDTO>(control.Options[0].SelectionExpression);
        }

        [Theory]
        [InlineData(@"{ ""logic"": { ""operator"": ""and"" } }", "ExpressionType property must be specified")]
        [InlineData(@"{ ""logic"": { ""expressionType"": ""Ternary"" } }", "Unrecognized ExpressionType: Ternary")]
        public void AnExpressionWithoutAKnownTypeIsRefused(string json, string message)
        {
            // ThrowsAny accepts any exception type, so only the message is pinned down.
            var error = Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<ControlUnionDTO>(json));
            Assert.Contains(message, error.Message);
        }
    }
}
