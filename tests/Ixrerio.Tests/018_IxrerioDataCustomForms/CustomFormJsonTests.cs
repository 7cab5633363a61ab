/*
 * Tests the custom form JSON. A template is deserialized, and JsonFormEstData builds responses
 * holding one answer per control, typed from the control's component and number type.
 * JsonFormHelper then collects the answers that an expression refers to. A second test writes a
 * text answer bound to an estimate token into an XML document and reads it back from there.
 */
using System;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Enums;
using Ixrerio.Data.CustomForms.Json.Expressions;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Newtonsoft.Json;
using Xunit;

namespace Ixrerio.Tests
{
    public class CustomFormJsonTests
    {
        /// <summary>
        /// One group holds four controls. The total control carries a Binary Multiply expression
        /// whose left side references squares and whose right side is the double literal 1.1.
        /// </summary>
        private const string TemplateJson = @"{
  ""id"": ""pub-1"", ""formTemplateId"": ""roof"",
  ""name"": { ""translations"": { ""en-US"": ""Roof inspection"" } },
  ""groupOrder"": [ ""g1"" ],
  ""groups"": { ""g1"": { ""id"": ""g1"", ""controlOrder"": [ ""squares"", ""notes"", ""kind"", ""total"" ],
    ""controls"": {
      ""squares"": { ""id"": ""squares"", ""component"": ""Number"", ""numberType"": ""Int"" },
      ""notes"": { ""id"": ""notes"", ""component"": ""TextArea"" },
      ""kind"": { ""id"": ""kind"", ""component"": ""Radio"", ""options"": [ { ""id"": ""a"", ""label"": { ""translations"": { ""en-US"": ""Asphalt"" } } } ] },
      ""total"": { ""id"": ""total"", ""component"": ""Number"", ""numberType"": ""Double"",
        ""expression"": { ""expressionType"": ""Binary"", ""operator"": ""Multiply"",
          ""left"": { ""expressionType"": ""ControlReference"", ""controlId"": ""squares"" },
          ""right"": { ""expressionType"": ""Literal"", ""value"": { ""type"": ""Double"", ""doubleValue"": 1.1 } } } }
    } } }
}";

        [Fact]
        public void TemplateJsonGivesTypedAnswersAndAnExpressionReadsItsSourceAnswer()
        {
            var template = JsonConvert.DeserializeObject<JsonFormTemplate>(TemplateJson);
            var estData = new JsonFormEstData(Guid.NewGuid(), template);

            var group = estData.Responses.Groups["g1"];
            // Each group lists its instance ids in GroupInstanceOrder. A fresh response has
            // exactly one instance, so Single finds its answers.
            var answers = group.GroupInstances[group.GroupInstanceOrder.Single()].Answers;
            Assert.Equal("Roof inspection", estData.Title);
            Assert.Equal(AnswerType.Int, answers["squares"].AnswerType);
            Assert.Equal(AnswerType.Text, answers["notes"].AnswerType);
            Assert.Equal(AnswerType.SingleSelection, answers["kind"].AnswerType);
            Assert.Equal(AnswerType.Double, answers["total"].AnswerType);

            answers["squares"].IntAnswer = 24;
            var expression = Assert.IsType<BinaryExpression>(((JsonFormControl)template.Groups["g1"].Controls["total"]).Expression);
            var helper = new JsonFormHelper(template, estData, "en-US");
            // After squares is set to 24, GetSources for the expression on total returns exactly
            // one source answer, the one for squares, carrying that value.
            var sources = helper.GetSources("g1", group.GroupInstanceOrder.Single(), "total", expression);

            Assert.Equal(24, sources.AnswerByControlId.Single().Value.IntAnswer);
            Assert.Equal(1.1, ((LiteralExpression)expression.Right).Value.DoubleValue);
            Assert.False(answers["squares"].IsUnanswered());
            Assert.True(answers["kind"].IsUnanswered());
        }

        [Fact]
        public void ATwoWayBoundTextIsWrittenIntoAMissingTypedContactAndReadBack()
        {
            var estDoc = new Document();
            estDoc.HeadElement = estDoc.CreateElement(XMLTagStrings.GetTag("ESTIMATE"));
            var control = new JsonFormControl { BindingToAnswer = new Binding { Token = "XW_Insured_name", Mode = FormBindingMode.TwoWay } };
            var answer = new ResponseAnswer();

            JsonAnswerUtils.SetAnswer_Text("Pat Doe", answer, control, null, estDoc);
            // Clearing TextAnswer forces the read below to come from the estimate document instead
            // of the answer, which shows that the two-way binding wrote the value there.
            answer.TextAnswer = null;

            Assert.Equal("Pat Doe", JsonAnswerUtils.GetAnswer_Text(answer, control, null, estDoc));
        }
    }
}
