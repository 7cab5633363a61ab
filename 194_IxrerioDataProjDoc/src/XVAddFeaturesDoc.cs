using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// XVAddFeaturesDoc is a container for Additinoal Sketch features
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAddFeaturesDoc : XactDocContainer<XVAddFeatureDoc>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public XVAddFeaturesDoc()
            : base( TAG_NAME )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">the doc to clone</param>
        public XVAddFeaturesDoc(XVAddFeaturesDoc peer)
            : base( peer )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent Doc</param>
        public XVAddFeaturesDoc(XactDoc parent)
			: base( parent, TAG_NAME )
        {
        }

        // Getting the element tag from the attributes
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        // Constants
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ADD_FEATURES");

        /// <summary>
        /// Assign
        /// </summary>
        /// <param name="peer"></param>
        public void Assign(XVAddFeaturesDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Get the Nth item.
        /// </summary>
        /// <param name="nth">The Nth item</param>
        /// <param name="doc">Out: A copy of doc</param>
        /// <returns>True if the doc was found, otherwise false</returns>
        public bool Get(int nth, ref XVAddFeatureDoc doc)
        {
            // doc must already be created by the caller, because the base fills that instance
            // instead of making a new one. The ref keyword does not replace it.
            return base.GetNthChild(nth, doc);
        }

    }
}
