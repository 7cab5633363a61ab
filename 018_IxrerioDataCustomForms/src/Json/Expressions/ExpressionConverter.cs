/*
 * Json.NET converter that reads one polymorphic IExpression. It loads the whole object, asks
 * ConverterHelper for the class its expressionType names, then populates that instance from the
 * same object. A JSON null gives null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class ExpressionConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false, Json.NET writes expressions by default serialization and never
        /// calls WriteJson.
        /// </summary>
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

            // The object is loaded in full first, because expressionType may come after the other
            // properties in the JSON.
            JObject jObject = JObject.Load(reader);
            object expression = ConverterHelper.GetExpression(jObject);

            serializer.Populate(jObject.CreateReader(), expression);

            return expression;
        }
    }
}
