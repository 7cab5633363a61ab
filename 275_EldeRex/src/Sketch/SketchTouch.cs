/*
 * Turns Android touch input on the sketch surface into the mouse-style calls WorkspaceController
 * expects: left-button down, move and up at a window point that is unprojected into world
 * coordinates. HandleMotionEvent takes every MotionEvent, feeds the tap and long-press
 * GestureDetectorCompat, feeds the ScaleGestureDetector while two fingers are down, and handles
 * Down, PointerDown, Move and Up itself. The press is not sent on Down but later: when the finger
 * moves far enough, on a long press, or as a down/up pair once a single tap is confirmed.
 * IsDownActionHandled and _downSentOnMove stop these paths from sending it twice. Two fingers pan
 * once their midpoint travels past a threshold or pinch-zoom once their span changes past it,
 * tracked in static PanMode and ZoomMode flags shared with ScaleListener. Timers fire on pool
 * threads and are run on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Support.V4.View;
using Android.Views;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Sketch
{
    class SketchTouch : GestureDetector.SimpleOnGestureListener
    {
        /// <summary>
        /// Compared against raw MotionEvent coordinate distances: to start a pan, to start a zoom,
        /// and to decide whether an ended touch was a drag.
        /// </summary>
        private const int MoveDistanceThreshold = 42; // 3.5mm

        class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
        {
            private WorkspaceController _workspaceController;
            /// <summary>
            /// Finger span when the pinch began; zooming only starts once the span has moved far
            /// enough from it.
            /// </summary>
            float _spanPlaceholder;

            public ScaleListener(WorkspaceController workspaceController)
            {
                _workspaceController = workspaceController;
            }

            public override bool OnScaleBegin(ScaleGestureDetector detector)
            {
                _spanPlaceholder = detector.CurrentSpan;
                var focus = new PointD(Convert.ToDouble(detector.FocusX),
                    Convert.ToDouble(detector.FocusY));
                _workspaceController.SetPinchPoint(focus);
                return (base.OnScaleBegin(detector));
            }
            public override bool OnScale(ScaleGestureDetector detector)
            {
                // Example: a span of 300 at the start and 350 now differ by 50, more than 42, so
                // zoom mode turns on and stays on until TouchEnded clears it.
                if (!ZoomMode)
                {
                    ZoomMode = Math.Abs(_spanPlaceholder - detector.CurrentSpan) > MoveDistanceThreshold;
                }

                if (ZoomMode)
                {
                    _workspaceController.PinchZoom(Convert.ToDouble(detector.ScaleFactor));
                }

                return (base.OnScale(detector));
            }
            public override void OnScaleEnd(ScaleGestureDetector detector)
            {
                // Resets the baseline; ZoomMode itself is cleared in TouchEnded, not here.
                _spanPlaceholder = 0;
            }
        }

        private readonly WorkspaceController _controller;
        protected Context _context;
        /// <summary>
        /// At most one timer per ID, because StartTimer stops any existing one before adding.
        /// </summary>
        Dictionary<int, Timer> _timers = new Dictionary<int, Timer>();
        UIInfo _uiInfo = new UIInfo();
        /// <summary>
        /// Overwritten from PointerCount at the start of every HandleMotionEvent, so the decrement
        /// in TouchEnded lasts only until the next event.
        /// </summary>
        int _pointersDown;
        /// <summary>
        /// Set once a finger lifts from a two-finger touch; until the final Up, every later event
        /// is swallowed.
        /// </summary>
        bool _shouldFail;
        /// <summary>
        /// Set by a long press that began a vertex move or opened the wall menu; TouchEnded then
        /// takes the long-press branch and clears it.
        /// </summary>
        bool _longPressed;
        private ISketchTouch _sketchTouch;
        /// <summary>
        /// Where the gesture started: the finger position on Down, replaced by the two-finger
        /// midpoint on PointerDown.
        /// </summary>
        private PointD _startPoint;
        /// <summary>
        /// PointD.Max means no end point was recorded; otherwise the button-up is sent here instead
        /// of at the lifting finger.
        /// </summary>
        private PointD _moveOpEndPoint;
        GestureDetectorCompat _doubleClickListener;
        ScaleGestureDetector _scaleGestureDetector;
        public ShowSketchSurfaceSelectionDelegate ShowWallSurfaceMenu { get; set; }

        public bool ShiftActivated { get; set; }

        public bool CtrlActivated { get; set; }

        public int PointersDown => _pointersDown;

        /// <summary>
        /// True once the left-button-down for the current gesture has reached the controller.
        /// </summary>
        private bool IsDownActionHandled { get; set; }

        /// <summary>
        /// Set when the Move handler sent this gesture's button-down; TouchEnded then sends its
        /// button-up, so a tap the gesture detector confirms afterwards is not sent again.
        /// </summary>
        private bool _downSentOnMove;

        /// <summary>
        /// Static, so the state is shared with ScaleListener and by every instance.
        /// </summary>
        public static bool ZoomMode { get; set; }

        public static bool PanMode { get; set; }

        public SketchTouch(WorkspaceController controller, UIInfo uiInfo,
                    Context context, ISketchTouch sketchTouch)
        {
            _controller = controller;
            _uiInfo = uiInfo;
            _context = context;
            _sketchTouch = sketchTouch;
            var scaleListener = new ScaleListener(_controller);
            _scaleGestureDetector = new ScaleGestureDetector(context, scaleListener);
            _doubleClickListener = new GestureDetectorCompat(context, this);
            CtrlActivated = _controller.IsCopyMode;
             _moveOpEndPoint = PointD.Max;
        }

        private bool IsTimerOn(int timerID)
        {
            return _timers.ContainsKey(timerID);
        }

        /// <summary>
        /// Runs on a thread-pool thread; the work is posted to the UI thread, which needs _context
        /// to be an Activity, or the cast throws.
        /// </summary>
        private void EventTimer(object state)
        {
            ((Android.App.Activity)_context).RunOnUiThread(() =>
                {
                    _uiInfo.TimerID = (int)state;
                    _controller.CurrentEditOpTimer(_uiInfo);
                });
        }

        /// <summary>
        /// Modifiers are first cleared, then the Ctrl and Shift flags are applied, so a stale copy
        /// or shift mode from an earlier gesture is not kept.
        /// </summary>
        public void SetPointOnTapDown(PointD point)
        {
            _uiInfo.PosWin = point;

            UnprojectPos(_uiInfo);
            _uiInfo.MouseDownWasFired = true;
            _uiInfo.MouseButtons = MButtonStates.LEFT;
            _uiInfo.MouseInsideClient = true;
            _controller.SetModifierMode(false, false, false);
            _controller.IsCopyMode |= CtrlActivated;
            _controller.IsShiftMode |= ShiftActivated;
            _controller.CurrentEditOpLButtonDown(_uiInfo);
        }

        /// <summary>
        /// Copy mode is cleared after each release, so Ctrl only affects one press.
        /// </summary>
        public void SetPointOnTapUp(PointD point)
        {
            _uiInfo.PosWin = point;

            UnprojectPos(_uiInfo);
            _uiInfo.MouseInsideClient = true;
            _controller.CurrentEditOpLButtonUp(_uiInfo);
            _uiInfo.MouseDownWasFired = false;
            _uiInfo.MouseButtons = MButtonStates.NONE;
            _controller.IsCopyMode = false;
        }

        /// <summary>
        /// Marks the point as outside the client so the edit op treats the release as a cancel;
        /// copy mode is left as is.
        /// </summary>
        public void SetPointOnTapUpCancel(PointD point)
        {
            _uiInfo.PosWin = point;

            UnprojectPos(_uiInfo);
            _uiInfo.MouseInsideClient = false;
            _controller.CurrentEditOpLButtonUp(_uiInfo);
            _uiInfo.MouseDownWasFired = false;
            _uiInfo.MouseButtons = MButtonStates.NONE;
        }

        public void SetPointOnMove(PointD point)
        {
            _uiInfo.PosWin = point;

            UnprojectPos(_uiInfo);
            _uiInfo.MouseInsideClient = true;
            _controller.CurrentEditOpMouseMove(_uiInfo);
        }

        void TouchEnded(PointD singleMotionPoint)
        {
            // A long press already sent its down, so here only the matching up is sent, followed
            // by the end of the edit op.
            if (_longPressed)
            {
                _longPressed = false;
                // if it is copy or shift mode that setPointonTapUp has been done in downEvent so do not do it here
                if (_controller.IsShiftMode || IsDownActionHandled)
                {
                    if (_moveOpEndPoint.IsEqual(PointD.Max))
                        SetPointOnTapUp(singleMotionPoint);
                    else
                        SetPointOnTapUp(_moveOpEndPoint);

                    _controller.SendSketchMessage(MESSAGE_ID.CORE_ENDCURRENTEDITOP);
                }

                return;
            }
            // In 3D, ending a pan (not a zoom) resets the current op.
            if (ZoomMode || PanMode)
            {
                if (_controller.ViewIs3D && !ZoomMode)
                    _controller.SendSketchMessage(MESSAGE_ID.CORE_SETCURRENTOP);
                    

                ZoomMode = false;
                PanMode = false;
                _sketchTouch.SketchTouchUpEnd();
            }
            else
            {
                // A drag or an already-sent press needs a button-up; a short tap that sent nothing
                // is instead delivered later by OnSingleTapConfirmed.
                if (IsDownActionHandled || _startPoint.Distance(singleMotionPoint) > MoveDistanceThreshold)
                {
                    if (_pointersDown == 1)
                    {
                        if (_moveOpEndPoint.IsEqual(PointD.Max))
                            SetPointOnTapUp(singleMotionPoint);
                        else
                            SetPointOnTapUp(_moveOpEndPoint);
                    }

                    _sketchTouch.SketchTouchUpEnd();
                }
                else
                {
                    StopTimer((int)UiCore.TIMER_ID.TIMER_AUTO_SCROLL);
                }

            }

            _moveOpEndPoint = PointD.Max;
            _pointersDown--;
        }

        public override bool OnDoubleTap(MotionEvent e)
        {
            _controller.SendSketchMessage(MESSAGE_ID.SKE_ZOOM_EXTENTS);
            return true;
        }

        /// <summary>
        /// Fires only after the detector has ruled out a double tap, so the tap's down and up are
        /// both sent here, late.
        /// </summary>
        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            // The press was already sent on move and released in TouchEnded.
            if (_downSentOnMove)
                return true;

            var point = new PointD(e.GetX(), e.GetY());
            SetPointOnTapDown(_startPoint);
            SetPointOnTapUp(point);
            _sketchTouch.SketchTouchUpEnd();
            _controller.SendUINotification(UINotification.Touch);
            return true;
        }

        public override void OnLongPress(MotionEvent e)
        {
            var point = new PointD(e.GetX(), e.GetY());

            // A long press that does not start a vertex move shows the wall menu and cancels the
            // pending press, unless the current op is CUSTOM_BASE.
            if (!IsLongPressVertexMove(point) && _controller.CurrentOpType != SKT_OP_ID.CUSTOM_BASE)
            {
                WallSurfaceMenu(point);
                SetPointOnTapUpCancel(point);
            }
        }

        public void TouchMoved(MotionEvent motion, PointD singleMotionPoint)
        {
            // Auto-scroll is only checked for one finger, and not while its timer is already
            // running.
            if (!IsTimerOn((int)UiCore.TIMER_ID.TIMER_AUTO_SCROLL) && _pointersDown == 1)
            {
                _controller.CheckAutoScroll(_uiInfo);
            }

            if (_pointersDown == 1)
            {
                if (ZoomMode || PanMode)
                    return;
            }

            // Sends a move for the first pointer's position before the one- and two-finger
            // handling below.
            SetPointOnMove(new PointD(motion.GetX(), motion.GetY()));

            if (_pointersDown == 1)
            {
                if (!PanMode && !ZoomMode)
                {
                    SetPointOnMove(singleMotionPoint);
                }
            }
            else if (_pointersDown == 2 && _controller.CurrentOpType != SKT_OP_ID.PSEUDO_2POINTER &&
                     !ZoomMode)
            {
                if (!PanMode)
                {
                    var touchMidPoint = GetPinchPoint(motion);
                    // The midpoint is compared with _startPoint, which PointerDown set to the
                    // starting midpoint, so pan starts once both fingers travel together past the
                    // threshold.
                    PanMode = _startPoint.Distance2D(touchMidPoint) > MoveDistanceThreshold;

                    // press cancel in 3D... if we have a pan then reset to P_COUNTER
                    if (PanMode && _controller.ViewIs3D) 
                        _controller.SendSketchMessage(MESSAGE_ID.CORE_SETCURRENTOP);
                }
                if (PanMode)
                {
                    PanMode = true;
                    var midPoint = GetPinchPoint(motion);
                    _controller.Pan(midPoint);
                }
            }
        }

        public bool HandleMotionEvent(MotionEvent motion)
        {
            // Read before _pointersDown is updated, so it tells whether the previous event had two
            // fingers.
            bool wasWithTwoFingers = _pointersDown == 2;
            _pointersDown = motion.PointerCount;
            var action = motion.ActionMasked;

            _shouldFail = _shouldFail || (wasWithTwoFingers && motion.ActionMasked == MotionEventActions.PointerUp);

            if (_shouldFail && action != MotionEventActions.Up)
            {
                if (_controller.CurrentOpType == SKT_OP_ID.PSEUDO_2POINTER &&
                    action == MotionEventActions.PointerUp)
                {
                    // For the two-pointer op, where the first pointer stands when a finger lifts
                    // becomes the release point used by TouchEnded.
                    _moveOpEndPoint = new PointD(motion.GetX(), motion.GetY());
                }

                return true;
            }

            _shouldFail = false;

            _doubleClickListener.OnTouchEvent(motion);

            // Pinch events reach the scale detector only while two fingers are down and no pan has
            // started; once zooming, the event stops here.
            if (!PanMode && 
                _pointersDown == 2 &&
                _controller.CurrentOpType != SKT_OP_ID.PSEUDO_2POINTER)
            {
                _scaleGestureDetector.OnTouchEvent(motion);
                
                if (ZoomMode)
                    return true;
            }            

            // With more than one finger the point stays at its default, so two-finger Move and Up
            // paths do not rely on it.
            PointD point = new PointD();
            if (_pointersDown == 1)
            {
                point = new PointD(motion.GetX(), motion.GetY());
            }

            switch (action)
            {
                case MotionEventActions.Down:
                    _startPoint = point;
                    IsDownActionHandled = false;
                    _downSentOnMove = false;
                    break;

                case MotionEventActions.Up:
                    TouchEnded(point);
                    // Marks the press as handled after TouchEnded, so no further tap path sends
                    // another one for this gesture.
                    IsDownActionHandled = true;
                    break;

                case MotionEventActions.PointerDown:
                    // In 3D the second finger sends the deferred press at the first finger's
                    // start; the start becomes the midpoint used for panning.
                    if (_pointersDown == 2 &&
                        _controller.CurrentOpType != SKT_OP_ID.PSEUDO_2POINTER)
                    {
                        if (_controller.ViewIs3D)
                            SetPointOnTapDown(_startPoint);

                        IsDownActionHandled = true;
                        _startPoint = GetPinchPoint(motion);
                        _controller.ClearFocusRect();
                        _controller.SetPanPoint(_startPoint);
                    }
                    break;

                case MotionEventActions.Move:
                    var moveVector = new PointD(motion.GetX(), motion.GetY());
					// Example: from (100,100) a move to (108,110) is about 12.8 away, past 12.7,
					// so the deferred press is sent and the move is processed; smaller jitter is
					// ignored.
					if (_startPoint.Distance2D(moveVector) > 12.7)
					{ // Distance does not calculate Z so make it some extra small
						_uiInfo.IsPanning = true;
						if (!IsDownActionHandled)
						{
							SetPointOnTapDown (_startPoint);
							IsDownActionHandled = true;
							_downSentOnMove = true;
						}
						// If Distance higher than threshold, then All TouchMove operations allowed
						TouchMoved (motion, point);
						_uiInfo.IsPanning = false;
					}
                    break;
            }

            return true;
        }

        /// <summary>
        /// Both the first delay and the repeat period are the interval, in milliseconds.
        /// </summary>
        public void StartTimer(int timerID, int interval)
        {
            StopTimer(timerID);
            var timer = new Timer(EventTimer, timerID, interval, interval);
            _timers.Add(timerID, timer);
        }

        public bool IsLongPressVertexMove(PointD point)
        {
            _uiInfo.PosWin = point;

            UnprojectPos(_uiInfo);
            _uiInfo.MouseInsideClient = true;

            // When the controller accepts a secondary long-press mode, the press is sent now if it
            // was not yet, so the later Up completes it in TouchEnded.
            if (_controller.LongPressSecondaryModeEvaluate(_uiInfo))
            {
                _longPressed = true;

                if (!IsDownActionHandled)
                {
                    _uiInfo.IsPanning = true;
                    SetPointOnTapDown(_startPoint);
                    IsDownActionHandled = true;
                }

                // Without shift mode the edit op is ended at once; in shift mode it stays open
                // until TouchEnded.
                if (!_controller.IsShiftMode)
                {
                    _controller.SendSketchMessage(MESSAGE_ID.CORE_ENDCURRENTEDITOP);
                }

                return true;
            }

            return false;
        }

        public void WallSurfaceMenu(PointD p)
        {
            _uiInfo.PosWin = p;
            UnprojectPos(_uiInfo);
            // Setting _longPressed makes TouchEnded take the long-press branch, even when no menu
            // is shown.
            _longPressed = true;

            if (ShowWallSurfaceMenu != null)
            {
                var b = _controller.GetSketchObject(_uiInfo);
                if (b != null && b.IsA(TypeID.Wall))
                    ShowWallSurfaceMenu(_uiInfo, b);
            }
        }

        /// <summary>
        /// Unknown IDs are ignored, so stopping twice does nothing.
        /// </summary>
        public void StopTimer(int timerID)
        {
            if (!_timers.ContainsKey(timerID))
                return;

            var timer = _timers[timerID];
            if (timer != null)
            {
                timer.Dispose();
                _timers.Remove(timerID);
            }
        }

        /// <summary>
        /// Example: fingers at (100,200) and (300,400) give (100,200) + (200,200)*0.5 = (200,300);
        /// the event must carry at least two pointers.
        /// </summary>
        PointD GetPinchPoint(MotionEvent motion)
        {
            var touch1Point = new PointD(motion.GetX(0), motion.GetY(0));
            var touch2Point = new PointD(motion.GetX(1), motion.GetY(1));
            var pointDiff = touch2Point.Subtract(touch1Point);
            pointDiff = pointDiff.Multiply(0.5);
            return touch1Point.Add(pointDiff);
        }

        /// <summary>
        /// Fills both the unsnapped world point and the snapped one, passing grid size 0 when grid
        /// snapping is off.
        /// </summary>
        protected void UnprojectPos(UIInfo info)
        {
            info.PosWorldNoSnap = _controller.Engine.UnProject(info.PosWin);
            var snapGridSize = 0.0;
            if (_controller.DocPrefs.SnapGrid)
            {
                snapGridSize = _controller.DocPrefs.SnapGridSize;
            }
            info.PosWorld = _controller.Engine.UnProject(info.PosWin, snapGridSize);
        }
    }
}
