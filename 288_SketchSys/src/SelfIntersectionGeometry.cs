/*
 * Tests whether a polygon's edges cross each other with a sweep over the vertices. The polygon
 * constructor copies the points and drops near-duplicate neighbours. IsValid then builds a start
 * and an end event for every edge, takes them from a PriorityQueue in turn, and hands them to a
 * SelfIntersectionSweepLine, which reports a crossing pair of edge indices. The scan runs on the
 * polygon as given and again on a copy rotated by 90 degrees, and the polygon is valid only if
 * both pass.
 */
using System.Collections.Generic;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    // ####################################################################
    // SelfIntersectionEventQueueNode class
    // ####################################################################
    public class SelfIntersectionEventQueueNode
    {
        public int EdgeIndex { get; }
        public SelfIntersectionPoint Point { get; }
        public SelfIntersectionEventType Type { get; }
        public SelfIntersectionLineSegment Edge { get; }

        public SelfIntersectionEventQueueNode( int edgeIndex,
                                               SelfIntersectionLineSegment edge,
                                               SelfIntersectionPoint point,
                                               SelfIntersectionEventType eventType )
        {
            EdgeIndex = edgeIndex;
            Edge = edge;
            Point = point;
            Type = eventType;
        }

        /// <summary>
        /// Orders events by point, x before y. Events at the same point are then ordered by the
        /// other end of their edge: the end point for a start event, the start point for an end
        /// event. Example: of two edges both starting at (0,0) and ending at (1,0) and (1,2), the
        /// first gets the lower order.
        /// </summary>
        public int CompareTo( SelfIntersectionEventQueueNode other )
        {
            // first compare xy coords of self intersection points		
            if ( Point.X < other.Point.X )
                return -1;
            if ( other.Point.X < Point.X )
                return 1;
            if ( Point.Y < other.Point.Y )
                return -1;
            if ( other.Point.Y < Point.Y )
                return 1;

            //use the following node point corrseponding to end or start type, to compare
            var node1Point = ( ( Type == SelfIntersectionEventType.Start ) ? Edge.End : Edge.Start );
            var node2Point = ( ( other.Type == SelfIntersectionEventType.Start ) ? other.Edge.End : other.Edge.Start );

            if ( node1Point.X < node2Point.X )
                return -1;
            if ( node2Point.X < node1Point.X )
                return 1;

            if ( node1Point.Y < node2Point.Y )
                return -1;
            if ( node2Point.Y < node1Point.Y )
                return 1;

            return 0;
        }

        public override string ToString()
        {
            return "(" + Type + " " + Edge + ")";
        }
    }

    // ####################################################################
    // SelfIntersectionEventQueue class
    // ####################################################################
    public class SelfIntersectionEventQueue
    {
        private readonly PriorityQueue queue = new PriorityQueue();

        public SelfIntersectionEventQueue( SelfIntersectionPolygon polygon )
        {
            var edges = new List<SelfIntersectionLineSegment>();

            // There is one edge per point. Edge i joins point i to point i+1, and the last edge
            // joins the final point back to point 0, so n points give n edges and 2n events whose
            // edge index matches the edge's position.
            for ( var i = 0; i < polygon.Points.Length; ++i )
            {
                var edge = ( i == polygon.Points.Length - 1 )
                               ? // last edge closes the polygon
                               new SelfIntersectionLineSegment( polygon.Points[ polygon.Points.Length - 1 ], polygon.Points[ 0 ] )
                               : new SelfIntersectionLineSegment( polygon.Points[ i ], polygon.Points[ i + 1 ] );

                edges.Add( edge );
            }

            for ( var i = 0; i < edges.Count; ++i )
            {
                // Because SelfIntersectionLineSegment orders its endpoints, the start event is
                // always at the endpoint with the smaller x, or the smaller y when x ties.
                queue.Enqueue( new SelfIntersectionEventQueueNode( i, edges[ i ], edges[ i ].Start, SelfIntersectionEventType.Start ) );
                queue.Enqueue( new SelfIntersectionEventQueueNode( i, edges[ i ], edges[ i ].End, SelfIntersectionEventType.End ) );
            }
        }

        public SelfIntersectionEventQueueNode Dequeue()
        {
            return queue.Dequeue();
        }

        public bool IsEmpty => queue.Count == 0;
    }

    // ####################################################################
    // SelfIntersectionLineSegment class
    // ####################################################################
    public struct SelfIntersectionLineSegment
    {
        public SelfIntersectionPoint Start { get; }
        public SelfIntersectionPoint End { get; }

        public SelfIntersectionLineSegment( SelfIntersectionPoint endPoint1, SelfIntersectionPoint endPoint2 )
        {
            // Endpoints are stored in CompareTo order, so a segment and its reverse have the same
            // Start and End. For example, (3,1),(2,5) is stored as Start (2,5), End (3,1).
            if ( endPoint1.CompareTo( endPoint2 ) == 1 )
            {
                Start = endPoint2;
                End = endPoint1;
            }
            else
            {
                Start = endPoint1;
                End = endPoint2;
            }
        }

        public override string ToString()
        {
            return "[" + Start + "," + End + "]";
        }

        public bool Equals( SelfIntersectionLineSegment other )
        {
            // Matches the endpoints in order, then with Start and End swapped, using the EQ
            // extension on each coordinate.
            if ( !Start.Equals( other.Start ) || !End.Equals( other.End ) )
            {
                if ( Start.Equals( other.End ) )
                    return End.Equals( other.Start );

                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if this line segment intersects another line segment.  Collinearity determination included
        /// in the output value.
        /// </summary>
        /// <param name="otherLine">Other line to check for intersection with.</param>
        /// <param name="collinear">This is an output value, and will be set to 'true' if the lines intersect, and
        /// the lines are being determined to be collinear.</param>
        /// <param name="epsilon">Epsilon value.</param>
        /// <returns></returns>
        public bool IntersectsXY( SelfIntersectionLineSegment otherLine, out bool collinear, double epsilon )
        {
            // Lifts both segments to PointD with z = 0 and lets LineSeg.IntersectsXY decide,
            // passing collinear and epsilon through unchanged.
            var pA1 = new PointD( Start.X, Start.Y, 0 );
            var pA2 = new PointD( End.X, End.Y, 0 );
            var lineA = new LineSeg( pA1, pA2 );

            var pB1 = new PointD( otherLine.Start.X, otherLine.Start.Y, 0 );
            var pB2 = new PointD( otherLine.End.X, otherLine.End.Y, 0 );
            var lineB = new LineSeg( pB1, pB2 );

            return lineA.IntersectsXY( lineB, out collinear, epsilon );
        }

        /// <summary>
        /// Determines if this line segment is collinear with the 'otherLine' line segment being
        /// passed in as input.
        /// </summary>
        /// <param name="otherLine">Other line to check for intersection with.</param>
        /// <returns>True if the lines are collinear, false otherwise.</returns>
        public bool IsCollinear( SelfIntersectionLineSegment otherLine )
        {
            var pA1 = new PointD( Start.X, Start.Y, 0 );
            var pA2 = new PointD( End.X, End.Y, 0 );
            var lineA = new LineSeg( pA1, pA2 );

            var pB1 = new PointD( otherLine.Start.X, otherLine.Start.Y, 0 );
            var pB2 = new PointD( otherLine.End.X, otherLine.End.Y, 0 );
            var lineB = new LineSeg( pB1, pB2 );

            return lineA.IsCollinearXY( lineB );
        }
    }

    // ####################################################################
    // SelfIntersectionPoint class
    // ####################################################################
    public struct SelfIntersectionPoint
    {
        public double X { get; }
        public double Y { get; }

        public SelfIntersectionPoint( double x, double y )
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Lexicographic order, x first then y, with exact comparisons and no epsilon.
        /// </summary>
        public int CompareTo( SelfIntersectionPoint other )
        {
            // compare x first
            if ( X < other.X )
                return -1;
            if ( other.X < X )
                return 1;

            // compare y
            if ( Y < other.Y )
                return -1;
            if ( other.Y < Y )
                return 1;

            return 0;
        }

        public override string ToString()
        {
            return "{" + X + "," + Y + "}";
        }

        public bool Equals( SelfIntersectionPoint other, double epsilon )
        {
            // Both coordinates must match within epsilon through SktMath.DoubleEQ. The polygon
            // constructor uses this form to drop repeated points.
            return SktMath.DoubleEQ( X, other.X, epsilon ) && SktMath.DoubleEQ( Y, other.Y, epsilon );
        }

        public bool Equals( SelfIntersectionPoint other )
        {
            return X.EQ( other.X ) && Y.EQ( other.Y );
        }
    }

    // ####################################################################
    // SelfIntersectionPolygon class
    // ####################################################################
    public class SelfIntersectionPolygon
    {
        #region Public methods
        public SelfIntersectionPoint[] Points { get; }

        /// <summary>
        /// Uses an epsilon of 0.001 when merging repeated points.
        /// </summary>
        public SelfIntersectionPolygon( Polygon polygon )
            : this( polygon, 0.001 )
        { }

        public SelfIntersectionPolygon( Polygon polygon, double epsilon )
        {
            var polyPoints = new List<SelfIntersectionPoint>( polygon.Count );
            for ( var i = 0; i < polygon.Count; ++i )
            {
                polyPoints.Add( new SelfIntersectionPoint( polygon[ i ].X, polygon[ i ].Y ) );
            }

            // Removing the next point and stepping i back compares the same point with its new
            // neighbour. A run of near-equal points therefore collapses to its first point, for
            // example A, A', A'', B becomes A, B.
            for ( var i = 0; i < polyPoints.Count - 1; ++i )
            {
                if (polyPoints[i].Equals(polyPoints[i + 1], epsilon))
                {
                    polyPoints.RemoveAt(i + 1);
                    --i;
                }
            }

            if ( polyPoints.Count >= 2 )
            {
                // The event queue always adds an edge from the last point back to the first, so a
                // last point repeating the first would make a near-zero-length closing edge. For
                // example, A, B, C, A becomes A, B, C.
                if ( polyPoints[ 0 ].Equals( polyPoints[ polyPoints.Count - 1 ], epsilon ) )
                {
                    polyPoints.RemoveAt(polyPoints.Count - 1);
                }
            }

            Points = polyPoints.ToArray();
        }

        /// <summary>
        /// Constructor.  Takes an existing polygon, along with a bool to specify rotation.  Rotation has the affect
        /// of switching the x,y coords around.
        /// </summary>
        /// <param name="siPoly">Self Intersection Polygon.</param>
        /// <param name="rotate">Rotate flag.</param>
        public SelfIntersectionPolygon( SelfIntersectionPolygon siPoly, bool rotate )
        {
            Points = new SelfIntersectionPoint[ siPoly.Points.Length ];

            for ( var i = 0; i < siPoly.Points.Length; ++i )
            {
                var pt = siPoly.Points[ i ];
                if ( rotate )
                {
                    // Maps (x, y) to (-y, x), a 90-degree counterclockwise turn. Point order is
                    // kept, so edge indices stay the same.
                    Points[ i ] = new SelfIntersectionPoint( -pt.Y, pt.X );
                }
                else
                {
                    Points[ i ] = new SelfIntersectionPoint( pt.X, pt.Y );
                }
            }
        }

        public bool IsValid( double epsilon )
        {
            return IsValid( epsilon, out _, out _ );
        }

        public bool IsValid( double epsilon, out int edgeIndex0, out int edgeIndex1 )
        {
            // The second scan runs on the rotated copy. Since that copy keeps point order, any
            // edge indices it reports refer to the same edges of this polygon.
            if ( !IsValidInternal( epsilon, out edgeIndex0, out edgeIndex1 ) )
                return false;

            var rightPoly = new SelfIntersectionPolygon( this, true );
            return rightPoly.IsValidInternal( epsilon, out edgeIndex0, out edgeIndex1 );
        }
        #endregion

        #region Private methods
        private bool IsValidInternal( double epsilon, out int edgeIndex0, out int edgeIndex1 )
        {
            // Fewer than three points after merging cannot form a polygon, so they are reported
            // invalid with both indices set to -1.
            if (Points.Length < 3)
            {
                edgeIndex0 = -1;
                edgeIndex1 = -1;
                return false;
            }

            var queue = new SelfIntersectionEventQueue( this );
            var sweepLine = new SelfIntersectionSweepLine( this, epsilon );

            while (!queue.IsEmpty)
            {
                var nextEvent = queue.Dequeue();

                switch ( nextEvent.Type )
                {
                    case SelfIntersectionEventType.Start:
                        {
                            // A true result from the sweep line means two edges were found
                            // crossing. The scan stops at once and keeps the indices the sweep
                            // line set.
                            if (sweepLine.Add(nextEvent, out edgeIndex0, out edgeIndex1))
                                return false;
                        }
                        break;

                    case SelfIntersectionEventType.End:
                        {
                            if (sweepLine.Remove(nextEvent, out edgeIndex0, out edgeIndex1))
                                return false;
                        }
                        break;
                }
            }

            // All events were handled without a crossing, so there is no offending pair to report.
            edgeIndex0 = -1;
            edgeIndex1 = -1;
            return true;
        }
        #endregion
    }

    // ####################################################################
    // SelfIntersectionSweepLineNode class
    // ####################################################################
    public class SelfIntersectionSweepLineNode : System.IComparable
    {
        public int EdgeIndex;
        public SelfIntersectionPoint Point;
        public SelfIntersectionEventType Type;
        public SelfIntersectionLineSegment Edge;

        public SelfIntersectionSweepLineNode(SelfIntersectionEventQueueNode eventQueueNode)
        {
            EdgeIndex = eventQueueNode.EdgeIndex;
            Edge = eventQueueNode.Edge;
            Point = eventQueueNode.Point;
            Type = eventQueueNode.Type;
        }

        /// <summary>
        /// Orders edges by Start.Y, then End.Y, then Start.X, then End.X, all compared exactly. The
        /// event type plays no part, and two nodes compare as 0 only when all four coordinates are
        /// identical.
        /// </summary>
        public int CompareTo(object obj)
        {
            var sweepLineNode = (SelfIntersectionSweepLineNode) obj;

            double num = Edge.Start.Y - sweepLineNode.Edge.Start.Y;
            if (num < 0.0)
                return -1;
            if (num > 0.0)
                return 1;

            num = Edge.End.Y - sweepLineNode.Edge.End.Y;
            if (num < 0.0)
                return -1;
            if (num > 0.0)
                return 1;

            num = Edge.Start.X - sweepLineNode.Edge.Start.X;
            if (num < 0.0)
                return -1;
            if (num > 0.0)
                return 1;

            num = Edge.End.X - sweepLineNode.Edge.End.X;
            if (num < 0.0)
                return -1;
            if (num > 0.0)
                return 1;

            return 0;
        }

        public override string ToString()
        {
            return "(" + Type + " " + Edge + ")";
        }

        public override bool Equals(object obj)
        {
            var node = obj as SelfIntersectionSweepLineNode;
            if (node == null)
                return false;

            return Equals(node);
        }

        /// <summary>
        /// Equality looks only at the edge, so the start and end nodes of one edge are equal to
        /// each other.
        /// </summary>
        public bool Equals(SelfIntersectionSweepLineNode other)
        {
            return Edge.Equals(other.Edge);
        }

        public override int GetHashCode()
        {
            return (Edge.ToString() + Type).GetHashCode();
        }
    }
}
