/*
 * Reads optional fields from any IMessage by looking up a public property of that name on its
 * runtime type. A message type without the property, or with a non-string value, yields null.
 * GetUrl also turns the value into an absolute http or https address.
 */
using System;
using Core.Sys;
using Ixrerio.Data.NetworkingModels;

namespace EldeRex.Notifications
{
    public static class IMessageExtensions
    {
        private const string Url = "Url";
        private const string ProjectId = "ProjectId";
        private const string ProjectName = "ProjectName";
        private const string ProfileCode = "ProfileCode";
        /// <summary>
        /// Sentinel returned for messages that are not SmartObjectMessage, since -1 matches no real
        /// enum member.
        /// </summary>
        private const SmartObjectTypeEnum NoSmartObjectType = (SmartObjectTypeEnum)(-1);

        public static string GetUrl(this IMessage message)
        {
            string url = message.GetType().GetProperty(Url)?.GetValue(message) as string;

            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            if (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                && !url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                url = "http://" + url;
            }

            // Values that still fail to parse, or that parse to another scheme, give null rather
            // than a malformed link.
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uriResult))
            {
                if (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps)
                {
                    return uriResult.AbsoluteUri;
                }
            }

            return null;
        }

        public static string GetProjectId(this IMessage message)
        {
            return message.GetType().GetProperty(ProjectId)?.GetValue(message) as string;
        }

        public static string GetProjectName(this IMessage message)
        {
            return message.GetType().GetProperty(ProjectName)?.GetValue(message) as string;
        }

        public static string GetProfileCode(this IMessage message)
        {
            return message.GetType().GetProperty(ProfileCode)?.GetValue(message) as string;
        }

        public static SmartObjectTypeEnum GetSmartObjectType(this IMessage message)
        {
            if (message is SmartObjectMessage smartObjectOMessage)
            {
                return (SmartObjectTypeEnum)smartObjectOMessage.SmartObjectType;
            }

            return NoSmartObjectType;
        }
    }
}
