/*
 * Copies one activity summary, including its nested assembly list, onto another, and orders two
 * summaries field by field. CopyTo moves more fields than Compare reads, so copying yields a
 * summary that compares as 0 to its source.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumActivityDocExtensions
    {
        public static void CopyTo(this ISumActivityDoc source, ISumActivityDoc dest)
        {
            // This clears dest's existing assemblies and refills them from the source.
            source.SumAssemblies.CopyTo(dest.SumAssemblies);
            dest.Act = source.Act;
            dest.Factor = source.Factor;
            dest.LabBase = source.LabBase;
            dest.LabMarkup = source.LabMarkup;
            dest.LabBurden = source.LabBurden;
            dest.MatCS = source.MatCS;
            dest.MatNCS = source.MatNCS;
            dest.Equ = source.Equ;
            dest.Mkt = source.Mkt;
            dest.HomeAdj = source.HomeAdj;
            dest.PhaseID = source.PhaseID;
            dest.UnitPriceModified = source.UnitPriceModified;
            dest.SoftCostsModified = source.SoftCostsModified;
            dest.TradeModified = source.TradeModified;
            dest.Tags = source.Tags;
        }

        /// <summary>
        /// Factor, PhaseID, the three modified flags and Tags are not compared, so summaries that
        /// differ only in those fields compare as 0.
        /// </summary>
        public static int Compare(this ISumActivityDoc self, ISumActivityDoc peer)
        {
            int cmp;
            // Act is compared first, ordinally. The remaining fields are then compared in the
            // order below, and the first one that differs decides.
            if ((cmp = string.CompareOrdinal(self.Act, peer.Act)) != 0)
                return cmp;
            if ((cmp = self.LabBase.CompareTo(peer.LabBase)) != 0)
                return cmp;
            if ((cmp = self.LabMarkup.CompareTo(peer.LabMarkup)) != 0)
                return cmp;
            if ((cmp = self.LabBurden.CompareTo(peer.LabBurden)) != 0)
                return cmp;
            if ((cmp = self.MatCS.CompareTo(peer.MatCS)) != 0)
                return cmp;
            if ((cmp = self.MatNCS.CompareTo(peer.MatNCS)) != 0)
                return cmp;
            if ((cmp = self.Equ.CompareTo(peer.Equ)) != 0)
                return cmp;
            if ((cmp = self.Mkt.CompareTo(peer.Mkt)) != 0)
                return cmp;
            if ((cmp = self.HomeAdj.CompareTo(peer.HomeAdj)) != 0)
                return cmp;
            // The assembly lists decide only when every scalar field ties.
            return self.SumAssemblies.Compare(peer.SumAssemblies);
        }
    }
}
