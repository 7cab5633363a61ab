/*
 * Parses a Cloud Print search reply into a success flag, an error message and an indexable list of
 * printers. Null or empty input gives an empty list with Success false; malformed JSON throws from
 * JObject.Parse.
 */
using System;
using Newtonsoft.Json.Linq;

using Core.Sys;
using System.Linq;

namespace Shared.CloudPrint
{
    public class CloudPrinters
    {
        private const string GoogleDocsPrinterId = "__google__docs";

        private readonly System.Collections.Generic.List<CloudPrinter> _printers = new System.Collections.Generic.List<CloudPrinter>();

        protected CloudPrinters()
        {
            Success = false;
            ErrorMsg = "";
        }

        public static CloudPrinters FromJson(string json)
        {
            if (string.IsNullOrEmpty(json))
                return new CloudPrinters();

            var printers = new CloudPrinters();
            JObject root = JObject.Parse(json);
            if (root.Property("success") != null)
                printers.Success = root["success"].ToObject<Boolean>();
            if (root.Property("message") != null)
                printers.ErrorMsg = root["message"].ToString();
            if (root.Property("printers") != null)
            {
                // Each printer object is parsed on its own, duplicates by Id are removed keeping
                // the first, and the Google Docs virtual printer is left out.
                root["printers"].Children().ToList()
                    .Select(printerJson => CloudPrinter.FromJson(printerJson.ToString()))
                    .Distinct()
                    .Where(cloudPrinter => cloudPrinter?.Id != GoogleDocsPrinterId)
                    .ForEach(cloudPrinter => printers._printers.Add(cloudPrinter));
            }

            return printers;
        }

        public bool Success { get; private set; }
        public string ErrorMsg { get; private set; }

        public int Count { get { return _printers.Count; } }
        public CloudPrinter this[int pos]
        {
            get
            {
                // Out-of-range positions return null instead of throwing, so callers can probe
                // past the end safely or loop from 0 to Count - 1.
                if (pos < 0 || pos >= Count)
                    return null;

                return _printers[pos];
            }
        }
    }
}
