/*
 * Holds the old and new text of a change; both stay settable.
 */
namespace Core.Sys.Windows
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
