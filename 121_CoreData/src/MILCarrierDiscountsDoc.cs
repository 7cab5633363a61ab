using System;
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data
{
	#region Class PriceMethods
	[Serializable]
	public class MILCarrierDiscountsDoc : XactDoc, ISerializable
	{
		#region Constants

		private static readonly XMLTag TAG_ID =
			XMLTagStrings.GetTag("XM8PREF");

		#endregion
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="MILCarrierDiscountsDoc"/> class.
		/// </summary>
		public MILCarrierDiscountsDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MILCarrierDiscountsDoc"/> class from a peer.
		/// </summary>
		public MILCarrierDiscountsDoc(MILCarrierDiscountsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MILCarrierDiscountsDoc"/> class from a 
		/// <see cref="XactDoc"/> parent.
		/// </summary>
		public MILCarrierDiscountsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Constructor that deserialization requires; the base class restores the state.
		/// </summary>
		private MILCarrierDiscountsDoc(SerializationInfo info, StreamingContext c)
			: base(info, c)
		{}

		#endregion

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}


		#region Override Properties

		// Give access protected.
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion
		#region Properties

		private MILDiscountsDoc _discounts;

		/// <summary>
		/// The child wrapper is created on first access and reused afterwards.
		/// </summary>
		public MILDiscountsDoc Discounts
		{
			get
			{
				if (_discounts == null)
				{
					_discounts = new MILDiscountsDoc(this);
				}
				return _discounts;
			}
			set
			{
				if (_discounts == null)
				{
					_discounts = new MILDiscountsDoc(this);
				}
				// The setter copies value's content into the existing child and never replaces the
				// reference.
				_discounts.Assign(value);
			}
		}

		#endregion
		#region Methods

		public void Assign(MILCarrierDiscountsDoc peer)
		{
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
			// Drops the cached wrapper so the next access rebuilds it over the current elements.
			_discounts = null;
		}

		#endregion
	}

	#endregion
}
