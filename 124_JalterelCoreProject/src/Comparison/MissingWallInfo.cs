/*
 * Exposes the missing walls of one subroom through a single API, whether the data comes from the
 * sketch model or from the Xact dimension document; IsSketch, fixed in the constructor, picks the
 * source. Count is captured once at construction and is 0 when that subroom has no missing-wall
 * data. Each Get method takes an index in 0..Count-1. It returns false when no wall exists there,
 * leaving its out values at their defaults, and true with the values filled otherwise. Opens-into
 * values from both sources are reduced to a comparable string: an exterior code or a name.
 */
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Comparison
{
    public class MissingWallInfo
    {
        #region Fields

        /// <summary>
        /// Only the field for the active source is assigned; the other stays null for the object's
        /// lifetime.
        /// </summary>
        private readonly DimensionsElement _sketchMissingWalls;
        private readonly IDimMissingWallsDoc _missingWalls;
        /// <summary>
        /// Filled by GetMissingWalls on the Xact path and needed later to resolve the opens-into
        /// room name.
        /// </summary>
        private readonly IDimDoc _dimDoc;

        #endregion

        #region Constructor

        public MissingWallInfo(SubroomInfo subroomInfo, int subroomIdx)
        {
            IsSketch = subroomInfo.IsSketch;
            if (IsSketch)
            {
                _sketchMissingWalls = subroomInfo.GetSketchMissingWalls(subroomIdx);
                // A null sketch collection is treated as an empty subroom rather than an error.
                Count = (_sketchMissingWalls != null) ? _sketchMissingWalls.MissingWallCount : 0;
            }
            else
            {
                _missingWalls = subroomInfo.GetMissingWalls(subroomIdx, out _dimDoc);
                Count = (_missingWalls != null) ? _missingWalls.Items.Count : 0;
            }
        }
        
        #endregion // Constructor

        #region Private Methods

        private MissingWallElement GetSketchMissingWall(int idx)
        {
            return (_sketchMissingWalls != null) ? _sketchMissingWalls.GetMissingWall(idx) : null;
        }

        private IDimMissingWallDoc GetMissingWall(int idx)
        {
            // ElementAtOrDefault yields null for an index past the end, so callers report false
            // instead of throwing.
            return (_missingWalls != null) ? _missingWalls.Items.ElementAtOrDefault(idx) : null;
        }

        #endregion // Private Methods

        #region Public Methods

        /// <summary>
        /// Gets the type of the Missing Wall<br />
        /// This can only reflect Sketch, not Xact
        /// </summary>
        public bool GetSketchType(int idx, out WOPTypeID type)
        {
            // Placeholder value; it is left in place on the Xact path, so any two existing Xact
            // walls get the same type and always pass a type comparison.
            type = (WOPTypeID)(-1);

            if (IsSketch)
            {
                MissingWallElement mw = GetSketchMissingWall(idx);
                if (mw == null)
                {
                    return false;
                }

                type = (WOPTypeID)mw.Type;
                return true;
            }

            // Xact....no detailed matching here...they are all equal for now
            return GetMissingWall(idx) != null;
        }

        /// <summary>
        /// Gets whether this missing wall opens into the floor and whether it
        /// opens into the ceiling.
        /// </summary>
        public bool GetOpensTo(int idx, out bool opensToFloor, out bool opensToCeiling)
        {
            // Both flags stay false when the method returns false.
            opensToFloor = opensToCeiling = false;
            if (IsSketch)
            {
                MissingWallElement mw = GetSketchMissingWall(idx);
                if (mw == null)
                {
                    return false;
                }

                opensToFloor = mw.OpensToFloor;
                opensToCeiling = mw.OpensToCeil;
                return true;
            }

            IDimMissingWallDoc xactMW = GetMissingWall(idx);
            if (xactMW == null)
            {
                return false;
            }

            opensToFloor = xactMW.OpensToFloor;
            opensToCeiling = xactMW.OpensToCeil;

            return true;
        }

        public bool GetQuantity(int idx, out int quantity)
        {
            // 0 on failure; a successful Xact read may also return 0 if that is the stored
            // quantity.
            quantity = 0;
            if (IsSketch)
            {
                if (GetSketchMissingWall(idx) != null)
                {
                    quantity = 1;   // Sketch doesn't support Quantities in Missing Walls, the Missing Wall qty is factored into each measured gross wall
                    return true;
                }
                return false;
            }

            IDimMissingWallDoc xactMW = GetMissingWall(idx);
            if (xactMW != null)
            {
                quantity = xactMW.Qty;
                return true;
            }

            return false;
        }

        public bool GetDimensions(int idx, out double length, out double height)
        {
            // Zero dimensions on failure; a true result is needed to tell these apart from a real
            // 0 by 0 wall.
            length = height = 0;
            if (IsSketch)
            {
                MissingWallElement mw = GetSketchMissingWall(idx);
                if (mw == null)
                {
                    return false;
                }
                length = mw.Length;
                height = mw.Height;
                return true;
            }

            IDimMissingWallDoc xactMW = GetMissingWall(idx);
            if (xactMW == null)
            {
                return false;
            }

            length = xactMW.Length;
            height = xactMW.Height;

            return true;
        }

        /// <summary>
        /// Shared code for any wall that opens to the outside, so both sources produce the same
        /// value for it.
        /// </summary>
        public const string OPENS_INTO_EXTERIOR = "E";
        public bool GetOpensInto(int idx, out string opensInto)
        {
            opensInto = null;
            if (IsSketch)
            {
                MissingWallElement mw = GetSketchMissingWall(idx);
                if (mw == null)
                {
                    return false;
                }

                // The exterior flag takes precedence, so a sketch wall marked exterior yields the
                // exterior code even if it also names a room.
                opensInto = (mw.OpensIntoExterior ? OPENS_INTO_EXTERIOR : mw.OpensInto);
                return true;
            }

            IDimMissingWallDoc xactMW = GetMissingWall(idx);
            if (xactMW == null)
            {
                return false;
            }

            // The room name is resolved through the dimension document stored at construction;
            // exterior is checked first, as on the sketch path.
            opensInto = (xactMW.GetOpensIntoExterior() ? OPENS_INTO_EXTERIOR
                : xactMW.GetOpensIntoRoomName(_dimDoc));

            return true;
        }

        #endregion // Public Methods

        #region Common Property Accessors

        public bool IsSketch { get; private set; }

        #endregion // Common Property Accessors

        #region Properties

        /// <summary>
        /// Set once in the constructor and never updated; the Get methods still check each index
        /// against the data itself.
        /// </summary>
        public int Count { get; private set; }
     
        #endregion // Properties
    }
}
