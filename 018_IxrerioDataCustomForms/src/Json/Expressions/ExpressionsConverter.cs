/*
 * Json.NET converter for the list of polymorphic expressions on FunctionExpression.Arguments. It
 * reads a JSON array and, for each element object, builds the class its expressionType names and
 * then populates it, as ExpressionConverter does for a single expression. Writing falls back to
 * default serialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class ExpressionsConverter : JsonConverter
    {
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override bool CanRead
        {
            get
            {
                return true;
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IExpression);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new InvalidOperationException("Use default serialization.");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            // Elements keep their array order, so argument positions match the JSON; an empty
            // array gives an empty list, not null.
            var expressions = new List<IExpression>();
            // The input must be a JSON array or a JSON null; a JSON null is turned into null.
            foreach (JToken jToken in JArray.Load(reader))
            {
                JObject jObject = jToken as JObject;
                object expression = ConverterHelper.GetExpression(jObject);

                // Populate also fills nested operands, since their properties carry converter
                // attributes of their own.
                serializer.Populate(jObject.CreateReader(), expression);

                expressions.Add((IExpression)expression);
            }
            return expressions;
        }
    }
}
