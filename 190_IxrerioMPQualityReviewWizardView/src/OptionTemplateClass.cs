/*
 * One answer choice for a question: its display text, whether it is shown, and its option slot.
 */
using Core.Data;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public class OptionTemplateClass
    {
        public QRQuestionSelection OptionType { get; set; }
        public string OptionText { get; set; }
        public bool OptionVisibility { get; set; }
    }
}
