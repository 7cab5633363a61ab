/*
 * Wraps one AUDIT_ENTRY element that records a change: time, user, AuditType, from/to text, a
 * note, three extra strings, a session number and the amount after the change. Each stored
 * property maps to one attribute through the XactDoc read/write helpers. BeforeAmt is not stored;
 * it is taken from the AfterAmt of the previous sibling in the parent AuditEntriesDoc.
 * IsTotalChangingOperation classifies the type for AuditEntriesDoc.Add, which uses it to trim
 * trailing total-change entries and the last PlaceMark before appending.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class AuditEntryDoc : XactDocContained
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("AUDIT_ENTRY");
		static readonly XMLTag ATTR_TIME = XMLTagStrings.GetTag("time");
		static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag("userID");
		static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("userName");
		static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		static readonly XMLTag ATTR_FROM = XMLTagStrings.GetTag("from");
		static readonly XMLTag ATTR_TO = XMLTagStrings.GetTag("to");
		static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
		static readonly XMLTag ATTR_EXTRA1 = XMLTagStrings.GetTag("extra1");
		static readonly XMLTag ATTR_EXTRA2 = XMLTagStrings.GetTag("extra2");
		
		static readonly XMLTag ATTR_EXTRA3 = XMLTagStrings.GetTag("extra3");
		
		static readonly XMLTag ATTR_AFTER = XMLTagStrings.GetTag("afterAmt");
		static readonly XMLTag ATTR_SESSION_NUM = XMLTagStrings.GetTag("sessNum");
		/// <summary>
		/// Distinct single-bit values, so several can share one int via bitwise OR and be tested
		/// with AND, e.g. LIN_QTY_FLAG | LIN_UNIT_FLAG is 48.
		/// </summary>
		public const Int32 LIN_CAT_FLAG = 1;
		public const Int32 LIN_SEL_FLAG = 2;
		public const Int32 LIN_ACT_FLAG = 4;
		public const Int32 LIN_DESC_FLAG = 8;
		public const Int32 LIN_QTY_FLAG = 16;
		public const Int32 LIN_UNIT_FLAG = 32;
		public const Int32 LIN_DEPR_FLAG = 64;
		public const Int32 LIN_DEPR_TYPE_FLAG = 128;
		public const Int32 LIN_OP_FLAG = 256;
		public const Int32 LIN_TAX_STS_FLAG = 512;
		public const Int32 LIN_REPAIRED_BY_FLAG = 1024;
		public const Int32 LIN_ITEM_TYPE_FLAG = 2048;
		public const Int32 LIN_PRC_NOTE_FLAG = 4096;
		public const Int32 LIN_UNIT_PRC_FLAG = 8192;

		#region Constructors

		public AuditEntryDoc()
			: base(TAG_NAME) { }

		public AuditEntryDoc([NotNull] AuditEntryDoc peer)
			: base(peer) { }

		#endregion
		#region Methods

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign([NotNull] AuditEntryDoc peer)
		{
			base.Assign(peer);
		}


		[NotNull]
		public XWDateTime Time
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDateTime(ATTR_TIME); }
			set { Write(ATTR_TIME, value); }
		}

		/// <summary>
		/// Write-only setter for the same attribute as Time, but it goes through WriteDirect
		/// instead of Write.
		/// </summary>
		public XWDateTime TimeConverted
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			set { WriteDirect(ATTR_TIME, value); }
		}


		/// <summary>
		/// AuditEntriesDoc.Add compares this to decide whether a new EstTotalChanged entry merges
		/// into the previous one.
		/// </summary>
		[NotNull]
		public string UserID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_USER_ID); }
			set { Write(ATTR_USER_ID, value); }
		}

		[NotNull]
		public string UserName
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_USER_NAME); }
			set { Write(ATTR_USER_NAME, value); }
		}

		/// <summary>
		/// Stored as the enum's integer value; reading casts the stored int back without checking
		/// that it is a defined AuditType.
		/// </summary>
		public AuditType Type
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return (AuditType) ReadInt(ATTR_TYPE); }
			set { Write(ATTR_TYPE, (Int32) value); }
		}


		[NotNull]
		public string From
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_FROM); }
			set { Write(ATTR_FROM, value); }
		}

		[NotNull]
		public string To
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_TO); }
			set { Write(ATTR_TO, value); }
		}

		[NotNull]
		public string Note
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_NOTE); }
			set { Write(ATTR_NOTE, value); }
		}

		[NotNull]
		public string Extra1
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, Documentation = "ADDED:12-6-12 usr 115327", RequiresReview = true)]
			get { return ReadString(ATTR_EXTRA1); }
			set { Write(ATTR_EXTRA1, value); }
		}

		[NotNull]
		public string Extra2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, Documentation = "ADDED:12-6-12 usr 115327", RequiresReview = true)]
			get { return ReadString(ATTR_EXTRA2); }
			set { Write(ATTR_EXTRA2, value); }
		}

		[NotNull]
		public string Extra3
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, Documentation = "ADDED:12-6-12 usr 115327", RequiresReview = true)]
			get { return ReadString(ATTR_EXTRA3); }
			set { Write(ATTR_EXTRA3, value); }
		}
		

		public int SessionNum
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadInt(ATTR_SESSION_NUM); }
			set { Write(ATTR_SESSION_NUM, value); }
		}

		/// <summary>
		/// When consecutive EstTotalChanged entries come from the same user, AuditEntriesDoc.Add
		/// overwrites this on the last entry, so that entry holds the latest total.
		/// </summary>
		public double AfterAmt
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_AFTER); }
			set { Write(ATTR_AFTER, value); }
		}

		/// <summary>
		/// Computed, not stored: fills a parent wrapper via GetParent and returns the previous
		/// sibling's AfterAmt. It returns 0.0 for a detached entry or the first entry. E.g. with
		/// siblings whose AfterAmt values are 100 and 150, the second reports a BeforeAmt of 100.
		/// </summary>
		public double BeforeAmt
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				var parent = new AuditEntriesDoc();
				if (GetParent(parent))
				{
					AuditEntryDoc prevEle;
					parent.GetPrev(this, out prevEle);
					if (prevEle != null)
						return prevEle.AfterAmt;
				}

				return 0.0;
			}
		}

		/// <summary>
		/// True only for the fourteen listed types; every other type, including EstTotalChanged and
		/// PlaceMark, gives false. When it is true, AuditEntriesDoc.Add removes trailing
		/// EstTotalChanged entries back to the last PlaceMark, and that PlaceMark too, before
		/// appending.
		/// </summary>
		internal bool IsTotalChangingOperation
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				bool isTotalChangingOperation = false;

				AuditType t = Type;
				switch (t)
				{
					case AuditType.Reprice:
					case AuditType.SketchElectricalWiz:
					case AuditType.Macro:
					case AuditType.Factor:
					case AuditType.SketchPlumbingWiz:
					case AuditType.SketchInsulationWiz:
					case AuditType.SketchHVACWiz:
					case AuditType.PasteFromClipBoard:
					case AuditType.XactContentsExcelImport:
					case AuditType.ContentsCollaborationInvetorySubmitted:
					case AuditType.ContentsCollaborationAddlInfoSubmitted:
					case AuditType.SketchTemplateImport:
					case AuditType.PasteItemFromClipBoard:
					case AuditType.PasteGroupingFromClipBoard:
						isTotalChangingOperation = true;
						break;
				}

				return isTotalChangingOperation;
			}
		}
		#endregion
	}
}
