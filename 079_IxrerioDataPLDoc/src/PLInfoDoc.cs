/*
 * Reads and writes the PL_INFO element of a price list. This covers identity, description,
 * timestamps, currency and culture, protection flags, a password and an optional embedded original
 * copy of the whole price list. Each property maps onto one attribute through the base Read and
 * Write helpers. Two properties go further: the flags attribute is kept in step with the password,
 * with bit 3 marking whether one is set, and setting the profile code also records that a profile
 * state exists. The original copy is stored as a compressed PLDoc attachment and is read back into
 * a new PLDoc on request.
 */
namespace Ixrerio.Data.PLDoc
{
	using System;
	using System.Collections;
	using Core.Sys;
	using Core.Data;

	using Ixrerio.Data.ProjPLShared;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class PLInfoDoc : XactDoc
	{
		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PL_INFO");

		static private readonly XMLTag ATTR_PL_ID = XMLTagStrings.GetTag("plID");
		static private readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		static private readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		static private readonly XMLTag ATTR_STAMP = XMLTagStrings.GetTag("stamp");
		static private readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("profile");
		static private readonly XMLTag ATTR_CREATED = XMLTagStrings.GetTag("created");
		static private readonly XMLTag ATTR_MODIFIED = XMLTagStrings.GetTag("modified");
		static private readonly XMLTag ATTR_SALES_TAXES_MODIFIED = XMLTagStrings.GetTag("stModified");
		static private readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("NOTE");
		static private readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

		static private readonly XMLTag ATTR_SKETCH_TAGS_VERSION = XMLTagStrings.GetTag("sketchTagsVersion");
		static private readonly XMLTag ATTR_MODIFIED_BY = XMLTagStrings.GetTag("modifiedBy");
		static private readonly XMLTag ATTR_CREATION_TYPE = XMLTagStrings.GetTag("creationType");
		/// <summary>
		/// Unlike the other attributes, this one is obtained as an external file tag, matching its
		/// use as an attachment in SetOriginalCopyBytes.
		/// </summary>
		static private readonly XMLTag ATTR_ORIG_COPY = XMLTagStrings.GetExternalFileTag("origCopy");
		static private readonly XMLTag ATTR_CURR = XMLTagStrings.GetTag("currency");
		static private readonly XMLTag ATTR_ORIG_CURR = XMLTagStrings.GetTag("originalCurrency");
		static private readonly XMLTag ATTR_CULTURE = XMLTagStrings.GetTag("culture");
		static private readonly XMLTag ATTR_PROFILE_STATE = XMLTagStrings.GetTag("hasProfileState");
		//need to keep ATTR_FLAGS the same for backwards compatibility
		static private readonly XMLTag ATTR_PL_FLAGS = XMLTagStrings.GetTag("flags");
		/// <summary>
		/// FendanexPricing reads and writes this attribute.
		/// </summary>
		static private readonly XMLTag ATTR_FENDANEX_PRICING = XMLTagStrings.GetTag("readOnly");
		static private readonly XMLTag ATTR_PASSWORD = XMLTagStrings.GetTag("password");

		static private readonly XMLTag ATTR_INSP_TAGS_VERSION = XMLTagStrings.GetTag("inspectionTagsVersion");

		static private readonly XMLTag ATTR_LCM_USED = XMLTagStrings.GetTag("lcm");


		#region PLCreationType enumeration
		/// <summary>
		/// Stored as an int through CreationType.
		/// </summary>
		public enum PLCreationType
		{
			New = 0,
			Duplicate,
			CompareMerge,
			SaveAs,
			// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
			Manual = 4,
		}
		#endregion

		#region clone constructors
		public PLInfoDoc() : base(TAG_NAME) { }

		public PLInfoDoc(PLInfoDoc peer) : base(peer) { }

		/// <summary>
		/// Binds the element to a parent document; this is the form PLDoc uses when it creates this
		/// section on first access.
		/// </summary>
		public PLInfoDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		#endregion clone constructors

		public void Assign(PLInfoDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// pl is set to a new PLDoc once the attribute exists, even if loading its bytes fails, so
		/// callers should rely on the return value rather than on pl being non-null.
		/// </summary>
		public bool GetOriginalCopy(out PLDoc pl)
		{
			pl = null;
			if (!this.ContainsOriginalCopy)
				return false;
			Byte[] byteArray = this.GetOriginalCopyBytes();
			pl = new PLDoc();
			if (pl.Load(byteArray, true))
				return true;
			return false;
		}

		/// <summary>
		/// Goes through PLDoc.Save, which works on a stripped copy, so the stored bytes lack empty
		/// item tree elements. A null pl or a failed save leaves the current copy as it was and
		/// returns false.
		/// </summary>
		public bool SetOriginalCopy(PLDoc pl)
		{
			if (pl != null)
			{
				Byte[] byteArray;
				if (pl.Save(out byteArray, true))
				{
					this.SetOriginalCopyBytes(byteArray);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Manual has no case, so it falls to the default and is described as New, as is any value
		/// outside the enum.
		/// </summary>
		public static string GetCreationTypeDesc(PLInfoDoc.PLCreationType type)
		{
			switch (type)
			{
				case PLInfoDoc.PLCreationType.New:
					return Ixrerio.Data.Res.RS.CREATION_TYPE_NEW;
				case PLInfoDoc.PLCreationType.Duplicate:
					return Ixrerio.Data.Res.RS.CREATION_TYPE_DUPLICATE;
				case PLInfoDoc.PLCreationType.CompareMerge:
					return Ixrerio.Data.Res.RS.CREATION_TYPE_COMPARE_MERGE;
				case PLInfoDoc.PLCreationType.SaveAs:
					return Ixrerio.Data.Res.RS.CREATION_TYPE_SAVE_AS;
				default:
					return Ixrerio.Data.Res.RS.CREATION_TYPE_NEW;
			}

		}

		#region DestroySubElements
		/// <summary>
		/// Clears the cached graphics before the base does its own clean-up.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._customGraphic = null;
			base.DestroySubElements();
		}
		#endregion DestroySubElements

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		private CustomGraphics _customGraphic;
		/// <summary>
		/// Created on first access and cached; the setter copies into it with Assign.
		/// </summary>
		public CustomGraphics CustomGraphics
		{
			get
			{
				if (this._customGraphic == null)
				{
					this._customGraphic = new CustomGraphics(this);
				}
				return this._customGraphic;
			}
			set
			{
				this.CustomGraphics.Assign(value);
			}
		}

		/// <summary>
		/// The price list's id (named by Ixrerio.Busi.PL's PLCompatibility; written on "plID", as the sales
		/// taxes and supplemental events keep theirs).
		/// </summary>
		public string PLId
		{
			get
			{
				return this.ReadString(ATTR_PL_ID);
			}
			set
			{
				this.Write(ATTR_PL_ID, value);
			}
		}

		[NotNull]
		public string Name
		{
			get
			{
				return this.ReadString(ATTR_NAME);
			}
			set
			{
				this.Write(ATTR_NAME, value);
			}
		}

		public string Desc
		{
			get
			{
				return this.ReadString(ATTR_DESC);
			}
			set
			{
				this.Write(ATTR_DESC, value);
			}
		}

		public string AssignmentStamp
		{
			get
			{
				return this.ReadString(ATTR_STAMP);
			}
			set
			{
				this.Write(ATTR_STAMP, value);
			}
		}

		public string ProfileCode
		{
			get
			{
				return this.ReadString(ATTR_PROFILE);
			}
			set
			{
				// HasProfileState is marked before the code is written, even when the value is
				// empty, and nothing in this class clears that mark.
				this.SetProfileState();
				this.Write(ATTR_PROFILE, value);
			}
		}

		public bool HasProfileState
		{
			get
			{
				return this.ReadBool(ATTR_PROFILE_STATE);
			}
		}
		private void SetProfileState()
		{
			this.Write(ATTR_PROFILE_STATE, true);
		}

		public XWDateTime Created
		{
			get
			{
				return this.ReadDateTime(ATTR_CREATED);
			}
			set
			{
				this.Write(ATTR_CREATED, value);
			}
		}

		public XWDateTime Modified
		{
			get
			{
				return this.ReadDateTime(ATTR_MODIFIED);
			}
			set
			{
				this.Write(ATTR_MODIFIED, value);
			}
		}

		public XWDateTime SalesTaxesModified
		{
			get
			{
				return this.ReadDateTime(ATTR_SALES_TAXES_MODIFIED);
			}
			set
			{
				this.Write(ATTR_SALES_TAXES_MODIFIED, value);
			}
		}

		public string Note
		{
			get
			{
				return this.ReadEditorText(ATTR_NOTE);
			}
			set
			{
				this.WriteEditorText(ATTR_NOTE, value);
			}
		}

		/// <summary>
		/// An empty attribute reads as "5", so documents without a version pass PLDoc.CheckConvert
		/// as version 5.
		/// </summary>
		public string Version
		{
			get
			{
				string version = this.ReadString(ATTR_VERSION);
				if (version.Length == 0)
					version = "5";
				return version;
			}
			set
			{
				this.Write(ATTR_VERSION, value);
			}
		}

		public int SketchTagsVersion
		{
			get
			{
				return this.ReadInt(ATTR_SKETCH_TAGS_VERSION);
			}
			set
			{
				this.Write(ATTR_SKETCH_TAGS_VERSION, value);
			}
		}

		public string User
		{
			get
			{
				return this.ReadString(ATTR_MODIFIED_BY);
			}
			set
			{
				this.Write(ATTR_MODIFIED_BY, value);
			}
		}

		public PLInfoDoc.PLCreationType CreationType
		{
			get
			{
				// The stored int is cast without a check, so a value outside the enum comes back
				// as an unnamed PLCreationType.
				return (PLInfoDoc.PLCreationType)(this.ReadInt(ATTR_CREATION_TYPE));
			}
			set
			{
				this.Write(ATTR_CREATION_TYPE,(int) value);
			}
		}

		public int Currency
		{
			get
			{
				return this.ReadInt(ATTR_CURR);
			}
			set
			{
				this.Write(ATTR_CURR, value);
			}
		}

		public int OrigCurrency
		{
			get
			{
				return this.ReadInt(ATTR_ORIG_CURR);
			}
			set
			{
				this.Write(ATTR_ORIG_CURR, value);
			}
		}

		public string Culture
		{
			get
			{
				return this.ReadString(ATTR_CULTURE);
			}
			set
			{
				this.Write(ATTR_CULTURE, value);
			}
		}

		public bool FendanexPricing
		{
			get
			{
				return this.ReadBool(ATTR_FENDANEX_PRICING);
			}
			set
			{
				this.Write(ATTR_FENDANEX_PRICING, value);
			}
		}

		public int InspectionTagsVersion
		{
			get
			{
				return this.ReadInt(ATTR_INSP_TAGS_VERSION);
			}
			set
			{
				this.Write(ATTR_INSP_TAGS_VERSION, value);
			}
		}

		public string Password
		{
			get
			{
				return this.ReadString(ATTR_PASSWORD);
			}
			set
			{
				// The password is written first, so that the Flags setter, which reads Password,
				// sees the new value when it recomputes bit 3.
				this.Write(ATTR_PASSWORD, value);
				BitArray flagBits = SysConvert.BitArrayFromInteger(this.Flags);
				flagBits[3] = !string.IsNullOrEmpty(value);
				this.Flags = SysConvert.IntegerFromBitArray(flagBits);
			}
		}

		public int Flags
		{
			get
			{
				// The getter corrects bit 3 when it disagrees with the password and writes the
				// corrected value back, so reading Flags can change the document.
				int flags = this.ReadInt(ATTR_PL_FLAGS);
				BitArray flagBits = SysConvert.BitArrayFromInteger(flags);
				if (flagBits[3] != !string.IsNullOrEmpty(this.Password))
				{
					//update the flag bits to show that the PL has a password
					flagBits[3] = !string.IsNullOrEmpty(this.Password);
					flags = SysConvert.IntegerFromBitArray(flagBits);
					this.Write(ATTR_PL_FLAGS, flags);
				}
				return flags;
			}
			set
			{
				// Whatever bit 3 the caller passes is replaced by whether a password is set; only
				// the other bits come from value.
				BitArray flagBits = SysConvert.BitArrayFromInteger(value);
				//if the password field is not an Empty string, make sure the DoesItemRequirePassword flag is set
				flagBits[3] = !string.IsNullOrEmpty(this.Password);
				this.Write(ATTR_PL_FLAGS, SysConvert.IntegerFromBitArray(flagBits));
			}
		}

		/// <summary>
		/// ProtectModify, ProtectDelete and ProtectDuplicate use bits 0, 1 and 2 of Flags. Each
		/// setter writes the whole flags value back, so bit 3 is refreshed from the password at the
		/// same time.
		/// </summary>
		public bool ProtectModify
		{
			get
			{
				BitArray flagBits = SysConvert.BitArrayFromInteger(this.Flags);
				return flagBits[0];
			}
			set
			{
				BitArray flagBits = SysConvert.BitArrayFromInteger(this.Flags);
				flagBits[0] = value;
				this.Flags = SysConvert.IntegerFromBitArray(flagBits);
			}
		}

		public bool ProtectDelete
		{
			get
			{
				BitArray flagBits = SysConvert.BitArrayFromInteger(this.Flags);
				return flagBits[1];
			}
			set
			{
				BitArray flagBits = SysConvert.BitArrayFromInteger(this.Flags);
				flagBits[1] = value;
				this.Flags = SysConvert.IntegerFromBitArray(flagBits);
			}
		}

		public bool ProtectDuplicate
		{
			get
			{
				BitArray flagBits = SysConvert.BitArrayFromInteger(this.Flags);
				return flagBits[2];
			}
			set
			{
				BitArray flagBits = SysConvert.BitArrayFromInteger(this.Flags);
				flagBits[2] = value;
				this.Flags = SysConvert.IntegerFromBitArray(flagBits);
			}
		}

		/// <summary>
		/// Checks only that the attribute exists; its bytes are not loaded or checked here.
		/// </summary>
		public bool ContainsOriginalCopy
		{
			get
			{
				return this.AttributeExists(ATTR_ORIG_COPY);
			}
		}

		public enum LCMType
		{
			BSCOnly = 0,
			MinimumsOnly = 1,
			BothMinsBSC = 2,
		}

		public LCMType LcmUsed
		{
			get
			{
				// Same unchecked cast as CreationType.
				return (LCMType)(this.ReadInt(ATTR_LCM_USED));
			}
			set
			{
				this.Write(ATTR_LCM_USED, (int)value);
			}
		}

		private byte[] GetOriginalCopyBytes()
		{

			return this.ReadByteArray(ATTR_ORIG_COPY, null);
		}

		public void RemoveOriginalCopy()
		{
			this.SetOriginalCopyBytes(null);
		}

		/// <summary>
		/// A null copy still goes through WriteAttachment, after which the attribute is removed
		/// outright, so ContainsOriginalCopy turns false.
		/// </summary>
		private void SetOriginalCopyBytes(byte[] copy)
		{
			this.WriteAttachment(ATTR_ORIG_COPY, copy, "XML");
			if (copy == null)
				this.RemoveAttribute(ATTR_ORIG_COPY);
		}
	}
}
