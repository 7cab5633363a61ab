/*
 * Drives an interactive vertical drag that changes the base height of a standard roof, a
 * sector-type room, a reference line or a roof wireframe. The constructor sorts the object into
 * MoveObjectType and captures its starting height, from BaseElev, a height property, or a
 * wireframe height snapshot. The expected call order is IsValidSetup, then BeginDrag, then
 * repeated DragTo, then EndDrag. BeginDrag stores the start point and ceiling height, each DragTo
 * turns the Z offset from that start point into a new height, and EndDrag restores wireframe
 * rendering and reclips exterior surfaces.
 */
using System;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{	
	[System.Serializable]
	public class HeightChangePrim : EditPrimitive
	{
		#region Members
		/// <summary>
		/// Snap tolerance used by DragTo: when snapping is on and the new sector height is within
		/// this distance of zero, the floor is set to exactly zero.
		/// </summary>
		public const double FreeVertSnap = 762.0;
		#endregion

		#region Members
		// Object to be manipulated.
		public bool UseSnapPoints = false;
		/// <summary>
		/// Cleared when the object is a RefLine that is not a reference object, or when the
		/// constructor's switch reaches its default branch.
		/// </summary>
		public bool IsValid = false;
		public Base MoveObject = null;
		/// <summary>
		/// Picked by the first matching IsA test, in the order StdRoof2, Sector, CROOFID, SCALEID,
		/// RoofWireFrame2, RefLine, and then used to choose the branch in every switch below.
		/// </summary>
		public TypeID MoveObjectType; 
		public PointD InitalPoint = new PointD();
		public double  InitalHeight = 0.0;
		/// <summary>
		/// StdRoof2.AdjustHeight takes an increment, so DragTo subtracts the height already applied
		/// from the target height to get the next step.
		/// </summary>
		public double  CurrentHeightRoof = 0.0; //Because we are moving from a base point, not our last move.
		/// <summary>
		/// Snapshot taken once at construction; each DragTo passes it with the total offset, so the
		/// offsets do not accumulate.
		/// </summary>
		public RoofWireFrame2.HeightChangeData RoofWireframe2Heights = null;
		/// <summary>
		/// Captured in BeginDrag and used to re-base InitalPoint when a drag flips which side of
		/// the level the floor is on.
		/// </summary>
		public double  CeilingHeight = 0.0;

		/// <summary>
		/// Filled for Sector, SCALEID and CROOFID objects, while BaseHeightProperty is filled for
		/// RefLine; GetHeight reads MoveProperty first.
		/// </summary>
		public Property MoveProperty = null;
		public Property BaseHeightProperty = null;
		#endregion
		
		#region constructor
		public HeightChangePrim( Document pDoc, Base obj ) : base (SKT_EP_TYPE.SKT_EPT_HEIGHT_CHANGE, pDoc)
		{
			MoveObject = obj; //should be a ref to a sector..  

			MoveObject = obj; 
	
			if ( MoveObject.IsA( TypeID.StdRoof2, false ) ) MoveObjectType = TypeID.StdRoof2; 
			else if ( MoveObject.IsA( TypeID.Sector, false ) ) MoveObjectType = TypeID.Sector; 
			else if ( MoveObject.IsA( TypeID.CROOFID, false ) ) MoveObjectType = TypeID.CROOFID;
			else if ( MoveObject.IsA( TypeID.SCALEID, false ) ) MoveObjectType = TypeID.SCALEID;
			else if ( MoveObject.IsA( TypeID.RoofWireFrame2, false ) ) MoveObjectType = TypeID.RoofWireFrame2;
			else if ( MoveObject.IsA(  TypeID.RefLine, false ) ) 
			{
				if(! ( (Sector)(MoveObject) ).IsRefObject ){ IsValid = false; return;}
				MoveObjectType = TypeID.RefLine;
			}

			// Set before the switch so that the default branch can turn it off again.
			IsValid = true;

			switch( MoveObjectType)
			{
				case TypeID.StdRoof2:
					if ( ! MoveObject.IsA(TypeID.StdRoof2 ) ) return;
					StdRoof2 r1 = (StdRoof2)MoveObject;

					// Start and current heights both begin at BaseElev, so the first DragTo step
					// is measured from it.
					CurrentHeightRoof = InitalHeight = r1.BaseElev;
					
					break;

				case TypeID.Sector:
				case TypeID.SCALEID:
				case TypeID.CROOFID:
					MoveProperty = new Property( PropID.BaseHeight, _doc.GetIsMetric() );
					// GetProperty fills MoveProperty, and GetHeight then reads the starting height
					// back out of it.
					MoveObject.GetProperty(PropID.BaseHeight, MoveProperty); //call func to get initial height.
					InitalHeight = GetHeight();
					break;
					
				case TypeID.RefLine:
					BaseHeightProperty = new Property( PropID.BaseHeight, _doc.GetIsMetric() );
					MoveObject.GetProperty(PropID.BaseHeight, BaseHeightProperty); 
					InitalHeight = GetHeight();

					break;

				case TypeID.RoofWireFrame2:
					RoofWireFrame2 REFRWF2 = (RoofWireFrame2)MoveObject;
					RoofWireframe2Heights = REFRWF2.GetBaseHeight();
					// Contour lines and overhangs stay hidden while the drag runs; EndDrag turns
					// them back on.
					RoofWireFrameRenderingSettings(REFRWF2, false); //MAKES IT FAST
					break;

				default: 
					IsValid = false;
					break;
			}
		}
		#endregion
		#region Helpers
		public void RoofWireFrameRenderingSettings(bool renderNormal)
		{
			// Does nothing unless MoveObject is a roof wireframe.
			if(MoveObject == null || !MoveObject.IsA(TypeID.RoofWireFrame2, false)) { return; }
			RoofWireFrameRenderingSettings( ((RoofWireFrame2)MoveObject), renderNormal);
		}

		public void RoofWireFrameRenderingSettings(RoofWireFrame2 rwf2, bool renderNormal)
		{
			rwf2.RenderContourLines = renderNormal;
			rwf2.RenderOverhang = renderNormal;
		}
		#endregion

		#region Startup / End
		/// <summary>
		/// Used to check for things that would make the prim useless, if there were
		/// no objects to be acted upon, for example.
		/// </summary>
		/// <returns></returns>
		public bool IsValidSetup()
		{
			return IsValid;
		}

		public bool BeginDrag( ref PointD point )
		{
			InitalPoint = point;
			// Only objects that are a Room supply a ceiling height; all other objects keep zero.
			CeilingHeight = 0;

			if( MoveObjectType == TypeID.RefLine || 
				MoveObjectType == TypeID.CROOFID || 
				MoveObjectType == TypeID.Sector || 
				MoveObjectType == TypeID.SCALEID )
			{
				Room room = MoveObject as Room;
				if( room !=  null )
				{
					CeilingHeight = room.CeilingHeight;
				}
			}

			return true;
		}

		public void GetMeasurements()
		{
			_measurements.Clear();

			switch( MoveObjectType)
			{
				case TypeID.StdRoof2:
					if ( ! MoveObject.IsA( TypeID.StdRoof2 ) ) { return; }
					( (StdRoof2)MoveObject ).GetMeasurementsVerticalOnly( _measurements,  
						0,
						true
					); 
					break;

				case TypeID.CROOFID:
				case TypeID.Sector:
				case TypeID.RefLine:
				case TypeID.SCALEID:
					// A refline elevation measurement is built only when the object is a Sector,
					// which is then cast to Room.
					if ( ! MoveObject.IsA( TypeID.Sector ) ) { return; }
					Room rm = (Room)(MoveObject);
					_measurements.Add (new LinearMeasurement( rm, MSR_TYPE.MSR_REFLINE_ELEV, true, (Document) rm.Document));
					break;

				case TypeID.RoofWireFrame2:
					if ( ! MoveObject.IsA( TypeID.RoofWireFrame2 ) ) { return; }
					( (RoofWireFrame2) MoveObject ).GetBaseHeightMeasurements( _measurements, 
						0,
						true
					); 
					break;

				default: 
					break;
			}
			_measurements.StandardInit();
		}

		public void DragTo( ref PointD point )
		{
			// Offsets are measured from InitalPoint.Z, not from the previous drag point, so each
			// call sets an absolute height.
			double dDist = point.Z - InitalPoint.Z; //vertical distance from the initial point
			switch( MoveObjectType )
			{
				case TypeID.StdRoof2:
					if ( ! MoveObject.IsA( TypeID.StdRoof2, false) ) { return; }
					StdRoof2 REFSROOF = (StdRoof2)(MoveObject);
					// Example: InitalHeight 1000, an earlier step left CurrentHeightRoof at 1200,
					// dDist 300 gives dPU 100, and the roof ends at 1300.
					double dPU = InitalHeight + dDist - CurrentHeightRoof; // How far away are we from init point + distance from current position 
					REFSROOF.AdjustHeight( dPU );
					CurrentHeightRoof = InitalHeight +  dDist;
					break;

				case TypeID.CROOFID:
				case TypeID.Sector:
				case TypeID.SCALEID:
					if ( ! MoveObject.IsA( TypeID.Sector ) ) { return; }
			
					Room room = (Room) MoveObject;
											
					UpdateType ut1 = 0;

					// Example: with InitalHeight 500 and dDist 200, the height is 700 when
					// FloorAbove is true and 300 when it is false.
					double dNewHeight = room.FloorAbove ? 
						InitalHeight + dDist: InitalHeight - dDist;

					// Snap to the floor when the height is within the snap distance of zero
					if ( UseSnapPoints && SktMathExt.EQ0( dNewHeight, FreeVertSnap ) )
					{
						room.SetFloorProps(0, true, ref ut1);
						
						Property.UpdateAfterSetProperty(_doc, MoveObject.GetLevel(), ut1);
					}
					else if( SktMathExt.LT0( dNewHeight ) ) 
					{
						// Loaded height is less than 0.  Need to negate, and also
						// flip whether it is above or below, and shift the init point
						// to be based on the new room level
						dNewHeight = -dNewHeight;
						
						// Example: with InitalHeight 500, FloorAbove false and dDist 800, the raw
						// height is -300, so the floor is set to 300 with FloorAbove set to true.
						room.SetFloorProps(dNewHeight, !room.FloorAbove, ref ut1);
						
						Level level = MoveObject.GetLevel();
						Property.UpdateAfterSetProperty(_doc, level, ut1);

						InitalHeight = 0;

						// Re-bases the drag so that later offsets count from the flipped floor,
						// with InitalHeight at zero.
						InitalPoint = point.SetZ( level.FloorElev + CeilingHeight);
					}
					else
					{
						MoveProperty.Value = dNewHeight;
						MoveObject.SetProperty( MoveProperty, ref ut1, null );
						Property.UpdateAfterSetProperty(_doc, MoveObject.GetLevel(), ut1);
					}
					break;

				case TypeID.RefLine:
				{
					UpdateType ut2 = 0;
					// Reference lines take the raw sum, with no snap or side flip.
					BaseHeightProperty.Value = InitalHeight + dDist;
					MoveObject.SetProperty( BaseHeightProperty, ref ut2, null );
					Property.UpdateAfterSetProperty(_doc, MoveObject.GetLevel(), ut2);
					break;
				}

				case TypeID.RoofWireFrame2:
					if ( ! MoveObject.IsA( TypeID.RoofWireFrame2, false) ) { return; }
					( ( RoofWireFrame2)MoveObject ).SetBaseHeight( RoofWireframe2Heights, dDist); 
					break;

				default: 
					break;
			}
		}

		public bool EndDrag( ref PointD point )
		{
			// Only a wireframe drag needs end work: restore normal rendering, then reclip every
			// exterior surface in its document.
			if ( ( MoveObjectType == TypeID.RoofWireFrame2) && MoveObject.IsA( TypeID.RoofWireFrame2, false) )
			{
				RoofWireFrame2 wf = ((RoofWireFrame2)MoveObject);
				RoofWireFrameRenderingSettings(wf, true ); // Restore normal rendering
				ExteriorSurfaceClip.ClipAllExteriorSurfaces(wf.Document);
			}
				
			return true;
		}

		public void Abort()
		{
			
		}
			#endregion

		#region Value Retrieval / Setting
		/// <summary>
		/// Unboxes the stored value as a double; returns 0 when neither property was created.
		/// </summary>
		public double GetHeight() {
			object value = null;
			if (MoveProperty != null) {
				value  = MoveProperty.Value;
			} else if( BaseHeightProperty != null) {
				value = BaseHeightProperty.Value;
			}

			if( value != null) 
			{
				return (double)value;
			}
			return 0.0;
		}

		public void SetHeight( double height ) {
			UpdateType update = 0;
			// Requires MoveProperty, which the constructor creates only for Sector, SCALEID and
			// CROOFID objects.
			MoveProperty.Value = height;
			MoveObject.SetProperty( MoveProperty, ref update, null );
			Property.UpdateAfterSetProperty( _doc, MoveObject.GetLevel(), update );
		}
		
		/// <summary>
		/// Turns snapping on or off
		/// </summary>
		/// <param name="value"></param>
		/// <returns>Whether the setting changed</returns> 
		public bool SetUseSnapPoints( bool value) 
		{
			// Returns true only when the value actually changes.
			if( UseSnapPoints != value)
			{ 
				UseSnapPoints = value;
				return true;
			}
			return false;
		}
		#endregion
	}
}
