/*
 * Holds the LOSS_RECAP node: a commercial loss block, a homeowner loss block and a payment-options
 * child, plus an estimateRCV attribute. Each child is built lazily by its getter with this
 * document as parent. Values written through a setter go to Assign on that cached child. Unlike
 * the two loss-data classes it does no arithmetic of its own, since the totals live in those
 * children. RemovePaymentOptions detaches the payment-options child and resets its cache, so the
 * next PaymentOptions read creates a new one.
 */
using Core.Sys;
using Ixrerio.Data.Contact;
namespace Ixrerio.Data.ClaimDoc
{

	#region LossRecap
	/// <summary>
	/// LossRecapDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LossRecapDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ILossRecapDoc
	{	
		Jalterel.Core.Project.ClaimDoc.ICommercialLossDataDoc Jalterel.Core.Project.ClaimDoc.ILossRecapDoc.CommercialInfo { get { return CommercialInfo; } }
		Jalterel.Core.Project.ClaimDoc.IHomeownerLossDataDoc Jalterel.Core.Project.ClaimDoc.ILossRecapDoc.HomeownerInfo { get { return HomeownerInfo; } }
		Jalterel.Core.Project.ClaimDoc.IPaymentOptionDoc Jalterel.Core.Project.ClaimDoc.ILossRecapDoc.PaymentOptions { get { return PaymentOptions; } }

		//-------------------------------------
		internal static readonly XMLTag TAG_NAME					= XMLTagStrings.GetTag("LOSS_RECAP");
		
		//-------------------------------------
		internal static readonly XMLTag ATTR_EST_RCV				= XMLTagStrings.GetTag("estimateRCV");

		public const string APPLY_DED_SPECFIC = "specific";

		public const string APPLY_DED_ALL = "allCoverages";

		//-------------------------------------
		public LossRecapDoc() : base(TAG_NAME) {}

		//-------------------------------------
		public LossRecapDoc([NotNull] LossRecapDoc peer) : base(peer) {}
		//-------------------------------------
		public LossRecapDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}	
		
		//---------------------------------------
		CommercialLossDataDoc _commercial;
		/// <summary>
		/// Cached children, null until their getter first runs.
		/// </summary>
		HomeownerLossDataDoc _homeowner;
		PaymentOptionDoc _paymentOptions;
	
		//-------------------------------------
		protected override void DestroySubElements() 
		{	
			_commercial = null;
			_homeowner = null;
			_paymentOptions = null;
		}
	
		//-------------------------------------
		public void RemovePaymentOptions()
		{
			// The child is passed to RemoveChild before the field is cleared; clearing it first
			// would hand RemoveChild null instead of the child. After this, reading PaymentOptions
			// builds a fresh PaymentOptionDoc.
			this.RemoveChild(_paymentOptions, null);
			_paymentOptions = null;
		}
	
		//-------------------------------------
		[NotNull]
		public CommercialLossDataDoc CommercialInfo 
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_commercial == null)  
				{ 
					// These constructors take only the parent; the loss-data classes supply their
					// own tags, COMM_LOSS_DATA and HO_LOSS_DATA.
					_commercial = new CommercialLossDataDoc(this); 
				}
				return _commercial;
			}
			set
			{
				CommercialInfo.Assign(value);
			}
		}
	
		//-------------------------------------
		[NotNull]
		public HomeownerLossDataDoc HomeownerInfo 
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_homeowner == null)  
				{ 
					_homeowner = new HomeownerLossDataDoc(this); 
				}
				return _homeowner;
			}
			set
			{
				HomeownerInfo.Assign(value);
			}
		}
	
		//-------------------------------------
		[NotNull]
		public PaymentOptionDoc PaymentOptions 
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get 
			{
				if (_paymentOptions == null)  
				{ 
					_paymentOptions = new PaymentOptionDoc(this); 
				}
				return _paymentOptions;
			}
			set
			{
				PaymentOptions.Assign(value);
			}
		}
	
	
		///////////////////////////////////////////////////
		//	Attributes 
		///////////////////////////////////////////////////	
		
		//----------------------------------
		//	EstRCV
		//----------------------------------
		
		public double EstRCV 
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.required,RequiresReview = true)]
			get {return ReadDouble(ATTR_EST_RCV); }
			set {Write(ATTR_EST_RCV,value); }
		}
	}	
	#endregion
}
