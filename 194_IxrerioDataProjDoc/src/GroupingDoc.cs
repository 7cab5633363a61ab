namespace Ixrerio.Data.ProjDoc
{
    using System;
    using System.Collections.Generic;
    using Core.Data;
    using Core.Data.Estimation;
    using Core.Interface.ITables;
    using Core.Sys;
    using Sketch.Interface;
    using Sketch.CoreInterface;
    using Sketch.CoreEnumerations;

    /// <summary>
    /// Represents a group of sketches.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class GroupingDoc : XactDoc
    {
        #region Static Members

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GROUP");

        private const string ID_PREFIX = "GRP";
        private const int MAX_DEPTH = 6;

        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_SOURCE = XMLTagStrings.GetTag("source");
        internal static readonly XMLTag ATTR_ISROOM = XMLTagStrings.GetTag("isRoom");
        private static readonly XMLTag ATTR_COV_ID = XMLTagStrings.GetTag("covID");
        private static readonly XMLTag ATTR_EXPANDED = XMLTagStrings.GetTag("expanded");
        private static readonly XMLTag ATTR_SUB_COV_ID = XMLTagStrings.GetTag("subCovID");
        private static readonly XMLTag ATTR_XPERT_VARS = XMLTagStrings.GetTag("XPERT_VARS");
        private static readonly XMLTag ATTR_FILTER_EXCLUDED = XMLTagStrings.GetTag("filterExcluded");

        public const int USE_PL_DEFAULT = -1;
        public const int USE_LAST_USED_COV = -2;

        private static readonly string[] _typeStr = new string[]
                                                      {
                                                          "Unknown",
                                                          "Living",
                                                          "Bed",
                                                          "Kitchen",
                                                          "Bath_Half",
                                                          "Bath_3Q",
                                                          "Bath_Full",
                                                          "Bath_1.5",
                                                          "Utility",
                                                          "Garage",
                                                          "Attached_Structure",
                                                          "Non_Room",
                                                          "Unfinished",
                                                          "Staircase",
                                                          "Roof",
                                                          "Deck",
                                                          "Porch",
                                                          "Hall",
                                                          "Dining",
                                                          "Entry",
                                                          "Laundry",
                                                          "Nook",
                                                          "Walk_In",
                                                          "Carport",
                                                          "Sunroom",
                                                          "Greenhouse",
                                                          "Screened_Lanai",
                                                          "Sport_Court",
                                                          "Den",
                                                          "Library",
                                                          "Pantry",
                                                          "Pool",
                                                          "OutdoorKitchen"
                                                      };
        private static readonly string[] _sourceStr = new string[] { "List", "Sketch", "Sketch_No_Dim" };
        private static readonly Dictionary<string, int> _types;

        static GroupingDoc()
        {
            _types = new Dictionary<string, int>();
            // Maps each room type name to its index in _typeStr, so the GroupingType value of a
            // name equals its position in the array. Adding a name anywhere but the end shifts
            // every later value.
            for (int i = _typeStr.Length, n = 0; n < i; n++)
            {
                _types.Add(_typeStr[n], n);
            }
        }

        #endregion

        /// <summary>
        /// Creates an instance of the class without a parent XML element.
        /// </summary>
        public GroupingDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Creates an instance of the class belonging to a parent XML element.
        /// </summary>
        /// <param name="parent">The parent XML element.</param>
        public GroupingDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

        /// <summary>
        /// Creates an instance of the class inheriting its data from another instance.
        /// </summary>
        /// <param name="peer">The other instance from which to inherit data.</param>
        public GroupingDoc([NotNull] GroupingDoc peer) : base(peer) {}

        #region Public Properties and Methods

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Copies the specified document.
        /// </summary>
        /// <param name="peer">The document to be copied.</param>
        public void Assign([NotNull] GroupingDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            _dim = null;
            _items = null;
            _xpertVars = null;
        }

        #region Document Elements

        private DimDoc _dim;

        /// <summary>
        /// Returns the document containing dimension information for this <see cref="GroupingDoc">grouping</see>.
        /// </summary>
        [NotNull]
        public DimDoc Dim
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _dim ?? (_dim = new DimDoc(this)); }
            set { Dim.Assign(value); }
        }

        private ItemsDoc _items;

        /// <summary>
        /// Returns the document containing line items for this <see cref="GroupingDoc">grouping</see>.
        /// </summary>
        [NotNull]
        public ItemsDoc Items
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _items ?? (_items = new ItemsDoc(this)); }
            set { Items.Assign(value); }
        }

        /// <summary>
        /// Returns Xpert variables used by this group.
        /// </summary>
        public ABSymbolTree3Doc XpertVars
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _xpertVars ?? (_xpertVars = new ABSymbolTree3Doc(this, ATTR_XPERT_VARS)); }
            set { XpertVars.Assign(value); }
        }
        private ABSymbolTree3Doc _xpertVars;

        /// <summary>
        /// Gets the maximum allowed tree depth of the lineitem tree.
        /// </summary>
        public static int MaxDepth
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return MAX_DEPTH; }
        }

        /// <summary>
        /// Gets or sets the type of the <see cref="GroupingDoc">grouping</see>.
        /// </summary>
        public GroupingType Type
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                string str = ReadString(ATTR_TYPE);
                int val;
                // An unrecognized or absent type string falls back to Unknown rather than
                // throwing, so documents with names outside _typeStr still load.
                if (_types.TryGetValue(str, out val))
                {
                    return (GroupingType)val;
                }
                return GroupingType.Unknown;
            }
            set
            {
                // Indexes _typeStr by the enum value, so a GroupingType value with no matching
                // entry throws IndexOutOfRangeException here.
                Write(ATTR_TYPE, _typeStr[(int)value]);
            }
        }

        /// <summary>
        /// The type as the document stores it ("Kitchen", "Non_Room", ...; empty when unset), the room code the
        /// suggested-items requests send.
        /// </summary>
        public string GroupingTypeStorageString
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ReadString(ATTR_TYPE); }
        }

        /// <summary>
        /// Gets or sets the data source of the <see cref="GroupingDoc">grouping</see>.
        /// </summary>
        public GroupingSource Source
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                string val = ReadString(ATTR_SOURCE);
                // Linear search is enough for three names; the match index becomes the
                // GroupingSource value, so the array order must follow the enum order.
                for (int n = _sourceStr.Length, i = 0; i < n; i++)
                {
                    if (val == _sourceStr[i])
                    {
                        return (GroupingSource)i;
                    }
                }
                // A missing or unknown source string reads as List, the first entry.
                return GroupingSource.List;
            }
            set
            {
                // As with Type, the enum value indexes _sourceStr directly, so it must stay within
                // the array.
                Write(ATTR_SOURCE, _sourceStr[(int)value]);
            }
        }

        /// <summary>
        /// Gets or sets the attribute to cache whether or not this grouping is a sketch room.
        /// </summary>
        /// 
        /// <remarks>
        /// A cached value is safe because it can only be changed in the <see cref="GroupingDoc"/> to which it belongs.
        /// </remarks>
        /// 
        /// <value>
        /// The attribute does not exist, if the value is not present.
        /// </value>
        private bool? SketchRoomCachedAttribute
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Returns null instead of false when the attribute is absent, so that "not yet
                // computed" can be told apart from a cached "not a room".
                if (!AttributeExists(ATTR_ISROOM))
                {
                    return null;
                }
                return ReadBool(ATTR_ISROOM);
            }
            set
            {
                if (!value.HasValue)
                {
                    // Clearing the cache removes the attribute, which makes the next IsSketchRoom
                    // call ask the sketch document again.
                    RemoveAttribute(ATTR_ISROOM);
                }
                else
                {
                    // Writes false as well as true; a stored false still counts as a cached
                    // answer.
                    WriteEmptyIsSig(ATTR_ISROOM, value.Value);
                }
            }
        }

        /// <summary>
        /// Returns true if this grouping represents a sketch room.
        /// </summary>
        /// 
        /// <param name="sketchDoc">The sketch document object containing room information.</param>
        /// 
        /// <returns>True if this grouping represents a sketch room.</returns>
        public bool IsSketchRoom(IDocument sketchDoc)
        {
            // Once the attribute is present, the sketch document is never consulted again, even if
            // a different or null sketchDoc is passed in.
            bool? sketchRoomCached = SketchRoomCachedAttribute;
            if (sketchRoomCached.HasValue)
            {
                return sketchRoomCached.Value;
            }

            // With no sketch document the result is false, and that false is cached too. Later
            // calls that do pass a sketch document will therefore still return false.
            bool sketchRoom = sketchDoc != null && sketchDoc.IsRoom((uint)ID);
            SketchRoomCachedAttribute = sketchRoom;
            return sketchRoom;
        }

        /// <summary>
        /// Sets the attribute on the groupingDoc as to whether the grouping is a room or not.
        /// </summary>
        /// <remarks>
        /// This should *only* be used by the sketch itself, to update the sketch groupings when they are changed inside the sketch app.
        /// (via CGItemsDoc)
        /// </remarks>
        /// <param name="isRoom">True if the grouping is a room.</param>
        public void SetIsSketchRoom(bool isRoom)
        {
            SketchRoomCachedAttribute = isRoom;        
        }
        #endregion

        #region Navigation Methods and Properties
        /// <summary>
        /// Gets the "full path" of this group, by concatenating the descriptions of all parent groups and this group.
        /// </summary>
        public string FullPath
        {
            get
            {
                GroupingDoc doc;
                // A group with no group parent (the root) yields an empty path, so its own Desc
                // never appears and top-level groups show only their own Desc.
                if (GetGroupParent(out doc))
                {
                    string val = doc.FullPath;

                    // Skips the separator when the parent path is empty, giving "Kitchen" instead
                    // of "/Kitchen" for a child of the root.
                    if (string.IsNullOrEmpty(val))
                    {
                        return Desc;
                    }

                    // For example, a root with children "Main" and then "Kitchen" gives
                    // "Main/Kitchen".
                    return val + '/' + Desc;
                }
                return "";
            }
        }

        /// <summary>
        /// Gets the parent of this <see cref="GroupingDoc">group</see>, if it exists.
        /// </summary>
        /// <param name="parent">The handle to which to copy the parent document.</param>
        /// <returns>true, if a parent group exists, false otherwise.</returns>
        public bool GetGroupParent(out GroupingDoc parent)
        {
            // A fresh instance is filled by GetParent. The tag check rejects parents that are not
            // groups, such as the estimate element above the root group.
            parent = new GroupingDoc();
            if (!GetParent(parent) || parent.DocTag != TAG_NAME)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the next adjacent <see cref="GroupingDoc">group</see> belonging to the same parent group.
        /// </summary>
        /// <param name="doc">The handle to which to copy the next document.</param>
        /// <returns>true, if a following group exists, false otherwise.</returns>
        public bool GetNextSibling(out GroupingDoc doc)
        {
            doc = null;
            GroupingDoc parent;
            if (!GetGroupParent(out parent))
            {
                return false;
            }
            // Asks the parent for the next group child, so siblings of other element kinds
            // (dimensions, items) are skipped.
            return parent.GetNext(this, out doc);
        }

        /// <summary>
        /// Gets the previous adjacent <see cref="GroupingDoc">group</see> belonging to the same parent group.
        /// </summary>
        /// <param name="doc">The handle to which to copy the previous document.</param>
        /// <returns>true, if a preceding group exists, false otherwise.</returns>
        public bool GetPrevSibling(out GroupingDoc doc)
        {
            doc = null;
            GroupingDoc parent;
            if (!GetGroupParent(out parent))
            {
                return false;
            }
            return parent.GetPrev(this, out doc);
        }

        /// <summary>
        /// Gets or sets the <see cref="GroupingDoc">group</see>'s lineitem ID.
        /// </summary>
        public int ID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = "GRP[0-9]+", Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadIDAttribute(IDPrefix); }
            set { WriteIDAttribute(IDPrefix, value); }
        }

        public string FullID
        {
            get
            {
                // For example, ID 12 gives "GRP12", matching the GRP[0-9]+ pattern declared on ID.
                return IDPrefix + ID;
            }
        }

        /// <summary>
        /// Gets or sets whether or not this <see cref="GroupingDoc">group</see> is expanded.
        /// </summary>
        public bool Expanded
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_EXPANDED); }
            set { Write(ATTR_EXPANDED, value); }
        }

        /// <summary>
        /// Gets or sets whether the estimate filter (Ixrerio.Busi.EstimateFilter) excludes this
        /// <see cref="GroupingDoc">group</see>; stored as filterExcluded, as on ItemDoc.
        /// </summary>
        public bool FilterExcluded
        {
            get { return ReadBool(ATTR_FILTER_EXCLUDED); }
            set { Write(ATTR_FILTER_EXCLUDED, value); }
        }

        /// <summary>
        /// Gets or sets the lineitem code of this <see cref="GroupingDoc">group</see>.
        /// </summary>
        public string Code
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        /// <summary>
        /// Gets or sets the lineitem description of this <see cref="GroupingDoc">group</see>.
        /// </summary>
        public string Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// Gets or sets the lineitem ID of the <see cref="GroupingDoc">group</see>'s default Coverage.
        /// </summary>
        public int CoverageID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_COV_ID); }
            set { Write(ATTR_COV_ID, value); }
        }

        /// <summary>
        /// Gets or sets the lineitem ID of the <see cref="GroupingDoc">group</see>'s default Subcoverage.
        /// </summary>
        public int SubcoverageID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_SUB_COV_ID); }
            set { Write(ATTR_SUB_COV_ID, value); }
        }
        #endregion

        #region Manipulation Methods
        /// <summary>
        /// Adds a child <see cref="GroupingDoc">group</see> to this group.
        /// </summary>
        /// <param name="appendBeforeDoc">The child group before which the given <paramref name="doc"/> is added; if null, the document is appended.</param>
        /// <param name="doc">The document being added.</param>
        public void AddBefore(GroupingDoc appendBeforeDoc, [NotNull] GroupingDoc doc)
        {
            if (appendBeforeDoc == null)
            {
                // A null anchor appends at the end, whereas AddAfter with a null anchor inserts at
                // the front.
                AppendChild(doc);
            }
            else
            {
                AddChildBefore(appendBeforeDoc, doc);
            }
        }

        /// <summary>
        /// Adds a child <see cref="GroupingDoc">group</see> to this group.
        /// </summary>
        /// <param name="appendAfterDoc">The child group after which the given <paramref name="doc"/> is added; if null, the document is added at the front.</param>
        /// <param name="doc">The document being added.</param>
        public void AddAfter(GroupingDoc appendAfterDoc, [NotNull] GroupingDoc doc)
        {
            if (appendAfterDoc == null)
            {
                AddChildAtFront(doc);
            }
            else
            {
                AddChildAfter(appendAfterDoc, doc);
            }
        }

        /// <summary>
        /// Removes the child <see cref="GroupingDoc">group</see> with the given code.
        /// </summary>
        /// <param name="code">The lineitem code of grouping to be removed.</param>
        public void Remove(string code)
        {
            GroupingDoc group;
            // Only direct children are searched, and only the first group whose code matches is
            // removed.
            if (GetFromCode(code, out group))
            {
                Remove(group);
            }
        }

        /// <summary>
        /// Removes the given <see cref="GroupingDoc">group</see> from this <see cref="GroupingDoc">group</see>.
        /// </summary>
        /// <param name="doc">The <see cref="GroupingDoc">group</see> to be removed.</param>
        public void Remove(GroupingDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Removes all subordinate groups from this <see cref="GroupingDoc">group</see>.
        /// </summary>
        public void RemoveAll()
        {
            // Removes only child elements tagged GROUP; dimensions, items and Xpert variables
            // stay.
            RemoveChildrenCheckTag(TAG_NAME);
        }

        /// <summary>
        /// Attempts to fetch a reference to a particular <see cref="GroupingDoc">group</see>, using the code as an identifier.
        /// </summary>
        /// <param name="code">The identifying lineitem code.</param>
        /// <param name="doc">The result of the search.</param>
        /// <returns>True if the group was found.</returns>
        public bool GetFromCode(string code, out GroupingDoc doc)
        {
            // Compares codes with ordinal string equality, so the match is case-sensitive.
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Code == code)
                    {
                        return true;
                    }
                }
                while (GetNext(ref doc));
            }
            return false;
        }

        /// <summary>
        /// Gets the nth <see cref="GroupingDoc">group</see> found.
        /// </summary>
        /// <param name="n">The zero-based ordinal of the child group to get.</param>
        /// <param name="doc">The handle to which to copy the nth document.</param>
        /// <returns>true, if the nth document exists, false otherwise.</returns>
        public bool GetNth(int n, out GroupingDoc doc)
        {
            GroupingDoc result = new GroupingDoc();
            if (GetNthChildCheckTag(n, result))
            {
                doc = result;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Gets the first <see cref="GroupingDoc">group</see> found.
        /// </summary>
        /// <param name="doc">The handle to which to copy the first document.</param>
        /// <returns>true, if the first document exists, false otherwise.</returns>
        public bool GetFirst(out GroupingDoc doc)
        {
            GroupingDoc result = new GroupingDoc();
            if (GetFirstChildCheckTag(result))
            {
                doc = result;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Gets the last <see cref="GroupingDoc">group</see> found.
        /// </summary>
        /// <param name="doc">The handle to which to copy the last document.</param>
        /// <returns>true, if the last document exists, false otherwise.</returns>
        public bool GetLast(out GroupingDoc doc)
        {
            GroupingDoc result = new GroupingDoc();
            if (GetLastChildCheckTag(result))
            {
                doc = result;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Gets the next <see cref="GroupingDoc">group</see> found, relative to the one provided.
        /// </summary>
        /// <param name="doc">The reference doc. Result will be the group after this one.</param>
        /// <param name="nextDoc">The handle to which to copy the next document.</param>
        /// <returns>true, if a following document exists, false otherwise.</returns>
        public bool GetNext([NotNull] GroupingDoc doc, out GroupingDoc nextDoc)
        {
            GroupingDoc result = new GroupingDoc();
            if (GetNextChildCheckTag(doc, result))
            {
                nextDoc = result;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Gets the next <see cref="GroupingDoc">group</see> found.
        /// </summary>
        /// <param name="doc">The handle to which to copy the next document.</param>
        /// <returns><see langword="true"/>, if a following document exists, <see langword="false"/> otherwise.</returns>
        /// <remarks>When calling methods with no <see langword="out"/> parameters (e.g. a <c>foreach</c> loop),
        /// please use this method and remember to initialize the loop counter using the <see cref="GetFirst"/> method.</remarks>
        public bool GetNext(ref GroupingDoc doc)
        {
            // Passing doc both as the reference and as the out target advances the caller's cursor
            // in place. At the end it becomes null.
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// Gets the previous <see cref="GroupingDoc">group</see> found, relative to the one provided.
        /// </summary>
        /// <param name="doc">The reference doc. Result will be the group before this one.</param>
        /// <param name="prevDoc">The handle to which to copy the previous document.</param>
        /// <returns>true, if a preceding document exists, false otherwise.</returns>
        public bool GetPrev([NotNull] GroupingDoc doc, out GroupingDoc prevDoc)
        {
            GroupingDoc result = new GroupingDoc();
            if (GetPrevChildCheckTag(doc, result))
            {
                prevDoc = result;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Gets the previous <see cref="GroupingDoc">group</see> found.
        /// </summary>
        /// <param name="doc">The handle to which to copy the previous document.</param>
        /// <returns><see langword="true"/>, if a preceding document exists, <see langword="false"/> otherwise.</returns>
        /// <remarks>When calling methods with no <see langword="out"/> parameters (e.g. a <c>foreach</c> loop), 
        /// please use this method and remember to initialize the loop counter using the <see cref="GetFirst"/> method.</remarks>
        public bool GetPrev(ref GroupingDoc doc)
        {
            return GetPrev(doc, out doc);
        }
        #endregion

        /// <summary>
        /// Gets the number of child <see cref="GroupingDoc">groups</see> immediately belonging to this <see cref="GroupingDoc">group</see>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property will not dig deeper into the sub-tree and gather counts from child groups to their child groups.
        /// </para>
        /// 
        /// <para>
        /// Use the <see cref="RecursiveCount"/> property instead, for total recursive counts.
        /// </para>
        /// </remarks>
        public int Count
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCountCheckTag(TAG_NAME); }
        }

        /// <summary>
        /// Gets the total number of <see cref="GroupingDoc">groups</see> in the subtree rooted at this <see cref="GroupingDoc">group</see>, including this group.
        /// </summary>
        public int RecursiveCount
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                GroupingDoc doc;
                // Starts at 1 so this group counts itself; a leaf returns 1.
                int count = 1;
                if (GetFirst(out doc))
                {
                    do
                    {
                        count += doc.RecursiveCount;
                    }
                    while (GetNext(ref doc));
                }
                return count;
            }
        }

        /// <summary>
        /// Gets the total <see cref="DimDoc">dimension</see> count for this <see cref="GroupingDoc">group</see> and all
        /// <see cref="GroupingDoc">groups</see> below it.
        /// </summary>
        public int RecursiveCountSubrooms
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                GroupingDoc doc;
                // Adds this group's own dimension count before recursing, so the total covers the
                // whole subtree.
                int count = Dim.Count;
                if (GetFirst(out doc))
                {
                    do
                    {
                        count += doc.RecursiveCountSubrooms;
                    }
                    while (GetNext(ref doc));
                }
                return count;
            }
        }

        /// <summary>
        /// Gets the top group of the tree containing this group; with no group parent, this group
        /// is already the top of its tree.
        /// </summary>
        private GroupingDoc GetTopGroup()
        {
            GroupingDoc doc = this;
            GroupingDoc parent;
            while (doc.GetGroupParent(out parent))
                doc = parent;
            return doc;
        }

        /// <summary>
        /// Gets the next available group ID in the tree containing this <see cref="GroupingDoc">group</see>,
        /// that is, the highest group ID plus one.
        /// </summary>
        public int NextAvailID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Climbs to the top group so IDs are unique across the whole tree, not just
                // this branch.
                GroupingDoc doc = GetTopGroup();
                // Starting at 0 means a tree whose IDs are all 0 or negative gets 1 as the next
                // ID.
                int highest = 0;
                GetNextAvailID(doc, ref highest);
                return highest + 1;
            }
        }

        /// <summary>
        /// Gets the next available <see cref="ItemDoc">lineitem</see> ID in the tree containing this <see cref="GroupingDoc">group</see>,
        /// that is, the highest lineitem ID plus one.
        /// </summary>
        public int NextAvailItemID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Uses the same climb to the root as NextAvailID, so item IDs are unique
                // across every group in the tree.
                GroupingDoc doc = GetTopGroup();
                int highest = 0;
                GetNextAvailItemID(doc, ref highest);
                return highest + 1;
            }
        }

        /// <summary>
        /// Recursion method which gets the highest group ID in the subtree of the given <see cref="GroupingDoc">doc</see>.
        /// </summary>
        /// <param name="doc">The <see cref="GroupingDoc">doc</see> to test.</param>
        /// <param name="highest">The highest ID found so far; updated in place.</param>
        private static void GetNextAvailID(GroupingDoc doc, ref int highest)
        {
            int id = doc.ID;
            // The whole subtree is visited, so the cost grows with the number of groups; the value
            // is not cached.
            if (id > highest) highest = id;

            GroupingDoc child;
            if (doc.GetFirst(out child))
            {
                do
                {
                    GetNextAvailID(child, ref highest);
                }
                while (doc.GetNext(ref child));
            }
        }

        /// <summary>
        /// Recursion method which gets the highest lineitem ID in the subtree of the given <see cref="GroupingDoc">doc</see>.
        /// </summary>
        /// <param name="doc">The <see cref="GroupingDoc">doc</see> to test.</param>
        /// <param name="highest">The highest lineitem ID found so far; updated in place.</param>
        private static void GetNextAvailItemID([NotNull] GroupingDoc doc, ref int highest)
        {
            ItemsDoc items = doc.Items;
            ItemDoc child;
            int id;

            if (items.GetFirst(out child))
            {
                do
                {
                    id = child.ID;
                    if (id > highest)
                    {
                        highest = id;
                    }
                }
                while (items.GetNext(ref child));
            }

            // Now check the children of this document
            GroupingDoc childGroup;
            if (doc.GetFirst(out childGroup))
            {
                do
                {
                    GetNextAvailItemID(childGroup, ref highest);
                }
                while (doc.GetNext(ref childGroup));
            }
        }

        /// <summary>
        /// Removes all item lines from this <see cref="GroupingDoc">group</see>.
        /// </summary>
        /// <param name="recurse">Indicates whether or not to recurse through child groups.</param>
        public void RemoveAllLineItems(bool recurse)
        {
            // Assigning an empty ItemsDoc replaces the existing line items rather than removing
            // them one by one.
            ItemsDoc items = new ItemsDoc();
            Items.Assign(items);
            GroupingDoc child;
            if (recurse && GetFirst(out child))
            {
                do
                {
                    // The child is always called with true, so once recursion starts it reaches
                    // every level below.
                    child.RemoveAllLineItems(true);
                }
                while (GetNext(ref child));
            }
        }

        #region Miscellaneous Properties
        public bool ItemImagesExist
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Returns as soon as any images are found in this group or in any descendant
                // group.
                if (Items.ItemImagesExist)
                {
                    return true;
                }
                GroupingDoc child;
                if (GetFirst(out child))
                {
                    do
                    {
                        if (child.ItemImagesExist)
                        {
                            return true;
                        }
                    }
                    while (GetNext(ref child));
                }
                return false;
            }
        }

        public bool SummaryRefItemsExist
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return Items.SummaryRefItemsExist; }
        }

        /// <summary>
        /// Gets the level of recursion for this <see cref="GroupingDoc">group</see>.
        /// </summary>
        public int Level
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // The root is level 1, each ancestor group adds one, and the walk stops at the
                // first parent that is not a group.
                int level = 1;
                GroupingDoc parent;
                if (GetGroupParent(out parent))
                {
                    level++;
                    while (parent.GetGroupParent(out parent))
                    {
                        level++;
                    }
                }
                return level;
            }
        }

        /// <summary>
        /// Gets the concatenated lineitem codes of all parent groups (xx - xx).
        /// </summary>
        public string Path
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                string path = string.Empty;
                GroupingDoc parent;
                if (GetGroupParent(out parent))
                {
                    // The immediate parent's code is taken even when empty. Only the higher
                    // ancestors with empty codes are skipped.
                    path = parent.Code;
                    while (parent.GetGroupParent(out parent))
                    {
                        if (parent.Code.Length > 0)
                        {
                            // Each higher ancestor is put in front, so codes read from the top
                            // group down, for example "A - B - C".
                            path = path.Insert(0, string.Format("{0} - ", parent.Code));
                        }
                    }
                }
                return path;
            }
        }

        /// <summary>
        /// Gets the depth of the deepest branch of the subtree rooted at this <see cref="GroupingDoc"/>.
        /// </summary>
        public int GroupSubtreeDepth
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                GroupingDoc child;
                int result = 1;
                if (GetFirst(out child))
                {
                    do
                    {
                        int curr = child.GroupSubtreeDepth;
                        // A leaf is 1 and each level adds 1. This is the value to compare against
                        // MaxDepth (6).
                        result = Math.Max(result, 1 + curr);
                    }
                    while (GetNext(ref child));
                }
                return result;
            }
        }

        public bool IsBathType
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GroupingRoutines.IsBathType(this.Type); }
        }

        #endregion

        public void ClearDimensioning()
        {
            DimDoc existingDim = this.Dim;
            // Removes the dimension element from the document, then drops the cache so that
            // reading Dim next creates a new, empty DimDoc.
            this.RemoveChild(existingDim);
            _dim = null;
        }

        /// <summary>
        /// Gets the first leaf in this subtree.
        /// </summary>
        /// <param name="doc">The output doc. Set to null if the method returns false.</param>
        /// <returns>True if the first child was successfully created and <paramref name="doc"/> contains the doc.</returns>
        public bool GetFirstLeaf(out GroupingDoc doc)
        {
            doc = null;
            GroupingDoc child;
            if (!GetFirst(out child))
            {
                return false;
            }
            // A separate instance is used because CloneReferenceFrom keeps re-pointing it as the
            // walk goes down to the first leaf.
            doc = new GroupingDoc();
            doc.CloneReferenceFrom(child);
            // This follows first children only, so the result is the leftmost leaf. A group with
            // no children returns false, not itself.
            while (doc.GetFirst(out child))
            {
                doc.CloneReferenceFrom(child);
            }
            return true;
        }

        public bool GetNextLeaf([NotNull] GroupingDoc doc, out GroupingDoc nextDoc)
        {
            GroupingDoc nextSibling;
            if (doc.GetNextSibling(out nextSibling))
            {
                GroupingDoc newDoc;
                // When the next sibling has children, its first leaf is returned; otherwise the
                // sibling itself is the leaf.
                if (nextSibling.GetFirstLeaf(out newDoc))
                {
                    nextSibling = newDoc;
                }
                nextDoc = nextSibling;
                return true;
            }

            nextDoc = new GroupingDoc();
            GroupingDoc parentDoc = doc;
            // With no next sibling, walks up the ancestors until one has a next sibling and
            // returns that sibling's first leaf. Returns false at the end of the tree.
            while (parentDoc.GetGroupParent(out parentDoc))
            {
                GroupingDoc parentNextSibling;
                if (parentDoc.GetNextSibling(out parentNextSibling))
                {
                    GroupingDoc firstLeaf;
                    nextDoc.CloneReferenceFrom(parentNextSibling.GetFirstLeaf(out firstLeaf) ? firstLeaf : parentNextSibling);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true if the only items contained in this grouping are unattached notes.
        /// This method only checks this grouping, not sub-groupings, and only ItemsDoc, not JewelryDoc.
        /// </summary>
        public bool OnlyContainsUnattachedNotes()
        {
            ItemsDoc items = Items;
            ItemDoc item;
            if (items.GetFirst(out item))
            {
                do
                {
                    // Notes are only counted here; the wording "unattached" is not checked against
                    // anything.
                    if (item.Type != ItemType.Note)
                    {
                        return false;
                    }
                }
                while (items.GetNext(ref item));
                // A group with no items at all returns false, not true.
                return true;
            }

            return false;
        }

        #region Jalterel Headquarters Connectivity Properties

        /// <summary>
        /// Gets the public vocabulary identifier for this kind of document in the underlying file.
        /// </summary>
        [NotNull]
        public static string IDPrefix
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ID_PREFIX; }
        }
        #endregion

        #endregion
    }
}
