/*
 * Represents one loss-of-use expense line with a coverage kind, an expense kind and an amount.
 * Both kinds are stored as fixed text names in XML attributes, and the getters and setters map
 * between those names and the enums through switch statements. Unknown or missing text falls back
 * to one default member. Enum values outside the mapped set are not written, so the old attribute
 * stays. PTPaymentDoc adds up the Amount of each of these lines for loss-of-use payments.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	//
	// PTPaymentLossOfUseDoc class
	//
	public partial class PTPaymentLossOfUseDoc : XactDoc
	{
		public PTPaymentLossOfUseDoc()
			: base(TAG_NAME)
		{
		}

		public PTPaymentLossOfUseDoc([NotNull] PTPaymentLossOfUseDoc peer)
			: base(peer)
		{
		}

		public PTPaymentLossOfUseDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}


		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign([NotNull] PTPaymentLossOfUseDoc peer)
		{
			base.Assign(peer);
		}


		public LossOfUseCoverageType LossOfUseCoverage
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				// Matches only the exact FairRental and CivilAuthority names. Any other text,
				// including "ALE", a missing attribute or a misspelled value, reads back as ALE.
				string sValue = ReadString(ATTR_LOU_COV_TYPE);
                switch (sValue)
                {
                    case ATTR_LOU_COV_TYPE_NAME_FAIR_RENTAL:
                        return LossOfUseCoverageType.FairRental;
                    case ATTR_LOU_COV_TYPE_NAME_CIVIL_AUTH:
                        return LossOfUseCoverageType.CivilAuthority;
                    default:
                        return LossOfUseCoverageType.ALE;
                }
			}
			set
			{
                // Each of the three mapped members writes its own name. Any other value matches no
                // case, so nothing is written and the previous attribute is kept.
                LossOfUseCoverageType lossOfUseCoverage = value;
               
                switch (lossOfUseCoverage)
                {
                    case LossOfUseCoverageType.ALE:
                        Write(ATTR_LOU_COV_TYPE, ATTR_LOU_COV_TYPE_NAME_ALE);
                        break;
                    case LossOfUseCoverageType.FairRental:
                        Write(ATTR_LOU_COV_TYPE, ATTR_LOU_COV_TYPE_NAME_FAIR_RENTAL);
                        break;
                    case LossOfUseCoverageType.CivilAuthority:
                        Write(ATTR_LOU_COV_TYPE, ATTR_LOU_COV_TYPE_NAME_CIVIL_AUTH);
                        break;
                }
			}
		}

        public LossOfUseExpenseType Expense
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				// Compares the text with eleven names. The "Rent" name has no case of its own, so
				// it reaches the default and reads as Rent, and so does any unmatched or missing
				// value.
				string sValue = ReadString(ATTR_EXPENSE_TYPE);

				switch (sValue)
				{			               	
                    case ATTR_EXPENSE_TYPE_NAME_MOTEL: 
                        return LossOfUseExpenseType.Motel;
                    case ATTR_EXPENSE_TYPE_NAME_GAS:   
                        return LossOfUseExpenseType.Gas;
                    case ATTR_EXPENSE_TYPE_NAME_ELECTRIC: 
                        return LossOfUseExpenseType.Electric;
                    case ATTR_EXPENSE_TYPE_NAME_PHONE:    
                        return LossOfUseExpenseType.Phone;
                    case ATTR_EXPENSE_TYPE_NAME_CABLE:   
                        return LossOfUseExpenseType.Cable;
                    case ATTR_EXPENSE_TYPE_NAME_LAUNDRY:  
                        return LossOfUseExpenseType.Laundry;
                    case ATTR_EXPENSE_TYPE_NAME_KENNEL:  
                        return LossOfUseExpenseType.Kennel;
                    case ATTR_EXPENSE_TYPE_NAME_PARKING:  
                        return LossOfUseExpenseType.Parking;
                    case ATTR_EXPENSE_TYPE_NAME_PUB_TRANS:  
                        return LossOfUseExpenseType.PublicTransportation;
                    case ATTR_EXPENSE_TYPE_NAME_FOOD:    
                        return LossOfUseExpenseType.Food;
                    case ATTR_EXPENSE_TYPE_NAME_OTHER: 
                        return LossOfUseExpenseType.Other;
                    default:
                        return LossOfUseExpenseType.Rent;
				}
			}
			set
			{

                // Maps each of the twelve enum members to its stored name. An unmapped value
                // returns early, before Write, so the existing attribute is left as it was.
                LossOfUseExpenseType expenseType = value;
                string strType;
                switch (expenseType)
                {
                    case LossOfUseExpenseType.Rent: strType = ATTR_EXPENSE_TYPE_NAME_RENT;
                        break;
                    case LossOfUseExpenseType.Motel: strType = ATTR_EXPENSE_TYPE_NAME_MOTEL;
                        break;
                    case LossOfUseExpenseType.Gas: strType = ATTR_EXPENSE_TYPE_NAME_GAS;
                        break;
                    case LossOfUseExpenseType.Electric: strType = ATTR_EXPENSE_TYPE_NAME_ELECTRIC;
                        break;
                    case LossOfUseExpenseType.Phone: strType = ATTR_EXPENSE_TYPE_NAME_PHONE;
                        break;
                    case LossOfUseExpenseType.Cable: strType = ATTR_EXPENSE_TYPE_NAME_CABLE;
                        break;
                    case LossOfUseExpenseType.Laundry: strType = ATTR_EXPENSE_TYPE_NAME_LAUNDRY;
                        break;
                    case LossOfUseExpenseType.Kennel: strType = ATTR_EXPENSE_TYPE_NAME_KENNEL;
                        break;
                    case LossOfUseExpenseType.Parking: strType = ATTR_EXPENSE_TYPE_NAME_PARKING;
                        break;
                    case LossOfUseExpenseType.PublicTransportation: strType = ATTR_EXPENSE_TYPE_NAME_PUB_TRANS;
                        break;
                    case LossOfUseExpenseType.Food: strType = ATTR_EXPENSE_TYPE_NAME_FOOD;
                        break;
                    case LossOfUseExpenseType.Other: strType = ATTR_EXPENSE_TYPE_NAME_OTHER;
                        break;
                    default:
                        return;
                }
				
				Write(ATTR_EXPENSE_TYPE, strType);
			}
		}

		
		/// <summary>
		/// Stored as a double attribute. PTPaymentDoc.Amount adds these values for loss-of-use
		/// payments and rounds the total to two places.
		/// </summary>
		public double Amount
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_AMOUNT);
			}
			set
			{
				Write(ATTR_AMOUNT, value);
			}
		}


		// tag names
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_LOSS_OF_USE");

		// tag names for attributes
        private static readonly XMLTag ATTR_LOU_COV_TYPE = XMLTagStrings.GetTag("lossOfUseCoverageType");
        /// <summary>
        /// These names are the text written to and matched from the XML, so the setter and getter
        /// cases must use the same constants, and the values must match what saved documents
        /// already hold.
        /// </summary>
        private const string ATTR_LOU_COV_TYPE_NAME_ALE = "ALE";
        private const string ATTR_LOU_COV_TYPE_NAME_FAIR_RENTAL = "FairRental";
		private const string ATTR_LOU_COV_TYPE_NAME_CIVIL_AUTH = "CivilAuthority";

		private static readonly XMLTag ATTR_EXPENSE_TYPE = XMLTagStrings.GetTag("expenseType");
		/// <summary>
		/// Written by the Expense setter. The getter reaches Rent only through its default branch,
		/// so changing this text alone would not change what is read.
		/// </summary>
		private const string ATTR_EXPENSE_TYPE_NAME_RENT = "Rent";
        private const string ATTR_EXPENSE_TYPE_NAME_MOTEL = "Motel";
        private const string ATTR_EXPENSE_TYPE_NAME_GAS = "Gas";
        private const string ATTR_EXPENSE_TYPE_NAME_ELECTRIC = "Electric";
        private const string ATTR_EXPENSE_TYPE_NAME_PHONE = "Phone";
        private const string ATTR_EXPENSE_TYPE_NAME_CABLE = "Cable";
        private const string ATTR_EXPENSE_TYPE_NAME_LAUNDRY = "Laundry";
        private const string ATTR_EXPENSE_TYPE_NAME_KENNEL = "Kennel";
        private const string ATTR_EXPENSE_TYPE_NAME_PARKING = "Parking";
        private const string ATTR_EXPENSE_TYPE_NAME_PUB_TRANS = "PublicTransportation";
        private const string ATTR_EXPENSE_TYPE_NAME_FOOD = "Food";
        private const string ATTR_EXPENSE_TYPE_NAME_OTHER = "Other";

        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
	}
}
