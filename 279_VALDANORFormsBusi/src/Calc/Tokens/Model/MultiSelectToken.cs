/*
 * Token for multi-choice fields. NumberValues lists the numbers of the selected options that have
 * one. Count counts selected options only, so Other is not included and a null list gives 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class MultiSelectToken : FieldToken
    {
        public MultiSelectToken()
        {
            SelectedOptions = new List<OptionToken>();
        }
        public bool IsOtherSelected { get; set; }
        public string OtherTextValue { get; set; }
        public IEnumerable<OptionToken> SelectedOptions { get; set; }

        public IEnumerable<double> NumberValues => SelectedOptions
            .Where(x => x.NumberValue.HasValue)
            .Select(x => x.NumberValue.Value)
            .ToList();

        /// <summary>
        /// Selected option names, with the literal "Other" appended when the other choice is on.
        /// Example: options A and B plus Other give A, B, Other while Count is 2.
        /// </summary>
        public IEnumerable<string> Value
        {
            get
            {
                var options = SelectedOptions.Select(x => x.Name).ToList();
                if(IsOtherSelected)
                {
                    options.Add("Other");
                }
                return options;
            }
        }
        public int Count => SelectedOptions?.Count() ?? 0;
    }
}
