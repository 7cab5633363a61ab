/*
 * Groups square-footage helpers in one static class. It holds the GradeType and CalcType enums,
 * their member counts read once from Enum.GetValues when the class initializes, and switch-based
 * conversions between those enums and ints. It also holds fixed level limits, a size limit and
 * image file names. The conversions keep int indexing in one place, and any int without a case
 * falls back to None.
 */
using System;
using Ixrerio.Data.ProjDoc;
using Core.Sys;

namespace Ixrerio.Data.XV {
    public static class XVSqFtUtil {
        public enum GradeType {
            None,
            Attic, Above, Ground, Below
        }

		/// <summary>
		/// The count includes None, so it is 5 and fits arrays indexed by GradeTypeToInt.
		/// </summary>
		static readonly int _gradeTypeCount = Enum.GetValues(typeof(GradeType)).Length;
		public static int GradeTypeCount {
			get {
				return _gradeTypeCount;
			}
		}

        /// <summary>
        /// usage of enum GradeType as index is not good practice, so use those functions
        /// to avoid future problems.
        /// </summary>
        public static int GradeTypeToInt(GradeType gradeType) {
            return (int) gradeType;
        }

        /// <summary>
        /// The cases mirror the declared order, so IntToGradeType(GradeTypeToInt(g)) returns g for
        /// every member; 0, negative values and 5 or more give None.
        /// </summary>
        public static GradeType IntToGradeType(int index) {
            switch(index) {
                case 1: return GradeType.Attic;
                case 2: return GradeType.Above;
                case 3: return GradeType.Ground;     
                case 4: return GradeType.Below;
            }
            return GradeType.None;
        }



        public enum CalcType {
            None,
            Percent, SF
        }

		static readonly int _calcTypeCount = Enum.GetValues(typeof(CalcType)).Length;
		public static int CalcTypeCount {
			get {
				return _calcTypeCount;
			}
		}

		/// <summary>
        /// usage of enum CalcType as index is not good practice, so use those functions
        /// to avoid future problems.
        /// </summary>
        public static int CalcTypeToInt(CalcType calcType) {
            return (int) calcType;
        }

        /// <summary>
        /// Same scheme: 1 and 2 map to Percent and SF, and anything else, such as 3 or -1, maps to
        /// None.
        /// </summary>
        public static CalcType IntToCalcType(int index) {
            switch (index) {
                case 1: return CalcType.Percent;
                case 2: return CalcType.SF;
            }
            return CalcType.None;
        }

        public const int CMC_MAX_ABOVE_GRADE_LEVELS = 110;
        public const int CMC_MAX_BELOW_GRADE_LEVELS = 7;

        public const int RES_MAX_ABOVE_GRADE_LEVELS = 3;
        public const int RES_MAX_ABOVE_GRADE_LEVELS_WITH_GROUND = 4;

        #region graphic names
        public const string NO_GRAPHIC = "no_graphic.gif";
        public const string BI_LEVEL_GRAPHIC = "BiLevel.jpg";
        public const string SPLIT_LEVEL_GRAPHIC = "SplitLevel.jpg";
        public const string TWO_STORY_WITH_ATTIC_GRAPHIC = "TwoStoryWithAttic.jpg";
        public const string CMC_SF_GRAPHIC = "CmcSFGraphic.jpg";
        #endregion

        public const int MAX_SF_PER_LEVEL = 999999;
    }
}
