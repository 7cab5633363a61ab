using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {

	/// <summary>
	/// Time and expense billing
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]
	public class BSTAndEDoc : BSServicesDoc, Jalterel.Core.Project.ClaimDoc.IBSTAndEDoc {
		#region private constants

		/// <summary>
		/// Adds clerical rate and hours on top of the base class's hours, rate and flags.
		/// </summary>
		internal static readonly XMLTag
			TAG_NAME = XMLTagStrings.GetTag("T_AND_E" ),
			ATTR_CLERICAL_RATE = XMLTagStrings.GetTag("clericalRate"),
			ATTR_CLERICAL_HRS = XMLTagStrings.GetTag("clericalHrs" );

		#endregion

		public BSTAndEDoc()
			: base(TAG_NAME ) {
		}

		public BSTAndEDoc( [NotNull] BSTAndEDoc peer )
			: base(peer ) {
		}

		#region protected methods & properties

		public BSTAndEDoc( [NotNull] XactDoc parent )
			: base(parent, TAG_NAME ) {
		}

		#endregion

		/// <summary>
		/// The clerical hours that we are going to use in our bill.
		/// </summary>
		public double ClericalHours {
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_double,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadDouble(ATTR_CLERICAL_HRS ); }
			set { Write(ATTR_CLERICAL_HRS, value ); }
		}

		/// <summary>
		/// The clerical hourly rate that we are using in our bill.
		/// </summary>
		public double ClericalRate {
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_double,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadDouble(ATTR_CLERICAL_RATE ); }
			set { Write(ATTR_CLERICAL_RATE, value ); }
		}

		[MethodCertified]
		public double ClericalTotal {
			// Not rounded, unlike Total: 1.5 hours at 10.333 gives 15.4995.
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return ClericalRate * ClericalHours; }
		}

		/// <summary>
		/// The total that we are billing for these services.
		/// </summary>
		[MethodCertified]
		public double TotalAmount {
			// Adds the rounded Total to the unrounded ClericalTotal, so the sum can carry more
			// than two decimals, for example 416.66 + 15.4995 = 432.1595.
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return Total + ClericalTotal; }
		}
	}
}
