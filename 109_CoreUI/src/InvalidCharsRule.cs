using System.Globalization;
using System.Windows.Controls;

namespace Core.UI {
    /// <summary>
    /// Validation rule that indicates the value has invalid chars based on the 
    /// InvalidChars property
    /// </summary>
    public class InvalidCharsRule : ValidationRule {

        #region Public Properties

        /// <summary>
        /// Gets or sets the InvalidChars To Check Against
        /// </summary>
        public string InvalidChars { get; set; }

        /// <summary>
        /// Gets or sets the Error Message
        /// </summary>
        public string ErrorMessage { get; set; }

        #endregion

        #region ValidationRule Overrides

        /// <summary>
        /// Validates our Value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            // Null and non-string values always pass.
            var val = value as string;
            if (val != null) {
                // InvalidChars must be set, and an empty string lets every value pass. Each
                // character is looked up on its own with an ordinal match, so with "<>" the value
                // "a<b" fails with ErrorMessage.
                var invalidChars = InvalidChars.ToCharArray();
                for (int i = 0, size = invalidChars.Length; i < size; i++) {
                    if (val.Contains(invalidChars[i].ToString())) {
                        return new ValidationResult(false, ErrorMessage);
                    }
                }
            }
            return new ValidationResult(true, null);
        }

        #endregion

    }      
}
