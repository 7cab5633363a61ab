/*
 * Holds eight numeric dimension variables for a grouping, read by name from the estimate's
 * grouping variables. FillFromGrp looks up each name and sets only the ones the lookup reports as
 * found, leaving the rest at their earlier values, which are zero for a new instance. From outside
 * the values are write-only. They move between instances only through Assign, which copies all
 * eight, and Add, which sums them field by field. Totals for several groupings can therefore be
 * built by filling one instance per grouping and adding each into an accumulator.
 */
using System;

using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class DimVars
    {
        /// <summary>
        /// These are the backing values for the setters below, and all start at zero.
        /// </summary>
        private double _W;
        private double _C;
        private double _F;
        private double _PC;
        private double _PF;
        private double _SW;
        private double _LW;
        private double _V;
        public DimVars()
        {
        }

        public DimVars(DimVars peer)
        {
            Assign(peer);
        }

        public void Assign(DimVars peer)
        {
            _W = peer._W;
            _C = peer._C;
            _F = peer._F;
            _PC = peer._PC;
            _PF = peer._PF;
            _SW = peer._SW;
            _LW = peer._LW;
            _V = peer._V;
        }

        /// <summary>
        /// Adds field by field: W of 10 plus a peer W of 5 leaves 15 here and 5 in the peer.
        /// </summary>
        public void Add(DimVars peer)
        {
            _W += peer._W;
            _C += peer._C;
            _F += peer._F;
            _PC += peer._PC;
            _PF += peer._PF;
            _SW += peer._SW;
            _LW += peer._LW;
            _V += peer._V;
        }

        public double W
        {
            set
            {
                _W = value;
            }
        }

        public double C
        {
            set
            {
                _C = value;
            }
        }

        public double F
        {
            set
            {
                _F = value;
            }
        }

        public double PC
        {
            set
            {
                _PC = value;
            }
        }

        public double PF
        {
            set
            {
                _PF = value;
            }
        }

        public double LW
        {
            set
            {
                _LW = value;
            }
        }

        public double SW
        {
            set
            {
                _SW = value;
            }
        }

        public double V
        {
            set
            {
                _V = value;
            }
        }

        public void FillFromGrp(EstDataBase estData, IGroupingDoc grp, IGeneralDataProvider provider)
        {
            object varValue;
            int grpID = grp.ID;
            // A failed lookup leaves the field as it was. Calling this on an instance already
            // filled from another grouping keeps that grouping's value for any variable this one
            // lacks.
            if (estData.GetVariableValueForGrp(grpID, 0, "W", out varValue, false, provider, (ITransferItemDoc)null))
            {
                W = Convert.ToDouble(varValue);
            }
            if (estData.GetVariableValueForGrp(grpID, 0, "C", out varValue, false, provider, (ITransferItemDoc)null))
            {
                C = Convert.ToDouble(varValue);
            }
            if (estData.GetVariableValueForGrp(grpID, 0, "F", out varValue, false, provider, (ITransferItemDoc)null))
            {
                F = Convert.ToDouble(varValue);
            }
            if (estData.GetVariableValueForGrp(grpID, 0, "PC", out varValue, false, provider, (ITransferItemDoc)null))
            {
                PC = Convert.ToDouble(varValue);
            }
            if (estData.GetVariableValueForGrp(grpID, 0, "PF", out varValue, false, provider, (ITransferItemDoc)null))
            {
                PF = Convert.ToDouble(varValue);
            }
            if (estData.GetVariableValueForGrp(grpID, 0, "LW", out varValue, false, provider, (ITransferItemDoc)null))
            {
                LW = Convert.ToDouble(varValue);
            }
            if (estData.GetVariableValueForGrp(grpID, 0, "SW", out varValue, false, provider, (ITransferItemDoc)null))
            {
                SW = Convert.ToDouble(varValue);
            }
            if (estData.GetVariableValueForGrp(grpID, 0, "V", out varValue, false, provider, (ITransferItemDoc)null))
            {
                V = Convert.ToDouble(varValue);
            }
        }

        public void FillFromGrp(Settings settings, IGroupingDoc grp, IGeneralDataProvider provider)
        {
            // Forwards to the overload that takes the settings' EstData.
            FillFromGrp(settings.EstData, grp, provider);
        }
    }
}
