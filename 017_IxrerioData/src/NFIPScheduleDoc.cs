/*
 * Models fee schedules as XML. NFIPSchedulesDoc holds dated schedules, each NFIPScheduleDoc holds
 * flat fees plus a container of lines, and each line gives an upper claim limit, a minimum fee and
 * a percent. Lookups start on NFIPSchedulesDoc, which picks the schedule in effect for a loss
 * date. It then either reads that schedule's flat fee or asks the schedule's lines for a
 * claim-based fee. When no schedule or line matches, the lookup returns false and leaves the fee
 * at zero.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// One schedule row. GetFeeForClaimAmount charges the larger of MinimumFee and Percent of the
	/// claim for the row it selects.
	/// </summary>
	public class NFIPScheduleLineDoc : XactDocContained
	{
		private static readonly XMLTag ATTR_UPPER_LIMIT = XMLTagStrings.GetTag("upperLimit");
		private static readonly XMLTag ATTR_MINIMUM_FEE = XMLTagStrings.GetTag("minimumFee");
		private static readonly XMLTag ATTR_PERCENT     = XMLTagStrings.GetTag("percent");

		private static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag("NFIP_SCHEDULE_LINE");
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public NFIPScheduleLineDoc() : base (TAG_NAME)
		{
		}

		public NFIPScheduleLineDoc( NFIPScheduleLineDoc peer ) : base( peer )
		{
		}
		
		public double UpperLimit
		{
			[SchemaMethod(
						   SchemaType			= SchemaType.Attribute
						 , TypeOfData			= TypeOfData.type_double
						 , Use					= SchemaUsage.required
						 , RequiresReview		= true
						 , Documentation		= "ADDED: 2 Oct 2013; devuser; XMD-156"
						  )]
			get { return ( base.ReadDouble( ATTR_UPPER_LIMIT ) ); }
			set { base.Write( ATTR_UPPER_LIMIT, value ); }
		}

		public double MinimumFee
		{
			[SchemaMethod(
						   SchemaType			= SchemaType.Attribute
						 , TypeOfData			= TypeOfData.type_double
						 , Use					= SchemaUsage.required
						 , RequiresReview		= true
						 , Documentation		= "ADDED: 2 Oct 2013; devuser; XMD-156"
						  )]
			get { return ( base.ReadDouble( ATTR_MINIMUM_FEE ) ); }
			set { base.Write( ATTR_MINIMUM_FEE, value ); }
		}

		/// <summary>
		/// A whole-number percentage, because the fee calculation multiplies it by 0.01.
		/// </summary>
		public double Percent
		{
			[SchemaMethod(
						   SchemaType			= SchemaType.Attribute
						 , TypeOfData			= TypeOfData.type_double
						 , Use					= SchemaUsage.optional
						 , RequiresReview		= true
						 , Documentation		= "ADDED: 2 Oct 2013; devuser; XMD-156"
						  )]
			get { return ( base.ReadDouble( ATTR_PERCENT ) ); }
			set { base.Write( ATTR_PERCENT, value ); }
		}
	}

	public class NFIPScheduleLinesDoc : XactDocContainer<NFIPScheduleLineDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NFIP_SCHEDULE_LINES");
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#region Constructors

		public NFIPScheduleLinesDoc() : base (TAG_NAME)
		{
		}

		public NFIPScheduleLinesDoc( NFIPScheduleLinesDoc peer ) : base( peer )
		{
		}

        public NFIPScheduleLinesDoc([NotNull] XactDoc parent) : base (parent, TAG_NAME)
        {
        }
        #endregion
        #region Methods

        /// <summary>
        /// Scans every line and selects the one with the smallest UpperLimit at or above the claim.
        /// An empty container, or a claim above every limit, returns false with fee 0.
        /// </summary>
        public bool GetFeeForClaimAmount(double claimAmount, out double fee )
		{
			fee = 0.0;
			bool found = false;
			NFIPScheduleLineDoc lineDoc = null;

			if( GetFirst( out lineDoc ) )
			{
				double minGTEClaimAmount = 0.0;

				do
				{
					double upperLimit = lineDoc.UpperLimit;

					// A line qualifies only when its limit is at or above the claim.
					if( SysMath.DoubleGE( upperLimit, claimAmount ) )
					{
						// Keeps the qualifying line with the smallest limit. Because the test is
						// strict, equal limits keep the first line seen.
						if( !found || SysMath.DoubleLT( upperLimit, minGTEClaimAmount ) )
						{
							found = true;
							minGTEClaimAmount = upperLimit;
							// Example: with lines (limit 1000, minimum 50, 10%) and (limit 5000,
							// minimum 200, 5%), a claim of 800 picks the first line for max(50,
							// 80) = 80. A claim of 3000 picks the second for max(200, 150) = 200.
							fee = Math.Max( lineDoc.MinimumFee, claimAmount * lineDoc.Percent * 0.01 );
						}
					}
				} while( GetNext( ref lineDoc) );
			}

			return found;
		}
		#endregion
	}
	
	public class NFIPScheduleDoc : XactDocContained
	{
		private static readonly XMLTag ATTR_START_DATE							= XMLTagStrings.GetTag("startDate");
		private static readonly XMLTag ATTR_ERRONEOUS_ASSIGNMENT_FEE			= XMLTagStrings.GetTag("erroneousAssignmentFee");
		private static readonly XMLTag ATTR_CLOSED_WITHOUT_PAYMENT_FEE			= XMLTagStrings.GetTag("closedWithoutPaymentFee");

		private static readonly XMLTag TAG_NAME									= XMLTagStrings.GetTag("NFIP_SCHEDULE");
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public NFIPScheduleDoc() : base (TAG_NAME)
		{
		}

		public NFIPScheduleDoc( NFIPScheduleDoc peer ) : base( peer )
		{
		}
		
		public XWDateTime StartDate
		{
			[SchemaMethod(
						   SchemaType			= SchemaType.Attribute
						 , TypeOfData			= TypeOfData.type_XWDateTime
						 , Use					= SchemaUsage.required
						 , RequiresReview		= true
						 , Documentation		= "ADDED: 2 Oct 2013; devuser; XMD-156"
						  )]
			get { return ( base.ReadDate( ATTR_START_DATE ) ); }
			set { base.Write( ATTR_START_DATE, value ); }
		}

		public double ErroneousAssignmentFee
		{
			[SchemaMethod(
						   SchemaType			= SchemaType.Attribute
						 , TypeOfData			= TypeOfData.type_double
						 , Use					= SchemaUsage.required
						 , RequiresReview		= true
						 , Documentation		= "ADDED: 2 Oct 2013; devuser; XMD-156"
						  )]
			get { return ( base.ReadDouble( ATTR_ERRONEOUS_ASSIGNMENT_FEE ) ); }
			set { base.Write( ATTR_ERRONEOUS_ASSIGNMENT_FEE, value ); }
		}

		public double ClosedWithoutPaymentFee
		{
			[SchemaMethod(
						   SchemaType			= SchemaType.Attribute
						 , TypeOfData			= TypeOfData.type_double
						 , Use					= SchemaUsage.required
						 , RequiresReview		= true
						 , Documentation		= "ADDED: 2 Oct 2013; devuser; XMD-156"
						  )]
			get { return ( base.ReadDouble( ATTR_CLOSED_WITHOUT_PAYMENT_FEE ) ); }
			set { base.Write( ATTR_CLOSED_WITHOUT_PAYMENT_FEE, value ); }
		}

		/// <summary>
		/// Cached line container. It is created on the first ScheduleLines read and cleared by
		/// DestroySubElements.
		/// </summary>
		NFIPScheduleLinesDoc _scheduleLinesDoc = null;
		protected override void DestroySubElements()
		{
			_scheduleLinesDoc = null;
		}

		public NFIPScheduleLinesDoc ScheduleLines
		{
			[SchemaMethod(
							SchemaType			= SchemaType.Element
						  , Recurrance			= Recurrance.ZeroToMany
						  , RequiresReview		= true
						  , Documentation		= "ADDED: 2 Oct 2013; devuser; XMD-156"
						  )]
			get
			{
				if( _scheduleLinesDoc == null )
				{
					_scheduleLinesDoc = new NFIPScheduleLinesDoc( this );
				}

				return _scheduleLinesDoc;
			}

			// Copies into the cached container instead of replacing it, creating the container
			// first if needed.
			set { ScheduleLines.Assign( value ); }
		}
	}

	public class NFIPSchedulesDoc : XactDocContainer<NFIPScheduleDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NFIP_SCHEDULES");
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		public NFIPSchedulesDoc() : base (TAG_NAME)
		{
		}

		public NFIPSchedulesDoc( NFIPSchedulesDoc peer ) : base( peer )
		{
		}

        public NFIPSchedulesDoc([NotNull] XactDoc parent) : base (parent, TAG_NAME)
        {
        }

        #region Methods

        /// <summary>
        /// Returns the schedule with the latest StartDate not after the loss date. If every
        /// schedule starts later, or there are none, it returns false with a null doc.
        /// </summary>
        public bool GetScheduleForDate([CanBeNull]XWDateTime dateOfLoss, out NFIPScheduleDoc doc )
		{
			doc = null;
			bool found = false;
			XWDateTime lossDate = dateOfLoss;

			// A missing or pre-1900 loss date falls back to the current local time, so the lookup
			// picks the newest schedule that has already started.
			if( lossDate == null || lossDate.Year < 1900 )
			{
				// Default date to now if error in loss date.
				lossDate = new XWDateTime( DateTime.Now );
			}

			NFIPScheduleDoc curDoc = null;
			if( GetFirst( out curDoc ) )
			{
				XWDateTime maxOfGELossDate = new XWDateTime( DateTime.MinValue );

				do
				{
					XWDateTime curStartDate = curDoc.StartDate;
					// A schedule starting exactly on the loss date counts. Equal start dates keep
					// the first one seen, because the later test is strict.
					if( curStartDate <= lossDate )
					{
						if( !found || curStartDate > maxOfGELossDate )
						{
							found = true;
							maxOfGELossDate = curStartDate;
							doc = curDoc;
						}
					}
				} while( GetNext( ref curDoc ) );
			}

			return found;
		}

		public bool GetClaimBasedFee( XWDateTime dateOfLoss, double claimAmount, out double fee )
		{
			fee = 0.0;

			// get schedule for date
			NFIPScheduleDoc curDoc;
			// Fails when no schedule is in effect; the fee stays 0.
			if( !GetScheduleForDate( dateOfLoss, out curDoc ) )
			{
				return false;
			}

			// get fee for claim amount from schedule
			if( !( curDoc.ScheduleLines.GetFeeForClaimAmount( claimAmount, out fee ) ) )
			{
				// Reached when the claim exceeds every line's upper limit or the schedule has no
				// lines. The fee is then the 0 written by GetFeeForClaimAmount.
				return false;
			}

			return true;
		}

		public bool GetErroneousAssignmentFee( XWDateTime dateOfLoss, out double fee )
		{
			fee = 0.0;
			NFIPScheduleDoc curDoc;

			if( !GetScheduleForDate( dateOfLoss, out curDoc ) )
			{
				return false;
			}

			// The flat fee comes straight from the schedule in effect; no claim amount is
			// involved.
			fee = curDoc.ErroneousAssignmentFee;
			return true;
		}

		public bool GetClosedWithoutPaymentFee( XWDateTime dateOfLoss, out double fee )
		{
			fee = 0.0;
			NFIPScheduleDoc curDoc;
			if( !GetScheduleForDate( dateOfLoss, out curDoc ) )
			{
				return false;
			}

			fee = curDoc.ClosedWithoutPaymentFee;
			return true;
		}
		#endregion
	}
}
