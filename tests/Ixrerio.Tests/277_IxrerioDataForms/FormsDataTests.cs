/*
 * Tests FormsData over an in-memory FormsDoc with a template loader that knows only version "v1".
 * Data builds a new FormsData over the same document, so the tests show that added and saved forms
 * live in the document and not in one FormsData instance. The cases cover adding, filling and
 * saving a form, reading it back after an XML round trip, sorting stored forms by whether this
 * version can open them, and forwarding service responses through a TinyMessenger hub until
 * disposal. A separate case checks that both XML form parsers key a form's sections by section id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Claims.Services.FormBuilder.Data;
using Ixrerio.Data.Forms;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Forms;
using TinyMessenger;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.FormActionConsumer;
using Xunit;

namespace Ixrerio.Tests
{
    public class FormsDataTests
    {
        /// <summary>A template cache holding one template version, "v1".</summary>
        private class OneTemplateLoader : IFormTemplateLoader
        {
            /// <summary>
            /// The template has one group, "g1", with one TextBox control "who", so the form's
            /// first group, first instance and first field is that text box. Its en-US name becomes
            /// the title of a new form.
            /// </summary>
            private readonly FormRecord _record = new FormRecord
            {
                TemplateDTO = new FormTemplateVersionDTO
                {
                    Id = "v1",
                    FormTemplateId = "t1",
                    LogicCultureCode = "en-US",
                    Name = new TranslatableTextDTO { Translations = new Dictionary<string, string> { ["en-US"] = "Site visit" } },
                    Groups = new Dictionary<string, FormTemplateVersionGroupDTO>
                    {
                        ["g1"] = new FormTemplateVersionGroupDTO
                        {
                            Id = "g1",
                            Controls = new Dictionary<string, ControlUnionDTO> { ["who"] = new ControlUnionDTO { Id = "who", Component = "TextBox" } },
                            ControlOrder = new List<string> { "who" }
                        }
                    },
                    GroupOrder = new List<string> { "g1" }
                },
                Settings = new FormSettings { MaxAllowed = 1 }
            };

            public bool IsTemplateVersionCached(string versionId) => versionId == "v1";
            /// <summary>
            /// Any version other than "v1" returns null, which is what puts the "v2" form in the
            /// missing-template list.
            /// </summary>
            public FormRecord GetFormRecordByVersionId(string versionId, IFormSettingsDoc settingsDoc) => IsTemplateVersionCached(versionId) ? _record : null;

            /// <summary>
            /// The members these tests don't reach throw NotImplementedException, so an unexpected
            /// call fails the test.
            /// </summary>
            public Task<bool> SyncFormTemplates(string profileCode) => throw new NotImplementedException();
            public bool NeedToRedownloadTemplates => false;
            public Task RedownloadTemplatesIfNecessary() => throw new NotImplementedException();
            public Task<bool> DownloadFormTemplate(string versionId) => throw new NotImplementedException();
            public FormRecord GetFormRecordByTemplateId(string templateId, IFormSettingsDoc settingsDoc) => throw new NotImplementedException();
            public Task<FormRecord> GetFormRecordByTemplateIdAsync(string templateId, IFormSettingsDoc settingsDoc) => throw new NotImplementedException();
            public Task<FormRecord> GetFormRecordByVersionIdAsync(string versionId, IFormSettingsDoc settingsDoc) => Task.FromResult(GetFormRecordByVersionId(versionId, settingsDoc));
            public List<FormSelectionItem> GetSelectionItems(string profileCode) => throw new NotImplementedException();
            public Task<List<FormSelectionItem>> GetSelectionItemsAsync(string profileCode) => throw new NotImplementedException();
            public bool HasSelectionItems(string profileCode) => false;
            /// <summary>
            /// Every template reports compatibility number 4, so a stored form with number 5 is
            /// sorted as too new to open.
            /// </summary>
            public int GetCompatibilityNumberOfActiveTemplate(string templateId) => 4;
            public int GetCompatibilityNumberOfTemplateVersion(string versionId) => 4;
        }

        /// <summary>
        /// The same FormsDoc is both passed in and returned by the lambda. The platform is Desktop
        /// and the last two arguments are null.
        /// </summary>
        private static FormsData Data(FormsDoc forms) => new FormsData(forms, Platform.Desktop, new OneTemplateLoader(), () => forms, null, null);

        [Fact]
        public void ACustomFormFilledOnTheEstimateIsReadBackFromItsStoredAnswers()
        {
            var forms = new FormsDoc();
            // The title comes from the template's en-US name, "Site visit".
            IFormOnEstimateRecord added = Data(forms).AddNewForm("v1", "en-US", null);
            Assert.Equal("Site visit", added.Doc.Title);
            // A second FormsData over the same doc shows that the added form is found through the
            // document alone.
            FormsData data = Data(forms);
            // As the program does: the form is loaded from the estimate, filled, then written back to its FormDoc.
            IFormOnEstimateRecord record = data.LoadForm(added.Doc.IdInEst, null);
            ((TextBoxField)record.Form.Groups[0].Instances[0].Fields[0]).Value = "Ann Lee";
            // Writes the filled answers and the new title back into the form's FormDoc.
            data.SaveLoadedForm(record.Doc.IdInEst, "Lee site visit");

            byte[] xml;
            // Save and Load both report success with true. Reading from a new FormsDoc proves the
            // answer and title survive serialization to XML.
            Assert.True(forms.Save(out xml, false));
            var stored = new FormsDoc();
            Assert.True(stored.Load(xml, false));

            IFormOnEstimateRecord read = Data(stored).CompatibleFormRecords[added.Doc.IdInEst];
            Assert.Equal("Lee site visit", read.Doc.Title);
            Assert.Equal("Ann Lee", ((TextBoxField)read.Form.Groups[0].Instances[0].Fields[0]).Value);
        }

        [Fact]
        public void AnXmlFormIsKeyedByItsSectionIds()
        {
            // The form has id 1 and its one section has id 2, so a key of 2 shows the sections are
            // keyed by section id.
            const string xml = "<FORMS><FORM id=\"1\" title=\"Rooms\"><SECTION id=\"2\" desc=\"Rooms\">" +
                "<QUESTIONS id=\"1\" desc=\"Room 1\"><QUESTION id=\"1\" type=\"String\" text=\"Name\"><ANSWER /></QUESTION>" +
                "</QUESTIONS></SECTION></FORM></FORMS>";

            var form = new Ixrerio.Data.Forms.Xml.XmlFormsData(xml, null, null).Forms.Values.Single();
            Assert.Equal(new[] { 2 }, form.Sections.Keys);
            // The same XML goes through the CustomForms parser, which must key its sections the
            // same way.
            var oldForm = new Ixrerio.Data.CustomForms.FormsData(xml, null, null).Forms.Values.Single();
            Assert.Equal(new[] { 2 }, oldForm.Sections.Keys);
        }

        [Fact]
        public void FormsAreSortedByWhetherThisVersionCanOpenThem()
        {
            var forms = new FormsDoc();
            Data(forms).AddNewForm("v1", "en-US", null);
            // The three added docs each fail one rule: "Newer" has number 5 above the loader's 4,
            // "Uncached" names version "v2", and "Broken" carries the unparsable FormData "{".
            forms.Add(new FormDoc { IdInEst = Guid.NewGuid().ToString(), Title = "Newer", FormTemplateVersionId = "v1", CompatibilityNumber = 5 });
            forms.Add(new FormDoc { IdInEst = Guid.NewGuid().ToString(), Title = "Uncached", FormTemplateVersionId = "v2", CompatibilityNumber = 4 });
            forms.Add(new FormDoc { IdInEst = Guid.NewGuid().ToString(), Title = "Broken", FormTemplateVersionId = "v1", CompatibilityNumber = 4, FormData = "{" });
            FormsData data = Data(forms);

            // Only the form made by AddNewForm opens cleanly.
            Assert.Equal(new[] { "Site visit" }, data.CompatibleFormRecords.Values.Select(r => r.Doc.Title));
            // "Broken" still counts as compatible but is listed with an error type that records
            // the failed parse of its data.
            Assert.Equal(FormRecordErrorType.ExceptionParsingResponseData,
                data.CompatibleFormRecordsIncludingErrors.Cast<FormOnEstimateRecord>().Single(r => r.Doc.Title == "Broken").ErrorType);
            Assert.Equal(new[] { "Newer" }, data.GetIncompatibleByNumberFormTitlesByIdInEst().Values);
            Assert.Equal(new[] { "Uncached" }, data.GetIncompatibleBecauseMissingTemplateFormDoc().Select(f => f.Title));
        }

        [Fact]
        public void AServiceAnswerThatTheFormWasCreatedSendsItsStoredAnswersUntilDisposed()
        {
            var forms = new FormsDoc();
            var hub = new TinyMessengerHub();
            // The hub is the extra seventh argument, and FormsData listens on it for form action
            // responses.
            var data = new FormsData(forms, Platform.Desktop, new OneTemplateLoader(), () => forms, null, null, hub);
            var sent = new List<APIFormAction>();
            // Records each outgoing action and returns true to report it as handled.
            data.HandleFormAction = action => { sent.Add(action); return true; };
            var formId = Guid.Parse(data.AddNewForm("v1", "en-US", null).Doc.IdInEst);
            var created = new FormActionResponse { FormId = formId, ActionType = APIFormActionType.CreateForm, Success = true };

            // A successful CreateForm response for this form makes FormsData send an
            // UpdateAPIFormAction with the same form id.
            hub.Publish(new FormActionResponseMessage(this, created, "project"));
            Assert.Equal(formId, Assert.IsType<UpdateAPIFormAction>(sent.Last()).FormId);

            int count = sent.Count;
            // After Dispose, the same message sends nothing, so the hub subscription has been
            // released.
            data.Dispose();
            hub.Publish(new FormActionResponseMessage(this, created, "project"));
            Assert.Equal(count, sent.Count);
        }
    }
}
