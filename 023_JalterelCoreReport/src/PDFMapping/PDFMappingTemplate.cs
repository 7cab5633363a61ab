/*
 * Renders a report's StringTemplate text against an answer model and parses the output as
 * PDFMappingXml, which Mapping exposes once Run has finished. The constructor clones the estimate
 * so that Run can XML-escape string properties on the copy without changing the caller's data; the
 * answer objects are then built from that escaped copy. Before rendering, Run registers adaptors
 * and a culture-aware double renderer on the template group. Xm8NumberRenderer formats numbers
 * with the configured culture instead of the one StringTemplate passes in.
 */
using Antlr4.StringTemplate;
using System.Linq;
using Jalterel.Core.Project.Report;
using System.Collections.Generic;
using Jalterel.Core.Report.HyperForms;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.AnswerBase.ContactAB;
using Jalterel.Core.Project.AnswerBase.ClaimManagerAB;
using Jalterel.Core.Project.Busi;
using System;
using System.Reflection;
using System.Security;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Report.PDFMapping
{
    public class PDFMappingTemplate : ParserBase
    {
        private PDFMapReportDoc _reportDoc = null;
        private EstDataBase _estData;
        private EstDataBase _escapedEstData;
        private PDFMappingXml _mapping;

        public PDFMappingTemplate(Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo, IFormsDataFactory formsDataFactory, PDFMapReportDoc reportDoc, EstDataBase estData, string currentUICulture)
            : base(currentCultureInfo, estData.GetGeneralDataProvider(), formsDataFactory, currentUICulture)
        {
            _reportDoc = reportDoc;
            _estData = estData;
            _escapedEstData = _estData.Clone();
        }

        private EstDataBase EstData => _estData;

        public PDFMappingXml Mapping => _mapping;

        /// <summary>
        /// Walks obj by reflection. It descends into readable class-typed properties that lie
        /// outside the core runtime library and outside namespaces starting with Core.Sys, skipping
        /// indexers because they need arguments. string is itself a runtime-library class, so it
        /// fails the first test and lands in the second branch. There each writable non-null string
        /// is replaced by its SecurityElement.Escape form, so "A &amp; B" becomes "A &amp;amp; B".
        /// Read-only strings stay as they are.
        /// </summary>
        private void EscapeIllegalXmlChars(object obj)
        {
            obj.GetType().GetProperties().ToList().ForEach((property) =>
            {
                if(property.PropertyType.IsClass && property.CanRead && property.PropertyType.Module.ScopeName != "CommonLanguageRuntimeLibrary" && !property.PropertyType.Namespace.StartsWith("Core.Sys"))
                {
                    var child = property.GetIndexParameters().Length == 0 ? property.GetValue(obj, null) : null;
                    if (child != null)
                    {
                        EscapeIllegalXmlChars(child);
                    }
                }
                else if(property.PropertyType == typeof(string) && property.CanWrite)
                {
                    var value = property.GetValue(obj, null);
                    if (value != null)
                    {
                        property.SetValue(obj, SecurityElement.Escape(value.ToString()), null);
                    }
                }
            });
        }

        /// <summary>
        /// Only the client contact, the claim info and the building and contents worksheet items of
        /// the clone are escaped. Escaping works in place on the clone, so the values stay escaped
        /// after this call.
        /// </summary>
        private void SanitizeEstDataForXmlParsing()
        {
            EstData.Estimate.ClaimInfo.PrelimDamageAssessment.CopyTo(_escapedEstData.Estimate.ClaimInfo.PrelimDamageAssessment);
            EscapeIllegalXmlChars(_escapedEstData.Estimate.Contacts.Client);
            EscapeIllegalXmlChars(_escapedEstData.Estimate.ClaimInfo);
            _escapedEstData.Estimate.ClaimInfo.BuildingWks.Items.Items.ToList().ForEach((item) =>
            {
                EscapeIllegalXmlChars(item);
            });
            _escapedEstData.Estimate.ClaimInfo.ContentsWks.Items.Items.ToList().ForEach((item) =>
            {
                EscapeIllegalXmlChars(item);
            });
        }

        public override void Run()
        {
            RunInitProgress(string.Empty, new PrintProgress());
            UpdateProgress();

            var stringTemplate = _reportDoc.PDFMappingElement.StringTemplate;

            // Must run before ProjAB is built, since ProjAB reads the escaped clone and the
            // template should see escaped values.
            SanitizeEstDataForXmlParsing();

            var projAb = new Jalterel.Core.Project.AnswerBase.ProjAB(CurrentCultureInfo, _escapedEstData, 0, _formsDataFactory);
            // Templates reach these members as Model.<name>, for example $Model.Homeowner$.
            // Renaming a property here therefore changes the paths every mapping template has to
            // use.
            var answers = new
            {
                ProofOfLoss = projAb.ClaimAB.ContentsWksAB,
                BuildingInsurance = projAb.ClaimAB.BuildingWksAB,
                FileManager = _escapedEstData.Estimate.ClaimInfo,
                Homeowner = projAb.Client,
                Claimant = projAb.Reference,
                Agent = projAb.ClaimRep,
                Preliminary = projAb.ClaimAB.PreliminaryRptAB,
                PrelimDamageAssessment = projAb.ClaimAB.PrelimDmgAssessmentAB,
                ProofOfLossFormState = new Jalterel.Core.Project.AnswerBase.ClaimManagerAB.ProofOfLossAB.ProofOfLossTemplateModel(projAb, _formsDataFactory),
                ProofOfLossCombined = projAb.ClaimAB.ProofOfLossCombined,
                MobileHomeWorksheetAB = projAb.ClaimAB.MobileHomeWorksheetAB,
                EstimateAB = projAb.EstimateAB,
                Agency = projAb.Agency,
                ICCAdjusterReportAB = projAb.ClaimAB.ICCAdjusterReportAB,
                NoticeOfLossAB = projAb.ClaimAB.NoticeOfLossAB,
            };

            var template = new Template(stringTemplate, '$', '$');

            // Imports the Add helper and registers a ConvertableEqualAdaptor for IConvertible; the
            // same registration is repeated below alongside adaptors for dates, byte arrays and
            // object sequences.
            ConvertableEqualAdaptor.AddPlusFunc(template, _currentCultureInfo);

            template.Group.RegisterModelAdaptor(typeof(DateTime), new DateTimeAdaptor());
            template.Group.RegisterModelAdaptor(typeof(byte[]), new ByteArrayAdaptor());
            template.Group.RegisterModelAdaptor(typeof(IEnumerable<object>), new IEnumerableAdaptor());
            template.Group.RegisterModelAdaptor(typeof(IConvertible), new ConvertableEqualAdaptor(_currentCultureInfo));
            // Values of type double, including non-whole sums from the Add helper, are formatted
            // by Xm8NumberRenderer with the configured culture.
            template.Group.RegisterRenderer(typeof(double), new Xm8NumberRenderer(_currentCultureInfo));
            var htmlTemplate = new StringTemplateReportTemplate(template);
            htmlTemplate.AddToTemplate("Model", answers);

            // The stream is disposed when this block ends, so PDFMappingXml has to read what it
            // needs from it inside its constructor.
            using (var stream = htmlTemplate.RenderToStream())
            {
                _mapping = new PDFMappingXml(stream);
            }
        }

        /// <summary>
        /// Advances the progress display by one step labelled with the report description, and only
        /// when a UI is present.
        /// </summary>
        private void UpdateProgress()
        {
            if (!NoUI)
            {
                RunProgressStep(GetDescription(_reportDoc.Description));
            }
        }
    }

    public class Xm8NumberRenderer : NumberRenderer
    {
        private Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo _currentCultureInfo;
        public Xm8NumberRenderer(Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo)
        {
            _currentCultureInfo = currentCultureInfo;
        }

        /// <summary>
        /// Ignores the culture argument and always uses the configured one. IFormattable values are
        /// formatted with formatString directly, and anything else goes through the base
        /// NumberRenderer.
        /// </summary>
        override public string ToString(object o, string formatString, System.Globalization.CultureInfo culture)
        {
            System.IFormattable formattable = o as System.IFormattable;
            if (formattable != null)
            {
                return formattable.ToString(formatString, _currentCultureInfo.CurrentCulture);
            }
            return base.ToString(o, formatString, _currentCultureInfo.CurrentCulture);
        }
    }
}
