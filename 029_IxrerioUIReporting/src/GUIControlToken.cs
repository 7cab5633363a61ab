/*
 * Draws a control marker in the report editor as a centred, white-on-blue text box reading BEGIN
 * or END. It restyles the underlying token's colours and alignment, picks the label from the
 * control type, and then hands the drawing to the text token renderer.
 */
using Ixrerio.Interface.ITables;
using Core.Rpt.Data;
using System.Drawing;

namespace Ixrerio.UI.Reporting
{
	// GUIControlToken
	// Control specific user interface information
	internal class GUIControlToken : GUITextToken
	{
		internal GUIControlToken(IXm8State xm8State, float x, float y, float width, float height): 
			base(xm8State, x, y, width, height)
		{}

		internal GUIControlToken(IXm8State xm8State): 
			base(xm8State)
		{}

		internal override void Draw(Graphics g)
		{
			if (InBoundries())
			{
				TextToken t = (TextToken)(ControlToken)MyToken;
				
				t.BackGroundColor = Color.DodgerBlue;
				t.FontColor = Color.White;
				t.Alignment = TextAlign.Center;

				if (((ControlToken)MyToken).TypeOfControl == ControlType.Begin)
					Text = "BEGIN";
				else
					Text = "END";

				base.Draw(g);
			}
		}
	}
}
