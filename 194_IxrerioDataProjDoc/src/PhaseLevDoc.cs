using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Used to store phase schedule assigned to a project at level
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class PhaseLevDoc : XactDoc
	{
		#region Private Variables

		/// <summary>
		/// Attributes and element identifiers
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PHASE");
		/// <summary>
		/// The element is written under "PHASE"; the id attribute is the key PhasesLevDoc.Add
		/// matches on, so renaming either tag makes stored schedules unreadable.
		/// </summary>
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		/// <summary>
		/// Holds the ID of the phase that comes before this one, linking phases into a schedule.
		/// </summary>
		private static readonly XMLTag ATTR_PRED_ID = XMLTagStrings.GetTag("pred");

		#endregion

		#region Public Functions

		/// <summary>
		/// Default constructor
		/// </summary>
		public PhaseLevDoc() : base(TAG_NAME) { }
		/// <summary>
		/// Copy constructor; the new doc takes the peer's contents through the base class.
		/// </summary>
		public PhaseLevDoc(PhaseLevDoc peer) : base(peer) {}
		/// <summary>
		/// Creates the phase as a child element of the given parent doc.
		/// </summary>
		public PhaseLevDoc(XactDoc parent) : base(parent, TAG_NAME) {}

		/// ----------------------------------------------------------------------------------
		/// <summary>
        /// Assigns the doc to another
		/// </summary>
		/// ----------------------------------------------------------------------------------
		public void Assign(PhaseLevDoc peer)
		{
			// Only the base contents are copied, which covers ID and PredID because both live as
			// attributes.
			base.Assign(peer);
		}

		#endregion

		#region Public Properties

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Control is mapped to this Data Object's tag name
		/// </summary>
		/// ----------------------------------------------------------------------------------
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// ID
		/// </summary>
		/// ----------------------------------------------------------------------------------
		public int ID
		{
			[SchemaMethod(TypeOfData = TypeOfData.type_unsignedInt, SchemaType = SchemaType.Attribute,
				Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				// Schema marks the ID as an unsigned int, so negative values are outside what the
				// schema accepts even though the property is an int.
				return ReadInt(ATTR_ID);
			}
			set
			{
				Write(ATTR_ID, value);
			}
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Predecessor ID
		/// </summary>
		/// ----------------------------------------------------------------------------------
		public int PredID
		{
			[SchemaMethod(TypeOfData = TypeOfData.type_unsignedInt, SchemaType = SchemaType.Attribute,
				Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				// Required by the schema like ID; a phase with no predecessor still has to store a
				// value here.
				return ReadInt(ATTR_PRED_ID);
			}
			set
			{
				Write(ATTR_PRED_ID, value);
			}
		}

		#endregion
	}
}
