/*
 * One named item stored as an XML element with a single "item" attribute. GetKey returns that
 * name, so the item is identified by its text.
 */
using Core.Sys;

namespace Core.Data
{

    /// <summary>
    /// SimpleItemDoc
    /// </summary>
    public class SimpleItemDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SIMPLE_ITEM");
        internal static readonly XMLTag ATTR_ITEM_NAME = XMLTagStrings.GetTag("item");

        public SimpleItemDoc() : base(TAG_NAME)
        {
        }

        public SimpleItemDoc([NotNull] SimpleItemDoc peer) : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        [NotNull]
        public string ItemName
        {
            get
            {
                return ReadString(ATTR_ITEM_NAME);
            }

            set
            {
                Write(ATTR_ITEM_NAME, value);
            }
        }

        public void Assign([NotNull] SimpleItemDoc peer)
        {
            // The XactDoc cast routes the call to the base Assign overload, so this method does
            // not call itself.
            Assign((XactDoc)peer);
        }

        /// <summary>
        /// Keys the item by ItemName, so two items with the same name share a key.
        /// </summary>
        public override string GetKey()
        {
            return ItemName;
        }
    }
}
