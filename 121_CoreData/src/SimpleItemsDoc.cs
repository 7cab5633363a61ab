/*
 * Container of SimpleItemDoc children addressed by item name. Strings are wrapped in new child
 * documents and appended, and lookups by name go through the base Get.
 */
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// SimpleItemsDoc
    /// </summary>
    public class SimpleItemsDoc : XactDocContainer<SimpleItemDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SIMPLE_ITEMS");

        public SimpleItemsDoc() : base(TAG_NAME)
        {
        }

        public SimpleItemsDoc([NotNull] SimpleItemsDoc peer) : base(peer)
        {
        }

        public SimpleItemsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        /// <summary>
        /// Creates a fresh child with ItemName set to code and appends it. Duplicates are allowed
        /// here; AddUnique is the form that checks first.
        /// </summary>
        public void Add([NotNull] string code)
        {
            var task = new SimpleItemDoc();
            task.ItemName = code;

            Add(task);
        }

        public void Add([NotNull] SimpleItemDoc childDoc)
        {
            AppendChild(childDoc);
        }

        public bool AddUnique([NotNull] string task)
        {
            // Returns true only when the name was absent and has been appended; a name already
            // present leaves the container unchanged and returns false.
            if (!Exist(task))
            {
                Add(task);
                return true;
            }

            return false;
        }

        public void Remove(string itemName)
        {
            SimpleItemDoc doc;
            // Does nothing when no child has this name.
            if (Get(itemName, out doc))
            {
                Remove(doc);
            }
        }

        public bool Exist(string itemName)
        {
            SimpleItemDoc doc;
            if (Get(itemName, out doc))
            {
                return true;
            }

            return false;
        }

    }
}
