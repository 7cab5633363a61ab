using Sketch.Sys;
using System;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    /// <summary>
    /// A shape made of control points. Derived classes keep the points, and Validate decides
    /// whether an edit is accepted.
    /// </summary>
    [Serializable]
    public abstract class EditableDoodad : Base
    {
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();

            AddToTypeIDs(typeIDs);

            return typeIDs;
        }

        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        // ------------------ EditableDoodad virtual Methods--------------- //

        public abstract GeomD GetControlPoints();
        public abstract Polygon GetControlPointsAsPoly();
        public abstract void SetControlPoints(GeomD pts);
        public abstract int GetNumControlPoints();
        public abstract bool AddControlPoint(PointD newPoint);
        public abstract PointD GetControlPoint(int index);
        public abstract bool SetControlPoint(int index, PointD newPoint);
        public abstract bool InsertControlPoint(int index, PointD newPoint);
        public abstract bool RemoveControlPoint(int index);
        public abstract void ClearControlPoints();
        public abstract LineSeg GetEdge(int index);
        public abstract PointD GetEdgeVector(uint index);
        public abstract int CircIndex(int index);
        public abstract PointD CircGetControlPoint(int index);
        public abstract bool CircSetControlPoint(int index, PointD newPoint);
        public abstract void Reverse();
        public abstract void SetZs(double zVal);
        public abstract void ProjectZToPlane(PlaneEq eq);
        /// <summary>
        /// Fills the given polygon and returns false when there is no boundary, in which case
        /// callers skip the boundary checks.
        /// </summary>
        public abstract bool GetBoundaryPolygon(Polygon poly);

        //These are called to determine the state of the object before egde attachment
        //is done.
        //ShapeChanged is called when control points of the geometry are added, changed, removed
        //BoundaryChanged is called when the endpoints of an edge connect to something or become detached
        public abstract Result ShapeChanged();
        /// <summary>
        /// Called after an endpoint attaches or detaches. In DoodadLines this can rebuild every
        /// control point, so stored indexes may change.
        /// </summary>
        public abstract Result BoundaryChanged();
        public abstract Result Validate();

        // ------------------ EditableDoodad Protected Methods--------------- //
        // Abstract because those objects containing control points are expected to handle it.
        protected abstract void PointRemoved(int a);
        /// <summary>
        /// Called so derived classes can shift per-point data when the point list changes.
        /// </summary>
        protected abstract void PointInserted(int a);

        protected new static void AddToTypeIDs(TypeIDs typeIDs)
        {
            typeIDs.Add(TypeID.EditableDoodad);
        }

        // Construction
        protected EditableDoodad(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs)
            : base(container, objType, objID, typeIDs)
        {

        }
    }
}
