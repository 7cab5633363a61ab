/*
 * Holds eight numeric group variables, W, C, F, PC, PF, SW, LW and V, read by name from a group.
 * Assign copies all eight and Add sums them field by field. WC and SY are derived on each read.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class DimVars
    {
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

        public DimVars(DimVars peer) => Assign(peer);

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
        /// Adds field by field, so merging groups sums each variable separately.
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
            get => _W;
            set => _W = value;
        }

        public double C
        {
            get => _C;
            set => _C = value;
        }

        public double F
        {
            get => _F;
            set => _F = value;
        }

        public double PC
        {
            get => _PC;
            set => _PC = value;
        }

        public double PF
        {
            get => _PF;
            set => _PF = value;
        }

        public double LW
        {
            get => _LW;
            set => _LW = value;
        }

        public double SW
        {
            get => _SW;
            set => _SW = value;
        }

        /// <summary>
        /// For example, W 40 and C 12 give 52.
        /// </summary>
        public double WC => _W + _C;

        /// <summary>
        /// Divides F by 9. For example, F 90 gives SY 10.
        /// </summary>
        public double SY => _F / 9.0;

        public double V
        {
            get => _V;
            set => _V = value;
        }

        public void FillFromGrp(EstDataBase estData, IGroupingDoc grp, IGeneralDataProvider provider)
        {
            int grpId = grp.ID;

            if (estData.GetVariableValueForGrp(grpId, 0, "W", out object obj, false, provider, null))
            {
                W = System.Convert.ToDouble(obj);
            }

            if (estData.GetVariableValueForGrp(grpId, 0, "C", out obj, false, provider, null))
            {
                C = System.Convert.ToDouble(obj);
            }

            if (estData.GetVariableValueForGrp(grpId, 0, "F", out obj, false, provider, null))
            {
                F = System.Convert.ToDouble(obj);
            }

            if (estData.GetVariableValueForGrp(grpId, 0, "PC", out obj, false, provider, null))
            {
                PC = System.Convert.ToDouble(obj);
            }

            if (estData.GetVariableValueForGrp(grpId, 0, "PF", out obj, false, provider, null))
            {
                PF = System.Convert.ToDouble(obj);
            }

            if (estData.GetVariableValueForGrp(grpId, 0, "LW", out obj, false, provider, null))
            {
                LW = System.Convert.ToDouble(obj);
            }

            if (estData.GetVariableValueForGrp(grpId, 0, "SW", out obj, false, provider, null))
            {
                SW = System.Convert.ToDouble(obj);
            }

            if (estData.GetVariableValueForGrp(grpId, 0, "V", out obj, false, provider, null))
            {
                V = System.Convert.ToDouble(obj);
            }
        }

        /// <summary>
        /// Takes the estimate data from the settings and delegates to the overload above.
        /// </summary>
        public void FillFromGrp(Settings settings, IGroupingDoc grp, IGeneralDataProvider provider) => FillFromGrp(settings.EstData, grp, provider);
    }
}
