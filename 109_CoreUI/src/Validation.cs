using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;

namespace Core.UI
{
    /// <summary>
    /// Used to validate the properties of a WPF control without having the Control
    /// know anything about any business objects.
    /// 
    /// Attached/defined as follows:
    ///     <common:ValidatedTextbox  MaxLength="60"  ToolTip="Enter the last" 
    ///         Validator="{common:Validator ValidateLastName}" x:Name="_txtLastName" />
    ///        
    /// The "Validator" class defines the WPF control's textbox property to be validated
    /// and the method off of the Presenter to invoke which will take the control's Text
    /// as an input and returns a ValidationResults class instance.
    /// 
    /// RunValiation checks each control for the Validator class, executing the tied
    /// presenter'd method to make sure the presenter approves of the control's contents.
    /// If invalid, the WPF Control is restyled with a red border and an attached
    /// tooltip that tells the enduser what is wrong.
    /// </summary>
    public static class Validation
    {
        #region attached property
        /// <summary>
        /// Attached property that holds the ValidatorMapping for a WPF control.
        /// </summary>
        public static DependencyProperty ValidatorProperty = 
            DependencyProperty.RegisterAttached("Validator", 
                                                typeof(ValidatorMapping),
                                                typeof(Control));

        public static void SetValidator(DependencyObject obj, ValidatorMapping func)
        {
            obj.SetValue(ValidatorProperty, func);
        }

        /// <summary>
        /// Resolves the PropertyInfo on first use and stores it back in the mapping. A TextBox with
        /// no property name defaults to Text.
        /// </summary>
        public static ValidatorMapping GetValidator(DependencyObject obj)
        {
            var attachedValidator = (ValidatorMapping)obj.GetValue(ValidatorProperty);
            if (attachedValidator != null && attachedValidator.Property == null)
            {
                if (string.IsNullOrEmpty(attachedValidator.PropertyName) &&
                    obj is TextBox)
                    attachedValidator.PropertyName = "Text";


                attachedValidator.Property = obj.GetType().GetProperty(attachedValidator.PropertyName);

                SetValidator(obj, attachedValidator);
            }
            return attachedValidator;
        }

        /// <summary>
        /// Validate the contents of all Controls in the window.
        /// </summary>
        public static bool RunValidation<P, M>(WindowBase<P, M> window,  P presenter) where P : Core.Sys.PresenterDialog<M> where M : Core.Sys.IModel
        {
            bool isValid = true;
            foreach (var control in GetAllLogicalChildren(window))
            {
                var validator = GetValidator(control);
                if (validator == null)
                    continue;

                // The error style from any earlier run is removed first, so a control that now
                // passes, or is hidden, goes back to its normal look.
                RestoreStyle(control);

                //We don't want to validate controls that are not visible
                if (!control.IsVisible)
                    continue;


                // The presenter must declare a public method with this name that takes exactly the
                // property's type and returns ValidationResults.
                var validationMethod = presenter.GetType().GetMethod(validator.MethodName, 
                                                                    new[] {validator.Property.PropertyType});
                var value = validator.Property.GetValue(control, null);
                var requestRec = (ValidationResults) validationMethod.Invoke(presenter, new[] {value});
                if (!requestRec.IsValid)
                {
                    SetStyle(control, requestRec.ErrorMessage);
                    isValid = false;
                }
            }

            // Every control is still checked after the first failure, so all invalid fields are
            // marked in one pass.
            return isValid;
        }

        /// <summary>
        /// Validate the contents of all Controls in the window.
        /// </summary>
        public static bool RunValidation<M>(Core.UI.ControlBase window, Core.Sys.Presenter<M> presenter) where M : Core.Sys.IModel
        {
            bool isValid = true;
            foreach (var control in GetAllLogicalChildren(window))
            {
                var validator = GetValidator(control);
                if (validator == null)
                    continue;

                RestoreStyle(control);

                //We don't want to validate controls that are not visible
                if (!control.IsVisible)
                    continue;


                var validationMethod = presenter.GetType().GetMethod(validator.MethodName,
                                                                    new[] { validator.Property.PropertyType });
                var value = validator.Property.GetValue(control, null);
                var requestRec = (ValidationResults)validationMethod.Invoke(presenter, new[] { value });
                if (!requestRec.IsValid)
                {
                    SetStyle(control, requestRec.ErrorMessage);
                    isValid = false;
                }
            }

            return isValid;
        }

        #endregion


        /// <summary>
        /// Mark the Control with a red border and tooltip providing the
        /// validator method responded back saying what was invalid.
        /// </summary>
        private static void SetStyle(Control obj, string errorMessage)
        {
            // The original style is saved, with NullStyle standing in for "no style", so
            // RestoreStyle can tell "restore null" apart from "nothing saved".
            obj.SetValue(ControlDefaultStyleProperty, obj.Style ?? NullStyle);
            Style newStyle;


            if (obj is TextBox)
            {
                // A cloned resource is used because a Setter is added to it below, and a shared
                // resource must not be changed.
                newStyle = (Style)ResourceDictionaryBase.GetClonedResource("TextBoxErrorStyle");
            }
            else
            {
                newStyle = (Style)ResourceDictionaryBase.GetClonedResource("ControlErrorStyle");
            }


            //we can modify tooltip becuase it doesnt get inherited from its basestyle
            newStyle.Setters.Add(new Setter(Control.ToolTipProperty, errorMessage));

            // Check if the original style was derived from the type of the error style we are...erroring with,
            // if not, then the set style will not appear (they must be the same type or derived)
            if (obj.Style != null && !newStyle.TargetType.IsSubclassOf(obj.Style.TargetType))
            {
                // A style only applies when its TargetType matches the control's existing style
                // type or derives from it, so the error style takes the existing style's type.
                newStyle.TargetType = obj.Style.TargetType;
            }


            // Basing the error style on the current style keeps the control's usual look
            // underneath the error marking.
            newStyle.BasedOn = obj.Style;
            obj.Style = newStyle;
        }

        private static void RestoreStyle(Control obj)
        {
            var orig = obj.GetValue(ControlDefaultStyleProperty) as Style;
            if (orig == null)
                return;

            // Identity against the NullStyle marker means the control had no style before it was
            // marked.
            if (orig == NullStyle)
                obj.Style = null;
            else
                obj.Style = orig;

            obj.ClearValue(ControlDefaultStyleProperty);
        }




        #region helpers

        #region Get All logical children
        //hierarchical logical tree walk
        private static IEnumerable<Control> GetAllLogicalChildren(DependencyObject obj)
        {
            // Breadth-first walk of the logical tree. It includes the root when it is a Control
            // and yields only Controls.
            var queue = new Queue<DependencyObject>();

            queue.Enqueue(obj);

            while (queue.Count > 0)
            {
                var parent = queue.Dequeue();
                if (parent is Control)
                    yield return parent as Control;

                foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
                    queue.Enqueue(child);
            }
        }
        #endregion

        #region control default style/NullStyle
        /// <summary>
        /// Holds each control's style from before it was marked as an error, until RestoreStyle
        /// puts it back.
        /// </summary>
        private static DependencyProperty ControlDefaultStyleProperty =
            DependencyProperty.RegisterAttached("ValidatorDefaultStyle",
                                                typeof(Style),
                                                typeof(Control));
        private static readonly Style NullStyle = new Style();
        #endregion

        #endregion
    }
}
