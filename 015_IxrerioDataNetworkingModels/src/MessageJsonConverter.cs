/*
 * Reads a push message from JSON into a concrete message class, chosen by its notification type
 * and, for smart object messages, by a smart object type number. ReadJson loads the whole object
 * and finds the type field under its PascalCase or camelCase name. It parses that value as an
 * integer and switches on it. Anything it cannot read or place yields null instead of an
 * exception. The converter only reads: CanWrite is false, so the serializer writes messages on its
 * own. CanConvert limits it to values declared as IMessage.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;

namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Deserializes multiple messages in a list.First attempts to deserialize based on the NotificationType then
    /// based on the the SOType
    /// </summary>
    public class MessageJsonConverter : JsonConverter
    {
        /// <summary>
        /// The JSON names come from nameof, so renaming these members changes the property names
        /// the converter looks for.
        /// </summary>
        private static readonly string NOTIFICATION_TYPE_NAME = nameof(IMessage.NotificationType);
        private static readonly string SMART_OBJECT_TYPE_NAME = nameof(ProjectMessage.SmartObjectType);

        /// <summary>
        /// Left empty because CanWrite returns false, so the serializer does not call it.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The change is made on the serializer passed in, so it stays in effect after this
            // call returns.
            serializer.TypeNameHandling = TypeNameHandling.None;
            var jObject = JObject.Load(reader);
            // A missing property gives null. The string cast also accepts a number token, so both
            // 3 and "3" are read.
            var messageType = (string)jObject.GetValue(NOTIFICATION_TYPE_NAME);
            if (string.IsNullOrEmpty(messageType))
            {
                // Example: "NotificationType" becomes "notificationType"; only the first letter is
                // lower-cased.
                var camelCasePropertyName = NOTIFICATION_TYPE_NAME.Substring(0, 1)
                    .ToLower() + NOTIFICATION_TYPE_NAME.Substring(1);
                messageType = (string)jObject.GetValue(camelCasePropertyName);
                if (string.IsNullOrEmpty(messageType))
                    return null;
            }

            int messageTypeInt = 0;
            // Enum names such as "Instance" fail int parsing and return null; only the numeric
            // form is read.
            if (!int.TryParse(messageType, out messageTypeInt))
                return null;

            // Any integer casts, even one with no named member, and such a value then reaches the
            // default branch.
            var messageTypeEnum = (NotificationType)messageTypeInt;

            switch (messageTypeEnum)
            {
                case NotificationType.Fendanex:
                    return jObject.ToObject<FendanexMessage>(serializer);

                case NotificationType.SmartObject:
                    // Smart object messages need a second number to pick the class, looked up with
                    // the same PascalCase-then-camelCase fallback.
                    var sObSoType = (string)jObject.GetValue(SMART_OBJECT_TYPE_NAME);
                    if (string.IsNullOrWhiteSpace(sObSoType))
                    {
                        var camelCasePropertyName = SMART_OBJECT_TYPE_NAME.Substring(0, 1)
                            .ToLower() + SMART_OBJECT_TYPE_NAME.Substring(1);
                        sObSoType = (string)jObject.GetValue(camelCasePropertyName);
                        if (string.IsNullOrEmpty(sObSoType))
                            return null;
                    }

                    int sObSoTypeInt = 0;
                    if (!int.TryParse(sObSoType, out sObSoTypeInt))
                        return null;
                    // Example: 121 gives ProjectMessage, 7 gives SimpleMessage, and an unlisted
                    // number such as 200 falls to the default and gives SmartObjectMessage.
                    switch (sObSoTypeInt)
                    {
                        case 0: //Claim
                        case 1: //Insured
                        case 2: //Note
                        case 3: //Contact
                        case 4: //PhoneList
                        case 5: //AddressList
                        case 55: // ItemClipboard
                        case 56: // ItemLibrary
                        case 57: // SubLeveLAllocation
                        case 58: // GroupClaimTotal
                        case 95: // Service Company,
                        case 96: // ServiceCompany Contact
                        case 105: // Reversal
                        case 118: // User
                        case 119: // Associated
                        case 121: // Profile
                        case 123: // TrendCode
                        case 134: // Weather
                        case 136: // PhotoImage
                        case 139: // SketchFile
                        case 141: // ClaimReport

                            return jObject.ToObject<ProjectMessage>(serializer);

                        case 61:
                        case 62:
                        case 64:
                        case 78:
                            return jObject.ToObject<SmartObjectMessage>(serializer);

                        case 7:
                            return jObject.ToObject<SimpleMessage>(serializer);

                        default:
                            return jObject.ToObject<SmartObjectMessage>(serializer);
                    }

                case NotificationType.ProgramUpdate:
                    return jObject.ToObject<ProgramUpdateMessage>(serializer);

                case NotificationType.Instance:
                    return jObject.ToObject<InstanceMessage>(serializer);

                case NotificationType.User:
                    return jObject.ToObject<UserMessage>(serializer);

                // Notification types not listed above, such as PricingTask and XCOItem, return
                // null rather than throwing.
                default:

                    return null;
            }
        }

        /// <summary>
        /// Matches only the exact IMessage type, not classes that implement it, so the ToObject
        /// calls for concrete types above do not re-enter this converter.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IMessage);
        }
    }
}
