/*
 * Declares callback delegates for completing an estimate, an administrative estimate download and
 * a price-list change (old and new codes, parent window and price list), plus a three-state
 * validation result enum.
 */
using System.Windows.Forms;
using Core.Sys;
using Ixrerio.Busi.EstimateData;

using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Low;
using Ixrerio.UI.Proj;
using Ixrerio.UI.WizardPrefs;

namespace Ixrerio.UI.EWD
{
    public delegate bool CompleteEstDelegate();

    public delegate bool AdminDownloadEstDelegate();

    public delegate void PriceListChangedDelegate(string oldPLCode, string PLCode, IWin32Window parent, Ixrerio.Busi.EDPL.EDPL edpl);

    public enum ValidationStatusEnum
    {
        Success,
        Failure,
        Warning
    }
}
