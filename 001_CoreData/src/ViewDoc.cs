/*
 * Represents a VIEW element owned by a parent XactDoc, with one Columns child element and an
 * optional IsContentsView boolean attribute. Columns is built on first access and cached in
 * _columns. DestroySubElements clears that cache, so the next access creates a fresh ColumnsDoc,
 * and the explicit IViewDoc.Columns goes through the same getter.
 */
using System;

using Jalterel.Core.Project;

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	public class ViewDoc : XactDoc, IViewDoc
	{
		private ColumnsDoc _columns;

		public ViewDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		#region Sub Elements in Order
		protected override void DestroySubElements()
		{
			_columns = null;
		}

		IColumnsDoc Jalterel.Core.Project.IViewDoc.Columns
		{
			get { return Columns; }
		}
		#endregion

		#region Reading And Writing
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}
		#endregion

		#region Sub Elements
		public ColumnsDoc Columns
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
			get
			{
				// Lazily create the child with this view as its parent, so repeated reads return
				// the same instance until DestroySubElements runs.
				if (_columns == null)
				{
					_columns = new ColumnsDoc(this);
				}
				return _columns;
			}
		}
		#endregion

		#region XC_VIEW
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("VIEW");
		#endregion

		#region IsContentsView Attribute
		private static readonly XMLTag ATTR_IS_CONTENTS_VIEW = XMLTagStrings.GetTag("IsContentsView");

		public bool IsContentsView
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Optional,
				RequiresReview = true)]
			get { return ReadBool(ATTR_IS_CONTENTS_VIEW); }
			set { Write(ATTR_IS_CONTENTS_VIEW, value); }
		}
		#endregion
	}
}
