/*
 * Maps a contact element, tagged CONTACT, onto a document object. Its four string attributes are
 * read and written straight through tag keys, while the address and phone lists are child elements
 * created on first use with this contact as their parent. Copies and parent-attached instances
 * come from the base constructors, and DestroySubElements drops the cached children so the next
 * property read builds them again.
 */
using System;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// For XML serialization.
	/// </summary>
	public class RDGenContactDoc : XactDoc
	{
		#region Constants

		/// <summary>
		/// Element tag used by both tag-taking constructors and by EleTag, so all three name the
		/// element the same way.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTACT");

		#region Attributes
		internal static readonly XMLTag ATTR_TYPE      = XMLTagStrings.GetTag("type");
		internal static readonly XMLTag ATTR_NAME      = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_TITLE     = XMLTagStrings.GetTag("title");
		internal static readonly XMLTag ATTR_COMPANY   = XMLTagStrings.GetTag("company");
		#endregion Attributes


		#endregion Constants

		#region data delcarations

		/// <summary>
		/// Cached child containers stay null until Addresses or Phones is first read, and
		/// DestroySubElements resets them to null.
		/// </summary>
		private RDAddressesDoc _addresses;
		private RDPhonesDoc _phones;

		#endregion data delcarations

		#region Constructors

		/// <summary>
		/// Creates a new instance of the class. This is the parameterless constructor
		/// for the class.
		/// </summary>
		public RDGenContactDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Creates copy of an existing instance of the class. This is the copy constructor
		/// for the class.
		/// </summary>
		/// <param name="peer">Instance to copy.</param>
		public RDGenContactDoc(RDGenContactDoc peer) : base(peer)
		{
		}

		public RDGenContactDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		#endregion Constructors.

		#region Properties

		/// <summary>
		/// Reports TAG_NAME however the object was built, including through the copy constructor,
		/// which passes no tag of its own.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		#region Attributes.

		/// <summary>
		/// No attribute property keeps a field; the getter reads and the setter writes the
		/// attribute under its tag, so the values live only in the element.
		/// </summary>
		public string Type
		{
			[SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = TypeOfData.type_string, MaxLength = 50, Documentation = "Type of contact. (Example: Claim Rep, Estimator, etc.)", Use = (SchemaUsage)2, RequiresReview = true)]
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }
		}

		public string Name
		{
			[SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = TypeOfData.type_string, MaxLength = 160, Documentation = "Contact name.", Use = (SchemaUsage)2, RequiresReview = true)]
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}

		public string Title
		{
			[SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = TypeOfData.type_string, MaxLength = 30, Documentation = "Contact title (position).", Use = (SchemaUsage)2, RequiresReview = true)]
			get { return ReadString(ATTR_TITLE); }
			set { Write(ATTR_TITLE, value); }
		}

		public string Company
		{
			[SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = TypeOfData.type_string, MaxLength = 160, Documentation = "Name of company this contact is associated with.", Use = (SchemaUsage)2, RequiresReview = true)]
			get { return ReadString(ATTR_COMPANY); }
			set { Write(ATTR_COMPANY, value); }
		}

		#endregion Attributes

		#region sub-elements

		public RDAddressesDoc Addresses
		{
			[SchemaMethod(SchemaType = (SchemaType)1, Recurrance = (Recurrance)1, RequiresReview = true)]
			get
			{
				// Because of this lazy creation, reading Addresses on a fresh contact yields a
				// container rather than null.
				if (_addresses == null)
				{
					_addresses = new RDAddressesDoc(this);
				}
				return _addresses;
			}
			// Setting goes through the getter and assigns into the cached container instead of
			// replacing the field; the cast selects the container overload of Assign.
			set { Addresses.Assign((XactDocContainer<RDAddressDoc>)value); }
		}

		public RDPhonesDoc Phones
		{
			[SchemaMethod(SchemaType = (SchemaType)1, Recurrance = (Recurrance)1, RequiresReview = true)]
			get
			{
				if (_phones == null)
				{
					_phones = new RDPhonesDoc(this);
				}
				return _phones;
			}
			set { Phones.Assign(value); }
		}

		#endregion sub-elements

		#endregion Properties
		
		#region overrides

		override protected void DestroySubElements()
		{
			// Clearing both caches makes the next Addresses or Phones read create a new container.
			_addresses    = null;
			_phones       = null;

			base.DestroySubElements();
		}

		#endregion overrides
	}
}
