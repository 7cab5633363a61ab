/*
 * Represents a jewelry setting element whose values live in child elements, each reached through a
 * typed wrapper document. Every public property builds its wrapper against this document on first
 * get or set, caches it in a private field, and from then on reads or writes through that
 * wrapper's ElementValue, which does any parsing. DestroySubElements drops all cached wrappers so
 * the next access builds fresh ones. The two Exists methods scan the actual child elements by tag
 * name instead, so they can report whether an element is present without going through the cache.
 */
using System;
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemSettingDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemSettingDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "setting" );

		/// <summary>
		/// Cached child wrappers, one per element; each stays null until its property is first read
		/// or written, and is reset by DestroySubElements.
		/// </summary>
		private JewelryItemTypeDoc						_jewelryItemType;
		private JewelryItemDescriptionDoc				_jewelryItemDescription;
		private JewelryItemCustomSettingDoc				_jewelryItemCustomSetting;
		private JewelryItemPurchasePriceDoc				_jewelryItemPurchasePrice;
		private JewelryItemPurchaseDateDoc				_jewelryItemPurchaseDate;
		private	JewelryItemPurchasedInUKDoc				_jewelryItemPurchasedInUK;
		private JewelryItemMetalTypeDoc					_jewelryItemMetalType;
		private JewelryItemProngHeadMetalTypeDoc		_jewelryItemProngHeadMetalType;
		private JewelryItemMetalWeightDoc				_jewelryItemMetalWeight;
		private JewelryItemExactMetalWeightDoc			_jewelryItemExactMetalWeight;
		private JewelryItemMetalWeightTypeDoc			_jewelryItemMetalWeightType;
		private JewelryItemGenderDoc					_jewelryItemGender;
		private JewelryItemShapeDoc						_jewelryItemShape;
		private JewelryItemFittingDoc					_jewelryItemFitting;
		private JewelryItemMetalStyleDoc				_jewelryItemMetalStyle;
		private JewelryItemStoneSettingDoc				_jewelryItemStoneSetting;
		private JewelryItemLengthDoc					_jewelryItemLength;
		private JewelryItemPriceDoc						_jewelryItemPrice;
		private JewelryItemDatePricedDoc				_jewelryItemDatePriced;
		private JewelryItemNoteDoc						_jewelryItemNote;
		private JewelryItemErrorsDoc					_jewelryItemErrors;

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemSettingDoc()
			: base( TAG_NAME )
		{
		}

		/// <summary>
		/// Only the base copy runs here, so the cached wrapper fields start null and are built
		/// again on access rather than carried over from the peer.
		/// </summary>
		public JewelryItemSettingDoc( JewelryItemSettingDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Binds this document to a parent under the setting tag.
		/// </summary>
		public JewelryItemSettingDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}


		#endregion

		/// <summary>
		/// This method itself touches none of the cached wrapper fields.
		/// </summary>
		public void Assign( JewelryItemSettingDoc peer )
		{
			base.Assign( peer );
		}

		/// <summary>
		/// Clears every cached wrapper, all 21 fields, so each property rebuilds its wrapper on
		/// next access. A newly added wrapper field needs a line here as well, or it keeps its old
		/// wrapper after this runs.
		/// </summary>
		protected override void DestroySubElements()
		{
			_jewelryItemType = null;
			_jewelryItemDescription = null;
			_jewelryItemCustomSetting = null;
			_jewelryItemPurchasePrice = null;
			_jewelryItemPurchaseDate = null;
			_jewelryItemPurchasedInUK = null;
			_jewelryItemMetalType = null;
			_jewelryItemProngHeadMetalType = null;
			_jewelryItemMetalWeight = null;
			_jewelryItemExactMetalWeight = null;
			_jewelryItemMetalWeightType = null;
			// Order here differs from the field declarations; it has no effect because each line
			// only clears a field.
			_jewelryItemShape = null;
			_jewelryItemFitting = null;
			_jewelryItemGender = null;
			_jewelryItemMetalStyle = null;
			_jewelryItemStoneSetting = null;
			_jewelryItemLength = null;
			_jewelryItemPrice = null;
			_jewelryItemDatePriced = null;
			_jewelryItemNote = null;
			_jewelryItemErrors = null;
		}

		#region User Defined Elements ----------------------------------------------

		/// <summary>
		/// Each property below follows one pattern: build the wrapper with this document as parent
		/// if the cache is null, then delegate to its ElementValue. Both get and set do the build,
		/// so merely reading a property creates its wrapper.
		/// </summary>
		public	string Type
		{
			// Schema metadata on each getter marks the element as optional and single, occurring
			// zero or one time.
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				// Without this null check each access would construct another wrapper for the same
				// parent; caching keeps one wrapper per element until DestroySubElements.
				if( _jewelryItemType == null )
					_jewelryItemType = new JewelryItemTypeDoc( this );
					
				return _jewelryItemType.ElementValue;
			}
			set
			{
				// The setter needs the same build step because a write can come before any read.
				if( _jewelryItemType == null )
					_jewelryItemType = new JewelryItemTypeDoc( this );
					
				_jewelryItemType.ElementValue = value;
			}
		}
		public	string Description
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemDescription == null )
					_jewelryItemDescription = new JewelryItemDescriptionDoc( this );
					
				return _jewelryItemDescription.ElementValue;
			}
			set
			{
				if( _jewelryItemDescription == null )
					_jewelryItemDescription = new JewelryItemDescriptionDoc( this );
					
				_jewelryItemDescription.ElementValue = value;
			}
		}

		/// <summary>
		/// Walks the children with one reusable XactDoc: GetFirstChild loads the first,
		/// GetNextChild advances it in place, and the loop returns true at the first child whose
		/// DocTagName equals the customSetting tag name. No children, or no match, gives false.
		/// Because the CustomSetting getter returns false both for a missing element and for a
		/// stored False, this scan is how a caller tells the two apart, and it leaves the cached
		/// wrapper untouched.
		/// </summary>
		public bool CustomSettingExists()
		{
			// Converts the shared XMLTag to its string name so it can be compared with each
			// child's DocTagName.
			String childTagName = XMLTagStrings.GetTagName( JewelryItemCustomSettingDoc.TAG_NAME );
			XactDoc tempDoc = new XactDoc();

			if( this.GetFirstChild( tempDoc ) == true )
			{
				do
				{
					// Compares by tag name string, not by reference; the first match ends the
					// scan.
					if( tempDoc.DocTagName == childTagName )
						return true;

				} while( this.GetNextChild( tempDoc, tempDoc ) == true );
			}

			return false;
		}
		
		/// <summary>
		/// Reads parse the element text as a bool, defaulting to false; writes store True or False.
		/// </summary>
		public bool CustomSetting
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_xbool, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemCustomSetting == null )
					_jewelryItemCustomSetting = new JewelryItemCustomSettingDoc( this );
					
				return _jewelryItemCustomSetting.ElementValue;
			}
			set
			{
				if( _jewelryItemCustomSetting == null )
					_jewelryItemCustomSetting = new JewelryItemCustomSettingDoc( this );
					
				_jewelryItemCustomSetting.ElementValue = value;
			}
		}
		/// <summary>
		/// The wrapper stores value.ToString() and reads 0 when the text is empty or unparseable,
		/// so a stored 0 and an absent price look the same.
		/// </summary>
		public	decimal PurchasePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemPurchasePrice == null )
					_jewelryItemPurchasePrice = new JewelryItemPurchasePriceDoc( this );
					
				return _jewelryItemPurchasePrice.ElementValue;
			}
			set
			{
				if( _jewelryItemPurchasePrice == null )
					_jewelryItemPurchasePrice = new JewelryItemPurchasePriceDoc( this );
					
				_jewelryItemPurchasePrice.ElementValue = value;
			}
		}
		/// <summary>
		/// Null element text reads as a default XWDateTime; otherwise the text goes through
		/// XWDateTime.FromDb.
		/// </summary>
		public	XWDateTime PurchaseDate
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_XWDateTime, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemPurchaseDate == null )
					_jewelryItemPurchaseDate = new JewelryItemPurchaseDateDoc( this );
					
				return _jewelryItemPurchaseDate.ElementValue;
			}
			set
			{
				if( _jewelryItemPurchaseDate == null )
					_jewelryItemPurchaseDate = new JewelryItemPurchaseDateDoc( this );
					
				_jewelryItemPurchaseDate.ElementValue = value;
			}
		}

		/// <summary>
		/// Same scan as CustomSettingExists, matched against the purchasedInUK tag; needed because
		/// PurchasedInUK reads false both when the element is missing and when it holds False.
		/// </summary>
		public bool PurchasedInUKExists()
		{
			String childTagName = XMLTagStrings.GetTagName( JewelryItemPurchasedInUKDoc.TAG_NAME );
			// A blank XactDoc used only as a cursor over the children; it is refilled on each
			// step.
			XactDoc tempDoc = new XactDoc();

			if( this.GetFirstChild( tempDoc ) == true )
			{
				do
				{
					if( tempDoc.DocTagName == childTagName )
						return true;

				} while( this.GetNextChild( tempDoc, tempDoc ) == true );
			}

			return false;
		}
		
		/// <summary>
		/// Bool over the purchasedInUK element: False, missing or unparseable text all read as
		/// false.
		/// </summary>
		public bool PurchasedInUK
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_xbool, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemPurchasedInUK == null )
					_jewelryItemPurchasedInUK = new JewelryItemPurchasedInUKDoc( this );
					
				return _jewelryItemPurchasedInUK.ElementValue;
			}
			set
			{
				if( _jewelryItemPurchasedInUK == null )
					_jewelryItemPurchasedInUK = new JewelryItemPurchasedInUKDoc( this );
					
				_jewelryItemPurchasedInUK.ElementValue = value;
			}
		}
		/// <summary>
		/// Plain string passthrough to the metalType element.
		/// </summary>
		public	string MetalType
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemMetalType == null )
					_jewelryItemMetalType = new JewelryItemMetalTypeDoc( this );
					
				return _jewelryItemMetalType.ElementValue;
			}
			set
			{
				if( _jewelryItemMetalType == null )
					_jewelryItemMetalType = new JewelryItemMetalTypeDoc( this );
					
				_jewelryItemMetalType.ElementValue = value;
			}
		}

		/// <summary>
		/// May return null, as flagged on the wrapper's ElementValue.
		/// </summary>
		[CanBeNull]
		public string ProngHeadMetalType
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemProngHeadMetalType == null )
					_jewelryItemProngHeadMetalType = new JewelryItemProngHeadMetalTypeDoc( this );
					
				return _jewelryItemProngHeadMetalType.ElementValue;
			}
			set
			{
				if( _jewelryItemProngHeadMetalType == null )
					_jewelryItemProngHeadMetalType = new JewelryItemProngHeadMetalTypeDoc( this );
					
				_jewelryItemProngHeadMetalType.ElementValue = value;
			}
		}
		/// <summary>
		/// Text form of the weight; it is not kept in step with ExactMetalWeight, since each setter
		/// writes only its own element.
		/// </summary>
		public	string MetalWeight
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemMetalWeight == null )
					_jewelryItemMetalWeight = new JewelryItemMetalWeightDoc( this );
					
				return _jewelryItemMetalWeight.ElementValue;
			}
			set
			{
				if( _jewelryItemMetalWeight == null )
					_jewelryItemMetalWeight = new JewelryItemMetalWeightDoc( this );
					
				_jewelryItemMetalWeight.ElementValue = value;
			}
		}

		/// <summary>
		///  Set to zero for no weight.
		///  Do not set to null (not can-be-null).
		/// </summary>
		public	decimal ExactMetalWeight
		{
			// The wrapper writes zero as empty text and reads it back as 0, so setting 0.00m, for
			// example, leaves the element text empty.
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemExactMetalWeight == null )
					_jewelryItemExactMetalWeight = new JewelryItemExactMetalWeightDoc( this );
					
				return _jewelryItemExactMetalWeight.ElementValue;
			}
			set
			{
				if( _jewelryItemExactMetalWeight == null )
					_jewelryItemExactMetalWeight = new JewelryItemExactMetalWeightDoc( this );
					
				_jewelryItemExactMetalWeight.ElementValue = value;
			}
		}
		/// <summary>
		/// Delegates to the metal weight type wrapper's string ElementValue.
		/// </summary>
		public	string MetalWeightType
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemMetalWeightType == null )
					_jewelryItemMetalWeightType = new JewelryItemMetalWeightTypeDoc( this );
					
				return _jewelryItemMetalWeightType.ElementValue;
			}
			set
			{
				if( _jewelryItemMetalWeightType == null )
					_jewelryItemMetalWeightType = new JewelryItemMetalWeightTypeDoc( this );
					
				_jewelryItemMetalWeightType.ElementValue = value;
			}
		}
		/// <summary>
		/// Shape, Fitting, Gender, MetalStyle and StoneSetting are string properties following the
		/// same lazy wrapper pattern, each over its own child element.
		/// </summary>
		public	string Shape
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemShape == null )
					_jewelryItemShape = new JewelryItemShapeDoc( this );
					
				return _jewelryItemShape.ElementValue;
			}
			set
			{
				if( _jewelryItemShape == null )
					_jewelryItemShape = new JewelryItemShapeDoc( this );
					
				_jewelryItemShape.ElementValue = value;
			}
		}
		public	string Fitting
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemFitting == null )
					_jewelryItemFitting = new JewelryItemFittingDoc( this );
					
				return _jewelryItemFitting.ElementValue;
			}
			set
			{
				if( _jewelryItemFitting == null )
					_jewelryItemFitting = new JewelryItemFittingDoc( this );
					
				_jewelryItemFitting.ElementValue = value;
			}
		}
		public	string Gender
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemGender == null )
					_jewelryItemGender = new JewelryItemGenderDoc( this );
					
				return _jewelryItemGender.ElementValue;
			}
			set
			{
				if( _jewelryItemGender == null )
					_jewelryItemGender = new JewelryItemGenderDoc( this );
					
				_jewelryItemGender.ElementValue = value;
			}
		}
		public	string MetalStyle
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemMetalStyle == null )
					_jewelryItemMetalStyle = new JewelryItemMetalStyleDoc( this );
					
				return _jewelryItemMetalStyle.ElementValue;
			}
			set
			{
				if( _jewelryItemMetalStyle == null )
					_jewelryItemMetalStyle = new JewelryItemMetalStyleDoc( this );
					
				_jewelryItemMetalStyle.ElementValue = value;
			}
		}

		public	string StoneSetting
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemStoneSetting == null )
					_jewelryItemStoneSetting = new JewelryItemStoneSettingDoc( this );
					
				return _jewelryItemStoneSetting.ElementValue;
			}
			set
			{
				if( _jewelryItemStoneSetting == null )
					_jewelryItemStoneSetting = new JewelryItemStoneSettingDoc( this );
					
				_jewelryItemStoneSetting.ElementValue = value;
			}
		}
		/// <summary>
		/// Integer length, read and written through the length wrapper's int ElementValue.
		/// </summary>
		public	int Length
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_long, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemLength == null )
					_jewelryItemLength = new JewelryItemLengthDoc( this );
					
				return _jewelryItemLength.ElementValue;
			}
			set
			{
				if( _jewelryItemLength == null )
					_jewelryItemLength = new JewelryItemLengthDoc( this );
					
				_jewelryItemLength.ElementValue = value;
			}
		}

		/// <summary>
		/// Decimal price delegated to the price wrapper; it is separate from PurchasePrice, and
		/// neither setter touches the other's element.
		/// </summary>
		public	decimal Price
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemPrice == null )
					_jewelryItemPrice = new JewelryItemPriceDoc( this );
					
				return _jewelryItemPrice.ElementValue;
			}
			set
			{
				if( _jewelryItemPrice == null )
					_jewelryItemPrice = new JewelryItemPriceDoc( this );
					
				_jewelryItemPrice.ElementValue = value;
			}
		}
		/// <summary>
		/// XWDateTime value for the datePriced wrapper, stored separately from PurchaseDate.
		/// </summary>
		public	XWDateTime DatePriced
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_XWDateTime, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemDatePriced == null )
					_jewelryItemDatePriced = new JewelryItemDatePricedDoc( this );
					
				return _jewelryItemDatePriced.ElementValue;
			}
			set
			{
				if( _jewelryItemDatePriced == null )
					_jewelryItemDatePriced = new JewelryItemDatePricedDoc( this );
					
				_jewelryItemDatePriced.ElementValue = value;
			}
		}
		/// <summary>
		/// String passed straight through to the note wrapper.
		/// </summary>
		public	string Note
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemNote == null )
					_jewelryItemNote = new JewelryItemNoteDoc( this );
					
				return _jewelryItemNote.ElementValue;
			}
			set
			{
				if( _jewelryItemNote == null )
					_jewelryItemNote = new JewelryItemNoteDoc( this );
					
				_jewelryItemNote.ElementValue = value;
			}
		}
		/// <summary>
		/// A plain string property like the others; nothing in this class fills it in, so it holds
		/// only what callers set.
		/// </summary>
		public	string Errors
		{
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( _jewelryItemErrors == null )
					_jewelryItemErrors = new JewelryItemErrorsDoc( this );
					
				return _jewelryItemErrors.ElementValue;
			}
			set
			{
				if( _jewelryItemErrors == null )
					_jewelryItemErrors = new JewelryItemErrorsDoc( this );
					
				_jewelryItemErrors.ElementValue = value;
			}
		}
		#endregion
	}
}
