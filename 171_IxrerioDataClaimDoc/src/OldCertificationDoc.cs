/*
 * Stores a county and a state as two string attributes of a CERTIFICATION element, each property
 * reading or writing one attribute. The class name differs from its tag, so the tag constant, not
 * the name, decides which element it maps to.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class OldCertificationDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IOldCertificationDoc
	{
		#region fields
		//==========================================================================
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("CERTIFICATION");

		/// <summary>
		/// The county and state attribute names each back one property; renaming either makes saved
		/// values read as absent.
		/// </summary>
		internal static readonly XMLTag ATTR_COUNTY	= XMLTagStrings.GetTag("county");
		internal static readonly XMLTag ATTR_STATE	= XMLTagStrings.GetTag("state");
		#endregion
		#region constructors
		//==========================================================================
		/// Create a new, empty OldCertificationDoc.
		public OldCertificationDoc() : base(TAG_NAME) { }
		/// Create a clone of the given peer.
		public OldCertificationDoc([NotNull] OldCertificationDoc peer) : base(peer) { }
		/// Create a new child of the given parent.
		public OldCertificationDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region properties
		//==========================================================================
		public String County
		{
			// Optional string attribute, read through ReadString and written as given.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_COUNTY); }
			set { Write(ATTR_COUNTY, value); }
		}

		public String State
		{
			// Same pattern as County, on the state attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_STATE); }
			set { Write(ATTR_STATE, value); }
		}
		#endregion

		#region overrides
		//==========================================================================
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
