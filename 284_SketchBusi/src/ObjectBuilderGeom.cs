/*
 * A line doodad whose parent is an ObjectBuilder. In plan view it draws one edge per control point
 * with the default drawing properties, on a z-order chosen by the screen-capture check. It draws
 * nothing in camera view.
 */
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using Sketch.Interface;

namespace Sketch.Busi { 


    [Serializable]
    public class ObjectBuilderGeom : DoodadLines {
        public static void AddToTypeIDs(TypeIDs typeIDs) {
            DoodadLines.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.ObjectBuilderGeom);
        }

        private static TypeIDs InitTypeIDs() {
            TypeIDs newTypeIDs = new TypeIDs();
            AddToTypeIDs(newTypeIDs);
            return newTypeIDs;
        }
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        public ObjectBuilderGeom(ObjectsContainer container, SktID objID) : base(container, TypeID.ObjectBuilderGeom, objID, _typeIDs) {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the parent is not an ObjectBuilder.
        /// </summary>
        public ObjectBuilder SktObjectBuilder { get { return (ObjectBuilder)Parent; } }

        protected override void Draw(DisplayParams dp, int fromPt, int toPt) {
            RenderFillType fillType;
            StandardSetDrawProps(dp, DrawingProps.DEFAULT, out fillType);

            // fromPt and toPt are ignored; every edge is drawn.
            for (int i = 0; i < GetNumControlPoints(); i++) {
                var edge = GetEdge(i);
                dp.engine.Line(edge);
            }
        }
        public override void PlanDisplay(DisplayParams dp) {
            bool isScreenCapture = SktMath.IsFlagOn(dp.dispFlags, 8u) || dp.view.IsDisplayFlagOn(4u);
            dp.engine.SetZOrder(isScreenCapture ? 0 : 4);
            Draw(dp, 0, int.MaxValue);
        }
        public override void CameraDisplay(DisplayParams dp) {

        }
    }
};
