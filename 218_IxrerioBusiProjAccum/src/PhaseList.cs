/*
 * Keeps totals per phase, keyed and sorted by phase code, with each entry a PhaseInfo. A transfer
 * item's breakdown is split by activity. Each part is merged into the phase recorded on the
 * matching transfer item activity, and the phase is created on first use.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.ProjAccum
{
    public class PhaseList : SysSortedList<int, PhaseInfo>
    {
        public PhaseList()
        {}
        public PhaseList( PhaseList peer )
        {
            Add( peer );
        }
        public void Assign( PhaseList peer )
        {
            Clear();
            Add( peer );
        }
        /// <summary>
        /// Copies only phases not already present; an existing entry with the same code is kept
        /// unchanged, not merged. Assign clears first, so there every peer phase is copied.
        /// </summary>
        private void Add( PhaseList peer )
        {
            for( int i = 0, c = peer.Count; i < c; i++ )
            {
                int targetPhase = peer.Keys[i];
                PhaseInfo srcInfo = peer.Values[i];
                if( !TryGetValue( targetPhase, out PhaseInfo targetInfo ) )
                {
                    PhaseInfo info = new PhaseInfo( srcInfo );
                    this[targetPhase] = info;
                }
            }
        }

        public void Add(Settings settings, TransferItemDoc trItem, ActivityBreakdown item)
        {
            bool addAct = false;
            bool remAct = false;
            bool toAct = false;
            string itemAct = trItem.Act;
            // Act "-" routes only the removal part, "+" only the addition part and "&" both; any
            // other code routes the part under that same code. Example: Act "&" with the "-"
            // activity in phase 2 and "+" in phase 5 adds the removal totals to phase 2 and the
            // addition totals to phase 5.
            if( itemAct == "-" )
            {
                remAct = true;
            }
            else if( itemAct == "+" )
            {
                addAct = true;
            }
            else if( itemAct == "&" )
            {
                toAct = true;
            }
            if( (remAct || toAct) && item.TryGetValue( "-", out ActivityInfo actInfo ))
            {
                TransferItemActivityDoc tiad = trItem.FindActivity( "-" );
                // If the item has no activity document for the code, this part is dropped and no
                // phase receives it.
                if( (object)tiad != null )
                    AddPart( tiad.PhaseID, "-", actInfo.ActTotals );
            }
            if( (addAct || toAct) && item.TryGetValue( "+", out actInfo ))
            {
                TransferItemActivityDoc tiad = trItem.FindActivity( "+" );
                if( (object)tiad != null )
                    AddPart( tiad.PhaseID, "+", actInfo.ActTotals );
            }
            if( !remAct && !addAct && !toAct && item.TryGetValue( itemAct, out actInfo ))
            {
                TransferItemActivityDoc tiad = trItem.FindActivity( itemAct );
                if( (object)tiad != null )
                    AddPart( tiad.PhaseID, itemAct, actInfo.ActTotals );
            }
        }
        /// <summary>
        /// Merges into the existing phase, or starts a new phase seeded with this part.
        /// </summary>
        private void AddPart(int phaseCode, string actCode, RepairedByBreakdown totals)
        {
            if( TryGetValue( phaseCode, out PhaseInfo info ) )
                info.Add( actCode, totals );
            else
            {
                info = new PhaseInfo( phaseCode, actCode, totals );
                this[phaseCode] = info;
            }
        }
        
    }
}
