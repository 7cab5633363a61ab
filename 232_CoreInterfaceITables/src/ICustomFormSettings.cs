/*
 * Settable custom-form options: print and upload flags, MaxAllowed, a print-only-selected-answers
 * default, and string-keyed boolean maps for exceptions to that default and for row layout.
 */
using System.Collections.Generic;

namespace Core.Interface.ITables
{
    public interface ICustomFormSettings
    {
        bool CanPrint { get; set; }
        bool CanUpload { get; set; }
        int MaxAllowed { get; set; }
        bool PrintOnlySelectedAnswersFormDefault { get; set; }
        Dictionary<string, bool> ExceptionToThePrintOnlySelectedAnswersDefault { get; set; }
        Dictionary<string, bool> UseRowLayout { get; set; }
    }
}
