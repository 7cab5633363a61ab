using System.Resources;

namespace Sketch.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTEND_EXT_SURF_DOWN
        {
            // The string literal is the lookup key and must match the entry in the shared resource
            // store exactly. The property name is only the C# handle, so renaming the property
            // leaves the key unchanged, while editing the literal breaks the lookup.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTEND_EXT_SURF_DOWN"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTEND_EXT_SURF_DOWN_LENGTH
        {
            // Nothing is stored in this class, so every read of a property calls GetStr again
            // rather than reusing an earlier result.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTEND_EXT_SURF_DOWN_LENGTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTEND_EXT_UP
        {
            // Each key here repeats its property name character for character; keep that pairing
            // when adding entries so the key can be found from the member name.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTEND_EXT_UP"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTEND_INT_UP
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTEND_INT_UP"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTEND_ROOF_WALLS
        {
            // The three EXTEND_ROOF_WALLS keys are separate entries, so each needs its own text in
            // every translation of the store.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTEND_ROOF_WALLS_AUTO
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS_AUTO"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTENSION_LENGTH
        {
            // Labels are fetched through RC.GetStr; any handling of a missing key or culture
            // choice happens there, not in this class.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTENSION_LENGTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_EXTENSION_WIDTH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_EXTENSION_WIDTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FACE_COUNT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FACE_COUNT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_CONSTR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_CONSTR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_MATERIAL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_MATERIAL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_NUM_RAILS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_NUM_RAILS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_POST
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_POST"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_POST_FOOTING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_POST_FOOTING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_POST_SPACING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_POST_SPACING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_RAIL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_RAIL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FENCE_SLAT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FENCE_SLAT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_BEAMS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_BEAMS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_DO_BEAMS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_DO_BEAMS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_JOIST_CENTERS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_JOIST_CENTERS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_JOISTS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_JOISTS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_MINIMUM_FILL_CUT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_ROOM_OVERCUT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_ROOM_OVERCUT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_SCREED
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_SCREED"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_SEAM_OVERCUT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_SEAM_OVERCUT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_SHEATHING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_SHEATHING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_TEXTURE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_TEXTURE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOOR_TRACK
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOOR_TRACK"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOORING_CUT_METHOD
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOORING_CUT_METHOD"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOORING_CUT_METHOD_CUSTOM
        {
            // The CUSTOM and ONE_PER_STAIR keys extend FLOORING_CUT_METHOD but are looked up on
            // their own; this file does not link them.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOORING_CUT_METHOD_CUSTOM"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FLOORING_CUT_METHOD_ONE_PER_STAIR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FLOORING_CUT_METHOD_ONE_PER_STAIR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FOOTING_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FOOTING_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FOOTING_WIDTH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FOOTING_WIDTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FOUNDATION_SILL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FOUNDATION_SILL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_FOUNDATION_SILL_STATE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_FOUNDATION_SILL_STATE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_GOES_TO_BOTH_FLOOR_CEIL
        {
            // The four GOES_TO keys are independent strings, and no one of them is derived from
            // another here.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_GOES_TO_BOTH_FLOOR_CEIL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_GOES_TO_CEILING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_GOES_TO_CEILING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_GOES_TO_FLOOR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_GOES_TO_FLOOR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_GOES_TO_NEITHER
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_GOES_TO_NEITHER"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_GROUP
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_GROUP"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_GROUP_BY
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_GROUP_BY"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_GROUP_LAY_DIRECTION
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_GROUP_LAY_DIRECTION"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HALF_HIP
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HALF_HIP"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HANDRAIL_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HANDRAIL_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HAS_BALUSTRADE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HAS_BALUSTRADE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HAS_HANDRAIL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HAS_HANDRAIL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HAS_ROOF_FACE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HAS_ROOF_FACE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HEAD_TRACK
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HEAD_TRACK"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HEIGHT_BASE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HEIGHT_BASE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HEIGHT_LEVEL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HEIGHT_LEVEL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HEIGHT_TOP
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HEIGHT_TOP"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HIP_ENDS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HIP_ENDS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HIP_LENGTH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HIP_LENGTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HIP_WIDTH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HIP_WIDTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HIPEND_C_SLOPE_RISE_12
        {
            // The _12 suffix is part of the key text and must be kept as written.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HIPEND_C_SLOPE_RISE_12"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HIPEND_D_SLOPE_RISE_12
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HIPEND_D_SLOPE_RISE_12"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HIPVALLEY_RAFTERS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HIPVALLEY_RAFTERS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_HIPVALLEY_RAFTERS_COUNT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_HIPVALLEY_RAFTERS_COUNT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ID
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ID"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_IGNORE_ROOF_WALL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_IGNORE_ROOF_WALL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_COLLAR_TIES
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_COLLAR_TIES"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_DECK_CONSTR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_DECK_CONSTR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_DECK_FOOTING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_DECK_FOOTING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_FLOOR_CONSTR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_FLOOR_CONSTR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_FOOTING_CONSTR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_FOOTING_CONSTR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_RAIL_CONSTR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_RAIL_CONSTR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_ROOF_FRAMING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_ROOF_FRAMING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_ROOF_WALL_PLATES
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_ROOF_WALL_PLATES"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_STAIRCASE_FRAMING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_STAIRCASE_FRAMING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INCL_WALL_CONSTR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INCL_WALL_CONSTR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_INSULATION_BOARD
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_INSULATION_BOARD"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_JBAR_SPACING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_JBAR_SPACING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_JBAR_TYPE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_JBAR_TYPE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_LINE_TYPE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_LINE_TYPE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_LINING_BOARD
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_LINING_BOARD"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_LINING_FINISH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_LINING_FINISH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_LINING_LAYERS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_LINING_LAYERS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_LONGEST_WALL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_LONGEST_WALL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_MAINGROUP
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_MAINGROUP"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_MASONRY_FINISH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_MASONRY_FINISH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_MATERIAL_COLOR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_MATERIAL_COLOR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_MATERIAL_TEXTURE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_MATERIAL_TEXTURE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_MAX_FILL_PIECES
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_MAX_FILL_PIECES"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_MEASURE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_MEASURE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_METAL_STUDS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_METAL_STUDS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_METAL_STUDS_CENTERS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_METAL_STUDS_CENTERS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_MISSING_END_TO_END
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_MISSING_END_TO_END"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_NUMBER_OF_CUTS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_NUMBER_OF_CUTS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OBJECT_TYPE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OBJECT_TYPE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OFFSET_WIDTH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OFFSET_WIDTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OPENING_BASE_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OPENING_BASE_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OPENING_GOES_TO_CEILING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OPENING_GOES_TO_CEILING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OPENING_POS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OPENING_POS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OPENING_TYPE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OPENING_TYPE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OPPOSITE_LONGEST
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OPPOSITE_LONGEST"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OPPOSITE_WIDEST
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OPPOSITE_WIDEST"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OVERHANG_EAVE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OVERHANG_EAVE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OVERHANG_OFFSET
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OVERHANG_OFFSET"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP
        {
            // This key ends in TOOL_TIP but is fetched the same way as the labels around it.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_OVERHANG_RAKE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_OVERHANG_RAKE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_PARENT_FACE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_PARENT_FACE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_PEAK
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_PEAK"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_PEAK_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_PEAK_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_PEAK_HEIGHT_ABBREV
        {
            // The ABBREV key is its own entry and is never derived from SKPROPDEF_PEAK_HEIGHT in
            // this code.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_PEAK_HEIGHT_ABBREV"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RADIUS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RADIUS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAFTER_LENGTH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAFTER_LENGTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAFTER_LENGTH_LOWER
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAFTER_LENGTH_LOWER"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAFTER_LENGTH_UPPER
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAFTER_LENGTH_UPPER"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAFTER_WITH_REFLABEL(object arg0)
        {
            // This is a method rather than a property because the label takes one inserted value;
            // arg0 is passed straight to the two-argument GetStr overload, and nothing here checks
            // it for null.
            return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAFTER_WITH_REFLABEL", arg0);
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAIL_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAIL_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_BALUSTERS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_BALUSTERS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_CONSTRUCTION
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_CONSTRUCTION"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_FALSE_CAP_TREADS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_FALSE_CAP_TREADS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_FITTINGS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_FITTINGS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_HANDRAIL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_HANDRAIL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_NEWEL_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_NEWEL_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_NEWELS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_NEWELS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_NUM_FITTINGS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_NUM_FITTINGS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_NUM_NEWELS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_NUM_NEWELS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_SHOE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_SHOE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_VOLUTE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_VOLUTE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RAILING_WALL_CAP
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RAILING_WALL_CAP"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_REBAR_HORZ_SPACING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_REBAR_HORZ_SPACING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_REBAR_SIZE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_REBAR_SIZE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_REBAR_VERT_SPACING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_REBAR_VERT_SPACING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_REINFORCED
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_REINFORCED"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RELATION_ABOVE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RELATION_ABOVE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RELATION_BELOW
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RELATION_BELOW"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RELATION_TO_LEVEL
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RELATION_TO_LEVEL"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_COUNT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_COUNT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_LEFT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_LEFT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_LENGTH
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_LENGTH"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_LENGTH_TRUNCATED
        {
            // The key must exist separately from SKPROPDEF_RIDGE_LENGTH; the two are not tied
            // together here.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_LENGTH_TRUNCATED"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_LOWER_DIST_TO
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_LOWER_DIST_TO"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_LOWER_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_LOWER_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_RIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_RIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_UPPER_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_UPPER_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIDGE_WITH_REFLABEL(object arg0)
        {
            // Like the rafter label, this takes one inserted value, so it stays a method; arg0
            // goes unchanged to GetStr together with the key.
            return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIDGE_WITH_REFLABEL", arg0);
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RIM_BOARD
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RIM_BOARD"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RISER_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RISER_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_COLOR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_COLOR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_JOIST_CENTERS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_JOIST_CENTERS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_SHEATHING
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_SHEATHING"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_SPAN
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_SPAN"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_TEXTURE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_TEXTURE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_TRUSS_CENTERS
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_TRUSS_CENTERS"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_TRUSS_PLIES
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_TRUSS_PLIES"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_TYPE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_TYPE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOF_WALL_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOF_WALL_HEIGHT"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROOM_UNDER
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROOM_UNDER"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_ROUGH_FASCIA
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_ROUGH_FASCIA"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_RUNS_OF_REBAR
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_RUNS_OF_REBAR"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_SAVE_LOCK_STATE_ONLY
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_SAVE_LOCK_STATE_ONLY"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_SC_WALL_TYPE
        {
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_SC_WALL_TYPE"); }
        }

        /// <summary>
        /// Gets the resource value based on the provided id
        /// </summary>
        public static string SKPROPDEF_SEGMENT_COUNT
        {
            // Entries in this partial class are kept in alphabetical order by key, so new keys
            // should go where they sort.
            get { return Sketch.Data.Res.RC.GetStr("SKPROPDEF_SEGMENT_COUNT"); }
        }
    }
}
