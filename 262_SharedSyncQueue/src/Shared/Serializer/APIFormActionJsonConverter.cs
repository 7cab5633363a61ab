/*
 * Deserializes APIFormAction values into the concrete subclass named by their ActionType property,
 * and refuses to serialize. ReadJson loads the JSON object and asks ConverterHelper for an empty
 * instance of the matching type. It then populates that instance from the same object with the
 * caller's serializer.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using VALDANOR.Forms.Busi.FormActions;

namespace Shared.SyncQueue.Shared.Serializer
{
    public class APIFormActionJsonConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false, Json.NET writes APIFormAction with its default serialization and
        /// never calls WriteJson.
        /// </summary>
        public override bool CanWrite => false;
        public override bool CanRead => true;

        public override bool CanConvert(Type objectType)
        {
            // Exact type match: properties declared as a subclass are read by default
            // deserialization, not through this converter.
            var can = objectType == typeof(APIFormAction);
            return can;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new InvalidOperationException("Use default serialization.");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Load JObject from stream or return we haven't received any formAction
            if (reader.TokenType == JsonToken.Null)
            {
                // A JSON null maps to a null action instead of failing in JObject.Load.
                return null;
            }

            var jsonObject = JObject.Load(reader);

            // Create target object based on JObject
            var target = ConverterHelper.GetAPIFormAction(jsonObject);

            // Populate fills the already chosen subclass, so subclass-only properties are set too.
            serializer.Populate(jsonObject.CreateReader(), target);

            return target;
        }
    }

    static internal class ConverterHelper
    {
        internal static object GetAPIFormAction(JObject jsonObject)
        {
            // The property name is matched case-insensitively; without it, deserialization fails.
            if (!jsonObject.TryGetValue("ActionType", StringComparison.InvariantCultureIgnoreCase, out var actionTypeToken))
            {
                throw new Exception("ActionType property must be specified for APIFormAction to be deserialized properly.");
            }

            var actionTypeString = actionTypeToken.Value<string>();
            // Enum.TryParse also accepts numeric strings, so "99" parses even when no member has
            // that value, and it then falls to the default branch.
            if (!Enum.TryParse(actionTypeString, ignoreCase: true, result: out APIFormActionType actionType))
            {
                throw new Exception($"Unrecognized APIFormActionType: {actionTypeString}");
            }

            switch (actionType)
            {
                case APIFormActionType.AddAttachmentAPIFormAction:
                    return new AddAttachmentAPIFormAction();
                case APIFormActionType.CreateFormAPIFormAction:
                    return new CreateFormAPIFormAction();
                case APIFormActionType.GetAttachmentDownloadAPIFormAction:
                    return new GetAttachmentDownloadAPIFormAction();
                case APIFormActionType.GetAttachmentThumbnailsAPIFormAction:
                    return new GetAttachmentThumbnailsAPIFormAction();
                case APIFormActionType.GetFormReponsesAPIFormAction:
                    return new GetFormReponsesAPIFormAction();
                case APIFormActionType.UpdateAPIFormAction:
                    return new UpdateAPIFormAction();
                // NonRetryAPIFormAction and any other value not listed get the base APIFormAction.
                case APIFormActionType.NonRetryAPIFormAction:
                default:
                    return new APIFormAction();
            }

        }

    }
}
