/*
 * Maps one "finalReport" XML element onto typed C# properties, so callers can read and write
 * report figures without handling tag names themselves. Each property pairs a static XMLTag with a
 * read helper (ReadString or ReadDouble) and the shared write helper WriteEmptyIsSig. No field in
 * this class holds a property value apart from one cached child object. Forty-four money figures
 * form a grid of eleven measures, each split by building or contents and by main assn or
 * appurtenant unit. After the grid come one claim total, several name and date strings, and a
 * lazily created child element for QualifiedForRcCoverage, which DestroySubElements drops so the
 * next access builds a new one.
 */
using System;


using Core.Data;
using Core.Sys;


namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Final report data.
    /// </summary>
    public class FinalReportDoc : XactDoc
    {
        /// <summary>
        /// Element tag, resolved once when the type initializes. Static readonly fields initialize
        /// in textual order, so it is ready before any constructor runs. The default constructor,
        /// the parent constructor and EleTag all use this one value.
        /// </summary>
        private static readonly XMLTag TagName = XMLTagStrings.GetTag("finalReport");
        /// <summary>
        /// Cached wrapper for the QualifiedForRcCoverage child element. It is null until that
        /// property is first read or written, and DestroySubElements resets it to null. Only the
        /// QualifiedForRcCoverage accessors assign it.
        /// </summary>
        private QualifiedForRcCoverageDoc _qualifiedForCoverageDoc;
        /// <summary>
        /// Attribute tags follow, one for each property below. Each string is looked up once
        /// through XMLTagStrings.GetTag and shared by both accessors, so a property's getter and
        /// setter always address the same attribute. Changing a string here changes what both of
        /// them address.
        /// </summary>
        private static readonly XMLTag AttrFinalreportdate = XMLTagStrings.GetTag("finalReportDate");
        private static readonly XMLTag AttrAdjustingfilenumber = XMLTagStrings.GetTag("adjustingFileNumber");
        /// <summary>
        /// The next forty-four tags form eleven groups of four. Within each group the order is
        /// building main assn, building appurtenant unit, contents main assn, contents appurtenant
        /// unit, and the properties below keep the same order.
        /// </summary>
        private static readonly XMLTag AttrRcvpropertyvaluebuildingmainassn = XMLTagStrings.GetTag("rcvPropertyValueBuildingMainAssn");
        private static readonly XMLTag AttrRcvpropertyvaluebuildingappurtenantunit = XMLTagStrings.GetTag("rcvPropertyValueBuildingAppurtenantUnit");
        private static readonly XMLTag AttrRcvpropertyvaluecontentsmainassn = XMLTagStrings.GetTag("rcvPropertyValueContentsMainAssn");
        private static readonly XMLTag AttrRcvpropertyvaluecontentsappurtenantunit = XMLTagStrings.GetTag("rcvPropertyValueContentsAppurtenantUnit");
        private static readonly XMLTag AttrAcvpropertyvaluebuildingmainassn = XMLTagStrings.GetTag("acvPropertyValueBuildingMainAssn");
        private static readonly XMLTag AttrAcvpropertyvaluebuildingappurtenantunit = XMLTagStrings.GetTag("acvPropertyValueBuildingAppurtenantUnit");
        private static readonly XMLTag AttrAcvpropertyvaluecontentsmainassn = XMLTagStrings.GetTag("acvPropertyValueContentsMainAssn");
        private static readonly XMLTag AttrAcvpropertyvaluecontentsappurtenantunit = XMLTagStrings.GetTag("acvPropertyValueContentsAppurtenantUnit");
        private static readonly XMLTag AttrRcvgrosslossbuildingmainassn = XMLTagStrings.GetTag("rcvGrossLossBuildingMainAssn");
        private static readonly XMLTag AttrRcvgrosslossbuildingappurtenantunit = XMLTagStrings.GetTag("rcvGrossLossBuildingAppurtenantUnit");
        private static readonly XMLTag AttrRcvgrosslosscontentsmainassn = XMLTagStrings.GetTag("rcvGrossLossContentsMainAssn");
        private static readonly XMLTag AttrRcvgrosslosscontentsappurtenantunit = XMLTagStrings.GetTag("rcvGrossLossContentsAppurtenantUnit");
        private static readonly XMLTag AttrAcvcovereddamagebuildingmainassn = XMLTagStrings.GetTag("acvCoveredDamageBuildingMainAssn");
        private static readonly XMLTag AttrAcvcovereddamagebuildingappurtenantunit = XMLTagStrings.GetTag("acvCoveredDamageBuildingAppurtenantUnit");
        private static readonly XMLTag AttrAcvcovereddamagecontentsmainassn = XMLTagStrings.GetTag("acvCoveredDamageContentsMainAssn");
        private static readonly XMLTag AttrAcvcovereddamagecontentsappurtenantunit = XMLTagStrings.GetTag("acvCoveredDamageContentsAppurtenantUnit");
        private static readonly XMLTag AttrRemovalprotectionbuildingmainassn = XMLTagStrings.GetTag("removalProtectionBuildingMainAssn");
        private static readonly XMLTag AttrRemovalprotectionbuildingappurtenantunit = XMLTagStrings.GetTag("removalProtectionBuildingAppurtenantUnit");
        private static readonly XMLTag AttrRemovalprotectioncontentsmainassn = XMLTagStrings.GetTag("removalProtectionContentsMainAssn");
        private static readonly XMLTag AttrRemovalprotectioncontentsappurtenantunit = XMLTagStrings.GetTag("removalProtectionContentsAppurtenantUnit");
        private static readonly XMLTag AttrAcvtotallossbuildingmainassn = XMLTagStrings.GetTag("acvTotalLossBuildingMainAssn");
        private static readonly XMLTag AttrAcvtotallossbuildingappurtenantunit = XMLTagStrings.GetTag("acvTotalLossBuildingAppurtenantUnit");
        private static readonly XMLTag AttrAcvtotallosscontentsmainassn = XMLTagStrings.GetTag("acvTotalLossContentsMainAssn");
        private static readonly XMLTag AttrAcvtotallosscontentsappurtenantunit = XMLTagStrings.GetTag("acvTotalLossContentsAppurtenantUnit");
        private static readonly XMLTag AttrLesssalvagebuildingmainassn = XMLTagStrings.GetTag("lessSalvageBuildingMainAssn");
        private static readonly XMLTag AttrLesssalvagebuildingappurtenantunit = XMLTagStrings.GetTag("lessSalvageBuildingAppurtenantUnit");
        private static readonly XMLTag AttrLesssalvagecontentsmainassn = XMLTagStrings.GetTag("lessSalvageContentsMainAssn");
        private static readonly XMLTag AttrLesssalvagecontentsappurtenantunit = XMLTagStrings.GetTag("lessSalvageContentsAppurtenantUnit");
        private static readonly XMLTag AttrLessdeductiblebuildingmainassn = XMLTagStrings.GetTag("lessDeductibleBuildingMainAssn");
        private static readonly XMLTag AttrLessdeductiblebuildingappurtenantunit = XMLTagStrings.GetTag("lessDeductibleBuildingAppurtenantUnit");
        private static readonly XMLTag AttrLessdeductiblecontentsmainassn = XMLTagStrings.GetTag("lessDeductibleContentsMainAssn");
        private static readonly XMLTag AttrLessdeductiblecontentsappurtenantunit = XMLTagStrings.GetTag("lessDeductibleContentsAppurtenantUnit");
        private static readonly XMLTag AttrExcessoverlimitbuildingmainassn = XMLTagStrings.GetTag("excessOverLimitBuildingMainAssn");
        private static readonly XMLTag AttrExcessoverlimitbuildingappurtenantunit = XMLTagStrings.GetTag("excessOverLimitBuildingAppurtenantUnit");
        private static readonly XMLTag AttrExcessoverlimitcontentsmainassn = XMLTagStrings.GetTag("excessOverLimitContentsMainAssn");
        private static readonly XMLTag AttrExcessoverlimitcontentsappurtenantunit = XMLTagStrings.GetTag("excessOverLimitContentsAppurtenantUnit");
        private static readonly XMLTag AttrAcvclaimpayablebuildingmainassn = XMLTagStrings.GetTag("acvClaimPayableBuildingMainAssn");
        private static readonly XMLTag AttrAcvclaimpayablebuildingappurtenantunit = XMLTagStrings.GetTag("acvClaimPayableBuildingAppurtenantUnit");
        private static readonly XMLTag AttrAcvclaimpayablecontentsmainassn = XMLTagStrings.GetTag("acvClaimPayableContentsMainAssn");
        private static readonly XMLTag AttrAcvclaimpayablecontentsappurtenantunit = XMLTagStrings.GetTag("acvClaimPayableContentsAppurtenantUnit");
        private static readonly XMLTag AttrDamagefromothercausebuildingmainassn = XMLTagStrings.GetTag("damageFromOtherCauseBuildingMainAssn");
        private static readonly XMLTag AttrDamagefromothercausebuildingappurtenantunit = XMLTagStrings.GetTag("damageFromOtherCauseBuildingAppurtenantUnit");
        private static readonly XMLTag AttrDamagefromothercausecontentsmainassn = XMLTagStrings.GetTag("damageFromOtherCauseContentsMainAssn");
        private static readonly XMLTag AttrDamagefromothercausecontentsappurtenantunit = XMLTagStrings.GetTag("damageFromOtherCauseContentsAppurtenantUnit");
        /// <summary>
        /// Single claim figure that stands outside the four-way split, read as a double like the
        /// grid above.
        /// </summary>
        private static readonly XMLTag AttrRcclaim = XMLTagStrings.GetTag("rcClaim");
        /// <summary>
        /// Name tags: one insured slot and four mortgagee slots, numbered 1 to 4 with no list
        /// behind them, so a fifth name would need a new tag and property.
        /// </summary>
        private static readonly XMLTag AttrInsured1Name = XMLTagStrings.GetTag("insured1Name");
        private static readonly XMLTag AttrMortgagee1Name = XMLTagStrings.GetTag("mortgagee1Name");
        private static readonly XMLTag AttrMortgagee2Name = XMLTagStrings.GetTag("mortgagee2Name");
        private static readonly XMLTag AttrMortgagee3Name = XMLTagStrings.GetTag("mortgagee3Name");
        private static readonly XMLTag AttrMortgagee4Name = XMLTagStrings.GetTag("mortgagee4Name");
        /// <summary>
        /// Read as a string by DateOfLoss, like finalReportDate at the top; neither date is parsed
        /// in this class.
        /// </summary>
        private static readonly XMLTag AttrDateofloss = XMLTagStrings.GetTag("dateOfLoss");

        /// <summary>
        /// Builds a report element with no parent, tagged with TagName.
        /// </summary>
        public FinalReportDoc() : base(TagName) { }
        /// <summary>
        /// Copy constructor: passes the peer to the base without using TagName. This constructor
        /// does not copy _qualifiedForCoverageDoc itself.
        /// </summary>
        public FinalReportDoc(FinalReportDoc peer) : base(peer) { }
        /// <summary>
        /// Builds the element as a child of parent, tagged with TagName.
        /// </summary>
        public FinalReportDoc(XactDoc parent) : base(parent, TagName) { }

        /// <summary>
        /// Gives the base class this element's tag. It returns the same static TagName the
        /// constructors use, so the two cannot drift apart.
        /// </summary>
        protected override XMLTag EleTag { get { return TagName; } }
        /// <summary>
        /// Typed overload that narrows the base Assign to another FinalReportDoc. It adds no work
        /// of its own and does not touch _qualifiedForCoverageDoc.
        /// </summary>
        public void Assign(FinalReportDoc peer) { base.Assign(peer); }

        /// <summary>
        /// Hook from XactDoc for releasing child wrappers. The cached QualifiedForRcCoverageDoc is
        /// the only one held here, so clearing it is enough; the next QualifiedForRcCoverage access
        /// then creates a new one with this report as parent.
        /// </summary>
        protected override void DestroySubElements() { _qualifiedForCoverageDoc = null; }

        /// <summary>
        /// String attribute read through ReadString. Like every property here, it has no backing
        /// field: each get goes back to the element and each set goes straight to WriteEmptyIsSig.
        /// The SchemaMethod attribute on the getter is metadata only and does not change what the
        /// accessors do.
        /// </summary>
        public string FinalReportDate { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(AttrFinalreportdate); } set { WriteEmptyIsSig(AttrFinalreportdate, value); } }
        /// <summary>
        /// Kept as a string, so no numeric parsing of the file number happens in this class.
        /// </summary>
        public string AdjustingFileNumber { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(AttrAdjustingfilenumber); } set { WriteEmptyIsSig(AttrAdjustingfilenumber, value); } }
        /// <summary>
        /// First of the forty-four grid values. Each is read by ReadDouble and written by the same
        /// WriteEmptyIsSig call the strings use, here with a double argument. Example: setting this
        /// to 1250.5 passes the rcvPropertyValueBuildingMainAssn tag and 1250.5 to WriteEmptyIsSig,
        /// and a later get reads that same tag back through ReadDouble.
        /// </summary>
        public double RcvPropertyValueBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcvpropertyvaluebuildingmainassn); } set { WriteEmptyIsSig(AttrRcvpropertyvaluebuildingmainassn, value); } }
        /// <summary>
        /// Differs from the property above only in the AppurtenantUnit tag it addresses; the
        /// helpers and schema marking are the same.
        /// </summary>
        public double RcvPropertyValueBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcvpropertyvaluebuildingappurtenantunit); } set { WriteEmptyIsSig(AttrRcvpropertyvaluebuildingappurtenantunit, value); } }
        /// <summary>
        /// Contents counterpart of the building figures. Building and Contents share one pattern,
        /// so a new measure needs four tags and four properties in this same order.
        /// </summary>
        public double RcvPropertyValueContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcvpropertyvaluecontentsmainassn); } set { WriteEmptyIsSig(AttrRcvpropertyvaluecontentsmainassn, value); } }
        public double RcvPropertyValueContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcvpropertyvaluecontentsappurtenantunit); } set { WriteEmptyIsSig(AttrRcvpropertyvaluecontentsappurtenantunit, value); } }
        /// <summary>
        /// ACV counterpart of the RCV property values above, stored under its own tag. Nothing here
        /// links the two or computes one from the other.
        /// </summary>
        public double AcvPropertyValueBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvpropertyvaluebuildingmainassn); } set { WriteEmptyIsSig(AttrAcvpropertyvaluebuildingmainassn, value); } }
        public double AcvPropertyValueBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvpropertyvaluebuildingappurtenantunit); } set { WriteEmptyIsSig(AttrAcvpropertyvaluebuildingappurtenantunit, value); } }
        public double AcvPropertyValueContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvpropertyvaluecontentsmainassn); } set { WriteEmptyIsSig(AttrAcvpropertyvaluecontentsmainassn, value); } }
        public double AcvPropertyValueContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvpropertyvaluecontentsappurtenantunit); } set { WriteEmptyIsSig(AttrAcvpropertyvaluecontentsappurtenantunit, value); } }
        /// <summary>
        /// Gross loss figures. Each of the four is a separate attribute, and no property in this
        /// class sums them or checks them against the property values above.
        /// </summary>
        public double RcvGrossLossBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcvgrosslossbuildingmainassn); } set { WriteEmptyIsSig(AttrRcvgrosslossbuildingmainassn, value); } }
        public double RcvGrossLossBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcvgrosslossbuildingappurtenantunit); } set { WriteEmptyIsSig(AttrRcvgrosslossbuildingappurtenantunit, value); } }
        public double RcvGrossLossContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcvgrosslosscontentsmainassn); } set { WriteEmptyIsSig(AttrRcvgrosslosscontentsmainassn, value); } }
        public double RcvGrossLossContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcvgrosslosscontentsappurtenantunit); } set { WriteEmptyIsSig(AttrRcvgrosslosscontentsappurtenantunit, value); } }
        /// <summary>
        /// Covered damage grid. Values are stored exactly as given, with no range check here, so
        /// zero or negative figures pass to WriteEmptyIsSig unchanged.
        /// </summary>
        public double AcvCoveredDamageBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvcovereddamagebuildingmainassn); } set { WriteEmptyIsSig(AttrAcvcovereddamagebuildingmainassn, value); } }
        public double AcvCoveredDamageBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvcovereddamagebuildingappurtenantunit); } set { WriteEmptyIsSig(AttrAcvcovereddamagebuildingappurtenantunit, value); } }
        public double AcvCoveredDamageContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvcovereddamagecontentsmainassn); } set { WriteEmptyIsSig(AttrAcvcovereddamagecontentsmainassn, value); } }
        public double AcvCoveredDamageContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvcovereddamagecontentsappurtenantunit); } set { WriteEmptyIsSig(AttrAcvcovereddamagecontentsappurtenantunit, value); } }
        /// <summary>
        /// Removal protection figures, with the same four-way split and the same read and write
        /// helpers.
        /// </summary>
        public double RemovalProtectionBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRemovalprotectionbuildingmainassn); } set { WriteEmptyIsSig(AttrRemovalprotectionbuildingmainassn, value); } }
        public double RemovalProtectionBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRemovalprotectionbuildingappurtenantunit); } set { WriteEmptyIsSig(AttrRemovalprotectionbuildingappurtenantunit, value); } }
        public double RemovalProtectionContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRemovalprotectioncontentsmainassn); } set { WriteEmptyIsSig(AttrRemovalprotectioncontentsmainassn, value); } }
        public double RemovalProtectionContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRemovalprotectioncontentsappurtenantunit); } set { WriteEmptyIsSig(AttrRemovalprotectioncontentsappurtenantunit, value); } }
        /// <summary>
        /// Total loss grid. Although it is named as a total, it is stored like any other attribute
        /// and is not derived from the neighbouring figures.
        /// </summary>
        public double AcvTotalLossBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvtotallossbuildingmainassn); } set { WriteEmptyIsSig(AttrAcvtotallossbuildingmainassn, value); } }
        public double AcvTotalLossBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvtotallossbuildingappurtenantunit); } set { WriteEmptyIsSig(AttrAcvtotallossbuildingappurtenantunit, value); } }
        public double AcvTotalLossContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvtotallosscontentsmainassn); } set { WriteEmptyIsSig(AttrAcvtotallosscontentsmainassn, value); } }
        public double AcvTotalLossContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvtotallosscontentsappurtenantunit); } set { WriteEmptyIsSig(AttrAcvtotallosscontentsappurtenantunit, value); } }
        /// <summary>
        /// Salvage figures stored as given. The "Less" prefix is part of the name only, because
        /// this class does no subtraction.
        /// </summary>
        public double LessSalvageBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrLesssalvagebuildingmainassn); } set { WriteEmptyIsSig(AttrLesssalvagebuildingmainassn, value); } }
        public double LessSalvageBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrLesssalvagebuildingappurtenantunit); } set { WriteEmptyIsSig(AttrLesssalvagebuildingappurtenantunit, value); } }
        public double LessSalvageContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrLesssalvagecontentsmainassn); } set { WriteEmptyIsSig(AttrLesssalvagecontentsmainassn, value); } }
        public double LessSalvageContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrLesssalvagecontentsappurtenantunit); } set { WriteEmptyIsSig(AttrLesssalvagecontentsappurtenantunit, value); } }
        /// <summary>
        /// Deductible grid, following the same pattern as salvage.
        /// </summary>
        public double LessDeductibleBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrLessdeductiblebuildingmainassn); } set { WriteEmptyIsSig(AttrLessdeductiblebuildingmainassn, value); } }
        public double LessDeductibleBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrLessdeductiblebuildingappurtenantunit); } set { WriteEmptyIsSig(AttrLessdeductiblebuildingappurtenantunit, value); } }
        public double LessDeductibleContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrLessdeductiblecontentsmainassn); } set { WriteEmptyIsSig(AttrLessdeductiblecontentsmainassn, value); } }
        public double LessDeductibleContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrLessdeductiblecontentsappurtenantunit); } set { WriteEmptyIsSig(AttrLessdeductiblecontentsappurtenantunit, value); } }
        /// <summary>
        /// Excess over limit figures, again four independent attributes.
        /// </summary>
        public double ExcessOverLimitBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrExcessoverlimitbuildingmainassn); } set { WriteEmptyIsSig(AttrExcessoverlimitbuildingmainassn, value); } }
        public double ExcessOverLimitBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrExcessoverlimitbuildingappurtenantunit); } set { WriteEmptyIsSig(AttrExcessoverlimitbuildingappurtenantunit, value); } }
        public double ExcessOverLimitContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrExcessoverlimitcontentsmainassn); } set { WriteEmptyIsSig(AttrExcessoverlimitcontentsmainassn, value); } }
        public double ExcessOverLimitContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrExcessoverlimitcontentsappurtenantunit); } set { WriteEmptyIsSig(AttrExcessoverlimitcontentsappurtenantunit, value); } }
        /// <summary>
        /// Claim payable grid. No code here ties it to gross loss, salvage, deductible or excess,
        /// so setting those figures leaves these values as they were.
        /// </summary>
        public double AcvClaimPayableBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvclaimpayablebuildingmainassn); } set { WriteEmptyIsSig(AttrAcvclaimpayablebuildingmainassn, value); } }
        public double AcvClaimPayableBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvclaimpayablebuildingappurtenantunit); } set { WriteEmptyIsSig(AttrAcvclaimpayablebuildingappurtenantunit, value); } }
        public double AcvClaimPayableContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvclaimpayablecontentsmainassn); } set { WriteEmptyIsSig(AttrAcvclaimpayablecontentsmainassn, value); } }
        public double AcvClaimPayableContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrAcvclaimpayablecontentsappurtenantunit); } set { WriteEmptyIsSig(AttrAcvclaimpayablecontentsappurtenantunit, value); } }
        /// <summary>
        /// Damage from other cause, the last of the eleven measures in the grid.
        /// </summary>
        public double DamageFromOtherCauseBuildingMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrDamagefromothercausebuildingmainassn); } set { WriteEmptyIsSig(AttrDamagefromothercausebuildingmainassn, value); } }
        public double DamageFromOtherCauseBuildingAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrDamagefromothercausebuildingappurtenantunit); } set { WriteEmptyIsSig(AttrDamagefromothercausebuildingappurtenantunit, value); } }
        public double DamageFromOtherCauseContentsMainAssn { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrDamagefromothercausecontentsmainassn); } set { WriteEmptyIsSig(AttrDamagefromothercausecontentsmainassn, value); } }
        public double DamageFromOtherCauseContentsAppurtenantUnit { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrDamagefromothercausecontentsappurtenantunit); } set { WriteEmptyIsSig(AttrDamagefromothercausecontentsappurtenantunit, value); } }
        /// <summary>
        /// Single total outside the grid, read and written as a double like the grid values.
        /// </summary>
        public double RcClaim { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadDouble(AttrRcclaim); } set { WriteEmptyIsSig(AttrRcclaim, value); } }
        /// <summary>
        /// Name strings start here: one insured slot, followed by four numbered mortgagee slots,
        /// each its own attribute.
        /// </summary>
        public string Insured1Name { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(AttrInsured1Name); } set { WriteEmptyIsSig(AttrInsured1Name, value); } }
        /// <summary>
        /// The mortgagee slots are independent, so clearing Mortgagee1Name does not shift
        /// Mortgagee2Name into its place.
        /// </summary>
        public string Mortgagee1Name { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(AttrMortgagee1Name); } set { WriteEmptyIsSig(AttrMortgagee1Name, value); } }
        public string Mortgagee2Name { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(AttrMortgagee2Name); } set { WriteEmptyIsSig(AttrMortgagee2Name, value); } }
        public string Mortgagee3Name { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(AttrMortgagee3Name); } set { WriteEmptyIsSig(AttrMortgagee3Name, value); } }
        public string Mortgagee4Name { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(AttrMortgagee4Name); } set { WriteEmptyIsSig(AttrMortgagee4Name, value); } }
        /// <summary>
        /// Date kept as a string like FinalReportDate; this class does no date parsing or format
        /// check.
        /// </summary>
        public string DateOfLoss { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(AttrDateofloss); } set { WriteEmptyIsSig(AttrDateofloss, value); } }

        /// <summary>
        /// The only property backed by a child element rather than an attribute of this element;
        /// its value lives in a QualifiedForRcCoverageDoc wrapper.
        /// </summary>
        public string QualifiedForRcCoverage
        {
            // Marked SchemaType.Element, unlike the Attribute marking on every property above,
            // which matches the child-element storage below.
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                // Lazy creation: the first get builds the child with this report as parent, so
                // merely reading the value creates the wrapper object. Later reads reuse the
                // cached wrapper until DestroySubElements clears it.
                if (null == _qualifiedForCoverageDoc) { _qualifiedForCoverageDoc = new QualifiedForRcCoverageDoc(this); }
                // The value comes from the child's ElementValue, not from an attribute helper of
                // this element.
                return _qualifiedForCoverageDoc.ElementValue;
            }
            set
            {
                // Same lazy creation as the getter, so a set that comes before any read still has
                // a child to write into.
                if (null == _qualifiedForCoverageDoc) { _qualifiedForCoverageDoc = new QualifiedForRcCoverageDoc(this); }
                // Stores the value on the child; this class keeps no copy of its own.
                _qualifiedForCoverageDoc.ElementValue = value;
            }
        }
    }
}
