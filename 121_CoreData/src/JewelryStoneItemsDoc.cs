/*
 * Models a list of stone entries and the fields of each stone. JewelryStoneItemsDoc is the
 * container: Add and Remove change its children, Count reports them, and iteration runs GetFirst
 * on a caller-supplied doc, then GetNext, which returns a new doc for each following child.
 * JewelryStoneItemDoc carries an integer id attribute and seven child values. Each value is
 * reached through a wrapper doc that its property creates, with this stone as parent, on first get
 * or set and then keeps in a field. DestroySubElements clears all seven fields, so later accesses
 * build fresh wrappers.
 */
using System;
using System.Data;
using SchemaType = Core.Sys.SchemaType;

using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// The SchemaElement attribute names JewelryStoneItemDoc as the type this container element
	/// holds in the schema.
	/// </summary>
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	[SchemaElement
	(
		AsContainerInSchemaFor = "Core.Data.JewelryStoneItemDoc"
	)]
	public class JewelryStoneItemsDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("stones");
		public JewelryStoneItemsDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryStoneItemsDoc(JewelryStoneItemsDoc peer)
			: base(peer)
		{
		}

		public JewelryStoneItemsDoc(XactDoc parent)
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

		public void Assign(JewelryStoneItemsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryStoneItemDoc doc)
		{
			this.AppendChild(doc);
		}

		public void Remove(JewelryStoneItemDoc doc)
		{
			this.RemoveChild(doc, null);
		}

		/// <summary>
		/// Loads the first child into the supplied doc; false means the list has no children.
		/// </summary>
		public bool GetFirst(JewelryStoneItemDoc doc)
		{
			return GetFirstChild(doc);
		}

		/// <summary>
		/// Returns a fresh doc for the sibling after doc, or null with false at the end, so callers
		/// loop as do { ... } while (GetNext(d, out d)).
		/// </summary>
		public bool GetNext(JewelryStoneItemDoc doc, out JewelryStoneItemDoc nextDoc)
		{
			JewelryStoneItemDoc peer = new JewelryStoneItemDoc();
			if (GetNextChild(doc, peer))
			{
				nextDoc = peer;
				return true;
			}

			nextDoc = null;
			return false;
		}

		public int Count
		{
			// Count is excluded from the schema because it is computed from the children, not
			// stored in the element.
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return GetChildCount();
			}
		}
    }

	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryStoneItemDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("stone");
        /// <summary>
        /// Name of the attribute that ID reads with ReadInt and writes with Write.
        /// </summary>
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        
        /// <summary>
        /// Cached child wrappers, one per stone field; each stays null until its property is first
        /// read or written.
        /// </summary>
        JewelryStoneTypeDoc _stoneType;
        JewelryStoneNumberDoc _stoneNumber;
        JewelryStoneCaratWeightDoc _stoneCaratWeight;
        JewelryStoneCutDoc _stoneCut;
        JewelryStoneColorDoc _stoneColor;
        JewelryStoneClarityDoc _stoneClarity;
        JewelryStoneQualityDoc _stoneQuality;

		public JewelryStoneItemDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryStoneItemDoc(JewelryStoneItemDoc peer)
			: base(peer)
		{
		}

		public JewelryStoneItemDoc(XactDoc parent)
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

		public void Assign(JewelryStoneItemDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Every cached wrapper field must be cleared here; a field left out would keep pointing at
		/// a child doc from before the reset.
		/// </summary>
		protected override void DestroySubElements()
		{
			_stoneType = null;
            _stoneNumber = null;
            _stoneCaratWeight = null;
            _stoneCut = null;
            _stoneColor = null;
            _stoneClarity = null;
            _stoneQuality = null;
		}

        public int ID
        {
            // Declared in the schema as a required integer attribute, not as a child element like
            // the other stone fields.
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required)]
            get
            {
                return this.ReadInt(ATTR_ID);
            }
            set
            {
                this.Write(ATTR_ID, value);
            }
        }

        /// <summary>
        /// A read also creates the wrapper, so a get with no earlier set still builds a
        /// JewelryStoneTypeDoc with this stone as parent before returning its text.
        /// </summary>
        public string StoneType
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne)]
            get
            {
                if (_stoneType == null)
                {
                    _stoneType = new JewelryStoneTypeDoc(this);
                }
                return _stoneType.ElementValue;
            }

            set
            {
                if (_stoneType == null)
                {
                    _stoneType = new JewelryStoneTypeDoc(this);
                }
                _stoneType.ElementValue = value;
            }
        }

        /// <summary>
        /// The value comes from JewelryStoneNumberDoc, whose getter yields 0 when the stored text
        /// is not a valid integer.
        /// </summary>
        public int Number
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, TypeOfData = TypeOfData.type_integer, Recurrance = Recurrance.ZeroToOne)]
            get
            {
                if (_stoneNumber == null)
                {
                    _stoneNumber = new JewelryStoneNumberDoc(this);
                }
                return _stoneNumber.ElementValue;
            }

            set
            {
                if (_stoneNumber == null)
                {
                    _stoneNumber = new JewelryStoneNumberDoc(this);
                }
                _stoneNumber.ElementValue = value;
            }
        }

        /// <summary>
        /// The wrapper yields 0 when the stored text does not parse as a decimal under the current
        /// culture.
        /// </summary>
        public decimal CaratWeight
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.ZeroToOne)]
            get
            {
                if (_stoneCaratWeight == null)
                {
                    _stoneCaratWeight = new JewelryStoneCaratWeightDoc(this);
                }
                return _stoneCaratWeight.ElementValue;
            }

            set
            {
                if (_stoneCaratWeight == null)
                {
                    _stoneCaratWeight = new JewelryStoneCaratWeightDoc(this);
                }
                _stoneCaratWeight.ElementValue = value;
            }
        }

        /// <summary>
        /// Cut, Color, Clarity and Quality follow the same lazy pattern, passing string values
        /// through unchanged.
        /// </summary>
        public string Cut
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne)]
            get
            {
                if (_stoneCut == null)
                {
                    _stoneCut = new JewelryStoneCutDoc(this);
                }
                return _stoneCut.ElementValue;
            }

            set
            {
                if (_stoneCut == null)
                {
                    _stoneCut = new JewelryStoneCutDoc(this);
                }
                _stoneCut.ElementValue = value;
            }
        }

        public string Color
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne)]
            get
            {
                if (_stoneColor == null)
                {
                    _stoneColor = new JewelryStoneColorDoc(this);
                }
                return _stoneColor.ElementValue;
            }

            set
            {
                if (_stoneColor == null)
                {
                    _stoneColor = new JewelryStoneColorDoc(this);
                }
                _stoneColor.ElementValue = value;
            }
        }

        public string Clarity
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne)]
            get
            {
                if (_stoneClarity == null)
                {
                    _stoneClarity = new JewelryStoneClarityDoc(this);
                }
                return _stoneClarity.ElementValue;
            }

            set
            {
                if (_stoneClarity == null)
                {
                    _stoneClarity = new JewelryStoneClarityDoc(this);
                }
                _stoneClarity.ElementValue = value;
            }
        }

        public string Quality
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne)]
            get
            {
                if (_stoneQuality == null)
                {
                    _stoneQuality = new JewelryStoneQualityDoc(this);
                }
                return _stoneQuality.ElementValue;
            }

            set
            {
                if (_stoneQuality == null)
                {
                    _stoneQuality = new JewelryStoneQualityDoc(this);
                }
                _stoneQuality.ElementValue = value;
            }
        }
    }
}
