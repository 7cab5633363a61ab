/*
 * Sets the label text for the translator's culture and then draws it as a text token. When a
 * culture is set and permanent templates may be modified, an empty translation shows "?!" so
 * missing translations stand out. Otherwise the token's stored text for that culture is shown.
 */
using System.Drawing;
using Core.Rpt.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Reporting
{
    /// <summary></summary>
    internal class GUILabelToken : GUITextToken
    {
        /// <summary></summary>
        internal GUILabelToken(IXm8State xm8State, float x, float y, float width, float height)
            : base(xm8State, x, y, width, height)
        {
        }

        internal GUILabelToken(IXm8State xm8State)
            : base(xm8State)
        {
        }

        internal override void Draw(Graphics g) 
        {
            if (_xm8State.Translator.Culture.Length > 0) 
            {
                if (FrmMain.CanModifyPermanentTemplates && ((LabelToken)MyToken).GetText(_xm8State.Translator.Culture).Length == 0)
                {
                    this.Text = "?!";
                }
                else
                {
                    this.Text = ((LabelToken)MyToken).GetText(_xm8State.Translator.Culture);
                }
            }
            else
            {
                this.Text = ((LabelToken)MyToken).GetText(_xm8State.Translator.Culture);
            }

            base.Draw(g);
        }
    }
}
