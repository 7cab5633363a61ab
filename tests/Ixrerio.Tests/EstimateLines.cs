using Ixrerio.Busi.Transfer;

namespace Ixrerio.Tests
{
    /// <summary>The line item the estimate tests add: 100 SF of 1/2" drywall, material 1.00 and labor 2.00 a unit.</summary>
    internal static class EstimateLines
    {
        public static TransferItemDoc Drywall(int coverage)
        {
            var line = TransferItemDoc.Create();
            line.Cat = "DRY";
            line.Sel = "1/2";
            line.Act = "+";
            line.Unit = "SF";
            line.Desc = "Drywall";
            line.Calc = "100";
            line.Qty = 100;
            line.KnownCoverageID = coverage;
            TransferItemActivityDoc act = line.FindActivityCreateIfNeeded("+");
            act.MatNCS = 1.00;
            act.LabBase = 2.00;
            return line;
        }
    }
}
