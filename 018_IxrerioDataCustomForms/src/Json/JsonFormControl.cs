/*
 * Holds one form control as read from JSON by Newtonsoft.Json. The converters on its attributes
 * turn expression, text and option members into concrete types. The free-text Component string is
 * mapped to a ComponentType enum each time Type is read.
 */
using System;
using Newtonsoft.Json;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Data.CustomForms.Json.Enums;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Data.CustomForms.Json
{
    public class JsonFormControl : IJsonFormControl
    {
        public string Id { get; set; }

        public bool? Required { get; set; }

        public string Component { get; set; }

        /// <summary>
        /// Has no backing field: it is recomputed from Component on every read, so changing
        /// Component changes Type at once.
        /// </summary>
        public ComponentType Type => GetComponentType();

        public LogicAction? LogicAction { get; set; }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression Logic { get; set; }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression Expression { get; set; }

        [JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText Label { get; set; }

        [JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText Description { get; set; }

        /// <summary>
        /// Each element of the JSON array is built as a JsonFormControlOption and exposed through
        /// the interface type.
        /// </summary>
        [JsonConverter(typeof(ConcreteArrayTypeConverter<JsonFormControlOption, IJsonFormControlOption>))]
        public IJsonFormControlOption[] Options { get; set; }

        public bool? AutoFill { get; set; }

        public DateType? DateType { get; set; }

        public Binding BindingToAnswer { get; set; }

        public NumberType? NumberType { get; set; }

        public bool? PrintOnlySelectedAnswers { get; set; }

        public bool? UseRowLayout { get; set; }

        [JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText ImageSubfolderName { get; set; }

        public bool? IsMultiLine { get; set; }

        /// <summary>
        /// The parse ignores case, so differently cased spellings of one member name give the same
        /// value. A null, empty or unrecognised Component returns default(ComponentType), the
        /// member with value zero, so callers cannot tell an unknown name from that member.
        /// </summary>
        private ComponentType GetComponentType()
        {
            if (string.IsNullOrEmpty(Component) || !Enum.TryParse(Component, ignoreCase: true, out ComponentType componentType))
            {
                return default(ComponentType);
            }
            return componentType;
        }
    }
}
