/*
 * Stores a smart list as an XML element tagged SMARTLIST_DOC. The element holds an ID attribute
 * written with the "SL3" prefix and one child view document, created on first access.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Data
{
	public class SmartListDoc : XactDoc, ISmartListDoc
	{
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SMARTLIST_DOC");

		private ViewDoc _view;

		public SmartListDoc() : base(TAG_ID) {}
		public SmartListDoc(XactDoc parent) : base(parent, TAG_ID) {}

		protected override void DestroySubElements() => _view = null;

		IViewDoc ISmartListDoc.View => View;

		public int ID
		{
			[SchemaMethod(Use = SchemaUsage.Required, TypeOfData = TypeOfData.String, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get => ReadIDAttribute(IDPrefix);
			// A zero ID writes an empty prefix and an empty value, not a prefixed zero.
			set
			{
				if (value != 0)
					WriteIDAttribute(IDPrefix, value);
				else
					WriteIDAttribute("", "");
			}
		}

		public static string IDPrefix
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get => "SL3";
		}

		protected override XMLTag EleTag => TAG_ID;

		public ViewDoc View
		{
			[SchemaMethod(Recurrance = Recurrance.Required, SchemaType = SchemaType.Element, RequiresReview = true)]
			get { if (_view == null) _view = new ViewDoc(this); return _view; }
			// Copies into the existing view, creating it first through the getter if needed, so
			// the held instance is never replaced.
			set { View.Assign(value); }
		}
	}
}
