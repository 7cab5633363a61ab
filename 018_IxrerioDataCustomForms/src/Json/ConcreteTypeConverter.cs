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
    /// What the converters below share: they take any member they are put on, and write it as it is.
    /// </summary>
    public abstract class ConcreteConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }

    /// <summary>
    /// Reads an interface-typed member as TConcrete.
    /// </summary>
    public class ConcreteTypeConverter<TConcrete> : ConcreteConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<TConcrete>(reader);
        }
    }

    /// <summary>
    /// Reads an array of TInterface as an array of TConcrete.
    /// </summary>
    public class ConcreteArrayTypeConverter<TConcrete, TInterface> : ConcreteConverter where TConcrete : TInterface
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            TConcrete[] items = serializer.Deserialize<TConcrete[]>(reader);
            return items?.Select(item => (TInterface)item).ToArray();
        }
    }

    /// <summary>
    /// Reads a List of TInterface as a list of TConcrete.
    /// </summary>
    public class ConcreteListTypeConverter<TConcrete, TInterface> : ConcreteConverter where TConcrete : TInterface
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            List<TConcrete> items = serializer.Deserialize<List<TConcrete>>(reader);
            return items?.Select(item => (TInterface)item).ToList();
        }
    }

    /// <summary>
    /// Reads a Dictionary of TKey to TInterface with TConcrete values.
    /// </summary>
    public class ConcreteDictionaryTypeConverter<TKey, TConcrete, TInterface> : ConcreteConverter where TConcrete : TInterface
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Dictionary<TKey, TConcrete> items = serializer.Deserialize<Dictionary<TKey, TConcrete>>(reader);
            return items?.ToDictionary(pair => pair.Key, pair => (TInterface)pair.Value);
        }
    }
}
