/*
 * Adds one date-format property after the properties inherited from the text token UI. The format
 * is looked up for the state's culture code and edited through a combo box. The cast assumes the
 * wrapped token is a DateToken.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Core.Rpt.Data;
using System.Collections.Generic;

namespace Ixrerio.UI.Reporting
{
	// GUIDateToken
	// Date Token UI
	internal class GUIDateToken : GUITextToken
	{
		internal GUIDateToken(IXm8State xm8State, float x, float y, float width, float height): 
			base(xm8State, x, y, width, height)
		{}

		internal GUIDateToken(IXm8State xm8State): 
			base(xm8State)
		{}

		internal override List<PropertyInfo> GetProperties()
		{
			List<PropertyInfo> props = base.GetProperties();
			DateToken t = (DateToken)MyToken;

			PropertyInfo tProp = new PropertyInfo(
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
