using Core.Rpt.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Reporting
{
    /// <summary></summary>
	internal class GuiCenteringRect : GUIObject
	{
		/// <summary></summary>
		internal GuiCenteringRect(IXm8State xm8State, float x, float y, float width, float height): base(xm8State, x, y, width, height)
		{
		}
	}
}
