/*
 * Describes one group of a form template as read from JSON; converters fill the interface-typed
 * members with concrete classes. ResponseGroupInstance creates one answer per id in ControlOrder
 * and looks each id up in Controls. JsonFormHelper maps every key of Controls back to this group.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Enums;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Data.CustomForms.Json
{
    public class JsonFormGroup : IJsonFormGroup
    {
        #region Properties (8) 

        public string Id { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText Name { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteTypeConverter<TranslatableText>))]
        public ITranslatableText Description { get; set; }

        public bool? Duplicatable { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteDictionaryTypeConverter<string, JsonFormControl, IJsonFormControl>))]
        public Dictionary<string, IJsonFormControl> Controls { get; set; }

        /// <summary>
        /// Sets the order in which answers are created, and every id here must be a key of
        /// Controls.
        /// </summary>
        public string[] ControlOrder { get; set; }

        public LogicAction? LogicAction { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ExpressionConverter))]
        public IExpression Logic { get; set; }

        #endregion Properties 
    }
}
