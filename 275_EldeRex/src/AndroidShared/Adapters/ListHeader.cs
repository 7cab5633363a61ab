/*
 * Holds a list header's text and its accessibility description, both set once in the constructor
 * and read-only afterwards.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.Adapters
{
    public class ListHeader
    {
        public ListHeader(string headerText, string contentDescription)
        {
            HeaderText = headerText;
            ContentDescription = contentDescription;
        }
        public string HeaderText { get; private set; }
        public string ContentDescription { get; private set; }
    }
}
