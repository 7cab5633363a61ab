/*
 * Holds the property measurement entries under a PROPERTY_MEASUREMENTS element and exposes them
 * through the IList returned by Items. That list wrapper is built on first access and cached;
 * DestroySubElements drops the cache so the next access builds a fresh wrapper over the current
 * children.
 */
using System.Collections.Generic;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using XMLTag = Core.Sys.XMLTag;
using XMLTagStrings = Core.Sys.XMLTagStrings;

using Jalterel.Core.Project.Sketch;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;

namespace Ixrerio.Data.SystemDoc {

    public class PropertyMeasurementsDoc : XactDocContainer<PropertyMeasurementDoc>, IPropertyMeasurementsDoc, ICollectionDoc<IPropertyMeasurementDoc>
    {
	
	    static private readonly XMLTag TAG_NAME  = XMLTagStrings.GetTag( "PROPERTY_MEASUREMENTS" );

		public PropertyMeasurementsDoc()
			: base( TAG_NAME )
	    {
	    }

        public PropertyMeasurementsDoc(XactDocContainer<PropertyMeasurementDoc> peer)
            : base(peer)
	    {
	    }

        public PropertyMeasurementsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get {
                return TAG_NAME;
            }
        }

        protected override void DestroySubElements()
        {
            _propertyMeasurementsDoc = null;
        }

        private XactDoc.XactDocList<IPropertyMeasurementDoc, PropertyMeasurementDoc>    _propertyMeasurementsDoc;

        public IList<IPropertyMeasurementDoc> Items {
            get {
                // The wrapper is created only once per cache lifetime, so repeated reads of Items
                // return the same list object until DestroySubElements clears it.
                if ( _propertyMeasurementsDoc == null ) {
                    _propertyMeasurementsDoc = new XactDoc.XactDocList<IPropertyMeasurementDoc, PropertyMeasurementDoc>(this);
                }
                return _propertyMeasurementsDoc;
            }
        }

        public IPropertyMeasurementDoc CreateItem()
        {
            // Returns a new entry built with the PROPERTY_MEASUREMENT tag; it is not added to
            // Items here.
            return new PropertyMeasurementDoc();
        }
	}
}
