/*
 * Container element named FieldItems that holds FieldItemDoc entries. It can be built empty,
 * copied from a peer, or created as a child of a parent document; FieldDoc uses the last form with
 * itself as the parent.
 */
using Core.Sys;

namespace Core.Data
{
    public class FieldItemsDoc : XactDocContainer<FieldItemDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FieldItems");

        public FieldItemsDoc()
            : base(TAG_NAME)
        {
        }

        public FieldItemsDoc([NotNull] FieldItemsDoc peer)
            : base(peer)
        {
        }

        public FieldItemsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Tells the base container which tag its own element uses.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
