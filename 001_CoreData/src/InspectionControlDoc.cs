/*
 * Declares a named INSPECTION_CONTROL element that groups InspectionSingleSettingContainerDoc
 * children and carries exclusions and inclusions attribute strings. Its name is its container key,
 * which is how InspectionRuleDoc finds its Profile and Company controls.
 */
namespace Core.Data
{
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;

    public class InspectionControlDoc : XactDocContainer<InspectionSingleSettingContainerDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_CONTROL");
        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        internal static readonly XMLTag ATTR_EXCLUSIONS = XMLTagStrings.GetTag("exclusions");
        internal static readonly XMLTag ATTR_INCLUSIONS = XMLTagStrings.GetTag("inclusions");

        public InspectionControlDoc() : base(TAG_NAME) { }

        /// <summary>
        /// Only the name and the exclusions can be set. Inclusions has no setter and keeps whatever
        /// value the loaded element holds.
        /// </summary>
        public InspectionControlDoc([NotNull]string name, string exclusions):base(TAG_NAME)
        {
            Name = name;
            Exclusions = exclusions;
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public string Exclusions
        {
            get { return ReadString(ATTR_EXCLUSIONS); }
            set { Write(ATTR_EXCLUSIONS, value); }
        }

        public string Inclusions
        {
            get { return ReadString(ATTR_INCLUSIONS); }
        }

        public override string GetKey()
        {
            return Name;
        }
    }
}
