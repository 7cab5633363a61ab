namespace Claims.Services.FormBuilder.Data.Expressions
{
    /// <summary>
    /// Common type of the expression classes; ExpressionConverter picks the concrete one.
    /// </summary>
    public interface IExpressionDTO
    {
    }
}
