/*
 * Holds the interior measurement entries under an INTERIOR_MEASUREMENTS element and exposes them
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

	public class InteriorMeasurementsDoc : XactDocContainer<InteriorMeasurementDoc>, IInteriorMeasurementsDoc, ICollectionDoc<IInteriorMeasurementDoc>
    {
        static private readonly XMLTag TAG_NAME  = XMLTagStrings.GetTag("INTERIOR_MEASUREMENTS");

		public InteriorMeasurementsDoc()
			: base( TAG_NAME )
	    {
	    }

        public InteriorMeasurementsDoc(XactDocContainer<InteriorMeasurementDoc> peer)
            : base(peer)
	    {
	    }

        public InteriorMeasurementsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override Core.Sys.XMLTag EleTag
        {
            get {
                return TAG_NAME;
            }
        }

        protected override void DestroySubElements()
        {
            _interiorMeasurementsDoc = null;
        }

        private XactDoc.XactDocList<IInteriorMeasurementDoc, InteriorMeasurementDoc>    _interiorMeasurementsDoc;

        public IList<IInteriorMeasurementDoc> Items {
            get {
                // The wrapper is created only once per cache lifetime, so repeated reads of Items
                // return the same list object until DestroySubElements clears it.
                if ( _interiorMeasurementsDoc == null ) {
                    _interiorMeasurementsDoc = new XactDoc.XactDocList<IInteriorMeasurementDoc, InteriorMeasurementDoc>(this);
                }
                return _interiorMeasurementsDoc;
            }
        }

        public IInteriorMeasurementDoc CreateItem()
        {
            // Returns a new entry built with the INTERIOR_MEASUREMENT tag; it is not added to
            // Items here.
            return new InteriorMeasurementDoc();
        }
	}
}
