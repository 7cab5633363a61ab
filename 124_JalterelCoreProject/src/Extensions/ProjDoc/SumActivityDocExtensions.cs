/*
 * Copies every field of one summary activity into another and orders two activities. CopyTo first
 * copies the nested assemblies through their collection CopyTo, which clears the destination list
 * and rebuilds it from new items, and then assigns the scalar fields. Compare checks fields in a
 * fixed order and returns at the first difference.
 */
using System;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumActivityDocExtensions
    {
        public static void CopyTo(this ISumActivityDoc source, ISumActivityDoc dest)
        {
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

        public static int Compare(this ISumActivityDoc self, ISumActivityDoc peer)
        {
            // Act is compared ordinally first, then the cost fields, and the assemblies come last,
            // so the assemblies only count when every earlier field is equal. Factor, PhaseID,
            // Tags and the three modified flags are copied by CopyTo but play no part in this
            // ordering.
            var code = string.CompareOrdinal(self.Act, peer.Act);
            if (code != 0)
                return code;

            code = self.LabBase.CompareTo(peer.LabBase);
            if (code != 0)
                return code;

            code = self.LabMarkup.CompareTo(peer.LabMarkup);
            if (code != 0)
                return code;

            code = self.LabBurden.CompareTo(peer.LabBurden);
            if (code != 0)
                return code;

            code = self.MatCS.CompareTo(peer.MatCS);
            if (code != 0)
                return code;

            code = self.MatNCS.CompareTo(peer.MatNCS);
            if (code != 0)
                return code;

            code = self.Equ.CompareTo(peer.Equ);
            if (code != 0)
                return code;

            code = self.Mkt.CompareTo(peer.Mkt);
            if (code != 0)
                return code;

            code = self.HomeAdj.CompareTo(peer.HomeAdj);
            if (code != 0)
                return code;

            code = self.SumAssemblies.Compare( peer.SumAssemblies );

            return code;
        }
    }
}
