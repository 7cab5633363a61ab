using System.Collections.Generic;
using VALDANOR.Forms.Busi.Calc.Tokens.Model;

namespace VALDANOR.Forms.Busi.Calc.Tokens
{
    public interface ITokenAggregator
    {
        /// <summary>
        /// Key of the token map that holds the field and group tokens.
        /// </summary>
        string Fields { get; }

        Dictionary<string, FormElementToken> AggregateInstanceTokens(FormGroupInstance groupInstance);

        FormsLangTokens AggregateFormTokens(IEnumerable<FormGroup> formGroups);
    }
}
