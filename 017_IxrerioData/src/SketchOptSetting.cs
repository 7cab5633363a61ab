using System;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// SketchOptSetting XM node.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class SketchOptSetting : XactDoc
	{
		#region SketchOptSetting XML Tags

		private readonly static XMLTag TAG_ID = XMLTagStrings.GetTag("SKVIEW");

		private readonly static XMLTag ATTR_SKVIEW_NAME = XMLTagStrings.GetTag("name");
		/// <summary>
		/// Links this view to a sketch by index. The SketchOptSettings lookups compare it against
		/// the requested docIdx.
		/// </summary>
		private readonly static XMLTag ATTR_SKT_DOC_IDX = XMLTagStrings.GetTag("docIdx");

		#endregion

		public SketchOptSetting()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy-Constructor for a XactDoc
		/// </summary>
		/// <param name="peer">SketchOptSetting base XactDoc</param>
		public SketchOptSetting([NotNull] SketchOptSetting peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Construct a new instance of a SketchOptSetting as child of an existing XactDoc
		/// </summary>
		/// <param name="parent">Parent XactDoc</param>
		public SketchOptSetting([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Gets, the tag associated with the XML element.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_ID;
			}
		}

		/// <summary>
		/// Gets or sets, SKT / Sketch Name
		/// </summary>
		public string Name
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_SKVIEW_NAME);
			}
			set
			{
				Write(ATTR_SKVIEW_NAME, value);
			}
		}

		/// <summary>
		/// Gets or sets, SKT DocIndex
		/// </summary>
		public int DocIndex /* Tie to our SKT */
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				// Read with the non-out overload, so a missing attribute gives whatever that
				// overload returns by default.
				return ReadInt(ATTR_SKT_DOC_IDX);
			}
			set
			{
				Write(ATTR_SKT_DOC_IDX, value);
			}
		}

		public void Assign([NotNull] SketchOptSetting peer)
		{
			// Typed wrapper so that only another SketchOptSetting can be assigned, as the SktOpt
			// setter does.
			base.Assign(peer);
		}
	}
}
