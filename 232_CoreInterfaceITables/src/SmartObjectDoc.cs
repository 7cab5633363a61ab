/*
 * Wraps an XML element tagged SMART_OBJECT and exposes three attributes on it, the exception type,
 * ID and message, each read and written through the base XactDoc helpers. Instances are built
 * empty with that tag, copied from a peer, or attached under a parent document with the same tag.
 */
namespace Core.Interface.ITables
{
    using Core.Sys;

    public class SmartObjectDoc : XactDoc
    {
        #region Fields

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SMART_OBJECT");
        private static readonly XMLTag ATTR_XN_EXCEPTION_MESSAGE = XMLTagStrings.GetTag("xnExceptionMsg");
        private static readonly XMLTag ATTR_XN_EXCEPTION_TYPE = XMLTagStrings.GetTag("xnExceptionType");
        private static readonly XMLTag ATTR_XN_EXCEPTION_ID = XMLTagStrings.GetTag("xnExceptionID");

        #endregion

        #region Constructor-Destructor

        public SmartObjectDoc()
            : base(TAG_ID)
        { }

        public SmartObjectDoc([NotNull] SmartObjectDoc peer)
            : base(peer)
        { }

        public SmartObjectDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Supplies the element tag the base class works with, the same one passed to the
        /// constructors.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public int XactNetExceptionType
        {
            get { return ReadInt(ATTR_XN_EXCEPTION_TYPE); }
            set { Write(ATTR_XN_EXCEPTION_TYPE, value); }
        }

        public int XactNetExceptionID
        {
            get { return ReadInt(ATTR_XN_EXCEPTION_ID); }
            set { Write(ATTR_XN_EXCEPTION_ID, value); }
        }

        public string XactNetExceptionMessage
        {
            get { return ReadString(ATTR_XN_EXCEPTION_MESSAGE); }
            set { Write(ATTR_XN_EXCEPTION_MESSAGE, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only forwards to the base copy, since this class adds no instance state beyond the
        /// attributes the base document already holds.
        /// </summary>
        public void Assign([NotNull] SmartObjectDoc peer)
        {
            base.Assign(peer);
        }

        #endregion
    }
}
