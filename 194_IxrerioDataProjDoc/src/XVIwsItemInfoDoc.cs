using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Summary description for XVIwsItemInfoDoc.
    /// </summary>
   [ ClassCertified( NoMonetaryCalculations = true )]
   public class XVIwsItemInfoDoc : XVQuestionSectionItemInfoDoc
   {
      // Default constructor
      public XVIwsItemInfoDoc()
         : base(TAG_NAME)
      {
      }
      
      public XVIwsItemInfoDoc([NotNull] XVIwsItemInfoDoc peer)
         : base(peer)
      {
      }

      public XVIwsItemInfoDoc([NotNull] XactDoc parent)
         : base(parent, TAG_NAME)
      {
      }
        /// <summary>
        /// Assigns internal data from peer
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] XVIwsItemInfoDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// A virtual function to return tag name of the object's
        /// element. This value must match the xml spec docs.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_IWS_ITEM_INFO");
    }
}
