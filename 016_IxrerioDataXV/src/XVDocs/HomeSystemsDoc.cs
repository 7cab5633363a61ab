/*
 * Wraps the XV_AS_BUILT_HOME_SYSTEMS element and exposes four replacement-item lists for heating,
 * air conditioning, specialty systems and fireplaces. Each property creates its child wrapper on
 * first access from this document and the list's tag, then caches it in a field until
 * DestroySubElements clears it. Unlike the other as-built documents here, it has no notes
 * attribute.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class HomeSystemsDoc : XactDoc
    {
        /// <summary>Home Systems doc tag name</summary>       
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_HOME_SYSTEMS");
        /// <summary>
        /// One tag per list, each used by exactly one property below.
        /// </summary>
        private static readonly XMLTag ATTR_HT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_HT_ITEMS");
        private static readonly XMLTag ATTR_AC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_AC_ITEMS");
        private static readonly XMLTag ATTR_SS_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_SS_ITEMS");
        private static readonly XMLTag ATTR_FPL_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_FPL_ITEMS");

        #region Fields
        /// <summary>
        /// Null until the matching property is first read. Copies start with empty caches too,
        /// since the copy constructor sets none of these fields.
        /// </summary>
        private XVReplItemsDoc _heatingItemsDoc = null;
        private XVReplItemsDoc _airConditioningItemsDoc = null;
        private XVReplItemsDoc _specialtySystemsItemsDoc = null;
        private XVReplItemsDoc _fireplaceItemsDoc = null;
        #endregion

        #region Constructors
        /// <summary>CTor</summary>
        public HomeSystemsDoc() : base(TAG_NAME) { }
        /// <summary>Copy CTor</summary>
        public HomeSystemsDoc(HomeSystemsDoc peer) : base(peer) { }
        /// <summary>Create an HomeSystemsDoc object within a parent</summary>
        /// <param name="parent">[in] parent Element</param>
        public HomeSystemsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Assign Method
        /// </summary>
        public void Assign(HomeSystemsDoc peer)
        {
            // This class has no state beyond the caches, so copying is left to the base.
            base.Assign(peer);
        }
        #endregion

        #region Destructors
        /// <summary>Destroy any sub-elements</summary>
        protected override void DestroySubElements()
        {
            // After this call, each property builds a new wrapper on its next read.
            _heatingItemsDoc = null;
            _airConditioningItemsDoc = null;
            _specialtySystemsItemsDoc = null;
            _fireplaceItemsDoc = null;
        }
        #endregion

        #region Properties
        #region Accessor functions
        /// <summary>
        /// Builds the wrapper bound to ATTR_HT_ITEMS once and returns the cached instance
        /// afterwards; the three properties below work the same way.
        /// </summary>
        public XVReplItemsDoc HeatingItemsDoc
        {
            get
            {
                if (_heatingItemsDoc == null)
                    _heatingItemsDoc = new XVReplItemsDoc(this, ATTR_HT_ITEMS);
                return _heatingItemsDoc;
            }
        }
        public XVReplItemsDoc AirConditioningItemsDoc
        {
            get
            {
                if (_airConditioningItemsDoc == null)
                    _airConditioningItemsDoc = new XVReplItemsDoc(this, ATTR_AC_ITEMS);
                return _airConditioningItemsDoc;
            }
        }
        public XVReplItemsDoc SpecialtySystemsItemsDoc
        {
            get
            {
                if (_specialtySystemsItemsDoc == null)
                    _specialtySystemsItemsDoc = new XVReplItemsDoc(this, ATTR_SS_ITEMS);
                return _specialtySystemsItemsDoc;
            }
        }
        public XVReplItemsDoc FireplaceItemsDoc
        {
            get
            {
                if (_fireplaceItemsDoc == null)
                    _fireplaceItemsDoc = new XVReplItemsDoc(this, ATTR_FPL_ITEMS);
                return _fireplaceItemsDoc;
            }
        }
        #endregion
        #endregion

        #region XactEleObj Members
        /// <summary>
        /// Returns the same tag the constructors use, so the element name and the reported tag
        /// agree.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        #endregion
    }
}
