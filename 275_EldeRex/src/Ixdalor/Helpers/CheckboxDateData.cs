/*
 * Pairs a checkbox state with a date for one form field.
 */
using Core.Sys;

namespace Ixdalor.Helpers
{
    public class CheckboxDateData
    {
        public bool IsChecked { get; set; }
        public XWDateTime Date { get; set; }
    }
}
