using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Sys;
using System;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{ 
    [Serializable]
    public class INTERSECT_POLYGON : IDumpableObject
    {
        public Polygon poly;    // the face polygon section
        private Polygon _boundaryPoly;

        public Polygon BoundaryPoly
        {
            // Created on first access so copies only clone a boundary that exists.
            get { return _boundaryPoly ?? (_boundaryPoly = new Polygon()); }
            // The setter copies the points into the existing polygon instead of keeping the
            // caller's instance.
            set { BoundaryPoly.Set(value); }
        }

        public PlaneEq eq;      // the face slope
        public bool wallSection;
        public bool bottomSection;
        public bool dutchSection;
        public bool eaveSection;
        public long id;         // the id of the face
        public bool onPlane;    // object is found to be on the same plane as the supporting plane in region
        public INTERSECT_POLYGON next;

        // these are used for the parent to storage data and update the produced face
        public double eaveHeight;
        public bool onConcave;
        public long roofWallFPIndex;

        public INTERSECT_POLYGON()
        {
            id = -1;
            poly = new Polygon();
        }

        public INTERSECT_POLYGON(Polygon polygon)
        {
            id = -1;
            poly = new Polygon(polygon);
        }

        public INTERSECT_POLYGON(INTERSECT_POLYGON copy, bool absorbPoly = false)
        {
            // With absorbPoly the polygon is shared with the source, not cloned, so changes show
            // up in both.
            if (absorbPoly)
                poly = copy.poly;
            else
                poly = new Polygon(copy.poly);
            if (copy._boundaryPoly != null)
                _boundaryPoly = new Polygon(copy._boundaryPoly);
            eq = copy.eq;
            wallSection = copy.wallSection;
            bottomSection = copy.bottomSection;
            dutchSection = copy.dutchSection;
            eaveSection = copy.eaveSection;
            id = copy.id;
            onPlane = copy.onPlane;
            // The copy is never linked into the source's chain.
            next = null;
            onConcave = copy.onConcave;
            roofWallFPIndex = copy.roofWallFPIndex;
        }

        public string DumpPoints()
        {
            return poly.DumpPoints();
        }
    };

    [Serializable]
    public class BRUSH : IDumpableObject
    {
        public BRUSH pFront;  // The half-space in front of this node's splitting plane
        public BRUSH pBack;	  // The half-space behind this node's splitting plane
        public bool isLeaf;		// This is a leaf node we need to check to see if the plane intersects this node
        public bool isSolid;		// This node specifies empty space or solid space
        public INTERSECT_POLYGON pSplitter;	// The splitting plane for this node

        public string DumpPoints()
        {
            return DumpPoints(string.Empty);
        }

        /// <summary>
        /// Each level adds F or B to the label, so every node's output shows its path from the
        /// root.
        /// </summary>
        private string DumpPoints(string name)
        {
            var s = string.Empty;
            if (pFront != null)
                s += pFront.DumpPoints(name + "F");

            if (pBack != null)
                s += pBack.DumpPoints(name + "B");

            if (pSplitter != null)
                s += pSplitter.poly.DebugString(name, false);

            return s;
        }
    };
}
