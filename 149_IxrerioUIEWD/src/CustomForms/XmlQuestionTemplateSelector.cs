/*
 * Picks the data template for each custom form question from the question's type. Each type has
 * one settable template property, assigned by whoever creates the selector, for example in XAML
 * resources.
 */
using System.Windows;
using System.Windows.Controls;
using Jalterel.Core.Project.CustomForms;
using Ixrerio.MP.EWD.ViewModel.CustomForms;

namespace Ixrerio.UI.EWD.CustomForms
{
    /// <summary>
    /// Holds no state beyond these template references, so one instance can serve every question in
    /// a form.
    /// </summary>
    public class XmlQuestionTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Serves String questions and is also the fallback for any type the switch does not list.
        /// </summary>
        public DataTemplate StringTemplate { get; set; }

        public DataTemplate BoolTemplate { get; set; }

        public DataTemplate IntTemplate { get; set; }

        public DataTemplate SingleSelectTemplate { get; set; }

        public DataTemplate MultiSelectTemplate { get; set; }

        public DataTemplate CheckboxTemplate { get; set; }

        public DataTemplate DateTemplate { get; set; }

        public DataTemplate DateTimeTemplate { get; set; }

        public DataTemplate DateMonthTemplate { get; set; }

        public DataTemplate DoubleTemplate { get; set; }

        public DataTemplate CurrencyTemplate { get; set; }

        public DataTemplate PercentTemplate { get; set; }

        public DataTemplate ExpressionTemplate { get; set; }

        public DataTemplate MultiLineStringTemplate { get; set; }

        public DataTemplate MeasurementTemplate { get; set; }

        public DataTemplate SignatureTemplate { get; set; }

        public DataTemplate LabelTemplate { get; set; }

        public DataTemplate RadioButtonSingleSelectTemplate { get; set; }

        public DataTemplate ImageTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The item must be a QuestionViewModel. Any other item throws here, and a null item
            // throws when Question is read below.
            var questionViewModel = (QuestionViewModel)item;

            // Each case returns only its own property. A property left unset makes the selector
            // return null, and no case falls back to another template.
            switch (questionViewModel.Question.Type)
            {
                case QuestionType.String:
                    return StringTemplate;
                case QuestionType.MultiLineString:
                    return MultiLineStringTemplate;
                // Bool and Checkbox are separate types, each with its own template, so setting
                // only one of them leaves the other null.
                case QuestionType.Bool:
                    return BoolTemplate;
                case QuestionType.Int:
                    return IntTemplate;
                case QuestionType.Double:
                    return DoubleTemplate;
                case QuestionType.Currency:
                    return CurrencyTemplate;
                case QuestionType.Percent:
                    return PercentTemplate;
                // Select uses SingleSelectTemplate, while RadioButtonSingleSelect below is a
                // separate type with its own template.
                case QuestionType.Select:
                    return SingleSelectTemplate;
                case QuestionType.MultipleSelect:
                    return MultiSelectTemplate;
                case QuestionType.Checkbox:
                    return CheckboxTemplate;
                case QuestionType.Date:
                    return DateTemplate;
                case QuestionType.DateTime:
                    return DateTimeTemplate;
                // DateMonth has a template of its own, apart from Date and DateTime.
                case QuestionType.DateMonth:
                    return DateMonthTemplate;
                case QuestionType.Expression:
                    return ExpressionTemplate;
                case QuestionType.Measurement:
                    return MeasurementTemplate;
                case QuestionType.Signature:
                    return SignatureTemplate;
                case QuestionType.Label:
                    return LabelTemplate;
                case QuestionType.RadioButtonSingleSelect:
                    return RadioButtonSingleSelectTemplate;
                case QuestionType.Image:
                    return ImageTemplate;
            }
            // Any QuestionType value not matched above, such as an undefined numeric enum value,
            // gets the string template instead of null.
            return StringTemplate;
        }
    }
}
