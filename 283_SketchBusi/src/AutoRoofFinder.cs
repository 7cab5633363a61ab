/*
 * Builds candidate roof solutions for a wire frame, ranks them, and narrows them down as edges are
 * confirmed. Reset must run first: it collects interior edges, takes the bounding polygon, expands
 * candidates through repeated Solve calls, and indexes their vertices by point. GetBestRoof ranks
 * the surviving candidates against the annotation rectangle. PruneRoofs drops candidates that do
 * not contain newly given edges, returns the edges shared by every survivor, and rebuilds the
 * vertex index so GetVerticesAtPoint only reports survivors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class AutoRoofFinder
    {
        private RoofWireFrame _rwf;
        private AnnoRectNew _annoRect;
        private List<ASV2Edge> _edges;
        private Polygon _boundingPoly;
        private List<AutoRoof> _availableRoofs;
        private ASV2VertexMap _vertexMap;
        /// <summary>
        /// Static, so one map is shared by every instance of the finder.
        /// </summary>
        internal static SortedDictionary<AutoRoofSection, AutoRoofSection> SectionMap = 
            new SortedDictionary<AutoRoofSection, AutoRoofSection>();

        public AutoRoofFinder( AnnoRectNew annoRect )
        {
            _annoRect = annoRect;
        }

        public void Reset( RoofWireFrame roofWireFrame )
        {
            _availableRoofs = new List<AutoRoof>();
            _rwf = roofWireFrame;
            ASV2InteriorLineFinder aslf = new ASV2InteriorLineFinder( _annoRect );
            aslf.Reset( _rwf ); 
            _edges = aslf.Edges;
            _boundingPoly = _rwf.GetBoundingPolygon();
            InitializePossibleRoofs();
            InitializeRoofMap();
        }

        public List<ASV2Vertex> GetVerticesAtPoint( PointD point )
        {
            // A point with no vertex yields a new empty list rather than null.
            if ( !_vertexMap.TryGetValue( point, out var vMap ) ) return new List<ASV2Vertex>();
            return vMap.Keys.ToList();
        }
        
        public AutoRoof GetBestRoof()
        {
            if ( _availableRoofs == null ) return null;
            AutoRoof roof = null;
            // Starting below zero lets a roof scoring 0 still be chosen; the strict comparison
            // keeps the earlier roof on ties, and an empty candidate list returns null.
            double num = -1; 
            foreach ( var arf in _availableRoofs )
            {
                var fp = arf.GetWhitePixelPercentage( _annoRect );
                if ( fp > num )
                {
                    num = fp;
                    roof = arf;
                }
            }
            return roof;
        } 
        public List<ASV2Edge> PruneRoofs( List<ASV2Edge> newEdges )
        {
            if ( newEdges != null )
            {
                // After each RemoveAt the index is stepped back so the roof that moved into slot i
                // is not skipped.
                for ( int i = 0; i < _availableRoofs.Count; i++ )
                {
                    var roof = _availableRoofs[ i ];
                    var edges = new List<LineSeg>();
                    var interiorEdges = roof.Edges.Select( e => e.LineSeg ).ToList();
                    var overlapping = new List<LineSeg>();
                    foreach ( var lineEdge in newEdges )
                    {
                        edges.Clear();
                        edges.Add( lineEdge.LineSeg );
                        overlapping.Clear();
                        // Matches the new edge against this roof's edges with a tolerance of
                        // 0.001.
                        LineSeg.GetOverlappingSegments( edges, interiorEdges, overlapping, 0.001 );
                        if ( overlapping.Count <= 0 )
                        {
                            _availableRoofs.RemoveAt( i );
                            i--;
                            break;
                        }
                        // A roof survives only if the new edge overlaps exactly one of its
                        // segments and that overlap is not shorter than the edge, meaning the edge
                        // lies wholly along one roof edge. Two partial overlaps, for example,
                        // remove the roof.
                        if ( overlapping.Count != 1 || overlapping[0].GetLengthXY().LT( lineEdge.LineSeg.GetLengthXY() ) )
                        {
                            _availableRoofs.RemoveAt( i );
                            i--;
                            break;
                        }
                    }
                }
            }
            // Intersects edge sets: it starts from the first roof's edges and removes any edge
            // missing from another roof. With no roofs left the result is empty, and a null
            // newEdges skips pruning but still computes this.
            var overlapping2 = new List<ASV2Edge>();
            if ( _availableRoofs.Count > 0 )
            {
                overlapping2 = new List<ASV2Edge>( _availableRoofs[0].Edges );
            }
            foreach ( var roof2 in _availableRoofs )
            {
                var edges2 = roof2.Edges;
                for ( int i = 0; i < overlapping2.Count; i++ )
                {
                    if ( !edges2.Contains( overlapping2[ i ] ) )
                    {
                        overlapping2.RemoveAt( i );
                        i--;
                    }
                }
            }
            // Rebuilt so vertices of removed roofs stop appearing in point lookups.
            InitializeRoofMap();
            return overlapping2;
        }

        private void InitializePossibleRoofs()
        {
            // The search starts from a single Normal roof spanning the whole bounding polygon with
            // all interior edges.
            AutoRoof foundRoof = new AutoRoof( _boundingPoly, _edges, AutoRoofType.Normal );
            var queue = new Queue<AutoRoof>();
            queue.Enqueue( foundRoof );
            // Breadth-first: Complete results are kept, SolveSections results are queued to be
            // solved again, and any other state is dropped.
            while ( queue.Count > 0 )
            {
                var ncr = queue.Dequeue();
                var roofs = ncr.Solve();
                foreach ( var roof in roofs )
                {
                    switch ( roof.State )
                    {
                        case AutoRoofState.Complete:
                            _availableRoofs.Add( roof );
                            continue;
                        case AutoRoofState.SolveSections:
                            queue.Enqueue( roof );
                            continue;
                        default:
                            continue;
                    }
                }
            }
        }

        private void InitializeRoofMap()
        {
            // Maps each point to its vertices and each vertex to the roofs using it. A vertex
            // shared by two roofs under the comparer ends up with both roofs in one list.
            _vertexMap = new ASV2VertexMap();
            foreach ( var roof in _availableRoofs )
            {
                foreach ( var vertex in roof.Vertices.Values )
                {
                    if ( !_vertexMap.TryGetValue( vertex.Point, out var vertexMap ) )
                    {
                        _vertexMap.Add( vertex.Point,
                            new Dictionary<ASV2Vertex, List<AutoRoof>>( ASV2VertexEdgeComparer.Instance )
                            {
                                { vertex, new List<AutoRoof> { roof } }
                            } );
                    }
                    else if ( !vertexMap.TryGetValue( vertex, out var roofList ) )
                    {
                        vertexMap.Add( vertex, new List<AutoRoof> { roof } );
                    }
                    else
                    {
                        roofList.Add( roof );
                    }
                }
            }
        }
    }
}
