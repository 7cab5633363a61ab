using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// Point-to-point calibration: the user pairs image points with roof wireframe corners, and
    /// once there are at least three equal-length pairs the photo's camera pose can be solved by
    /// spatial resection.
    /// </summary>
    public class ImageInspectionAlignmentPointToPointOp : Nav3dOp
    {
        private class ModelPointID
        {
            public PointD Point;
            public Sketch.CoreEnumerations.SktID ID;

            public ModelPointID(Sketch.CoreEnumerations.SktID id, PointD point)
            {
                ID = id;
                Point = point;
            }
        }

        public enum PointType
        {
            None,
            Image,
            Model,
        }

        /// <summary>
        /// Marker colors are matched to pairs by index and wrap around after eight.
        /// </summary>
        private List<int> _colorSamples = new List<int>()
        {
              SysCore.STDCOLOR_RED
            ,SysCore.STDCOLOR_GREEN
            ,SysCore.STDCOLOR_BLUE
            ,SysCore.STDCOLOR_ORANGE
            ,SysCore.STDCOLOR_PURPLE
            ,SysCore.STDCOLOR_CYAN
            ,SysCore.STDCOLOR_YELLOW
            ,SysCore.STDCOLOR_DEEPPINK
        };

        private List<PointD> _imageClickedPoints = new List<PointD>();
        private List<ModelPointID> _modelClickedPoints = new List<ModelPointID>();
        /// <summary>
        /// Records the order in which image and model points were added, so undo removes the most
        /// recent point of either kind.
        /// </summary>
        private Stack<Tuple<PointType, PointD>> _undoStack = new Stack<Tuple<PointType, PointD>>();

        public ImageInspectionAlignmentPointToPointOp(IWorkspaceController wc)
            :base(SKT_OP_ID.OP_IMAGE_INSPECTION_ALIGNMENT_P2P,wc)
        {
            SetDefaultCursor();
        }

        /// <summary>
        /// Each element must be a double array holding x and y. The whole image list is replaced by
        /// the list passed in, but only one undo entry is pushed, and an empty list makes Last
        /// throw.
        /// </summary>
        public void AddImagePoint(List<object> points)
        {
            _imageClickedPoints.Clear();
            foreach (object p in points)
            {
                var pp = p as double[];
                _imageClickedPoints.Add(new PointD(pp[0], pp[1], 0));
            }

            _undoStack.Push(new Tuple<PointType, PointD>(PointType.Image, _imageClickedPoints.Last()));

            SendMessageIfPointsAreValid();
        }

        public void Calibrate()
        {
            var level = _wc.GetCurrentLevel();
          
            var transform = level.GetImageTransformByCurrentGlobalImageId();

            // Model and image points are passed in matching list order, so the i-th model corner
            // pairs with the i-th image point.
            var loc = _modelClickedPoints.Select(x => { return x.Point; }).ToList();
            var ret = transform.SpatialResectionProcess(loc, _imageClickedPoints);

                // The render cache is cleared and the metadata saved only when resection succeeds;
                // the model points are sent to the UI in either case.
                if (ret == ImageMetadata.SpatialResectionResult.SR_RESULT_SUCCESS)
            {
                // in case any transformations were done
                level.InspectionDrawingCache.RenderCache.Clear();

                // Save the image meta data
                var str = transform.GetImagemetadata();
                
                _wc.IHost.WriteImageMetaDataMapEntry(level.ImgInspGetCurrImgTextureId(), str);
            }

            // Send the points and ids over to the UI to see if we want items to re-project
            var transferPoints = new List<Tuple<long, double[]>>();
            foreach (var p in _modelClickedPoints)
            {
                // Ids are sent widened to long, and points as x, y, z arrays.
                transferPoints.Add(Tuple.Create((long)p.ID, new double[3]{p.Point.X, p.Point.Y, p.Point.Z}));
            }
            _wc.SendUINotification(UINotification.IMAGE_INSPECTION_P2P_SEND_MODEL_POINTS_AND_IDS, transferPoints);
        }

        public void Reset()
        {
            _imageClickedPoints.Clear();
            _modelClickedPoints.Clear();
            _undoStack.Clear();

            // make sure to tell the UI to reset itself also
            _wc.SendUINotification(UINotification.IMAGE_INSPECTION_P2P_ALLOW_RESECTIONING, new List<object>(){false});
        }

        public void Undo()
        {
            // An empty stack is a no-op.
            if (_undoStack.Count < 1)
                return;

            var type = _undoStack.Pop();
            if (type.Item1 == PointType.Model)
            {
                _modelClickedPoints.RemoveAt(_modelClickedPoints.Count - 1);
            }
            else if (type.Item1 == PointType.Image)
            {
                _imageClickedPoints.RemoveAt(_imageClickedPoints.Count - 1);
                // Only image point removal is reported, so the UI can drop its own copy of that
                // point.
                _wc.SendUINotification(UINotification.IMAGE_INSPECTION_P2P_UNDO_IMAGE_POINT);
            }

            SendMessageIfPointsAreValid();
        }

        /// <summary>
        /// Existing points are added as model points only, with no undo entries, so undo cannot
        /// remove them.
        /// </summary>
        public void PopulateWithExistingPoints(List<Tuple<CoreEnumerations.SktID, PointD>> pointIDs)
        {
            foreach (var p in pointIDs)
            {
                _modelClickedPoints.Add(new ModelPointID(p.Item1, p.Item2));
            }
        }

        #region UI_INST_EVENT

        public override void Finish()
        {
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // The base navigation handler runs first so that the click updates the selection read
            // below.
            base.LButtonUp(info, usePtAs);

            var selected = _wc.GetSelectedObjs();
            if (selected == null || selected.Length < 1)
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;

            var wirePoint = selected[0] as RoofWirePoint;
            if (wirePoint == null)
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;

            // A corner that is already picked is ignored, which keeps each model id unique in the
            // list.
            if (_modelClickedPoints.Exists(x => { return x.ID == wirePoint.ID; }))
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;

            var roofWireFrame = wirePoint.Parent as RoofWireFrame2;
            if (roofWireFrame == null)
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            
            var faces = roofWireFrame.GetFacesConnectedToPoint(wirePoint.ID);
            if (faces.Count == 0)
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            
            // The corner's XY is projected onto the plane of its first connected face to get its
            // 3D height. A corner with no faces is skipped.
            var planeEq = faces[0].FacePlaneEq;
            var newPoint = wirePoint.PointXY.ProjectZToPlane(ref planeEq);

            _modelClickedPoints.Add(new ModelPointID(wirePoint.ID, newPoint));
            _undoStack.Push(new Tuple<PointType, PointD>(PointType.Model, newPoint));

            // now see if we have a valid list and need to tell a ui update to allow the resection button
            SendMessageIfPointsAreValid();

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Abort()
        {
            _wc.SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_ALIGN_MODE_CHANGED, new List<object> { false });
        }

        public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            if (msg == MESSAGE_ID.SKE_ESCAPE)
            {
                Abort();

                // go back to null/view mode
                KeyboardState = UiCore.KEYBOARD_STATE.KB_INACTIVE;

                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        /// <summary>
        /// Does the rendering of all the different colored points that 
        /// are placed by the user.
        /// Only do the octahedron since this is a really fast render and we don't 
        /// really need a true 3d object for this dispay type
        /// </summary>
        public override void DisplayEditHandles(DisplayParams dp)
        {
            var engine = dp.engine;
            engine.SetLineWidth(1.5);
            engine.SetPenColor(SysCore.STDCOLOR_WHITE);
            
            for (int i = 0; i < _modelClickedPoints.Count; i++)
            {
                var pos = _modelClickedPoints[i].Point;
                // Each marker uses the color of its pair index, so a model point matches the color
                // of its image point.
                engine.SetFillColor(_colorSamples[i % _colorSamples.Count]);

                var octa = new Polygons();
                // The octahedron size is fixed in model units, and it is rebuilt for every point
                // because Translate moves its polygons in place.
                RenderBase3d.GetOctahedron(1524, octa);
                int n = octa.Count;
                for (int j = 0; j < n; j++)
                {
                    var p = octa[j];
                    p.Translate(pos);
                    engine.Polygon(p, RenderFillType.RFT_FILL);
                }
            }

            // is there a face on hover for the placement options
            var highlight = dp.view.GetHighlightedObjIDs();
            // The hovered corner is previewed in the color the next picked point will take.
            if (highlight.Count > 0)
            {
                var wp = _wc.GetCurrentLevel().GetByID<RoofWirePoint>(highlight[0]);
                if (wp == null)
                    return;

                var roofWireFrame = wp.Parent as RoofWireFrame2;
                if (roofWireFrame == null)
                    return;

                var faces = roofWireFrame.GetFacesConnectedToPoint(wp.ID);
                if (faces.Count < 1)
                    return;

                var planeEq = faces[0].FacePlaneEq;
                var newPoint = wp.PointXY.ProjectZToPlane(ref planeEq);

                // draw the current selection octahedron
                var octa = new Polygons();
                RenderBase3d.GetOctahedron(1524, octa);
                engine.SetFillColor(_colorSamples[_modelClickedPoints.Count % _colorSamples.Count]);
                int n = octa.Count;
                for (int j = 0; j < n; j++)
                {
                    var p = octa[j];
                    p.Translate(newPoint);
                    engine.Polygon(p, RenderFillType.RFT_FILL);
                }
            }
        }

        /// <summary>
        /// Handles the logic to say if we have a set of points that we can use as the
        /// inputs to the spacial resection process or not based on the clicked points
        /// </summary>
        private void SendMessageIfPointsAreValid()
        {
            // Need to make sure that we have at least 3 points and the equal number
            // of points in both lists to allow us to do the change
            if (_modelClickedPoints.Count >= 3 && _imageClickedPoints.Count >= 3
                && _modelClickedPoints.Count == _imageClickedPoints.Count)
            {
                _wc.SendUINotification(UINotification.IMAGE_INSPECTION_P2P_ALLOW_RESECTIONING, new List<object>(){true});
            }
            else
            {
                _wc.SendUINotification(UINotification.IMAGE_INSPECTION_P2P_ALLOW_RESECTIONING, new List<object> { false });
            }
        }
        #endregion
    }
}
