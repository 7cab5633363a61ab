using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Summary description for XVIwsItemsInfoDoc.
    /// </summary>
   [ ClassCertified( NoMonetaryCalculations = true )]
   public class XVIwsItemsInfoDoc : XVQuestionSectionItemsInfoDoc
   {
      // Default constructor
      public XVIwsItemsInfoDoc()
         : base(TAG_NAME)
      {
      }

      public XVIwsItemsInfoDoc([NotNull] XVIwsItemsInfoDoc peer)
         : base(peer)
      {
      }

      public XVIwsItemsInfoDoc([NotNull] XactDoc parent)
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
            return new XVIwsItemInfoDoc();
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_IWS_ITEMS_INFO");
    }
}
