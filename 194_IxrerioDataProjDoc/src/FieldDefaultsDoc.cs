/*
 * Holds the FieldDefaultDoc entries for one vendor and finds them by path with a linear walk from
 * GetFirst through GetNext, counting positions. GetFieldDefault and HasDefault build on that
 * index, and SetFieldDefault adds a new entry or updates the existing one.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    public class FieldDefaultsDoc : XactDocContainer < FieldDefaultDoc >
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FIELD_DEFAULTS");

        #region construction and destruction

        public FieldDefaultsDoc()
            : base(TAG_NAME)
        {
        }

        public FieldDefaultsDoc([Core.Sys.NoRes.NotNull]FieldDefaultsDoc peer)
            : base(peer)
        {
        }

        public FieldDefaultsDoc([Core.Sys.NoRes.NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion construction and destruction

        #region XactDoc implementation

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #endregion XactDoc implementation

        #region query
        // returns false if doesn't exist. iff true, fieldDefaultDoc will != null
        public bool GetFieldDefault(string path, out FieldDefaultDoc defaultDoc)
        {
            // FieldDefaultIndex returns -1 when no entry matches; the Count check keeps the
            // indexer from being called with a position past the end.
            int defaultIndex = FieldDefaultIndex(path);
            defaultDoc = null;
            if (defaultIndex == -1 || defaultIndex >= Count)
            {
                return false;
            }
            else
            {
                defaultDoc = this[defaultIndex];
                return true;
            }
        }

        public int FieldDefaultIndex(string path)
        {
            FieldDefaultDoc fieldDoc;
            int listIndex = 0;
            if (GetFirst(out fieldDoc))
            {
                do
                {
                    // Paths are compared with exact string equality, and with duplicate paths the
                    // first match wins; for example a match at the third entry returns 2.
                    if (fieldDoc.Path == path)
                    {
                        return listIndex;
                    }
                    ++listIndex;
                } while (this.GetNext(ref fieldDoc));
            }
            return -1;
        }

        public bool HasDefault(string path)
        {
            return FieldDefaultIndex(path) == -1 ? false : true;
        }
        #endregion query

        public void SetFieldDefault(string path, string value, bool isContact)
        {
            // The new document is built before the lookup but is only used when the path is
            // missing.
            var doc = new FieldDefaultDoc {Path = path, Default = value, IsContact = isContact};
            int defaultIndex = FieldDefaultIndex(path);

            if (defaultIndex == -1)
            {
                Add(doc);
            }
            else
            {
                // For an existing path only the string default changes; its IsContact flag keeps
                // its old value.
                this[defaultIndex].Default = value;
            }
        }
    }
}
