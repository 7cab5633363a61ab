/*
 * Holds the estimate, its coverages and the shared state for the flood coverage editor, plus row
 * and default collections that are set from outside. The constructor uses Refresh for the first
 * load. Refresh repoints ED, Coverages and Xm8State together at a given estimate and leaves
 * AllCoverages and DefaultCoverages untouched.
 */
using System.Collections.ObjectModel;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class FloodCoverageModel : IInspectionModel
    {
        public FloodCoverageModel(EstData estData, bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
            Refresh(estData);            
        }

        /// <summary>
        /// Call this again after switching estimates; estData must be non-null.
        /// </summary>
        internal void Refresh(EstData estData)
        {
            ED = estData;
            this.Coverages = estData.Adm.CoverageLossInfo.Coverages;
            this.Xm8State = estData.Xm8State;
        }

        public ObservableCollection<FloodCoverageRow> AllCoverages { get; set; }

        public EstData ED { get; private set; }

        public IXm8State Xm8State { get; private set; }

        public CoveragesDoc Coverages { get; private set; }

        public FloodCoverageDefaultsDoc DefaultCoverages { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
