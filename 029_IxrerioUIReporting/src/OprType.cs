using System;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Enum for Operation Attribute on a item.
    /// </summary>
    public enum OprType
    {
        /// <summary>
        /// Selects which kind of editor or value handling an item attribute uses. Each member names
        /// the attribute kind, for example a color, a font dialog, a date format or a token list.
        /// </summary>
        OprActivity,
        OprAlignment,
        OprBool,
        OprBoolAll,
        OprBorderStyle,
        OprColor,
        OprDialogFont,
        OprDialogPercentageOf,
        OprCoverage,
        OprNegativeSymbol,
        OprOP,
        OprProfile,
        OprRepairBy,
        OprSubTotal,
        OprText,
        OprValType,
        OprWrapStyle,
        OprTimeFormat,
        OprDateFormat,
        OprDirection,
        OprMarkType,
        OprNoneMarkType,
        OprSizeMode,
        OprImageAlign,
        OprDialogOpen,
        OprAssociated,
        OprItemCnt,
        OprTokenList,
        OprAllTokenList,
        OprIterativeSecBool,
        /// <summary>
        /// Page Footer related property
        /// </summary>
        OprPageFooter,
        OprDecimal,
        /// <summary>
        /// Header Footer related property
        /// </summary>
        OprPageHeader,
        OprExternalPdfDialogOpen,
        OprDoNotWrapOn
    }
}
