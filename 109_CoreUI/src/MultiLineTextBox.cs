/*
 * A TextBox that accepts Enter and Tab and wraps text. When its template is applied, it replaces
 * any binding on Text with a copy that sends values through NewLineCorrectionConverter and passes
 * the control's Name as the converter parameter. Most settings of the original binding are carried
 * over, so apart from the converter the binding behaves as it did before.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Core.UI.Converters;

namespace Core.UI 
{
    public class MultiLineTextBox : TextBox
    {
        public MultiLineTextBox() 
        {
            AcceptsReturn = true;
            AcceptsTab = true;
            TextWrapping = TextWrapping.Wrap;
        }

        public override void OnApplyTemplate()
        {
            // Only a binding already on Text when the template is applied is rebuilt here; with no
            // binding, the control keeps plain Text.
            BindingExpression expression = GetBindingExpression(TextProperty);
            if (expression != null)
            {
                Binding originalBinding = expression.ParentBinding;
                // The original Converter and ConverterParameter are not copied, because the new
                // converter takes their place. The later Path assignment replaces the
                // constructor's path with the original PropertyPath object, along with any path
                // parameters it holds.
                Binding newBinding = new Binding(originalBinding.Path.Path)
                {
                    Converter = new NewLineCorrectionConverter(),
                    ConverterParameter = Name,
                    AsyncState = originalBinding.AsyncState,
                    BindingGroupName = originalBinding.BindingGroupName,
                    IsAsync = originalBinding.IsAsync,
                    NotifyOnSourceUpdated = originalBinding.NotifyOnSourceUpdated,
                    NotifyOnTargetUpdated = originalBinding.NotifyOnTargetUpdated,
                    UpdateSourceExceptionFilter = originalBinding.UpdateSourceExceptionFilter,
                    XPath = originalBinding.XPath,
                    BindsDirectlyToSource = originalBinding.BindsDirectlyToSource,
                    ConverterCulture = originalBinding.ConverterCulture,
                    FallbackValue = originalBinding.FallbackValue,
                    Mode = originalBinding.Mode,
                    NotifyOnValidationError = originalBinding.NotifyOnValidationError,
                    Path = originalBinding.Path,
                    StringFormat = originalBinding.StringFormat,
                    TargetNullValue = originalBinding.TargetNullValue,
                    UpdateSourceTrigger = originalBinding.UpdateSourceTrigger,
                    ValidatesOnDataErrors = originalBinding.ValidatesOnDataErrors,
                    ValidatesOnExceptions = originalBinding.ValidatesOnExceptions
                };
                // Only one kind of source may be set on a binding, so the one in use is copied.
                if (originalBinding.ElementName != null)
                {
                    newBinding.ElementName = originalBinding.ElementName;
                }
                else if (originalBinding.RelativeSource != null)
                {
                    newBinding.RelativeSource = originalBinding.RelativeSource;
                }
                else if (originalBinding.Source != null)
                {
                    newBinding.Source = originalBinding.Source;
                }
                // ValidationRules has no setter, so the rules are copied one by one into the new
                // binding's collection.
                foreach (ValidationRule rule in originalBinding.ValidationRules)
                {
                    newBinding.ValidationRules.Add(rule);
                }
                // SetBinding replaces the existing binding on Text with the rebuilt one.
                SetBinding(TextProperty, newBinding);
            }
            base.OnApplyTemplate();
        }
    }
}
