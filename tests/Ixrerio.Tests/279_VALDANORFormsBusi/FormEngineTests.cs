/*
 * Tests FormFactory's forms: calculated fields, the update actions raised when answers change, and
 * validation errors that depend on which fields are shown. Template, Control and Option build a
 * one-group template ("g1") whose controls keep their given order, so the field index matches the
 * argument position. Forms are made with Create, then CalculateAll runs before the first read.
 * Each change raises actions through FormActionEvent, and the tests read the last
 * UpdateAPIFormAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Claims.Services.FormBuilder.Data;
using Claims.Services.FormBuilder.Data.Enums;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Responses.Data;
using Xunit;

namespace Ixrerio.Tests
{
    public class FormEngineTests
    {
        [Fact]
        public void ACalculatedFieldFollowsTheAnswersItRefersTo()
        {
            // The total reads qty through "Fields.qty.Value" and price by its bare name, so both
            // ways of referring to a field are covered. With 3 and 2.5 it is 7.5, and after qty
            // becomes 4 it is 10.
            var template = Template(
                Control("qty", "Number"),
                Control("price", "Number"),
                Control("total", "Number", calculation: "Fields.qty.Value * price"));
            var answers = new Dictionary<string, ControlResponseUnionDTO>
            {
                ["qty"] = new ControlResponseUnionDTO { ControlId = "qty", IsShown = true, DoubleValue = 3 },
                ["price"] = new ControlResponseUnionDTO { ControlId = "price", IsShown = true, DoubleValue = 2.5 }
            };
            var response = new FormResponseDTO
            {
                Groups = new Dictionary<string, ResponseGroupDTO>
                {
                    ["g1"] = new ResponseGroupDTO
                    {
                        Id = "g1",
                        GroupInstanceOrder = new List<string> { "g1_1" },
                        GroupInstances = new Dictionary<string, ResponseGroupInstanceDTO>
                        {
                            ["g1_1"] = new ResponseGroupInstanceDTO { Id = "g1_1", Responses = answers }
                        }
                    }
                }
            };
            var factory = new FormFactory();
            var actions = new List<APIFormAction>();
            factory.FormActionEvent += actions.Add;

            var form = factory.Create(template, response, Guid.NewGuid(), null, null);
            form.CalculateAll();
            var fields = form.Groups[0].Instances[0].Fields;
            Assert.Equal(7.5, ((NumberField)fields[2]).Value);

            ((NumberField)fields[0]).Value = 4;

            Assert.Equal(10, ((NumberField)fields[2]).Value);
            // The last update must already hold the recalculated total, so recalculation happens
            // before the response is sent.
            var saved = actions.OfType<UpdateAPIFormAction>().Last().FormResponse;
            Assert.Equal(10, saved.Groups["g1"].GroupInstances["g1_1"].Responses["total"].DoubleValue);
        }

        [Fact]
        public void AFullCalculationSendsNoEarlierSnapshotOverALaterAnswer()
        {
            // The answers are set before CalculateAll. If the full calculation sent a response
            // built earlier, the final update would lack "call back". The total is 3 × 2 = 6.
            var template = Template(
                Control("qty", "Number"),
                Control("total", "Number", calculation: "Fields.qty.Value * 2"),
                Control("memo", "TextBox"));
            var factory = new FormFactory();
            var actions = new List<APIFormAction>();
            factory.FormActionEvent += actions.Add;
            // A null response starts an empty form, so the instance id is unknown and the check
            // takes the single instance.
            var form = factory.Create(template, null, Guid.NewGuid(), null, null);
            var fields = form.Groups[0].Instances[0].Fields;

            ((NumberField)fields[0]).Value = 3;
            ((TextBoxField)fields[2]).Value = "call back";
            form.CalculateAll();

            Assert.Equal(6, ((NumberField)fields[1]).Value);
            var saved = actions.OfType<UpdateAPIFormAction>().Last().FormResponse;
            Assert.Equal("call back", saved.Groups["g1"].GroupInstances.Values.Single().Responses["memo"].TextValue);
        }

        [Fact]
        public void UnansweredRequiredAndOtherFieldsAreReportedWhileShown()
        {
            // "note" is required but shown only while kind is "A". "kind" is not required, but
            // choosing its Other option requires other text.
            var template = Template(
                Control("name", "TextBox", required: true),
                Control("kind", "Radio", options: new[] { Option("a", "A"), Option("o", "Other", isOther: true) }),
                Control("note", "TextBox", required: true, hideShow: "kind == 'A'"));
            var form = new FormFactory().Create(template, null, Guid.NewGuid(), null, null);
            form.CalculateAll();
            var fields = form.Groups[0].Instances[0].Fields;
            var name = (TextBoxField)fields[0];
            var kind = (RadioField)fields[1];

            // At first only "name" is reported: kind is unanswered but optional, and note is
            // hidden because kind isn't "A".
            Assert.Equal(new[] { "name:UnansweredRequired" }, Errors(form));

            name.Value = "Bob";
            kind.Value = kind.Options[1];
            Assert.Equal(new[] { "kind:OtherTextRequired" }, Errors(form));

            kind.OtherText = "crates";
            Assert.Empty(Errors(form));

            // Choosing "A" shows note, and since it is still empty it is now reported as
            // unanswered.
            kind.Value = kind.Options[0];
            Assert.True(fields[2].IsShown);
            Assert.Equal(new[] { "note:UnansweredRequired" }, Errors(form));
        }

        private static string[] Errors(Form form)
        {
            // Each error becomes "fieldId:ErrorType", so tests compare plain strings in the order
            // the form reports them.
            return form.ValidationErrors.Select(error => error.Field.Id + ":" + error.Type).ToArray();
        }

        private static FormTemplateVersionDTO Template(params ControlUnionDTO[] controls)
        {
            // Controls are keyed by id, so two controls with the same id make ToDictionary throw.
            var group = new FormTemplateVersionGroupDTO
            {
                Id = "g1",
                Controls = controls.ToDictionary(control => control.Id),
                ControlOrder = controls.Select(control => control.Id).ToList()
            };
            return new FormTemplateVersionDTO
            {
                Id = "v1",
                FormTemplateId = "t1",
                LogicCultureCode = "en-US",
                Groups = new Dictionary<string, FormTemplateVersionGroupDTO> { ["g1"] = group },
                GroupOrder = new List<string> { "g1" }
            };
        }

        private static ControlUnionDTO Control(string id, string component, bool required = false,
            string calculation = null, string hideShow = null, ControlOptionDTO[] options = null)
        {
            return new ControlUnionDTO
            {
                Id = id,
                Component = component,
                Required = required,
                CalculationXLang = calculation,
                HideShowXLang = hideShow,
                LogicAction = hideShow == null ? (LogicAction?)null : LogicAction.Show,
                Options = options?.ToList()
            };
        }

        private static ControlOptionDTO Option(string id, string name, bool isOther = false)
        {
            // The option name has only an en-US translation, matching the template's logic
            // culture.
            return new ControlOptionDTO
            {
                Id = id,
                IsOther = isOther,
                Name = new TranslatableTextDTO { Translations = new Dictionary<string, string> { ["en-US"] = name } }
            };
        }
    }
}
