using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// For ProjectDoc 5.5 
	/// </summary>
	public class LIGenSubroomDoc : LISubroomDoc
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of the class. This is the parameterless constructor
		/// for the class.
		/// </summary>
		public LIGenSubroomDoc()
		{
		}

		/// <summary>
		/// Creates copy of an existing instance of the class. This is the copy constructor
		/// for the class.
		/// </summary>
		/// <param name="peer">Instance to copy.</param>
		public LIGenSubroomDoc(LIGenSubroomDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Builds the subroom under an existing document node rather than as a standalone element.
		/// </summary>
		public LIGenSubroomDoc(XactDoc parent) : base(parent)
		{
		}

		#endregion Constructors.

		#region Process

		#region Properties


		/// <summary>
		/// Text because it holds either a flat-ceiling height or a ceiling type name.
		/// </summary>
		public string SketchCeiling
		{
			[SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = TypeOfData.type_string, MaxLength = 50, Use = (SchemaUsage)2, Documentation = "Sketch ceiling height if ceiling is flat, otherwise the type of ceiling.", RequiresReview = true)]
			get { return ReadString(ATTR_SKETCH_CEILING); }
			set { Write(ATTR_SKETCH_CEILING, value); }
		}

		/// <summary>
		/// Lazily created with this subroom as parent; a set copies into that instance rather than
		/// replacing it.
		/// </summary>
		public LIRoomDimVarsDoc RoomDimVariables
		{
			[SchemaMethod(SchemaType = (SchemaType)1, Recurrance = (Recurrance)1, RequiresReview = true)]
			get
			{
				if (_roomDimVars == null)
				{
					_roomDimVars = new LIRoomDimVarsDoc(this);
				}
				return _roomDimVars;
			}
			set { RoomDimVariables.Assign(value); }
		}


		#endregion Properties

		#endregion Process

		#region System attributes


		#region Added element names.
		internal static readonly XMLTag ATTR_SKETCH_CEILING = XMLTagStrings.GetTag("sketchCeiling");
		#endregion Added element names.

		#endregion System attributes

		#region data declarations

		private LIRoomDimVarsDoc _roomDimVars;

		#endregion data declarations

		#region overrides

		/// <summary>
		/// Drops the cached dimension variables so the next read recreates them, then runs base
		/// cleanup.
		/// </summary>
		override protected void DestroySubElements()
		{
			_roomDimVars = null;
			base.DestroySubElements();
		}

		#endregion overrides
	}
}
