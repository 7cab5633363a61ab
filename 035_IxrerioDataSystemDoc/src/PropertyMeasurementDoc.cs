/*
 * Represents one property measurement entry. Its measurement bytes are kept in an external file
 * that the property attribute points to, rather than in the base class's memory buffer, and
 * everything else comes from MeasurementDoc.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

using Jalterel.Core.Project.SystemDoc;

namespace Ixrerio.Data.SystemDoc {

    public class PropertyMeasurementDoc : MeasurementDoc, IPropertyMeasurementDoc
    {
        static private readonly XMLTag ATTR_PROPERTY = XMLTagStrings.GetExternalFileTag("property");
        static private readonly XMLTag TAG_NAME      = XMLTagStrings.GetTag("PROPERTY_MEASUREMENT");

        public PropertyMeasurementDoc()
            : base(TAG_NAME)
        {
        }

        public PropertyMeasurementDoc(Core.Sys.XactDocs.XactDocContained peer)
            : base(peer)
        {
        }

        public override bool IsProperty {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                // The getter reports true no matter what the setter has written to the isProperty
                // attribute.
                return true;
            }
            set {
                // Alwayse property measurements have the IsProperty attribute set to True
                Write(ATTR_SKETCH_ISPROPERTY, value);
            }
        }

        public override byte[] Measurements {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadByteArray(ATTR_PROPERTY);
            }
            set {
                // Null removes the attribute and its file reference; any other array is written
                // out as an XML file named by the attribute.
                if ( value == null )
                    RemoveAttribute(ATTR_PROPERTY);
                else
                    WriteXmlFile(ATTR_PROPERTY, value);
            }
        }
	}
}
