using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.UI's Windows Forms logic under Mono: fitting a text into a width, Cut on a read-only
    /// text box, the rate box's value and the wheel over a read-only spin editor.
    /// </summary>
    public class CoreUIMendsPart3Tests
    {
        [Fact]
        public void StringUtil_NarrowStartAndWideEnd_FitsWithoutRunningPastTheText()
        {
            // The proportional first guess lands near the full length while it measures well under
            // the target, so the growth step would run past the text's end.
            string text = new string('.', 90) + "WWWWWWWWWW";
            using (var bitmap = new Bitmap(10, 10))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 10f))
            {
                var width = (int)g.MeasureString(text, font).Width - 1;

                var fitted = StringUtil.AdjustTextToFitWidth(g, width, text, font, false);

                Assert.StartsWith(fitted, text);
                Assert.True(fitted.Length < text.Length);
                Assert.True(g.MeasureString(fitted, font).Width <= width);
            }
        }

        [Fact]
        public void TextOnlyRTB_CutOnAReadOnlyBox_KeepsTheText()
        {
            using (var box = new TextOnlyRTB())
            {
                box.Text = "keep this text";
                box.ReadOnly = true;
                box.SelectionStart = 0;
                box.SelectionLength = 4;

                box.CutToClipboard();

                Assert.Equal("keep this text", box.Text);
            }
        }

        [Fact]
        public void XPTextBox_RateValue_ReadsBackTheFractionThatWasSet()
        {
            using (var box = new XPTextBox { Format = OldNBFormat.Rate })
            {
                box.DoubleVal = 0.25;

                Assert.Equal(0.25, box.DoubleVal, 6);
            }
        }

        /// <summary>
        /// Counts the steps the editor takes and turns the wheel as the control would.
        /// </summary>
        private class CountingUpDownEditor : UpDownEditor
        {
            public int Steps;

            protected override void DoClick(bool up)
            {
                Steps++;
            }

            public void TurnWheel(int delta)
            {
                OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
            }
        }

        [Fact]
        public void UpDownEditor_WheelOverAReadOnlyEditor_TakesNoStep()
        {
            Assert.True(SystemInformation.MouseWheelScrollLines > 0);
            using (var editor = new CountingUpDownEditor { ReadOnly = true })
            {
                editor.TurnWheel(120);

                Assert.Equal(0, editor.Steps);
            }
        }
    }
}
