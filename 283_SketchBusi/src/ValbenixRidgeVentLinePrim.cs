/*
 * Specializes the roof wire line prim for ridge vents: it accepts ridge and hip-ridge lines, draws
 * with the ridge vent style, and tags the result ROOFVENT of class ROOF. It keeps the base no-op
 * offset, so the line stays on the ridge.
 */
namespace Sketch.Busi {
	using Sketch.Sys;
	using Sketch.CoreEnumerations;
	using System;

	using Interface.Extras;


	[System.Serializable]
	public class ValbenixRidgeVentLinePrim : ValbenixRoofWireLinePrim {
		public ValbenixRidgeVentLinePrim( Document document ) : base( document ) { }

		protected override string ElementType => "ROOFVENT";
		protected override string ElementClass => "ROOF";
		public override bool IsValidRoofLine( RoofWireLine line ) {
			return ( line.LineType == RoofWireLineType.HipRidge || line.LineType == RoofWireLineType.Ridge );
		}

		protected override void SetDrawProps( RefLine refLine ) {
			DrawProps props = DrawProps.GetDrawProp( DrawingProps.RIDGE_VENT );
			refLine.LineColor = props.LineColor;
			refLine.Width = props.LineWidth;
		}
	}
}
