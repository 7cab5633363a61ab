/*
 * Represents a SINGLE_SIGN_ON_SETTING element. It declares tags for an id and for desktop, Android
 * and iOS client id attributes, and passes its element tag to the base constructor.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public class SingleSignOnSettingDoc : XactDocContained
    {
        private static readonly XMLTag TagId = XMLTagStrings.GetTag("SINGLE_SIGN_ON_SETTING");
        private static readonly XMLTag AttrId = XMLTagStrings.GetTag("id");
        private static readonly XMLTag DesktopClientIdTag = XMLTagStrings.GetTag("desktopClientId");
        private static readonly XMLTag AndroidClientIdTag = XMLTagStrings.GetTag("androidClientId");
        private static readonly XMLTag IosClientIdTag = XMLTagStrings.GetTag("iosClientId");

        public SingleSignOnSettingDoc()
            : base(TagId)
        {
        }
    }
}
