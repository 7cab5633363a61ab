/*
 * Exposes a reinspection claim document element as typed properties. Each property reads or writes
 * one named value through the XactDoc base's ReadString, ReadDouble, ReadBool and Write helpers,
 * keyed by the static XMLTag fields declared below. Yes/No/Unset answers are stored as short text
 * codes and translated through one lookup list that the instance builds lazily and every enum
 * property reuses. Most yes/no questions have a matching free-text explanation value. The
 * interface members forward to the class's own properties by casting between two enum types, and
 * RecommendedClaim is computed from three stored amounts rather than kept in the document.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ReinspectionPlusDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc
	{
		/// <summary>
		/// Explicit interface implementation: the getter and setter convert between the interface's
		/// YesNoUnsetEnum and this namespace's YesNoUnsetEnum with a plain cast, which works by
		/// underlying integer value rather than by name. The two enums must therefore keep the same
		/// numeric value for Yes, No and Unset; if one were reordered, a Yes set through the
		/// interface could be stored as No or Unset. The same cast pattern repeats for each of the
		/// yes/no properties in this block.
		/// </summary>
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.CalculationAccurate { get { return (Jalterel.Core.Project.YesNoUnsetEnum)CalculationAccurate; } set { CalculationAccurate = (YesNoUnsetEnum)value; } }
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.InsuredRepairs { get { return (Jalterel.Core.Project.YesNoUnsetEnum)InsuredRepairs; } set { InsuredRepairs = (YesNoUnsetEnum)value; } }
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.InsuredSatisfaction { get { return (Jalterel.Core.Project.YesNoUnsetEnum)InsuredSatisfaction; } set { InsuredSatisfaction = (YesNoUnsetEnum)value; } }
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.MaterialQuality { get { return (Jalterel.Core.Project.YesNoUnsetEnum)MaterialQuality; } set { MaterialQuality = (YesNoUnsetEnum)value; } }
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.ProperPrices { get { return (Jalterel.Core.Project.YesNoUnsetEnum)ProperPrices; } set { ProperPrices = (YesNoUnsetEnum)value; } }
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.RepairsCompleted { get { return (Jalterel.Core.Project.YesNoUnsetEnum)RepairsCompleted; } set { RepairsCompleted = (YesNoUnsetEnum)value; } }
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.RepairsNecessary { get { return (Jalterel.Core.Project.YesNoUnsetEnum)RepairsNecessary; } set { RepairsNecessary = (YesNoUnsetEnum)value; } }
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.RoomDimensions { get { return (Jalterel.Core.Project.YesNoUnsetEnum)RoomDimensions; } set { RoomDimensions = (YesNoUnsetEnum)value; } }
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.ScopeRepairs { get { return (Jalterel.Core.Project.YesNoUnsetEnum)ScopeRepairs; } set { ScopeRepairs = (YesNoUnsetEnum)value; } }
		/// <summary>
		/// Last of the cast-forwarding members; each one routes through the public property of the
		/// same name, so the text-code translation in YesNoUnsetList applies to interface callers
		/// as well.
		/// </summary>
		Jalterel.Core.Project.YesNoUnsetEnum Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc.ValueAtRisk { get { return (Jalterel.Core.Project.YesNoUnsetEnum)ValueAtRisk; } set { ValueAtRisk = (YesNoUnsetEnum)value; } }

		#region declarations
			/// <summary>
			/// Element name handed to the base constructors, so every instance created here is
			/// bound to this tag.
			/// </summary>
			internal static readonly XMLTag TAG_NAME								= XMLTagStrings.GetTag("REINSPECTION_PLUS");

			/// <summary>
			/// Attribute keys are resolved once per type through XMLTagStrings.GetTag and shared by
			/// all instances; each property below uses exactly one of them for both its read and
			/// its write.
			/// </summary>
			internal static readonly XMLTag ATTR_CONTRACTOR_NAME					= XMLTagStrings.GetTag("contractorName");
			internal static readonly XMLTag ATTR_WHO_SELECTED_CONTRACTOR			= XMLTagStrings.GetTag("whoSelectedContractor");
			internal static readonly XMLTag ATTR_REPAIRS_COMPLETED					= XMLTagStrings.GetTag("repairsCompleted");
			/// <summary>
			/// Keys ending in _EXPL hold the free-text explanation that accompanies the yes/no
			/// answer under the key just above, for example repairsCompleted and
			/// repairsCompletedExpl.
			/// </summary>
			internal static readonly XMLTag ATTR_REPAIRS_COMPLETED_EXPL				= XMLTagStrings.GetTag("repairsCompletedExpl");
			internal static readonly XMLTag ATTR_INSURED_REPAIRS					= XMLTagStrings.GetTag("insuredRepairs");
			internal static readonly XMLTag ATTR_INSURED_REPAIRS_EXPL				= XMLTagStrings.GetTag("insuredRepairsExpl");
			internal static readonly XMLTag ATTR_PERCENT_COMPLETED					= XMLTagStrings.GetTag("percentCompleted");
			internal static readonly XMLTag ATTR_PERCENT_COMPLETED_EXPL				= XMLTagStrings.GetTag("percentCompletedExpl");
			internal static readonly XMLTag ATTR_SCOPE_REPAIRS						= XMLTagStrings.GetTag("scopeRepairs");
			internal static readonly XMLTag ATTR_SCOPE_REPAIRS_EXPL					= XMLTagStrings.GetTag("scopeRepairsExpl");
			internal static readonly XMLTag ATTR_REPAIRS_NECESSARY					= XMLTagStrings.GetTag("repairsNecessary");
			internal static readonly XMLTag ATTR_REPAIRS_NECESSARY_EXPL				= XMLTagStrings.GetTag("repairsNecessaryExpl");
			internal static readonly XMLTag ATTR_ROOM_DIMENSIONS					= XMLTagStrings.GetTag("roomDimensions");
			internal static readonly XMLTag ATTR_ROOM_DIMENSIONS_EXPL				= XMLTagStrings.GetTag("roomDimensionsExpl");
			internal static readonly XMLTag ATTR_MATERIAL_QUALITY					= XMLTagStrings.GetTag("materialQuality");
			internal static readonly XMLTag ATTR_MATERIAL_QUALITY_EXPL				= XMLTagStrings.GetTag("materialQualityExpl");
			internal static readonly XMLTag ATTR_PROPER_PRICES						= XMLTagStrings.GetTag("properPrices");
			internal static readonly XMLTag ATTR_PROPER_PRICES_EXPL					= XMLTagStrings.GetTag("properPricesExpl");
			internal static readonly XMLTag ATTR_INSURED_SATISFACTION				= XMLTagStrings.GetTag("insuredSatisfaction");
			internal static readonly XMLTag ATTR_INSURED_SATISFACTION_EXPL			= XMLTagStrings.GetTag("insuredSatisfactionExpl");
			/// <summary>
			/// Salvage and subrogation is kept as free text; unlike the neighbouring questions it
			/// has no enum form and no explanation key.
			/// </summary>
			internal static readonly XMLTag ATTR_SALVAGE_SUBROGATION				= XMLTagStrings.GetTag("salvageSubrogation");
			internal static readonly XMLTag ATTR_VALUE_AT_RISK						= XMLTagStrings.GetTag("valueAtRisk");
			internal static readonly XMLTag ATTR_CALCULATION_ACCURATE				= XMLTagStrings.GetTag("calculationAccurate");
			internal static readonly XMLTag ATTR_CALCULATION_ACCURATE_EXPL			= XMLTagStrings.GetTag("calculationAccurateExpl");
			/// <summary>
			/// The four enclosed-document keys back bool properties.
			/// </summary>
			internal static readonly XMLTag ATTR_ENCLOSED_PHOTOS						= XMLTagStrings.GetTag("enclosedPhotos");
			internal static readonly XMLTag ATTR_ENCLOSED_CONT_SUPPLEMENT			= XMLTagStrings.GetTag("enclosedContSupplements");
			internal static readonly XMLTag ATTR_ENCLOSED_SERVICE_INVOICE			= XMLTagStrings.GetTag("enclosedServiceInvoice");
			internal static readonly XMLTag ATTR_ENCLOSED_VALUATION					= XMLTagStrings.GetTag("enclosedValuation");
			/// <summary>
			/// The invoice total, damaged property and adjustment keys back the three doubles that
			/// RecommendedClaim combines.
			/// </summary>
			internal static readonly XMLTag ATTR_CONTRACTORS_INVOICE_TOTAL			= XMLTagStrings.GetTag("contractorsInvoiceTotal");
			internal static readonly XMLTag ATTR_PROPERTY_DAMAGED					= XMLTagStrings.GetTag("propertyDamaged");
			internal static readonly XMLTag ATTR_INVOICE_ADJUSTMENTS				= XMLTagStrings.GetTag("invoiceAdjustments");
			internal static readonly XMLTag ATTR_INSPECTION_COMPLETED				= XMLTagStrings.GetTag("inspectionCompleted");
			/// <summary>
			/// The deductible key stands alone; no computed property here reads it.
			/// </summary>
			internal static readonly XMLTag ATTR_DED								= XMLTagStrings.GetTag("deductible");

			/// <summary>
			/// Cache for the YesNoUnsetList getter; null until the first enum property or
			/// YesNoUnsetList itself is read on this instance.
			/// </summary>
			private EnumDbUIList<YesNoUnsetEnum> _yesNoUnsetList = null; // see YesNoUnsetList
			#endregion

		#region ctor
		/// <summary>
		/// Creates a document for the REINSPECTION_PLUS tag with no parent passed.
		/// </summary>
		public ReinspectionPlusDoc()
			: base(TAG_NAME)
		{
		}
		/// <summary>
		/// The cast to XactDoc makes the compiler pick the base constructor that takes a peer
		/// document, rather than this class's own copy constructor recursing into itself.
		/// </summary>
		public ReinspectionPlusDoc(ReinspectionPlusDoc peer)
			: base((XactDoc)peer)
		{
		}
		/// <summary>
		/// Passes the parent document together with the tag so the base can create this element in
		/// relation to it.
		/// </summary>
		public ReinspectionPlusDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}
		#endregion

		#region YesNoUnsetList
		/// <summary>
		/// Lookup table between the enum values, their stored text codes ("yes", "no", "unset") and
		/// their resource-string labels. Every enum property's getter calls GetEnumValue on the
		/// stored string and every setter calls GetDbValue on the enum, so the text codes here are
		/// what actually ends up in the document; changing one would leave documents already saved
		/// with the old code translating differently.
		/// </summary>
		public EnumDbUIList<YesNoUnsetEnum> YesNoUnsetList
		{
			// Kept out of the generated schema because it is a helper table, not document data.
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// Built on the first read and reused afterwards, so the enum properties of one
				// instance share a single list.
				if (null == this._yesNoUnsetList)
				{
					// Unset is supplied as the list's leading argument in addition to appearing as
					// the third entry.
					this._yesNoUnsetList =
						new EnumDbUIList<YesNoUnsetEnum>(YesNoUnsetEnum.Unset,
							new EnumDbUI<YesNoUnsetEnum>[]
							{
								new EnumDbUI<YesNoUnsetEnum>(
									YesNoUnsetEnum.Yes,
									"yes",
									RS.CLMDOC_YES),
								new EnumDbUI<YesNoUnsetEnum>(
									YesNoUnsetEnum.No,
									"no",
									RS.CLMDOC_NO),
								new EnumDbUI<YesNoUnsetEnum>(
									YesNoUnsetEnum.Unset,
									"unset",
									RS.CLMDOC_UNSET)
							});
				}
				return this._yesNoUnsetList;
			}
		}
		#endregion

		#region contractorName
		/// <summary>
		/// Plain string values: the getter returns whatever ReadString yields for the key, and the
		/// setter writes the value unchanged through the base.
		/// </summary>
		public string ContractorName
		{
			// Each data property carries a SchemaMethod attribute describing it as an optional
			// element with a given data type and RequiresReview set; the getter is where the
			// attribute sits.
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_CONTRACTOR_NAME); }
			set { base.Write(ATTR_CONTRACTOR_NAME, value); }
		}
		#endregion

		#region whoSelectedContractor
		public string WhoSelectedContractor
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_WHO_SELECTED_CONTRACTOR); }
			set { base.Write(ATTR_WHO_SELECTED_CONTRACTOR, value); }
		}
		#endregion

		#region repairsCompleted (enum)
		/// <summary>
		/// Round trip example: setting Yes calls GetDbValue(Yes), which gives "yes" from the lookup
		/// list, and that string is written under repairsCompleted; reading later fetches "yes" and
		/// GetEnumValue maps it back to Yes.
		/// </summary>
		public YesNoUnsetEnum RepairsCompleted
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_REPAIRS_COMPLETED)); }
			set { base.Write(ATTR_REPAIRS_COMPLETED, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region repairsCompletedExpl
		public string RepairsCompletedExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_REPAIRS_COMPLETED_EXPL); }
			set { base.Write(ATTR_REPAIRS_COMPLETED_EXPL, value); }
		}
		#endregion

		#region insuredRepairs (enum)
		/// <summary>
		/// Same text-code round trip as RepairsCompleted, under the insuredRepairs key.
		/// </summary>
		public YesNoUnsetEnum InsuredRepairs
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_INSURED_REPAIRS)); }
			set { base.Write(ATTR_INSURED_REPAIRS, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region insuredRepairsExpl
		public string InsuredRepairsExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_INSURED_REPAIRS_EXPL); }
			set { base.Write(ATTR_INSURED_REPAIRS_EXPL, value); }
		}
		#endregion

		#region percentCompleted
		/// <summary>
		/// Stored as a double; no range check is made here, so a caller may store 0.75 or 75 and
		/// the value is written exactly as given.
		/// </summary>
		public double PercentCompleted
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadDouble(ATTR_PERCENT_COMPLETED); }
			set { base.Write(ATTR_PERCENT_COMPLETED, value); }
		}
		#endregion

		#region percentCompletedExpl
		public string PercentCompletedExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_PERCENT_COMPLETED_EXPL); }
			set { base.Write(ATTR_PERCENT_COMPLETED_EXPL, value); }
		}
		#endregion

		#region scopeRepairs
		/// <summary>
		/// Enum answer stored as a text code through YesNoUnsetList, like the other yes/no
		/// questions.
		/// </summary>
		public YesNoUnsetEnum ScopeRepairs
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_SCOPE_REPAIRS)); }
			set { base.Write(ATTR_SCOPE_REPAIRS, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region scopeRepairsExpl
		public string ScopeRepairsExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_SCOPE_REPAIRS_EXPL); }
			set { base.Write(ATTR_SCOPE_REPAIRS_EXPL, value); }
		}
		#endregion

		#region repairsNecessary
		/// <summary>
		/// Unlike the earlier enum properties, the region header does not mark this one as an enum,
		/// but it uses the same lookup-list translation.
		/// </summary>
		public YesNoUnsetEnum RepairsNecessary
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_REPAIRS_NECESSARY)); }
			set { base.Write(ATTR_REPAIRS_NECESSARY, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region repairsNecessaryExpl
		public string RepairsNecessaryExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_REPAIRS_NECESSARY_EXPL); }
			set { base.Write(ATTR_REPAIRS_NECESSARY_EXPL, value); }
		}
		#endregion

		#region roomDimensions
		public YesNoUnsetEnum RoomDimensions
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_ROOM_DIMENSIONS)); }
			set { base.Write(ATTR_ROOM_DIMENSIONS, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region roomDimensionsExpl
		public string RoomDimensionsExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_ROOM_DIMENSIONS_EXPL); }
			set { base.Write(ATTR_ROOM_DIMENSIONS_EXPL, value); }
		}
		#endregion

		#region materialQuality
		public YesNoUnsetEnum MaterialQuality
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_MATERIAL_QUALITY)); }
			set { base.Write(ATTR_MATERIAL_QUALITY, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region materialQualityExpl
		public string MaterialQualityExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_MATERIAL_QUALITY_EXPL); }
			set { base.Write(ATTR_MATERIAL_QUALITY_EXPL, value); }
		}
		#endregion

		#region properPrices
		/// <summary>
		/// Enum answer; its explanation is kept separately in ProperPricesExpl.
		/// </summary>
		public YesNoUnsetEnum ProperPrices
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_PROPER_PRICES)); }
			set { base.Write(ATTR_PROPER_PRICES, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region properPricesExpl
		public string ProperPricesExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_PROPER_PRICES_EXPL); }
			set { base.Write(ATTR_PROPER_PRICES_EXPL, value); }
		}
		#endregion

		#region insuredSatisfaction
		public YesNoUnsetEnum InsuredSatisfaction
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_INSURED_SATISFACTION)); }
			set { base.Write(ATTR_INSURED_SATISFACTION, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region insuredSatisfactionExpl
		public string InsuredSatisfactionExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_INSURED_SATISFACTION_EXPL); }
			set { base.Write(ATTR_INSURED_SATISFACTION_EXPL, value); }
		}
		#endregion

		#region salvageSubrogration
		/// <summary>
		/// Free text stored under the salvageSubrogation key; the region header spelling differs
		/// from the key, which is the value that is persisted.
		/// </summary>
		public string SalvageSubrogation
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_SALVAGE_SUBROGATION); }
			set { base.Write(ATTR_SALVAGE_SUBROGATION, value); }
		}
		#endregion

		#region valueAtRisk
		/// <summary>
		/// Enum answer with no companion explanation property.
		/// </summary>
		public YesNoUnsetEnum ValueAtRisk
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_VALUE_AT_RISK)); }
			set { base.Write(ATTR_VALUE_AT_RISK, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region calculationAccurate
		public YesNoUnsetEnum CalculationAccurate
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return this.YesNoUnsetList.GetEnumValue(base.ReadString(ATTR_CALCULATION_ACCURATE)); }
			set { base.Write(ATTR_CALCULATION_ACCURATE, this.YesNoUnsetList.GetDbValue(value)); }
		}
		#endregion

		#region calculationAccurateExpl
		public string CalculationAccurateExpl
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_CALCULATION_ACCURATE_EXPL); }
			set { base.Write(ATTR_CALCULATION_ACCURATE_EXPL, value); }
		}
		#endregion

		#region enclosedPhotos
		/// <summary>
		/// Read with ReadBool and written with the bool overload of Write; the schema marks the
		/// type as type_xbool rather than a plain string.
		/// </summary>
		public bool EnclosedPhotos
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadBool(ATTR_ENCLOSED_PHOTOS); }
			set { base.Write(ATTR_ENCLOSED_PHOTOS, value); }
		}
		#endregion

		#region enclosedContSupplements
		public bool EnclosedContSupplements
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadBool(ATTR_ENCLOSED_CONT_SUPPLEMENT); }
			set { base.Write(ATTR_ENCLOSED_CONT_SUPPLEMENT, value); }
		}
		#endregion

		#region enclosedServiceInvoice
		public bool EnclosedServiceInvoice
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadBool(ATTR_ENCLOSED_SERVICE_INVOICE); }
			set { base.Write(ATTR_ENCLOSED_SERVICE_INVOICE, value); }
		}
		#endregion

		#region enclosedValuation
		public bool EnclosedValuation
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadBool(ATTR_ENCLOSED_VALUATION); }
			set { base.Write(ATTR_ENCLOSED_VALUATION, value); }
		}
		#endregion

		#region contractorsInvoiceTotal
		/// <summary>
		/// One of the three stored amounts RecommendedClaim combines; changing how it is read
		/// changes that result.
		/// </summary>
		public double ContractorsInvoiceTotal
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadDouble(ATTR_CONTRACTORS_INVOICE_TOTAL); }
			set { base.Write(ATTR_CONTRACTORS_INVOICE_TOTAL, value); }
		}
		#endregion

		#region propertyDamaged
		/// <summary>
		/// Subtracted from the invoice total in RecommendedClaim.
		/// </summary>
		public double PropertyDamaged
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadDouble(ATTR_PROPERTY_DAMAGED); }
			set { base.Write(ATTR_PROPERTY_DAMAGED, value); }
		}
		#endregion

		#region invoiceAdjustments
		/// <summary>
		/// Also subtracted from the invoice total in RecommendedClaim.
		/// </summary>
		public double InvoiceAdjustments
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadDouble(ATTR_INVOICE_ADJUSTMENTS); }
			set { base.Write(ATTR_INVOICE_ADJUSTMENTS, value); }
		}
		#endregion

		#region recommendedClaim
		/// <summary>
		/// Computed on every read from the current stored values and never written back, so it has
		/// no setter and is excluded from the schema. Example: an invoice total of 5000, damaged
		/// property of 1200 and adjustments of 300 give 5000 - 1200 - 300 = 3500. A negative result
		/// is returned as is when the subtractions exceed the total.
		/// </summary>
		public double RecommendedClaim
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return
					this.ContractorsInvoiceTotal -
					this.PropertyDamaged -
					this.InvoiceAdjustments;
			}
		}
		#endregion

		#region inspectionCompleted
		/// <summary>
		/// Held as a string, not a parsed date or bool, so the text written is returned exactly as
		/// stored.
		/// </summary>
		public string InspectionCompleted
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadString(ATTR_INSPECTION_COMPLETED); }
			set { base.Write(ATTR_INSPECTION_COMPLETED, value); }
		}
		#endregion

		#region deductible
		/// <summary>
		/// Read and written on its own as a double; the RecommendedClaim getter does not use it.
		/// </summary>
		public double Deductible
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return base.ReadDouble(ATTR_DED); }
			set { base.Write(ATTR_DED, value); }
		}
		#endregion
	}
}
