/*
 * Places the objects of a copied source document into a destination document, first as repeatable
 * previews and then as a committed paste. PasteDoc loads the source and resets the rotation and
 * reflection that Rotate, ReflectX and ReflectY build up, and the public PasteFunc overloads and
 * Move all lead into one private PasteFunc. That pass picks a working document (a display clone
 * that keeps IDs for trial passes, the source itself otherwise) and transforms it from its anchor
 * to the click point. It then snaps the document to nearby walls, roofs, surfaces and snap lines,
 * collects wall merges and validates the result. Only a non-trial pass that is not vetoed hands
 * the document to PasteProcessor, after which _fixup maps source IDs to destination IDs for
 * merges, sectors and roof face calculations.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Sketch.Busi
{
    [Serializable]
    public partial class Paste : EditPrimitive
    {
        /// <summary>
        /// Read by TransformDoc. None skips every roof wire frame step, any other value gives each
        /// exterior roof face an editing slope, and Hip also swaps tall stretches and moves the
        /// points where three faces meet. No member here compares against Other, Faces or
        /// ExteriorRidges, so they act only as values other than None.
        /// </summary>
        public enum RoofWireFrameTemplateMode
        {
            /// <summary>
            /// The default of RWFTemplateMode, which leaves TransformDoc's roof wire frame handling
            /// off.
            /// </summary>
            None  = 0,
            Other = 1,
            Hip   = 2,
            // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
            Faces,
            ExteriorRidges,
        }

        public LevelVertex _pSnapVert;

        /// <summary>
        /// Passed as the last argument to DoValidation on every pass, so setting it to false lets
        /// validation reject rooms that are too small.
        /// </summary>
        public bool AllowTooSmallRooms { get; set; }              = true;

        /// <summary>
        /// When this is null and the paste type is RefShape, PasteFunc re-slopes the pasted shapes
        /// onto their surfaces. In every other case it re-projects shapes onto their containers,
        /// but only after a stretch.
        /// </summary>
        public Base ObjectAtCursor     { get; set; }              = null;
        public PointD PtOnPlaneAtMouse { get; set; }

        /// <summary>
        /// Copied onto the PasteProcessor that PasteFunc_DoTheDeed creates to commit the paste.
        /// </summary>
        public bool IsFromToolbarButtonPress               { get; set; }              = false;
        /// <summary>
        /// Filled through AddMerge during the room merge candidate step and cleared by
        /// RemoveAllMergeInfo at the start of that step. It is copied into the ValidateInfo, and on
        /// a committed paste each entry's wall is remapped through _fixup and merged in the
        /// destination.
        /// </summary>
        readonly List<MergeInfo> _mergeInfo = new List<MergeInfo>();

        /// <summary>
        /// The document being pasted, set through PasteDoc. A committed pass transforms this
        /// document in place before PasteProcessor copies from it.
        /// </summary>
        private Document _srcDoc      = null;
        /// <summary>
        /// A clone of _srcDoc that keeps its IDs, created lazily by PasteFunc_SetFromDoc,
        /// GetAllMeasurements or DisplayTemp. Trial passes transform it and DisplayTemp draws it,
        /// and the PasteDoc setter discards it.
        /// </summary>
        private Document _dispDoc     = null;
        /// <summary>
        /// Loaded lazily from _srcDoc.GetPasteInfo. It supplies PasteType, which steers almost
        /// every branch below, and also ContainerID and AnchorPoint.
        /// </summary>
        private PasteInfo _pasteInfo  = null;
        /// <summary>
        /// Holds the active level ID only while PasteFunc_Rooms runs its merge candidate processor,
        /// and is set back to None right after. GetDestObjectID therefore reports None outside that
        /// step.
        /// </summary>
        private SktID _destObjectID   = SktID.None;
        /// <summary>
        /// Cleared and seeded with the source container to destination level pair in
        /// PasteFunc_DoTheDeed. It is then used for every source-to-destination ID remap that
        /// follows.
        /// </summary>
        private readonly Fixup<SktID> _fixup;  // fixup IDs between original and current state of Document 
        /// <summary>
        /// Filled by AddDestID and cleared at the end of any PasteFunc pass that runs to
        /// completion. A pass that returns early leaves its entries in place.
        /// </summary>
        private readonly SktIDs _destIDs;
        /// <summary>
        /// SetPasteFlags only ORs bits in, so a bit stays on until something clears it. The click
        /// overload of PasteFunc clears SKT_PASTEF_IGNORE_MOUSE_POS, and PasteFunc_Rooms restores
        /// SKT_WALL_DO_HORIZ_WRAP after changing it.
        /// </summary>
        private uint    _pasteFlags   = 0;     // flags to indicate what kind of paste validation do we need

        // The Document state bit (Document.SetState) Paste sets on the paste source so no image
        // is made of it; nothing in the tree holds its value, so it is assigned here (bit 0).
        private static class DocumentStateFlagValues
        {
            /// <summary>
            /// Applied with Document.SetState to whichever document PasteFunc_SetFromDoc returns,
            /// so trial clones and the real source both carry it.
            /// </summary>
            public const uint SKT_STATE_NO_IMAGE = 0x1;
        }

        // The two _pasteFlags bits only Paste itself sets and reads. Their values stand nowhere in
        // the tree; they are assigned here clear of the bits the callers use (1 opening, 2 the room
        // rectangle rule of Level, 8 stair).
        [Flags]
        private enum PasteFlags : uint
        {
            /// <summary>
            /// Set by the rectangle overload of PasteFunc and cleared by the click overload, so it
            /// reflects only the kind of the latest call.
            /// </summary>
            SKT_PASTEF_IGNORE_MOUSE_POS = 0x10,
            /// <summary>
            /// Forced on while the merge candidate processor runs on a rotated paste, then put back
            /// to its earlier state.
            /// </summary>
            SKT_WALL_DO_HORIZ_WRAP = 0x20,
        }
        /// <summary>
        /// True for a preview pass. It selects _dispDoc as the working document, keeps
        /// PasteFunc_DoTheDeed from running, and changes how labels, ref points and test squares
        /// are handled.
        /// </summary>
        private bool    _trial        = false;
        /// <summary>
        /// Set for the length of a Move call or directly through SetDonotUpdateFurfaceFlag. It
        /// becomes TF_DONT_UPDATE_SURFACES and suppresses both the uniquifying of roof face IDs and
        /// the deletion of other test squares.
        /// </summary>
        private bool    _moveFlag     = false;
        /// <summary>
        /// Turned into the TF_VALID_SCOPE validation flag on every pass.
        /// </summary>
        private bool    _isValidScope = false;
        /// <summary>
        /// For Sector pastes it switches validation to TF_SIMPLE_POINT_VALIDATE, and for Sector and
        /// Deck pastes it enables the early-return branch in PasteFunc_SpecialCases.
        /// </summary>
        private bool _updateShapeFlag = false;

        /// <summary>
        /// The sum of all Rotate steps in degrees, passed through Angle.KeepInRange after each
        /// step. The PasteDoc setter resets it to 0.
        /// </summary>
        private double _rotation      = 0.0;   // current value of rotation
        /// <summary>
        /// ReflectX and ReflectY each clear the other flag, so at most one reflection is applied.
        /// Either flag also turns off all snapping.
        /// </summary>
        private bool _reflectX        = false;   // Flag for special case for Reflect_X
        private bool _reflectY        = false;   // Flag for special case for Reflect_Y
        /// <summary>
        /// Copied from recalcBounds on every Rotate call. When it is set, TransformDoc re-centres
        /// the transformed document on the click point.
        /// </summary>
        private bool _autoAnchor      = false;
        /// <summary>
        /// The sign of the latest rotation step only, not of the accumulated angle. Trial passes
        /// hand it to RotateXY on display labels and ref points.
        /// </summary>
        private bool _negRotation     = false;
        /// <summary>
        /// RotateRefPts turns display ref points step by step only when this and _trial are both
        /// set. In every other case it copies the orientation into the real ref point.
        /// </summary>
        private bool _rotateOnMove    = false; // always set to false, except when we want roofs to rotate along with walls ex. roof templates
        /// <summary>
        /// Cleared when a trial pass has already rotated a display label. The next committed pass
        /// then copies that label without rotating it again, and sets the flag back to true.
        /// </summary>
        private bool _finalRotate     = true;

        /// <summary>
        /// A snapshot of _measurements taken when they are gathered. TransformDoc hands it to
        /// _measurements.Transform, and both are cleared when the paste is stretched.
        /// </summary>
        private readonly Measurements _origMeasurements;
        /// <summary>
        /// Built once, on the first exterior-surface snap, and reused by later passes. The surfaces
        /// and grid settings captured at that moment stay in effect until this instance is
        /// discarded.
        /// </summary>
        private Snapping.SnappingData _snapData  = null;

        /// <summary>
        /// Set through SetSpecialKeyStates. While it is true, PasteFunc_Snapping skips every snap
        /// step.
        /// </summary>
        private bool _shiftKeyDown = false;

        public RoofWireFrameTemplateMode RWFTemplateMode { get; set; } = RoofWireFrameTemplateMode.None;

        #region Constructor

        /// <summary>
        /// The explicit resets repeat the field initialisers. The readonly collections (_fixup,
        /// _destIDs and _origMeasurements) can only be created here.
        /// </summary>
        public Paste(Document document) : base(SKT_EP_TYPE.SKT_EPT_PASTE, document)
		{
            _srcDoc = null;
            _pasteInfo = null;
            _destObjectID = SktID.None;
            _fixup = null;
            _pasteFlags = 0;
            PasteFromUnderlay = false;
            _dispDoc = null;
            _moveFlag = false;
            PasteBackFlag = false;
            _autoAnchor = false;
            _negRotation = false;
            _rotateOnMove = false;
            _rotation = 0;
            _pSnapVert = null;
            _reflectX = false;
            _reflectY = false;
            _updateShapeFlag = false;
            DisplayPaste = true;
            IsRefObjectPaste = false;

            _trial = false;
            _fixup = new Fixup<SktID>();
            _destIDs = new SktIDs();
            _origMeasurements = new Measurements();
            _snapData = null;
            _finalRotate = true;
        }

        /// <summary>
        /// Must be called before a PasteFunc pass for that pass's snapping to honour the shift key.
        /// The value persists until the next call.
        /// </summary>
        public void SetSpecialKeyStates( bool shiftDown )
        {
            _shiftKeyDown = shiftDown;
        }

        /// <summary>
        /// The extent of what is being pasted: the bounding cubes of every object of the source
        /// document added together; empty without a source document.
        /// </summary>
        private BoundingCube GetSkelBoundBox()
        {
            BoundingCube bc = BoundingCube.Empty;
            if( _srcDoc != null )
            {
                // Recursive enumeration includes nested children, so the extent covers every
                // object and not only top-level ones.
                foreach( Base obj in _srcDoc.AllRecursive<Base>() )
                    bc = bc + obj.GetBoundingCube();
            }
            return bc;
        }

        /// <summary>
        /// Gives the factor that stretches the source extent to the dragged rectangle. For example,
        /// a 10 by 5 source and a rectangle from (0,0) to (20,15) give a scale of (2, 3, 1). The Z
        /// factor is always 1, and a source with zero width or height falls back to PointD.Scale.
        /// </summary>
        private void CalculateBoundBoxScale( PointD ulPt, PointD lrPt, out PointD scale )
        {
            BoundingCube c = GetSkelBoundBox();
            double w       = c.DeltaX;
            double h       = c.DeltaY;
            double wpos    = Math.Abs(ulPt.X - lrPt.X);
            double hpos    = Math.Abs(ulPt.Y - lrPt.Y);
            if (SktMathExt.EQ0(w) || SktMathExt.EQ0(h))
            {
                scale = PointD.Scale; 
                return;
            }
            scale = new PointD( wpos/w, hpos/h, 1.0 );
        }

        #endregion

        #region Public meat of the class

        /// <summary>
        /// Only transforms that include a translation move the measurements. The snapping steps
        /// call this after shifting the document so that the measurement lines follow it.
        /// </summary>
        public void TransformMeasurements( Transform transform )
        {
            if( transform.DoesTranslate() )
            {
                _measurements.Transform( transform );
            }
        }

        /// <summary>
        /// Builds one transform and applies it to pDoc. For a normal paste the steps run in this
        /// order: move the anchor to the origin, optionally swap a tall hip stretch, scale,
        /// reflect, rotate, and finally move to the click point. Because the scale, reflection and
        /// rotation happen while the anchor sits at the origin, they all pivot about the anchor.
        /// </summary>
        private void TransformDoc( Document pDoc, PointD clickPt, double zOffset, PointD scale )
        {
            // compute transform matrix
            var transform = new Transform();

            // An underlay paste ignores the anchor, scale, reflection and rotation and is only
            // lifted by the floor elevation difference.
            if( PasteFromUnderlay )
            {
                var trans = new PointD( 0.0, 0.0, zOffset );
                transform.Translate( trans );
            }
            else
            {
                // The assertion is active only in debug builds. In release builds a missing paste
                // info fails on the next line instead.
                Debug.Assert( _pasteInfo != null );
                var trans = _pasteInfo.AnchorPoint;
                transform.TranslateXY( -trans );
                // Applies only in Hip mode, when the vertical stretch is more than 1.5 times the
                // horizontal one.
                if( RWFTemplateMode == RoofWireFrameTemplateMode.Hip
                    && scale.Y / scale.X > 1.5 )
                {
                    // For example, a scale of (1, 2, 1) has a ratio of 2, so it becomes (1.5,
                    // 1.333, 1), combined with a minus 90 degree turn and a Y reflection.
                    scale = new PointD( scale.X * 1.5, scale.Y / 1.5, scale.Z );
                    transform.RotateXY( Angle.Turn.Neg90_0 );
                    transform.ReflectY();
                }
                transform.Scale( scale );
                // Reflecting in X takes precedence. Because ReflectX and ReflectY clear each
                // other, the else branch only runs when X is off.
                if( _reflectX )
                    transform.ReflectX();
                else if( _reflectY )
                    transform.ReflectY();
                // _rotation is the accumulated angle, so every pass applies the full rotation from
                // the anchor rather than adding to the previous pass.
                transform.RotateXY( Angle.ToTurnDegrees( _rotation ) );
                // Replacing the click point's Z with zOffset turns the difference between floor
                // elevations into the vertical part of the final move.
                var final = clickPt.SetZ( zOffset );    // Note: Sketch time is on Z axis, unfortunately
                transform.Translate( final );
            }

            // do all the transformations on pDoc
            pDoc.Transform( transform, pDoc == _srcDoc ? null : _srcDoc );

            // Roof wire frame stretching from icon click in wireframe dialog
            if( RWFTemplateMode != RoofWireFrameTemplateMode.None )
            {
                // Without an exterior level the method returns here. That return also skips the
                // measurement update, label and ref point rotation and auto-anchoring below.
                var pLev = pDoc.GetExteriorLevel();

                if( pLev == null )
                    return;

                foreach( var roofFace in pLev.GetAllRoofWireFaces() )
                {
                    // .508 meters (about 20 inches)
                    roofFace.SetSlopeRWF2Editing( 508 );
                }

                if( RWFTemplateMode == RoofWireFrameTemplateMode.Hip )
                {
                    // Only the first roof wire frame group is adjusted.
                    var rwGroup = pLev.GetRoofWireFrameGroups().First();
                    if( rwGroup == null )
                        return;

                    var rwf = rwGroup.RWF2;
                    var pts = rwf.GetPoints(0);

                    // Each point where exactly three faces meet is moved in XY to the single point
                    // shared by the three face planes. Points with any other face count, and
                    // points whose planes have no common intersection, keep their position.
                    foreach( var pt in pts )
                    {
                        var faces = rwf.GetFacesConnectedToPoint(pt.ID);
                        if( faces.Count == 3 )
                        {
                            var pln0 = faces[0].FacePlaneEq;
                            var pln1 = faces[1].FacePlaneEq;
                            var pln2 = faces[2].FacePlaneEq;
                            var openPt = PlaneEq.GetIntersection( pln0, pln1, pln2 );
                            if( openPt != null ) 
                                pt.SetPointXY( openPt.Value.NoZ() );
                        }
                    }
                }
            }
            
            // After a stretch the stored lengths no longer match, so all measurements are dropped
            // and regathered later. An unscaled paste transforms the existing ones instead.
            if( scale != PointD.Scale )
            {
                _measurements.Clear();
                _origMeasurements.Clear();
            }
            else 
                _measurements.Transform( transform, _origMeasurements );

            // Labels and ref points carry their own orientation, which the document transform does
            // not turn. They are rotated separately, and only when some rotation has accumulated.
            if( !SktMathExt.EQ0(_rotation) )
            {
                if( _pasteInfo.PasteType == TypeID.Lbl)
                    RotateLabels( pDoc );
                else if( _pasteInfo.PasteType == TypeID.RefPoint )
                    RotateRefPts( pDoc );
            }

            // Runs last so that it centres the already rotated and scaled geometry.
            if( _autoAnchor )
            {
                DoAutoAnchor( pDoc, clickPt );
            }
        }

        /// <summary>
        /// Recomputes the arc of every arced wall, degenerate ones included, on the given level
        /// from the wall's height. A level ID that is not in the document leaves the document
        /// unchanged.
        /// </summary>
        private static void ResetArcedWalls( Document pDoc, SktID levID )
        {
            var lev = pDoc.GetByID<Level>( levID );

            if( lev == null )
                return;

            var walls = lev.GetWalls(true);
            foreach( var w in walls )
            {
                if( w.IsArcedWallIncludeDegenerate )
                {
                    w.ResetArcFromHeight();
                }
            }
        }

        /// <summary>
        /// Keeps the trial display labels and the real labels consistent. Trial passes turn display
        /// labels by the latest step, committed passes copy the display label into the real one,
        /// and pure mouse moves with no display document rotate the real label directly.
        /// </summary>
        void RotateLabels(Document pDoc)
        {
            SktIDs srcIDs = GetPasteObjIDs();
            for (int i = 0; i < srcIDs.Count; i++)
            {
                SktID labelID = srcIDs[i];
                if (_dispDoc != null)		// at this point, document for animation should have image of src document updated by TransformDoc()
                {
                    var pDispLabel = _dispDoc.GetByID<Lbl>(labelID );
                    if (pDispLabel != null)
                    {
                        if (_trial)  // rotating a trial paste
                        {
                            pDispLabel.RotateXY(_negRotation);
                            // Marks the display label as already turned, so that the committed
                            // pass which follows copies it without a second rotation.
                            _finalRotate = false;
                        }
                        else    // finally rotating the pasted label
                        {
                            var pLabel = pDoc.GetByID<Lbl>(labelID );
                            // Copies the display label's state into the real label while keeping
                            // the real label's ID.
                            pLabel.CopyFromKeepIDs(pDispLabel);
                            if (_finalRotate)
                                pLabel.RotateXY(Angle.ToTurnDegrees(_rotation));
                            // Reset so that a committed pass with no trial before it applies the
                            // full rotation.
                            _finalRotate = true;
                        }
                    }
                }
                else    //no dispDoc, because this is just mouse-move, rather than drag, to show potential
                {
                    // With no display document the label in pDoc is turned by the full accumulated
                    // angle.
                    var pDispLabel = pDoc.GetByID<Lbl>(labelID);
                    pDispLabel.RotateXY( Angle.ToTurnDegrees( _rotation ) );
                }
            }
        }

        /// <summary>
        /// During a trial with rotate-on-move, each display ref point is turned by the latest step.
        /// In every other case the real ref point takes over the display point's orientation, so
        /// the display document must already exist.
        /// </summary>
        void RotateRefPts(Document pDoc)
        {
            var ids = GetPasteObjIDs();
            foreach (var id in ids)
            {
                var dispObj = _dispDoc.GetByID<RefPoint>( id );
                if (_trial && _rotateOnMove)
                {
                    dispObj.RotateXY(_negRotation);
                }
                else
                {
                    var doObj = pDoc.GetByID<RefPoint>( id );
                    doObj.Orientation = dispObj.Orientation;
                }
            }
        }

        /// <summary>
        /// Stretch paste: the scale comes from the dragged rectangle and the upper-left corner
        /// serves as the click point. The ignore-mouse-position flag is set and UpdateShapeFlag is
        /// cleared before the shared pass, and no sector information is passed.
        /// </summary>
        public virtual Result PasteFunc( Document destDoc, PointD ulPt, PointD lrPt, View activeView, bool trial, SktIDs pIDs)
        {
            CalculateBoundBoxScale(ulPt, lrPt, out PointD scale);
            SetPasteFlags( (int) PasteFlags.SKT_PASTEF_IGNORE_MOUSE_POS );
            UpdateShapeFlag = false;

            return PasteFunc(destDoc, ulPt, activeView, scale, trial, pIDs, null ); // No sector info...this is a regular paste, not a move
        }

        /// <summary>
        /// Click paste at unit scale. Sector information is only supplied through Move.
        /// </summary>
        public virtual Result PasteFunc( Document destDoc, PointD clickPt, View activeView, bool trial, SktIDs pIDs, SectorInfo psi)
        {
            var scale = PointD.Scale;
            _pasteFlags &= ~(uint) PasteFlags.SKT_PASTEF_IGNORE_MOUSE_POS;	// always reset the IGNORE_MOUSE_POS flag for snapping
            return PasteFunc(destDoc, clickPt, activeView, scale, trial, pIDs, psi);
        }

        /// <summary>
        /// The shared pass. Its steps run in order: pick the working document, load paste info and
        /// validation flags, transform to the click point, fix arced walls and shapes, snap,
        /// collect merges, handle image inspection sectors, and validate. After that come the
        /// special-case exits, the commit (only for a real pass that was not vetoed) and the roof
        /// fix-ups. Each step works on the already moved geometry of the previous one.
        /// </summary>
        private Result PasteFunc( Document destDoc, PointD clickPt, View activeView, PointD scale, bool trialFlag, SktIDs pIDs, SectorInfo sectorInfo )
        {
            var result  = new Result();
            var iHost = Host;

            // These checks only log, with a note on whether either document fails the corruption
            // check. The pass continues afterwards whatever the outcome.
            AssertLogToLoupe( destDoc != null, iHost, destDoc, "Notify Sketch - ASIS-7307 destDoc was null!", "ASIS-7307");
            AssertLogToLoupe( activeView != null, iHost, destDoc, "Notify Sketch - ASIS-7307 activeView was null!", "ASIS-7307" );

            // Must be set before PasteFunc_SetFromDoc, which uses it to choose between the display
            // clone and the source.
            _trial = trialFlag;

            var fromDoc = PasteFunc_SetFromDoc( destDoc );

            AssertLogToLoupe( fromDoc != null, iHost, destDoc, "Notify Sketch - ASIS-7307 fromDoc was null!", "ASIS-7307" );

            // Loaded once and reused on later passes. If the source has no paste info the pass
            // ends with RC_UNABLE_TO_PASTE_ITEM before anything is transformed.
            if( _pasteInfo == null )
                _pasteInfo = _srcDoc.GetPasteInfo();
            if( _pasteInfo == null )
                return new Result(ResultCodes.RC_UNABLE_TO_PASTE_ITEM);

            // Runs after _pasteInfo is known, because most of the flags depend on the paste type.
            SetValidationFlags(activeView);
            var destLevelZ = activeView.LevelID;
            var srcID = GetContainerID();
            var destLevel = destDoc.GetByID<Level>( destLevelZ );
            AssertLogToLoupe( destLevel != null, iHost, fromDoc, "Notify Sketch - ASIS-7307 destLevel was null!", "ASIS-7307" );

            // PasteDoc chooses between the display clone and the source by _trial, exactly as
            // PasteFunc_SetFromDoc did, so this looks the container up in fromDoc.
            Base srcCntr = PasteDoc.GetByID<Base>( srcID );
            double zOffset;
            if (activeView.Type == View.ViewType.Elevation)
            {
                zOffset = 0.0;	// Since we are on the elevation, we do not need offset. SktTime is on Z-axis
            }
            else
            {
                // For example, a destination floor at 3000 and a source container floor at 0 give
                // a zOffset of 3000. A missing container counts as a floor at 0.
                double srcFloorElev = srcCntr?.GetLevel().FloorElev ?? 0.0;
                zOffset = destLevel.FloorElev - srcFloorElev;
            }
            TransformDoc(fromDoc, clickPt, zOffset, scale);

            // True when any axis is stretched, for example in a rectangle paste whose size differs
            // from the source.
            var reScaledZOrXYOrAll = !scale.X.EQ1() || !scale.Y.EQ1() || !scale.Z.EQ1();

            //  arced walls: need to recalc height if paste flat, recalc arced curve depending on desired height profile if
            //  paste tall.
            if (reScaledZOrXYOrAll)
            {
                // Only the walls on the source container level of the working document are reset.
                ResetArcedWalls(fromDoc, srcID);
            }

            // only needed if pasting walls,
            // might be since stretch and flipping x and y does not chance wall, and since they depend on ShapeContainers, failing to update them will cause paste to fail
            if( ObjectAtCursor == null && GetPasteObjType() == TypeID.RefShape )
            {
                // Recomputes the Z values of each pasted RefShape from its surface plane, so that
                // rotated or flipped shapes sit on sloped surfaces.
                UpdateShapesSlopeAfterRotateOrFlip( destDoc );
            }
            else
            {
                // Does nothing unless the paste was stretched.
                UpdateShapeContainersIfNecessary( destLevel, reScaledZOrXYOrAll );
            }

            // Fetches or creates the working document's ValidateInfo and sets its two paste
            // validation flags on it.
            var pValInfo = PasteFunc_Validations( fromDoc );

            // Snapping runs after the transform and before merging and validation, so both of
            // those see the snapped position.
            PasteFunc_Snapping( destDoc, activeView, fromDoc, srcID, destLevelZ );

            // Collects wall merge candidates for room-like pastes and stores them in pValInfo for
            // validation.
            PasteFunc_Rooms(destDoc, activeView, pValInfo);
            // Merge collection is finished, so the level ID it needed is withdrawn.
            _destObjectID = SktID.None;
            ClearValidateFlags(ValidationFlags.TF_VERT_WRAP);  // should have no vertex wrap

            // An image-inspection rectangle sector is tied to the roof wire face currently being
            // inspected on the destination level.
            var sectorImgRect = GetFirstPasteObj() as Sector;
            if (sectorImgRect != null && sectorImgRect.IsImageRect)
            {
                var sector = fromDoc.GetByID<Sector>( sectorImgRect.ID );
                if (sector != null)
                {
                    var currentRoofWireFace = destLevel.ImgInspGetCurrObj() as RoofWireFace;
                    var groupId = currentRoofWireFace?.GetGroup()?.ID;
                    if (currentRoofWireFace != null && groupId != null)
                    {
                        // A click outside every roof face ends the pass with
                        // RC_UNABLE_TO_PASTE_ITEM before validation runs.
                        if (!IsPtOnRoof( destLevel, clickPt))
                        {
                            result.Set( ResultCodes.RC_UNABLE_TO_PASTE_ITEM, RC.GetStr("SKT_RESULT_UNABLE_TO_PASTE"));
                            return result;
                        }

                        // Records the containing group and face on the sector, then (on a
                        // committed, non-move pass) deletes the face's other test squares and
                        // adjusts the sector to the click.
                        sector.ContainGroupID = groupId.Value;
                        sector.ContainWireFace = currentRoofWireFace.FaceID;
                        DeleteOtherTestSquaresIfNeeded( destLevel, sector );
                        destLevel.AdjustSectorForImageInspection(sector, clickPt);
                        sector.ImageInspectionImageId = destLevel.ImgInspGetCurrImgTextureId();
                    }
                }
            }

            // A true result is a veto. The pass still continues afterwards so that special cases,
            // measurements and roof steps can run.
            var veto = DoValidation( _doc, fromDoc, srcID, destLevelZ, activeView, null, false, AllowTooSmallRooms);

            if (veto )
                result.Set( ResultCodes.RC_UNABLE_TO_PASTE_ITEM, RC.GetStr("SKT_RESULT_UNABLE_TO_PASTE"));

            // because the DoValidation destroys Region Data ( value of clickPt )
            if (!veto && sectorImgRect != null && sectorImgRect.NeedsToBeOnRoof)
            {
                // Roof-bound sectors get a further placement check at the click point, which can
                // also veto the paste.
                veto = !sectorImgRect.IsValidRoofPlacement2D( clickPt, destLevel ); 
                if (veto)
                    result.Set( ResultCodes.RC_UNABLE_TO_PASTE_ITEM, RC.GetStr("SKT_RESULT_UNABLE_TO_PASTE"));
            }

            // Passing false regathers measurements only when none are held, for example after a
            // scaled transform cleared them.
            GetAllMeasurements(false);

            // A true return ends the pass with the special result, which skips the commit, the
            // roof fix-ups and the clearing of _destIDs.
            if (PasteFunc_SpecialCases(destDoc, activeView, destLevel, veto, result, out var ret))
            {
                return ret;
            }

            // Only a real pass that was not vetoed changes the destination document.
            if (!veto && !_trial) // Finish the paste between doc.
                result = PasteFunc_DoTheDeed(destDoc, clickPt, activeView, pIDs, sectorInfo, srcCntr, destLevel, result, destLevelZ);

            // Also runs for trial and vetoed passes, but it does nothing unless the pass is a real
            // one.
            PasteFunc_Roofs( destDoc, activeView, srcCntr, destLevel );

            _destIDs.Clear();

            return result;
        }

        /// <summary>
        /// After a stretch the shapes' containers (surfaces, groups) have new polygons, so each
        /// shape of the level is projected onto its container again. Written from the caller's
        /// comment and Shape.ProjectZToContainer (no version holds the method); a shape already
        /// on its container is left where it is.
        /// </summary>
        private static void UpdateShapeContainersIfNecessary( Level destLevel, bool reScaled )
        {
            if( !reScaled || destLevel == null )
                return;

            // Iterates over a copied list of the level's shapes.
            foreach( var shape in destLevel.ChildrenOfType<Shape>().ToList() )
            {
                shape.ProjectZToContainer();
            }
        }

        /// <summary>
        /// After a rotation asked for with recalcBounds (Rotate), the copy is anchored again from
        /// its new bounds: it is moved in XY so that the centre of its bounds sits at the click
        /// point. Assumed from the names (no version holds the method, and no caller in the tree
        /// asks for recalcBounds).
        /// </summary>
        private void DoAutoAnchor( Document pDoc, PointD clickPt )
        {
            // Empty cubes are skipped so that they cannot distort the sum. If every cube is empty
            // the method returns without moving anything.
            var bounds = BoundingCube.Empty;
            foreach( var level in pDoc.GetAllLevels() )
            {
                foreach( var obj in level.AllChildren() )
                {
                    var cube = obj.GetBoundingCube( null );
                    if( !cube.IsEmpty() )
                        bounds = bounds + cube;
                }
            }
            if( bounds.IsEmpty() )
                return;

            var move = new Transform();
            // For example, bounds centred at (5, 5) and a click at (10, 0) move the document by
            // (5, -5, 0).
            move.Translate( new PointD( clickPt.X - bounds.CenterX, clickPt.Y - bounds.CenterY, 0.0 ) );
            pDoc.Transform( move, pDoc == _srcDoc ? null : _srcDoc );
            TransformMeasurements( move );
        }

        /// <summary>
        /// The shapes are read from _srcDoc by their paste IDs, while their surfaces are looked up
        /// in the destination document.
        /// </summary>
        private void UpdateShapesSlopeAfterRotateOrFlip( Document destDoc )
        {
            foreach( var id in GetPasteObjIDs() )
            {
                var shape = _srcDoc?.GetByID<RefShape>( id );
                if( shape != null )
                {
                    UpdateShapeSlopeAfterRotateOrFlip( destDoc, shape );
                }
            }
        }

        /// <summary>
        /// Vertical shapes, shapes whose surface is missing and shapes on flat planes are left as
        /// they are. For every other shape, each vertex's Z is recomputed from the surface plane at
        /// its XY. For example, on the plane z = 0.5x the vertex (4, 2) gets z = 2.
        /// </summary>
        private void UpdateShapeSlopeAfterRotateOrFlip( Document destDoc, RefShape shape )
        {
            if( shape.IsVertical() )
                return;

            var surfaceID = shape.SurfaceID;
            var surface = destDoc.GetByID<Base>( surfaceID );

            if( surface == null )
                return;

            var pln = Shape.GetPolygonSurface( surface as ICanHostShape, shape.FaceID )?.CalcPlaneEquation();
            if( pln != null )
            {
                var p = pln.Value;
                if( p.IsFlat )
                    return;

                var oldInteriorPoly = shape.GetPolygon();
                for( int i = 0; i < oldInteriorPoly.Count; i++ )
                {
                    var pt = oldInteriorPoly[i];
                    var newZ = p.GetZ( pt.X, pt.Y );
                    oldInteriorPoly[i] = pt.SetZ( newZ );
                }

                var normal = oldInteriorPoly.GetSurfaceNormal();
                // A downward normal means the recomputed polygon winds the wrong way, so its
                // vertex order is reversed to face upward.
                if( normal.Z < 0 )
                    oldInteriorPoly.Reverse();

                shape.SetInteriorPolygon( oldInteriorPoly );
            }
        }

        /// <summary>
        /// Does nothing when the condition holds. Otherwise it runs the standard corruption check
        /// on the destination and then on the source (stopping at the first that reports entries),
        /// appends that verdict to the message, and logs it through the host with the summary tag.
        /// </summary>
        private void AssertLogToLoupe( bool condition, IHost iHost, Document destDoc, string msg, string summary )
        {
            if( condition )
                return;

            var isCorrupt = false;

            if( destDoc != null )
                isCorrupt = Level.CorruptionCheck.Standard( destDoc ).Log.Count() > 0;
            if( !isCorrupt && _srcDoc != null )
                isCorrupt = Level.CorruptionCheck.Standard( _srcDoc ).Log.Count() > 0;


            var additionalInfo = isCorrupt ? " The estimate is corrupt!" : " The estimate is not corrupt!";

            iHost.LogToLoupeEssential( msg + additionalInfo, summary);

        }

        /// <summary>
        /// True as soon as the point lies inside any face polygon of any roof wire frame group on
        /// the level, and false when the level has no groups or faces.
        /// </summary>
        private bool IsPtOnRoof( Level level, PointD pt )
        {
            foreach( var rwGroup in level.GetRoofWireFrameGroups() )
            {
                foreach( var rf in rwGroup.GetFaces() )
                {
                    if( rf.GetPoly().IsPtInside( pt ) )
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs only on a committed, non-move paste. It finds the destination face that the pasted
        /// sector names and deletes every other test square on it, so the pasted sector is left out
        /// of the deletion.
        /// </summary>
        private void DeleteOtherTestSquaresIfNeeded( Level destLevel, Sector child )
        {
            if( destLevel == null || child == null || _trial || _moveFlag )
                return;

            // these really ought to go through Progenitor Proliferation pattern
            // but I don't believe this delete will do anything strange

            // get original group using our order 1 info from clone
            var destGroup = destLevel.GetByID<RoofWireFrameGroup>( child.ContainGroupID );

            // get associated RoofWireFace
            var roofWireFace = destGroup?.RWF2.GetFaceByFaceID( child.ContainWireFace );
            if( roofWireFace == null )
                return;

            // delete others TestSquares
            var testSquares = roofWireFace.GetTestSquaresOnFace();
            // Walks backwards so that RemoveAt does not shift entries that have not been visited
            // yet.
            for( var i = testSquares.Count() - 1; i >= 0; i-- )
            {
                if( testSquares[i].ID == child.ID )
                    testSquares.RemoveAt( i );
            }

            foreach( var s in testSquares )
                s.TestSquareDelete();
        }

        /// <summary>
        /// A true return tells PasteFunc to stop with specialRet. Rooms and staircases are refused
        /// on the exterior level, and roof wire frame groups and exterior surfaces are refused on
        /// any other level.
        /// </summary>
        private bool PasteFunc_SpecialCases(Document destDoc, View activeView, Level destLevel, bool veto, Result result, out Result specialRet)
        {
            if (destLevel != null)
            {
                if (destLevel.IsExteriorLevel)
                {
                    if ((_pasteInfo.PasteType == TypeID.Room || _pasteInfo.PasteType == TypeID.Staircase))
                    {
                        specialRet = new Result(ResultCodes.RC_UNABLE_TO_PASTE_ITEM);
                        return true;
                    }
                }
                else
                {
                    if (_pasteInfo.PasteType == TypeID.RoofWireFrameGroup || _pasteInfo.PasteType == TypeID.ExteriorSurface)
                    {
                        specialRet = new Result(ResultCodes.RC_UNABLE_TO_PASTE_ITEM);
                        return true;
                    }
                }
            }

            // For Sector and Deck pastes that update a shape, the pass ends here when the first
            // pasted object's group is missing from the destination, or when a reference object is
            // being pasted.
            if ((_pasteInfo.PasteType == TypeID.Sector && _updateShapeFlag || _pasteInfo.PasteType == TypeID.Deck && _updateShapeFlag))
            {
                SktIDs sktIDs = GetPasteObjIDs();
                if (!destDoc.ObjectWithIDExists(GetContainGroup(sktIDs[0])) || IsRefObjectPaste)
                {

                    // With the wireframe-only display on, a veto is still reported. Otherwise the
                    // pass ends with RC_OK and no commit.
                    if ( activeView.IsDisplayFlagOn((uint) DisplayFlags.SKT_DISPLAY_WIREFRAME_ONLY) && veto)
                    {
                        specialRet = result;
                        return true;
                    }
                    else
                    {
                        specialRet = new Result(ResultCodes.RC_OK, "");
                        return true;
                    }
                }
            }

            // False means the pass continues, and the OK result is then unused.
            specialRet = new Result(ResultCodes.RC_OK, "");
            return false;
        }

        /// <summary>
        /// Finish the paste between doc.
        /// </summary>
        private Result PasteFunc_DoTheDeed(
            Document destDoc, 
            PointD clickPt, 
            View activeView,
            SktIDs pIDs, 
            SectorInfo sectorInfo, 
            Base srcCntr,
            Level destLevel,
            Result result,
            SktID destID )
        {
            // The fixup is rebuilt for each commit. Seeding it with the source container mapped to
            // the destination level makes objects parented to the container end up under the
            // level.
            _fixup.Clear();
            if (srcCntr != null)
                _fixup.AddFixup(srcCntr.ID, destLevel.ID);

            var click = clickPt;
            var cp = new PasteProcessor(this, activeView, click) {IsFromToolbarButtonPress = IsFromToolbarButtonPress };
            cp.Process(destDoc);
            // The incoming result is replaced by the processor's result.
            result = cp.PasteResult;

            // Destination IDs must be final before the room walls are fixed and the sectors are
            // updated.
            PasteFunc_UpdateIDs(destDoc, activeView, pIDs);

            if (_pasteInfo.PasteType == TypeID.Room ||
                _pasteInfo.PasteType == TypeID.Staircase ||
                _pasteInfo.PasteType == TypeID.Deck)
            {
                // Room-like pastes fix the destination level's walls using the merge list, whose
                // walls have just been remapped to destination objects.
                destLevel.FixWalls(_mergeInfo, false);
            }

            PasteFunc_Sectors(destDoc, clickPt, sectorInfo, destID);
            return result;
        }

        /// <summary>
        /// First remaps references inside the destination document, then rewrites the caller's pIDs
        /// so that the caller holds destination IDs. After that it re-runs wall merging against the
        /// destination level.
        /// </summary>
        private void PasteFunc_UpdateIDs( Document destDoc, View activeView, SktIDs pIDs)
        {
            destDoc.FixupIDs(_fixup);	// second pass fix-up!
            if (pIDs != null)
                _fixup.FixupIDs(pIDs);	// third pass fix-up! for pIDs

            var destLevelZ = activeView.LevelID;
            foreach (MergeInfo merge in _mergeInfo)
            {
                SktID modwallID = merge.modWall.ID;
                // Merge entries were recorded against source walls, so each wall ID is remapped
                // before the destination wall is looked up.
                _fixup.FixupID(ref modwallID);
                merge.modWall = destDoc.GetByID<Wall>( modwallID );
                merge.RemoveAllCandidates();
                merge.candContainerID = destLevelZ;
                var pcmc = new WallMergeCandidateProcessor(merge, null, true);
                // Walls are merged only when the candidate search on the destination level
                // succeeds.
                if (pcmc.Process(destDoc.GetByID<Level>( destLevelZ )) == ResultCodes.RC_OK)
                {
                    var pmp = new WallMergeProcessor( merge, null, null );
                    pmp.Process(destDoc);
                }
            }
        }

        /// <summary>
        /// For sector pastes, the pasted sector IDs are remapped and their attachment updated at
        /// the click point, and each sector's skylight roof wire hole is then refreshed. When
        /// sector information is supplied (from Move), the groups whose quantities changed are also
        /// recalculated.
        /// </summary>
        private void PasteFunc_Sectors(Document destDoc, PointD clickPt, SectorInfo sectorInfo, SktID destID)
        {
            if (_pasteInfo.PasteType == TypeID.Sector)
            {
                SktIDs ids = GetPasteObjIDs();
                Fixup.FixupIDs(ids);
                var pusa = new UpdateSectorAttachmentProcessor(ids, clickPt);
                pusa.Process(destDoc);

                foreach( var theSecSkID in ids )
                {
                    GetObjectByID<Sector>( theSecSkID )
                        ?.UpdateSkylightRoofWireHole();
                }
            }

            if (_pasteInfo.PasteType == TypeID.Sector && sectorInfo != null)
            {
                var objID = destID;
                var groups = new HashSet<Group>();
                // sectorIDs and roomIDs are paired by index, so roomIDs must hold at least as many
                // entries as sectorIDs.
                for (int i = 0, l = sectorInfo.sectorIDs.Count; i < l; i++)
                {
                    SktID secID = sectorInfo.sectorIDs[i];
                    Fixup.FixupID(ref secID);

                    SktID roomID = sectorInfo.roomIDs[i];
                    Fixup.FixupID(ref roomID);

                    var sector = _doc.GetByID<Sector>( secID );
                    // Only sectors whose containing group differs from their paired room add a
                    // group to recalculate.
                    if (sector != null && sector.ContainGroupID != roomID)
                    {
                        // objID starts as the destination level ID. It switches to the paired room
                        // when its parent is not that room, and the switch carries over to later
                        // pairs.
                        var parent = _doc.GetByID<Base>(objID).Parent;
                        if (parent.ID != roomID)
                        {
                            objID = roomID;
                        }
                        groups.Add(_doc.GetByID<Group>(objID));
                    }
                }
                // The HashSet keeps each group once, so shared groups are recalculated a single
                // time.
                Level.RecalculateQuanitiesPerGroup(_doc.Host, groups);
            }
        }

        /// <summary>
        /// Reuses the working document's ValidateInfo when it has one. Both flags are set again on
        /// every pass.
        /// </summary>
        private static ValidateInfo PasteFunc_Validations( Document fromDoc)
        {
            var pValInfo = fromDoc.GetValidateInfo();
            if( pValInfo == null )
            {
                pValInfo = new ValidateInfo();
                fromDoc.SetValidateInfo( pValInfo );
            }
            pValInfo.SetValidateFlags( ValidateInfo.VALIDATE_FLAGS.VAL_SKIP_ADJACENT_TEST );
            pValInfo.SetValidateFlags( ValidateInfo.VALIDATE_FLAGS.VAL_DO_WALL_INTERSECT_AT_END_TEST );

            return pValInfo;
        }

        /// <summary>
        /// Each step translates the working document, so later steps start from where earlier ones
        /// left it. Every step checks the paste type and view type it handles, and reflections or a
        /// held shift key skip all of them.
        /// </summary>
        private void PasteFunc_Snapping( Document destDoc, View activeView, Document fromDoc, SktID srcID, SktID destID )
        {
            // prevent snapping if we're doing a reflect or the shift key is held down
            if( ( !_reflectX && !_reflectY ) && _shiftKeyDown == false )
            {
                var visiLevels = activeView.GetVisibleLevels();

                SnapToWallSurface( fromDoc, srcID, activeView, visiLevels );
                SnapToLevelSnapLine( destDoc, fromDoc, srcID, activeView );
                SnapRoofsToWalls( fromDoc, srcID, visiLevels );
                SnapWallsToRoofs( fromDoc, srcID, visiLevels );
                SnapRoofsToRoofs( fromDoc, srcID, visiLevels );
                SnapToExteriorSurfaces( fromDoc, srcID, activeView, visiLevels );
                var setScale = activeView.Document;
                // The view's document is passed as the real document that the roll cut snapping
                // reads material groups from.
                SnapRollCutsToRollCuts( fromDoc, setScale );
            }
        }

        /// <summary>
        /// For rooms, decks and staircases, collects the walls the pasted room would merge with and
        /// copies the list into pValInfo. The merge candidate processor is given this Paste
        /// together with _destObjectID set to the active level.
        /// </summary>
        private void PasteFunc_Rooms( Document destDoc, View activeView, ValidateInfo pValInfo )
        {
            // Do merging for Room and Staircase and Deck
            if (_pasteInfo.PasteType == TypeID.Room || _pasteInfo.PasteType == TypeID.Deck || _pasteInfo.PasteType == TypeID.Staircase)
            {
                _destObjectID = activeView.LevelID;
                RemoveAllMergeInfo();

                // Before MergeCandidate with temporary pasted room, reset horiz Wrap
                // because we don't want self merging for temporary pasted room
                var isWrapOff = SktMath.IsFlagOn(_pasteFlags, (uint) PasteFlags.SKT_WALL_DO_HORIZ_WRAP);
                if (!SktMathExt.EQ0(_rotation))
                    SktMath.SetFlag(ref _pasteFlags, (uint) PasteFlags.SKT_WALL_DO_HORIZ_WRAP); // if we are rotating it, do not wrap
                // Without setting this flag, this creates double merge

                var pmcr = new WallMergeCandidateRoomPasteProcessor(this, activeView);
                pmcr.Process(destDoc);

                // reset the flag back
                if (isWrapOff)
                    SktMath.SetFlag(ref _pasteFlags, (uint) PasteFlags.SKT_WALL_DO_HORIZ_WRAP);
                else
                    SktMath.ClearFlag(ref _pasteFlags, (uint) PasteFlags.SKT_WALL_DO_HORIZ_WRAP);

                // save mergeInfo
                pValInfo.RemoveAllMergeInfo();
                pValInfo.RemoveMergeValidationInfo();
                // i holds the count and j the index, so the entries are copied in their original
                // order.
                for (int i = _mergeInfo.Count, j = 0; j < i; j++)
                {
                    var merge = _mergeInfo[j];
                    pValInfo.AddMergeInfo(merge);
                }
                pValInfo.AddMergeValidationInfo();

                ClearMeasurements();
            }
        }

        /// <summary>
        /// Returns null when either document is missing. A trial pass clones the source once and
        /// copies the destination preferences only at creation time. A committed pass copies the
        /// preferences onto the source on every call.
        /// </summary>
        private Document PasteFunc_SetFromDoc( Document destDoc)
        {
            if (_srcDoc == null || destDoc == null)
                return null;

            Document fromDoc;
            if (_trial)
            {
                if (_dispDoc == null)
                {
                    _dispDoc = _srcDoc.CloneKeepIDs<Document>();
                    var docPrefs = destDoc.DocPrefs;
                    _dispDoc.DocPrefs.Set(docPrefs);
                }
                fromDoc = _dispDoc;
            }
            else
            {
                fromDoc = _srcDoc;
                var docPrefs = destDoc.DocPrefs;
                fromDoc.DocPrefs.Set( docPrefs );
            }
            
            fromDoc.SetState((uint)DocumentStateFlagValues.SKT_STATE_NO_IMAGE);
            
            return fromDoc;
        }
        
        /// <summary>
        /// Certain types go through roof corruption check,
        /// and some roof items need their calcs fixed up.
        /// </summary>
        private void PasteFunc_Roofs( Document destDoc, View activeView, Base srcCntr, Level destLevel )
        {
            // Runs for room pastes whose source level has a custom roof attached, and for StdRoof2
            // and roof wire frame group pastes.
            if (HasAttachedRoof(srcCntr) || 
                _pasteInfo.PasteType == TypeID.StdRoof2 ||
                _pasteInfo.PasteType == TypeID.RoofWireFrameGroup)
            {
                if (!_trial)
                {
                    // Only a new paste gets fresh roof face IDs. The paste IDs are first remapped
                    // to destination IDs, and the face ID changes are then used to rewrite line
                    // item calculations.
                    if (!IsMove)
                    {
                        var roofIDs = GetPasteObjIDs();
                        _fixup.FixupIDs(roofIDs);

                        var faceIDFixup = new Fixup<SktFaceID>();
                        var p5 = new UniquifyRoofFaceProcessor(roofIDs, faceIDFixup);
                        p5.Process(destDoc);

                        //this is just stretching, not moving
                        FixupRoofFaceItemCalcs(destLevel, roofIDs, faceIDFixup);
                    }

                    if (activeView.IsDisplayFlagOn((uint) DisplayFlags.SKT_DISPLAY_ROOFSCROLLBOX_ON))
                    {
                        PasteFunc_UpdateRoofAnnotation( destLevel );
                    }
                }
            }
        }

        /// <summary>
        /// After a paste with nav display ROOFSCROLLBOX 'Roof Annotation' on,
        /// we should add a Roof Annotation to the level, and make its text reflect to the roof in it
        /// </summary>
        private static void PasteFunc_UpdateRoofAnnotation( Level destLevel )
        {
            foreach( var annot in destLevel.ChildrenOfType<Lbl>() )
            {
                if( annot.IsRoofAnnotation )
                    destLevel.DeleteChild(annot);
            }

            var pos = destLevel.GetRoofAnnotationPosition();
            var annotate = destLevel.AddChildObject<Lbl>(TypeID.Lbl);
            annotate.Position = pos;

            annotate.IsRoofAnnotation = true; // don't delete this, if annotation becomes editable, can't set anno.type = custom
            annotate.IsVisible = true;

            string labelMsg;
            RoofAnnotation.DoRoofAnnotation( destLevel, false, out labelMsg );
        }

        /// <summary>
        /// Whether there's a non-preset custom roof attached that the items will recalculate from
        /// </summary>
        private bool HasAttachedRoof(Base srcCntr)
        {
            if( _pasteInfo.PasteType == TypeID.Room && !_trial && srcCntr != null)
            {
                foreach (var r in srcCntr.GetLevel().GetRooms(false))//may not have to do all the rooms, but could
                {
                    if (r.CustomRoofAttached.IsValid())
                        return true;
                }
            }

            return false;
        }


        /// <summary>
        /// For each top-level roof group among roofIDs, it rewrites the calculations of the group's
        /// linked line items so that roof face variables name the new face IDs. Only items whose
        /// text actually changes are simplified and written back.
        /// </summary>
        public void FixupRoofFaceItemCalcs( Level destLevel, SktIDs roofIDs,
                                            Fixup<SktFaceID> faceIDFixup )
        {
            var set = destLevel.GetByIDs<Base>( roofIDs );

            foreach( var b in set )
            {
                if( b.IsA( TypeID.StdRoof2 ) ||
                    b.IsA( TypeID.RoofWireFrameGroup ) ||
                    b.IsA( TypeID.RoofWireFace ) )
                {
                    var group = b as Group;

                    // Sub-groups and objects that are not groups are skipped, so only top-level
                    // roof groups have their items rewritten.
                    if( group == null || group.IsSubGroup() )
                        continue;

                    var host = Host;
                    var itemList = new List<ISketchTransferItemDoc>();
                    host.GetLinItems(group.GrpID, itemList, false);
                    // The flag stays set for the whole item loop of this group and is cleared
                    // after it.
                    host.ItemModificationInProgress = true;
                    var exp = new ExpressionEvaluator();
                    group.GetGroup().GetVariableRules( exp );

                    foreach( var item in itemList )
                    {
                        // Variable rules are expanded first, so face variables hidden inside rules
                        // become visible to the tokenizer.
                        var calc = exp.Expand( item.Calc );
                        var newCalc = "";
                        var tokenizer = new Tokenizer( calc );
                        var token = tokenizer.GetNext();
                        var hit = false;

                        // Every token's text is appended unchanged except face identifiers whose
                        // old face ID is in faceIDFixup, so the rebuilt string differs only in
                        // those names.
                        while( token != Tokenizer.TOKEN.TK_END )
                        {
                            var field = tokenizer.TokenAsStr;

                            if( token == Tokenizer.TOKEN.TK_IDENTIFIER )
                            {
                                SktFaceID vFaceID;
                                string faceInfo;
                                if( StdRoof2.GetFaceIDFromVar( field, out vFaceID, out faceInfo ) )
                                {
                                    if( faceIDFixup.Contains( vFaceID ) )
                                    {
                                        faceIDFixup.FixupID( ref vFaceID );
                                        field = vFaceID.ToFaceName() + faceInfo;
                                        hit = true;
                                    }
                                }
                            }
                            newCalc += field;
                            token = tokenizer.GetNext();
                        }

                        // Items with no remapped face are left untouched, which avoids rewriting
                        // calculations that did not change.
                        if( hit )
                        {
                            newCalc = exp.Simplify( newCalc );
                            item.Calc = newCalc;
                            host.ModifyLineItemCalc(item);
                        }
                    }
                    host.ItemModificationInProgress = false;
                }
            }
        }

        /// <summary>
        /// Sets the move flag for the duration of the call, which changes validation and skips roof
        /// face renumbering and test square deletion. Sector information is built only when both
        /// lists are given, and their entries correspond by index.
        /// </summary>
        public Result Move( Document destDoc, PointD clickPt, View activeView, bool trial,
                            SktIDs pIDs, SktIDs pSectors, SktIDs pRooms)
        {
            _moveFlag = true;
            UpdateShapeFlag = false;

            Result result;
            if( pSectors != null && pRooms != null ) // if this is sector, Sector expects Vector of Sector IDs and correspoinding Room IDs
            {
                var sectorInfo = new SectorInfo();

                sectorInfo.sectorIDs = pSectors;
                sectorInfo.roomIDs = pRooms;

                result = PasteFunc( destDoc, clickPt, activeView, trial, pIDs, sectorInfo );
            }
            else    // this is not sector object, sectorInfo is meaningless object
            {
                result = PasteFunc( destDoc, clickPt, activeView, trial, pIDs, null );
            }

            // Cleared afterwards, so IsMove is true only during this call.
            _moveFlag = false;
            return result;
        }

        /// <summary>
        /// centerPt is not read. The reflection is applied about the anchor in TransformDoc on the
        /// next pass.
        /// </summary>
        public void ReflectX( PointD centerPt )
        {
            _reflectX = true;
            _reflectY = false;
        }

        public void ReflectY( PointD centerPt )
        {
            _reflectY = true;
            _reflectX = false;
        }
        public void Rotate( Angle.Turn amount, PointD centerPt )
        {
            Rotate( amount, centerPt, false );
        }
        /// <summary>
        /// Ref points and covering cut types ignore rotation. For other types the step is added to
        /// the accumulated angle, its sign is recorded, and recalcBounds replaces any earlier
        /// auto-anchor setting. For example, 90 followed by -30 leaves 60 with _negRotation true.
        /// </summary>
        public void Rotate( Angle.Turn amount, PointD centerPt, bool recalcBounds)
        {
            var typepasa = GetPasteObjType();
            if( typepasa == TypeID.RefPoint ||
                typepasa == TypeID.CoveringCutSketchObject ||
                typepasa == TypeID.CoveringCutPolyInRoomDoodad ||
                typepasa == TypeID.CoveringCutPolyOnRollDoodad )
            {
                return;
            }

            double changeInRotation = amount.Degrees;
            _negRotation = SktMathExt.LT0(changeInRotation);
            _rotation += changeInRotation;
            _rotation = Angle.KeepInRange( _rotation );
            _autoAnchor = recalcBounds;
        }
        /// <summary>
        /// Loads _pasteInfo on first use. Without a source document or paste info it returns
        /// TypeID.None.
        /// </summary>
        public TypeID GetPasteObjType()
        {
            if( _pasteInfo == null && _srcDoc != null )
                _pasteInfo = _srcDoc.GetPasteInfo();

            if (_pasteInfo != null)
                return _pasteInfo.PasteType;

            return TypeID.None;
        }

        /// <summary>
        /// Same lazy load as GetPasteObjType. Without paste info it returns SktID.None.
        /// </summary>
        public SktID GetContainerID()
        {
            if( _pasteInfo == null && _srcDoc != null )
                _pasteInfo = _srcDoc.GetPasteInfo();

            if (_pasteInfo != null)
                return _pasteInfo.ContainerID;

            return SktID.None;
        }
        /// <summary>
        /// Returns source document IDs, so callers that need destination objects remap them through
        /// _fixup. Room-derived types other than Sector are searched as Room, and sectors found in
        /// that search are excluded.
        /// </summary>
        public SktIDs GetPasteObjIDs()
        {
            var idVec = new SktIDs();

            var pasObjType = GetPasteObjType();

            // sector is a shape, so we have to get the sectors, but not the surrounding walls
            // also sector is a room
            if( Base.IsTypeDerivedFrom( pasObjType, TypeID.Room ) && pasObjType != TypeID.Sector )
                pasObjType = TypeID.Room;

            if( pasObjType != TypeID.None && _srcDoc != null )
            {
                var objectVector = _srcDoc.AllRecursiveOfTypes<Base>(new TypeIDs(new[] {pasObjType}), true);
                foreach( var foundObj in objectVector )
                {
                    if( pasObjType == TypeID.Room && foundObj.SketchType == TypeID.Sector )
                        continue; // sector paste is not handled here
                    idVec.Add(foundObj.ID);
                }
            }

            return idVec;
        }

        /// <summary>
        /// Uses the same type mapping as GetPasteObjIDs. It returns null when the type is None or
        /// there is no source document.
        /// </summary>
        public Base GetFirstPasteObj()
        {
            var pasObjType = GetPasteObjType();

            if( Base.IsTypeDerivedFrom( pasObjType, TypeID.Room ) && pasObjType != TypeID.Sector )
                pasObjType = TypeID.Room;

            if( pasObjType != TypeID.None && _srcDoc != null )
                return _srcDoc.GetFirstChildOfTypes<Base>(new TypeIDs(new[] {pasObjType}));

            return null;
        }

        public void GetAllMeasurements()
        {
            GetAllMeasurements( false );
        }

        /// <summary>
        /// Creates the display clone if needed, without copying preferences. It gathers
        /// measurements only when reset is true or none are held, reading them from the container
        /// object in the display clone with every flag bit set. It then snapshots the result as the
        /// originals.
        /// </summary>
        public void GetAllMeasurements(bool reset)
        {
            // create disp doc first
            if (_dispDoc == null && _srcDoc != null)
            {
                _dispDoc = _srcDoc.CloneKeepIDs<Document>();
            }

            if (reset || _measurements.Count == 0)
            {
                if (_dispDoc != null)
                {
                    _origMeasurements.Clear();
                    _measurements.Clear();

                    var pObj = _dispDoc.GetByID<Base>( _pasteInfo.ContainerID );
                    if( pObj != null )
                    {
                        pObj.GetMeasurements( _measurements, uint.MaxValue, false );
                        _measurements.StandardInit();

                        _origMeasurements.CopyFrom( _measurements );
                    }
                }
            }
        }

        /// <summary>
        /// Draws the display clone through the view-specific display call, with measurements
        /// gathered first. The DRAW_SET_UNREAD flag is cleared again afterwards, and the method
        /// returns false on every path.
        /// </summary>
        public bool DisplayTemp(DisplayParams dp)
        {
            // create disp doc first, check null in I/O
            if (_dispDoc == null)
            {
                if (_srcDoc == null)
                    return false;
                _dispDoc = _srcDoc.CloneKeepIDs<Document>();
            }

            // display temp paste with measurements
            GetAllMeasurements();

            // draw all measurent lines
            SktMath.SetFlag(ref dp.dispFlags, DisplayFlags.DRAW_SET_UNREAD );

            switch( dp.view.Type )
            {
                case View.ViewType.Elevation:
                    _dispDoc.ElevationDisplay( dp );
                    break;
                case View.ViewType.Camera:
                {
                    // Camera views draw the paste as a ghost, and the flag's earlier state is
                    // restored after drawing.
                    var oldStateGhosts = dp.view.IsDisplayFlagOn( (uint)DisplayFlags.SKT_DISPLAY_CAMERA_GHOST );
                    dp.view.SetDisplayFlag( (uint)DisplayFlags.SKT_DISPLAY_CAMERA_GHOST, true );
                    _dispDoc.CameraDisplay( dp );
                    dp.view.SetDisplayFlag( (uint)DisplayFlags.SKT_DISPLAY_CAMERA_GHOST, oldStateGhosts );
                    break;
                }
                default:
                    _dispDoc.PlanDisplay( dp );
                    break;
            }

            // restore the flag
            dp.dispFlags &= ~( DisplayFlags.DRAW_SET_UNREAD );

            return false;
        }

        public void RemoveAllMergeInfo()
        {
            _mergeInfo.Clear();
        }

        /// <summary>
        /// Treats the first paste ID as a StdRoof2 in the source document and cycles its roof type.
        /// It returns None when that object is not a StdRoof2, and it needs at least one paste ID.
        /// </summary>
        public RoofType CycleOptions()
        {
            var groupIDs = GetPasteObjIDs();
            var roof = _srcDoc.GetByID<StdRoof2>( groupIDs[0] );

            if( roof != null )
                return roof.CycleRoofType();

            return RoofType.None;
        }

        /// <summary>
        /// Only for ref point and sector pastes in non-elevation views. Each dimensioned object is
        /// tested against surface 0 and, except on roof walls, surface 1 of every visible wall base
        /// other than sector walls. Each successful snap moves the whole working document, and the
        /// transform is then reset for the next test.
        /// </summary>
        private void SnapToWallSurface(Document fromDoc, SktID srcID, View activeView, IEnumerable<Level> visibleLevels)
        {
            // do wall surface snapping if with ref point only
            if (activeView.Type == View.ViewType.Elevation)
                return;

            if( _pasteInfo.PasteType != TypeID.RefPoint && _pasteInfo.PasteType != TypeID.Sector )
                return;

            var level = fromDoc.GetByID<Level>( srcID );
            if( level == null )
                return;

            // get dimensioneds to be transformed
            TypeIDs typesOfInterest = new TypeIDs( TypeID.ObjectBuilder, TypeID.RefPoint, TypeID.Sector );
            var objDims = new Dimensioneds( level.AllRecursiveOfTypes<Dimensioned>( typesOfInterest, true ) );

            var objSize = objDims.Count;
            if (objSize == 0)
                return;

            var transform = new Transform();
            foreach (var lev in visibleLevels)
            {
                var walls = lev.GetAllWallBases();
                foreach (var w in walls)// 2D walls
                {
                    if (w.IsA(TypeID.SectorWall))
                        continue;

                    var pSurf0 = w.GetSurface(0);
                    WallSurface pSurf1 = !w.IsA(TypeID.RoofWall) ? w.GetSurface(1) : null;

                    for (int i = 0; i < objSize; i++)
                    {
                        var pDim = objDims[i];
                        // do snapping
                        if ((pSurf0 != null && pDim.SnapToWallSurface(pSurf0, transform, false))
                            || (pSurf1 != null && pDim.SnapToWallSurface(pSurf1, transform, false)))
                        {
                            fromDoc.Transform(transform, fromDoc);
                            transform.Identity();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snaps room-like and roof pastes to exterior surface extents. The pasted outlines (the
        /// exterior polygons of rooms and their sub-groups, and the under-structure polygons of
        /// roofs) are offered to the cached snap data, and the best vector found translates the
        /// working document and the measurements.
        /// </summary>
        private void SnapToExteriorSurfaces( Document pSrcDoc, SktID srcID, View activeView, IEnumerable<Level> visibleLevels )
        {
            // do not do snapping with elevation view
            if( activeView.Type == View.ViewType.Elevation )
                return;

            var pasteObjType = _pasteInfo.PasteType;
            var snappableTypes = new TypeIDs(TypeID.Room, TypeID.Staircase, TypeID.Sector, TypeID.Deck, TypeID.StdRoof2);
            if (!snappableTypes.Contains( pasteObjType))
                return;

            // set snapping options only once
            if (_snapData == null)
            {
                // These options and the extracted surfaces are fixed at the first snap. Grid
                // snapping is set up only if the document's grid preference is on at that moment.
                _snapData = new Snapping.SnappingData
                {
                    EpsilonSamePoint                    = .001,
                    EpsilonParallelAngleInDegrees       = 1,//1degree
                    EpsilonSnappingDistance             = 1016,
                    GetLines                            = true, // gets all lines in a certain dist based on pen position
                    GetPlanes                           = false,
                    SnapToExteriorSurfaceExtents        = true,
                    SnapToExteriorSurfaceFinalPolys     = false, // snaps to final pol4 of exterior surface e.g. will rescale a room to be into a porch
                    SnapToAerialSketchProjectedLines    = false,
                    SnapToIntersections                 = true,
                    FilterOutZData                      = true, // flattens the data
                    FilterHeightFlag                    = false,
                    FilterHeightMinZ                    = 0,
                    FilterHeightZMax                    = 0,
                    UseSnapLinesEquations2D             = false
                };
                _snapData.FeedbackDisplayHeightOffset = _snapData.FilterHeightMinZ;

                // Get Data
                var snapData = new ExteriorSurfaceSnappables();
                snapData.ExtractOneType( visibleLevels.ToList(), null, TypeID.ExteriorSurface );

                _snapData.AddSnapDataSourceReference( snapData, null );
                _snapData.ApplyFilters();
                if ( _doc.DocPrefs.SnapGrid )
                    _snapData.InitGridSnapping2D( _doc.DocPrefs.SnapGridSize );

                _snapData.RemoveDuplicates();
            }

            if (!_snapData.AnySnapRecords())
                return;
            var level = pSrcDoc.GetByID<Level>(srcID);
            if (level == null)
                return;

            var children = level.ChildrenOfTypes<Base>(snappableTypes);

            var setToSnap = new Polygons();
            foreach( var ch in children )
            {
                switch( ch.SketchType )
                {
                    case TypeID.Room:
                    case TypeID.Staircase:
                    case TypeID.Sector:
                    case TypeID.Deck:
                    {
                        if( ch is Room room )
                        {
                            var pPoly = new Polygon();
                            level.GetRoomExteriorPolygon( room.ID, null, pPoly );
                            setToSnap.Add( pPoly );

                            var groups = new Groups();
                            room.GetSubGroups( groups );
                            foreach( var sg in groups )
                            {
                                pPoly = new Polygon();
                                level.GetRoomExteriorPolygon( sg.ID, null, pPoly );
                                setToSnap.Add( pPoly );
                            }
                        }
                    }                    
                        break;
                    case TypeID.StdRoof2:
                    {
                        // do no snap roof's sub group(sector and roof face)
                        if( ch is StdRoof2 pRoof )
                        {
                            var pPoly = new Polygon();
                            pRoof.CalcUnderStructPoly( pPoly );
                            setToSnap.Add( pPoly );
                        }
                    }
                        break;
                }
            }

            if( setToSnap.Count == 0 )
                return;
            PointD snapVec;
            var success = _snapData.UpdateSnapOptions(PointD.Origin, setToSnap, Snapping.SnappingData.DataInterpretation.AsPoints)
                                    .GetBestSnapOptionsVector(out snapVec );
            if (success)
            {
                // transform pasted objects with snap vector
                var transform = new Transform();
                transform.Translate(snapVec);

                var fromDoc = pSrcDoc.CloneKeepIDs<Document>();
                pSrcDoc.Transform(transform, fromDoc);
                TransformMeasurements( transform );
            }
        }

        /// <summary>
        /// Snaps room-like and roof pastes to the destination's snap lines, using a threshold of
        /// three times the view's selection distance. Each pasted group's polygon (the room centre
        /// polygon or the roof footprint) is tested against every snap line, and each match moves
        /// both the document and the polygon, so later lines test the moved position.
        /// </summary>
        private void SnapToLevelSnapLine(Document destDoc, Document pSrcDoc, SktID srcID, View activeView)
        {
            // only implement for certain paste types
            var pasteObjType = _pasteInfo.PasteType;
            if (pasteObjType != TypeID.Room && pasteObjType != TypeID.Staircase && pasteObjType != TypeID.Sector &&
                pasteObjType != TypeID.Deck && pasteObjType != TypeID.StdRoof2)
                return;

            var dummyRenderEngine = new DummyRenderEngine();
            // The snap lines are computed through display code, so they are obtained through
            // display parameters backed by a render engine that draws nothing.
            var dp = new DisplayParams(0, activeView, dummyRenderEngine);
            var snapLines = new LineSegs();
            var dist = activeView.GetSelectionDistance() * 3;

            // get snapline objects
            var snapLineObjects = destDoc.GetSnapLines();
            foreach (SnapLine ci in snapLineObjects)
            {
                LineSeg pLine1n, pLine2n;
                ci.GetDisplayLines(dp, out pLine1n, out pLine2n);
                if (!pLine1n.IsZeroLength()) snapLines.Add(pLine1n);
                if (!pLine2n.IsZeroLength()) snapLines.Add(pLine2n);
            }

            if (snapLines.Count == 0)
                return;

            var pasteObjLevel = pSrcDoc.GetByID<Level>(srcID);
            var pasteObjGroups = pasteObjLevel.ChildrenOfType<Group>();

            foreach (var pGroup in pasteObjGroups)
            {
                var pPoly = new Polygon();
                switch(pGroup.SketchType)
                {
                    case TypeID.Room:
                    case TypeID.Staircase:
                    case TypeID.Sector:
                    case TypeID.Deck:
                    {
                            var pRoom = (Room)pGroup;
                            pasteObjLevel.GetRoomCenterPolygon( pRoom.ID, null, pPoly );
                    }                    
                        break;
                    case TypeID.StdRoof2:
                    {
                            pPoly = ((StdRoof2)pGroup).GetFPPoly();
                    }
                        break;
                }
                
                if (pPoly.Count > 0)
                {
                    // compute transform vector
                    foreach (var pSeg in snapLines)
                    {
                        var snapVec = PointD.Origin;
                        var isSnapped = false;
                        var snapSegVec = pSeg.GetVector();

                        for (int i = 0, l = pPoly.Count; i < l; i++)
                        {
                            var pt = pPoly[i];
                            var normal = pPoly.GetSideVector( i ).RotateXYMinus90();

                            // A zero dot product with the side's normal means the side runs
                            // parallel to the snap line. Only the first such vertex within range
                            // is used for each line.
                            if( SktMathExt.EQ0( snapSegVec.DotProduct( normal ) ) && pSeg.DistanceXY(pt) < dist)
                            {
                                var pErgeSnap = pSeg.SnapPointXY( pt, 1e-06 );
                                snapVec = PointD.ScaledVector(pt, pErgeSnap, pSeg.DistanceXY(pt));
                                isSnapped = true;
                                break;
                            }
                        }

                        // transform pasted objects with snap vector
                        if (isSnapped)
                        {
                            var transform = new Transform();
                            transform.Translate( snapVec );

                            var tf = pSrcDoc.CloneKeepIDs<Document>();
                            pSrcDoc.Transform(transform, tf);

                            pPoly.Transform( transform );
                            //measurement
                            TransformMeasurements( transform );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snaps StdRoof2 pastes to the outer surface lines of exterior room and staircase walls.
        /// The range is the document's merge snap distance, so with merge snap off the range is 0
        /// and no vertex can qualify.
        /// </summary>
        private void SnapRoofsToWalls(Document pSrcDoc, SktID srcID, IEnumerable<Level> visibleLevels)
        {
            if( _pasteInfo.PasteType != TypeID.StdRoof2 )
                return;

            var pasteObjLevel = pSrcDoc.GetByID<Level>(srcID);

            if (pasteObjLevel?.GetFirstChildOfType<Roof2>() == null )
                return;

            var snapLines = new LineSegs();

            double dist = 0.0;
            if (_doc.DocPrefs.MergeSnap)
                dist = _doc.DocPrefs.MergeSnapDist;

            var types = new TypeIDs(TypeID.Room, TypeID.Staircase);
            foreach (var lev in visibleLevels)
            {
                foreach (var rm in lev.ChildrenOfExactTypes<Room>( types ) )
                {
                    var ptrWalls = rm.GetWalls();
                    foreach (var w in ptrWalls)
                    {
                        int thickness;
                        if (!w.IsExterior(out thickness))
                            continue;
                        var pWallLine = w.GetSurfaceLine(thickness);
                        snapLines.Add(pWallLine);
                    }
                }
            }
            
            if (snapLines.Count == 0)
                return;
            
            // computing snap vector
            foreach (var pas in pasteObjLevel.GetStdRoof2s() )
            {
                var pPoly = new Polygon();
                if( pas.IsA(TypeID.StdRoof2))
                    ((StdRoof2)pas).CalcUnderStructPoly(pPoly);

                foreach (var pSeg in snapLines)
                {
                    var snapVec = PointD.Origin;
                    bool isSnapped = false;
                    var snapSegVec = pSeg.GetVector();
                    for (int i = 0, l = pPoly.Count; i < l; i++)
                    {
                        var pt = pPoly[i];
                        var normal = pPoly.GetSideVector(i);
                        normal = normal.RotateXYMinus90();

                        // check right angle
                        if( SktMathExt.EQ0( snapSegVec.DotProduct( normal ) )
                            && pSeg.DistanceXY(pt) < dist)
                        {
                            var endPt = pPoly.CircGetPoint(i + 1);
                            var useEnd = new PointD();
                            var pErgeSnap = new PointD();
                            bool oppSides;
                            double dist0;
                            // A vertex qualifies when the side's overshoot beyond the wall line is
                            // within range, or when the side's ends lie on opposite sides of the
                            // line's start.
                            if ((dist0 = GetDist(pSeg, pt, endPt, out useEnd, out pErgeSnap, out oppSides)) < dist || oppSides)
                            {
                                snapVec = PointD.ScaledVectorXY( useEnd, pErgeSnap, pSeg.DistanceXY(useEnd));
                                isSnapped = true;
                                break;
                            }
                        }
                    }

                    // transform pasted objects with snap vector
                    if (isSnapped)
                    {
                        var transform = new Transform();
                        transform.Translate(snapVec);

                        pSrcDoc.Transform(transform);

                        pPoly.Transform( transform );
                        //measurement
                        TransformMeasurements( transform );
                    }
                }
            }
        }

        /// <summary>
        /// Projects both side ends onto the line as parameters, where 0 is P0 and 1 is P1, and uses
        /// the end nearer the middle. Its distance is 0 inside the segment and the distance to the
        /// nearer segment end otherwise. For example, t values of -0.2 and 0.3 give oppSides true,
        /// use end1 and return 0.
        /// </summary>
        private static double GetDist(
            LineSeg pLine, PointD end0, PointD end1, out PointD useEnd, out PointD snapPt, out bool oppSides)
        {
            var ratio0 = pLine.SnapTXY(end0);
            var ratio1 = pLine.SnapTXY(end1);
            oppSides = ratio0 * ratio1 < 0;
            var d1 = Math.Abs(0.5 - ratio0);
            var d2 = Math.Abs(0.5 - ratio1);
            if (d2 < d1)
            {
                ratio0 = ratio1;
                useEnd = end1;
            }
            else
                useEnd = end0;

            snapPt = pLine.GetPointByT( ratio0 );
            var dist = 0.0;
            if (ratio0 < 0.0)
            {
                var pt3 = pLine.P0;
                dist = snapPt.Distance2D(pt3);
            }
            else if (ratio0 > 1.0)
            {
                var pt3 = pLine.P1;
                dist = snapPt.Distance2D(pt3);
            }
            return dist;
        }

        /// <summary>
        /// Snaps each pasted roof footprint to the footprints of visible roofs. The side list is
        /// built before any move, and each found vector is applied negated.
        /// </summary>
        private void SnapRoofsToRoofs(Document pSrcDoc, SktID srcID, IEnumerable<Level> visibleLevels)
        {
            // for certain types
            if (_pasteInfo.PasteType != TypeID.StdRoof2)
                return;

            var pasteObjLevel = pSrcDoc.GetByID<Level>(srcID);
            if (pasteObjLevel == null)
                return;

            var pasteObjGroups = pasteObjLevel.GetStdRoof2s();
            foreach (var pas in pasteObjGroups)
            {
                var pPoly = pas.GetFPPoly();
                // take segments of selected object
                var setSegmentsToSnap = pPoly.GetSides();
                
                foreach (Level lev in visibleLevels)
                {
                    foreach (var pro in lev.GetStdRoof2s() )
                    {
                        //snap with all object exist(wall, room, roof)
                        var pPoly2 = pro.GetFPPoly();
                        var pVec = GetTransformVec(setSegmentsToSnap, pPoly2);

                        // if stable offset,  transform pasted vector
                        if (!pVec.IsZero() )
                        {
                            var transform = new Transform();
                            transform.Translate(-pVec);

                            pSrcDoc.Transform(transform);

                            pPoly.Transform( transform );
                            //measurement
                            TransformMeasurements( transform );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snaps pasted rooms and staircases to the sides of visible roofs' under-structure
        /// polygons. Decks produce an empty polygon and are skipped, and each found vector is
        /// applied unnegated.
        /// </summary>
        private void SnapWallsToRoofs(Document pSrcDoc, SktID srcID, IEnumerable<Level> visibleLevels)
        {
            // for certain types
            var pasteObjType = _pasteInfo.PasteType;
            switch (pasteObjType)
            {
                case TypeID.Room:
                case TypeID.Staircase:
                    {
                        var setToSnap = new LineSegs();
                        foreach (var lev in visibleLevels)
                        {
                            foreach (var rr in lev.GetStdRoof2s() )
                            {
                                var pPoly3 = new Polygon();
                                rr.CalcUnderStructPoly(pPoly3);
                                setToSnap.AddRange(pPoly3.GetSides());
                            }
                        }

                        if (setToSnap.Count == 0)
                            return;

                        var pasteObjLevel = pSrcDoc.GetByID<Level>(srcID);
                        if (pasteObjLevel == null)
                            return;

                        var pasteObjGroups = pasteObjLevel.GetRooms( false );
                        foreach (var pas in pasteObjGroups)
                        {
                            var pPoly2 = new Polygon();

                            switch (pas.SketchType)
                            {
                                case TypeID.Room:
                                case TypeID.Staircase:
                                    {
                                        pPoly2 = pas.GetRoomPolygon(true, false);
                                        break;
                                    }
                                case TypeID.Deck:
                                    {
                                        break;
                                    }
                            }


                            if (pPoly2.Count > 0)
                            {
                                // compute snap vector
                                var pVec = GetTransformVec(setToSnap, pPoly2);

                                // if stable offset,  transform pasted vector
                                if (!pVec.IsZero())
                                {
                                    var transform = new Transform();
                                    transform.Translate(pVec);

                                    pSrcDoc.Transform(transform, pSrcDoc);

                                    pPoly2.Transform(transform);
                                    //measurement
                                    TransformMeasurements( transform );
                                }
                            }
                        }
                    break;
                    }
            }
        }

        /// <summary>
        /// Named by 289's MoveOp, which calls it after moving a covering cut: every material group
        /// of the document is initialised again from its cuts, which also regenerates its roll
        /// outline (MaterialGroupSketchObject.Initialize), so the roll follows the moved cut.
        /// </summary>
        public void UpdateRollAfterPaste()
        {
            foreach (MaterialGroupSketchObject mgso in _doc.GetMaterialGroupSketchObjects())
                mgso.Initialize(true, false, out _);
        }

        /// <summary>
        /// Applies only in manual flooring cuts mode to covering cut pastes. It snaps the pasted
        /// cut and hole polygons to the first material group's fill and roll cuts, their holes, the
        /// group outline, and horizontal lines at the roll's top (y = 0) and bottom (y = minus the
        /// material width).
        /// </summary>
        private void SnapRollCutsToRollCuts(Document pTmpDoc, Document pRealDoc)
        {
            var pasteObjType = _pasteInfo.PasteType;
            if (!pTmpDoc.ManualFlooringCutsMode || pasteObjType != TypeID.CoveringCutSketchObject)
                return;

            // Get only one material group, there is an assertion in rendering, only one material group...
            var first = pRealDoc.GetMaterialGroupSketchObjects().FirstOrDefault();
            if (first == null)
                return;

            var segsToSnap = new LineSegs();
            foreach (var co in first.GetCoveringCutSketchObjects())
            {
                var cut = co.Cut;
                if (cut == null)
                    continue;

                var type = cut.Type;
                if (type != CoveringCut.CutType.Fill && type != CoveringCut.CutType.Roll)
                    continue;

                var cutPolyOnRoll = cut.PolyOnRoll();
                segsToSnap.AddRange(cutPolyOnRoll.GetSides());

                var polyOnRollChild = co.GetFirstChildOfType<CoveringCutPolyOnRollDoodad>();
                if (polyOnRollChild?.Holes != null)
                {
                    foreach (var hole in polyOnRollChild.Holes)
                    {
                        var holePoly = hole.Cut.PolyOnRoll();
                        segsToSnap.AddRange(holePoly.GetSides());
                    }
                }
            }

            // Place to snap (Left Edge Of Roll, Top Edge Of Roll).
            var baseGroupPoly = first.Poly;
            segsToSnap.AddRange(baseGroupPoly.GetSides());
            var leftTop = PointD.Origin;
            var rightTop = new PointD(PointD.Max.X, 0, 0);

            // Make leftEdge & rightEdge 
            segsToSnap.Add(new LineSeg(leftTop, rightTop));
            var materialWidth = first.Group.GetMaterialWidth();
            var leftBottom = new PointD(0, -materialWidth, 0);
            var rightBottom = new PointD(PointD.Max.X, -materialWidth, 0);
            segsToSnap.Add(new LineSeg(leftBottom, rightBottom));

            // Compute pasted polygons
            var pasteCutSecs = pTmpDoc.GetAllCoveringCutSketchObjects();
            var pastePolys = new Polygons();
            foreach (var c in pasteCutSecs)
            {
                if (c.Cut != null)
                {
                    var pc = c.Cut.PolyOnRoll();
                    pastePolys.Add(pc);
                    var cutPolyOnRollChild = c.GetFirstChildOfType<CoveringCutPolyOnRollDoodad>();
                    var holes = cutPolyOnRollChild?.Holes;
                    if (holes != null)
                    {
                        holes.ForEach(hole => pastePolys.Add(hole.Cut.PolyOnRoll()));
                    }
                }
            }

            // Snap on both direction allowed. and check & snap to the left, top
            var snapVec = GetBiDirectionalSnapVec(segsToSnap, pastePolys, 762);

            // Transform polygons
            if (!snapVec.IsZero())
            {
                var transform = new Transform();
                transform.Translate(snapVec);
                pTmpDoc.Transform(transform);
            }
        }

        /// <summary>
        /// Returns the smallest X shift and the smallest Y shift, chosen separately, that bring a
        /// pasted vertex onto an end of a snap line. For example, candidates (3, -50) and (-2, 900)
        /// with a snap distance of 762 give (-2, -50) at first, and the 900 is never kept.
        /// </summary>
        Sketch.Sys.PointD GetBiDirectionalSnapVec(LineSegs snapToLines, Sketch.Sys.Polygons polys, double snapDist)
        {
            if (snapToLines == null || polys == null || snapToLines.Count == 0 || polys.Count == 0)
                return PointD.Origin;

            // Snapping Scenario
            // 1. Calculate vector : (find one adjustment vector IF ANY OF THE EDGES compared are within snapDist)
            //  . Check for overlap between [p0, p1] and [e0, e1] in X and Y?(What if they are overlapping in X direction, but not in Y)
            //	. Check for end point sides for each of edge
            //	. (If p0 -> e0 or p1 -> e0)					=> adjustment vector = (e0 - p0) or (e0 - p1)
            //	. (If p0 -> e1 or p1 -> e1)					=> adjustment vector = (e1 - p0) or (e1 - p1)
            // 2. Keep the smallest adjustment in X and in Y separately.
            //
            // p0, p1 for snapToLines[i]
            // e0, e1 for polys[i].GetSides()

            double closestXDist = double.MaxValue;
            double closestYDist = double.MaxValue;

            foreach (var polyA in polys)
            {
                for (var j = 0; j < polyA.Count; ++j)
                {
                    Sketch.Sys.PointD pointOfPolyA = polyA[j];

                    //default value = closest Edge in polyA
                    var edgeFromPolyA = polyA.GetSide(j);

                    for (int i = 0; i < snapToLines.Count; i++)
                    {
                        Sketch.Sys.PointD poi, ergeSnap;
                        LineSeg polyLine = snapToLines[i];
                        Sketch.Sys.PointD polyLineV0 = polyLine.P0;
                        Sketch.Sys.PointD polyLineV1 = polyLine.P1;

                        var vecP0 = polyLineV0 - pointOfPolyA;
                        var vecP1 = polyLineV1 - pointOfPolyA;

                        // Check for overlap between test vector and 
                        var lenX = polyLine.SnapPointXY(pointOfPolyA, out poi, 1e-06);
                        var vecA0 = poi - pointOfPolyA;
                        // Range0_1 means the foot of the perpendicular falls within the line, so
                        // the vertex overlaps the line and lies close to it.
                        bool isOverlappedAndSoClose = lenX.Range0_1() && vecA0.MagnitudeXY.LT(snapDist);

                        // check for overlap again in other direction
                        var lenOtherDirection = edgeFromPolyA.SnapPointXY(polyLineV0, out ergeSnap, 1e-06);
                        var vecA1 = polyLineV0 - ergeSnap;
                        var isOverlappedOtherDirectionAndClose = lenOtherDirection.Range0_1() && vecA1.MagnitudeXY.LT(snapDist);

                        // When any of the three closeness tests passes, both ends of the line
                        // become candidates.
                        var magA0 = isOverlappedAndSoClose || isOverlappedOtherDirectionAndClose || vecP0.MagnitudeXY.LT( snapDist );
                        var magA1 = isOverlappedAndSoClose || isOverlappedOtherDirectionAndClose || vecP1.MagnitudeXY.LT( snapDist );

                        if (magA0)
                        {
                            //test vector has potential to be snapped
                            CompareBiDirectionalSnapCandAgainstClosest(polyLineV0, pointOfPolyA, ref closestXDist, ref closestYDist);
                        }

                        if (magA1)
                        {
                            //test vector has potential to be snapped
                            CompareBiDirectionalSnapCandAgainstClosest(polyLineV1, pointOfPolyA, ref closestXDist, ref closestYDist);
                        }
                    }
                }
            }

            // A component beyond the snap distance, including the initial MaxValue when no
            // candidate was found, becomes 0, so that axis is not moved.
            if (Math.Abs(closestXDist).GT(snapDist))
                closestXDist = 0;
            if (Math.Abs(closestYDist).GT(snapDist))
                closestYDist = 0;

            return new Sketch.Sys.PointD(closestXDist, closestYDist, 0);
        }

        /// <summary>
        /// Keeps the smaller magnitude on each axis independently. On a tie the earlier candidate
        /// stays.
        /// </summary>
        void CompareBiDirectionalSnapCandAgainstClosest(Sketch.Sys.PointD polylinePt, Sketch.Sys.PointD cutPolyPt, ref double closestXDist, ref double closestYDist)
        {
            var transVec = polylinePt - cutPolyPt;
            if (Math.Abs(transVec.X) < Math.Abs(closestXDist))
                closestXDist = transVec.X;
            if (Math.Abs(transVec.Y) < Math.Abs(closestYDist))
                closestYDist = transVec.Y;
        }
        
        /// <summary>
        /// Returns the first qualifying vector, or the origin when none is found. A vertex
        /// qualifies when its side is parallel to a line, lies within the merge snap distance, and
        /// passes the GetDist test. With merge snap off the distance is 0, so nothing qualifies.
        /// </summary>
        private Sketch.Sys.PointD GetTransformVec(LineSegs poly0Lines, Polygon poly1)
        {
            double dist = 0.0;
            if (_doc.DocPrefs.MergeSnap)
                dist = _doc.DocPrefs.MergeSnapDist;
	
            for (int j = 0, l1 = poly0Lines.Count; j < l1; j++)
            {
                var poly0Line = poly0Lines[j];
                var snapSegVec = poly0Line.GetVector();
                for (int i = 0, l2 = poly1.Count; i < l2; i++)
                {
                    var pt = poly1[i];
                    var normal = poly1.GetSideVector(i);
                    normal = normal.RotateXYMinus90();

                    // check right angle
                    if (snapSegVec.IsRightAngleTo( normal ) && poly0Line.DistanceXY(pt) < dist)
                    {
                        var endPt = poly1.CircGetPoint(i + 1);
                        var useEnd = new PointD();
                        var poi = new PointD();
                        bool oppSides;

                        double dist0;
                        if ((dist0 = GetDist(poly0Line, pt, endPt, out useEnd, out poi, out oppSides))< dist || oppSides)
                        {
                            var dist1 = poly0Line.DistanceXY(pt);

                            // A vertex already lying on the line gives no shift, so the search
                            // continues.
                            if (dist1 > 0.0)
                                return PointD.ScaledVectorXY( pt, poi, dist1);
                        }
                    }
                }
            }

            return PointD.Origin;
        }

        /// <summary>
        /// Sets the same flag that Move uses, so IsMove, the validation flags, roof face
        /// renumbering and test square deletion all follow it. Any Move call clears it when it
        /// ends.
        /// </summary>
        public void SetDonotUpdateFurfaceFlag(bool turnOn)
        {
            _moveFlag = turnOn;
        }

        public void SetIsValidScope(bool val)
        {
            _isValidScope = val;
        }

        /// <summary>
        /// Rebuilds the validation flags from scratch on every pass. Without paste info only the
        /// move and scope flags are set. In plan views the else-if chain stops at the first match,
        /// which gives Sector its own flags before the general Shape test.
        /// </summary>
        private void SetValidationFlags(View activeView)
        {
            ClearValidateFlags( ValidationFlags.TF_ALL);
            if (_moveFlag)
                SetValidateFlags( ValidationFlags.TF_DONT_UPDATE_SURFACES);
            if (_isValidScope)
                SetValidateFlags( ValidationFlags.TF_VALID_SCOPE);
            if (_pasteInfo == null)
                return;
            var pasteObjType = _pasteInfo.PasteType;
            if (activeView.Type == View.ViewType.Elevation)
            {
                SetValidateFlags( ValidationFlags.TF_WALL_ELEVATION);
                if (pasteObjType == TypeID.Sector && !_updateShapeFlag)
                {
                    SetValidateFlags( ValidationFlags.TF_INTERSECT_VALIDATE_WALLS);
                    SetValidateFlags( ValidationFlags.TF_NOT_TOO_SMALL);
                }
                if (pasteObjType == TypeID.RefLine)
                    SetValidateFlags( ValidationFlags.TF_REF_LINE_VALIDATE);
            }
            else
            {
                if (pasteObjType == TypeID.StdRoof2)
                {
                    SetValidateFlags( ValidationFlags.TF_NOT_TOO_SMALL);
                    SetValidateFlags( ValidationFlags.TF_INTERSECT_3RDPARTY_ROOF);
                }
                else if (pasteObjType == TypeID.Staircase || pasteObjType == TypeID.Room || pasteObjType == TypeID.Deck)
                {
                    SetValidateFlags( ValidationFlags.TF_INTERSECT_VALIDATE_WALLS);
                    SetValidateFlags( ValidationFlags.TF_NOT_TOO_SMALL);
                    SetValidateFlags( ValidationFlags.TF_TEMP_ROOM_INSIDE_ROOM);
                    SetValidateFlags( ValidationFlags.TF_ROOM_INSIDE_TEMP_ROOM);
                    SetValidateFlags( ValidationFlags.TF_ROOM_INSIDE_OUT);
                    SetValidateFlags( ValidationFlags.TF_ROOM_OVER_REF);
                    SetValidateFlags( ValidationFlags.TF_ROOM_OVER_ROOM);
                }
                else if (pasteObjType == TypeID.RefPoint)
                    SetValidateFlags( ValidationFlags.TF_REF_POINT_VALIDATE);
                else if (pasteObjType == TypeID.RefLine)
                    SetValidateFlags( ValidationFlags.TF_REF_LINE_VALIDATE);
                else if (pasteObjType == TypeID.Sector)
                {
                    if (_updateShapeFlag)
                        SetValidateFlags( ValidationFlags.TF_SIMPLE_POINT_VALIDATE);
                    else
                    {
                        SetValidateFlags( ValidationFlags.TF_ROOM_INSIDE_TEMP_ROOM);
                        SetValidateFlags( ValidationFlags.TF_TEMP_SECTOR_IN_ROOM);
                        SetValidateFlags( ValidationFlags.TF_INTERSECT_VALIDATE_WALLS);
                        SetValidateFlags( ValidationFlags.TF_NOT_TOO_SMALL);
                        SetValidateFlags( ValidationFlags.TF_ROOM_OVER_REF);
                    }
                }
                else if (pasteObjType == TypeID.Wall || pasteObjType == TypeID.StaircaseWall || pasteObjType == TypeID.RailingWall)
                {
                    SetValidateFlags( ValidationFlags.TF_INTERSECT_VALIDATE_WALLS);
                }
                else if (pasteObjType == TypeID.CoveringCutSketchObject)
                {
                    SetValidateFlags( ValidationFlags.TF_CUTS_ON_ROLL);
                }
                else if (Base.IsTypeDerivedFrom( pasteObjType, TypeID.Shape))
                {
                    SetValidateFlags( ValidationFlags.TF_SHAPE_OVERLAPS_WALL);
                    SetValidateFlags( ValidationFlags.TF_SHAPE_OUTSIDE_CONTAINER);
                }
                else if (Base.IsTypeDerivedFrom(pasteObjType, TypeID.RoofWireFace) ||
                         Base.IsTypeDerivedFrom(pasteObjType, TypeID.RoofWireFrameGroup))
                    SetValidateFlags( ValidationFlags.TF_ROOF_WIREFRAME_OVERLAP);
            }
        }
        #endregion
        #region Property Accessors

        /// <summary>
        /// The getter returns whichever document the current pass transforms. The setter drops the
        /// display clone, the measurements and all rotation, reflection and auto-anchor state.
        /// _pasteInfo is reloaded only for a non-null value, and _pasteFlags, _snapData and _fixup
        /// are left as they were.
        /// </summary>
        public Document PasteDoc
        {
            get { return _trial ? _dispDoc : _srcDoc; }
            set
            {
                _srcDoc = null;
                _dispDoc = null;
                _measurements.Clear();

                _srcDoc = value;
                _destObjectID = SktID.None;
                if( _srcDoc != null)
                    _pasteInfo = _srcDoc.GetPasteInfo();
                _rotation = 0.0;
                _reflectX = false;
                _reflectY = false;
                _autoAnchor = false;
            }
        }
        public SktID GetDestObjectID()
        {
            return _destObjectID;
        }
        /// <summary>
        /// Maps source IDs to destination IDs. Sector handling and callers use it after a commit.
        /// </summary>
        public Fixup<SktID> Fixup
        {
            get { return _fixup; }
        }
        public uint GetPasteFlags()
        {
            return _pasteFlags;
        }
        /// <summary>
        /// The value is ORed in, so this can set bits but never clear them.
        /// </summary>
        public void SetPasteFlags(int newFlags)
        {
            _pasteFlags |= (uint)newFlags;
        }
        /// <summary>
        /// Entries collected here are copied into the validation info and remapped to destination
        /// walls on commit.
        /// </summary>
        public void AddMerge(MergeInfo pMerge)
        {
            _mergeInfo.Add( pMerge );
        }

        /// <summary>
        /// When true, TransformDoc only lifts the document by the floor elevation difference.
        /// </summary>
        public bool PasteFromUnderlay { get; set; } = false;
        /// <summary>
        /// Entries are discarded at the end of each pass that runs to completion.
        /// </summary>
        public void AddDestID(SktID id)
        {
            _destIDs.Add(id);
        }

        public bool IsTrial
        {
            get { return _trial; }
        }
        public bool IsMove
        {
            get { return _moveFlag; }
        }

        public bool PasteBackFlag { get; set; } = false;

        /// <summary>
        /// The rectangle overload of PasteFunc and Move both clear it before their pass.
        /// </summary>
        public bool UpdateShapeFlag
        {
            get { return _updateShapeFlag; }
            set { _updateShapeFlag = value; }
        }

        public void SetRotateOnMove(bool rotateOnMove)
        {
            _rotateOnMove = rotateOnMove;
        }

        public bool DisplayPaste { get; set; } = true;

        /// <summary>
        /// Read in PasteFunc_SpecialCases, where it ends Sector and Deck shape-update passes
        /// without a commit.
        /// </summary>
        public bool IsRefObjectPaste { get; set; } = false;

        /// <summary>
        /// The accumulated angle in degrees, reset to 0 whenever PasteDoc is set.
        /// </summary>
        public double Rotation
        {
            get{ return _rotation; }
        }
        #endregion
    }
}
