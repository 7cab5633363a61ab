/*
 * Holds an add-on line with rate, base and amount attributes plus an isMargin flag.
 * JobViewExportDoc creates one instance for each tag name, ADDON1 and ADDON2, as children of
 * itself.
 */
#region Using Directives
using Core.Sys;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVAddonDoc : JVRateBaseAmountDoc
    {
        /// <summary>
        /// Internal so the export document can pick which of the two element names each add-on
        /// instance gets.
        /// </summary>
        internal static readonly XMLTag TAG_NAME_ADDON1 = XMLTagStrings.GetTag("ADDON1");
        internal static readonly XMLTag TAG_NAME_ADDON2 = XMLTagStrings.GetTag("ADDON2");

        private static readonly XMLTag ATTR_IS_MARGIN = XMLTagStrings.GetTag("isMargin");

        public JVAddonDoc([NotNull] XactDoc parent, XMLTag tagName) : base(parent, tagName)
        {
        }

        public bool IsMargin
        {
            get
            {
                return ReadBool(ATTR_IS_MARGIN);
            }
            set
            {
                Write(ATTR_IS_MARGIN, value);
            }
        }
    }
}
