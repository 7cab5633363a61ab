/*
 * Stores a roof's topology as vertices, lines and faces keyed by TopoID, numbers handed out in
 * sequence by NextID, which also records the source SktID for each number. Lookups by source id
 * are kept beside the main tables. Vertices get a set per source id, so one source point can exist
 * at several positions, while lines and faces get a single entry per source id. Construction is
 * protected: a derived type fills the tables with AddVertex, AddLine and AddFace and then calls
 * FinishTopography. That links lines to their faces, builds each face's ordered lines and drops
 * face links whose matching lines do not meet end to end.
 */
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Utils;

using System.Collections.ObjectModel;

namespace Sketch.Busi
{
  // ===========================================================================
  public class RoofTopo
  // ===========================================================================
  {
    #region ==========  TopoID (enum)
    // -----------------------------------------------------------------------
    public enum TopoID : uint
    // -----------------------------------------------------------------------
    {
      /// <summary>
      /// Unknown is never issued. Numbering starts at First, and later ids come from incrementing
      /// _nextID, so they are not named members.
      /// </summary>
      Unknown = 0,
      First = 1,
    }
    #endregion

    #region ==========  Properties

    public SktID RoofID { get; protected set; }
    /// <summary>
    /// Set only in the constructor.
    /// </summary>
    public SketchBuildNumberEnum BuildNumber { get; }

    #endregion

    #region ==========  data

    /// <summary>
    /// The next number NextID hands out; Initialize resets it to First.
    /// </summary>
    protected TopoID _nextID;
    /// <summary>
    /// Every id issued by NextID, mapped to the source id passed in, whether or not that source id
    /// is valid.
    /// </summary>
    protected Dictionary<TopoID, SktID> _topoIdSrcIdMap;

    protected Dictionary<TopoID, RoofTopoVertex> _vertices;
    /// <summary>
    /// Source id to all vertex TopoIDs sharing it; filled only for vertices whose SrcID is valid.
    /// </summary>
    protected SktMultiValueDictionary<SktID, TopoID> _duplicateVertices;

    protected Dictionary<TopoID, RoofTopoLine> _lines;
    /// <summary>
    /// One line per source id; lines with an invalid SrcID can be reached only by TopoID.
    /// </summary>
    protected Dictionary<SktID, TopoID> _lineIdMap;

    protected Dictionary<TopoID, RoofTopoFace> _faces;
    /// <summary>
    /// One face per source id; faces with an invalid SrcID can be reached only by TopoID.
    /// </summary>
    protected Dictionary<SktID, TopoID> _faceIdMap;

    #endregion

    #region ==========  Constructor

    // ---------------------------------------------------------------------------
    protected RoofTopo( SketchBuildNumberEnum buildNumber )
    // ---------------------------------------------------------------------------
    {
      BuildNumber = buildNumber;
      // Initialize creates all the tables, so nothing can be added before it runs.
      Initialize();
    }

    // ---------------------------------------------------------------------------
    protected void Initialize()
    // ---------------------------------------------------------------------------
    {
      // Calling this again discards every vertex, line and face and restarts numbering at First.
      _nextID = TopoID.First;
      _topoIdSrcIdMap = new Dictionary<TopoID, SktID>();

      _vertices = new Dictionary<TopoID, RoofTopoVertex>();
      _duplicateVertices = new SktMultiValueDictionary<SktID, TopoID>();

      _lines = new Dictionary<TopoID, RoofTopoLine>();
      _lineIdMap = new Dictionary<SktID, TopoID>();

      _faces = new Dictionary<TopoID, RoofTopoFace>();
      _faceIdMap = new Dictionary<SktID, TopoID>();
    }

    // ---------------------------------------------------------------------------
    public TopoID NextID( SktID srcId )
    // ---------------------------------------------------------------------------
    {
      // The mapping is recorded before the post-increment returns the current value. The first
      // call returns First (1) and leaves _nextID at 2. Every call uses up a number even if no
      // object is stored under it.
      _topoIdSrcIdMap.Add( _nextID, srcId );
      return _nextID++;
    }

    // ---------------------------------------------------------------------------
    public SktID GetSktID( TopoID topoId )
    // ---------------------------------------------------------------------------
    {
      if ( _topoIdSrcIdMap.TryGetValue( topoId, out SktID sktID ) )
        return sktID;
      
      // Ids that NextID never issued give 0.
      return 0;
    }

    // ---------------------------------------------------------------------------
    protected void AddVertex( RoofTopoVertex newVert )
    // ---------------------------------------------------------------------------
    {
      // Dictionary.Add throws on a TopoID already present, while the source-id index allows many
      // vertices per SktID.
      _vertices.Add( newVert.TopoID, newVert );
      if ( IDMethods.IsValid( newVert.SrcID ) )
        _duplicateVertices.Add( newVert.SrcID, newVert.TopoID );
    }

    // ---------------------------------------------------------------------------
    protected RoofTopoVertex AddVertex( SktID sktID, PointD pt )
    // ---------------------------------------------------------------------------
    {
      // NextID maps the new vertex's TopoID back to sktID, so GetSktID works on it.
      RoofTopoVertex newVert = new RoofTopoVertex( NextID( sktID ), sktID, pt );
      AddVertex( newVert );
      return newVert;
    }

    // ---------------------------------------------------------------------------
    public RoofTopoVertex GetVertex( TopoID topoID )
    // ---------------------------------------------------------------------------
    {
      // null when the id is not a vertex.
      _vertices.TryGetValue( topoID, out RoofTopoVertex rtVertex );

      return rtVertex;
    }

    // ---------------------------------------------------------------------------
    public RoofTopoVertex FindOrCreateVertexInPlane( TopoID vertID, PlaneEq planeEq, double epsilon = 1.0 )
    // ---------------------------------------------------------------------------
    {
      RoofTopoVertex rtVert = GetVertex( vertID );
      if ( rtVert == null )
        return null;

      // The existing vertex's position is projected onto the given plane with ProjectZToPlane. A
      // vertex with the same source id already within epsilon of the result is reused; otherwise a
      // new one is added under the same SrcID. Asking twice for the same plane returns the same
      // vertex the second time, while a different plane can add another. An unknown vertID returns
      // null.
      PointD pt = rtVert._pos.ProjectZToPlane( ref planeEq );

      RoofTopoVertex foundVert = GetVertex( rtVert.SrcID, pt, epsilon );
      if ( foundVert != null )
        return foundVert;

      return AddVertex( rtVert.SrcID, pt );
    }

    // ---------------------------------------------------------------------------
    public HashSet<TopoID> GetVertexIDSet( SktID sktId )
    // ---------------------------------------------------------------------------
    {
      // null when no vertex with that valid source id was added.
      _duplicateVertices.TryGetValue( sktId, out HashSet<TopoID> hashSet );

      return hashSet;
    }

    // ---------------------------------------------------------------------------
    public RoofTopoVertex GetVertex( SktID sktId, PointD pos, double epsilon = 1.0 )
    // ---------------------------------------------------------------------------
    {
      HashSet<TopoID> set = GetVertexIDSet( sktId );
      if ( set != null )
      {
        // Returns the first set member within epsilon of pos. HashSet iteration order is
        // unspecified, so when several lie within epsilon, any of them may be returned.
        foreach ( TopoID vertID in set )
        {
          RoofTopoVertex rtVert = GetVertex( vertID );
          if ( rtVert != null )
          {
            if ( rtVert._pos.IsEqual( pos, epsilon ) )
              return rtVert;
          }
        }
      }

      return null;
    }

    // ---------------------------------------------------------------------------
    protected void AddLine( RoofTopoLine newLine )
    // ---------------------------------------------------------------------------
    {
      // Throws on a duplicate TopoID or on a second line with the same valid SrcID.
      _lines.Add( newLine.TopoID, newLine );
      if ( IDMethods.IsValid( newLine.SrcID ) )
        _lineIdMap.Add( newLine.SrcID, newLine.TopoID );
    }

    // ---------------------------------------------------------------------------
    public RoofTopoLine GetLine( TopoID topoID )
    // ---------------------------------------------------------------------------
    {
      // When topoID is not a line id, it is mapped to its source id and then to the line
      // registered under that source id. The nested call ends at once, because ids in _lineIdMap
      // were added to _lines at the same time. Example: a TopoID issued for another object with
      // source id S returns the line whose SrcID is S, if one exists, and otherwise null.
      if ( _lines.TryGetValue( topoID, out RoofTopoLine rtLine ) )
        return rtLine;

      if ( _topoIdSrcIdMap.TryGetValue( topoID, out SktID sktID ) )
        rtLine = GetLine( sktID );

      return rtLine;
    }

    // ---------------------------------------------------------------------------
    public RoofTopoLine GetLine( SktID sktId )
    // ---------------------------------------------------------------------------
    {
      if ( _lineIdMap.TryGetValue( sktId, out TopoID topoID ) )
        return GetLine( topoID );

      return null;
    }

    // ---------------------------------------------------------------------------
    public PointD GetHighVertex( RoofTopoLine rtLine )
    // ---------------------------------------------------------------------------
    {
      // Returns the endpoint with the larger Z, v0 on a tie, and Origin when either endpoint
      // vertex is missing.
      RoofTopoVertex v0 = GetVertex( rtLine.Vert0TopoID );
      RoofTopoVertex v1 = GetVertex( rtLine.Vert1TopoID );

      if ( v0 == null || v1 == null )
        return PointD.Origin;

      if ( v1._pos.Z > v0._pos.Z )
        return v1._pos;

      return v0._pos;
    }

    // ---------------------------------------------------------------------------
    public ReadOnlyDictionary<TopoID, RoofTopoLine> GetLines()
    // ---------------------------------------------------------------------------
    {
      // ReadOnlyDictionary wraps the live table rather than copying it, so lines added later show
      // through, and the line objects themselves can still be changed.
      return new ReadOnlyDictionary<TopoID, RoofTopoLine>( _lines );
    }

    // ---------------------------------------------------------------------------
    public int NumLines()
    // ---------------------------------------------------------------------------
    {
      return _lines.Count;
    }

    // ---------------------------------------------------------------------------
    protected void AddFace( RoofTopoFace newFace )
    // ---------------------------------------------------------------------------
    {
      // Throws on a duplicate TopoID or a duplicate valid SrcID.
      _faces.Add( newFace.TopoID, newFace );
      if ( IDMethods.IsValid( newFace.SrcID ) )
        _faceIdMap.Add( newFace.SrcID, newFace.TopoID );
    }

    // ---------------------------------------------------------------------------
    public RoofTopoFace GetFace( TopoID topoID )
    // ---------------------------------------------------------------------------
    {
      _faces.TryGetValue( topoID, out RoofTopoFace rtFace );

      return rtFace;
    }

    // ---------------------------------------------------------------------------
    public RoofTopoFace GetFace( SktID sktId )
    // ---------------------------------------------------------------------------
    {
      if ( _faceIdMap.TryGetValue( sktId, out TopoID topoID ) )
        return GetFace( topoID );

      return null;
    }

    // ---------------------------------------------------------------------------
    public IReadOnlyDictionary<TopoID, RoofTopoFace> GetFaces()
    // ---------------------------------------------------------------------------
    {
      // A live read-only view, as with GetLines.
      return new ReadOnlyDictionary<TopoID, RoofTopoFace>( _faces );
    }

    // ---------------------------------------------------------------------------
    public int NumFaces()
    // ---------------------------------------------------------------------------
    {
      return _faces.Count;
    }

    // ---------------------------------------------------------------------------
    public RoofTopoLine.LineTypeFlags CategorizePointIntersection( RoofTopoFace rtFace, PointD testPt )
    // ---------------------------------------------------------------------------
    {
      RoofTopoLine.LineTypeFlags lineTypeFlags = RoofTopoLine.LineTypeFlags.None;

      // ORs together the LineType of every line of the face that passes within 12 of testPt in XY.
      // A point at a corner picks up both lines' flags, and a point on no line gives None. Relies
      // on _orderedLines being prepared by FinishTopography; the vertex indexer throws if a line
      // names a missing vertex.
      foreach ( RoofTopoLine rtLine in rtFace._orderedLines )
      {
        RoofTopoVertex rtVert0 = _vertices[rtLine.Vert0TopoID];
        RoofTopoVertex rtVert1 = _vertices[rtLine.Vert1TopoID];

        LineSeg line = new LineSeg( rtVert0._pos, rtVert1._pos );

        if ( line.IsPtOnLineXY( testPt, 12 ) )
          lineTypeFlags |= rtLine.LineType;
      }

      return lineTypeFlags;
    }

    // ---------------------------------------------------------------------------
    public void CategorizePointIntersections( RoofTopoFace rtFace,
                                              LineSeg lineSeg,
                                              out RoofTopoLine.LineTypeFlags pt0LineType,
                                              out RoofTopoLine.LineTypeFlags pt1LineType )
    // ---------------------------------------------------------------------------
    {
      // Each endpoint is classified on its own.
      pt0LineType = CategorizePointIntersection( rtFace, lineSeg.P0 );
      pt1LineType = CategorizePointIntersection( rtFace, lineSeg.P1 );
    }

    // ---------------------------------------------------------------------------
    protected void FinishTopography()
    // ---------------------------------------------------------------------------
    {
      // add faces to lines
      foreach ( RoofTopoFace rtFace in _faces.Values )
      {
        // First pass: each face's id is added to every line of its outline and of its holes, so a
        // hole's lines point to the owning face. This must finish for all faces before any polygon
        // is initialised below.
        foreach ( TopoID _lineIDs in rtFace._lineIDs )
        {
          RoofTopoLine rtLine0 = GetLine( _lineIDs );
          rtLine0.AddFace( rtFace.TopoID );
        }

        if ( rtFace._holes != null )
        {
          foreach ( RoofTopoHole rth in rtFace._holes.Values )
          {
            foreach ( TopoID _lineIDs in rth._lineIDs )
            {
              RoofTopoLine rtLine0 = GetLine( _lineIDs );
              rtLine0.AddFace( rtFace.TopoID );
            }
          }
        }
      }

      // now init all the polys ------------------
      foreach ( RoofTopoFace rtFace in _faces.Values )
      {
        // initialize main polygon
        rtFace.InitPolygonOrderedLines( this );

        // initialize all hole polygons
        if ( rtFace._holes != null )
        {
          // Hole outlines are initialised against the same topology, after their own lines already
          // know their faces.
          foreach ( RoofTopoHole rth in rtFace._holes.Values )
            rth.InitPolygonOrderedLines( this );
        }
      }

      // Runs last so it compares the ordered lines built above.
      ValidateLineFaceAdjacency();
    }

    // ---------------------------------------------------------------------------
    protected void ValidateLineFaceAdjacency()
    // ---------------------------------------------------------------------------
    {
      foreach ( RoofTopoFace rtFace in _faces.Values )
      {
        // The same fixed tolerance of 127 is used for outer outlines and holes.
        ValidateLineFaceAdjacency( rtFace, 127 );

        if ( rtFace._holes != null )
        {
          foreach ( RoofTopoHole rth in rtFace._holes.Values )
          {
            ValidateLineFaceAdjacency( rth, 127 );
          }
        }
      }
    }

    // ---------------------------------------------------------------------------
    protected void ValidateLineFaceAdjacency( RoofTopoBaseFace rtFace, double tolerance )
    // ---------------------------------------------------------------------------
    {
      foreach ( RoofTopoLine rtLine in rtFace._orderedLines )
      {
        if ( rtLine._faceIds.Count == 1 )    // only belongs to us
          continue;

        // For each other face on the line, that face's own line with the same SrcID is compared.
        // The link is kept when the two lines share vertex ids in either order, or their positions
        // match within tolerance in either order. It is also kept when the other face has no such
        // line.
        for ( int i = 0; i < rtLine._faceIds.Count; i++ )
        {
          TopoID faceId = rtLine._faceIds[i];
          if ( faceId == rtFace.TopoID )    // it's us
            continue;

          RoofTopoFace rtOtherFace = GetFace( faceId );
          RoofTopoLine otherLine = rtOtherFace.GetLineBySrcId( rtLine.SrcID );

          if ( otherLine == null )
            continue;

          if ( rtLine.Vert0TopoID == otherLine.Vert1TopoID
            && rtLine.Vert1TopoID == otherLine.Vert0TopoID )   // then they're kosher
            continue;

          if ( rtLine.Vert0TopoID == otherLine.Vert0TopoID     // they're inverted
            && rtLine.Vert1TopoID == otherLine.Vert1TopoID )
            continue;

          RoofTopoVertex v0 = GetVertex( rtLine.Vert0TopoID );
          RoofTopoVertex v1 = GetVertex( rtLine.Vert1TopoID );
          RoofTopoVertex ov0 = GetVertex( otherLine.Vert0TopoID );
          RoofTopoVertex ov1 = GetVertex( otherLine.Vert1TopoID );

          // if the positions aren't quite lined up, don't worry about it.
          if ( v0._pos.IsEqual( ov1._pos, tolerance )
            && v1._pos.IsEqual( ov0._pos, tolerance ) )
            continue;

          if ( v0._pos.IsEqual( ov0._pos, tolerance )
            && v1._pos.IsEqual( ov1._pos, tolerance ) )
            continue;

          // Otherwise the link is dropped on both sides, and i is stepped back because RemoveAt
          // shifts the next id into slot i.
          rtLine._faceIds.RemoveAt( i );
          otherLine._faceIds.Remove( rtFace.TopoID );
          i--;
        }
      }
    }

    #endregion
  }
}
