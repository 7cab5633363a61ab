/*
 * Holds the ENVIRONMENTS list element as a container of EnvironmentDoc children, attached to the
 * parent document passed in, which RegionDoc supplies.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public class EnvironmentsDoc : XactDocContainer<EnvironmentDoc>
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ENVIRONMENTS");

        public EnvironmentsDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }
    }
}
