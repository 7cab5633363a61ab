/*
 * Tests single DevExpress editor behaviours, each test on its own fresh editor. Three small
 * subclasses expose protected input handlers so that a test can feed keys directly without showing
 * a window. The calculator, the lookup and the masked box are driven that way, while the other
 * tests set properties and read values back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using Xunit;

namespace Ixrerio.Tests
{
    public class XtraEditorsMendsTests
    {
        /// <summary>
        /// Type sends each character through OnKeyPress in order; Clear sends Escape through
        /// OnKeyDown.
        /// </summary>
        class KeyCalc : CalcPopup
        {
            public KeyCalc(CalcEdit e) : base(e) { }
            public void Type(string keys) { foreach (char c in keys) OnKeyPress(new KeyPressEventArgs(c)); }
            public void Clear() { OnKeyDown(new KeyEventArgs(Keys.Escape)); }
        }

        class KeyLookUp : LookUpEdit
        {
            public void Press(char c) { OnKeyPress(new KeyPressEventArgs(c)); }
        }

        class KeyMaskBox : MaskBox
        {
            /// <summary>
            /// The result of IsInputKey is discarded; the test needs only its effect on the box's
            /// text and value.
            /// </summary>
            public void Press(Keys k) { IsInputKey(k); }
        }

        [Fact]
        public void ColorEditLeavesIntegerModeWithNoValue()
        {
            var edit = new ColorEdit();
            edit.Properties.IsIntValue = true;
            edit.EditValue = null;
            // Leaving integer mode while the value is null must keep it null.
            edit.Properties.IsIntValue = false;
            Assert.Null(edit.EditValue);
        }

        [Fact]
        public void DateEditClearsTheValueOnBadTextWhenDateOnErrorIsNull()
        {
            var edit = new DateEdit();
            edit.EditValue = new DateTime(2020, 5, 1);
            edit.Properties.DateOnError = DateOnError.Null;
            edit.Text = "not a date";
            Assert.Null(edit.EditValue);
        }

        [Fact]
        public void CalculatorClearDropsThePendingOperator()
        {
            var edit = new CalcEdit();
            var calc = new KeyCalc(edit);
            // "5*" leaves a pending multiplication; after Escape, "7=" must give 7 rather than 35.
            calc.Type("5*");
            calc.Clear();
            calc.Type("7=");
            Assert.Equal("7", edit.Text);
        }

        [Fact]
        public void LookUpEditIgnoresAControlKeyWithoutAutoComplete()
        {
            var edit = new KeyLookUp();
            edit.Properties.TextEditStyle = TextEditStyles.Standard;
            edit.Properties.AutoComplete = false;
            // Character 27 is Escape; the test has no assert and passes if the key press throws
            // nothing.
            edit.Press((char)27);
        }

        [Fact]
        public void MaskedEscapeRestoresTheValueAsWellAsTheText()
        {
            var box = new KeyMaskBox();
            new TextEdit().Controls.Add(box);
            box.MaskData = new MaskData { EditMask = "00", MaskType = MaskType.Simple };
            box.EditValue = "12";
            // Validating after "12" is set is what makes "12" the value that Escape returns to
            // below.
            box.RaiseValidating(new CancelEventArgs());
            box.SelectionStart = 0;
            // With mask "00", typing 3 at position 0 replaces the first digit: "12" becomes "32".
            box.RaiseInputChar('3');
            Assert.Equal("32", box.EditValue);
            box.Press(Keys.Escape);
            Assert.Equal("12", box.Text);
            Assert.Equal("12", box.EditValue);
        }

        [Fact]
        public void ProgressBarEditorTakesTheOrientationOfItsSettings()
        {
            var settings = new PersistentProgressBar { ProgressKind = ProgressKind.Vertical };
            // CreateEditor must copy ProgressKind from the settings into the new editor's
            // Properties.
            var bar = (DevExpress.XtraEditors.ProgressBar)settings.CreateEditor();
            Assert.Equal(ProgressKind.Vertical, bar.Properties.ProgressKind);
        }

        [Fact]
        public void ClonedEditorButtonHasItsOwnBorderStyle()
        {
            var button = new EditorButton();
            var copy = (EditorButton)((ICloneable)button).Clone();
            // Changing the clone's border style must leave the original at Default.
            copy.BorderStyle = BorderStyles.Style3D;
            Assert.Equal(BorderStyles.Default, button.BorderStyle);
        }
    }
}
