namespace Ixrerio.Data.ProjDoc
{
    using Core.Data;
    using Core.Sys;

    /// <summary>
    /// Represents an untransmitted history of data transmissions between Jalterel Headquarters
    /// and an estimate project containing sub-groupings of dimensioned data for a given estimate.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class HistoryDoc : XactDocContainer<ModificationDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HISTORY");

        /// <summary>
        /// Creates an instance of the class without a parent XML element.
        /// </summary>
        public HistoryDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Creates an instance of the class belonging to a parent XML element.
        /// </summary>
        /// <param name="parent">The parent XML element.</param>
        public HistoryDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

        /// <summary>
        /// Creates an instance of the class inheriting its data from another instance.
        /// </summary>
        /// <param name="peer">The other instance from which to inherit data.</param>
        public HistoryDoc([NotNull] HistoryDoc peer) : base(peer) {}

        /// <summary>
        /// Builds an instance with tag 0, used only to receive a parent reference in GetHistory;
        /// GetParent supplies the real tag.
        /// </summary>
        internal HistoryDoc(int empty) : base((XMLTag)0) {}

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Copies the specified document.
        /// </summary>
        /// <param name="peer">The document to be copied.</param>
        public void Assign([NotNull] HistoryDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Accepts a reference to another <see cref="HistoryDoc"/> and compares the children in order
        /// via each child's <see cref="ModificationDoc.Compare"/> method.
        /// </summary>
        /// <param name="peer"><see cref="HistoryDoc"/> to compare against.</param>
        /// <returns>0 if the trees are currently identical, a non-zero value otherwise.</returns>
        public int Compare([NotNull] HistoryDoc peer)
        {
            ModificationDoc doc1;
            ModificationDoc doc2;

            bool exists1 = GetFirst(out doc1);
            bool exists2 = peer.GetFirst(out doc2);

            // Walks both lists in step. The first pair that differs decides the result.
            while (true)
            {
                if (!exists1 && !exists2)
                    return 0;

                // When one list is shorter, the shorter list sorts first, because false compares
                // below true.
                if (exists1 != exists2)
                    return exists1.CompareTo(exists2);

                int tmp = doc1.Compare(doc2);
                if (tmp != 0)
                    return tmp;

                exists1 = GetNext(ref doc1);
                exists2 = peer.GetNext(ref doc2);
            }
        }

        /// <summary>
        /// Adds history children from the provided <see cref="HistoryDoc"/>-typed parameter to this instance's child collection.
        /// </summary>
        /// <param name="peer">The peer from which to add its history records to this instance's child <see cref="HistoryDoc"/> collection.</param>
        public void AddChildrenFrom(HistoryDoc peer)
        {
            ModificationDoc modDoc;
            if (peer.GetFirst(out modDoc))
            {
                do
                {
                    // Goes through the Add override, so entries already present, and duplicates
                    // within the peer, are skipped.
                    Add(modDoc);
                }
                while (peer.GetNext(ref modDoc));
            }
        }

        /// <summary>
        /// Adds a <see cref="ModificationDoc"/> to the <see cref="HistoryDoc"/>.
        /// </summary>
        /// <param name="childDoc">The <see cref="ModificationDoc"/> to add</param>
        public override void Add(ModificationDoc childDoc)
        {
            // Duplicate means equal type, session number and user (see ModificationDoc.Compare).
            // One record per change kind is kept for each session and user.
            if (!ContainsDuplicateChild(childDoc))
            {
                base.Add(childDoc);
            }
        }

        /// <summary>
        /// Adds a <see cref="ModificationDoc"/> before another <see cref="ModificationDoc"/> in the <see cref="HistoryDoc"/>.
        /// </summary>
        /// <param name="appendBeforeDoc">The <see cref="ModificationDoc"/> before which to add the new <see cref="ModificationDoc"/></param>
        /// <param name="itemDoc">The <see cref="ModificationDoc"/> to add</param>
        public override void Add(ModificationDoc appendBeforeDoc, ModificationDoc itemDoc)
        {
            if (!ContainsDuplicateChild(itemDoc))
            {
                base.Add(appendBeforeDoc, itemDoc);
            }
        }

        /// <summary>
        /// Determines if the <see cref="HistoryDoc"/> contains a <see cref="ModificationDoc"/> that is a duplicate of another.
        /// </summary>
        /// <param name="modDoc">The <see cref="ModificationDoc"/> object to examine</param>
        /// <returns><c>True</c> if the object is a duplicate, <c>False</c> otherwise</returns>
        public bool ContainsDuplicateChild(ModificationDoc modDoc)
        {
            ModificationDoc child;
            if (GetFirst(out child))
            {
                do
                {
                    // Scans every child, so each add costs time in proportion to the history
                    // length.
                    if (modDoc.Compare(child) == 0)
                        return true;
                } while (GetNext(ref child));
            }

            return false;
        }
    }

    /// <summary>
    /// Represents a modification and associated metadata for an estimate geometric grouping of dimensional information.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ModificationDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MODIFICATION");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_SESSION_NUM = XMLTagStrings.GetTag("sessNum");
        private static readonly XMLTag ATTR_USER = XMLTagStrings.GetTag("user");

        /// <summary>
        /// Creates an instance of the class without a parent XML element.
        /// </summary>
        public ModificationDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Creates an instance of the class inheriting its data from another instance.
        /// </summary>
        /// <param name="peer">The other instance from which to inherit data.</param>
        public ModificationDoc([NotNull] ModificationDoc peer) : base(peer) {}

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Copies the specified document.
        /// </summary>
        /// <param name="peer">The document to be copied.</param>
        public void Assign([NotNull] ModificationDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Represents the type of modification that has taken place in this modification record.
        /// </summary>
        public ModificationTypeEnum ModificationType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (ModificationTypeEnum) ReadInt(ATTR_TYPE); }
            set { Write(ATTR_TYPE, (int) value); }
        }

        /// <summary>
        /// Represents the type of modification that has taken place in this modification record.
        /// </summary>
        public enum ModificationTypeEnum
        {
            /// <summary>
            /// Values are stored as integers in the type attribute, so the existing numbers must
            /// not change.
            /// </summary>
            depreciation = 0,
            price,
            // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
            ADD = 2,
            HistoryComment = 3,
            MODIFIED = 4,
            // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
            ItemPricingAddedOrUpdated,
            ManualCoverageDepreciationSet,
            UnitDepreciationPercentageSet,
        }

        /// <summary>
        /// The <see cref="ProjectVarsDoc.EstimateSessionNumber"/> at the point in time of the modification.
        /// </summary>
        public int SessionNum
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_SESSION_NUM); }
            set { Write(ATTR_SESSION_NUM, value); }
        }

        /// <summary>
        /// The person making the modification.
        /// </summary>
        public string User
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_USER); }
            set { Write(ATTR_USER, value); }
        }

        /// <summary>
        /// Performs a comparison against another <see cref="ModificationDoc"/> object.
        /// </summary>
        /// <param name="peer">The <see cref="ModificationDoc"/> for which to perform a comparison.</param>
        /// <returns>0 if the objects are identical, a negative or positive value otherwise.</returns>
        public int Compare([NotNull] ModificationDoc peer)
        {
            int tmp;

            // Fields are compared in a fixed order: type first, then session number, then user.
            // The first difference decides the result.
            tmp = ModificationType.CompareTo(peer.ModificationType);
            if (tmp != 0)
                return tmp;

            tmp = SessionNum.CompareTo(peer.SessionNum);
            if (tmp != 0)
                return tmp;

            // The ordinal comparison makes user names case-sensitive.
            tmp = string.CompareOrdinal(User, peer.User);
            return tmp;
        }

        #region Navigation Methods and Properties
        /// <summary>
        /// Gets the parent of this <see cref="ModificationDoc">modification</see>, if it exists.
        /// </summary>
        /// <param name="history">The handle to which to copy the parent document.</param>
        /// <returns>true, if a parent history exists, false otherwise.</returns>
        public bool GetHistory(out HistoryDoc history)
        {
            // The placeholder constructor avoids creating an element with the HISTORY tag just to
            // be overwritten. The tag check rejects parents that are not histories.
            history = new HistoryDoc(0);
            if (!GetParent(history) || history.DocTag != HistoryDoc.TAG_NAME)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the next adjacent <see cref="ModificationDoc">modification</see> belonging to the same parent history.
        /// </summary>
        /// <param name="doc">The handle to which to copy the next document.</param>
        /// <returns>true, if a following history exists, false otherwise.</returns>
        public bool GetNextSibling(out ModificationDoc doc)
        {
            doc = null;
            HistoryDoc parent;
            if (!GetHistory(out parent))
            {
                return false;
            }
            return parent.GetNext(this, out doc);
        }

        /// <summary>
        /// Gets the previous adjacent <see cref="ModificationDoc">modification</see> belonging to the same parent history.
        /// </summary>
        /// <param name="doc">The handle to which to copy the previous document.</param>
        /// <returns>true, if a preceding history exists, false otherwise.</returns>
        public bool GetPrevSibling(out ModificationDoc doc)
        {
            doc = null;
            HistoryDoc parent;
            if (!GetHistory(out parent))
            {
                return false;
            }
            return parent.GetPrev(this, out doc);
        }
        #endregion
    }
}
