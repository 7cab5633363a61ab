/*
 * Publishes a fixed catalogue of text keys as static members of RS. Each member passes one string
 * literal to RC.GetStr and returns that call's result unchanged. Members that need no caller data
 * are read-only properties. The six that do are methods, which gather their Object parameters into
 * a new array and pass it along with the key. The class holds no fields, so its members are
 * independent of one another and can be used in any order without setup.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The key literal is spelled the same as the property name, but the compiler does not link
        /// the two. Renaming the property leaves the key as written, and editing the key leaves the
        /// name, so both must be changed together to keep them matched.
        /// </summary>
        [NotNull]
        public static string DIM_DESC_EPW
        {
            // With no backing field, the getter caches nothing, and each read makes a new
            // RC.GetStr call with the same key. A caller that needs the value repeatedly, as in a
            // loop, avoids repeated calls by storing the result in a local.
            get { return RC.GetStr("DIM_DESC_EPW"); }
        }
        [NotNull]
        public static string DIM_DESC_EW
        {
            // DIM_DESC_EW is a separate key from DIM_DESC_EPW, although one looks like a shortened
            // form of the other. The exact literal is passed, and this code attempts no prefix or
            // partial match.
            get { return RC.GetStr("DIM_DESC_EW"); }
        }
        [NotNull]
        public static string DIM_DESC_F
        {
            get { return RC.GetStr("DIM_DESC_F"); }
        }
        [NotNull]
        public static string DIM_DESC_FLF
        {
            get { return RC.GetStr("DIM_DESC_FLF"); }
        }
        [NotNull]
        public static string DIM_DESC_FLM
        {
            get { return RC.GetStr("DIM_DESC_FLM"); }
        }
        [NotNull]
        public static string DIM_DESC_GLA
        {
            get { return RC.GetStr("DIM_DESC_GLA"); }
        }
        [NotNull]
        public static string DIM_DESC_HH
        {
            get { return RC.GetStr("DIM_DESC_HH"); }
        }
        [NotNull]
        public static string DIM_DESC_IW
        {
            get { return RC.GetStr("DIM_DESC_IW"); }
        }
        [NotNull]
        public static string DIM_DESC_LL
        {
            get { return RC.GetStr("DIM_DESC_LL"); }
        }
        [NotNull]
        public static string DIM_DESC_LW
        {
            get { return RC.GetStr("DIM_DESC_LW"); }
        }
        /// <summary>
        /// A digit may follow the first character of a C# identifier, so a key such as DIM_DESC_M2
        /// can be used unaltered as the property name. This is unlike the keys further down that
        /// contain '&gt;'.
        /// </summary>
        [NotNull]
        public static string DIM_DESC_M2
        {
            get { return RC.GetStr("DIM_DESC_M2"); }
        }
        [NotNull]
        public static string DIM_DESC_PC
        {
            get { return RC.GetStr("DIM_DESC_PC"); }
        }
        [NotNull]
        public static string DIM_DESC_PF
        {
            get { return RC.GetStr("DIM_DESC_PF"); }
        }
        [NotNull]
        public static string DIM_DESC_RSF
        {
            get { return RC.GetStr("DIM_DESC_RSF"); }
        }
        [NotNull]
        public static string DIM_DESC_RSM
        {
            get { return RC.GetStr("DIM_DESC_RSM"); }
        }
        [NotNull]
        public static string DIM_DESC_RSQ
        {
            get { return RC.GetStr("DIM_DESC_RSQ"); }
        }
        [NotNull]
        public static string DIM_DESC_SH
        {
            get { return RC.GetStr("DIM_DESC_SH"); }
        }
        [NotNull]
        public static string DIM_DESC_SW
        {
            get { return RC.GetStr("DIM_DESC_SW"); }
        }
        [NotNull]
        public static string DIM_DESC_SY
        {
            get { return RC.GetStr("DIM_DESC_SY"); }
        }
        [NotNull]
        public static string DIM_DESC_TSF
        {
            get { return RC.GetStr("DIM_DESC_TSF"); }
        }
        [NotNull]
        public static string DIM_DESC_TSM
        {
            get { return RC.GetStr("DIM_DESC_TSM"); }
        }
        [NotNull]
        public static string DIM_DESC_V
        {
            get { return RC.GetStr("DIM_DESC_V"); }
        }
        [NotNull]
        public static string DIM_DESC_W
        {
            get { return RC.GetStr("DIM_DESC_W"); }
        }
        [NotNull]
        public static string DIM_DESC_WC
        {
            get { return RC.GetStr("DIM_DESC_WC"); }
        }
        [NotNull]
        public static string DIM_DESC_WW
        {
            get { return RC.GetStr("DIM_DESC_WW"); }
        }
        /// <summary>
        /// The DIM_DESC_ members end here. The prefix that groups keys is a naming convention only,
        /// since nothing in this class reads, splits or validates prefixes.
        /// </summary>
        [NotNull]
        public static string DIM_DORMER
        {
            get { return RC.GetStr("DIM_DORMER"); }
        }
        [NotNull]
        public static string DIM_DORMER_FORMULA
        {
            // The _FORMULA key is paired with DIM_DORMER only by name. The two getters call
            // RC.GetStr separately, so showing both costs two lookups, and neither value is
            // derived from the other.
            get { return RC.GetStr("DIM_DORMER_FORMULA"); }
        }
        [NotNull]
        public static string DIM_DORMER_SHAPE
        {
            get { return RC.GetStr("DIM_DORMER_SHAPE"); }
        }
        [NotNull]
        public static string DIM_ELEVATION
        {
            get { return RC.GetStr("DIM_ELEVATION"); }
        }
        [NotNull]
        public static string DIM_ELEVATION_FORMULA
        {
            get { return RC.GetStr("DIM_ELEVATION_FORMULA"); }
        }
        [NotNull]
        public static string DIM_EXTERIOR_ELEVATION
        {
            get { return RC.GetStr("DIM_EXTERIOR_ELEVATION"); }
        }
        /// <summary>
        /// DIM_G_ROOF and DIM_GABLE_ROOF_BOX use different keys, and the short and long forms are
        /// not aliases here. Each getter returns only what RC.GetStr gives for its own literal.
        /// </summary>
        [NotNull]
        public static string DIM_G_ROOF
        {
            get { return RC.GetStr("DIM_G_ROOF"); }
        }
        [NotNull]
        public static string DIM_G_ROOF_TIE
        {
            get { return RC.GetStr("DIM_G_ROOF_TIE"); }
        }
        [NotNull]
        public static string DIM_GABLE_ROOF_BOX
        {
            get { return RC.GetStr("DIM_GABLE_ROOF_BOX"); }
        }
        [NotNull]
        public static string DIM_GABLE_ROOF_BOX_FORMULA
        {
            get { return RC.GetStr("DIM_GABLE_ROOF_BOX_FORMULA"); }
        }
        [NotNull]
        public static string DIM_GABLE_ROOF_BOX_TIE
        {
            get { return RC.GetStr("DIM_GABLE_ROOF_BOX_TIE"); }
        }
        /// <summary>
        /// Tie keys appear under three separate literals: DIM_G_ROOF_TIE, DIM_GABLE_ROOF_BOX_TIE
        /// and DIM_GABLE_ROOF_TIE_FORMULA. Each is its own entry, so changing the key one member
        /// passes leaves the others untouched.
        /// </summary>
        [NotNull]
        public static string DIM_GABLE_ROOF_TIE_FORMULA
        {
            get { return RC.GetStr("DIM_GABLE_ROOF_TIE_FORMULA"); }
        }
        [NotNull]
        public static string DIM_H_ROOF
        {
            get { return RC.GetStr("DIM_H_ROOF"); }
        }
        [NotNull]
        public static string DIM_HIP_ROOF_BOX
        {
            get { return RC.GetStr("DIM_HIP_ROOF_BOX"); }
        }
        [NotNull]
        public static string DIM_HIP_ROOF_FORMULA
        {
            get { return RC.GetStr("DIM_HIP_ROOF_FORMULA"); }
        }
        [NotNull]
        public static string DIM_INT_CUBE
        {
            get { return RC.GetStr("DIM_INT_CUBE"); }
        }
        /// <summary>
        /// DIM_INTERSECTING_CUBE and DIM_INT_CUBE above are two keys, so code that reads one never
        /// receives the result for the other.
        /// </summary>
        [NotNull]
        public static string DIM_INTERSECTING_CUBE
        {
            get { return RC.GetStr("DIM_INTERSECTING_CUBE"); }
        }
        [NotNull]
        public static string DIM_INTERSECTING_CUBES_FORMULA
        {
            get { return RC.GetStr("DIM_INTERSECTING_CUBES_FORMULA"); }
        }
        [NotNull]
        public static string DIM_L_SHAPED
        {
            get { return RC.GetStr("DIM_L_SHAPED"); }
        }
        /// <summary>
        /// DIM_PEAK, DIM_PEAKED_CEILING and DIM_PEAKED_FORMULA are read with one key per getter.
        /// The shared stem does not merge them into a single lookup.
        /// </summary>
        [NotNull]
        public static string DIM_PEAK
        {
            get { return RC.GetStr("DIM_PEAK"); }
        }
        [NotNull]
        public static string DIM_PEAKED_CEILING
        {
            get { return RC.GetStr("DIM_PEAKED_CEILING"); }
        }
        [NotNull]
        public static string DIM_PEAKED_FORMULA
        {
            get { return RC.GetStr("DIM_PEAKED_FORMULA"); }
        }
        [NotNull]
        public static string DIM_SLOPE
        {
            get { return RC.GetStr("DIM_SLOPE"); }
        }
        [NotNull]
        public static string DIM_SLOPED_CEILING
        {
            get { return RC.GetStr("DIM_SLOPED_CEILING"); }
        }
        [NotNull]
        public static string DIM_SLOPED_FORMULA
        {
            get { return RC.GetStr("DIM_SLOPED_FORMULA"); }
        }
        /// <summary>
        /// DIM_STAIR is a prefix of DIM_STAIRWAY below, yet each literal is passed whole, so the
        /// two lookups are unrelated.
        /// </summary>
        [NotNull]
        public static string DIM_STAIR
        {
            get { return RC.GetStr("DIM_STAIR"); }
        }
        [NotNull]
        public static string DIM_STAIR_FORMULA
        {
            get { return RC.GetStr("DIM_STAIR_FORMULA"); }
        }
        [NotNull]
        public static string DIM_STAIRWAY
        {
            get { return RC.GetStr("DIM_STAIRWAY"); }
        }
        [NotNull]
        public static string DIM_TRAP
        {
            get { return RC.GetStr("DIM_TRAP"); }
        }
        [NotNull]
        public static string DIM_TRAP_FORMULA
        {
            get { return RC.GetStr("DIM_TRAP_FORMULA"); }
        }
        [NotNull]
        public static string DIM_TRAPEZOID
        {
            get { return RC.GetStr("DIM_TRAPEZOID"); }
        }
        [NotNull]
        public static string DIM_TRAY
        {
            get { return RC.GetStr("DIM_TRAY"); }
        }
        [NotNull]
        public static string DIM_TRAY_COFFER
        {
            get { return RC.GetStr("DIM_TRAY_COFFER"); }
        }
        [NotNull]
        public static string DIM_TRAY_FORMULA
        {
            get { return RC.GetStr("DIM_TRAY_FORMULA"); }
        }
        /// <summary>
        /// DIM_TRI, DIM_TRIANGLE_FORMULA and DIM_TRIANGULAR follow the same short and long split as
        /// the TRAP and TRAY groups. Each is read by its own getter with its own literal.
        /// </summary>
        [NotNull]
        public static string DIM_TRI
        {
            get { return RC.GetStr("DIM_TRI"); }
        }
        [NotNull]
        public static string DIM_TRIANGLE_FORMULA
        {
            get { return RC.GetStr("DIM_TRIANGLE_FORMULA"); }
        }
        [NotNull]
        public static string DIM_TRIANGULAR
        {
            get { return RC.GetStr("DIM_TRIANGULAR"); }
        }
        /// <summary>
        /// The DIM_UI_ group starts here and mixes plain properties with the methods that take
        /// arguments. The form of each member decides whether an argument array reaches RC.GetStr.
        /// </summary>
        [NotNull]
        public static string DIM_UI_ADD_DIM_INFO
        {
            get { return RC.GetStr("DIM_UI_ADD_DIM_INFO"); }
        }
        /// <summary>
        /// This member needs a caller value, so it is a method rather than a property. arg0 becomes
        /// element 0 of a one-element Object array built on each call, and that array is passed to
        /// RC.GetStr with the key. No array is reused between calls.
        /// </summary>
        [NotNull]
        public static string DIM_UI_ADD_DIMENSIONING([NotNull] Object arg0)
        {
            return RC.GetStr("DIM_UI_ADD_DIMENSIONING", new Object[] { arg0 });
        }
        /// <summary>
        /// The trailing _0 belongs to the key literal and is not an argument position. This member
        /// is a property and passes no array, so no caller value reaches RC.GetStr here.
        /// </summary>
        [NotNull]
        public static string DIM_UI_BASE_HEIGHT_0
        {
            get { return RC.GetStr("DIM_UI_BASE_HEIGHT_0"); }
        }
        /// <summary>
        /// arg0 is typed Object, so an int or other value type passed in is boxed when placed in
        /// the array. This method does no formatting or conversion itself and returns the RC.GetStr
        /// result as it is.
        /// </summary>
        [NotNull]
        public static string DIM_UI_BUILDING_CODE([NotNull] Object arg0)
        {
            return RC.GetStr("DIM_UI_BUILDING_CODE", new Object[] { arg0 });
        }
        /// <summary>
        /// This is a fixed key with no argument. Any detail about the failure must be shown by the
        /// caller, since this property takes no input.
        /// </summary>
        [NotNull]
        public static string DIM_UI_CANT_INITIALIZE
        {
            get { return RC.GetStr("DIM_UI_CANT_INITIALIZE"); }
        }
        [NotNull]
        public static string DIM_UI_CEILING_HEIGHT
        {
            get { return RC.GetStr("DIM_UI_CEILING_HEIGHT"); }
        }
        [NotNull]
        public static string DIM_UI_CEILING_LENGTH
        {
            get { return RC.GetStr("DIM_UI_CEILING_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_CEILING_PERIMETER
        {
            get { return RC.GetStr("DIM_UI_CEILING_PERIMETER"); }
        }
        [NotNull]
        public static string DIM_UI_CEILING_WIDTH
        {
            get { return RC.GetStr("DIM_UI_CEILING_WIDTH"); }
        }
        /// <summary>
        /// The four CLERESTORY_..._ERROR keys are separate properties, one per message. These
        /// members perform no check themselves, so choosing which one to show is left to the
        /// caller.
        /// </summary>
        [NotNull]
        public static string DIM_UI_CLERESTORY_DISTANCE_APART_ERROR
        {
            get { return RC.GetStr("DIM_UI_CLERESTORY_DISTANCE_APART_ERROR"); }
        }
        [NotNull]
        public static string DIM_UI_CLERESTORY_HIGH_SUPPORT_WALL_ERROR
        {
            get { return RC.GetStr("DIM_UI_CLERESTORY_HIGH_SUPPORT_WALL_ERROR"); }
        }
        [NotNull]
        public static string DIM_UI_CLERESTORY_PEAK_ERROR
        {
            get { return RC.GetStr("DIM_UI_CLERESTORY_PEAK_ERROR"); }
        }
        [NotNull]
        public static string DIM_UI_CLERESTORY_TRANSITION_WALL_ERROR
        {
            get { return RC.GetStr("DIM_UI_CLERESTORY_TRANSITION_WALL_ERROR"); }
        }
        [NotNull]
        public static string DIM_UI_CODE_EXISTS
        {
            get { return RC.GetStr("DIM_UI_CODE_EXISTS"); }
        }
        [NotNull]
        public static string DIM_UI_CONST_WALL
        {
            get { return RC.GetStr("DIM_UI_CONST_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_CONTINUE
        {
            get { return RC.GetStr("DIM_UI_CONTINUE"); }
        }
        [NotNull]
        public static string DIM_UI_DELETE
        {
            get { return RC.GetStr("DIM_UI_DELETE"); }
        }
        [NotNull]
        public static string DIM_UI_DIST_APART
        {
            get { return RC.GetStr("DIM_UI_DIST_APART"); }
        }
        [NotNull]
        public static string DIM_UI_DIST_SHORT_PEAK
        {
            get { return RC.GetStr("DIM_UI_DIST_SHORT_PEAK"); }
        }
        [NotNull]
        public static string DIM_UI_DIST_TO_HIGH_PT
        {
            get { return RC.GetStr("DIM_UI_DIST_TO_HIGH_PT"); }
        }
        [NotNull]
        public static string DIM_UI_DISTANCE_APART
        {
            get { return RC.GetStr("DIM_UI_DISTANCE_APART"); }
        }
        [NotNull]
        public static string DIM_UI_DORMER_HEIGHT
        {
            get { return RC.GetStr("DIM_UI_DORMER_HEIGHT"); }
        }
        [NotNull]
        public static string DIM_UI_DORMER_WIDTH
        {
            get { return RC.GetStr("DIM_UI_DORMER_WIDTH"); }
        }
        [NotNull]
        public static string DIM_UI_DUPLICATE_DIM_INFO
        {
            get { return RC.GetStr("DIM_UI_DUPLICATE_DIM_INFO"); }
        }
        [NotNull]
        public static string DIM_UI_EDIT
        {
            get { return RC.GetStr("DIM_UI_EDIT"); }
        }
        [NotNull]
        public static string DIM_UI_EDIT_DIM_INFO
        {
            get { return RC.GetStr("DIM_UI_EDIT_DIM_INFO"); }
        }
        /// <summary>
        /// This follows the same one-argument pattern as DIM_UI_ADD_DIMENSIONING but with its own
        /// key. Swapping the two calls changes which entry is used, while arg0 still lands at index
        /// 0.
        /// </summary>
        [NotNull]
        public static string DIM_UI_EDIT_DIMENSIONING([NotNull] Object arg0)
        {
            return RC.GetStr("DIM_UI_EDIT_DIMENSIONING", new Object[] { arg0 });
        }
        /// <summary>
        /// Two values go in, in parameter order. A call with ("Kitchen", "Pantry") builds {
        /// "Kitchen", "Pantry" }, so index 0 is arg0 and index 1 is arg1. Swapping the arguments at
        /// a call site swaps their positions in the array.
        /// </summary>
        [NotNull]
        public static string DIM_UI_EDIT_DIMENSIONING_SUBROOM([NotNull] Object arg0, [NotNull] Object arg1)
        {
            return RC.GetStr("DIM_UI_EDIT_DIMENSIONING_SUBROOM", new Object[] { arg0, arg1 });
        }
        [NotNull]
        public static string DIM_UI_EDIT_SUBROOM_TYPES
        {
            get { return RC.GetStr("DIM_UI_EDIT_SUBROOM_TYPES"); }
        }
        [NotNull]
        public static string DIM_UI_ELEV_HEIGHT
        {
            get { return RC.GetStr("DIM_UI_ELEV_HEIGHT"); }
        }
        [NotNull]
        public static string DIM_UI_ELEV_LENGTH
        {
            get { return RC.GetStr("DIM_UI_ELEV_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_END_WALL_LENGTH
        {
            get { return RC.GetStr("DIM_UI_END_WALL_LENGTH"); }
        }
        /// <summary>
        /// DIM_UI_ENTERED_HEIGHT_0, _LENGTH_0 and _WIDTH_0 share a suffix but are three keys. Each
        /// is a property, so none of them takes the entered value as an argument.
        /// </summary>
        [NotNull]
        public static string DIM_UI_ENTERED_HEIGHT_0
        {
            get { return RC.GetStr("DIM_UI_ENTERED_HEIGHT_0"); }
        }
        [NotNull]
        public static string DIM_UI_ENTERED_LENGTH_0
        {
            get { return RC.GetStr("DIM_UI_ENTERED_LENGTH_0"); }
        }
        [NotNull]
        public static string DIM_UI_ENTERED_WIDTH_0
        {
            get { return RC.GetStr("DIM_UI_ENTERED_WIDTH_0"); }
        }
        [NotNull]
        public static string DIM_UI_FASCIA_LENGTH
        {
            get { return RC.GetStr("DIM_UI_FASCIA_LENGTH"); }
        }
        /// <summary>
        /// DIM_UI_FASCIA_LENGTH_MSG is distinct from DIM_UI_FASCIA_LENGTH just above. The _MSG
        /// suffix is part of the literal, not a mode chosen at run time.
        /// </summary>
        [NotNull]
        public static string DIM_UI_FASCIA_LENGTH_MSG
        {
            get { return RC.GetStr("DIM_UI_FASCIA_LENGTH_MSG"); }
        }
        [NotNull]
        public static string DIM_UI_FIELD_CANNOT_BE_BLANK
        {
            get { return RC.GetStr("DIM_UI_FIELD_CANNOT_BE_BLANK"); }
        }
        [NotNull]
        public static string DIM_UI_FLAT
        {
            get { return RC.GetStr("DIM_UI_FLAT"); }
        }
        [NotNull]
        public static string DIM_UI_FLOOR_PERIMETER
        {
            get { return RC.GetStr("DIM_UI_FLOOR_PERIMETER"); }
        }
        [NotNull]
        public static string DIM_UI_FRONT_WALL
        {
            get { return RC.GetStr("DIM_UI_FRONT_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_FRONT_WALL_HT
        {
            get { return RC.GetStr("DIM_UI_FRONT_WALL_HT"); }
        }
        [NotNull]
        public static string DIM_UI_GABLE_END_LENGTH
        {
            get { return RC.GetStr("DIM_UI_GABLE_END_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_HIGH_LOW_TRANS_WALL
        {
            get { return RC.GetStr("DIM_UI_HIGH_LOW_TRANS_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_HIGH_SUPP_WALL
        {
            get { return RC.GetStr("DIM_UI_HIGH_SUPP_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_INSERT
        {
            get { return RC.GetStr("DIM_UI_INSERT"); }
        }
        [NotNull]
        public static string DIM_UI_IRREGULAR_WALL
        {
            get { return RC.GetStr("DIM_UI_IRREGULAR_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_LENGTH_0
        {
            get { return RC.GetStr("DIM_UI_LENGTH_0"); }
        }
        [NotNull]
        public static string DIM_UI_LONG_PARALLEL_WALL
        {
            get { return RC.GetStr("DIM_UI_LONG_PARALLEL_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_LONG_WALL
        {
            get { return RC.GetStr("DIM_UI_LONG_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_LONGEST_PARALLEL_WALL
        {
            get { return RC.GetStr("DIM_UI_LONGEST_PARALLEL_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_LONGEST_WALL
        {
            get { return RC.GetStr("DIM_UI_LONGEST_WALL"); }
        }
        /// <summary>
        /// The trailing underscore makes DIM_UI_LONGEST_WALL_ a different key from
        /// DIM_UI_LONGEST_WALL above. The underscore cannot be dropped from the property name
        /// either, because that would duplicate an existing member.
        /// </summary>
        [NotNull]
        public static string DIM_UI_LONGEST_WALL_
        {
            get { return RC.GetStr("DIM_UI_LONGEST_WALL_"); }
        }
        [NotNull]
        public static string DIM_UI_LONGEST_WIDTH
        {
            get { return RC.GetStr("DIM_UI_LONGEST_WIDTH"); }
        }
        [NotNull]
        public static string DIM_UI_LOW_SUPP_WALL
        {
            get { return RC.GetStr("DIM_UI_LOW_SUPP_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_MW_CHANGE_WARNING
        {
            get { return RC.GetStr("DIM_UI_MW_CHANGE_WARNING"); }
        }
        /// <summary>
        /// The value to report travels as arg0, element 0 of a new one-element array. The key names
        /// the entry, and the caller's value reaches RC.GetStr only through that array.
        /// </summary>
        [NotNull]
        public static string DIM_UI_MW_SUBTRACT_TOO_MUCH([NotNull] Object arg0)
        {
            return RC.GetStr("DIM_UI_MW_SUBTRACT_TOO_MUCH", new Object[] { arg0 });
        }
        [NotNull]
        public static string DIM_UI_NO_TABLE_FOUND
        {
            get { return RC.GetStr("DIM_UI_NO_TABLE_FOUND"); }
        }
        [NotNull]
        public static string DIM_UI_NON_PEAKED_WALL_LENGTH
        {
            get { return RC.GetStr("DIM_UI_NON_PEAKED_WALL_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_NON_SLOPING
        {
            get { return RC.GetStr("DIM_UI_NON_SLOPING"); }
        }
        [NotNull]
        public static string DIM_UI_NOT_TRIANGLE
        {
            get { return RC.GetStr("DIM_UI_NOT_TRIANGLE"); }
        }
        [NotNull]
        public static string DIM_UI_NUM_DORMERS
        {
            get { return RC.GetStr("DIM_UI_NUM_DORMERS"); }
        }
        [NotNull]
        public static string DIM_UI_OPEN_WALL
        {
            get { return RC.GetStr("DIM_UI_OPEN_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_OPEN_WALL_HT
        {
            get { return RC.GetStr("DIM_UI_OPEN_WALL_HT"); }
        }
        [NotNull]
        public static string DIM_UI_OPENING_HEIGHT
        {
            get { return RC.GetStr("DIM_UI_OPENING_HEIGHT"); }
        }
        [NotNull]
        public static string DIM_UI_OPENING_LENGTH
        {
            get { return RC.GetStr("DIM_UI_OPENING_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_OPENING_WIDTH
        {
            get { return RC.GetStr("DIM_UI_OPENING_WIDTH"); }
        }
        [NotNull]
        public static string DIM_UI_OPPOSITE_LONG_PARALLEL
        {
            get { return RC.GetStr("DIM_UI_OPPOSITE_LONG_PARALLEL"); }
        }
        /// <summary>
        /// The _1 and _2 suffixes belong to two fixed keys and are not an index computed at run
        /// time. Code that needs the second entry must name DIM_UI_OPPOSITE_WALL_2 directly.
        /// </summary>
        [NotNull]
        public static string DIM_UI_OPPOSITE_WALL_1
        {
            get { return RC.GetStr("DIM_UI_OPPOSITE_WALL_1"); }
        }
        [NotNull]
        public static string DIM_UI_OPPOSITE_WALL_2
        {
            get { return RC.GetStr("DIM_UI_OPPOSITE_WALL_2"); }
        }
        [NotNull]
        public static string DIM_UI_PEAK_HEIGHT
        {
            get { return RC.GetStr("DIM_UI_PEAK_HEIGHT"); }
        }
        [NotNull]
        public static string DIM_UI_PEAK_TALLER
        {
            get { return RC.GetStr("DIM_UI_PEAK_TALLER"); }
        }
        [NotNull]
        public static string DIM_UI_PEAKED_WALL_LENGTH
        {
            get { return RC.GetStr("DIM_UI_PEAKED_WALL_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_RAFTER_LENGTH
        {
            get { return RC.GetStr("DIM_UI_RAFTER_LENGTH"); }
        }
        /// <summary>
        /// DIM_UI_RAFTER_LENGTH_ is paired with DIM_UI_RAFTER_LENGTH the same way as the two
        /// LONGEST_WALL keys: the trailing underscore alone separates them.
        /// </summary>
        [NotNull]
        public static string DIM_UI_RAFTER_LENGTH_
        {
            get { return RC.GetStr("DIM_UI_RAFTER_LENGTH_"); }
        }
        /// <summary>
        /// Here the property name and the key differ. The key contains '&gt;', which C# identifiers
        /// cannot hold, so the name spells that spot as LT. Searching for the key must use the
        /// literal DIM_UI_REC_AREA_CEIL_WIDTH_&gt;_LENGTH, not the property name.
        /// </summary>
        [NotNull]
        public static string DIM_UI_REC_AREA_CEIL_WIDTH_LT_LENGTH
        {
            get { return RC.GetStr("DIM_UI_REC_AREA_CEIL_WIDTH_>_LENGTH"); }
        }
        /// <summary>
        /// Here too the name differs from its key: the literal holds '&gt;' where the property name
        /// reads LT. The text of the name therefore cannot be passed to RC.GetStr in place of this
        /// literal.
        /// </summary>
        [NotNull]
        public static string DIM_UI_REC_AREA_LENGTH_LT_ROOM
        {
            get { return RC.GetStr("DIM_UI_REC_AREA_LENGTH_>_ROOM"); }
        }
        /// <summary>
        /// This uses the same substitution as the two properties above. Keeping the '&gt;' in the
        /// literal is what keeps this getter asking for the same key.
        /// </summary>
        [NotNull]
        public static string DIM_UI_REC_AREA_WIDTH_LT_LENGTH
        {
            get { return RC.GetStr("DIM_UI_REC_AREA_WIDTH_>_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_REC_CEIL_LEN
        {
            get { return RC.GetStr("DIM_UI_REC_CEIL_LEN"); }
        }
        [NotNull]
        public static string DIM_UI_REC_CEIL_WIDTH
        {
            get { return RC.GetStr("DIM_UI_REC_CEIL_WIDTH"); }
        }
        /// <summary>
        /// Name and key diverge again around '&gt;'. If the key is renamed, only the literal in the
        /// getter needs changing, and the property name can stay as it is.
        /// </summary>
        [NotNull]
        public static string DIM_UI_REC_TOP_WIDTH_LT_BOTTOM
        {
            get { return RC.GetStr("DIM_UI_REC_TOP_WIDTH_>_BOTTOM"); }
        }
        /// <summary>
        /// This is the last of the '&gt;' keys in this class. Its property name ends in
        /// LT_ROOM_WIDTH while the literal reads _&gt;_ROOM_WIDTH, so a text search on either
        /// string finds only one of the two.
        /// </summary>
        [NotNull]
        public static string DIM_UI_REC_WIDTH_LT_ROOM_WIDTH
        {
            get { return RC.GetStr("DIM_UI_REC_WIDTH_>_ROOM_WIDTH"); }
        }
        [NotNull]
        public static string DIM_UI_RIDGE_LENGTH
        {
            get { return RC.GetStr("DIM_UI_RIDGE_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_RISER_COUNT_0
        {
            get { return RC.GetStr("DIM_UI_RISER_COUNT_0"); }
        }
        /// <summary>
        /// This method takes the value to report as arg0 and sends it to RC.GetStr as the single
        /// element of a new array. No riser height is tested here; deciding that one is wrong
        /// happens in the caller.
        /// </summary>
        [NotNull]
        public static string DIM_UI_RISER_HEIGHT_ERR([NotNull] Object arg0)
        {
            return RC.GetStr("DIM_UI_RISER_HEIGHT_ERR", new Object[] { arg0 });
        }
        [NotNull]
        public static string DIM_UI_ROOF_SLOPE
        {
            get { return RC.GetStr("DIM_UI_ROOF_SLOPE"); }
        }
        [NotNull]
        public static string DIM_UI_ROOM_DIAMETER
        {
            get { return RC.GetStr("DIM_UI_ROOM_DIAMETER"); }
        }
        [NotNull]
        public static string DIM_UI_SELECT_ALL
        {
            get { return RC.GetStr("DIM_UI_SELECT_ALL"); }
        }
        [NotNull]
        public static string DIM_UI_SHORT_PEAK_DIST
        {
            get { return RC.GetStr("DIM_UI_SHORT_PEAK_DIST"); }
        }
        [NotNull]
        public static string DIM_UI_SHORT_WALL
        {
            get { return RC.GetStr("DIM_UI_SHORT_WALL"); }
        }
        [NotNull]
        public static string DIM_UI_SHORT_WALL_ERROR
        {
            get { return RC.GetStr("DIM_UI_SHORT_WALL_ERROR"); }
        }
        [NotNull]
        public static string DIM_UI_SHORT_WALL_LENGTH
        {
            get { return RC.GetStr("DIM_UI_SHORT_WALL_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_SIDE_WALL_HEIGHT
        {
            get { return RC.GetStr("DIM_UI_SIDE_WALL_HEIGHT"); }
        }
        [NotNull]
        public static string DIM_UI_SIDE_WALL_LENGTH
        {
            get { return RC.GetStr("DIM_UI_SIDE_WALL_LENGTH"); }
        }
        [NotNull]
        public static string DIM_UI_SLOPE_TIES_INTO
        {
            get { return RC.GetStr("DIM_UI_SLOPE_TIES_INTO"); }
        }
        [NotNull]
        public static string DIM_UI_SLOPED
        {
            get { return RC.GetStr("DIM_UI_SLOPED"); }
        }
        /// <summary>
        /// DIM_UI_SLOPED, DIM_UI_SLOPING and DIM_UI_NON_SLOPING are three independent keys. No
        /// member here derives one from another, so the negative form is its own entry rather than
        /// a computed opposite.
        /// </summary>
        [NotNull]
        public static string DIM_UI_SLOPING
        {
            get { return RC.GetStr("DIM_UI_SLOPING"); }
        }
        /// <summary>
        /// As with the other _0 keys, the suffix is literal text in the key, and this property
        /// passes no argument array.
        /// </summary>
        [NotNull]
        public static string DIM_UI_STEP_LENGTH_0
        {
            get { return RC.GetStr("DIM_UI_STEP_LENGTH_0"); }
        }
        /// <summary>
        /// This member uses the plain property form. Adding a new key means adding another getter
        /// with its own literal, or a method if caller values must travel with it.
        /// </summary>
        [NotNull]
        public static string DIM_UI_STEPPED
        {
            get { return RC.GetStr("DIM_UI_STEPPED"); }
        }
    }
}
