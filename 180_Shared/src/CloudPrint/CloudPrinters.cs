/*
 * Parses a cloud-print response into a success flag, an error message and an indexed list of
 * printers. Printers with duplicate Ids are dropped, and so is the one whose Id is
 * GoogleDocsPrinterId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Shared.CloudPrint
{
    public class CloudPrinters
    {
        private readonly List<CloudPrinter> _printers = new List<CloudPrinter>(); 

        private const string GoogleDocsPrinterId = "__google__docs";
        
        /// <summary>
        /// With these defaults, an empty response reports failure, an empty message and no
        /// printers.
        /// </summary>
        protected CloudPrinters()
        {
            Success = false;
            ErrorMsg = String.Empty;
        }

        public static CloudPrinters FromJson(string json)
        {
            if (String.IsNullOrEmpty(json))
            {
                return new CloudPrinters();
            }

            CloudPrinters printers = new CloudPrinters();
            JObject jsonObject = JObject.Parse(json); 
           
            // Each top-level field is optional, and a missing one keeps its default.
            if (jsonObject.Property("success") != null)
            {
                printers.Success = jsonObject["success"].ToObject<bool>();
            }

            if (jsonObject.Property("message") != null)
            {
                printers.ErrorMsg = jsonObject["message"].ToString();
            }

            if (jsonObject.Property("printers") != null)
            {
                // Each array element is re-serialized and parsed as a CloudPrinter. Distinct uses
                // CloudPrinter's Id-based equality and keeps the first printer of each Id, and the
                // Where drops the GoogleDocsPrinterId entry. A null element passes the filter,
                // since null?.Id is null.
                jsonObject["printers"].Children().ToList().Select(
                    printerJson =>
                        CloudPrinter.FromJson(printerJson.ToString())
                    ).Distinct().Where(
                        cloudPrinter => cloudPrinter?.Id != GoogleDocsPrinterId
                     ).ForEach(cloudPrinter => printers._printers.Add(cloudPrinter));
            }

            return printers;
        }

        public bool Success { get; private set; }

        public String ErrorMsg { get; private set; }

        public int Count
        {
            get
            {
                return _printers.Count;
            }
        }

        public CloudPrinter this[int pos]
        {
            get
            {
                // Positions out of range return null instead of throwing, so callers must check
                // the result.
                if ((pos < 0) || (pos >= Count))
                {
                    return null;
                }

                return _printers[pos];
            }
        }

    }
}
