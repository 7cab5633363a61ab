/*
 * RenderableGeometry is the shared base for drawable sets, holding an id, a name, a visibility
 * flag, a transform and a geometry-invalidated flag that subclasses raise when their data changes.
 * RenderableGeometryBuilder keeps the point, segment and triangle sets of a scene in three lists,
 * and lets callers add them, look them up by id and name, drop them by id and remap their ids
 * through a fixup.
 */
using Sketch.CoreEnumerations;
using Sketch.Busi;
using Sketch.Sys;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Geometry
{
    public abstract class RenderableGeometry
    {
        private bool _visible = true;
        private Mat4 _affineTransform = new Mat4();
        public SktID SktId { get; set; }
        public string Name { get; set; } = string.Empty;
        private bool _geometryInvalidated;

        public RenderableGeometry(SktID sktId, string name)
        {
            SktId = sktId;
            Name = name;
            _geometryInvalidated = false;
        }

        public virtual void SetVisible(bool visible)
        {
            _visible = visible;
        }

        public bool IsVisible()
        {
            return _visible;
        }
        
        public virtual void SetTransform(Mat4 mat)
        {
            _affineTransform = mat;
        }

        public Mat4 GetTransform()
        {
            return _affineTransform;
        }

        /// <summary>
        /// Passing false clears the flag; with no argument it marks the geometry as changed.
        /// </summary>
        public void InvalidateGeometry(bool value = true)
        {
            _geometryInvalidated = value;
        }
        
        public bool GeometryInvalidated()
        {
            return _geometryInvalidated;
        }

        
        public void Fixup( Fixup<SktID> fixup)
        {
            // The id is replaced only when the fixup has an entry for it; otherwise it is kept.
            if (fixup.TryGetValue(SktId, out SktID value))
            {
                SktId = value;
            }
        }
    }
    
    public class RenderableGeometryBuilder
    {
        protected List<PointSet> _pointsSets = new List<PointSet>();
        protected List<SegmentSet> _segmentSets = new List<SegmentSet>();
        protected List<TrianglesSet> _trianglesSets = new List<TrianglesSet>();
        
        public RenderableGeometryBuilder()
        {
        }

        public void Fixup(Fixup<SktID> fixup)
        {
            // Every set of all three kinds is remapped, so ids stay consistent across the scene.
            foreach (var ps in _pointsSets)
            {
                ps.Fixup(fixup);
            }
            foreach (var ss in _segmentSets)
            {
                ss.Fixup(fixup);
            }
            foreach (var ts in _trianglesSets)
            {
                ts.Fixup(fixup);
            }
        }

        public void ReleaseObjectsWithSktId(SktID sktId)
        {
            // Enumerable.Reverse buffers the list before yielding, so removing items from the list
            // inside the loop does not break the enumeration; every set with a matching id is
            // removed, not just the first.
            foreach (var ps in _pointsSets.Reverse<PointSet>())
            {
                if (ps.SktId == sktId)
                {
                    _pointsSets.Remove(ps);
                }
            }
            foreach (var ss in _segmentSets.Reverse<SegmentSet>())
            {
                if (ss.SktId == sktId)
                {
                    _segmentSets.Remove(ss);
                }
            }
            foreach (var ts in _trianglesSets.Reverse<TrianglesSet>())
            {
                if (ts.SktId == sktId)
                {
                    _trianglesSets.Remove(ts);
                }
            }
        }

        /// <summary>
        /// No duplicate check is made, so a set added twice appears twice; the same instance is
        /// returned.
        /// </summary>
        public PointSet AddToScene(PointSet pointSet)
        {
            _pointsSets.Add(pointSet);
            return pointSet;
        }

        public SegmentSet AddToScene(SegmentSet segmentset)
        {
            _segmentSets.Add(segmentset);
            return segmentset;
        }

        public TrianglesSet AddToScene(TrianglesSet triangleSet)
        {
            _trianglesSets.Add(triangleSet);
            return triangleSet;
        }

        
        /// <summary>
        /// Returns the first set whose id and name both match, or null. The default name matches
        /// only sets named with an empty string, so a set with a null name is never found this way.
        /// </summary>
        public TrianglesSet FindTrianglesSet(SktID sktId, string setName = "")
        {
            TrianglesSet ts = null;
            foreach (var t in _trianglesSets)
            {
                if (t.SktId == sktId && t.Name == setName )
                {
                    ts  = t;
                    break;
                }
            }
            return ts;
        }
        
        /// <summary>
        /// Same first-match search as FindTrianglesSet, over the segment sets.
        /// </summary>
        public SegmentSet FindSegmentSet(SktID originalSktId, string setName = "")
        {
            SegmentSet ss  = null;
            foreach (var t in _segmentSets)
            {
                if (t.SktId == originalSktId && t.Name == setName)
                {
                    ss = t;
                    break;   
                }
            }
            return ss;
        }
        
        public PointSet FindPointSet(SktID originalSktId, string setName = "")
        {
            PointSet ss  = null;
            foreach (var t in _pointsSets)
            {
                if (t.SktId == originalSktId && t.Name == setName)
                {
                    ss = t;
                    break;
                }
            }
            return ss;
        }
    }
}
