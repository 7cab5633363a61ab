/*
 * Keeps the ordered list of Day children under a Days element and treats each child's day string
 * as its lookup key. Lookups walk the children from first to last through GetFirst and GetNext,
 * and each step hands out a newly made TimerDayDoc wrapper, so Get, Exists, Remove and Insert all
 * share that linear scan. Insert places a new day next to an existing one, or at the front or end
 * when no anchor is found.
 */
using System.Collections;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    public class TimerDaysDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<TimerDayDoc>
    {
        /// <summary>
        /// Day abbreviations that callers store in a day's attribute; they are matched exactly, so
        /// "Thr" must be written as it stands here.
        /// </summary>
        public const string SUN = "Sun";
        public const string MON = "Mon";
        public const string TUE = "Tue";
        public const string WED = "Wed";
        public const string THR = "Thr";
        public const string FRI = "Fri";
        public const string SAT = "Sat";

        //
        // Public element tag.
        //
        public static readonly XMLTag TAG_DAYS = XMLTagStrings.GetTag("Days");

        //
        // Constructors.
        //

        public TimerDaysDoc()
            : base(TAG_DAYS)
        {
        }

        public TimerDaysDoc(TimerDaysDoc peer)
            : base(peer)
        {
        }

        public TimerDaysDoc(XactDoc parent)
            : base(parent, TAG_DAYS)
        {
        }

        //
        // Tag virtuals.
        //
        protected override XMLTag EleTag
        {
            get { return TAG_DAYS; }
        }

        //
        // Public methods.
        //
        public void Assign(TimerDaysDoc peer)
        {
            base.Assign(peer);
        }

        public void Add(TimerDayDoc dayDoc)
        {
            AppendChild(dayDoc);
        }

        /// <summary>
        /// With code "Wed" and insertBefore false, the match is found, GetNextChild moves matchDoc
        /// onto the following day, and the new doc goes before it, that is, right after "Wed"; if
        /// "Wed" is last, control falls through to AppendChild. With no match and insertBefore
        /// true, the new doc goes before the first child, or is appended when the list is empty.
        /// </summary>
        public void Insert(TimerDayDoc dayDoc, string code, bool insertBefore)
        {
            TimerDayDoc matchDoc;
            if (Get(code, out matchDoc))
            {
                if (insertBefore)
                {
                    AddChildBefore(matchDoc, dayDoc);
                    return;
                }
                // matchDoc is both the anchor and the target, so after this call it refers to the
                // next sibling rather than the match.
                if (GetNextChild(matchDoc, matchDoc))
                {
                    AddChildBefore(matchDoc, dayDoc);
                    return;
                }
            }
            else if (insertBefore && GetFirst(out matchDoc))
            {
                AddChildBefore(matchDoc, dayDoc);
                return;
            }
            AppendChild(dayDoc);
        }

        /// <summary>
        /// Only the first child carrying the code is removed; any later duplicates stay.
        /// </summary>
        public void Remove(string code)
        {
            TimerDayDoc doc;
            if (Get(code, out doc))
            {
                Remove(doc);
            }
        }

        public void Remove(TimerDayDoc doc)
        {
            RemoveChild(doc);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        public bool Exists(string day)
        {
            TimerDayDoc doc;
            return Get(day, out doc);
        }

        /// <summary>
        /// On a miss the loop ends when GetNext fails and sets doc to null, so callers get false
        /// together with a null doc, also for an empty list.
        /// </summary>
        public bool Get(string day, out TimerDayDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Day == day)
                        return true;
                } while (GetNext(ref doc));
            }
            return false;
        }

        public bool GetFirst(out TimerDayDoc doc)
        {
            // A new wrapper is made on every call, so two lookups of the same element return
            // different objects.
            TimerDayDoc tmpDoc = new TimerDayDoc();
            if (GetFirstChild(tmpDoc))
            {
                doc = tmpDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext(TimerDayDoc doc, out TimerDayDoc nextDoc)
        {
            TimerDayDoc tmpDoc = new TimerDayDoc();
            if (GetNextChild(doc, tmpDoc))
            {
                nextDoc = tmpDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        public bool GetNext(ref TimerDayDoc doc)
        {
            return GetNext(doc, out doc);
        }

        public bool GetPrev(TimerDayDoc doc, out TimerDayDoc prevDoc)
        {
            TimerDayDoc tmpDoc = new TimerDayDoc();
            if (GetPrevChild(doc, tmpDoc))
            {
                prevDoc = tmpDoc;
                return true;
            }
            prevDoc = null;
            return false;
        }

        public bool GetPrev(ref TimerDayDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        public int GetPosition(TimerDayDoc doc)
        {
            return GetChildPos(doc);
        }

        public int Count
        {
            get
            {
                return GetChildCount();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<TimerDayDoc>(this);
        }

        public TimerDayDoc this[int n]
        {
            get
            {
                TimerDayDoc doc = new TimerDayDoc();
                if (this.GetNthChild(n, doc))
                {
                    return doc;
                }
                // Null, not an exception, when GetNthChild finds no child at position n.
                return null;
            }
        }
    }
}
