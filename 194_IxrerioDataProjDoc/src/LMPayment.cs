/*
 * Groups, in one LM_PAYMENT element, a system payment and a manual-payments container, both built
 * lazily as children of this element and cached in fields.
 */
using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LMPayment : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LM_PAYMENT");
		private LMSystemPayment _systemPayment;
		private LMManualPayments _manualPayments;
		#region Constructors
		public LMPayment()
			: base(TAG_NAME)
		{
		}

		public LMPayment(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public LMPayment( LMPayment peer )
			: base( peer )
		{
		}
		#endregion
		#region XactDoc
		protected override void DestroySubElements()
		{
			// Clearing the cached wrappers makes the next property read create new ones.
			_systemPayment = null;
			_manualPayments = null;
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion
		#region Sub Elements
		public LMSystemPayment SystemPayment
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				if(null == _systemPayment)
				{
					// Created with this as parent on first read; later reads return the same
					// wrapper.
					_systemPayment = new LMSystemPayment(this);
				}
				return _systemPayment;
			}
			set
			{
				// The setter assigns value into the existing child through Assign instead of
				// swapping the field.
				SystemPayment.Assign(value);
			}
		}

		public LMManualPayments ManualPayments
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				if(null == _manualPayments)
				{
					_manualPayments = new LMManualPayments(this);
				}
				return _manualPayments;
			}
			set
			{
				ManualPayments.Assign(value);
			}
		}
		#endregion
	}
}
