using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    // Written from the [JsonConverter] attributes of the form models (JsonFormControl, JsonFormGroup,
    // JsonFormTemplate, ResponseAnswer, Responses and the like), which the tree names but does not hold:
    // members typed as an interface are read as the concrete class named in the attribute, and written
    // as they are.

    /// <summary>
    /// Reads an interface-typed member as TConcrete.
    /// </summary>
    public class ConcreteTypeConverter<TConcrete> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<TConcrete>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }

    /// <summary>
    /// Reads an array of TInterface as an array of TConcrete.
    /// </summary>
    public class ConcreteArrayTypeConverter<TConcrete, TInterface> : JsonConverter where TConcrete : TInterface
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            TConcrete[] items = serializer.Deserialize<TConcrete[]>(reader);
            return items?.Select(item => (TInterface)item).ToArray();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }

    /// <summary>
    /// Reads a List of TInterface as a list of TConcrete.
    /// </summary>
    public class ConcreteListTypeConverter<TConcrete, TInterface> : JsonConverter where TConcrete : TInterface
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            List<TConcrete> items = serializer.Deserialize<List<TConcrete>>(reader);
            return items?.Select(item => (TInterface)item).ToList();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }

    /// <summary>
    /// Reads a Dictionary of TKey to TInterface with TConcrete values.
    /// </summary>
    public class ConcreteDictionaryTypeConverter<TKey, TConcrete, TInterface> : JsonConverter where TConcrete : TInterface
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Dictionary<TKey, TConcrete> items = serializer.Deserialize<Dictionary<TKey, TConcrete>>(reader);
            return items?.ToDictionary(pair => pair.Key, pair => (TInterface)pair.Value);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
