/*
 * Holds a text value before and after a change.
 */
namespace Core.Sys
{
    public class TextChangedArgs
    {
        public string OldValue { get; set; }

        public string NewValue { get; set; }

        public TextChangedArgs(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
