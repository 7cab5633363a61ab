using Ixrerio.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// For Generic.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LIGenRoomInfoDoc : LIRoomInfoDoc
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of the class. This is the parameterless constructor
		/// for the class.
		/// </summary>
		public LIGenRoomInfoDoc()
		{
		}

		/// <summary>
		/// Creates copy of an existing instance of the class. This is the copy constructor
		/// for the class.
		/// </summary>
		/// <param name="peer">Instance to copy.</param>
		public LIGenRoomInfoDoc(LIGenRoomInfoDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Builds the room info under an existing document node rather than as a standalone
		/// element.
		/// </summary>
		public LIGenRoomInfoDoc(XactDoc parent) : base(parent)
		{
		}

		#endregion Constructors.

		#region Process

		#region Properties

		#region Added attributes.

        /// <summary>
        /// Holds either a height for a flat ceiling or a ceiling type name, so it is kept as text
        /// rather than a number, limited to 50 characters in the schema.
        /// </summary>
        public string SketchCeiling
        {
            [SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = TypeOfData.type_string, MaxLength = 50, Use = (SchemaUsage)2, Documentation = "Sketch ceiling height if ceiling is flat, otherwise the type of ceiling.", RequiresReview = true)]
            get { return ReadString(ATTR_SKETCH_CEILING); }
            set { Write(ATTR_SKETCH_CEILING, value); }
        }

		#endregion Added attributes.

		#endregion Properties

		#endregion Process

		#region System attributes

		#region Added element names.
		/// <summary>
		/// Same attribute name as the subroom's sketchCeiling, so rooms and subrooms carry ceiling
		/// data under one name.
		/// </summary>
		internal static readonly XMLTag ATTR_SKETCH_CEILING = XMLTagStrings.GetTag("sketchCeiling");
		#endregion Added element names.

		#endregion System attributes
	}
}
