/*
 * A text token for times that adds one combo-box entry, the time print format, to the properties
 * the base text token reports.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Rpt.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Reporting
{
    internal class GUITimeToken : GUITextToken
    {
        #region Constructor

        internal GUITimeToken(IXm8State xm8State, float x, float y, float width, float height)
            : base(xm8State, x, y, width, height)
        {
        }

        internal GUITimeToken(IXm8State xm8State)
            : base(xm8State)
        {

        }

        #endregion

        /// <summary>
        /// Extends the base list rather than replacing it; the cast requires MyToken to be a
        /// TimeToken, and the current PrintTimeFormat value is shown as text under the
        /// miscellaneous category.
        /// </summary>
        internal override List<PropertyInfo> GetProperties()
        {
            List<PropertyInfo> props = base.GetProperties();
            var token = (TimeToken)this.MyToken;
            PropertyInfo prop3 = new PropertyInfo(_xm8State, OprType.OprTimeFormat, PropertyToolTip.PrintTimeFormat, token.PrintTimeFormat.ToString(), Ixrerio.Data.Res.RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
            props.Add(prop3);
            return props;
        }
    }
}
