namespace Ixrerio.Data.ProjDoc
{
	using System;
	using Core.Data;
	using Core.Sys;

	/// <summary>
	/// Ixrerio Doc object to hold a project snapshot per revision policy
	/// </summary>
	public partial class ProjectSnapshotDoc : XactDocContained
	{
		#region XML Declaration
		internal static readonly XMLTag
			TAG_NAME		= XMLTagStrings.GetTag("ProjectSnapshot"),
			ATTR_NAME		= XMLTagStrings.GetTag("name"),
			ATTR_PROJECT	= XMLTagStrings.GetTag("extFile_project"),
			ATTR_USER_CREATED = XMLTagStrings.GetTag("userCreated"),
			ATTR_UPLOADED = XMLTagStrings.GetTag("uploaded"),
			ATTR_DATE_TIME = XMLTagStrings.GetTag("dateTime"),
			ATTR_CHANGE_NUM = XMLTagStrings.GetTag("changeNum");

		private const String
			ID_PREFIX = "SNS";

		#endregion // XML Declaration

		/// <summary>
		/// Public default constructor
		/// </summary>
		public ProjectSnapshotDoc()
			: base(TAG_NAME)
		{

		}

		/// <summary>
		/// Parameterized peer constructor
		/// </summary>
		/// <param name="peer"></param>
		public ProjectSnapshotDoc([NotNull] ProjectSnapshotDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// ID attribute prefix
		/// </summary>
		public static String IDPrefix
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return ID_PREFIX;
			}
		}

		/// <summary>
		/// Unique ID
		/// </summary>
		public Int32 ID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Pattern = "SNS[0-9]+",
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				// Stored as text with the prefix, such as "SNS3" for ID 3, matching the schema
				// pattern below.
				return ReadIDAttribute(IDPrefix);
			}
			set
			{
				WriteIDAttribute(IDPrefix, value);
			}
		}

		/// <summary>
		/// Name given to the snapshot
		/// </summary>
		public String Name
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadString(ATTR_NAME);
			}
			set
			{
				Write(ATTR_NAME, value);
			}
		}

		/// <summary>
		/// Binary attribute containing the snapshot project
		/// </summary>
		public Byte[] Project
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				// Returns null when the attribute is absent.
				return ReadByteArray(ATTR_PROJECT, null);
			}
			set
			{
				WriteAttachment(ATTR_PROJECT, value, String.Empty);
			}
		}

		/// <summary>
		/// Flag to distinguish between user created and auto created
		/// </summary>
		public Boolean UserCreated
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_USER_CREATED);
			}
			set
			{
				Write(ATTR_USER_CREATED, value);
			}
		}
		
		/// <summary>
		/// Flag set once the checkpoint has been uploaded
		/// </summary>
		public Boolean Uploaded
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_UPLOADED);
			}
			set
			{
				Write(ATTR_UPLOADED, value);
			}
		}

		/// <summary>
		/// Date time this object created
		/// </summary>
		public XWDateTime DateTime
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_XWDateTime,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadDateTime(ATTR_DATE_TIME);
			}
			set
			{
				Write(ATTR_DATE_TIME, value);
			}
		}

		/// <summary>
		/// Changes count with respect to the base
		/// </summary>
		public Int32 ChangeNum
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_integer,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadInt(ATTR_CHANGE_NUM);
			}
			set
			{
				// Written so that an empty value is kept as significant.
				WriteEmptyIsSig(ATTR_CHANGE_NUM, value);
			}
		}


		/// <summary>
		/// XML tag
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
	}
}
