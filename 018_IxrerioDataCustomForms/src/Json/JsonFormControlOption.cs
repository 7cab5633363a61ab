/*
 * Holds one selectable option of a form control as read from JSON: a translatable name, an
 * optional number, bindings and a selection expression, with Name and SelectionExpression built by
 * their attached converters.
 */
using Newtonsoft.Json;
using Jalterel.Core.Project.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Data.CustomForms.Json
{
    public class JsonFormControlOption : IJsonFormControlOption
    {
        public string Id { get; set; }

        [JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText Name { get; set; }

        public double? Value { get; set; }

        public bool? IsOther { get; set; }

        public Binding BindingToSelected { get; set; }

        public Binding BindingToText { get; set; }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression SelectionExpression { get; set; }
    }
}
