/*
 * Holds a chip's text and its three colors so the chip can be rebuilt, and writes them to or reads
 * them from an Android Bundle. Every entry key is the caller's prefix joined to a fixed suffix, so
 * several descriptions can share one bundle if each uses its own prefix. Store and Retrieve must
 * be called with the same prefix.
 */
using Android.Graphics;
using Android.OS;

using EldeRex.AndroidShared.Interfaces;


namespace EldeRex.AndroidShared.Controls
{
    public class ChipDescription : IBundleStorage
    {
        private const string TextKey = "Text";
        private const string BackgroundColorKey = "BackgroundColor";
        private const string TextColorKey = "TextColor";
        private const string CloseColorKey = "CloseColor";

        public string Text { get; set; }

        public Color BackgroundColor { get; set; }

        public Color TextColor { get; set; }

        public Color CloseColor { get; set; }

        public ChipDescription() { }

        public ChipDescription(string text, Color backgroundColor, Color textColor, Color closeColor)
        {
            Text = text;
            BackgroundColor = backgroundColor;
            TextColor = textColor;
            CloseColor = closeColor;
        }

        public ChipDescription(ChipView view) : this(view.Text, view.BackgroundColor, view.TextColor, view.CloseColor) { }

        /// <summary>
        /// With uniqueKey "ChipView0", the text goes under "ChipView0Text" and the background under
        /// "ChipView0BackgroundColor". Each Color is written as its packed int.
        /// </summary>
        public void Store(Bundle bundle, string uniqueKey)
        {
            bundle.PutString(uniqueKey + TextKey, Text);
            bundle.PutInt(uniqueKey + BackgroundColorKey, BackgroundColor);
            bundle.PutInt(uniqueKey + TextColorKey, TextColor);
            bundle.PutInt(uniqueKey + CloseColorKey, CloseColor);
        }

        /// <summary>
        /// A missing color key reads back as 0, which becomes a fully transparent color. A missing
        /// text key reads back as null.
        /// </summary>
        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            Text = bundle.GetString(uniqueKey + TextKey);
            BackgroundColor = new Color(bundle.GetInt(uniqueKey + BackgroundColorKey));
            TextColor = new Color(bundle.GetInt(uniqueKey + TextColorKey));
            CloseColor = new Color(bundle.GetInt(uniqueKey + CloseColorKey));
        }
    }
}
