/*
 * Keeps per-culture text entries as child elements under a LANGUAGES element. MultLangTextDoc
 * adds, inserts, removes and looks up entries by culture, using only the base class's child
 * operations. Lookup walks the siblings with GetFirst and GetNext, and each of these hands the
 * base class a fresh LangTextDoc to bind to the child it finds. LangTextDoc is one entry, with its
 * culture and text stored as attributes.
 */
using Core.Sys;
using Jalterel.Core.Project.SystemDoc;

namespace Ixrerio.Data.SystemDoc
{
    public class MultLangTextDoc : XactDoc, IMultLangTextDoc
    {                    
        public void Assign(MultLangTextDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Appends at the end without checking whether the culture is already present, so
        /// duplicates can exist; Get then returns the first of them.
        /// </summary>
        public void Add(LangTextDoc langTextDoc)
        {
            AppendChild(langTextDoc);
        }

        /// <summary>
        /// Places the entry next to the first entry whose culture matches, either before it or
        /// after it. With entries en, fr, de, Insert(x, "fr", false) gives en, fr, x, de. If no
        /// entry matches, insertBefore puts the new entry first; otherwise it is appended.
        /// </summary>
        public void Insert(LangTextDoc langTextDoc, string culture, bool insertBefore)
        {
            if (Get(culture, out var existingAppLangDoc))
            {
                if (insertBefore)
                {
                    AddChildBefore(existingAppLangDoc, langTextDoc);                                  
                }
                else if (GetNextChild(existingAppLangDoc, existingAppLangDoc))
                {
                    // GetNextChild above moved existingAppLangDoc onto the following sibling, so
                    // adding before that sibling puts the entry just after the match.
                    AddChildBefore(existingAppLangDoc, langTextDoc);
                }
                else
                {
                    // The match is the last entry, so appending places the new entry right after
                    // it.
                    AppendChild(langTextDoc);
                }
            }
            else if (insertBefore && GetFirst(out existingAppLangDoc))
            {
                AddChildBefore(existingAppLangDoc, langTextDoc);
            }
            else
            {
                AppendChild(langTextDoc);
            }
        }

        /// <summary>
        /// Removes only the first entry whose culture matches and does nothing when none matches.
        /// </summary>
        public void Remove(string culture)
        {
            if (Get(culture, out var doc))
                Remove(doc);
        }

        public void Remove(LangTextDoc doc)
        {
            RemoveChild(doc, null);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Scans in child order and compares cultures ignoring case under the current culture, so
        /// "EN-us" finds "en-US". With no match, GetNext has set doc to null by the end of the
        /// loop, and false is returned.
        /// </summary>
        public bool Get(string culture, out LangTextDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (string.Compare(doc.Culture, culture, System.StringComparison.CurrentCultureIgnoreCase) == 0)
                        return true;
                } while (GetNext(ref doc));
            }

            return false;
        }

        /// <summary>
        /// A new LangTextDoc is passed for the base class to bind to the first child; doc is null
        /// when there are no children.
        /// </summary>
        public bool GetFirst(out LangTextDoc doc)
        {
            var newDoc = new LangTextDoc();
            if (GetFirstChild(newDoc))
            {
                doc = newDoc;
                return true;
            }

            doc = null;
            return false;
        }

        public bool GetNext(LangTextDoc doc, out LangTextDoc nextDoc)
        {
            var newDoc = new LangTextDoc();
            if (GetNextChild(doc, newDoc))
            {
                nextDoc = newDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Overwrites the caller's variable with the next entry, or with null at the end, which
        /// fits do-while loops such as the one in Get.
        /// </summary>
        public bool GetNext(ref LangTextDoc doc)
        {
            return GetNext(doc, out doc);
        }

        public bool GetPrev(LangTextDoc doc, out LangTextDoc prevDoc)
        {
            var newDoc = new LangTextDoc();
            if (GetPrevChild(doc, newDoc))
            {
                prevDoc = newDoc;
                return true;
            }

            prevDoc = null;
            return false;
        }

        public bool GetPrev(ref LangTextDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        public int GetPosition(LangTextDoc doc)
        {
            return GetChildPos(doc);
        }

        public int Count
        {
            get { return GetChildCount(); }
        }

        public MultLangTextDoc()
            : base(TAG_ID)
        {
        }

        public MultLangTextDoc(MultLangTextDoc peer)
            : base(peer)
        {
        }

        public MultLangTextDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGES");
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangTextDoc : XactDoc
    {
        /// <summary>
        /// This attribute is the key that Get and Insert match on.
        /// </summary>
        public string Culture
        {
            get { return ReadString(ATTR_CULTURE); }
            set { Write(ATTR_CULTURE, value); }
        }

        public string Text
        {
            get { return ReadString(ATTR_TEXT); }
            set { Write(ATTR_TEXT, value); }
        }

        public void Assign(LangTextDoc peer)
        {
            base.Assign(peer);
        }

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE_TEXT");

        private static readonly XMLTag ATTR_CULTURE = XMLTagStrings.GetTag("culture");
        private static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("text");

        public LangTextDoc() : base(TAG_ID)
        {
        }

        public LangTextDoc(LangTextDoc peer) : base(peer)
        {
        }

        public LangTextDoc(XactDoc parent) : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }
    }
}
