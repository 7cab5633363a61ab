/*
 * A single Form element that records a required form's id and title as attributes, read and
 * written through the base class by the static tags.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class MandatoryXmlCustomFormRequiredFormDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Form");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_TITLE = XMLTagStrings.GetTag("title");

        /// <summary>
        /// This is the only constructor; unlike the container types there is no peer or parent
        /// constructor.
        /// </summary>
        public MandatoryXmlCustomFormRequiredFormDoc() : base(TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Id
        {
            get { return ReadString(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        public string Title
        {
            get { return ReadString(ATTR_TITLE); }
            set { Write(ATTR_TITLE, value); }
        }
    }
}
