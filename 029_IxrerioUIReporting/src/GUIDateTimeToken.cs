/*
 * Adds three date-and-time settings to the property list inherited from the text token UI. The
 * settings are time-first ordering, time format and date format, each edited through a combo box
 * in the miscellaneous category. The inherited entries come first and these three follow in that
 * order, so a property grid shows them after the common text settings. The cast assumes the
 * wrapped token is a DateTimeToken.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Core.Rpt.Data;
using System.Collections.Generic;

namespace Ixrerio.UI.Reporting
{
	// GUIDateTimeToken
	// Date Time Token UI
	internal class GUIDateTimeToken : GUITextToken
	{
		internal GUIDateTimeToken(IXm8State xm8State, float x, float y, float width, float height): 
			base(xm8State, x, y, width, height)
		{}

		internal GUIDateTimeToken(IXm8State xm8State): 
			base(xm8State)
		{}

		internal override List<PropertyInfo> GetProperties()
		{
			List<PropertyInfo> props = base.GetProperties();
			DateTimeToken t = (DateTimeToken)MyToken;

            PropertyInfo tProp = new PropertyInfo(
                _xm8State,
                OprType.OprBool, 
                PropertyToolTip.PrintTimeFirst, 
                t.PrintTimeFirst.ToString(), 
                RS.REP_UI_PROP_MISC, 
                CellEditorType.ComboBox);
            props.Add(tProp);

            tProp = new PropertyInfo(
                _xm8State,
                OprType.OprTimeFormat, 
                PropertyToolTip.PrintTimeFormat, 
                t.PrintTimeFormat.ToString(), 
                RS.REP_UI_PROP_MISC, 
                CellEditorType.ComboBox);
            props.Add(tProp);

            // The date format is looked up with the state's culture code, so the value shown here
            // can differ between cultures.
            tProp = new PropertyInfo(
                _xm8State,
                OprType.OprDateFormat, 
                PropertyToolTip.PrintDateFormat, 
                t.GetPrintDateFormat(_xm8State.CultureCode).ToString(), 
                RS.REP_UI_PROP_MISC, 
                CellEditorType.ComboBox);
            props.Add(tProp);

			return props;
		}
	}
}
