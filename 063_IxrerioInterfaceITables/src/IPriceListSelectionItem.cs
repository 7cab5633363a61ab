/*
 * Declares read-only price-list summary properties: name and culture, profile code, description,
 * timestamps, currency, flags and protection settings.
 */
using Core.Sys;
using Core.Sys.NoRes;

namespace Ixrerio.Interface.ITables
{
    public interface IPriceListSelectionItem
    {
        #region Properties

        string Name { get; }
        string Culture { get; }
        /// <summary>
        /// ProfileCode is the only property here marked NotNull, so implementers are expected not
        /// to return null for it.
        /// </summary>
        [NotNull]
        string ProfileCode { get; }
        string Description { get; }
        bool FendanexPricing { get; }
        XWDateTime Created { get; }
        XWDateTime Modified { get; }
        int CurrencyID { get; }
        int Flags { get; }
        bool PasswordProtected { get;  }
        bool ProtectModify { get;  }
        bool ProtectDelete { get;  }
        bool ProtectDuplicate { get;  }

        #endregion
    }
}
