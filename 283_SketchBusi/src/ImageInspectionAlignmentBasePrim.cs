	/*
	 * Lets mouse drags adjust how the current global image is aligned on the exterior level. The
	 * base constructor looks up that level and its image transform and clears Valid when either is
	 * missing or invalid. Begin records a start position. Each DragTo maps the last and new
	 * positions into normalized image space through the inverse of the inspection annotation rect
	 * transform, passes them to Inject, and clears the inspection render cache. End drops the
	 * position. Subclasses decide what Inject does to the shared transform: pan, zoom, rotate or
	 * roll rotate.
	 */
	using Sketch.Sys;
	using Sketch.CoreEnumerations;
	

namespace Sketch.Busi
{	
	public class ImageInspectionAlignmentBasePrim : EditPrimitive
	{
		protected Level _level = null;
		protected GeoSketchTransform _geoTransform = null;
		/// <summary>
		/// Null when no drag is active; DragTo ignores calls until Begin sets it.
		/// </summary>
		protected PointD? _pos = null; //In 3D space.
		
		public bool Valid{ get; protected set;} = true;
			
		public ImageInspectionAlignmentBasePrim(SKT_EP_TYPE type, Document doc) : base(type, doc)
		{
			_level = doc.GetExteriorLevel();
			if( _level == null)
			{
				Valid = false;
				return;
			}
			_geoTransform = _level.GetImageTransformByCurrentGlobalImageId();
			if( _geoTransform == null || ! _geoTransform.Valid)
			{
				Valid = false;
			}
		}

		public virtual void Begin( PointD pos)
		{
			_pos = pos;
		}

		public void DragTo( PointD pos)
		{
			if( ! _pos.HasValue ) { return; }

			PointD delta = pos - _pos.Value;
			// A zero move skips the inversion, the Inject call and the cache clear.
			if( delta.IsZero() ) { return; }

			Mat4.Mat2x3 invRect;
			// A rect transform that cannot be inverted marks the prim invalid and stops the drag
			// step.
			if( ! _level.GetInspectionAnnoRectTransform().Inverse( out invRect))
			{
				Valid = false;
				return;
			}

			//mollify the differences through the unprojected image pixel space
			PointD fromImageNormed = invRect.Transform(_pos.Value);
			PointD toImageNormed = invRect.Transform(pos);

			Inject( fromImageNormed, toImageNormed);

			// Cleared so that the next render uses the adjusted transform.
			_level.InspectionDrawingCache.RenderCache.Clear();

			// Advanced so that the next Inject receives only the movement since this call.
			_pos = pos;
		}

		/// <summary>
		/// The base does nothing; each subclass applies one kind of adjustment.
		/// </summary>
		public virtual void Inject( PointD fromImageNormed, PointD toImageNormed)
		{

		}

		public virtual void End()
		{
			_pos = null;
		}
	}

	public class ImageInspectionAlignmentPanPrim : ImageInspectionAlignmentBasePrim
	{ 
		public ImageInspectionAlignmentPanPrim( Document document) : base(SKT_EP_TYPE.SKT_EPT_IMAGE_INSPECTION_ALIGNMENT_PAN, document) { }

		public override void Inject(PointD fromImageNormed, PointD toImageNormed)
		{
			_geoTransform.InjectPanAdjustment( fromImageNormed, toImageNormed );
		}
	}
	public class ImageInspectionAlignmentZoomPrim : ImageInspectionAlignmentBasePrim
	{ 
		public ImageInspectionAlignmentZoomPrim( Document document) : base(SKT_EP_TYPE.SKT_EPT_IMAGE_INSPECTION_ALIGNMENT_PAN, document) { }

		public override void Inject(PointD fromImageNormed, PointD toImageNormed)
		{
			_geoTransform.InjectZoom( fromImageNormed, toImageNormed );
		}
	}

	public class ImageInspectionAlignmentRotatePrim : ImageInspectionAlignmentBasePrim
	{ 
		public ImageInspectionAlignmentRotatePrim( Document document) : base(SKT_EP_TYPE.SKT_EPT_IMAGE_INSPECTION_ALIGNMENT_PAN, document) { }

		public override void Inject(PointD fromImageNormed, PointD toImageNormed)
		{
			_geoTransform.InjectRotate( fromImageNormed, toImageNormed );
		}
	}

	public class ImageInspectionAlignmentRotateRollPrim : ImageInspectionAlignmentBasePrim
	{ 
		public ImageInspectionAlignmentRotateRollPrim( Document document) : base(SKT_EP_TYPE.SKT_EPT_IMAGE_INSPECTION_ALIGNMENT_PAN, document) { }

		public override void Inject(PointD fromImageNormed, PointD toImageNormed)
		{
			_geoTransform.InjectRotateRoll( fromImageNormed, toImageNormed );
		}
	}
}
