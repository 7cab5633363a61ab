/*
 * Container for SINGLE_SIGN_ON_SETTINGS that holds SingleSignOnSettingDoc children; it can be
 * built empty, copied from a peer or attached beneath a parent document.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data.EnvironmentConfig
{
    public class SingleSignOnSettingsDoc : XactDocContainer<SingleSignOnSettingDoc>
    {
        private static readonly XMLTag TagId = XMLTagStrings.GetTag("SINGLE_SIGN_ON_SETTINGS");

        public SingleSignOnSettingsDoc() : base(TagId) { }
        public SingleSignOnSettingsDoc(SingleSignOnSettingsDoc peer) : base(peer) { }
        public SingleSignOnSettingsDoc(XactDoc parent) : base(parent, TagId) { }
    }
}
