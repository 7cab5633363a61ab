/*
 * Holds string constants for the JSON field names read from cloud print replies and the URL
 * parameter names sent to the service. Readers and request builders share these spellings from one
 * place.
 */
namespace Shared.CloudPrint
{
    /// <summary>
    /// Keys used to access JSON data over the cloud print wire.
    /// </summary>
    public static class JsonKeys
    {
        #region Shared

        /// <summary>
        /// These are top-level reply fields: a success flag, a message and the printer list.
        /// </summary>
        public const string SUCCESS     = "success";
        public const string MESSAGE     = "message";
        public const string PRINTERS    = "printers";

        /// <summary>
        /// These fields describe each printer entry in the printer list.
        /// </summary>
        public const string ID              = "id";
        public const string NAME            = "name";
        public const string DISPLAY_NAME    = "displayName";
        public const string DESCRIPTION     = "description";
        public const string TYPE            = "type";
        public const string PROXY           = "proxy";
        public const string STATUS          = "status";

        public const string TOS_ACCEPTED    = "isTosAccepted";

        public const string CAPS_HASH       = "capsHash";
        public const string CREATE_TIME     = "createTime";
        public const string UPDATE_TIME     = "updateTime";
        public const string ACCESS_TIME     = "accessTime";

        /// <summary>
        /// These are per-printer job counters.
        /// </summary>
        public const string DOC_COUNT       = "numberOfDocuments";
        public const string PAGE_COUNT      = "numberOfPages";

        #endregion
    }

    /// <summary>
    /// URL parameters that are required for the service.
    /// </summary>
    public static class ServiceParams
    {
        /// <summary>
        /// These names are used as query parameters when a request is built, not read from replies.
        /// </summary>
        public const string PRINTER_ID = "printerid";

        public const string TITLE = "title";
        public const string CONTENT = "content";
        public const string CONTENT_TYPE = "contentType";
    }
}
