using System;
using Ixrerio.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// A set of details for a generic-line (which has subtype of "generic" in the database.)
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDGenLIDDoc : RDLIDDoc
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of the class. This is the parameterless constructor
		/// for the class.
		/// </summary>
		public RDGenLIDDoc()
		{
		}

		/// <summary>
		/// Creates copy of an existing instance of the class. This is the copy constructor
		/// for the class.
		/// </summary>
		/// <param name="peer">Instance to copy.</param>
		public RDGenLIDDoc(RDGenLIDDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Builds the line details under an existing document node rather than as a standalone
		/// element.
		/// </summary>
		public RDGenLIDDoc(XactDoc parent) : base(parent)
		{
		}

		#endregion Constructors.

		#region data declarations

		private LIGenGroupDoc        _genGroup;
		private RDGenPermitsFeesDoc  _permitAndFees;

		#endregion data declarations

		#region Properties

		#region Added sub-elements - Group, PermitAndFees

		/// <summary>
		/// Marked NotNull because the getter creates the group on first access, so callers need no
		/// null check.
		/// </summary>
		[NotNull]
		public LIGenGroupDoc Group
		{
			[SchemaMethod(SchemaType = (SchemaType)1, Documentation = "This is the head element for the grouping structure.", Recurrance = (Recurrance)1, RequiresReview = true)]
			get
			{
				if (_genGroup == null)
				{
					_genGroup = new LIGenGroupDoc(this);
				}
				return _genGroup;
			}
			// Copies the value into the existing group rather than swapping the reference.
			set { Group.Assign(value); }
		}

		public RDGenPermitsFeesDoc PermitsAndFees
		{
			[SchemaMethod(SchemaType = (SchemaType)1, Recurrance = (Recurrance)1, RequiresReview = true)]
			get
			{
				if (_permitAndFees == null)
				{
					_permitAndFees = new RDGenPermitsFeesDoc(this);
				}
				return _permitAndFees;
			}
			// The cast selects the container overload of Assign; contents are copied into the
			// lazily created instance.
			set { PermitsAndFees.Assign((XactDocContainer<RDGenPermitFeeDoc>)value); }
		}

		#endregion Added sub-elements - Group, PermitAndFees
		
		#region Added Attributes

		/// <summary>
		/// Permit/Fees total amount.  It is only populated when this is the Root Group.
		/// </summary>
		public Double PermitAndFeesTotal
		{
			// Stored as a double attribute; reading one that was never written returns whatever
			// ReadDouble yields for a missing attribute.
			[SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = (TypeOfData)8, Documentation = "Permit/Fees total amount.  It is only populated when this is the Root Group.", Use = (SchemaUsage)2, RequiresReview = true)]
			get { return ReadDouble(ATTR_PERMIT); }
			set { Write(ATTR_PERMIT, value); }
		}

		public Double Total
		{
			[SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = (TypeOfData)8, Documentation = "Total of all line items including BSCs and permits/fees.", Use = (SchemaUsage)2, RequiresReview = true)]
			get { return ReadDouble(ATTR_TOTAL); }
			set { Write(ATTR_TOTAL, value); }
		}

		#endregion Added Attributes.
		#endregion Properties

		#region Overrides

		/// <summary>
		/// Only nulls the cached children here; unlike the other document classes it does not call
		/// base.DestroySubElements.
		/// </summary>
		override protected void DestroySubElements()
		{
			_genGroup          = null;
			_permitAndFees     = null;
		}

		#endregion Overrides.

		#region Sytem attributes

		#region attribute names

		#region Added Attribute names
		internal static readonly XMLTag ATTR_TOTAL      = XMLTagStrings.GetTag("total");
		internal static readonly XMLTag ATTR_PERMIT     = XMLTagStrings.GetTag("permit");
		#endregion Added Attribute names

		#endregion attribute names
		#endregion System attributes
	}
}
