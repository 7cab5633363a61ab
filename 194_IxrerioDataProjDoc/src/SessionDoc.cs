/*
 * Represents one SESSION element recording a user ID and name, start and end times, the item count
 * and amount at the end, a version string, and an integer ID stored under the SES prefix. Times
 * can be set through the normal setters or through write-only Converted setters that write the
 * same attributes. GetDurationInHours derives whole hours from the two times.
 */
using Core.Sys;
using System;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class SessionDoc : XactDocContained
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SESSION");
		private static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag("userID");
		private static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("userName");
		private static readonly XMLTag ATTR_START_TIME = XMLTagStrings.GetTag("startTime");
		private static readonly XMLTag ATTR_END_TIME = XMLTagStrings.GetTag("endTime");
		private static readonly XMLTag ATTR_END_ITEM_COUNT = XMLTagStrings.GetTag("endItemCount");
		private static readonly XMLTag ATTR_END_AMOUNT = XMLTagStrings.GetTag("endAmount");
		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

		private const string ID_PREFIX = "SES";

		public SessionDoc()
			: base(TAG_NAME)
		{
		}

		public SessionDoc(SessionDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Supplies this class's tag to the contained-document base.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		/// <summary>
		/// Gives a typed overload that forwards straight to the base copy.
		/// </summary>
		public void Assign(SessionDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// An empty end time yields 0, whatever the start time holds.
		/// </summary>
		public int GetDurationInHours()
		{
			if (EndTime.IsEmpty)
			{
				return 0;
			}
			else
			{
				// Rounds the hour span to zero decimals, so 09:00 to 11:40 (about 2.67 h) gives 3.
				// An end earlier than the start gives a negative count. The checked cast throws
				// OverflowException if the rounded hours fall outside the int range.
				return checked((int)SysMath.Round(EndTime.Subtract(StartTime).TotalHours, 0));
			}
		}

		public static string IDPrefix
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return ID_PREFIX;
			}
		}

		public int ID
		{
			// Exposed as an int but read and written with the SES prefix, so the schema pattern
			// expects stored text such as SES3 for ID 3.
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute, RequiresReview = true, Pattern = "SES[0-9]+")]
			get
			{
				return ReadIDAttribute(IDPrefix);
			}
			set
			{
				WriteIDAttribute(IDPrefix, value);
			}
		}

		[NotNull]
		public string UserID
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_USER_ID);
			}
			set
			{
				Write(ATTR_USER_ID, value);
			}
		}

		[NotNull]
		public string UserName
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_USER_NAME);
			}
			set
			{
				Write(ATTR_USER_NAME, value);
			}
		}

		[NotNull]
		public XWDateTime StartTime
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_XWDateTime, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return ReadDateTime(ATTR_START_TIME);
			}
			set
			{
				Write(ATTR_START_TIME, value);
			}
		}

		/// <summary>
		/// This write-only setter stores through WriteDirect rather than the Write used by
		/// StartTime. It shares ATTR_START_TIME, so it replaces the same attribute, and it is
		/// excluded from the schema.
		/// </summary>
		public XWDateTime StartTimeConverted
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			set
			{
				WriteDirect(ATTR_START_TIME, value);
			}
		}

		[NotNull]
		public XWDateTime EndTime
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_XWDateTime, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return ReadDateTime(ATTR_END_TIME);
			}
			set
			{
				Write(ATTR_END_TIME, value);
			}
		}

		/// <summary>
		/// Write-only counterpart for ATTR_END_TIME, using WriteDirect just as StartTimeConverted
		/// does.
		/// </summary>
		public XWDateTime EndTimeConverted
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			set
			{
				WriteDirect(ATTR_END_TIME, value);
			}
		}

		public int EndItemCount
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_integer, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return ReadInt(ATTR_END_ITEM_COUNT);
			}
			set
			{
				Write(ATTR_END_ITEM_COUNT, value);
			}
		}

		public double EndAmount
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_END_AMOUNT);
			}
			set
			{
				Write(ATTR_END_AMOUNT, value);
			}
		}

		[NotNull]
		public string Version
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_VERSION);
			}
			set
			{
				Write(ATTR_VERSION, value);
			}
		}

	}
}
