/*
 * Wraps one XV_BALCONY_BUILT_IN_BENCH element holding a description, a tag and a numeric value,
 * each read and written as an attribute through the base helpers.
 * XVBalconiesDoc.GetBuiltInBenchTotal matches these items by Tag and adds up their Value.
 */
#region Using Directives

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

#endregion Using Directives

namespace Ixrerio.Data.XV.XVDocs
{
    /// <summary>
    /// Derives from XactDocContained. Unlike the other wrappers shown here, it has no constructor
    /// that takes a parent, so it is created either detached or from a peer.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconyBuiltInBenchDoc : XactDocContained
    {
        #region Constructors

        public XVBalconyBuiltInBenchDoc()
            : base(TAG_NAME)
        {
        }

        public XVBalconyBuiltInBenchDoc(XVBalconyBuiltInBenchDoc peer)
            : base(peer)
        {
        }

        #endregion Constructors

        #region Methods

        public void Assign(XVBalconyBuiltInBenchDoc peer)
        {
            base.Assign(peer);
        }

        #endregion Methods

        #region Properties

        public string Desc
        {
            get
            {
                return ReadString(ATTR_DESC);
            }
            set
            {
                Write(ATTR_DESC, value);
            }
        }

        /// <summary>
        /// Compared with == in GetBuiltInBenchTotal, so the exact text, including case, decides
        /// whether a bench is counted.
        /// </summary>
        public string Tag
        {
            get
            {
                return ReadString(ATTR_TAG);
            }
            set
            {
                Write(ATTR_TAG, value);
            }
        }

        /// <summary>
        /// Summed as a double by XVBalconiesDoc; this class stores and returns it unchanged.
        /// </summary>
        public double Value
        {
            get
            {
                return ReadDouble(ATTR_VALUE);
            }
            set
            {
                Write(ATTR_VALUE, value);
            }
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        #endregion Properties

        #region Data Members

        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONY_BUILT_IN_BENCH");

        static private readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        static private readonly XMLTag ATTR_TAG = XMLTagStrings.GetTag("tag");
        static private readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

        #endregion Data Members
    }
}
