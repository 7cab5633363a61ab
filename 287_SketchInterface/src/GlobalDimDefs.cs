/*
 * Defines the fixed Min, Max and Inc bounds that deck, deck rail, floor slab and foundation wall
 * dimension values are held to, grouped by region; each quantity has a lowest value, a highest
 * value and a step size.
 */
namespace Sketch.Interface
{
    /// <summary>
    /// Because these are const, their values are copied into every assembly that uses them when
    /// that assembly is compiled, so a changed bound takes effect there only after that assembly is
    /// rebuilt.
    /// </summary>
    public class GlobalDimDefs
    {
        #region Deck values
        /// <summary>
        /// Plank spacing is the only range here whose step is neither 127 nor 1: its maximum is
        /// exactly 16 steps of 7.9375 (16 × 7.9375 = 127).
        /// </summary>
        public const double MinDeckPlankSpacingDist = 0d;
        public const double MaxDeckPlankSpacingDist = 127d;
        public const double IncDeckPlankSpacingDist = 7.9375;

        public const double MinLedgerBoltSpacingDist = 127d;
        public const double MaxLedgerBoltSpacingDist = 15240d;
        public const double IncLedgerBoltSpacingDist = 127d;

        /// <summary>
        /// Footing and post counts are ints that step by 1 from 0 to 99.
        /// </summary>
        public const int MinDeckNumFooting = 0;
        public const int MaxDeckNumFooting = 99;
        public const int IncDeckNumFooting = 1;

        public const int MinDeckNumPost = 0;
        public const int MaxDeckNumPost = 99;
        public const int IncDeckNumPost = 1;

        public const double MinDeckFootingDiameter = 127d;
        public const double MaxDeckFootingDiameter = 15240d;
        public const double IncDeckFootingDiameter = 127d;

        public const double MinDeckFootingDepth = 127d;
        public const double MaxDeckFootingDepth = 15240d;
        public const double IncDeckFootingDepth = 127d;

        public const double MinDeckPostDepth = 127d;
        public const double MaxDeckPostDepth = 15240d;
        public const double IncDeckPostDepth = 127d;
        #endregion

        #region Deck Rail values
        /// <summary>
        /// In every double range in this class, Min and Max are whole multiples of the step; for
        /// example, post spacing runs from 127 to 45720, which is 1 to 360 steps of 127.
        /// </summary>
        public const double MinDeckPostSpacing = 127d;
        public const double MaxDeckPostSpacing = 45720d;
        public const double IncDeckPostSpacing = 127d;

        public const double MinDeckBalSpacing = 127d;
        public const double MaxDeckBalSpacing = 1524d;
        public const double IncDeckBalSpacing = 127d;

        public const double MinDeckRailPostSpacing = 127d;
        public const double MaxDeckRailPostSpacing = 12192d;
        public const double IncDeckRailPostSpacing = 127d;

        public const double MinDeckRailHeight = 127d;
        public const double MaxDeckRailHeight = 12192d;
        public const double IncDeckRailHeight = 127d;

        /// <summary>
        /// Shoe height may be 0, while every other rail range starts at 127.
        /// </summary>
        public const double MinDeckShoeHeight = 0d;
        public const double MaxDeckShoeHeight = 1524d;
        public const double IncDeckShoeHeight = 127d;
        #endregion

        #region Floor Slab Lite values
        public const double MinFloorSlabThickness = 0d;
        public const double MaxFloorSlabThickness = 1524d;
        public const double IncFloorSlabThickness = 127d;

        public const double MinFloorSlabVertSpace = 381d;
        public const double MaxFloorSlabVertSpace = 7620d;
        public const double IncFloorSlabVertSpace = 127d;

        public const double MinFloorSlabHorizSpace = 381d;
        public const double MaxFloorSlabHorizSpace = 7620d;
        public const double IncFloorSlabHorizSpace = 127d;
        #endregion

        #region R_FND_WALL_DefDim
        public const double MinFootingHeight = 0d;
        public const double MaxFootingHeight = 15240d;
        public const double IncFootingHeight = 127d;

        public const double MinFootingWidth = 0d;
        public const double MaxFootingWidth = 15240d;
        public const double IncFootingWidth = 127d;

        /// <summary>
        /// JBar spacing has the narrowest window in this region, 762 to 4572, which is 6 to 36
        /// steps of 127.
        /// </summary>
        public const double MinJBarSpace = 762d;
        public const double MaxJBarSpace = 4572d;
        public const double IncJBarSpace = 127d;

        public const double MinConcreteWallVertSpace = 381d;
        public const double MaxConcreteWallVertSpace = 7620d;
        public const double IncConcreteWallVertSpace = 127d;

        public const double MinConcreteWallHorizSpace = 381d;
        public const double MaxConcreteWallHorizSpace = 7620d;
        public const double IncConcreteWallHorizSpace = 127d;
        #endregion
    }
}
