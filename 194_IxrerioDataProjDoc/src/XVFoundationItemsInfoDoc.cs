using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Summary description for XVFoundationItemsInfoDoc.
    /// </summary>
   [ ClassCertified( NoMonetaryCalculations = true )]
   public class XVFoundationItemsInfoDoc : XVQuestionSectionItemsInfoDoc
   {
      // Default constructor
      public XVFoundationItemsInfoDoc()
         : base(TAG_NAME)
      {
      }

      public XVFoundationItemsInfoDoc([NotNull] XVFoundationItemsInfoDoc peer)
         : base(peer)
      {
      }

      public XVFoundationItemsInfoDoc([NotNull] XactDoc parent)
         : base(parent, TAG_NAME)
      {
      }

        /// <summary>
        /// A virtual function to return tag name of the object's
        /// element. This value must match the xml spec docs.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Gives the base collection searches a cursor that matches this collection's items.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            return new XVFoundationItemInfoDoc();
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FOUNDATION_ITEMS_INFO");
    }
}
