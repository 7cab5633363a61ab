/*
 * Names the ways a line item can be entered, as fixed analytics strings. Only the static
 * properties create instances, and each read returns a new object whose Value holds the text.
 */
namespace Shared.Logging
{
    public class LineItemInputMethod : IAnalyticsString
    {
        public string Value { get; }

        private LineItemInputMethod(string inputType)
        {
            this.Value = inputType;
        }

        public static LineItemInputMethod Swipe
        {
            get
            {
                return new LineItemInputMethod("Swipe");
            }
        }

        public static LineItemInputMethod Selection
        {
            get
            {
                // The Value here is "Multiple Selection", not the property name, so reports show
                // this text.
                return new LineItemInputMethod("Multiple Selection");
            }
        }

        public static LineItemInputMethod AddButton
        {
            get
            {
                return new LineItemInputMethod("Add Button");
            }
        }

        public static LineItemInputMethod Paste
        {
            get
            {
                return new LineItemInputMethod("Paste");
            }
        }

        public static LineItemInputMethod FirstSearchResult
        {
            get
            {
                return new LineItemInputMethod("First Search Result");
            }
        }

        public static LineItemInputMethod ObjectRecognitionAddButton
        {
            get
            {
                return new LineItemInputMethod("Object Recognition Add Button");
            }
        }
    }
}
