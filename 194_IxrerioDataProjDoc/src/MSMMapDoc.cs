/*
 * Holds one name mapping as an XML element with three string attributes: the parent name, the name
 * on the imported side and the existing name it corresponds to. Instances are appended as children
 * of an MSMMappingDoc, which groups them under a mapping date. Each property reads or writes its
 * attribute directly, so the element is the only store.
 */
using System;
using Core.Sys;
namespace Ixrerio.Data.ProjDoc {
	public partial class MSMMapDoc : XactDoc {
	
			private static readonly XMLTag TAG_NAME									     = XMLTagStrings.GetTag("MSMMAPDOC");
			private static readonly XMLTag ATTR_PARENT_NAME						         = XMLTagStrings.GetTag("parentname");
			private static readonly XMLTag ATTR_IMPORT_NAME								 = XMLTagStrings.GetTag("importname");
			private static readonly XMLTag ATTR_Existing_NAME							 = XMLTagStrings.GetTag("existingname");

			public MSMMapDoc() : base(TAG_NAME) {}
			public MSMMapDoc(MSMMapDoc peer) : base(peer) {}
			public MSMMapDoc(XactDoc parent) : base(parent, TAG_NAME) {}

			protected override XMLTag EleTag {
				get { return TAG_NAME; }
			}
			/////////////////////////////////////////////////////////////////////////
			// VALUES
			/////////////////////////////////////////////////////////////////////////
			
			public string PARENT_NAME {
				// None of the three properties keeps a field of its own; each value lives only in
				// its attribute on the element, and all three are marked required in the schema.
				[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true)]
				get { return ReadString(ATTR_PARENT_NAME); }
				set { Write(ATTR_PARENT_NAME, value); }
			}
			
			public string IMPORT_NAME {
				[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true)]
				get { return ReadString(ATTR_IMPORT_NAME); }
				set { Write(ATTR_IMPORT_NAME, value); }
			}
			
			public string Existing_NAME {
				[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true)]
				get { return ReadString(ATTR_Existing_NAME); }
				set { Write(ATTR_Existing_NAME, value); }
			}

	}


}
