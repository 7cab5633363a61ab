/*
 * Wraps one SOUND element of the project document: a coverage ID and a date taken stored as
 * attributes, an editor-text description, and a WAV sound attached under an external-file tag. The
 * byte-array property Sound and the methods SetSoundFile, GetSoundFile and RemoveSoundFile all
 * address that same sound attribute. Setting bytes, pointing at a file or removing either
 * therefore acts on the one stored sound.
 */
using System;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class ItemSoundDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SOUND");
		private static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag("coverage");
		private static readonly XMLTag ATTR_DATE_TAKEN = XMLTagStrings.GetTag("dateTaken");
		private static readonly XMLTag ATTR_SOUND = XMLTagStrings.GetExternalFileTag("sound");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		/// <summary>
		/// Extension handed to both WriteAttachment and the file helpers, so a sound stored either
		/// way carries the WAV extension.
		/// </summary>
		private const string SOUND_FILE_EXT = "WAV";


		#region Constructors

		public ItemSoundDoc()
			: base(TAG_NAME)
		{
		}

		public ItemSoundDoc( [NotNull] ItemSoundDoc peer )
			: base( peer )
		{
		}

		public ItemSoundDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}
		#endregion

		#region XactDoc

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign([NotNull]ItemSoundDoc peer)
		{
			base.Assign(peer);
		}
		#endregion


		// methods


		#region Data Items
		public int CoverageID
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadInt(ATTR_COVERAGE);
			}

			set
			{
				Write(ATTR_COVERAGE, value);
			}
		}

		[ NotNull]
		public string Desc
		{
			// Desc is the only element here rather than an attribute; its schema sets a MaxLength
			// of 1024, and it is read and written through the editor-text helpers.
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, MaxLength = 1024, RequiresReview = true )]
			get
			{
				return ReadEditorText(ATTR_DESC);
			}

			set
			{
				WriteEditorText(ATTR_DESC, value);
			}
		}

		public XWDateTime DateTaken
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date , Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadDateTime(ATTR_DATE_TAKEN);
			}

			set
			{
				Write(ATTR_DATE_TAKEN, value);
			}
		}

		public byte[] Sound
		{
			// The schema declares this attribute as type_string, while the property exposes the
			// sound as a byte array.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Returns null, the default passed here, when no sound is stored.
				return ReadByteArray(ATTR_SOUND, null);
			}

			set
			{
				// Null clears the attribute instead of writing an empty attachment, so reading
				// Sound afterwards gives null again.
				if (null == value)
				{
					this.RemoveAttribute(ATTR_SOUND);
				}
				else
				{
					this.WriteAttachment(ATTR_SOUND, value, SOUND_FILE_EXT);
				}
			}
		}
		#endregion



		#region File-system based methods
		public void SetSoundFile(string fileName)
		{
			this.SetXssFile(ATTR_SOUND, fileName, SOUND_FILE_EXT, ExtFileType.Audio);
		}

		public string GetSoundFile(bool create)
		{
			return this.GetXssFile(ATTR_SOUND, SOUND_FILE_EXT, create, ExtFileType.Audio);
		}

		public void RemoveSoundFile()
		{
			this.RemoveXssFile(ATTR_SOUND);
		}
		#endregion
	}
}
