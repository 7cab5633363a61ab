/*
 * Exercises Core.UI Windows Forms controls through small subclasses that reach their protected
 * members, and checks visible state after each action. The states checked are spinner text and
 * caret after a typed digit, a feet-inches value round trip, the child order of inserted buttons,
 * ampersand escaping in card titles, skipped null items in the image list view, and combo back
 * colour after toggling Enabled.
 */
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.UI's Windows Forms controls under Mono: typing into the spinners, inserting buttons into a
    /// button list, card titles, the image list view and the improved combo box.
    /// </summary>
    public class CoreUIMendsPart1Tests
    {
        /// <summary>
        /// Types digit keys the way a key press does, through the spinner's own UpdateText.
        /// </summary>
        private class TypingSpinner : AsymSpinner2
        {
            /// <summary>
            /// Exposes the protected inner text box so the test can read its text and caret
            /// position.
            /// </summary>
            public TextBox Box
            {
                get { return _textBox; }
            }

            /// <summary>
            /// Sends the key through UpdateText, the same path a real key press takes, without
            /// needing a focused window.
            /// </summary>
            public void Type(Keys key)
            {
                UpdateText(new KeyEventArgs(key));
            }
        }

        [Fact]
        public void AsymSpinner2_DigitThatNeedsANewSeparator_LeavesTheCaretAfterTheDigit()
        {
            // MaxValue is raised to int.MaxValue so that the seven-digit result 1234567 stays in
            // range.
            using (var spinner = new TypingSpinner { UseCommas = true, MaxValue = int.MaxValue, MaxLength = 0 })
            {
                spinner.Value = 123456;
                Assert.Equal("123,456", spinner.Box.Text);
                // Putting the caret at the end makes the typed digit append.
                spinner.Box.SelectionStart = spinner.Box.Text.Length;

                spinner.Type(Keys.D7);

                // Appending 7 turns "123,456" (7 characters) into "1,234,567" (9 characters),
                // which adds a separator. The caret must move to 9, after the new digit, not stay
                // one place short.
                Assert.Equal("1,234,567", spinner.Box.Text);
                Assert.Equal(spinner.Box.Text.Length, spinner.Box.SelectionStart);
            }
        }

        [Fact]
        public void FeetInchesSpinner_HalfFoot_ReadsBackUnchanged()
        {
            using (var spinner = new FeetInchesSpinner())
            {
                // The fractional half must survive being stored as feet and inches, and read back
                // exactly as 7.5.
                spinner.Value = 7.5;

                Assert.Equal(7.5, spinner.Value);
            }
        }

        [Fact]
        public void ButtonList_AddButtonAfterTheBottomButton_PlacesItBelowThatButton()
        {
            using (var list = new ButtonList())
            {
                // The bottom button of the docked stack is child 0.
                var bottom = (Button)list.Controls[0];
                var added = new Button { Text = "Added" };

                // Inserts the new button relative to the reference button, not at the end of the
                // stack.
                list.AddButton(new[] { added }, bottom);

                // Docked to the top, a lower child index sits lower on screen.
                Assert.True(list.Controls.GetChildIndex(added) < list.Controls.GetChildIndex(bottom));
            }
        }

        [Fact]
        public void Card_UseMnemonicTurnedOff_ShowsEachAmpersandOnce()
        {
            using (var card = new Card { Text = "Save & Close" })
            {
                // Mnemonics are turned off after Text is set. Text is then expected to read back
                // with the ampersand doubled.
                card.UseMnemonic = false;

                Assert.Equal("Save && Close", card.Text);
            }
        }

        [Fact]
        public void ImageListView_ItemsWithANullEntryAndImages_BuildTheOtherItems()
        {
            using (var view = new ImageListView())
            using (var images = new ImageList())
            {
                // One image is enough for the item that refers to index 0.
                images.Images.Add(new Bitmap(16, 16));
                var item = new ImageListViewItem("pump", "Pump", null, 0);

                // The leading null entry must be skipped rather than stop the build of the real
                // item after it.
                view.Init(new[] { null, item }, images);

                // Passing false searches only direct children, so the picture box must sit on the
                // view itself.
                Assert.Contains(view.Controls.Find("pump", false), c => c is PictureBox);
            }
        }

        [Fact]
        public void ImageListView_LinkLabelItemWithNullText_IsBuilt()
        {
            using (var view = new ImageListView { UseLinkLabel = true })
            {
                // Both the item text and the image list are null here, and a link label must still
                // be created.
                view.Init(new[] { new ImageListViewItem("pump", null, null) }, null);

                Assert.Contains(view.Controls.Find("pump", false), c => c is LinkLabel);
            }
        }

        [Fact]
        public void ImprovedComboBox_NeverReadOnly_KeepsItsBackColourWhenDisabledAndEnabled()
        {
            using (var combo = new ImprovedComboBox { BackColor = Color.Red })
            {
                // Disabling and then re-enabling the combo must leave the Red back colour in
                // place.
                combo.Enabled = false;
                combo.Enabled = true;

                Assert.Equal(Color.Red, combo.BackColor);
            }
        }
    }
}
