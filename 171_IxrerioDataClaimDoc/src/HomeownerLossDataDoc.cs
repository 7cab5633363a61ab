/*
 * Holds the HO_LOSS_DATA node with six LossDataDoc children: building, APS, UPP, two "other"
 * entries and loss of use. It also provides totals that add one money field across all six
 * children. Each child is cached in a field and created on first read by its getter, with this
 * document as parent and a child-specific tag. Setters route the value through Assign on that
 * cached child and do not replace it. The total properties read every getter, so asking for any
 * total materialises all six children. DestroySubElements clears the cache so the next read builds
 * fresh children.
 */
using Core.Sys;
using Ixrerio.Data.Contact;
namespace Ixrerio.Data.ClaimDoc
{

	#region HomeownerLossData
	/// <summary>
	/// HomeownerLossDataDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]
	public class HomeownerLossDataDoc : XactDoc, ILossDataTotalDoc, Jalterel.Core.Project.ClaimDoc.IHomeownerLossDataDoc
	{	
		/// <summary>
		/// The interface view delegates to the public properties, so it returns the same lazily
		/// created instances and never a second copy.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.IHomeownerLossDataDoc.APSInfo { get { return APSInfo; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.IHomeownerLossDataDoc.BldgInfo { get { return BldgInfo; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.IHomeownerLossDataDoc.LossOfUse { get { return LossOfUse; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.IHomeownerLossDataDoc.Other1 { get { return Other1; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.IHomeownerLossDataDoc.Other2 { get { return Other2; } }
		Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ClaimDoc.IHomeownerLossDataDoc.UPPInfo { get { return UPPInfo; } }

		//-------------------------------------
		
		internal static readonly XMLTag TAG_NAME					= XMLTagStrings.GetTag("HO_LOSS_DATA");

		/// <summary>
		/// One tag per child, which the getter hands to the LossDataDoc constructor;
		/// LOSS_OF_USE_INFO matches the tag used by the commercial loss-loss-of-use child.
		/// </summary>
		internal static readonly XMLTag ATTR_BLDG_INFO				= XMLTagStrings.GetTag("BLDG_INFO");
		internal static readonly XMLTag ATTR_APS_INFO				= XMLTagStrings.GetTag("APS_INFO");
		internal static readonly XMLTag ATTR_UPP_INFO				= XMLTagStrings.GetTag("UPP_INFO");
		internal static readonly XMLTag ATTR_OTHER_1_INFO			= XMLTagStrings.GetTag("OTHER_1_INFO");
		internal static readonly XMLTag ATTR_OTHER_2_INFO			= XMLTagStrings.GetTag("OTHER_2_INFO");
		internal static readonly XMLTag ATTR_LOSS_OF_USE_INFO		= XMLTagStrings.GetTag("LOSS_OF_USE_INFO");
			
		//-------------------------------------
		public HomeownerLossDataDoc() : base(TAG_NAME) {}
		
		//-------------------------------------
		public HomeownerLossDataDoc([NotNull] HomeownerLossDataDoc peer) : base(peer) {}
		//-------------------------------------
		public HomeownerLossDataDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}
		
		/// <summary>
		/// A null field means the child has not been built yet; the getters below fill these in on
		/// demand.
		/// </summary>
		LossDataDoc _bldgInfo;
		LossDataDoc _apsInfo;
		LossDataDoc _uppInfo;
		LossDataDoc _other1;
		LossDataDoc _other2;
		LossDataDoc _lossOfUse;

		
		//-------------------------------------
		protected override void DestroySubElements() 
		{	
			// After this reset, the next getter call builds a new LossDataDoc instead of returning
			// the old one.
			_bldgInfo = null;
			_apsInfo = null;
			_uppInfo = null;
			_other1 = null;
			_other2 = null;
			_lossOfUse = null;
		}
		
		//-------------------------------------
		[NotNull]
		public LossDataDoc BldgInfo 
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				// On the first read the child is created with this document as parent and stored,
				// so later reads and all totals share that one instance.
				if (_bldgInfo == null)  
				{ 
					_bldgInfo = new LossDataDoc(this, ATTR_BLDG_INFO); 
				}
				return _bldgInfo;
			}
			set
			{
				// The setter goes through the getter, so setting before any read still creates the
				// child first; the value then goes to Assign and the field itself is left
				// unchanged.
				BldgInfo.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc APSInfo 
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_apsInfo == null)  
				{ 
					_apsInfo = new LossDataDoc(this, ATTR_APS_INFO); 
				}
				return _apsInfo;
			}
			set
			{
				APSInfo.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc UPPInfo 
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_uppInfo == null)  
				{ 
					_uppInfo = new LossDataDoc(this, ATTR_UPP_INFO); 
				}
				return _uppInfo;
			}
			set
			{
				UPPInfo.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc Other1 
		{	
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_other1 == null)  
				{ 
					// The two "other" children differ only in their tags, OTHER_1_INFO and
					// OTHER_2_INFO, and both feed every total.
					_other1 = new LossDataDoc(this, ATTR_OTHER_1_INFO); 
				}
				return _other1;
			}
			set
			{
				Other1.Assign(value);
			}
		}
		//-------------------------------------
		[NotNull]
		public LossDataDoc Other2
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_other2 == null)  
				{ 
					_other2 = new LossDataDoc(this, ATTR_OTHER_2_INFO); 
				}
				return _other2;
			}
			set
			{
				Other2.Assign(value);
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
					// Loss of use is the last term in each total below, matching the commercial
					// class where it also follows the numbered items.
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
				// Recomputed on every read from the six children, left to right. For example,
				// BldgInfo.RCL 1200 and LossOfUse.RCL 300 with the rest at 0 give 1500. Reading it
				// creates any child that was not built yet.
				return BldgInfo.RCL + APSInfo.RCL + UPPInfo.RCL + Other1.RCL + Other2.RCL + LossOfUse.RCL; 
			}
		}

		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalBettermentDeprec 
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// Same six-child sum, taken over BettermentDepr.
				return BldgInfo.BettermentDepr + APSInfo.BettermentDepr + UPPInfo.BettermentDepr + Other1.BettermentDepr + Other2.BettermentDepr + LossOfUse.BettermentDepr; 
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalNonRecDeprec 
		{	
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return BldgInfo.NonRecDeprec + APSInfo.NonRecDeprec + UPPInfo.NonRecDeprec + Other1.NonRecDeprec + Other2.NonRecDeprec + LossOfUse.NonRecDeprec; 
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalACVLoss 
		{	
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// Adds each child's own ACVLoss directly instead of deriving it from the RCL and
				// depreciation totals.
				return BldgInfo.ACVLoss + APSInfo.ACVLoss + UPPInfo.ACVLoss + Other1.ACVLoss + Other2.ACVLoss + LossOfUse.ACVLoss;	
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalDedApplied
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return BldgInfo.DeductApplied + APSInfo.DeductApplied + UPPInfo.DeductApplied + Other1.DeductApplied + Other2.DeductApplied + LossOfUse.DeductApplied;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalInsCarried
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// The six children are listed in the same order in every total, so a seventh child
				// would need a new term in each one of them.
				return BldgInfo.InsCarried + APSInfo.InsCarried + UPPInfo.InsCarried + Other1.InsCarried + Other2.InsCarried + LossOfUse.InsCarried;
			}
		}
		
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalAdjLossAmt
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return BldgInfo.AdjLossAmt + APSInfo.AdjLossAmt + UPPInfo.AdjLossAmt + Other1.AdjLossAmt + Other2.AdjLossAmt + LossOfUse.AdjLossAmt;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalPotentialSuppClaim
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return BldgInfo.PotentialSupp + APSInfo.PotentialSupp + UPPInfo.PotentialSupp + Other1.PotentialSupp + Other2.PotentialSupp + LossOfUse.PotentialSupp;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalTotal
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// Sums each child's Total field and does not combine the other totals of this
				// class.
				return BldgInfo.Total + APSInfo.Total + UPPInfo.Total + Other1.Total + Other2.Total + LossOfUse.Total;
			}
		}
		
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalRCV
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// ValRCV is a different child field from RCL, so TotalRCV and TotalRCL are
				// separate sums.
				return BldgInfo.ValRCV + APSInfo.ValRCV + UPPInfo.ValRCV + Other1.ValRCV + Other2.ValRCV + LossOfUse.ValRCV;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double TotalACV
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				return BldgInfo.ValACV + APSInfo.ValACV + UPPInfo.ValACV + Other1.ValACV + Other2.ValACV + LossOfUse.ValACV;
			}
		}
		//---------------------------------------------
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double APP_TotalTotal
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get 
			{
				// APP_Total is read separately from Total, so APP_TotalTotal can differ from
				// TotalTotal.
				return BldgInfo.APP_Total + APSInfo.APP_Total + UPPInfo.APP_Total + Other1.APP_Total + Other2.APP_Total + LossOfUse.APP_Total;
			}
		}
	}
	#endregion
}
