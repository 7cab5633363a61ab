using System;
using System.Collections.Generic;
using Sketch.Utils;
using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
	/// <summary>
	/// Class to render to a 3 dimensional surface.
    /// Even though it is RenderEngine, it is not possible to render into this render engine.
	/// </summary>
	public class Render2dTo3d : RenderBase2d
	{
		#region Fields (4) 

		/// <summary></summary>
		protected RenderBase3d _engine3d = new DummyRenderBase3d();
		/// <summary></summary>
		protected bool _doclear;
		private bool _ortho = true;
		/// <summary></summary>
		protected int _clearColor;
		#endregion Fields 

        #region #100 SamplesForDocs 

        #region Render2dTo3d

        /// <summary>
        /// Sets the 3d render engine the primitives are flushed to.
        /// </summary>
        /// <param name="engine">The 3d render engine.</param>
        public void SetRender3d(RenderBase3d engine) { _engine3d = engine; }
        /// <summary>
        /// Returns a reference to the current RenderEngine in use.
        /// </summary>
        public RenderEngine GetRender3d() { return _engine3d; }
        #endregion Render2dTo3d

        #endregion

        #region Methods (4) 

		// Public Methods (2) 

		/// <summary>
		/// Clear primitives from the current port.
		/// </summary>
		/// <param name="clearColor">The color to replace primitives with. Passed through to Clear3d.</param>
		public override void Clear( int clearColor )
		{
			// Only records the request. The clear happens in Finish before any primitives are
			// sent, so primitives added after Clear still show.
			_doclear = true;
			_clearColor = clearColor;
		}

		/// <summary>
		/// Call this function after all other render calls have been made.
        /// This function actually does the rendering of all the primitives drawn to that point.
		/// </summary>
		public override void Finish()
		{
			// Order matters: the engine is set up and started before clearing, and primitives go
			// out before Finish closes the frame. _doclear is reset, so the next frame clears only
			// if Clear is called again.
			Setup3dEngine();
			_engine3d.Start();
			if( _doclear)
			{
				_engine3d.Clear(_clearColor);
				_doclear = false;
			}
			FlushPrimsTo3d();
			_engine3d.Finish();
		}
		public override void GetTextSize( string text, out double width, out double height )
		{
            // SetRender3d accepts null, and text size then comes from the base renderer.
            if (_engine3d == null)
            {
                base.GetTextSize(text, out width, out height);
                return;
            }
            _engine3d.GetTextSize(text, out width, out height);
		}

		// Private Methods (3) 

		private void Setup3dEngine()
		{
            // settings from the sketch panel
			_engine3d.SetDetail(_detail);
			_engine3d.SetFillAlpha(255);
			double aspect;
			// A zero-height viewport returns before LookAt, the projection and ViewPort, so only
			// detail and fill alpha are set.
			if( _vpRect.Height==0 )
				return;
			aspect = _vpRect.Width/_vpRect.Height;
			if ( _ortho )
			{
				_engine3d.LookAt( 0.0, 0, 1.0,	0.0, 0, 0.0,	0.0, 1.0, 0.0 );
			    _engine3d.OrthoProjection(_vpRect.Left, _vpRect.Right,
                      -_vpRect.Bottom, _vpRect.Top, 0.0, 1.0);
			}
			else
			{
				_engine3d.LookAt( 0.0, 0, 1.0,	0.0, 0, 0.0, 0.0, 1.0, 0.0 );
				_engine3d.Perspective( 90.0, Math.Abs( aspect ), 0.5, 2.0 );
			}

			_engine3d.SetShading( 0);// tweak this for vert perpendicular faces being black.
			_engine3d.ViewPort( _vpRect );
		}

		private void FlushPrimsTo3d()
		{
			int count = 0;
			// Each layer present gets an equal share of depth. Example: with 3 layers present, the
			// layers start at z 0, 1/3 and 2/3. The third of 4 primitives in the second layer gets
			// 1/3 + 1/3 * 2/4 = 0.5. All z values stay in [0, 1), inside the 0..1 ortho depth
			// range.
			double count1 = 1.0 / _primitives.Count;
			// Only keys 0 to 11 are drawn. Any other key is dropped by the Clear below.
			for ( int layer = 0; layer < 12; layer++ )
			{
				List<Primitive> layerList;
				if ( _primitives.TryGetValue( layer, out layerList ) )
				{
					double layerf = (double)count / _primitives.Count;
					count++;
					int cnt = layerList.Count;
					for ( int j = 0; j < cnt; j++ )
						FlushPrimTo3d( layerList[j], (layerf + count1 * ((double)j / cnt)) );
				}
			}
			_primitives.Clear();
		}
		private void FlushPrimTo3d( Primitive prim, double z )
		{
			if ( prim == null )
				return;
            // Set before the switch, so text and skipped image types also change the engine state.
            SetDisplayPropsFromPrim( prim );
            switch( prim.TypeID )
            {
                case Primitive.PrimitiveType.Text:
                    _engine3d.SetFont( prim.FontName, (int)prim.FontSize, prim.TextStyle, prim.Angle );
					double width, height;
					// Text is drawn at its own point, and z is not applied.
					_engine3d.Text(prim.Text, prim.Point, out width, out height, prim.TextJustify );
                    return;
                case Primitive.PrimitiveType.Image:
                case Primitive.PrimitiveType.NamedImage:
                case Primitive.PrimitiveType.ImagePolygon:
                case Primitive.PrimitiveType.TexturedQuad:
                    // These primitive types are not sent to the 3D engine.
                    return;
                case Primitive.PrimitiveType.Path:
                case Primitive.PrimitiveType.Angle:
                default:
				var path = prim.Path;
                foreach( Figure fig in path.Figures )
                {
                    int figureCount = fig.Count;
                    for( int k = 0; k < figureCount; k++ )
                    FlushPathItem( fig[k], prim, z );
                }
                    return;
            }
		}
        private void SetDisplayPropsFromPrim( Primitive prim )
        {
            _engine3d.SetPenColor( prim.PenColor );
            _engine3d.SetFillColor(prim.FillColor);
            _engine3d.SetFillAlpha(prim.FillAlpha);
            _engine3d.SetLineWidth( prim.PenWidth );
            _engine3d.SetFillStyle(prim.FillStyle);
            _engine3d.SetLineStyle( prim.LineStyle );
            _engine3d.SetLineCap( prim.LineCapStyle );
            _engine3d.SetDashCap( prim.DashCapStyle );
        }
		private void FlushPathItem( PathItem pi, Primitive prim, double z )
		{
			if ( pi == null )
				return;
			var points = pi.Points;
			switch ( pi.PathItemType )
			{
				case PathItemType.Line:
					// Only the first two points are used.
					var p0 = points[0].SetZ( z );
					var p1 = points[1].SetZ( z );
                    _engine3d.Line( p0, p1 );
                    break;
                case PathItemType.Polygon:
                    Polygon poly = new Polygon();
                    int count = points.Length;
                    for ( int i = 0; i < count; i++ )
                    {
                        var pt = points[i].SetZ( z );
                        poly.AddPoint( pt );
                    }
                    // The normal is computed from the points after z has been set.
                    PointD surfaceNormal = poly.GetSurfaceNormal();
                    _engine3d.Polygon( poly, surfaceNormal, prim.RenderFillType );
                    break;
                case PathItemType.Lines:
					// n points draw n - 1 segments. Fewer than two points draw nothing.
					for ( int i = 0; i < points.Length - 1; i++ )
					{
						var pt0 = points[i].SetZ( z );
						var pt1 = points[i + 1].SetZ( z );
                        _engine3d.Line( pt0, pt1 );
                    }
                    break;
				case PathItemType.Arc:
				case PathItemType.Curve:
				case PathItemType.Bezier:
				case PathItemType.Ellipse:
				case PathItemType.Move:
                    // These path items are not drawn.
                    break;
            }
        }

        #endregion Methods 
	}
}
