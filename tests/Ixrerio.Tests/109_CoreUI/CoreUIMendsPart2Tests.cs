/*
 * Tests Core.UI input boxes and lists by setting values or sending keys, then reading the results
 * back. NumberBox instances are used only after EndInit. The typing subclasses feed the protected
 * key handlers directly and report whether a key got through. The tests cover rounding and large
 * decimals, sign handling when typing and pasting, phone number padding, picklist option lookup
 * after a removal, and space-key selection events.
 */
using System.Reflection;
using System.Windows.Forms;
using Core.UI;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.UI's Windows Forms input boxes and lists, after their mends (second third of part 109).
    /// </summary>
    public class CoreUIMendsPart2Tests
    {
        // NumberBox

        static NumberBox NewNumberBox()
        {
            // EndInit finishes the ISupportInitialize sequence, so each test starts from a fully
            // initialised box.
            var box = new NumberBox();
            box.EndInit();
            return box;
        }

        [Fact]
        public void NumberBox_IntValOfAFractionIsTheRoundedValue()
        {
            using (var box = NewNumberBox())
            {
                box.DecVal = 12.75m;

                // 12.75 must round to 13; truncation would give 12.
                Assert.Equal(13, box.IntVal);
            }
        }

        [Fact]
        public void NumberBox_KeepsEveryDigitOfALargeValue()
        {
            using (var box = NewNumberBox())
            {
                // This 19-digit value has no exact double. The nearest double is
                // 1234567890123456768, so any trip through double would change the last digits.
                box.DecVal = 1234567890123456789m;

                Assert.Equal(1234567890123456789m, box.DecVal);
            }
        }

        // NumberField

        class TypingNumberField : NumberField
        {
            /// <summary>
            /// Raises the protected OnKeyPress. It returns true when the field lets the character
            /// through, meaning Handled stayed false.
            /// </summary>
            public bool Type(char c)
            {
                var e = new KeyPressEventArgs(c);
                OnKeyPress(e);
                return !e.Handled;
            }

            public bool PasteWithControlV()
            {
                OnKeyDown(new KeyEventArgs(Keys.Control | Keys.V));
                return Type('\u0016');
            }
        }

        [Fact]
        public void NumberField_NegativeNumberTakesAsManyIntegerDigitsAsAPositiveOne()
        {
            // Three integer places are allowed. Typing 3 after -12 gives -123, which must be
            // accepted, so the minus sign may not use up a digit place.
            using (var field = new TypingNumberField { NumberIntegerPlaces = 3 })
            {
                field.Value = -12;
                field.SelectionStart = field.Text.Length;
                field.SelectionLength = 0;

                Assert.True(field.Type('3'));
            }
        }

        [Fact]
        public void NumberField_WithoutNegativesRefusesAPastedNegativeNumber()
        {
            using (var field = new TypingNumberField { AllowNegative = false })
            {
                // This writes to the real system clipboard, which the paste then reads.
                Clipboard.SetText("-25");

                // False means the field marked the paste keystroke handled, so the paste is
                // refused.
                Assert.False(field.PasteWithControlV());
            }
        }

        // PhoneBox

        [Fact]
        public void PhoneBox_FormattedNumberGivenAsUnformattedKeepsAllTenDigits()
        {
            using (var phone = new PhoneBox())
            {
                // Punctuation and spaces are dropped, leaving only the ten digits.
                phone.PhoneUnformatted = "(555) 123-4567";

                Assert.Equal("5551234567", phone.PhoneUnformatted);
            }
        }

        [Fact]
        public void PhoneBox_ShortTextIsPutIntoTheTemplate()
        {
            using (var phone = new PhoneBox())
            {
                phone.Text = "5551234";

                // Seven digits fill the template's last seven places, and the three area-code
                // places stay as spaces: 3 + 7 = 10 characters.
                Assert.Equal("   5551234", phone.PhoneUnformatted);
            }
        }

        [Fact]
        public void PhoneBox_NumberSetBeforeTheBoxJoinsAFormIsKept()
        {
            using (var form = new Form())
            {
                // The number is set before the box has a parent. Adding it to the form must not
                // reset it.
                var phone = new PhoneBox { PhoneUnformatted = "5551234567" };
                form.Controls.Add(phone);

                Assert.Equal("5551234567", phone.PhoneUnformatted);
            }
        }

        // PicklistItem

        [Fact]
        public void PicklistItem_OptionAfterARemovedOneReadsItsOwnTypeLimitAndIncrement()
        {
            using (var item = new PicklistItem())
            {
                item.ComboBoxAddItemKeyTypeLimitIncrement("Rooms", "rooms", PicklistItemType.Percent, 50, 5);
                item.ComboBoxAddItemKeyTypeLimitIncrement("Doors", "doors", PicklistItemType.Count, 12, 2);

                // Removing "rooms" moves "doors" to index 0. Selecting index 0 must read Count, 12
                // and 2 from doors, not the values stored for the removed option.
                item.RemoveComboBoxItem("rooms");
                item.ComboBoxSelectedIndex = 0;

                Assert.Equal(PicklistItemType.Count, item.ItemType);
                Assert.Equal(12, item.Limit);
                Assert.Equal(2, item.Increment);
            }
        }

        [Fact]
        public void PicklistItem_CountWithoutALimitStillTakesPositiveCounts()
        {
            using (var item = new PicklistItem())
            {
                // No Limit is set, yet the spinner's maximum must still allow counts above 1.
                item.ItemType = PicklistItemType.Count;

                Assert.True(item.UpDownMax > 1);
            }
        }

        // SmartComboBox

        class SpaceKeyComboBox : SmartComboBox
        {
            public ComboBox Inner { get { return _comboBox; } }

            public void PressSpace()
            {
                // OnKeyDown is protected on Control, so it is invoked by reflection on the inner
                // combo box, which the outer control cannot call directly.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(_comboBox, new object[] { new KeyEventArgs(Keys.Space) });
            }
        }

        [Fact]
        public void SmartComboBox_SpaceOnTheSpaceKeyRowDoesNotSwallowTheNextSelection()
        {
            using (var combo = new SpaceKeyComboBox { DisplaySpaceKey = true })
            {
                combo.Inner.Items.Add("Alpha");
                combo.Inner.Items.Add("Beta");
                combo.Inner.Items.Add("Gamma");
                combo.SelectedIndex = 0;
                combo.AddSpaceKeyDataRow();
                // Selects the last inner row, which the test treats as the space-key row that
                // AddSpaceKeyDataRow just added.
                combo.Inner.SelectedIndex = combo.Inner.Items.Count - 1;
                int clicks = 0, changes = 0;
                combo.SmartListClick += sender => clicks++;
                combo.SelectedIndexChanged += (sender, e) => changes++;

                combo.PressSpace();
                // Space on that row must raise SmartListClick exactly once.
                Assert.Equal(1, clicks);
                // The counter is reset so that only the later change is counted. Selecting index 2
                // must raise SelectedIndexChanged once and not be swallowed.
                changes = 0;
                combo.SelectedIndex = 2;

                Assert.Equal(1, changes);
            }
        }
    }
}
