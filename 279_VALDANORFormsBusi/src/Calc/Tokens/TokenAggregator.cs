/*
 * Collects form elements into id-keyed token dictionaries for expression evaluation, converting
 * fields through the injected visitor.
 */
using System.Collections.Generic;
using System.Linq;
using VALDANOR.Forms.Busi.Calc.Tokens.Model;
using VALDANOR.Forms.Busi.Fields;

namespace VALDANOR.Forms.Busi.Calc.Tokens
{
    public class TokenAggregator : ITokenAggregator
    {
        public string Fields => "Fields";

        private readonly IFieldVisitor<FieldToken> fieldTokenVisitor;
        

        public TokenAggregator(IFieldVisitor<FieldToken> fieldTokenVisitor)
        {
            this.fieldTokenVisitor = fieldTokenVisitor;
        }

        /// <summary>
        /// Tokens for a single group instance, keyed by field id; ToDictionary throws
        /// ArgumentException if two fields share an id.
        /// </summary>
        public Dictionary<string,FormElementToken> AggregateInstanceTokens(FormGroupInstance groupInstance)
        {
            var fields = groupInstance.Fields
                .Select(field => field.AcceptVisitor(fieldTokenVisitor)).ToDictionary(x => x.Id, x => (FormElementToken)x);
            return fields;
        }

        public FormsLangTokens AggregateFormTokens(IEnumerable<FormGroup> formGroups)
        {
            FormsLangTokens tokens = new FormsLangTokens();

            // Get group tokens
            var  groupTokens = formGroups.Select(GenerateGroupToken)
                                        .ToDictionary(x => x.Id, x => (FormElementToken)x);


            // Duplicatable groups contribute only their group token; every other group contributes
            // the fields of its first instance, which must exist.
            var fields = formGroups.Where(x => !x.IsDuplicatable)
                .SelectMany(g => g.Instances[0].Fields.Select(field => field.AcceptVisitor(fieldTokenVisitor)))
                .ToDictionary(x => x.Id, x => (FormElementToken)x);

            // Group tokens are merged into the same dictionary as the fields, so a group id equal
            // to a field id makes Add throw ArgumentException.
            groupTokens.ToList().ForEach(x => fields.Add(x.Key, x.Value));
            tokens.Add(Fields, fields);
            return tokens;
        }

        public GroupToken GenerateGroupToken(FormGroup formGroup)
        {
            return new GroupToken()
            {
                Id = formGroup.Id,
                IsShown = formGroup.IsShown,
                Component = "Group"
            };
        }
    }
}
