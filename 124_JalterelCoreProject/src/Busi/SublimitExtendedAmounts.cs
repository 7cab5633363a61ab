using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Extended price data keyed by sublimit ID.
    /// </summary>
    public class SublimitExtendedAmounts : SysSortedList<int, ExtendedPriceData>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SublimitExtendedAmounts"/> class.
        /// </summary>
        public SublimitExtendedAmounts( )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SublimitExtendedAmounts"/> class.
        /// </summary>
        /// <param name="peer">The peer.</param>
        public SublimitExtendedAmounts( SublimitExtendedAmounts peer )
            : base( peer )
        {
        }
        #endregion Constructors

        #region SetAmount

        /// <summary>
        /// Adds the specified sublimit ID.
        /// </summary>
        /// <param name="sublimitID">The sublimit ID.</param>
        /// <param name="itemEPD">The item EPD.</param>
        public void Add( int sublimitID, ExtendedPriceData itemEPD )
        {
            ExtendedPriceData sublimitEPD;
            // Adding to an existing sublimit combines the amounts instead of throwing on the
            // duplicate key; for example 100 then 40 under one ID stores 140.
            if ( TryGetValue( sublimitID, out sublimitEPD ) )
            {
                // The stored value is replaced with the combined result from ExtendedPriceData's +
                // operator.
                this[sublimitID] = sublimitEPD + itemEPD;
            }
            else
            {
                base.Add( sublimitID, itemEPD );
            }
        }
        #endregion SetAmount

        #region GetAmount

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <param name="sublimitIDs">The sublimit I ds.</param>
        /// <returns></returns>
        public ExtendedPriceData GetExtPriceData( ISet<int> sublimitIDs )
        {
            if ( sublimitIDs == null )
            {
                // Returns the stored instance itself, not a copy, when there is exactly one
                // sublimit.
                if ( Count == 1 )
                    return this.Values[0];

                // A null set means all sublimits; an empty collection gives a fresh default
                // ExtendedPriceData.
                var firstSum = new ExtendedPriceData( );
                return Values.Aggregate( firstSum, ( current, epd ) => ( current + epd ) );
            }
            // A non-null set sums only the listed IDs; IDs not present add nothing, and an empty
            // set gives the default value.
            var sum = new ExtendedPriceData( );
            foreach ( int sublimitID in sublimitIDs )
            {
                ExtendedPriceData sublimitEpd;
                if ( TryGetValue( sublimitID, out sublimitEpd ) )
                    sum += sublimitEpd;
            }
            return sum;
        }
        #endregion GetAmount

        #region OPERATORS

        /// <summary>
        /// Addition between left and right assignment.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        internal static void Add( SublimitExtendedAmounts left, SublimitExtendedAmounts right )
        {
            // Merges right into left in place: shared keys are added together, and keys only in
            // right are added to a default value.
            for ( int i = 0; i < right.Count; i++ )
            {
                int key = right.Keys[i];

                ExtendedPriceData epd;
                if ( !left.TryGetValue( key, out epd ) )
                    epd = new ExtendedPriceData( );

                left[key] = epd + right[key];
            }
        }

        /// <summary>
        /// Operator +s the specified left.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns></returns>
        public static SublimitExtendedAmounts operator +( SublimitExtendedAmounts left, SublimitExtendedAmounts right )
        {
            // Works on a copy so neither operand is changed by the + operator.
            var result = new SublimitExtendedAmounts( left );
            Add( result, right );
            return result;
        }

        /// <summary>
        /// Subtracts the specified left.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        internal static void Subtract( SublimitExtendedAmounts left, SublimitExtendedAmounts right )
        {
            // Keys only in right are subtracted from a default value, for example 0 − 25 gives
            // −25, so results can be negative.
            for ( int i = 0; i < right.Count; i++ )
            {
                int key = right.Keys[i];

                ExtendedPriceData epd;
                if ( !left.TryGetValue( key, out epd ) )
                    epd = new ExtendedPriceData( );

                left[key] = epd - right[key];
            }
        }

        /// <summary>
        /// Operator -s the specified left.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns></returns>
        public static SublimitExtendedAmounts operator -( SublimitExtendedAmounts left, SublimitExtendedAmounts right )
        {
            // Works on a copy so neither operand is changed by the − operator; keys only in left
            // stay as they were.
            var result = new SublimitExtendedAmounts( left );
            Subtract( result, right );
            return result;

        }

        #endregion
    }
}
