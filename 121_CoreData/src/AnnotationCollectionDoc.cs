/*
 * Keeps a list of annotation entries together with three required double values: a rotation angle,
 * a layer width and a layer height. Each value is stored under its own tag through the inherited
 * ReadDouble and Write calls. Items builds its typed list over this container on first use and
 * keeps it until DestroySubElements drops it. CreateItem hands back a new annotation that is not
 * yet in Items.
 */
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Pricelist;

namespace Core.Data {

	/// <summary>
	/// this class is used to hold descriptive annotation data about the photo of the room sketch
	/// </summary>
	public class AnnotationCollectionDoc : XactDocContainer<AnnotationDoc>, IAnnotationCollectionDoc{
		private static XMLTag TAG_NAME 					= XMLTagStrings.GetTag("AnnotationColllection");
		private static XMLTag TAG_ANGLE_OF_ROTATION 		= XMLTagStrings.GetTag("AngleOfRotation");
		private static XMLTag TAG_LAYER_WIDTH 			= XMLTagStrings.GetTag("LayerWidth");
		private static XMLTag TAG_LAYER_HEIGHT 			= XMLTagStrings.GetTag("LayerHeight");


		public AnnotationCollectionDoc() : base(TAG_NAME){
		}
		public AnnotationCollectionDoc([NotNull] XactDocContainer<AnnotationDoc> peer) : base(peer){
		}
		public AnnotationCollectionDoc([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag){}

		private XactDocList<IAnnotationDoc, AnnotationDoc> _annotations;

		public IList<IAnnotationDoc> Items {
			// Built on first access with this container passed in, then reused; after
			// DestroySubElements clears the field, the next call builds a new one.
			get { return _annotations ?? (_annotations = new XactDocList<IAnnotationDoc, AnnotationDoc>(this)); }
		}

		public IAnnotationDoc CreateItem() {
			// The new entry is created detached, with no parent, and this method does not add it
			// to Items.
			return new AnnotationDoc();
		}

		protected override void DestroySubElements() {
			_annotations = null;
		}
		
        public double AngleOfRotation {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_ANGLE_OF_ROTATION);
            }
            set {
                Write(TAG_ANGLE_OF_ROTATION, value);
            }
        }

        public double LayerWidth {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_LAYER_WIDTH);
            }
            set {
                Write(TAG_LAYER_WIDTH, value);
            }
        }

        public double LayerHeight {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_LAYER_HEIGHT);
            }
            set {
                Write(TAG_LAYER_HEIGHT, value);
            }
        }

	}
}
