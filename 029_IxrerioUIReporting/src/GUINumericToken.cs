/*
 * Adds a numeric token's formatting settings to the text token's property-grid entries, each built
 * from the token's current value and placed in the formatting group. A Customizable entry, in the
 * layout group, is added only when permanent templates may be modified. Flags are edited through
 * combo boxes, and decimal places as free text.
 */
using System.Collections.Generic;
using Core.Rpt.Data;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Core.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Reporting
{
    /// <summary> GUI representation of a numeric token</summary>
    internal class GUINumericToken : GUITextToken
    {
        /// <summary></summary>
        internal GUINumericToken(IXm8State xm8State, float x, float y, float width, float height)
            : base(xm8State, x, y, width, height)
        {
        }
        internal GUINumericToken(IXm8State xm8State)
            : base(xm8State)
        {
        }

        /// <summary></summary>
        internal override List<PropertyInfo> GetProperties()
        {
            List<PropertyInfo> infoList = base.GetProperties();

            NumericToken grToken = (NumericToken)MyToken;

            PropertyInfo info;
            string group = RS.REP_UI_PROP_FORMATTING;

            info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.CurrencySym, grToken.CurrencySymbol.ToString(), group, CellEditorType.ComboBox);
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.DecimalPlaces, grToken.DecimalPlaces.ToString(), group, CellEditorType.TextEdit);
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.StripTrailingZeros, grToken.StripTrailingZero.ToString(), group, CellEditorType.ComboBox);
            infoList.Add(info);

            // The negative symbol is passed as the token's string directly; the other values go
            // through ToString.
            info = new PropertyInfo(_xm8State, OprType.OprNegativeSymbol, PropertyToolTip.SymForNegative, grToken.SymbolForNegative, group, CellEditorType.ComboBox);
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.UseCommas, grToken.UseCommas.ToString(), group, CellEditorType.ComboBox);
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.PercentageSym, grToken.UsePercentage.ToString(), group, CellEditorType.ComboBox);
            infoList.Add(info);

            if (FrmMain.CanModifyPermanentTemplates)
            {
                info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.Customizable, grToken.Customizable.ToString(), RS.REP_UI_PROP_LAYOUT, CellEditorType.ComboBox);
                infoList.Add(info);
            }

            return infoList;
        }
    }
}
