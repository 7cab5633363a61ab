/*
 * Specializes the roof wire line prim for gutters: it accepts only edge lines, draws with the rain
 * gutter style, and tags the result RAINGUTTER of class ROOF. After the line is finalized it is
 * shifted sideways off the edge.
 */
namespace Sketch.Busi {
	using Sketch.Sys;
	using Sketch.CoreEnumerations;
	using System;

	using Interface.Extras;


	[System.Serializable]
	public class ValbenixGutterLinePrim : ValbenixRoofWireLinePrim {
		public ValbenixGutterLinePrim( Document document ) : base( document ) { }

		protected override string ElementType => "RAINGUTTER";
		protected override string ElementClass => "ROOF";
		public override bool IsValidRoofLine( RoofWireLine line ) {
			return ( line.LineType == RoofWireLineType.Edge );
		}

		protected override void SetDrawProps( RefLine refLine ) {
			DrawProps props = DrawProps.GetDrawProp( DrawingProps.RAIN_GUTTER );
			refLine.LineColor = props.LineColor;
			refLine.Width = props.LineWidth;
		}

		protected override void OffsetRefLine() {
			// Shifts along the XY perpendicular that GetNormal2D returns, scaled by 1143.
			var offset = GetNormal2D( _lineSeg ) * 1143.0;
			OrientGutterOffset( ref offset );

			PointD p0 = _refLineGeom.GetControlPoint( 0 );
			PointD p1 = _refLineGeom.GetControlPoint( 1 );

			_refLineGeom.SetControlPoint( 0, p0 + offset );
			_refLineGeom.SetControlPoint( 1, p1 + offset );
		}
		private void OrientGutterOffset( ref PointD offset ) {
			// The segment midpoint, pushed by the offset, is tested against the first connected
			// face; if it lands inside, the offset is reversed so the gutter sits outside that
			// face.
			PointD midPoint = _lineSeg.GetMidPoint() + offset;
			bool isOffsetInternal = ( (WireArea)_selectedLine.GetConnectedFaces()[0] ).GetPoly().IsPtInside( midPoint );

			if( isOffsetInternal ) {
				offset = -offset;
			}
		}
	}
}
