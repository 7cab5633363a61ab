/*
 * Holds a forms document, form settings, a platform and a template loader supplied at
 * construction, and hands them to FormUtils to split the estimate's forms into compatible basic
 * records and incompatible titles, each keyed by id.
 */
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.Forms
{
    public class BasicFormsData : IBasicFormsData
    {
        private readonly IFormsDoc _formsDoc;

        private readonly IFormSettingsDoc _settingsDoc;

        private readonly Platform _platform;

        private readonly IFormTemplateLoader _templateLoader;

        /// <summary>
        /// Arguments are stored without null checks and reused unchanged by every query call.
        /// </summary>
        public BasicFormsData(IFormsDoc formsDoc, IFormSettingsDoc settingsDoc, Platform platform, IFormTemplateLoader templateLoader)
        {
            _formsDoc = formsDoc;
            _settingsDoc = settingsDoc;
            _platform = platform;
            _templateLoader = templateLoader;
        }

        public Dictionary<string, IFormOnEstimateBasicRecord> GetCompatibleFormBasicsByIdInEst()
        {
            return FormUtils.GetCompatibleFormBasicsByIdInEst(_formsDoc, _settingsDoc, _platform, _templateLoader);
        }

        public Dictionary<string, string> GetIncompatibleFormTitlesByIdInEst()
        {
            // Unlike the compatible query, this one does not pass the settings document.
            return FormUtils.GetIncompatibleFormTitlesByIdInEst(_formsDoc, _platform, _templateLoader);
        }
    }
}
