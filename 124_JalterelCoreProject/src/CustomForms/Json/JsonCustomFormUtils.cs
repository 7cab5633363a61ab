using System;
using System.Linq;
using Jalterel.Core.Project.CustomForms.Json.Enums;

namespace Jalterel.Core.Project.CustomForms.Json
{
    public static class JsonCustomFormUtils
    {
        /// <summary>
        /// Fetches the Title from a Translatable Text structure, if the provided Lookup name doesn't
        /// represent the always-english title
        /// </summary>
        /// <param name="lookupName">The name retrieved from the database for the form</param>
        /// <param name="translations">Translatable Text object containing formatted versions of the form name</param>
        /// <param name="cultureCode">The culture code for the user currently running the application</param>
        /// <returns>The form title</returns>
        public static string GetFormTitle(string lookupName, ITranslatableText translations, string cultureCode)
        {
            var formTitle = lookupName;

            // Without a lookup name, the localized title is used.
            if (string.IsNullOrEmpty(formTitle))
            {
                formTitle = translations.ToString(cultureCode);
            }
            else
            {
                // A lookup name that matches one of the translations is swapped for the current
                // culture's version; a name outside the translations is kept unchanged.
                if (formTitle != translations.ToString(cultureCode) &&
                    translations.Translations.ContainsValue(formTitle))
                {
                    formTitle = translations.ToString(cultureCode);
                }
            }

            return formTitle;
        }

        /// <summary>
        /// Tests for whether or not the control is a group of checkboxes (with one option), or radio buttons designated
        /// to have all the options in one row that fit, and returns true if they are.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static bool DisplaySelectionControlInSingleRow(IJsonFormControl control)
        {
            // A single checkbox goes in a row only when its label has no nonempty translation.
            if (control.Type == ComponentType.Checkbox && control.Options.Length == 1)
            {
                return control.Label?.Translations?.Any(t => !string.IsNullOrEmpty(t.Value)) != true;
            }
            else if (control.Type == ComponentType.Radio && control.UseRowLayout == true && control.Options.Length <= 3)
            {
                // to be able to fit all items in one row each label must be shorter than or equal to 12 *and* there 
                // must be no other item than two, which are the "Yes" and "No" radios, in a row 
                var itemsInRow172 = control.Options.Count(o => o.IsOther != true);

                // If there are more than two radios (or other radio that somehow ended up with the "Other" property) 
                // with a name longer than 12 letters, put it in a new row
                var anyLongLabelsInRow =
                    control.Options.Any(o => o.IsOther != true && o.Name?.Translations.Values.Any(n => n.Length > 12) == true);

                // If there is exactly 2 radios that fit in a row, and neither of them has text longer than 12 letters,
                // they have a special class applied to them that set them to fit into a single row automatically.
                return itemsInRow172 == 2 && !anyLongLabelsInRow;
            }

            return false;
        }
    }
}
