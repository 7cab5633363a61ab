/*
 * Represents one phone entry as a PHONE element with type, format, number, extension, same-as
 * type, primary and alternate attributes. The number is written through SetPhone, which keeps the
 * change flag clear when a rewrite leaves the unformatted number unchanged. PhoneUnformatted
 * converts between the stored number and its plain form according to Format. Pocket builds force
 * the free-form format in the parameterless constructor and in Copy. IsPhoneEmpty is the test
 * ContactMethodsDoc.RemoveEmptyPhones applies.
 */
namespace Ixrerio.Data.Contact
{
	using System;
	using Ixrerio.Data.Res;
	using Core.Data;
	using Core.Sys;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class PhoneDoc : XactDoc, Jalterel.Core.Project.Contact.IPhoneDoc
	{		
		Jalterel.Core.Project.PhoneFormats Jalterel.Core.Project.Contact.IPhoneDoc.Format { get { return (Jalterel.Core.Project.PhoneFormats)Format; } set { Format = (PhoneFormats)value; } }
		string Jalterel.Core.Project.Contact.IPhoneDoc.Phone { get { return Phone; } set { SetPhone(value); } }

		public PhoneDoc()
			: base(TAG_NAME)
		{
			if(BuildType.Product == BuildProductEnum.Pocket)
			{
				this.Format = PhoneFormats.FreeForm;
			}
		}

		public PhoneDoc([NotNull] PhoneDoc peer)
			: base(peer)
		{
		}
		
		public PhoneDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public void Assign([NotNull] PhoneDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Types are compared ordinally after upper-casing, which gives an ordered result. Beyond
		/// that, a primary mismatch (when requested) or any difference in number or extension
		/// returns 1, so only zero versus nonzero is meaningful there. Example: "Home" against
		/// "home" with the same number and extension returns 0 when comparePrimary is false.
		/// </summary>
		public int Compare([NotNull] PhoneDoc peer, bool compareType, bool comparePrimary)
		{
			if(compareType)
			{
				string curType = this.Type.ToUpper();
				string cmpType = peer.Type.ToUpper();
				int cmpr = String.CompareOrdinal(curType, cmpType);
				if(cmpr != 0)
				{
					return cmpr;
				}
			}
			if(comparePrimary && this.Primary != peer.Primary)
			{
				return 1;
			}

			if(this.Phone != peer.Phone || this.Extension != peer.Extension)
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Copies type, format, number, extension and same-as type into a new PHONE element. The
		/// primary and alternate flags are not copied.
		/// </summary>
		[NotNull]
		public PhoneDoc Copy()
		{
			PhoneDoc phoneDoc;
			PhoneDoc newPhoneDoc = new PhoneDoc();
			newPhoneDoc.Type = this.Type;

			phoneDoc = newPhoneDoc;

			// Format is set before the number because SetPhone compares PhoneUnformatted, which
			// depends on Format.
			phoneDoc.Format = this.Format;
			phoneDoc.SetPhone(this.Phone);			
			phoneDoc.Extension = this.Extension;
			phoneDoc.SameAsType = this.SameAsType;
			if(BuildType.Product == BuildProductEnum.Pocket)
			{
				phoneDoc.Format = PhoneFormats.FreeForm;
			}

			return phoneDoc;
		}

		/// <summary>
		/// Writes the number, then resets XMLChanged if it was false before and PhoneUnformatted is
		/// unchanged. A rewrite that only changes formatting therefore does not mark the document
		/// as edited.
		/// </summary>
		protected void SetPhone(string value)
		{
			string origPhone = this.PhoneUnformatted;
			bool origChangeVal = this.XMLChanged;

			this.Write(ATTR_NUMBER, value);

			if(!origChangeVal && this.XMLChanged && (origPhone == this.PhoneUnformatted))
			{
				this.XMLChanged = false;
			}
		}

		/// <summary>
		/// Both the unformatted number and the extension must be empty after trimming.
		/// </summary>
		public bool IsPhoneEmpty()
		{
			return (this.PhoneUnformatted.Trim().Length == 0 &&
					this.Extension.Trim().Length == 0);
		}

		public string GetFullPhoneNumber(bool useDashForAreaCodeSeparator)
		{
			return PhoneFormatting.FormatPhone(this.PhoneUnformatted, this.Extension, RS.CONTACT_EXT_, true, this.Format, useDashForAreaCodeSeparator);
		}

        protected override XMLTag EleTag
		{
            get { return TAG_NAME; }
        }

        [NotNull]
        public string Type
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return this.ReadString(ATTR_TYPE); }

			set { this.Write(ATTR_TYPE, value); }
        }

        [NotNull]
        public PhoneFormats Format
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return (PhoneFormats)this.ReadInt(ATTR_FORMAT); }

			set { this.Write(ATTR_FORMAT, (int)value); }
        }

		/// <summary>
		/// There is no setter. The number is written through SetPhone, the PhoneUnformatted setter
		/// or the interface's Phone setter.
		/// </summary>
		[NotNull]
        public virtual string Phone
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadString(ATTR_NUMBER);}
        }

		[NotNull]
        public virtual string SameAsType
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return this.ReadString(ATTR_SAME_AS_TYPE); }

			set { this.Write(ATTR_SAME_AS_TYPE, value); }
        }

		/// <summary>
		/// The setter formats the value with the current Format before storing it, so when changing
		/// both, set Format first.
		/// </summary>
		[NotNull]
        public string PhoneUnformatted
        {
            [SchemaMethodAttribute(ExcludeFromSchema = true)]
			get { return PhoneFormatting.GetPhoneUnformattedPadIfNeeded(this.Phone, this.Format); }

			set { this.SetPhone(PhoneFormatting.GetPhoneFormatted(value, this.Format)); }
        }

		[NotNull]
        public virtual string Extension
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return this.ReadString(ATTR_EXTENSION); }

			set { this.Write(ATTR_EXTENSION, value);	}
        }

        public bool Primary
		{
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadBool(ATTR_PRIMARY); }
            // Writes only when the value actually changes. Turning the flag on also calls
            // MoveToFront; turning it off leaves the phone where it is.
            set
            {
				if(this.Primary != value)
				{
					this.Write(ATTR_PRIMARY, value);

					if(value)
					{
						MoveToFront();
					}
                }
            }
        }

        public bool Alternate
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadBool(ATTR_ALTERNATE); }
            set { this.Write(ATTR_ALTERNATE, value); }
        }

		/// <summary>
		/// This is an instance field, so each PhoneDoc builds its own list pairing the type
		/// constants with their resource strings.
		/// </summary>
		public DbUIList PhoneTypeList = new DbUIList(
			new DbUI[] {
				new DbUI(PhoneDoc.BusinessType, RS.CONT_BUSINESS),
				new DbUI(PhoneDoc.HomeType, RS.CONT_HOME),
				new DbUI(PhoneDoc.CellType, RS.CONT_CELLULAR),
				new DbUI(PhoneDoc.FaxType, RS.CONT_FAX),
				new DbUI(PhoneDoc.PagerType, RS.CONT_PAGER),
				new DbUI(PhoneDoc.AltType, RS.CONT_ALT)
			}
		);

        public static readonly XMLTag	TAG_NAME = XMLTagStrings.GetTag("PHONE");

		public const string BusinessType = "Business";
		public const string HomeType = "Home";
		public const string CellType = "Cellular";
		public const string FaxType = "Fax";
		public const string PagerType = "Pager";
		public const string AltType = "Alt";
		public const string MobileType = "Mobile";

		public const int MaxTypeLength = 12;
		public const int MaxExtLength = 3;

		internal static readonly XMLTag ATTR_SAME_AS_TYPE = XMLTagStrings.GetTag("sameAstype");
		internal static readonly XMLTag	ATTR_TYPE = XMLTagStrings.GetTag("type");
		internal static readonly XMLTag	ATTR_FORMAT = XMLTagStrings.GetTag("format");
		internal static readonly XMLTag	ATTR_NUMBER = XMLTagStrings.GetTag("number");
		internal static readonly XMLTag	ATTR_EXTENSION = XMLTagStrings.GetTag("extension");
		internal static readonly XMLTag ATTR_PRIMARY = XMLTagStrings.GetTag("primary");
		internal static readonly XMLTag ATTR_ALTERNATE = XMLTagStrings.GetTag("alternate");
	}
}
