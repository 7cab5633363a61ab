/*
 * Reads one SINGLE_SIGN_ON_SETTING element's id and the client IDs for desktop, iOS and Android.
 * There are no setters, so values come only from XML that has already been loaded.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data.EnvironmentConfig
{
    public class SingleSignOnSettingDoc : XactDocContained
    {
        private static readonly XMLTag TagId = XMLTagStrings.GetTag("SINGLE_SIGN_ON_SETTING");

        public SingleSignOnSettingDoc() : base(TagId) { }
        public SingleSignOnSettingDoc(SingleSignOnSettingDoc peer) : base(peer) { }

        private static readonly XMLTag AttrId = XMLTagStrings.GetTag("id");
        public string ID
        {
            get => this.ReadString(AttrId);
        }

        private static readonly XMLTag DesktopClientIdTag = XMLTagStrings.GetTag("desktopClientId");
        public string DesktopClientId
        {
            get => this.ReadString(DesktopClientIdTag);
        }

        /// <summary>
        /// The tag fields are out of order: the Android tag sits above IOSClientId and the iOS tag
        /// sits above AndroidClientId, so match each property to its tag by name.
        /// </summary>
        private static readonly XMLTag AndroidClientIdTag = XMLTagStrings.GetTag("androidClientId");
        public string IOSClientId
        {
            get => this.ReadString(IosClientIdTag);
        }

        private static readonly XMLTag IosClientIdTag = XMLTagStrings.GetTag("iosClientId");
        public string AndroidClientId
        {
            get => this.ReadString(AndroidClientIdTag);
        }
    }
}
