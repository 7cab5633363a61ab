using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Summary description for XVFoundationItemInfoDoc.
    /// </summary>
   [ ClassCertified( NoMonetaryCalculations = true )]
   public class XVFoundationItemInfoDoc : XVQuestionSectionItemInfoDoc
   {
      // Default constructor
      public XVFoundationItemInfoDoc()
         : base(TAG_NAME)
      {
      }

      public XVFoundationItemInfoDoc([NotNull] XVFoundationItemInfoDoc peer)
         : base(peer)
      {
      }

      public XVFoundationItemInfoDoc([NotNull] XactDoc parent)
         : base(parent, TAG_NAME)
      {
      }
        /// <summary>
        /// Assigns internal data from peer
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] XVFoundationItemInfoDoc peer)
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

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FOUNDATION_ITEM_INFO");
    }
}
