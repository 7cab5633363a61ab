/*
 * Tri-state flooding answer with a mapping to form builder checkbox elements: Eval turns No and
 * Yes into the matching checkbox element type.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum FloodingEnum
    {
        Unknown,
        Yes,
        No,
        
    }

    public static class FloodingEnumExt
    {
        public static Claims.Services.FormBuilder.Data.FormElementType Eval(this FloodingEnum flooding)
        {
            switch (flooding)
            {
                case FloodingEnum.No:
                    return Claims.Services.FormBuilder.Data.FormElementType.ElementCheckbox_No;

                case FloodingEnum.Yes:
                    return Claims.Services.FormBuilder.Data.FormElementType.ElementCheckbox_Yes;
            }

            // Unknown, and any unnamed numeric value, falls through to FormElementType.Unknown.
            return Claims.Services.FormBuilder.Data.FormElementType.Unknown;
        }
    }
}
