/*
 * Expression node that names a form control by ControlId. It has no child expressions, so a
 * recursive read stops here.
 */
using Newtonsoft.Json;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class ControlReferenceExpression : IExpression
    {
        public ExpressionType ExpressionType
        {
            get
            {
                return ExpressionType.ControlReference;
            }
        }

        public string ControlId { get; set; }
    }
}
