/*
 * Places an opening by handing a dragged rectangle, or a single point, to one Paste helper that is
 * also reused for temporary display, measurements and bounds. Place normalizes the corners before
 * choosing which paste call to make.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	[System.Serializable]
	public class PlaceOpening: EditPrimitive
	{
		public const double MIN_OPENING_SIZE = 762.0;	//2.5 feet in millimetres
		private readonly Paste _pastePrim;

		public PlaceOpening(Document document, WOPTypeID wopType )
			:base( SKT_EP_TYPE.SKT_EPT_PLACE_OPENING, document )
		{
			_pastePrim = new Paste( document );
		}

		public bool Place( View view, PointD pt0, PointD pt1, bool trial, SktIDs pIDs )
		{
			PointD tLeft = pt0, bRight = pt1;
			NormalizePoints( ref tLeft, ref bRight );

			Result rs;
			// The test uses the raw points, not the normalized ones: dragging from (0,0) to
			// (500,400) gives 640, under 762, so only tLeft is pasted.
			if( pt0.Distance2D( pt1 ) >= MIN_OPENING_SIZE )
			{
				rs = _pastePrim.PasteFunc( _doc, tLeft, bRight, view, trial, pIDs );
			}
			else
			{
				rs = _pastePrim.PasteFunc( _doc, tLeft, view, trial, pIDs, null );
			}
			
			bool ok = !( (int)rs.Code == -86 );//if corners in roof or invalid surface pt
			return ok;
		}

		public void DisplayTemp( DisplayParams dp )
		{
			_pastePrim.DisplayTemp( dp );

			EditPrimitive pe = _pastePrim;
			// Measurements are rebuilt on every display so they follow the current temporary
			// state.
			_pastePrim.GetAllMeasurements( true );
			pe.DisplayMeasurements( dp );
		}

		public override BoundingCube GetBoundingCube( DisplayParams dp )
		{
			return ((EditPrimitive)_pastePrim).GetBoundingCube(dp);
		}

		/// <summary>
		/// Example: (10,2,5) and (4,8,1) become (4,8,0) and (10,2,0); Z is always dropped.
		/// </summary>
		private static void NormalizePoints( ref PointD pt0, ref PointD pt1 )
		{
			//Modifies the points to be acceptable bounding points for the Openings.
			double Top = Math.Min( pt0.X, pt1.X );
			double toy = Math.Max( pt0.Y, pt1.Y );
			double right = Math.Max( pt0.X, pt1.X );
			double bot = Math.Min( pt0.Y, pt1.Y );

			pt0 = new PointD( Top, toy, 0.0 );
			pt1 = new PointD( right, bot, 0.0 );
		}

		/// <summary>
		/// Declared with new, so reads and writes go to the helper's document.
		/// </summary>
		public new Document PasteDoc
		{
			get{ return _pastePrim.PasteDoc; }
			set{ _pastePrim.PasteDoc = value; }
		}
	}
}
