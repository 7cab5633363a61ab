/*
 * Base holding five category totals, each a pair of non-PWI and PWI amounts, which stay null until
 * Initialize runs.
 */
using Jalterel.Core.Project.ProjDoc;


namespace Jalterel.Core.Project.Accumulation
{
    public class ItemComponentTotalAmts
    {
        public NonPwiAndPwiAmts EquipmentTotal { get; internal set; }
        public NonPwiAndPwiAmts HOLaborTotal { get; internal set; }
        public NonPwiAndPwiAmts RetLaborTotal { get; internal set; }
        public NonPwiAndPwiAmts MaterialTotal { get; internal set; }
        public NonPwiAndPwiAmts FeeTotal { get; internal set; }
        
        /// <summary>
        /// Replaces all five totals with new instances, discarding any earlier sums.
        /// </summary>
        public void Initialize()
        {
            EquipmentTotal = new NonPwiAndPwiAmts();
            HOLaborTotal = new NonPwiAndPwiAmts();
            RetLaborTotal = new NonPwiAndPwiAmts();
            MaterialTotal = new NonPwiAndPwiAmts();
            FeeTotal = new NonPwiAndPwiAmts();
        }
    }
}
