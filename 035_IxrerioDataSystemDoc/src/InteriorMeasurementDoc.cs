/*
 * Represents one interior measurement entry. Its measurement bytes are kept in an external file
 * that the interior attribute points to, rather than in the in-memory buffer the MeasurementDoc
 * base uses, while its identity, provider and import fields come unchanged from the base.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

using Jalterel.Core.Project.SystemDoc;

namespace Ixrerio.Data.SystemDoc {

    public class InteriorMeasurementDoc : MeasurementDoc, IInteriorMeasurementDoc
    {
        static private readonly XMLTag ATTR_INTERIOR = XMLTagStrings.GetExternalFileTag("interior");
        static private readonly XMLTag TAG_NAME      = XMLTagStrings.GetTag("INTERIOR_MEASUREMENT");

        public InteriorMeasurementDoc()
            : base(TAG_NAME)
        {
        }

        public InteriorMeasurementDoc(Core.Sys.XactDocs.XactDocContained peer)
            : base(peer)
        {
        }

        public override bool IsProperty {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                return true;
            }
            set {
                Write(ATTR_SKETCH_ISPROPERTY, value);
            }
        }

        public override byte[] Measurements {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadByteArray(ATTR_INTERIOR);
            }
            set {
                // A null value removes the attribute so no external file is referenced; any other
                // array, including an empty one, is written out as an XML file under that
                // attribute.
                if ( value == null )
                    RemoveAttribute(ATTR_INTERIOR);
                else
                    WriteXmlFile(ATTR_INTERIOR, value);
            }
        }
	}
}
