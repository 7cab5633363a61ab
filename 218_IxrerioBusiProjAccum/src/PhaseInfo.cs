/*
 * Pairs a phase code with an ActivityBreakdown of totals for that phase, which the Add methods
 * keep extending. Each constructor builds its own breakdown object from its input rather than
 * keeping the caller's reference.
 */
using Core.Sys;

namespace Ixrerio.Busi.ProjAccum
{
    public class PhaseInfo
    {
        private int _phaseCode;
        [NotNull] private ActivityBreakdown _phaseTotals = new ActivityBreakdown();

        /// <summary>
        /// A null peer leaves the defaults in place: phase code 0 and an empty breakdown.
        /// </summary>
        public PhaseInfo( PhaseInfo peer )
        {
            Assign( peer );
        }

        public PhaseInfo( int phaseCode, ActivityBreakdown itemTotals )
        {
            _phaseCode = phaseCode;
            _phaseTotals = new ActivityBreakdown( itemTotals );
        }

        public PhaseInfo( int phaseCode, string actCode, RepairedByBreakdown totals )
        {
            _phaseCode = phaseCode;
            _phaseTotals = new ActivityBreakdown( actCode, totals );
        }

        public void Assign( PhaseInfo peer )
        {
            // A null peer is ignored, so the current code and totals stay as they were.
            if( peer != null )
            {
                _phaseCode = peer._phaseCode;
                _phaseTotals = new ActivityBreakdown( peer._phaseTotals );
            }
        }

        public void Add( ActivityBreakdown actBD )
        {
            _phaseTotals.Add( actBD );
        }

        public void Add( string actCode, RepairedByBreakdown totals )
        {
            _phaseTotals.Add( actCode, totals );
        }


        public int phaseCode
        {
            get { return _phaseCode; }
            set { _phaseCode = value; }
        }

        [NotNull]
        public ActivityBreakdown phaseTotals
        {
            // Returns the live breakdown, so changes made through it alter this phase's totals.
            get { return _phaseTotals; }
        }
    }
}
