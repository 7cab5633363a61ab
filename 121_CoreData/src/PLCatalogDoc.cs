/*
 * Models a three-level catalog as nested tagged documents: a PL_CATALOG root holds COUNTRIES, each
 * COUNTRY holds STATES, and each STATE holds CITIES. Every entry carries a code and a desc
 * attribute. Each list class works on the children of its own element. Lookups walk those children
 * with GetFirst and GetNext, fill a fresh wrapper for each step, and match on Code with exact
 * string equality. A parent creates its child list wrapper lazily on first access and clears the
 * cached wrapper in DestroySubElements. Setting a list property copies the given list's content
 * into the bound wrapper through Assign; it never swaps the reference.
 */
using System;
using System.Collections;
using Core.Sys;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Core.Data
{
 ////////////////////////////////////////////////////////////////////////////////
    // PLCatalogCityDoc
    public class PLCatalogCityDoc: XactDoc
    {
        /// <summary>
        /// Element tag for one city entry, used by EleTag and by the parameterless and parent
        /// constructors. The code and desc attributes hold its key and its display text.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CITY");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

        /// <summary>
        /// The list classes build a city with this parameterless form as an empty wrapper, then ask
        /// the base to load a child element into it.
        /// </summary>
        public PLCatalogCityDoc()                       : base(TAG_ID)          { }
        public PLCatalogCityDoc(PLCatalogCityDoc peer)  : base(peer)            { }
        public PLCatalogCityDoc(XactDoc parent)         : base(parent, TAG_ID)  { }
        protected override XMLTag EleTag                    { get { return TAG_ID; } }
        [NotNull]
        public string Code
        {
            // Code is the key that PLCatalogCitiesDoc.Get, Insert and Remove compare with string
            // ==. That makes matching exact and case-sensitive, so "ab" does not find "AB".
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        [NotNull]
        public string Description
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        #region Assign
        /// <summary>
        /// Forwards to the base Assign, narrowing the accepted argument to another city.
        /// </summary>
        public void Assign(PLCatalogCityDoc peer) { base.Assign(peer); }
        #endregion

    } // PLCatalogCityDoc


    ////////////////////////////////////////////////////////////////////////////////
    // PLCatalogCitiesDoc
    public class PLCatalogCitiesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PLCatalogCityDoc>
    {
        /// <summary>
        /// Tag of the element whose children are the city entries. Each child is read through a new
        /// PLCatalogCityDoc wrapper.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CITIES");

        public PLCatalogCitiesDoc()                       : base(TAG_ID)        { }
        public PLCatalogCitiesDoc(PLCatalogCitiesDoc peer): base(peer)          { }
        public PLCatalogCitiesDoc(XactDoc parent)         : base(parent, TAG_ID){ }
        protected override XMLTag EleTag                  { get { return TAG_ID; } }

        #region Assign
        public void Assign(PLCatalogCitiesDoc peer) { base.Assign(peer); }
        #endregion

        #region Touching
        /// <summary>
        /// Always appends at the end and does not look for an existing entry with the same Code.
        /// Duplicate codes can therefore exist, and Get then only ever reaches the first of them.
        /// </summary>
        public void Add(PLCatalogCityDoc cityDoc)           { AppendChild(cityDoc); }

        /// <summary>
        /// Works the same way as the Insert of the other lists: it places the item next to the
        /// entry with that code, and appends at the end when there is no following sibling. With
        /// no match it puts the item first when insertBefore is set, and appends it otherwise.
        /// </summary>
        public void Insert(PLCatalogCityDoc cityDoc, string code, bool insertBefore)
        {
            PLCatalogCityDoc   cur;
            // Example with codes A, B, C. Insert(x, "B", false) ends as A B x C; Insert(x, "C",
            // false) appends after C; Insert(x, "Z", true) puts x before A; Insert(x, "Z", false)
            // appends after C.
            if (Get(code, out cur))
            {
                if (insertBefore)
                {
                    AddChildBefore(cur, cityDoc);
                    return;
                }
                // Otherwise, find the next element
                if (GetNextChild(cur, cur))
                {
                    // At this point cur has been refilled with the sibling after the match.
                    // Inserting before that sibling therefore lands the new city directly after
                    // the matched one.
                    AddChildBefore(cur, cityDoc);
                    return;
                }
            }
            // New element, add it first
            else if (insertBefore && GetFirst(out cur))
            {
                AddChildBefore(cur, cityDoc);
                return;
            }

            // Add to the end
            AppendChild(cityDoc);
        }
        #endregion
        #region Remove
        /// <summary>
        /// Removes only the first city whose Code equals code. With no match nothing changes, and
        /// later entries with the same code stay in place.
        /// </summary>
        public void Remove(string code)
        {
            PLCatalogCityDoc   cur;
            if (Get(code, out cur))
            {
                Remove(cur);
            }
        } // Remove

        public void Remove(PLCatalogCityDoc doc)
        {
            RemoveChild(doc);
        } // Remove

        public void RemoveAll()
        {
            RemoveAllChildren();
        } // Remove
        #endregion

        #region Getting
        /// <summary>
        /// Linear scan from the first child that returns true with doc set to the first Code match.
        /// When nothing matches, doc ends as null, because GetFirst and GetNext both set their
        /// output to null once they run out of children.
        /// </summary>
        public bool Get(string code, out PLCatalogCityDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Code == code)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }

            return false;
        } // Get

        public bool GetFirst(out PLCatalogCityDoc doc)
        {
            // Creates a new wrapper on every call, so each successful result is a distinct object.
            PLCatalogCityDoc   childDoc = new PLCatalogCityDoc();
            if (GetFirstChild(childDoc))
            {
                doc = childDoc;
                return true;
            }
            doc = null;
            return false;
        } // GetFirst

        public bool GetNext(PLCatalogCityDoc doc, out PLCatalogCityDoc nextDoc)
        {
            PLCatalogCityDoc childDoc = new PLCatalogCityDoc();
            if (GetNextChild(doc, childDoc))
            {
                nextDoc = childDoc;
                return true;
            }
            nextDoc = null;
            return false;
        } // GetNext
        /// <summary>
        /// Advances doc in place. The current reference is passed by value as the anchor before the
        /// out parameter overwrites the variable. At the last entry doc becomes null and false is
        /// returned, which is what ends the do/while loop in Get.
        /// </summary>
        public bool GetNext(ref PLCatalogCityDoc doc)
        {
            return GetNext(doc, out doc);
        } // GetNext

        public bool GetPrev(PLCatalogCityDoc doc, out PLCatalogCityDoc prevDoc)
        {
            PLCatalogCityDoc childDoc = new PLCatalogCityDoc();
            if (GetPrevChild(doc, childDoc))
            {
                prevDoc = childDoc;
                return true;
            }
            prevDoc = null;
            return false;
        } // GetPrev

        /// <summary>
        /// Steps doc backwards the same way; before the first entry it becomes null and false is
        /// returned.
        /// </summary>
        public bool GetPrev(ref PLCatalogCityDoc doc)
        {
            return GetPrev(doc, out doc);
        } // GetPrev

        public int GetPosition(PLCatalogCityDoc doc)
        {
            return GetChildPos(doc);
        } // GetPosition

        /// <summary>
        /// Not cached; the base count is queried again on every access.
        /// </summary>
        public int Count                
        {
            get { return GetChildCount(); }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<PLCatalogCityDoc>(this);
        } // IEnumerable::GetEnumerator

        /// <summary>
        /// Positional lookup through GetNthChild. It returns null, rather than throwing, when no
        /// child is found at n.
        /// </summary>
        public PLCatalogCityDoc this[int n]
        {
            get
            {
                PLCatalogCityDoc childDoc = new PLCatalogCityDoc();
                if (GetNthChild(n, childDoc))
                {
                    return childDoc;
                }
                else
                {
                    return null;
                }
            } // get
        } // this[]

        #endregion
    } // PLCatalogCitiesDoc


    ////////////////////////////////////////////////////////////////////////////////
    // PLCatalogStateDoc
    public class PLCatalogStateDoc: XactDoc
    {
        /// <summary>
        /// Element tag for one state entry. Besides code and desc, a state owns a CITIES child
        /// list.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("STATE");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

        public PLCatalogStateDoc()                              : base(TAG_ID)          { }
        public PLCatalogStateDoc(PLCatalogStateDoc peer)        : base(peer)            { }
        public PLCatalogStateDoc(XactDoc parent)                : base(parent, TAG_ID)  { }
        protected override XMLTag EleTag                            { get { return TAG_ID; } }
        [NotNull]
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        [NotNull]
        public string Description
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        #region Cities
        /// <summary>
        /// Cached wrapper for this state's CITIES list. It is created on first use with this state
        /// as its parent and cleared by DestroySubElements.
        /// </summary>
        private PLCatalogCitiesDoc  _cities;
        public PLCatalogCitiesDoc   Cities
        {
            // Builds the wrapper the first time Cities is read, so a state whose Cities is never
            // touched never creates one.
            get { if (_cities == null) _cities = new PLCatalogCitiesDoc(this); return _cities; }
            // Never replaces the reference. It first makes sure the bound wrapper exists, then
            // copies value's content into it with Assign, so the list stays attached to this
            // state.
            set { if (_cities == null) _cities = new PLCatalogCitiesDoc(this); _cities.Assign(value); }
        }
        #endregion // Cities

        #region Assign
        public void Assign(PLCatalogStateDoc peer) { base.Assign(peer); }
        #endregion

        #region Destroy
        /// <summary>
        /// Clearing the cache means the next read of Cities builds a new wrapper bound to this
        /// state.
        /// </summary>
        protected override void DestroySubElements()
        {
            _cities = null;
        }
        #endregion
    } // PLCatalogStateDoc


    ////////////////////////////////////////////////////////////////////////////////
    // PLCatalogStatesDoc
    public class PLCatalogStatesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PLCatalogStateDoc>
    {
        /// <summary>
        /// Tag of the element whose children are the state entries.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("STATES");

        public PLCatalogStatesDoc()                     : base(TAG_ID)          { }
        public PLCatalogStatesDoc(PLCatalogStatesDoc peer): base(peer)          { }
        public PLCatalogStatesDoc(XactDoc parent)       : base(parent, TAG_ID)  { }
        protected override XMLTag EleTag                { get { return TAG_ID; } }

        #region Assign
        public void Assign(PLCatalogStatesDoc peer) { base.Assign(peer); }
        #endregion

        #region Touching
        /// <summary>
        /// Appends without any duplicate-code check.
        /// </summary>
        public void Add(PLCatalogStateDoc stateDoc)           { AppendChild(stateDoc); }

        /// <summary>
        /// A matching code anchors the new state: it goes before the match when insertBefore is
        /// set, otherwise before the match's next sibling, or at the end when the match is last. An
        /// unknown code puts it first only when insertBefore is set and the list is not empty; in
        /// every other case it is appended.
        /// </summary>
        public void Insert(PLCatalogStateDoc stateDoc, string code, bool insertBefore)
        {
            PLCatalogStateDoc  cur;
            if (Get(code, out cur))
            {
                if (insertBefore)
                {
                    AddChildBefore(cur, stateDoc);
                    return;
                }
                // Otherwise, find the next element
                if (GetNextChild(cur, cur))
                {
                    AddChildBefore(cur, stateDoc);
                    return;
                }
            }
            // New element, add it first
            else if (insertBefore && GetFirst(out cur))
            {
                AddChildBefore(cur, stateDoc);
                return;
            }

            // Add to the end
            AppendChild(stateDoc);
        }
        #endregion

        #region Remove
        /// <summary>
        /// Deletes the first state with this code; an unknown code leaves the list unchanged.
        /// </summary>
        public void Remove(string code)
        {
            PLCatalogStateDoc  cur;
            if (Get(code, out cur))
            {
                Remove(cur);
            }
        } // Remove

        public void Remove(PLCatalogStateDoc doc)
        {
            RemoveChild(doc);
        } // Remove

        public void RemoveAll()
        {
            RemoveAllChildren();
        } // Remove
        #endregion

        #region Getting
        /// <summary>
        /// Returns the first state whose Code equals code exactly, so a later state with the same
        /// code is never returned here.
        /// </summary>
        public bool Get(string code, out PLCatalogStateDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Code == code)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }

            return false;
        } // Get

        public bool GetFirst(out PLCatalogStateDoc doc)
        {
            // A fresh wrapper that GetFirstChild fills; on failure the out value is null.
            PLCatalogStateDoc   childDoc = new PLCatalogStateDoc();
            if (GetFirstChild(childDoc))
            {
                doc = childDoc;
                return true;
            }
            doc = null;
            return false;
        } // GetFirst

        public bool GetNext(PLCatalogStateDoc doc, out PLCatalogStateDoc nextDoc)
        {
            PLCatalogStateDoc childDoc = new PLCatalogStateDoc();
            if (GetNextChild(doc, childDoc))
            {
                nextDoc = childDoc;
                return true;
            }
            nextDoc = null;
            return false;
        } // GetNext
        /// <summary>
        /// Moves doc to the following state, or to null with false at the end of the list.
        /// </summary>
        public bool GetNext(ref PLCatalogStateDoc doc)
        {
            return GetNext(doc, out doc);
        } // GetNext

        public bool GetPrev(PLCatalogStateDoc doc, out PLCatalogStateDoc prevDoc)
        {
            PLCatalogStateDoc childDoc = new PLCatalogStateDoc();
            if (GetPrevChild(doc, childDoc))
            {
                prevDoc = childDoc;
                return true;
            }
            prevDoc = null;
            return false;
        } // GetPrev

        public bool GetPrev(ref PLCatalogStateDoc doc)
        {
            return GetPrev(doc, out doc);
        } // GetPrev

        public int GetPosition(PLCatalogStateDoc doc)
        {
            return GetChildPos(doc);
        } // GetPosition

        /// <summary>
        /// Queried from the base on every access.
        /// </summary>
        public int Count                
        {
            get { return GetChildCount(); }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<PLCatalogStateDoc>(this);
        } // IEnumerable::GetEnumerator

        /// <summary>
        /// Returns null when GetNthChild finds no child at position n.
        /// </summary>
        public PLCatalogStateDoc this[int n]
        {
            get
            {
                PLCatalogStateDoc childDoc = new PLCatalogStateDoc();
                if (GetNthChild(n, childDoc))
                {
                    return childDoc;
                }
                else
                {
                    return null;
                }
            } // get
        } // this[]

        #endregion
    } // PLCatalogStatesDoc


    ////////////////////////////////////////////////////////////////////////////////
    // PLCatalogCountryDoc
    public class PLCatalogCountryDoc: XactDoc
    {
        /// <summary>
        /// Element tag for one country entry, which owns a STATES child list.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COUNTRY");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

        public PLCatalogCountryDoc()                    : base(TAG_ID)          { }
        public PLCatalogCountryDoc(PLCatalogCountryDoc peer): base(peer)        { }
        public PLCatalogCountryDoc(XactDoc parent)      : base(parent, TAG_ID)  { }
        protected override XMLTag EleTag                { get { return TAG_ID; } }
        [NotNull]
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        [NotNull]
        public string Description
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        #region States
        /// <summary>
        /// Cached STATES wrapper, created lazily with this country as parent.
        /// </summary>
        private PLCatalogStatesDoc  _states;
        public PLCatalogStatesDoc   States
        {
            get { if (_states == null) _states = new PLCatalogStatesDoc(this); return _states; }
            // Copies value's content into the bound wrapper through Assign rather than storing
            // value itself.
            set { if (_states == null) _states = new PLCatalogStatesDoc(this); _states.Assign(value); }
        }
        #endregion // States

        #region Assign
        public void Assign(PLCatalogCountryDoc peer) { base.Assign(peer); }
        #endregion

        #region Destroy
        /// <summary>
        /// Forgets the cached STATES wrapper so the next read of States creates a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _states = null;
        }
        #endregion
    } // PLCatalogCountryDoc


    ////////////////////////////////////////////////////////////////////////////////
    // PLCatalogCountriesDoc
    public class PLCatalogCountriesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PLCatalogCountryDoc>
    {
        /// <summary>
        /// Tag of the element whose children are the country entries. Countries can be found by
        /// code string or by CountryType.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COUNTRIES");

        public PLCatalogCountriesDoc()                      : base(TAG_ID)          { }
        public PLCatalogCountriesDoc(PLCatalogCountriesDoc peer): base(peer)        { }
        public PLCatalogCountriesDoc(XactDoc parent)        : base(parent, TAG_ID)  { }
        protected override XMLTag EleTag                    { get { return TAG_ID; } }

        #region Assign
        public void Assign(PLCatalogCountriesDoc peer) { base.Assign(peer); }
        #endregion

        #region Touching
        /// <summary>
        /// Appends without checking for a duplicate Code.
        /// </summary>
        public void Add(PLCatalogCountryDoc countryDoc)           { AppendChild(countryDoc); }

        public void Insert(PLCatalogCountryDoc countryDoc, string code, bool insertBefore)
        {
            PLCatalogCountryDoc cur;
            // Same placement as the other lists: next to the first entry whose Code matches,
            // otherwise first or last depending on insertBefore.
            if (Get(code, out cur))
            {
                if (insertBefore)
                {
                    AddChildBefore(cur, countryDoc);
                    return;
                }
                // Otherwise, find the next element
                if (GetNextChild(cur, cur))
                {
                    AddChildBefore(cur, countryDoc);
                    return;
                }
            }
            // New element, add it first
            else if (insertBefore && GetFirst(out cur))
            {
                AddChildBefore(cur, countryDoc);
                return;
            }

            // Add to the end
            AppendChild(countryDoc);
        }
        #endregion

        #region Remove
        /// <summary>
        /// Removes only the first country with this code; with no match it does nothing.
        /// </summary>
        public void Remove(string code)
        {
            PLCatalogCountryDoc   cur;
            if (Get(code, out cur))
            {
                Remove(cur);
            }
        } // Remove

        public void Remove(PLCatalogCountryDoc doc)
        {
            RemoveChild(doc);
        } // Remove

        public void RemoveAll()
        {
            RemoveAllChildren();
        } // Remove
        #endregion

        #region Getting
        /// <summary>
        /// Exact, case-sensitive Code match; the first hit wins.
        /// </summary>
        public bool Get(string code, out PLCatalogCountryDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Code == code)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }

            return false;
        } // Get

        /// <summary>
        /// Converts each entry's Code with CountryCode.GetFromCode and compares the result with
        /// country, stopping at the first entry that maps to it.
        /// </summary>
        public bool Get(CountryType country, out PLCatalogCountryDoc doc)
        {
            // UNKNOWN is rejected up front, so it never matches an entry, even one whose Code
            // would convert to UNKNOWN.
            if (country == CountryType.UNKNOWN)
            {
                doc = null;
                return false;
            }
            if (GetFirst(out doc))
            {
                do
                {
                    if (CountryCode.GetFromCode(doc.Code) == country)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }

            return false;
        } // Get

        public bool GetFirst(out PLCatalogCountryDoc doc)
        {
            PLCatalogCountryDoc   childDoc = new PLCatalogCountryDoc();
            if (GetFirstChild(childDoc))
            {
                doc = childDoc;
                return true;
            }
            doc = null;
            return false;
        } // GetFirst

        public bool GetNext(PLCatalogCountryDoc doc, out PLCatalogCountryDoc nextDoc)
        {
            PLCatalogCountryDoc childDoc = new PLCatalogCountryDoc();
            if (GetNextChild(doc, childDoc))
            {
                nextDoc = childDoc;
                return true;
            }
            nextDoc = null;
            return false;
        } // GetNext
        /// <summary>
        /// Advances doc to the next country, or sets it to null and returns false after the last
        /// one.
        /// </summary>
        public bool GetNext(ref PLCatalogCountryDoc doc)
        {
            return GetNext(doc, out doc);
        } // GetNext

        public bool GetPrev(PLCatalogCountryDoc doc, out PLCatalogCountryDoc prevDoc)
        {
            PLCatalogCountryDoc childDoc = new PLCatalogCountryDoc();
            if (GetPrevChild(doc, childDoc))
            {
                prevDoc = childDoc;
                return true;
            }
            prevDoc = null;
            return false;
        } // GetPrev

        public bool GetPrev(ref PLCatalogCountryDoc doc)
        {
            return GetPrev(doc, out doc);
        } // GetPrev

        public int GetPosition(PLCatalogCountryDoc doc)
        {
            return GetChildPos(doc);
        } // GetPosition

        public int Count                
        {
            get { return GetChildCount(); }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<PLCatalogCountryDoc>(this);
        } // IEnumerable::GetEnumerator

        /// <summary>
        /// Returns null instead of throwing when position n has no child.
        /// </summary>
        public PLCatalogCountryDoc this[int n]
        {
            get
            {
                PLCatalogCountryDoc childDoc = new PLCatalogCountryDoc();
                if (GetNthChild(n, childDoc))
                {
                    return childDoc;
                }
                else
                {
                    return null;
                }
            } // get
        } // this[]

        #endregion
    } // PLCatalogCountriesDoc

    /// <summary>
    /// Root of the catalog, tagged PL_CATALOG, and the only class in this file marked for runtime
    /// serialization.
    /// </summary>
    [Serializable]
    public class PLCatalogDoc : XactDoc, ISerializable
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PL_CATALOG");

        public PLCatalogDoc()                       : base(TAG_ID)        { }
        public PLCatalogDoc(PLCatalogDoc peer)      : base(peer)          { }
        public PLCatalogDoc(XactDoc parent)         : base(parent, TAG_ID){ }
        /// <summary>
        /// Deserialization constructor used through ISerializable; it passes info and the context
        /// straight to the base constructor.
        /// </summary>
        private PLCatalogDoc(SerializationInfo info, StreamingContext c)
            : base(info, c)
        {
        }
        /// <summary>
        /// Explicit interface implementation that only calls the base GetObjectData. This class
        /// writes nothing of its own, the cached Countries wrapper included.
        /// </summary>
        void ISerializable.GetObjectData (SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData (info, context);
        }
        protected override XMLTag EleTag            { get { return TAG_ID; } }

        #region Countries
        /// <summary>
        /// Cached COUNTRIES wrapper, created on first access with the root as parent.
        /// </summary>
        private PLCatalogCountriesDoc   _countries;
        public PLCatalogCountriesDoc    Countries
        {
            get { if (_countries == null) _countries = new PLCatalogCountriesDoc(this); return _countries; }
            // Copies value's countries into the bound wrapper through Assign, so the list under
            // the root is kept rather than replaced.
            set { if (_countries == null) _countries = new PLCatalogCountriesDoc(this); _countries.Assign(value); }
        }
        #endregion // Countries

        #region Assign
        public void Assign(PLCatalogDoc peer) { base.Assign(peer); }
        #endregion

        #region Destroy
        /// <summary>
        /// Clears the cached wrapper; a later read of Countries builds a fresh one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _countries = null;
        }
        #endregion

    } // PLCatalogDoc
} // Core.Data
