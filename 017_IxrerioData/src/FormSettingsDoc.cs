/*
 * Root JsonFormSettings document. Its profile-wide child is created on first access to
 * ProfileWideSettings and then cached in _profileWideSettings.
 */
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Forms;

namespace Ixrerio.Data
{
    public class FormSettingsDoc : XactDoc, IFormSettingsDoc
    {
        private FormSettingsProfileWideDoc _profileWideSettings;
        public FormSettingsDoc()
           : base(TAG_NAME)
        {
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            // Dropping the cached wrapper after the base teardown makes the next
            // ProfileWideSettings access build a new one.
            _profileWideSettings = null;
        }

        public IFormSettingsProfileWideDoc ProfileWideSettings => _profileWideSettings ?? (_profileWideSettings = new FormSettingsProfileWideDoc(this));

        #region Private Members
        private static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("JsonFormSettings"));
        #endregion
    }
}
