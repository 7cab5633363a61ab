/*
 * Models an inspection record as a tree of XML-backed document nodes. An estimate holds rooms, a
 * room holds violations, and a violation may own a before-inspection snapshot and a resolution
 * snapshot; each snapshot holds items, and each item holds activities. A separate container holds
 * invalid-field entries. Every property reads or writes one XML attribute through a tag looked up
 * by name from XMLTagStrings. The estimate-level methods first find a room by id and then the
 * first unresolved violation with a given rule name, so they can set or read that violation's
 * ignored explanation. They can also fold all such explanations into one estimate attribute and
 * hand out increasing violation ids from a counter kept in an attribute.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Root node of the tree; it iterates InspectRoomDoc children, and every lookup below walks
    /// them in container order.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class InspectEstimateDoc : XactDocContainer<InspectRoomDoc>
    {
        /// <summary>
        /// Element tag passed to the base by the parameterless and parent constructors.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ESTIMATE");
        internal static readonly XMLTag AttrIgnoredExplanation = XMLTagStrings.GetTag("ignoredExplanation");
        internal static readonly XMLTag AttrLastViolationId = XMLTagStrings.GetTag("lastViolationId");

        /// <summary>
        /// Creates an estimate node that has no parent document.
        /// </summary>
        public InspectEstimateDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Creates an estimate node attached to the given parent document.
        /// </summary>
        public InspectEstimateDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Copies through the base only; the _lockObj field initializer still runs, so the copy
        /// gets its own lock rather than sharing the peer's.
        /// </summary>
        public InspectEstimateDoc(InspectEstimateDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Linear scan returning the first room whose RoomId equals roomId, so with duplicate ids
        /// the earlier room wins; when nothing matches, doc is set to null and the result is false.
        /// </summary>
        public bool GetRoomFromId(int roomId, out InspectRoomDoc doc)
        {
            foreach (InspectRoomDoc room in this)
            {
                if (roomId != room.RoomId)
                    continue;
                doc = room;
                return true;
            }
            doc = null;
            return false;
        }
        /// <summary>
        /// groupId is used as a room id; the call silently does nothing if the room is missing or
        /// it has no unresolved violation with ruleName, and only the first such violation is
        /// changed.
        /// </summary>
        public void SetExplanationInViolation(int groupId, string ruleName, string ignoredExplanation)
        {
            InspectRoomDoc rioomDoc;
            if (!GetRoomFromId(groupId, out rioomDoc))
                return;
            else
            {
                InspectViolationDoc doc;
                // Resolved violations are skipped by this lookup, so an explanation cannot be
                // attached to a violation once IsResolved is true.
                if (rioomDoc.GetUnresolvedViolationFromId(ruleName, out doc))
                    doc.IgnoredExplanationViolationLevel = ignoredExplanation;
            }
        }
        /// <summary>
        /// Rebuilds IgnoredExplanation from scratch on every call by walking every violation of
        /// every room; it also clears the explanations stored on resolved violations, so it changes
        /// child nodes as well as the estimate attribute.
        /// </summary>
        public void CompileInspectionLevelExplanationFromViolationExplanations()
        {
            // Starts empty, so if no unresolved violation carries an explanation the estimate
            // attribute is overwritten with an empty string.
            string compiledExpl = "";
            foreach (InspectRoomDoc room in this)
            {
                foreach (InspectViolationDoc vio in room)
                {
                    // A resolved violation never contributes; its stored explanation is blanked,
                    // and the write happens only when something is there to clear.
                    if (vio.IsResolved)
                    {
                        if (!String.IsNullOrEmpty(vio.IgnoredExplanationViolationLevel))
                            vio.IgnoredExplanationViolationLevel = "";
                    }
                    else if (!String.IsNullOrEmpty(vio.IgnoredExplanationViolationLevel))
                    {
                        // This is a substring test, not an exact match: explanations "A", "B", "A"
                        // give "A||B", but "AB" followed by "A" gives just "AB", because "A" is
                        // already contained.
                        if (!compiledExpl.Contains(vio.IgnoredExplanationViolationLevel))
                        {
                            // The separator "||" goes only between entries, so a single
                            // explanation produces no leading or trailing separator.
                            if (compiledExpl.Length > 0)
                                compiledExpl += "||";

                            compiledExpl += vio.IgnoredExplanationViolationLevel;
                        }
                    }
                }
            }
            // Written even when unchanged, so readers of IgnoredExplanation see the compiled form
            // only after this method has run.
            IgnoredExplanation = compiledExpl;
        }

        /// <summary>
        /// Returns the first unresolved matching violation's explanation, or string.Empty when the
        /// room or violation is missing or its explanation has length zero.
        /// </summary>
        public string GetExplanationFromViolation(int groupId, string ruleName)
        {
            InspectRoomDoc rioomDoc;
            if (GetRoomFromId(groupId, out rioomDoc))
            {
                InspectViolationDoc doc;
                if (rioomDoc.GetUnresolvedViolationFromId(ruleName, out doc) &&
                    doc.IgnoredExplanationViolationLevel.Length > 0)
                {
                    return doc.IgnoredExplanationViolationLevel;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// True only when GetExplanationFromViolation yields a non-empty string, so resolved
        /// violations always report false.
        /// </summary>
        public bool ViolationHasExplanation(int grpId, string ruleName)
        {
            var reason = GetExplanationFromViolation(grpId, ruleName);
            return !string.IsNullOrEmpty(reason);
        }

        /// <summary>
        /// Estimate-level attribute holding the "||"-joined text built by
        /// CompileInspectionLevelExplanationFromViolationExplanations.
        /// </summary>
        public string IgnoredExplanation 
        { 
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrIgnoredExplanation); }
            set { Write(AttrIgnoredExplanation, value); }
        }

        /// <summary>
        /// Persisted counter behind NextAvailViolationId; setting it directly does not take
        /// _lockObj.
        /// </summary>
        public int LastViolationId
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(AttrLastViolationId); }
            set { Write(AttrLastViolationId, value); }
        }

        /// <summary>
        /// Per-instance lock guarding the read-increment-write in NextAvailViolationId.
        /// </summary>
        private readonly object _lockObj = new object();

        /// <summary>
        /// Reading this property changes state: each get returns a new id and stores it, so merely
        /// inspecting the value in code also consumes an id.
        /// </summary>
        public int NextAvailViolationId
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                lock (_lockObj)
                {
                    // Reads, adds one and writes back under the lock, so two threads sharing this
                    // instance cannot get the same id; a stored 5 yields 6 and leaves 6 stored. At
                    // int.MaxValue, checked throws OverflowException before anything is written.
                    return (LastViolationId = checked(LastViolationId + 1));
                }
            }
        }
    }

    /// <summary>
    /// Room node holding InspectViolationDoc children; it is identified by RoomId, which the
    /// estimate lookups match against.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class InspectRoomDoc : XactDocContainer<InspectViolationDoc>
    {
        /// <summary>
        /// Element tag passed to the base by the parameterless constructor.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOM");
        internal static readonly XMLTag AttrRoomId = XMLTagStrings.GetTag("roomID");
        internal static readonly XMLTag AttrRoomDesc = XMLTagStrings.GetTag("roomDesc");

        public InspectRoomDoc()
            : base(TAG_NAME)
        {
        }

        public InspectRoomDoc(InspectRoomDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Returns the first child that is not resolved and whose RuleName equals ruleName using
        /// ordinal string equality; a resolved violation with the same rule name is passed over.
        /// violation is set to null up front, so it is null whenever the result is false.
        /// </summary>
        public bool GetUnresolvedViolationFromId(string ruleName, out InspectViolationDoc violation)
        {
            violation = null;
            foreach (InspectViolationDoc doc in this)
            {
                if ((!doc.IsResolved) && (doc.RuleName == ruleName))
                {
                    violation = doc;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Id matched by InspectEstimateDoc.GetRoomFromId; the estimate methods pass it in as
        /// groupId.
        /// </summary>
        public int RoomId
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(AttrRoomId); }
            set { Write(AttrRoomId, value); }
        }

        public string RoomDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrRoomDesc); }
            set { Write(AttrRoomDesc, value); }
        }

    }

    /// <summary>
    /// One rule violation within a room; its sub-elements, the before snapshot and the resolution,
    /// are created lazily and cached in the two fields below.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class InspectViolationDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VIOLATION");
        
        internal static readonly XMLTag AttrRuleId = XMLTagStrings.GetTag("ruleID");
        internal static readonly XMLTag AttrXnRuleId = XMLTagStrings.GetTag("xnRuleID");
        internal static readonly XMLTag AttrUniqueViolationId = XMLTagStrings.GetTag("uniqueViolationId");
        internal static readonly XMLTag AttrRuleDesc = XMLTagStrings.GetTag("ruleDesc");
        internal static readonly XMLTag AttrRuleText = XMLTagStrings.GetTag("ruleText");
        internal static readonly XMLTag AttrIsResolved = XMLTagStrings.GetTag("isResolved");
        internal static readonly XMLTag AttrSavings = XMLTagStrings.GetTag("savings");
        internal static readonly XMLTag AttrIgnoredExplanationViolationLevel = XMLTagStrings.GetTag("ignoredExplanationViolationLevel");
        internal static readonly XMLTag AttrConvertedFromVersion = XMLTagStrings.GetTag("convertedFromVersion");
        internal static readonly XMLTag AttrOverageBefore = XMLTagStrings.GetTag("overageBefore");
        internal static readonly XMLTag AttrOverageAfter = XMLTagStrings.GetTag("overageAfter");
        internal static readonly XMLTag AttrMaxValue = XMLTagStrings.GetTag("maxValue");
        internal static readonly XMLTag AttrXnetDesc = XMLTagStrings.GetTag("xnetDesc");
        internal static readonly XMLTag AttrBaseDeletedAmount = XMLTagStrings.GetTag("baseDeletedAmount");
        internal static readonly XMLTag AttrGrandTotalBefore = XMLTagStrings.GetTag("grandTotalBefore");
        internal static readonly XMLTag AttrGrandTotalAfter = XMLTagStrings.GetTag("grandTotalAfter");
        /// <summary>
        /// Null until InspectBefore is first read, or until it is copied from a peer.
        /// </summary>
        private InspectBeforeDoc _inspectBefore;
        private InspectResolutionDoc _inspectResolution;

        public InspectViolationDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copies a sub-element only if the peer already created it; otherwise the field stays null
        /// and is created on first access, attached to this node.
        /// </summary>
        public InspectViolationDoc(InspectViolationDoc peer)
            : base(peer)
        {
            if (peer._inspectResolution != null)
                _inspectResolution = new InspectResolutionDoc(peer._inspectResolution);
            if (peer._inspectBefore != null)
                _inspectBefore = new InspectBeforeDoc(peer._inspectBefore);
        }

        /// <summary>
        /// Stores GrandTotalBefore minus GrandTotalAfter, passed through SysMath.Round with 2; for
        /// example, totals 150 and 100 store 50. Both totals must be set before this is called.
        /// </summary>
        public void CalculateBaseDeletedAmount()
        {
            double amt = this.GrandTotalBefore - this.GrandTotalAfter;
            this.BaseDeletedAmount = SysMath.Round(amt, 2);
        }

        /// <summary>
        /// Reads and writes the ruleID attribute; this is the key the room and estimate lookups
        /// compare against.
        /// </summary>
        public string RuleName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrRuleId); }
            set { Write(AttrRuleId, value); }
        }

        public int XactNetRuleId
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(AttrXnRuleId); }
            set { Write(AttrXnRuleId, value); }
        }

        /// <summary>
        /// Stored as given; the code shown does not fill it from NextAvailViolationId.
        /// </summary>
        public int UniqueViolationId
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(AttrUniqueViolationId); }
            set { Write(AttrUniqueViolationId, value); }
        }

        public string RuleDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrRuleDesc); }
            set { Write(AttrRuleDesc, value); }
        }

        public string RuleText
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrRuleText); }
            set { Write(AttrRuleText, value); }
        }

        /// <summary>
        /// Controls visibility: the unresolved-violation lookups skip this violation once it is
        /// true, and compiling the estimate explanation clears its explanation.
        /// </summary>
        public bool IsResolved
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(AttrIsResolved); }
            set { WriteEmptyIsSig(AttrIsResolved, value); }
        }

        /// <summary>
        /// Read-only here; the value comes only from the XML already stored under savings.
        /// </summary>
        public double Savings
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrSavings); }
        }

        public double BaseDeletedAmount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrBaseDeletedAmount); }
            set { WriteEmptyIsSig(AttrBaseDeletedAmount, value); }
        }

        public int ConvertedFromVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(AttrConvertedFromVersion); }
            set { Write(AttrConvertedFromVersion, value); }
        }

        /// <summary>
        /// Per-violation explanation gathered into the estimate's IgnoredExplanation.
        /// </summary>
        public string IgnoredExplanationViolationLevel
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrIgnoredExplanationViolationLevel); }
            set { Write(AttrIgnoredExplanationViolationLevel, value); }
        }

        /// <summary>
        /// Read-only; populated only from stored XML.
        /// </summary>
        public double OverageBefore
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrOverageBefore); }
        }

        /// <summary>
        /// Read-only; populated only from stored XML.
        /// </summary>
        public double OverageAfter
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrOverageAfter); }
        }

        public double GrandTotalBefore
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrGrandTotalBefore); }
            set { WriteEmptyIsSig(AttrGrandTotalBefore, value); }
        }

        public double GrandTotalAfter
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrGrandTotalAfter); }
            set { WriteEmptyIsSig(AttrGrandTotalAfter, value); }
        }

        public double MaxValue
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrMaxValue); }
            set { Write(AttrMaxValue, value); }
        }

        public string XnetDescription
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrXnetDesc); }
            set { Write(AttrXnetDesc, value); }
        }

       
        /// <summary>
        /// Lazily created on first read with this violation as its parent; later reads return the
        /// same cached instance until DestroySubElements clears it.
        /// </summary>
        public InspectBeforeDoc InspectBefore
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _inspectBefore ?? (_inspectBefore = new InspectBeforeDoc(this)); }
        }

        /// <summary>
        /// Same lazy, cached pattern as InspectBefore, under the RESOLUTION tag.
        /// </summary>
        public InspectResolutionDoc InspectResolution
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _inspectResolution ?? (_inspectResolution = new InspectResolutionDoc(this)); }
        }

        /// <summary>
        /// Drops both cached sub-elements, so the next read of either property builds a new node
        /// attached to this violation.
        /// </summary>
        protected override void DestroySubElements()
        {
            _inspectBefore = null;
            _inspectResolution = null;
        }

    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class InspectBaseDoc : XactDocContainer<InspectItemDoc>
    {
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("BASE");
        internal static readonly XMLTag AttrDateTime = XMLTagStrings.GetTag("dateTime");
        internal static readonly XMLTag AttrOverage = XMLTagStrings.GetTag("overage");

        /// <summary>
        /// The tag is supplied by the caller, so one base serves both the RESOLUTION and the
        /// BEFORE_INSPECTION elements.
        /// </summary>
        public InspectBaseDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }

        public InspectBaseDoc(InspectBaseDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Linear scan by item Id in container order; the first match wins, and when nothing
        /// matches doc is null and the result is false.
        /// </summary>
        public bool GetInspectItemDocFromId(int id, out InspectItemDoc doc)
        {
            foreach (InspectItemDoc item in this)
            {
                if (id != item.Id)
                    continue;
                doc = item;
                return true;
            }
            doc = null;
            return false;
        }


        /// <summary>
        /// Timestamp attribute shared by both snapshot kinds.
        /// </summary>
        public XWDateTime DateTime
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(AttrDateTime); }
            set { Write(AttrDateTime, value); }
        }

        /// <summary>
        /// Overage attribute shared by both snapshot kinds.
        /// </summary>
        public double Overage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrOverage); }
            set { Write(AttrOverage, value); }
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class InspectResolutionDoc : InspectBaseDoc
    {
        /// <summary>
        /// Element tag used when this node is created lazily from
        /// InspectViolationDoc.InspectResolution.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RESOLUTION");
        internal static readonly XMLTag AttrDesc = XMLTagStrings.GetTag("desc");
        internal static readonly XMLTag AttrResolvedByAdd = XMLTagStrings.GetTag("resolvedByAdd");

        public InspectResolutionDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public InspectResolutionDoc(InspectResolutionDoc peer) : base(peer) {}

        public string Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrDesc); }
            set { Write(AttrDesc, value); }
        }

        /// <summary>
        /// Read with ReadBool and written with the plain Write overload for a bool.
        /// </summary>
        public bool ResolvedByAdd
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(AttrResolvedByAdd); }
            set { Write(AttrResolvedByAdd, value); }
        }

    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class InspectBeforeDoc : InspectBaseDoc
    {
        /// <summary>
        /// Element tag used when this node is created lazily from
        /// InspectViolationDoc.InspectBefore.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BEFORE_INSPECTION");

        public InspectBeforeDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public InspectBeforeDoc(InspectBeforeDoc peer) : base(peer) {}
    }



    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class InspectItemDoc : XactDocContainer<InspectActivityDoc>
    {
        /// <summary>
        /// Item node inside a snapshot; it holds InspectActivityDoc children and is found by Id
        /// through InspectBaseDoc.GetInspectItemDocFromId.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");
        internal static readonly XMLTag AttrId = XMLTagStrings.GetTag("itemID");
        internal static readonly XMLTag AttrCat = XMLTagStrings.GetTag("cat");
        internal static readonly XMLTag AttrSel = XMLTagStrings.GetTag("sel");
        internal static readonly XMLTag AttrQty = XMLTagStrings.GetTag("qty");
        internal static readonly XMLTag AttrUnitCost = XMLTagStrings.GetTag("unitCost");
        internal static readonly XMLTag AttrUnit = XMLTagStrings.GetTag("unit");
        internal static readonly XMLTag AttrAct = XMLTagStrings.GetTag("act");
        internal static readonly XMLTag AttrItemTotal = XMLTagStrings.GetTag("itemTotal");

        public InspectItemDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Key matched by InspectBaseDoc.GetInspectItemDocFromId.
        /// </summary>
        public int Id
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(AttrId); }
            set { Write(AttrId, value); }
        }

        public string Cat
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrCat); }
            set { Write(AttrCat, value); }
        }

        public string Sel
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrSel); }
            set { Write(AttrSel, value); }
        }

        public double Qty
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrQty); }
            set { WriteEmptyIsSig(AttrQty, value); }
        }

        public double UnitCost
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrUnitCost); }
            set { WriteEmptyIsSig(AttrUnitCost, value); }
        }

        public string Unit
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrUnit); }
            set { Write(AttrUnit, value); }
        }

        public string Act
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrAct); }
            set { Write(AttrAct, value); }
        }

        public double ItemTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrItemTotal); }
            set { WriteEmptyIsSig(AttrItemTotal, value); }
        }

    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class InspectActivityDoc : XactDocContained
    {
        /// <summary>
        /// Leaf node under an item, with only a type and a cost attribute.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACT");
        internal static readonly XMLTag AttrType = XMLTagStrings.GetTag("type");
        internal static readonly XMLTag AttrCost = XMLTagStrings.GetTag("cost");

        public InspectActivityDoc()
            : base(TAG_NAME)
        {
        }

        public string Type
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(AttrType); }
            set { WriteEmptyIsSig(AttrType, value); }
        }

        public double Cost
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(AttrCost); }
            set { WriteEmptyIsSig(AttrCost, value); }
        }

    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class InspectInvalidFieldDoc : XactDocContained
    {
        /// <summary>
        /// Tags for an invalid-field leaf; they are private, so only this class reads and writes
        /// these attributes.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INVALID_FIELD");
        private static readonly XMLTag ATTR_INVALID_FIELD = XMLTagStrings.GetTag("invalidField");
        private static readonly XMLTag ATTR_INPUT_STATUS = XMLTagStrings.GetTag("inputStatus");

        public InspectInvalidFieldDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Integer code compared against requiredFieldEnum in RemovedInvalidFieldByField.
        /// </summary>
        public int InvalidField
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_INVALID_FIELD); }
            set { Write(ATTR_INVALID_FIELD, value); }
        }

        public int InputStatus
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_INPUT_STATUS); }
            set { Write(ATTR_INPUT_STATUS, value); }
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class InspectInvalidFieldsDoc : XactDocContainer<InspectInvalidFieldDoc>
    {
        /// <summary>
        /// Container of InspectInvalidFieldDoc entries.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INVALID_FIELDS");

        public InspectInvalidFieldsDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Creates the container attached to the given parent document.
        /// </summary>
        public InspectInvalidFieldsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #region Public Methods

        /// <summary>
        /// Builds a new list on each call that holds the same child objects in container order;
        /// changing the list does not change the container, but editing an entry does.
        /// </summary>
        public System.Collections.Generic.List<InspectInvalidFieldDoc> GetInvalidFields()
        {
            var invalidFields = new System.Collections.Generic.List<InspectInvalidFieldDoc>();

            foreach (InspectInvalidFieldDoc field in this)
            {
                invalidFields.Add(field);
            }

            return invalidFields;
        }

        /// <summary>
        /// remove the first invalid field that we find that equals a field
        /// </summary>
        public void RemovedInvalidFieldByField(int requiredFieldEnum)
        {
            // Finds the first entry whose InvalidField equals requiredFieldEnum; later duplicates
            // stay, and no match leaves the container unchanged.
            foreach (InspectInvalidFieldDoc field in this)
            {
                if (field.InvalidField == requiredFieldEnum)
                {
                    // Returning right after Remove means the loop never advances over a container
                    // that has just changed.
                    this.Remove(field);
                    return;
                }
            }
        }
        #endregion
    }
}
