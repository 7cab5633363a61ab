/*
 * Exposes one FormSetting element's attributes as typed values for the IFormSettingDoc contract.
 * It is the item type of FormSettingsProfileWideDoc.
 */
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Forms;

namespace Ixrerio.Data
{
    public class FormSettingDoc : XactDocContained, IFormSettingDoc
    {
        public FormSettingDoc()
            : base(TAG_NAME)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public string Id => ReadString(ATTR_ID);

        /// <summary>
        /// Gives null when ReadInt returns false, so an unread maxAllowed stays distinct from 0.
        /// </summary>
        public int? MaxAllowed => ReadInt(ATTR_MAX_ALLOWED, out int maxAllowed) ? maxAllowed : (int?)null;

        /// <summary>
        /// The result can be null, so callers must handle an unset flag separately from false;
        /// CanUpload reads the same way.
        /// </summary>
        public bool? CanPrint => ReadNullableBoolValue(ATTR_CAN_PRINT);

        public bool? CanUpload => ReadNullableBoolValue(ATTR_CAN_UPLOAD);

        #region Private Members
        private static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("FormSetting"));
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_MAX_ALLOWED = XMLTagStrings.GetTag("maxAllowed");
        private static readonly XMLTag ATTR_CAN_PRINT = XMLTagStrings.GetTag("canPrint");
        private static readonly XMLTag ATTR_CAN_UPLOAD = XMLTagStrings.GetTag("canUpload");
        #endregion
    }
}
