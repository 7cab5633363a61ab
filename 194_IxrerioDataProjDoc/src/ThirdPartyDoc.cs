/*
 * Keeps per-user settings for outside integrations as attributes of one element, read and written
 * on each access through the base helpers. The default and parent constructors call SetDefaults,
 * so a newly made element starts with a crew size of 1. The copy constructor does not call it.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public class ThirdPartyDoc : UserPreferenceXactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("3rd_Party");

        /// <summary>
        /// Several attribute names differ from their property names. MSCrewSize uses mspCrewSize,
        /// QBDontShowMappingWarning uses qbNoMapWarning, PSAExportPath uses psaPath and
        /// RIFExportPath uses rifPath.
        /// </summary>
        internal static readonly XMLTag ATTR_GM_ID_FIELD = XMLTagStrings.GetTag("gmIDField");
        internal static readonly XMLTag ATTR_MB_COMPANY = XMLTagStrings.GetTag("mbSelCompany");
        internal static readonly XMLTag ATTR_MSP_PATH = XMLTagStrings.GetTag("mspPath");
        internal static readonly XMLTag ATTR_MSP_CREW_SIZE = XMLTagStrings.GetTag("mspCrewSize");
        internal static readonly XMLTag ATTR_QB_COMPANY = XMLTagStrings.GetTag("qbSelCompany");
        internal static readonly XMLTag ATTR_QB_NO_MAP_WARNING = XMLTagStrings.GetTag("qbNoMapWarning");
        internal static readonly XMLTag ATTR_PSA_EXPORT_PATH = XMLTagStrings.GetTag("psaPath");
        internal static readonly XMLTag ATTR_RIF_EXPORT_PATH = XMLTagStrings.GetTag("rifPath");

        public ThirdPartyDoc() : base(TAG_NAME) { SetDefaults(); }
        public ThirdPartyDoc(ThirdPartyDoc peer) : base(peer) { }
        public ThirdPartyDoc(XactDoc parent) : base(parent, TAG_NAME) { SetDefaults(); }

        public string GMIDField
        {
            get { return (ReadString(ATTR_GM_ID_FIELD)); }
            set { Write(ATTR_GM_ID_FIELD, value); }
        }
        public string MBCompany
        {
            get { return (ReadString(ATTR_MB_COMPANY)); }
            set { Write(ATTR_MB_COMPANY, value); }
        }
        public string MSPPath
        {
            get { return (ReadString(ATTR_MSP_PATH)); }
            set { Write(ATTR_MSP_PATH, value); }
        }
        /// <summary>
        /// Stored as an integer with no bound checked here. SetDefaults sets it to 1.
        /// </summary>
        public int MSCrewSize
        {
            get { return (ReadInt(ATTR_MSP_CREW_SIZE)); }
            set { Write(ATTR_MSP_CREW_SIZE, value); }
        }
        public string QBCompany
        {
            get { return (ReadString(ATTR_QB_COMPANY)); }
            set { Write(ATTR_QB_COMPANY, value); }
        }
        public bool QBDontShowMappingWarning
        {
            get { return (ReadBool(ATTR_QB_NO_MAP_WARNING)); }
            set { Write(ATTR_QB_NO_MAP_WARNING, value); }
        }
        public string PSAExportPath
        {
            get { return (ReadString(ATTR_PSA_EXPORT_PATH)); }
            set { Write(ATTR_PSA_EXPORT_PATH, value); }
        }
        public string RIFExportPath
        {
            get { return (ReadString(ATTR_RIF_EXPORT_PATH)); }
            set { Write(ATTR_RIF_EXPORT_PATH, value); }
        }
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Public, so callers can restore the crew size to 1 later. It overwrites any stored crew
        /// size and leaves every other attribute unchanged.
        /// </summary>
        public void SetDefaults()
        {
            MSCrewSize = 1;
        }
        public void Assign(ThirdPartyDoc peer) { base.Assign(peer); }
    }
}
