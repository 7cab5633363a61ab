/*
 * Exposes user options stored as attributes of a USER_OPTIONS element. The tags are resolved once
 * at type load, and values are read through the base document's ReadBool.
 */
using Core.Sys.File;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.SpecOp;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public class UserOptionsDoc : XactDoc
    {
        #region primitive XML tags

        /// <summary>
        /// Attribute names in the stored XML, each looked up once when the type loads.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("USER_OPTIONS");
        private static readonly XMLTag ATTR_SHOW_SKETCH_SCROLLBAR = XMLTagStrings.GetTag("showSketchScrollbar");
        private static readonly XMLTag AttrImageQuality = XMLTagStrings.GetTag("imageQuality");
        private static readonly XMLTag AttrAutosaveInterval = XMLTagStrings.GetTag("autoSaveInterval");
        private static readonly XMLTag AttrOpenMaximized = XMLTagStrings.GetTag("openMaxed");
        private static readonly XMLTag AttrProjectListNameColumn = XMLTagStrings.GetTag("ProjNameColumn");
        private static readonly XMLTag AttrBackupInterval = XMLTagStrings.GetTag("BackupInt");
        #endregion primitive XML tags

        public UserOptionsDoc() : base(TAG_ID)
        {
        }

        /// <summary>
        /// Read-only: returns ReadBool's result for the showSketchScrollbar attribute, and this
        /// class has no setter for it.
        /// </summary>
        public bool ShowSketchScrollbar  { get { return ReadBool(ATTR_SHOW_SKETCH_SCROLLBAR); } }
    }
}
