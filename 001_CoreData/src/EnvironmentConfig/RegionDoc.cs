/*
 * Represents a REGION element identified by its id attribute, which GetKey returns, and gives
 * access to its ENVIRONMENTS child list. That list wrapper is created on first access and cached;
 * DestroySubElements clears the cache so a later access builds a fresh EnvironmentsDoc.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public class RegionDoc : XactDocContained
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("REGION");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

        EnvironmentsDoc _environments;

        public RegionDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public string ID
        {
            get { return ReadString(ATTR_ID); }
        }

        public EnvironmentsDoc Environments
        {
            get
            {
                // Created with this region as parent so the list attaches under the REGION
                // element.
                if (_environments == null)
                    _environments = new EnvironmentsDoc(this);

                return _environments;
            }
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _environments = null;
        }

        public override string GetKey()
        {
            return ID;
        }
    }
}
