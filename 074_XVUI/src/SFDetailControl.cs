/*
 * Hosts a vertical stack of per-level square-footage rows for a building: above-grade rows on top,
 * one ground-level row in the middle, and below-grade rows underneath. Rows are created through
 * GetSFDetailItemToAdd, which caps level numbers and wires each row's remove, SF-changed and
 * percent-changed events back into this control. Every edit, add, removal or ground change ends in
 * SetSFTotals, which recomputes AboveGradeTotal and BelowGradeTotal and raises
 * SFDetailControlSFTotalsChanged. Each row derives either its percent from its SF or its SF from
 * its percent against the ground-level SF, so a ground change recalculates every row. Initialize
 * must run before rows are added, because it sets the level caps and adds the ground row.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;
using Ixrerio.Data.XV;
using XVRes = Ixrerio.Data.XVRes.XVRS;

namespace XV.UI
{
    public partial class SFDetailControl : UserControl
    {
        #region Private properties
        /// <summary>
        /// The ground row is always present once Initialize has run; its SFTotal is the base for
        /// every row's percent and SF calculation.
        /// </summary>
        [NotNull]
        readonly SFDetailGroundItem _groundLevelItem = new SFDetailGroundItem();

        /// <summary>
        /// Above-grade rows in level order: index 0 is the lowest above-grade level, which
        /// ArrangeControls draws just above the ground row.
        /// </summary>
        [NotNull]
        readonly System.Collections.Generic.List<SFDetailItem> _aboveGradeItems = new System.Collections.Generic.List<SFDetailItem>();

        /// <summary>
        /// Below-grade rows in level order: index 0 is level 1, which ArrangeControls draws just
        /// below the ground row.
        /// </summary>
        [NotNull]
        readonly System.Collections.Generic.List<SFDetailItem> _belowGradeItems = new System.Collections.Generic.List<SFDetailItem>();
        #endregion

        #region Public properties

        /// <summary>
        /// Ground SF plus the SF of all above-grade rows, recomputed by SetSFTotals.
        /// </summary>
        public int AboveGradeTotal { get; private set; }

        /// <summary>
        /// Sum of below-grade row SF only; the ground SF is not included.
        /// </summary>
        public int BelowGradeTotal { get; private set; }

        /// <summary>
        /// Highest above-grade level number GetSFDetailItemToAdd accepts. Above levels are numbered
        /// from 2, so a value of 3 allows two rows (levels 2 and 3).
        /// </summary>
        public int MaxAboveGradeLevels { get; set; }

        /// <summary>
        /// Highest below-grade level number accepted; below levels start at 1, so this equals the
        /// maximum row count. ValidateBelowGradeLevels trims rows down to it.
        /// </summary>
        public int MaxBelowGradeLevels { get; set; }

        /// <summary>
        /// Height cap that SetMaxSize copies into MaximumSize.
        /// </summary>
        public int MaxHeight { get; private set; }

        public int AboveGradeCount
        {
            get { return _aboveGradeItems.Count; }
        }

        public int BelowGradeCount
        {
            get { return _belowGradeItems.Count; }
        }
        #endregion

        #region Events
        public delegate void SFDetailControlSFTotalsChangedEventHandler( object sender, System.EventArgs e );

        /// <summary>
        /// Raised from SetSFTotals after every recalculation, even when neither total actually
        /// changed.
        /// </summary>
        public event SFDetailControlSFTotalsChangedEventHandler SFDetailControlSFTotalsChanged;
        #endregion

        public SFDetailControl()
        {
            // The designer-built components must exist before the language replacement walks this
            // control.
            InitializeComponent();
            LanguageReplacer.Replace( this );
        }

        /// <summary>
        /// Call this once before adding rows. A second call would subscribe the ground-row handler
        /// again.
        /// </summary>
        public void Initialize( int maxAboveGradeLevels, int maxBelowGradeLevels, int maxHeight )
        {
            MaxAboveGradeLevels = maxAboveGradeLevels;
            MaxBelowGradeLevels = maxBelowGradeLevels;
            MaxHeight = maxHeight;

            // Applies MaxHeight before the first layout so ArrangeControls centres within the
            // capped height.
            SetMaxSize();

            InitializeGroundLevel();

            ArrangeControls();
        }

        /// <summary>
        /// Adds up to numLevelsToAdd rows, numbering them after the existing rows of the chosen
        /// grade. Rows past the level cap are rejected, so fewer rows may be added, or none.
        /// </summary>
        public void AddLevelGroup( int numLevelsToAdd, int sqFtPerLevel, int pctGroundPerLevel, XVSqFtUtil.GradeType gradeType, XVSqFtUtil.CalcType calcType )
        {
            // Suspends layout so the batch of Controls additions and repositioning does not
            // relayout per row; ResumeLayout at the end releases it.
            this.SuspendLayout();

            var sfItems = new System.Collections.Generic.List<SFDetailItem>();

            switch ( gradeType )
            {
                case XVSqFtUtil.GradeType.Above:
                    // A local count is used because the list itself only grows after the loop. It
                    // advances only on success, so once a level exceeds the cap, every later
                    // iteration asks for the same rejected level.
                    var aboveGradeCount = _aboveGradeItems.Count;
                    for ( var i = 0; i < numLevelsToAdd; i++ )
                    {
                        // With 3 existing above rows this yields level 5, then 6, and so on.
                        var itemLevel = GetNextAvailableLevelNumber( aboveGradeCount, XVSqFtUtil.GradeType.Above );

                        SFDetailItem newSFDetailItem;
                        if ( GetSFDetailItemToAdd( itemLevel, sqFtPerLevel, pctGroundPerLevel, XVSqFtUtil.GradeType.Above, calcType, out newSFDetailItem ) )
                        {
                            sfItems.Add( newSFDetailItem );
                            aboveGradeCount++;
                        }
                    }

                    if ( sfItems.Count > 0 )
                    {
                        _aboveGradeItems.AddRange( sfItems );
                        // All accepted rows are added to the list and the Controls collection
                        // together, keeping both in the same order.
                        Controls.AddRange( sfItems.ToArray() );
                    }
                    break;
                case XVSqFtUtil.GradeType.Below:
                    var belowGradeCount = _belowGradeItems.Count;
                    for ( var i = 0; i < numLevelsToAdd; i++ )
                    {
                        var itemLevel = GetNextAvailableLevelNumber( belowGradeCount, XVSqFtUtil.GradeType.Below );

                        SFDetailItem newSFDetailItem;
                        if ( GetSFDetailItemToAdd( itemLevel, sqFtPerLevel, pctGroundPerLevel, XVSqFtUtil.GradeType.Below, calcType, out newSFDetailItem ) )
                        {
                            sfItems.Add( newSFDetailItem );
                            belowGradeCount++;
                        }
                    }

                    if ( sfItems.Count > 0 )
                    {
                        _belowGradeItems.AddRange( sfItems );
                        Controls.AddRange( sfItems.ToArray() );
                    }
                    break;
            }

            SetSFTotals();
            // Totals are set before layout, and focus is moved only after the rows have been
            // positioned.
            ArrangeControls();

            // Focuses the last row of that grade even if this call added nothing.
            SetFocusOnLastItemAdded( gradeType );

            this.ResumeLayout();
        }

        /// <summary>
        /// Adds a single row at the caller-given level without renumbering. Totals are raised, but
        /// the row is not repositioned here; ArrangeControls places it on the next layout pass or
        /// resize.
        /// </summary>
        public void AddAboveGradeItem( int level, int sf, int percent, XVSqFtUtil.CalcType calcType )
        {
            SFDetailItem sfDetailItem;
            if ( !GetSFDetailItemToAdd( level, sf, percent, XVSqFtUtil.GradeType.Above, calcType, out sfDetailItem ) )
            {
                return;
            }

            _aboveGradeItems.Add( sfDetailItem );
            Controls.Add( sfDetailItem );

            SetSFTotals();

            sfDetailItem.Focus();
        }

        public void AddBelowGradeItem( int level, int sf, int percent, XVSqFtUtil.CalcType calcType )
        {
            SFDetailItem sfDetailItem;
            if ( !GetSFDetailItemToAdd( level, sf, percent, XVSqFtUtil.GradeType.Below, calcType, out sfDetailItem ) )
            {
                return;
            }

            _belowGradeItems.Add( sfDetailItem );
            Controls.Add( sfDetailItem );

            SetSFTotals();

            sfDetailItem.Focus();
        }

        /// <summary>
        /// Writes the ground SF directly; any recalculation depends on the ground row raising its
        /// SF-changed event.
        /// </summary>
        public void SetGroundLevelItemSF( int sf )
        {
            _groundLevelItem.SFTotal = sf;
        }

        /// <summary>
        /// Removes and disposes every above and below row and zeroes the ground SF. The ground row
        /// itself stays, so Initialize need not run again.
        /// </summary>
        public void Reset()
        {
            foreach ( var item in _aboveGradeItems )
            {
                if ( item != null )
                {
                    Controls.Remove( item );
                    item.Dispose();
                }
            }
            // Lists are cleared after the loops, because removing entries while a foreach
            // enumerates them would throw.
            _aboveGradeItems.Clear();

            foreach ( var item in _belowGradeItems )
            {
                if ( item != null )
                {
                    Controls.Remove( item );
                    item.Dispose();
                }
            }
            _belowGradeItems.Clear();

            _groundLevelItem.SFTotal = 0;

            // Re-centres the now lone ground row, then publishes the zeroed totals.
            ArrangeControls();

            SetSFTotals();
        }

        /// <summary>
        /// Trims below-grade rows from the end, highest level first, after MaxBelowGradeLevels has
        /// been lowered. For example, with 5 rows and a cap of 3, the last two rows are removed.
        /// </summary>
        public void ValidateBelowGradeLevels()
        {
            if ( BelowGradeCount > MaxBelowGradeLevels )
            {
                var itemCountToRemove = BelowGradeCount - MaxBelowGradeLevels;

                if ( BelowGradeCount >= itemCountToRemove )
                {
                    for ( var i = 0; i < itemCountToRemove; i++ )
                    {
                        // RemoveSFDetailItem shrinks the list on each pass, so BelowGradeCount - 1
                        // always points at the current last row.
                        var belowGradeItem = _belowGradeItems[BelowGradeCount - 1];
                        if ( belowGradeItem != null )
                        {
                            RemoveSFDetailItem( belowGradeItem );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These three accessors read static members of SFDetailGroundItem, so they need no
        /// instance and ignore the current ground row.
        /// </summary>
        public static XVSqFtUtil.CalcType GetGroundItemCalcType()
        {
            return SFDetailGroundItem.CalcType;
        }

        public static int GetGroundItemLevel()
        {
            return SFDetailGroundItem.Level;
        }

        public static int GetGroundItemPercent()
        {
            return SFDetailGroundItem.PercentTotal;
        }

        /// <summary>
        /// Looks up by list position, not by level number. An empty list, an out-of-range index, or
        /// a grade other than Above or Below returns CalcType.SF.
        /// </summary>
        public XVSqFtUtil.CalcType GetDetailItemCalcType( int itemIndex, XVSqFtUtil.GradeType itemGradeType )
        {
            switch ( itemGradeType )
            {
                case XVSqFtUtil.GradeType.Above:
                    if ( ( _aboveGradeItems.Count > 0 ) && ( IsValidIndex( itemIndex, _aboveGradeItems.Count ) ) )
                    {
                        return _aboveGradeItems[itemIndex].CalcType;
                    }
                    break;
                case XVSqFtUtil.GradeType.Below:
                    if ( ( _belowGradeItems.Count > 0 ) && ( IsValidIndex( itemIndex, _belowGradeItems.Count ) ) )
                    {
                        return _belowGradeItems[itemIndex].CalcType;
                    }
                    break;
            }

            return XVSqFtUtil.CalcType.SF;
        }

        /// <summary>
        /// Same position-based lookup as GetDetailItemCalcType; it returns 0 when the index or
        /// grade does not match a row.
        /// </summary>
        public int GetDetailItemLevel( int itemIndex, XVSqFtUtil.GradeType itemGradeType )
        {
            switch ( itemGradeType )
            {
                case XVSqFtUtil.GradeType.Above:
                    if ( ( _aboveGradeItems.Count > 0 ) && ( IsValidIndex( itemIndex, _aboveGradeItems.Count ) ) )
                    {
                        return _aboveGradeItems[itemIndex].Level;
                    }
                    break;
                case XVSqFtUtil.GradeType.Below:
                    if ( ( _belowGradeItems.Count > 0 ) && ( IsValidIndex( itemIndex, _belowGradeItems.Count ) ) )
                    {
                        return _belowGradeItems[itemIndex].Level;
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Position-based lookup that returns 0 for an unmatched index or grade, which is
        /// indistinguishable from a real 0 percent.
        /// </summary>
        public int GetDetailItemPercent( int itemIndex, XVSqFtUtil.GradeType itemGradeType )
        {
            switch ( itemGradeType )
            {
                case XVSqFtUtil.GradeType.Above:
                    if ( ( _aboveGradeItems.Count > 0 ) && ( IsValidIndex( itemIndex, _aboveGradeItems.Count ) ) )
                    {
                        return _aboveGradeItems[itemIndex].PercentTotal;
                    }
                    break;
                case XVSqFtUtil.GradeType.Below:
                    if ( ( _belowGradeItems.Count > 0 ) && ( IsValidIndex( itemIndex, _belowGradeItems.Count ) ) )
                    {
                        return _belowGradeItems[itemIndex].PercentTotal;
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Position-based lookup that returns 0 SF for an unmatched index or grade.
        /// </summary>
        public int GetDetailItemSF( int itemIndex, XVSqFtUtil.GradeType itemGradeType )
        {
            switch ( itemGradeType )
            {
                case XVSqFtUtil.GradeType.Above:
                    if ( ( _aboveGradeItems.Count > 0 ) && ( IsValidIndex( itemIndex, _aboveGradeItems.Count ) ) )
                    {
                        return _aboveGradeItems[itemIndex].SFTotal;
                    }
                    break;
                case XVSqFtUtil.GradeType.Below:
                    if ( ( _belowGradeItems.Count > 0 ) && ( IsValidIndex( itemIndex, _belowGradeItems.Count ) ) )
                    {
                        return _belowGradeItems[itemIndex].SFTotal;
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Largest percent a row may hold so that ground SF × percent / 100 stays at or below
        /// 999999. A ground SF of zero yields 0.
        /// </summary>
        public static int GetMaxPercent( int groundLevelSF )
        {
            var maxPercent = 0;
            if ( groundLevelSF == 0 )
            {
                return maxPercent;
            }

            double stockGrade = groundLevelSF;
            // For a ground SF of 2000: 999999 / 2000 × 100 = 49999.95, truncated to 49999, and
            // 2000 × 49999 / 100 = 999980 stays under the cap.
            var intMaxPercent = (int)( 999999 / stockGrade * 100 );

            maxPercent = intMaxPercent;
            return maxPercent;
        }

        /// <summary>
        /// Stacks the rows top to bottom with no gaps, at Left 0, and centres the stack vertically
        /// when it fits.
        /// </summary>
        public void ArrangeControls()
        {
            var totalHeight = GetOverallHeight();

            int top;
            if ( totalHeight > Height )
            {
                top = 0;
            }
            else
            {
                // For example, a Height of 440 and a stack of 300 start at 70. When the stack is
                // taller, it starts at 0 and AutoScroll supplies a scrollbar.
                top = ( Height - totalHeight ) / 2;
            }
            // Scroll is reset first so the Top values set below are measured from the unscrolled
            // origin.
            VerticalScroll.Value = 0;

            var abCount = _aboveGradeItems.Count;
            if ( abCount > 0 )
            {
                // Iterate in reverse order so controls flow nicely "down"
                for ( var i = abCount - 1; i >= 0; i--  )
                {
                    // Reverse order puts the highest above-grade level at the top and index 0
                    // directly above the ground row.
                    var sfDetailItem = _aboveGradeItems[i];

                    sfDetailItem.Top = top;
                    sfDetailItem.Left = 0;

                    // Each row starts at the previous row's Bottom, so row heights may differ.
                    top = sfDetailItem.Bottom;
                }
            }

            _groundLevelItem.Top = top;
            _groundLevelItem.Left = 0;

            top = _groundLevelItem.Bottom;

            var beCount = _belowGradeItems.Count;
            if ( beCount > 0 )
            {
                // Below rows run forward, so level 1 sits directly under the ground row and deeper
                // levels go further down.
                for ( var i = 0; i < beCount; i++ )
                {
                    var sfDetailItem = _belowGradeItems[i];

                    sfDetailItem.Top = top;
                    sfDetailItem.Left = 0;

                    top = sfDetailItem.Bottom;
                }
            }
        }

        #region Private methods
        public int GetGroundItemSF()
        {
            return _groundLevelItem.SFTotal;
        }

        void InitializeGroundLevel()
        {
            // Ground SF changes drive SetMaxPercent and UpdateTotals for every row.
            _groundLevelItem.SFDetailGroundItemSFChanged += _groundLevelItem_SquareFootageDetailGroundItemSFChanged;

            Controls.Add( _groundLevelItem );
        }

        /// <summary>
        /// Tries to set focus to the last created sfDetailItem.  Fails if no items exist to focus in the list.
        /// </summary>
        void SetFocusOnLastItemAdded( XVSqFtUtil.GradeType gradeType )
        {
            switch ( gradeType )
            {
                case XVSqFtUtil.GradeType.Above:
                    // An empty list gives -1, which IsValidIndex rejects, so nothing is focused.
                    var abLastItemIndex = _aboveGradeItems.Count - 1;
                    if ( IsValidIndex( abLastItemIndex, _aboveGradeItems.Count ) )
                    {
                        var sfDetailItem = _aboveGradeItems[abLastItemIndex];
                        sfDetailItem.Focus();
                    }
                    break;
                case XVSqFtUtil.GradeType.Below:
                    var beLastItemIndex = _belowGradeItems.Count - 1;
                    if ( IsValidIndex( beLastItemIndex, _belowGradeItems.Count ) )
                    {
                        var sfDetailItem = _belowGradeItems[beLastItemIndex];
                        sfDetailItem.Focus();
                    }
                    break;
            }
        }

        /// <summary>
        /// Always creates a row, but returns false without initializing or wiring it when the level
        /// exceeds the grade's cap. Callers must then neither add nor show it.
        /// </summary>
        bool GetSFDetailItemToAdd( int level, int sf, int percent, XVSqFtUtil.GradeType gradeType, XVSqFtUtil.CalcType calcType, [NotNull] out SFDetailItem sfDetailItem )
        {
            sfDetailItem = new SFDetailItem();

            string headerText = "";

            switch ( gradeType )
            {
                case  XVSqFtUtil.GradeType.Above:
                    if ( level > MaxAboveGradeLevels )
                    {
                        return false;
                    }

                    headerText = GetHeaderString( level, XVSqFtUtil.GradeType.Above );
                    break;
                case XVSqFtUtil.GradeType.Below:
                    if ( level > MaxBelowGradeLevels )
                    {
                        return false;
                    }

                    headerText = GetHeaderString( level, XVSqFtUtil.GradeType.Below );
                    break;
            }

            // The row's percent cap is taken from the ground SF at creation time; later ground
            // changes update it through SetMaxPercent.
            var maxPercent = GetMaxPercent( _groundLevelItem.SFTotal );

            sfDetailItem.Initialize( headerText, maxPercent, level, sf, percent, gradeType, calcType );

            // Wiring happens only for accepted rows, so a rejected row never reaches this
            // control's handlers.
            RegisterSquareFootageDetailItemEvents( sfDetailItem );

            return true;
        }

        void RegisterSquareFootageDetailItemEvents( [NotNull] SFDetailItem item )
        {
            item.SFDetailItemRemoveClicked += _item_SquareFootageDetailItemRemoveClicked;
            item.SFDetailItemSFChanged += item_SquareFootageDetailItemSFChanged;
            item.SFDetailItemPercentChanged += item_SquareFootageDetailItemPercentChanged;
        }

        /// <summary>
        /// Recomputes only the edited row's derived value, then all totals.
        /// </summary>
        void HandleSFDetailItemChanged( [NotNull] SFDetailItem item )
        {
            var groundLevelSF = _groundLevelItem.SFTotal;

            CalculateItemTotals( groundLevelSF, item );

            SetSFTotals();
        }

        void SetSFTotals()
        {
            var groundLevelSF = _groundLevelItem.SFTotal;

            // Above-grade total counts the ground level, so it is nonzero even with no above rows.
            AboveGradeTotal = groundLevelSF + GetSectionSFTotal( _aboveGradeItems );
            BelowGradeTotal = GetSectionSFTotal( _belowGradeItems );

            OnSFDetailControlSFTotalsChanged();
        }

        /// <summary>
        /// Used when the ground SF changes. Every row's derived value is recalculated against the
        /// new ground before totals are summed.
        /// </summary>
        void UpdateTotals()
        {
            var groundLevelSF = _groundLevelItem.SFTotal;

            SetSectionTotals( groundLevelSF, _aboveGradeItems );
            SetSectionTotals( groundLevelSF, _belowGradeItems );

            SetSFTotals();
        }

        static void SetSectionTotals( int groundLevelSF, [NotNull] System.Collections.Generic.IEnumerable<SFDetailItem> sectionItems )
        {
            foreach ( var item in sectionItems )
            {
                if ( item != null )
                {
                    CalculateItemTotals( groundLevelSF, item );
                }
            }
        }

        /// <summary>
        /// Updating is held true while the derived value is written and cleared on both exits, so
        /// it is never left set.
        /// </summary>
        static void CalculateItemTotals( int groundLevelSF, [NotNull] SFDetailItem item )
        {
            item.Updating = true;

            // Zero ground SF leaves the row unchanged, since a percent of zero ground or SF
            // divided by zero has no meaning.
            if ( groundLevelSF == 0 )
            {
                item.Updating = false;
                return;
            }

            var itemSF = item.SFTotal;
            var itemPercent = item.PercentTotal;

            switch ( item.CalcType )
            {
                case XVSqFtUtil.CalcType.SF:
                    // SF mode: the percent is derived from the row's SF. For 1500 SF on a 2000
                    // ground, 75 is written, capped at GetMaxPercent.
                    var maxPct = GetMaxPercent( groundLevelSF );

                    double sf = itemSF;
                    double groundSF = groundLevelSF;
                    double pct = ( sf / groundSF ) * 100;

                    // SysMath.RoundDoubleToInt is used for rounding to avoid
                    // a dependency on the Microsoft.VisualBasic library.
                    var intPct = Core.Sys.SysMath.RoundDoubleToInt( pct );
                    var newPercent = System.Math.Min( intPct, maxPct );

                    item.PercentTotal = newPercent;
                    break;
                case XVSqFtUtil.CalcType.Percent:
                    // Percent mode: the SF is derived from the percent. 50% of a 2000 ground gives
                    // 1000 SF.
                    double dblPercent = itemPercent;
                    double gLevelSF = groundLevelSF;
                    double calcSF = gLevelSF * ( dblPercent / 100 );

                    // SysMath.RoundDoubleToInt is used for rounding to avoid
                    // a dependency on the Microsoft.VisualBasic library.
                    item.SFTotal = Core.Sys.SysMath.RoundDoubleToInt( calcSF );
                    break;
            }

            item.Updating = false;
        }

        /// <summary>
        /// Plain sum of row SF; an empty section gives 0.
        /// </summary>
        static int GetSectionSFTotal( [NotNull] System.Collections.Generic.IEnumerable<SFDetailItem> sectionItems )
        {
            var sfTotal = 0;
            foreach ( var item in sectionItems )
            {
                sfTotal += item.SFTotal;
            }

            return sfTotal;
        }

        /// <summary>
        /// Removes the row from its grade list, renumbers the remaining rows so levels stay
        /// contiguous, then detaches and disposes it before relayout and totals.
        /// </summary>
        void RemoveSFDetailItem( [NotNull] SFDetailItem item )
        {
            var gType = item.GradeType;

            switch ( gType )
            {
                case XVSqFtUtil.GradeType.Above:
                    _aboveGradeItems.Remove( item );
                    // For example, removing level 3 from above levels 2, 3, 4 renumbers the rest
                    // to 2 and 3.
                    SetLevelNumbers( _aboveGradeItems, gType );
                    break;
                case XVSqFtUtil.GradeType.Below:
                    _belowGradeItems.Remove( item );
                    SetLevelNumbers( _belowGradeItems, gType );
                    break;
            }

            // The row is detached from Controls before Dispose, and ArrangeControls runs
            // afterwards so the gap closes.
            Controls.Remove( item );

            item.Dispose();

            ArrangeControls();

            SetSFTotals();
        }

        void OnSFDetailControlSFTotalsChanged()
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null reference.
            var handler = SFDetailControlSFTotalsChanged;
            if ( handler != null )
            {
                handler( this, System.EventArgs.Empty );
            }
        }

        /// <summary>
        /// Builds the localized row caption for a level; None or any other grade yields an empty
        /// caption.
        /// </summary>
        static string GetHeaderString( int level, XVSqFtUtil.GradeType gradeType )
        {
            string sHeader;

            switch ( gradeType )
            {
                case XVSqFtUtil.GradeType.Above:
                    sHeader = XVRes.ABOVE_GRADE_LEVEL_0COLON( level );
                    break;
                case XVSqFtUtil.GradeType.Below:
                    sHeader = XVRes.BELOW_GRADE_LEVEL_0COLON( level );
                    break;
                case XVSqFtUtil.GradeType.None:
                default:
                    sHeader = "";
                    break;
            }

            return sHeader;
        }

        /// <summary>
        /// Pushes the cap derived from the current ground SF to every row. It runs before
        /// UpdateTotals so recalculated percents use the new cap.
        /// </summary>
        void SetMaxPercent()
        {
            var maxPercent = GetMaxPercent( _groundLevelItem.SFTotal );

            foreach ( var item in _aboveGradeItems )
            {
                item.MaxPercent = maxPercent;
            }

            foreach ( var item in _belowGradeItems )
            {
                item.MaxPercent = maxPercent;
            }
        }

        /// <summary>
        /// Above-grade levels start at 2 and below-grade levels at 1: with count 0 this returns 2
        /// for Above and 1 for Below.
        /// </summary>
        static int GetNextAvailableLevelNumber( int gradeTypeCount, XVSqFtUtil.GradeType gradeType )
        {
            switch ( gradeType )
            {
                case XVSqFtUtil.GradeType.Above:
                    return gradeTypeCount + 2;
            }

            return gradeTypeCount + 1;
        }

        /// <summary>
        /// Sum of all row heights plus the ground row, used by ArrangeControls to decide between
        /// centring and starting at the top.
        /// </summary>
        int GetOverallHeight()
        {
            var height = 0;

            // Above grade levels
            height += GetSectionHeight( _aboveGradeItems );

            // Below grade levels
            height += GetSectionHeight( _belowGradeItems );

            // Ground level
            height += _groundLevelItem.Height;

            return height;
        }

        static int GetSectionHeight( [NotNull] System.Collections.Generic.IEnumerable<SFDetailItem> sectionItems )
        {
            var height = 0;
            foreach ( var item in sectionItems )
            {
                height += item.Height;
            }

            return height;
        }

        /// <summary>
        /// True only for 0 ≤ index &lt; listCount, so an empty list rejects every index.
        /// </summary>
        static bool IsValidIndex( int index, int listCount )
        {
            return index >= 0 && index < listCount;
        }

        /// <summary>
        /// Rewrites each row's level and caption from its list position: above rows become 2, 3, …,
        /// and below rows become 1, 2, ….
        /// </summary>
        static void SetLevelNumbers( [NotNull] System.Collections.Generic.IList<SFDetailItem> sectionItems, XVSqFtUtil.GradeType gradeType )
        {
            var itemCount = sectionItems.Count;
            for ( var i = 0; i < itemCount; i++ )
            {
                var item = sectionItems[i];
                switch ( gradeType )
                {
                    case XVSqFtUtil.GradeType.Above:
                    {
                        var level = i + 2;
                        var headerText = GetHeaderString( level, XVSqFtUtil.GradeType.Above );

                        item.Level = level;
                        item.UpdateHeaderText( headerText );
                    }
                break;
                    case XVSqFtUtil.GradeType.Below:
                    {
                        var level = i + 1;
                        var headerText = GetHeaderString( level, XVSqFtUtil.GradeType.Below );

                        item.Level = level;
                        item.UpdateHeaderText( headerText );
                    }
                break;
                }
            }
        }
        #endregion

        #region Private event handlers
        /// <summary>
        /// Senders that are not SFDetailItem are ignored, for this and the other row handlers.
        /// </summary>
        void _item_SquareFootageDetailItemRemoveClicked( object sender, System.EventArgs e )
        {
            var item = sender as SFDetailItem;
            if ( item == null )
            {
                return;
            }

            RemoveSFDetailItem( item );
        }

        void item_SquareFootageDetailItemSFChanged( object sender, System.EventArgs e )
        {
            var item = sender as SFDetailItem;
            if ( item == null )
            {
                return;
            }

            // SF and percent edits share one path; CalculateItemTotals uses the row's CalcType to
            // decide which value it derives.
            HandleSFDetailItemChanged( item );
        }

        void item_SquareFootageDetailItemPercentChanged( object sender, System.EventArgs e )
        {
            var item = sender as SFDetailItem;
            if ( item == null )
            {
                return;
            }

            HandleSFDetailItemChanged( item );
        }

        /// <summary>
        /// Order matters: caps are refreshed first, then each row is recalculated and the totals
        /// are raised.
        /// </summary>
        void _groundLevelItem_SquareFootageDetailGroundItemSFChanged( object sender, System.EventArgs e )
        {
            SetMaxPercent();
            UpdateTotals();
        }
        #endregion

        #region Private base event handler overrides
        void SFDetailControl_SizeChanged( object sender, System.EventArgs e )
        {
            // Re-centres the stack whenever the control's height changes.
            ArrangeControls();
        }

        /// <summary>
        /// On every paint, the parent's back color is adopted and the row striping is reapplied, so
        /// a parent color change shows on the next repaint.
        /// </summary>
        protected override void OnPaint( PaintEventArgs e )
        {
            if ( Parent != null )
            {
                BackColor = Parent.BackColor;
            }

            ResetColors();
        }
        #endregion

        void SetMaxSize()
        {
            // Only the height is capped; the existing maximum width is kept.
            var maxSize = new System.Drawing.Size( MaximumSize.Width, MaxHeight );

            MaximumSize = maxSize;
        }

        /// <summary>
        /// Stripes each section from its index 0: even rows get the system Control color and odd
        /// rows get this control's BackColor. The ground row always takes BackColor.
        /// </summary>
        void ResetColors()
        {
            var aboveGradeCount = _aboveGradeItems.Count;
            for ( var i = 0; i < aboveGradeCount; i++ )
            {
                var item = _aboveGradeItems[i];
                item.BackColor = ( i % 2 == 0 ) 
                    ? System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.Control ) 
                    : BackColor;
            }

            _groundLevelItem.SetBackColor( BackColor );

            var belowGradeCount = _belowGradeItems.Count;
            for ( var i = 0; i < belowGradeCount; i++ )
            {
                var item = _belowGradeItems[i];
                item.BackColor = ( i % 2 == 0 ) 
                    ? System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.Control ) 
                    : BackColor;
            }
        }

        /// <summary>
        /// Handles the Dispose event of the control.
        /// </summary>
        /// <param name="disposing">Indicates whether to release the managed code.</param>
        protected override void Dispose( bool disposing )
        {
            // The designer container, which owns the error provider, is disposed only on an
            // explicit Dispose; base.Dispose handles the child controls.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Designer
        // Required designer variable.
        IContainer components;
        /// <summary>
        /// Created inside components by InitializeComponent and attached to this control, so it is
        /// released when components is disposed.
        /// </summary>
        System.Windows.Forms.ErrorProvider _epBasementUnfinished;

        #endregion
    }
}
// ReSharper restore RedundantNameQualifier
