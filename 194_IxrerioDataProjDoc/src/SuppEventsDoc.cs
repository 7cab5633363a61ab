/*
 * Top-level supplemental-events element that owns four division containers. Each division is
 * created on first access as a child of this element and is cached in a field. GetSptDivDoc maps
 * the keys "L", "M", "E" and "H" to a division. The per-division Add, Get, Find and existence
 * checks route through that mapping, and for any other key they return false or do nothing.
 * NextAvailID is one above the highest ID across all four divisions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public class SuppEventsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<SuppEventDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUPP_EVENTS");

        public SuppEventsDoc() : base(TAG_NAME) { }
        public SuppEventsDoc(SuppEventsDoc peer) : base(peer) { }
        public SuppEventsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Caches for the lazily created divisions. DestroySubElements nulls them, so the next
        /// getter builds a new wrapper.
        /// </summary>
        private MatSuppEventsDoc _matSuppEvents;
        private EquSuppEventsDoc _equSuppEvents;
        private ContractorLabSuppEventsDoc _contractorLabSuppEvents;
        private HomeownerLabSuppEventsDoc _homeownerLabSuppEvents;

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public MatSuppEventsDoc MatSuppEvents
        {
            [SchemaMethod(SchemaType = SchemaType.Element,Recurrance=Recurrance.ZeroToOne,RequiresReview=true)]
            get 
            {
                if (_matSuppEvents == null)
                {
                    _matSuppEvents = new MatSuppEventsDoc(this);
                }
                return (_matSuppEvents); 
            }
            // Each division setter copies value into the cached or newly created division through
            // Assign. It does not replace the cached object, so references from earlier gets stay
            // on the live child.
            set { MatSuppEvents.Assign(value); }
        }
        public EquSuppEventsDoc EquSuppEvents
        {
            [SchemaMethod(SchemaType = SchemaType.Element,Recurrance=Recurrance.ZeroToOne,RequiresReview=true)]
            get 
            {
                if (_equSuppEvents == null)
                {
                    _equSuppEvents = new EquSuppEventsDoc(this);
                }
                return (_equSuppEvents); 
            }
            set { EquSuppEvents.Assign(value); }
        }
        public ContractorLabSuppEventsDoc ContractorLabSuppEvents
        {
            [SchemaMethod(SchemaType = SchemaType.Element,Recurrance=Recurrance.ZeroToOne,RequiresReview=true)]
            get 
            {
                if (_contractorLabSuppEvents == null)
                {
                    _contractorLabSuppEvents = new ContractorLabSuppEventsDoc(this);
                }
                return (_contractorLabSuppEvents); 
            }
            set { ContractorLabSuppEvents.Assign(value); }
        }
        public HomeownerLabSuppEventsDoc HomeownerLabSuppEvents
        {
            [SchemaMethod(SchemaType = SchemaType.Element,Recurrance=Recurrance.ZeroToOne,RequiresReview=true)]
            get
            {
                if (_homeownerLabSuppEvents == null)
                {
                    _homeownerLabSuppEvents = new HomeownerLabSuppEventsDoc(this);
                }
                return (_homeownerLabSuppEvents);
            }
            set { HomeownerLabSuppEvents.Assign(value); }
        }
        public int NextAvailID
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get
            {
                // Example: highest IDs of 3 in L, 7 in M, 0 in E and 5 in H give 8, and with no
                // events anywhere the result is 1. The checked block throws OverflowException if
                // the maximum is int.MaxValue. Reading this property creates any division not yet
                // accessed.
                return checked(Math.Max(Math.Max(ContractorLabSuppEvents.HighestID, MatSuppEvents.HighestID), Math.Max(EquSuppEvents.HighestID, HomeownerLabSuppEvents.HighestID)) + 1);
            }
        }
        public void Assign(SuppEventsDoc peer) { base.Assign(peer); }

        protected override void DestroySubElements()
        {
            _matSuppEvents = null;
            _equSuppEvents = null;
            _contractorLabSuppEvents = null;
            _homeownerLabSuppEvents = null;
        }
        /// <summary>
        /// "L" maps to ContractorLabSuppEvents, "M" to MatSuppEvents, "E" to EquSuppEvents and "H"
        /// to HomeownerLabSuppEvents. The comparison is case-sensitive, and any other key,
        /// including null, gives null.
        /// </summary>
        public SuppEventDivDoc GetSptDivDoc(string div)
        {
            if (div == "L")
            {
                return (ContractorLabSuppEvents);
            }
            else if (div == "M")
            {
                return (MatSuppEvents);
            }
            else if (div == "E")
            {
                return (EquSuppEvents);
            }
            else if (div == "H")
            {
                return (HomeownerLabSuppEvents);
            }
            return (null);
        }
        public bool Get(int id, out SuppEventDoc suppEvent)
        {
            // The number is appended to SuppEventDoc.IDPrefix, so 12 becomes the prefix followed
            // by "12". That string is what GetDocFromID searches for.
            string defID = SuppEventDoc.IDPrefix + id;

            // A wrapper is handed out even on failure, so callers must test the return value
            // rather than checking suppEvent for null.
            suppEvent = new SuppEventDoc();
            return GetDocFromID(defID, suppEvent);
        }
        public bool Get(string div, string code, out SuppEventDoc suppEvent)
        {
            SuppEventDivDoc suppEventDivDoc = GetSptDivDoc(div);

            if (suppEventDivDoc != null)
                return suppEventDivDoc.GetFromCode(code, out suppEvent);

            suppEvent = null;
            return (false);
        }
        public bool Find(string div, SuppEventDoc suppEvent, out int id)
        {
            id = 0;
            SuppEventDivDoc suppEventDivDoc = GetSptDivDoc(div);
            // An unknown key returns false and leaves id at 0 without searching.
            return (suppEventDivDoc != null && suppEventDivDoc.Find(suppEvent, out id));
        }
        public bool Find(SuppEventDoc suppEvent, out int id)
        {
            // Divisions are searched in the order L, M, E, H, and the first match wins. Each
            // failed call resets id to 0, so a miss everywhere leaves 0.
            if (Find("L", suppEvent, out id) || Find("M", suppEvent, out id)
                || Find("E", suppEvent, out id) || Find("H", suppEvent, out id))
            {
                return true;
            }
            return false;
        }
        public bool AtLeastOneExistsForType(string div)
        {
            SuppEventDivDoc suppEventDivDoc = GetSptDivDoc(div);
            return suppEventDivDoc != null && suppEventDivDoc.HasChildren();
        }
        /// <summary>
        /// An unknown key is ignored, and the event is not stored.
        /// </summary>
        public void Add(string div, SuppEventDoc doc)
        {
            SuppEventDivDoc suppEventDivDoc = GetSptDivDoc(div);
            if (suppEventDivDoc != null)
            {
                suppEventDivDoc.Add(doc);
            }
        }
        public bool Remove(int id)
        {
            SuppEventDoc doc;
            if (Get(id, out doc))
            {
                SuppEventDivDoc suppEventDivDoc;
                // The owning division is taken from the event's parent. True is returned whenever
                // the ID was found, even if no parent division is obtained and nothing is removed.
                if (doc.GetParent(out suppEventDivDoc))
                {
                    suppEventDivDoc.Remove(doc);
                }
                return (true);
            }
            return (false);
        }
        /// <summary>
        /// Clears all four divisions, creating any that had not been accessed yet.
        /// </summary>
        public void RemoveAll()
        {
            ContractorLabSuppEvents.RemoveAll();
            MatSuppEvents.RemoveAll();
            EquSuppEvents.RemoveAll();
            HomeownerLabSuppEvents.RemoveAll();
        }
        /// <summary>
        /// Binds a fresh SuppEventDoc to the first child of this element as GetFirstChild reports
        /// it, and yields null when there is none.
        /// </summary>
        public bool GetFirst(out SuppEventDoc doc)
        {
            SuppEventDoc d = new SuppEventDoc(0);
            if (GetFirstChild(d))
            {
                doc = d;
                return true;
            }
            doc = null;
            return false;
        }
        public bool GetNext(SuppEventDoc doc, out SuppEventDoc nextDoc)
        {
            SuppEventDoc d = new SuppEventDoc(0);
            if (GetNextChild(doc, d))
            {
                nextDoc = d;
                return true;
            }
            nextDoc = null;
            return false;
        }
        public bool GetNext(ref SuppEventDoc doc)
        {
            return (GetNext(doc, out doc));
        }
        public bool GetPrev(SuppEventDoc doc, out SuppEventDoc prevDoc)
        {
            SuppEventDoc d = new SuppEventDoc(0);
            if (GetPrevChild(doc, d))
            {
                prevDoc = d;
                return true;
            }
            prevDoc = null;
            return false;
        }
        /// <summary>
        /// Enumeration is handed to XactDocGetFirstNextEnumerator over this document, and foreach
        /// sees the items as object through the non-generic IEnumerable.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return (new XactDocGetFirstNextEnumerator<SuppEventDoc>(this));
        }
        public SuppEventDoc this[int n]
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get
            {
                // Returns null when GetNthChild finds no child at position n, so an index out of
                // range does not throw here.
                SuppEventDoc d = new SuppEventDoc();
				if (GetNthChild(n, d))
				{
					return d ;
				}
				return null ;
            }
        }
    }
}
