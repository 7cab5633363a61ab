/*
 * Groups seven LossDataDoc children (six numbered items and a loss-of-use entry) under one
 * COMM_LOSS_DATA node and sums their money fields into totals. Each child sits in a private field
 * that starts null; its property getter builds it on first read, passing this document as parent
 * and the child's own tag. DestroySubElements drops those cached references. Every total property
 * reads all seven getters, so reading any total also creates whichever children do not exist yet.
 * Setters never swap the child object; they pass the incoming value to Assign on the existing or
 * newly built child, and the explicit interface members return those same children.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{

	#region CommercialLossData
	/// <summary>
	/// CommercialLossDataDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]
	public class CommercialLossDataDoc : XactDoc, ILossDataTotalDoc, Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc
	{	
		/// <summary>
		/// Interface reads go through the public properties, so a child fetched this way is the
		/// same cached instance and is created lazily in the same way.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc.Item1 { get { return Item1; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc.Item2 { get { return Item2; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc.Item3 { get { return Item3; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc.Item4 { get { return Item4; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc.Item5 { get { return Item5; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc.Item6 { get { return Item6; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc.LossOfUse { get { return LossOfUse; } }

		//-------------------------------------
		
		internal static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag("COMM_LOSS_DATA");

		/// <summary>
		/// Each child has its own tag, which the matching getter passes to the LossDataDoc
		/// constructor; the loss-of-use tag string is the same one HomeownerLossDataDoc uses for
		/// its own loss-of-use child.
		/// </summary>
		internal static readonly XMLTag ATTR_ITEM1_INFO		= XMLTagStrings.GetTag("ITEM1_INFO");
		internal static readonly XMLTag ATTR_ITEM2_INFO		= XMLTagStrings.GetTag("ITEM2_INFO");
		internal static readonly XMLTag ATTR_ITEM3_INFO		= XMLTagStrings.GetTag("ITEM3_INFO");
		internal static readonly XMLTag ATTR_ITEM4_INFO		= XMLTagStrings.GetTag("ITEM4_INFO");
		internal static readonly XMLTag ATTR_ITEM5_INFO		= XMLTagStrings.GetTag("ITEM5_INFO");
		internal static readonly XMLTag ATTR_ITEM6_INFO		= XMLTagStrings.GetTag("ITEM6_INFO");
		internal static readonly XMLTag ATTR_LOSS_OF_USE_INFO= XMLTagStrings.GetTag("LOSS_OF_USE_INFO");
			
		//-------------------------------------
		public CommercialLossDataDoc() : base(TAG_NAME) {}
		
		//-------------------------------------
		public CommercialLossDataDoc([NotNull] CommercialLossDataDoc peer) : base(peer) {}
		//-------------------------------------
		public CommercialLossDataDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}
		
		/// <summary>
		/// These fields start null and stay null until the matching getter runs, so null here means
		/// the child has not been built yet, not that it holds empty data.
		/// </summary>
		LossDataDoc _item1;
		LossDataDoc _item2;
		LossDataDoc _item3;
		LossDataDoc _item4;
		LossDataDoc _item5;
		LossDataDoc _item6;
		LossDataDoc _lossOfUse;
		
		//-------------------------------------
		protected override void DestroySubElements() 
		{	
			// Clearing the fields makes the next getter call build a new child through the
			// constructor instead of returning the previous instance.
			_item1 = null;
			_item2 = null;
			_item3 = null;
			_item4 = null;
			_item5 = null;
			_item6 = null;
			_lossOfUse = null;
		}
		
		//-------------------------------------
		[NotNull]
		public LossDataDoc Item1 
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				// On first read the child is built with this document as its parent and then
				// cached, so the getter never returns null, which keeps the NotNull mark on the
				// property true.
				if (_item1 == null)  
				{ 
					_item1 = new LossDataDoc(this, ATTR_ITEM1_INFO); 
				}
				return _item1;
			}
			set
			{
				// The setter reads Item1 first, so a set that comes before any get still builds
				// the child, and then it hands the value to Assign; the field keeps pointing at
				// the same object, so references taken earlier still refer to the current child.
				Item1.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc Item2
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_item2 == null)  
				{ 
					_item2 = new LossDataDoc(this, ATTR_ITEM2_INFO); 
				}
				return _item2;
			}
			set
			{
				Item2.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc Item3
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_item3 == null)  
				{ 
					_item3 = new LossDataDoc(this, ATTR_ITEM3_INFO); 
				}	
				return _item3;
			}
			set
			{
				Item3.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc Item4
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_item4 == null)  
				{ 
					_item4 = new LossDataDoc(this, ATTR_ITEM4_INFO); 
				}
				return _item4;
			}
			set
			{
				Item4.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc Item5
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_item5 == null)  
				{ 
					_item5 = new LossDataDoc(this, ATTR_ITEM5_INFO); 
				}
				return _item5;
			}
			set
			{
				Item5.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc Item6
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_item6 == null)  
				{ 
					_item6 = new LossDataDoc(this, ATTR_ITEM6_INFO); 
				}
				return _item6;
			}
			set
			{
				Item6.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc LossOfUse
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_lossOfUse == null)  
				{ 
					// Same lazy pattern as the numbered items. Adding another child to this class
					// means adding a field, a getter, a reset in DestroySubElements, an interface
					// member and a term in every total, or the totals will leave it out.
					_lossOfUse = new LossDataDoc(this, ATTR_LOSS_OF_USE_INFO); 
				}
				return _lossOfUse;
			}
			set
			{
				LossOfUse.Assign(value);
			}
		}
		
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalRCL 
		{	
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// The sum is computed on every read from the seven children in a fixed order, and
				// nothing is cached. For example, Item1.RCL 100 and Item2.RCL 250.5 with the other
				// five at 0 give 350.5. Reading it builds any child not yet created.
				return Item1.RCL + Item2.RCL + Item3.RCL + Item4.RCL + Item5.RCL + Item6.RCL + LossOfUse.RCL;
			}
		}
		
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalBettermentDeprec 
		{	
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// Same seven-way sum as TotalRCL, taken over each child's BettermentDepr instead.
				return Item1.BettermentDepr + Item2.BettermentDepr + Item3.BettermentDepr + Item4.BettermentDepr + Item5.BettermentDepr + Item6.BettermentDepr + LossOfUse.BettermentDepr;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalNonRecDeprec 
		{	
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return Item1.NonRecDeprec + Item2.NonRecDeprec + Item3.NonRecDeprec + Item4.NonRecDeprec + Item5.NonRecDeprec + Item6.NonRecDeprec + LossOfUse.NonRecDeprec;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalACVLoss
		{	
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// Adds the seven ACVLoss values directly; it is not worked out from TotalRCL or
				// the depreciation totals.
				return Item1.ACVLoss + Item2.ACVLoss + Item3.ACVLoss + Item4.ACVLoss + Item5.ACVLoss + Item6.ACVLoss + LossOfUse.ACVLoss;
			} 
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalDedApplied
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return Item1.DeductApplied + Item2.DeductApplied + Item3.DeductApplied + Item4.DeductApplied + Item5.DeductApplied + Item6.DeductApplied + LossOfUse.DeductApplied;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalInsCarried
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return Item1.InsCarried + Item2.InsCarried + Item3.InsCarried + Item4.InsCarried + Item5.InsCarried + Item6.InsCarried + LossOfUse.InsCarried;
			}
		}
		
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalAdjLossAmt
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// Each total adds the same seven children in the same order, so all the totals in
				// this class always cover the same set of entries.
				return Item1.AdjLossAmt + Item2.AdjLossAmt + Item3.AdjLossAmt + Item4.AdjLossAmt + Item5.AdjLossAmt + Item6.AdjLossAmt + LossOfUse.AdjLossAmt;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalPotentialSuppClaim
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return Item1.PotentialSupp + Item2.PotentialSupp + Item3.PotentialSupp + Item4.PotentialSupp + Item5.PotentialSupp + Item6.PotentialSupp + LossOfUse.PotentialSupp;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalTotal
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// TotalTotal sums each child's Total field; it is not built from the other totals
				// in this class.
				return Item1.Total + Item2.Total + Item3.Total + Item4.Total + Item5.Total + Item6.Total + LossOfUse.Total;
			}
		}
		
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalRCV
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// The values come from ValRCV, not RCL, so TotalRCV and TotalRCL are separate sums
				// over different child fields and can differ.
				return Item1.ValRCV + Item2.ValRCV + Item3.ValRCV + Item4.ValRCV + Item5.ValRCV + Item6.ValRCV + LossOfUse.ValRCV;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalACV
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return Item1.ValACV + Item2.ValACV + Item3.ValACV + Item4.ValACV + Item5.ValACV + Item6.ValACV + LossOfUse.ValACV;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double APP_TotalTotal
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// Sums APP_Total, which is a separate child field from Total, so APP_TotalTotal
				// and TotalTotal are two independent figures.
				return Item1.APP_Total + Item2.APP_Total + Item3.APP_Total + Item4.APP_Total + Item5.APP_Total + Item6.APP_Total + LossOfUse.APP_Total;
			}
		}
	}
	#endregion
}
